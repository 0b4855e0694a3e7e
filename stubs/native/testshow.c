/*
 * Stand-in for testshow.dll, the display-test renderer (test patterns on the screens), declared
 * in FunctionClass/Tools.cs and used by the main window's Display test item. Built into
 * libtestshow.so beside elvelia.exe. It draws nothing: each call notes on stderr what it was
 * asked and reports success (0).
 */
#include <stdio.h>

void TestSetLanguage(int lang)
{
    fprintf(stderr, "testshow stand-in: TestSetLanguage %d\n", lang);
}

int TestShow(void)
{
    fprintf(stderr, "testshow stand-in: TestShow\n");
    return 0;
}

int TestWindowOpen(void)
{
    fprintf(stderr, "testshow stand-in: TestWindowOpen\n");
    return 0;
}

int TestWindowClose(void)
{
    fprintf(stderr, "testshow stand-in: TestWindowClose\n");
    return 0;
}
