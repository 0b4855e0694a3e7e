/*
 * Stand-in for makeavi.dll, the AVI writer that the Flash-to-video conversion (Transform/Flash.cs)
 * feeds with captured frames. There is no Flash player to capture from here, so opening an output
 * file always fails with -1; Flash.OutAviStart then returns false and the conversion reports its
 * own "flash conversion failed" message.
 */

int MakeAviOpen(const char *file, int width, int height, unsigned int fourcc, int rate, unsigned int quality)
{
    return -1;
}

int MakeAviWriteFrame(void *bits)
{
    return -1;
}

int MakeAviClose(void)
{
    return 0;
}

void MakeAviFree(void)
{
}
