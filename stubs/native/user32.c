/*
 * Stand-in for the Windows user32.dll functions this program declares, for running under Mono on
 * Linux (built into libuser32.so beside elvelia.exe, where Mono finds it for "user32.dll").
 *
 * - PostMessage: really delivered. Mono's X11 driver turns an X ClientMessage with message type
 *   "_SWF_PostMessageAtom", format 32, data.l[0..3] = hwnd, msg, wParam, lParam, sent to the
 *   window id (= Control.Handle) into a message for that control's WndProc on its UI thread.
 *   The display ($DISPLAY) is opened once and used under a lock, so any thread may post.
 *   The X wire carries 32 bits per value, so a message whose wParam or lParam does not fit in
 *   32 bits (a pointer to a text) is handed instead to Mono's own message queue, the internal
 *   System.Windows.Forms.XplatUI.PostMessage, called through the Mono embedding API.
 * - RegisterHotKey / UnregisterHotKey: succeed without a global hotkey (no WM_HOTKEY comes).
 * - Clipboard functions: there is no Windows clipboard here; OpenClipboard fails, so callers
 *   take their own "no clipboard data" path.
 * - SendMessage, SetWindowPos, ShowWindow, GetWindowLong, SetWindowLong: Mono owns its windows,
 *   so these change nothing and answer as a call that had no effect. EM_FORMATRANGE (rich edit
 *   page rendering) draws nothing and answers that the whole remaining text was formatted, so
 *   page loops end after one page.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <limits.h>
#include <pthread.h>
#include <X11/Xlib.h>

typedef int BOOL;

static pthread_mutex_t post_lock = PTHREAD_MUTEX_INITIALIZER;
static Display *post_display;
static Atom post_atom;
static int post_failed;
static int (*previous_handler)(Display *, XErrorEvent *);

/* Errors on our own connection (e.g. a window that is gone) are only noted; others go on to the
 * handler that was installed before (Mono's). */
static int post_error_handler(Display *d, XErrorEvent *e)
{
    if (d == post_display) {
        post_failed = 1;
        return 0;
    }
    return previous_handler ? previous_handler(d, e) : 0;
}

/* Mono embedding API, looked up in the running process. */
static void *mono_post_method;
static void *(*p_runtime_invoke)(void *method, void *obj, void **params, void **exc);
static void *(*p_object_unbox)(void *obj);

/* Finds System.Windows.Forms.XplatUI.PostMessage(IntPtr, Msg, IntPtr, IntPtr); called with
 * post_lock held. */
static void find_mono_post(void)
{
    static int looked_up;
    void *(*p_get_root_domain)(void);
    void *(*p_thread_attach)(void *);
    void *(*p_image_loaded)(const char *);
    void *(*p_class_from_name)(void *, const char *, const char *);
    void *(*p_method_from_name)(void *, const char *, int);
    void *image, *klass;
    if (looked_up)
        return;
    looked_up = 1;
    p_get_root_domain = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    p_thread_attach = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_thread_attach");
    p_image_loaded = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
    p_class_from_name = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
    p_method_from_name = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    p_runtime_invoke = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    p_object_unbox = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_unbox");
    if (!p_get_root_domain || !p_thread_attach || !p_image_loaded || !p_class_from_name ||
        !p_method_from_name || !p_runtime_invoke || !p_object_unbox)
        return;
    p_thread_attach(p_get_root_domain());
    image = p_image_loaded("System.Windows.Forms");
    klass = image ? p_class_from_name(image, "System.Windows.Forms", "XplatUI") : 0;
    mono_post_method = klass ? p_method_from_name(klass, "PostMessage", 4) : 0;
    /* Windows Forms not loaded yet: look again on the next call. */
    if (mono_post_method == 0)
        looked_up = 0;
}

static BOOL post_through_mono(void *hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    void *method, *exc = 0, *result;
    int32_t msg = (int32_t)Msg;
    void *args[4] = { &hWnd, &msg, &wParam, &lParam };
    pthread_mutex_lock(&post_lock);
    find_mono_post();
    method = mono_post_method;
    pthread_mutex_unlock(&post_lock);
    if (method == 0)
        return 0;
    result = p_runtime_invoke(method, 0, args, &exc);
    if (exc != 0 || result == 0)
        return 0;
    return *(unsigned char *)p_object_unbox(result) != 0;
}

static int fits_32(intptr_t v)
{
    return v == (intptr_t)(int32_t)v;
}

BOOL PostMessage(void *hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    BOOL ok = 0;
    if (hWnd == 0)
        return 0;
    if (!fits_32(wParam) || !fits_32(lParam))
        return post_through_mono(hWnd, Msg, wParam, lParam);
    pthread_mutex_lock(&post_lock);
    if (post_display == 0) {
        post_display = XOpenDisplay(0);
        if (post_display != 0) {
            post_atom = XInternAtom(post_display, "_SWF_PostMessageAtom", False);
            previous_handler = XSetErrorHandler(post_error_handler);
        }
    }
    if (post_display != 0) {
        XEvent ev = {0};
        ev.xclient.type = ClientMessage;
        ev.xclient.display = post_display;
        ev.xclient.window = (Window)(uintptr_t)hWnd;
        ev.xclient.message_type = post_atom;
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = (long)(intptr_t)hWnd;
        ev.xclient.data.l[1] = (long)Msg;
        ev.xclient.data.l[2] = (long)wParam;
        ev.xclient.data.l[3] = (long)lParam;
        post_failed = 0;
        if (XSendEvent(post_display, (Window)(uintptr_t)hWnd, False, NoEventMask, &ev) != 0) {
            XSync(post_display, False);
            ok = !post_failed;
        }
    }
    pthread_mutex_unlock(&post_lock);
    return ok;
}

#define EM_FORMATRANGE 0x439

struct char_range { int32_t cpMin, cpMax; };
struct format_range {
    void *hdc, *hdcTarget;
    int32_t rc[4], rcPage[4];
    struct char_range chrg;
};

intptr_t SendMessage(void *hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    if ((Msg & 0xffffffffu) == EM_FORMATRANGE && lParam != 0) {
        const struct format_range *fr = (const struct format_range *)lParam;
        return fr->chrg.cpMax >= 0 ? fr->chrg.cpMax : INT_MAX;
    }
    return 0;
}

BOOL SetWindowPos(void *hWnd, void *hWndInsertAfter, int X, int Y, int cx, int cy, unsigned int uFlags)
{
    return 1;
}

/* Returns the previous visibility, which Win32 gives as nonzero for "was visible". */
BOOL ShowWindow(void *hWnd, int nCmdShow)
{
    return 1;
}

long GetWindowLong(void *hWnd, int nIndex)
{
    return 0;
}

long SetWindowLong(void *hWnd, int nIndex, long dwNewLong)
{
    return 0;
}

BOOL RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}

BOOL UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}

BOOL OpenClipboard(void *hWndNewOwner)
{
    return 0;
}

BOOL EmptyClipboard(void)
{
    return 0;
}

void *SetClipboardData(unsigned int uFormat, void *hMem)
{
    return 0;
}

void *GetClipboardData(unsigned int uFormat)
{
    return 0;
}

BOOL CloseClipboard(void)
{
    return 0;
}
