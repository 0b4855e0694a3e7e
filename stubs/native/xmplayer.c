/*
 * Stand-in for xmplayer.dll, the LED program player that renders an .xmml play list into a
 * window (FunctionClass/PlayClass.cs, driven by the edit/preview windows in UIForm/EditPlay.cs).
 * It renders nothing. It keeps the state a player has (window open or closed, window handle and
 * rectangle, run folder, loaded file, playing or paused, shown/hidden, topmost) and appends every
 * call with its arguments to a log file beside the library, so what the program asked can be
 * read back.
 *
 * Built into libxmplayer.so and copied to xmplayer.dll beside elvelia.exe (see Makefile). The
 * program copies xmplayer.dll to xmplayer1.dll .. xmplayer10.dll, one per screen, and Mono loads
 * each copy as its own library, so each copy has its own state (libxmplayer1.so ..
 * libxmplayer10.so serve when a copy is missing). A copy learns its number from its own file
 * name: xmplayer3.dll or libxmplayer3.so logs to xmplayer3.log, the base library to xmplayer.log.
 *
 * Results: 0 = done. Calls that need an open player window while none is open return -1.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

static pthread_mutex_t player_lock = PTHREAD_MUTEX_INITIALIZER;

static struct {
    int open;                 /* PlayerWindowOpen done, PlayerWindowClose not yet */
    intptr_t hwnd;            /* parent window the player draws into */
    int x, y, width, height;
    unsigned int mode;
    int playing;              /* a play list is loaded and not cleared */
    int paused;               /* PlayerDoWait until PlayerDoGoon */
    int shown;                /* window command 1 show / 2 hide */
    int topmost;              /* window command 3 topmost / 4 not topmost */
    char path[4096];          /* run folder given at open */
    char file[4096];          /* play list last loaded */
} player;

static char log_path[4096];

/* Log file name from this library's own file name: <dir>/xmplayer<N>.log. */
static void find_log_path(void)
{
    Dl_info info;
    const char *name = "";
    size_t dir_len = 0;
    char number[16] = "";
    if (dladdr((void *)&find_log_path, &info) != 0 && info.dli_fname != 0) {
        const char *slash = strrchr(info.dli_fname, '/');
        name = slash ? slash + 1 : info.dli_fname;
        dir_len = slash ? (size_t)(slash - info.dli_fname) + 1 : 0;
        const char *tag = strstr(name, "xmplayer");
        if (tag != 0) {
            const char *p = tag + strlen("xmplayer");
            size_t n = 0;
            while (p[n] >= '0' && p[n] <= '9' && n < sizeof(number) - 1) {
                number[n] = p[n];
                n++;
            }
            number[n] = '\0';
        }
        snprintf(log_path, sizeof(log_path), "%.*sxmplayer%s.log", (int)dir_len, info.dli_fname, number);
    } else {
        snprintf(log_path, sizeof(log_path), "xmplayer.log");
    }
}

/* Appends one line "<time> <call> <arguments>" to the log; called with player_lock held. */
static void log_call(const char *format, ...)
{
    FILE *f;
    va_list args;
    char stamp[32];
    struct timespec ts;
    struct tm tm;
    if (log_path[0] == '\0')
        find_log_path();
    f = fopen(log_path, "a");
    if (f == 0)
        return;
    clock_gettime(CLOCK_REALTIME, &ts);
    localtime_r(&ts.tv_sec, &tm);
    strftime(stamp, sizeof(stamp), "%Y-%m-%d %H:%M:%S", &tm);
    fprintf(f, "%s.%03ld ", stamp, ts.tv_nsec / 1000000);
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
}

static void copy_text(char *to, size_t size, const char *from)
{
    snprintf(to, size, "%s", from ? from : "");
}

int PlayerWindowOpen(intptr_t hWnd, int x, int y, int width, int height, const char *szPath,
                     const char *szFile, unsigned int mode)
{
    pthread_mutex_lock(&player_lock);
    player.open = 1;
    player.hwnd = hWnd;
    player.x = x;
    player.y = y;
    player.width = width;
    player.height = height;
    player.mode = mode;
    player.paused = 0;
    player.shown = 1;
    copy_text(player.path, sizeof(player.path), szPath);
    copy_text(player.file, sizeof(player.file), szFile);
    player.playing = player.file[0] != '\0';
    log_call("PlayerWindowOpen hwnd=0x%lx x=%d y=%d w=%d h=%d path=%s file=%s mode=0x%08x",
             (unsigned long)hWnd, x, y, width, height, player.path, player.file, mode);
    pthread_mutex_unlock(&player_lock);
    return 0;
}

void PlayerWindowClose(void)
{
    pthread_mutex_lock(&player_lock);
    log_call("PlayerWindowClose%s", player.open ? "" : " (not open)");
    player.open = 0;
    player.playing = 0;
    player.paused = 0;
    player.hwnd = 0;
    pthread_mutex_unlock(&player_lock);
}

/* Loads a play list into the open player; extra is logged after the file name. */
static int load(const char *call, const char *szFile, const char *extra)
{
    int result = -1;
    pthread_mutex_lock(&player_lock);
    if (player.open) {
        copy_text(player.file, sizeof(player.file), szFile);
        player.playing = 1;
        player.paused = 0;
        result = 0;
    }
    log_call("%s %s%s%s", call, szFile ? szFile : "", extra, player.open ? "" : " (not open)");
    pthread_mutex_unlock(&player_lock);
    return result;
}

int PlayerDoLoad(const char *szFile)
{
    return load("PlayerDoLoad", szFile, "");
}

int PlayerDoLoadAtOnce(const char *sFile)
{
    return load("PlayerDoLoadAtOnce", sFile, "");
}

/* The two DateTime arguments (end and start) are not read. */
int PlayerDoLoadAsPlay(const char *sFile, unsigned int uops, unsigned int uleng, double dtEnd, double tStart)
{
    char extra[64];
    snprintf(extra, sizeof(extra), " ops=0x%08x length=%u", uops, uleng);
    return load("PlayerDoLoadAsPlay", sFile, extra);
}

/* Runs a call that only changes state of an open player; name is logged. */
static int simple(const char *call, int *field, int value)
{
    int result = -1;
    pthread_mutex_lock(&player_lock);
    if (player.open) {
        if (field != 0)
            *field = value;
        result = 0;
    }
    log_call("%s%s", call, player.open ? "" : " (not open)");
    pthread_mutex_unlock(&player_lock);
    return result;
}

int PlayerDoClear(void)
{
    int result = -1;
    pthread_mutex_lock(&player_lock);
    if (player.open) {
        player.playing = 0;
        player.paused = 0;
        player.file[0] = '\0';
        result = 0;
    }
    log_call("PlayerDoClear%s", player.open ? "" : " (not open)");
    pthread_mutex_unlock(&player_lock);
    return result;
}

int PlayerDoWait(void)
{
    return simple("PlayerDoWait", &player.paused, 1);
}

int PlayerDoGoon(void)
{
    return simple("PlayerDoGoon", &player.paused, 0);
}

int PlayerDoUpdate(void)
{
    return simple("PlayerDoUpdate", 0, 0);
}

int PlayerDoReload(void)
{
    return simple("PlayerDoReload", 0, 0);
}

/* Commands: 1 show, 2 hide, 3 topmost, 4 not topmost. */
int PlayerWindowCommand(unsigned int command, int x, int y, int device)
{
    int result = -1;
    pthread_mutex_lock(&player_lock);
    if (player.open) {
        result = 0;
        switch (command) {
        case 1: player.shown = 1; break;
        case 2: player.shown = 0; break;
        case 3: player.topmost = 1; break;
        case 4: player.topmost = 0; break;
        default: result = -1; break;
        }
    }
    log_call("PlayerWindowCommand command=%u x=%d y=%d device=%d%s", command, x, y, device,
             player.open ? "" : " (not open)");
    pthread_mutex_unlock(&player_lock);
    return result;
}
