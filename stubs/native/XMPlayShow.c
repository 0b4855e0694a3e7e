/*
 * Stand-in for XMPlayShow.dll, the play library's overlay renderer (subtitle, score and media
 * player windows over the screens), declared in FunctionClass/Tools.cs and used by the main
 * window's Subtitle and Score items. Built into libXMPlayShow.so beside elvelia.exe. It draws
 * nothing: each call notes on stderr what it was asked and reports success (0).
 */
#include <stdio.h>

typedef struct { int left, top, right, bottom; } RECT;

static void note(const char *what, const RECT *rect, int count)
{
    int i;
    fprintf(stderr, "XMPlayShow stand-in: %s", what);
    for (i = 0; rect != 0 && i < count; i++)
        fprintf(stderr, " [%d,%d,%d,%d]", rect[i].left, rect[i].top, rect[i].right, rect[i].bottom);
    fprintf(stderr, "\n");
}

int LangSelect(int lang)
{
    fprintf(stderr, "XMPlayShow stand-in: LangSelect %d\n", lang);
    return 0;
}

int ShowScoreOpen(void *parent, void *owner, RECT *rect, int count)
{
    note("ShowScoreOpen", rect, count);
    return 0;
}

int ShowScoreClose(void)
{
    note("ShowScoreClose", 0, 0);
    return 0;
}

int ShowSubtitleOpen(void *parent, void *owner, RECT *rect, int count)
{
    note("ShowSubtitleOpen", rect, count);
    return 0;
}

int ShowSubtitleClose(void)
{
    note("ShowSubtitleClose", 0, 0);
    return 0;
}

int ShowMSWMPControlSubmit(int submit, int param, RECT *rect, int options)
{
    note("ShowMSWMPControlSubmit", rect, 1);
    return 0;
}

int ShowMSWMPOpen(void *parent, void *owner, int x, int y, int width, int height, int options)
{
    fprintf(stderr, "XMPlayShow stand-in: ShowMSWMPOpen %d,%d %dx%d\n", x, y, width, height);
    return 0;
}

int ShowMSWMPClose(void)
{
    note("ShowMSWMPClose", 0, 0);
    return 0;
}

int ShowMSWMPCommand(int command, int options)
{
    fprintf(stderr, "XMPlayShow stand-in: ShowMSWMPCommand %d\n", command);
    return 0;
}
