/*
 * Stand-in for the Windows gdi32.dll functions this program declares (enhanced metafile copy and
 * delete, BitBlt), for running under Mono on Linux (built into libgdi32.so beside elvelia.exe;
 * App.config maps gdi32 to it). There are no GDI device contexts or metafile handles here: every
 * call answers "failed / nothing done", so callers take their own error path.
 */
#include <stdint.h>

typedef int BOOL;

void *CopyEnhMetaFile(void *hemfSrc, const char *lpszFile)
{
    return 0;
}

BOOL DeleteEnhMetaFile(void *hemf)
{
    return 0;
}

BOOL BitBlt(void *hdcDest, int nXDest, int nYDest, int nWidth, int nHeight,
            void *hdcSrc, int nXSrc, int nYSrc, unsigned int dwRop)
{
    return 0;
}
