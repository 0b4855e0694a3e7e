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
 * - RegisterHotKey / UnregisterHotKey: a global hot key is an X key grab on the root window
 *   (with and without Caps Lock / Num Lock), on a display connection of its own. A thread reads
 *   the grabbed key presses and posts WM_HOTKEY (0x312) to the registering window as Windows
 *   does: wParam = id, lParam = modifiers | virtual key << 16. Keys mapped: F1-F24, A-Z, 0-9,
 *   Return, Escape, Space, Delete; any other key fails to register.
 * - SetWindowPos / ShowWindow: the window is a Mono control; its Control.SetBounds (with
 *   SWP_NOMOVE / SWP_NOSIZE leaving position / size as they are) or Control.Visible is called
 *   through the Mono embedding API, so Mono's own idea of the window stays right. Z-order
 *   (HWND_TOPMOST ...) is not changed.
 * - SendMessage WM_NCLBUTTONDOWN (161) with a hit-test code (2 caption, 10-17 edges and corners)
 *   runs the move / size loop Windows runs: until the left button is let go, the control follows
 *   the pointer (read with XQueryPointer) through Control.SetBounds; then the call returns.
 * - Clipboard functions: there is no Windows clipboard here; OpenClipboard fails, so callers
 *   take their own "no clipboard data" path.
 * - SendMessage EM_FORMATRANGE (rich edit page rendering): draws the box's plain text from cpMin,
 *   the lines that fit whole into the page (see draw_format_range), and answers the index of the
 *   first character not drawn, so page loops make one page after another.
 * - Other SendMessage messages, GetWindowLong, SetWindowLong: change nothing and answer as a
 *   call that had no effect.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <limits.h>
#include <pthread.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

typedef int BOOL;

static pthread_mutex_t post_lock = PTHREAD_MUTEX_INITIALIZER;
static Display *post_display;
static Atom post_atom;
static int post_failed;
static int (*previous_handler)(Display *, XErrorEvent *);
static pthread_once_t handler_once = PTHREAD_ONCE_INIT;
static void install_error_handler(void);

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
    void *(*p_domain_get)(void);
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
    /* The caller is a managed thread already: it stays in its own domain (attaching it to the
     * root domain would move it out of a test runner's domain, away from its forms). */
    p_domain_get = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_domain_get");
    if (p_domain_get == 0 || p_domain_get() == 0)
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
            pthread_once(&handler_once, install_error_handler);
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


/* Mono Control methods used to move, size and show windows, looked up once Windows Forms is
 * loaded (called with post_lock held). */
static void *m_from_handle, *m_set_bounds, *m_set_visible, *m_get_left, *m_get_top, *m_get_width, *m_get_height;
static void *control_class;

static int find_control_methods(void)
{
    void *(*p_get_root_domain)(void);
    void *(*p_thread_attach)(void *);
    void *(*p_domain_get)(void);
    void *(*p_image_loaded)(const char *);
    void *(*p_class_from_name)(void *, const char *, const char *);
    void *(*p_method_from_name)(void *, const char *, int);
    void *image, *klass;
    if (m_from_handle)
        return 1;
    find_mono_post();
    if (!p_runtime_invoke)
        return 0;
    p_get_root_domain = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    p_thread_attach = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_thread_attach");
    p_image_loaded = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
    p_class_from_name = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
    p_method_from_name = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    /* As in find_mono_post: a managed caller stays in its own domain. */
    p_domain_get = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_domain_get");
    if (p_domain_get == 0 || p_domain_get() == 0)
        p_thread_attach(p_get_root_domain());
    image = p_image_loaded("System.Windows.Forms");
    klass = image ? p_class_from_name(image, "System.Windows.Forms", "Control") : 0;
    if (!klass)
        return 0;
    control_class = klass;
    m_set_bounds = p_method_from_name(klass, "SetBounds", 5);
    m_set_visible = p_method_from_name(klass, "set_Visible", 1);
    m_get_left = p_method_from_name(klass, "get_Left", 0);
    m_get_top = p_method_from_name(klass, "get_Top", 0);
    m_get_width = p_method_from_name(klass, "get_Width", 0);
    m_get_height = p_method_from_name(klass, "get_Height", 0);
    m_from_handle = p_method_from_name(klass, "FromHandle", 1);
    return m_from_handle != 0;
}

/* The Mono control of a window handle, or 0. */
static void *control_of(void *hWnd)
{
    void *args[1] = { &hWnd };
    void *exc = 0, *obj;
    int ok;
    pthread_mutex_lock(&post_lock);
    ok = find_control_methods();
    pthread_mutex_unlock(&post_lock);
    if (!ok || hWnd == 0)
        return 0;
    obj = p_runtime_invoke(m_from_handle, 0, args, &exc);
    return exc ? 0 : obj;
}

static int control_int(void *ctl, void *method)
{
    void *exc = 0;
    void *r = p_runtime_invoke(method, ctl, 0, &exc);
    return (exc || !r) ? 0 : *(int32_t *)p_object_unbox(r);
}

#define BOUNDS_LOCATION 3   /* BoundsSpecified.X | Y */
#define BOUNDS_SIZE 12      /* BoundsSpecified.Width | Height */

static int control_set_bounds(void *ctl, int x, int y, int w, int h, int32_t specified)
{
    void *exc = 0;
    void *args[5] = { &x, &y, &w, &h, &specified };
    p_runtime_invoke(m_set_bounds, ctl, args, &exc);
    return exc == 0;
}

#define SWP_NOSIZE 0x1
#define SWP_NOMOVE 0x2

BOOL SetWindowPos(void *hWnd, void *hWndInsertAfter, int X, int Y, int cx, int cy, unsigned int uFlags)
{
    int32_t specified = 0;
    void *ctl = control_of(hWnd);
    if (ctl == 0)
        return 0;
    if (!(uFlags & SWP_NOMOVE))
        specified |= BOUNDS_LOCATION;
    if (!(uFlags & SWP_NOSIZE))
        specified |= BOUNDS_SIZE;
    if (specified == 0)
        return 1;
    return control_set_bounds(ctl, X, Y, cx, cy, specified);
}

/* Returns the previous visibility, which Win32 gives as nonzero for "was visible". */
BOOL ShowWindow(void *hWnd, int nCmdShow)
{
    void *exc = 0;
    unsigned char visible = nCmdShow != 0;   /* SW_HIDE is 0; every other command shows */
    void *args[1] = { &visible };
    void *ctl = control_of(hWnd);
    if (ctl == 0 || m_set_visible == 0)
        return 0;
    p_runtime_invoke(m_set_visible, ctl, args, &exc);
    return 1;
}

#define WM_NCLBUTTONDOWN 161

/* The move / size loop of a left button press on a caption (2) or border (10-17). */
static void move_size_loop(void *hWnd, int hit)
{
    Display *d;
    Window root, child;
    int rx, ry, wx, wy, sx, sy;
    unsigned int mask;
    int left, top, width, height;
    void *ctl = control_of(hWnd);
    if (ctl == 0)
        return;
    d = XOpenDisplay(0);
    if (d == 0)
        return;
    left = control_int(ctl, m_get_left);
    top = control_int(ctl, m_get_top);
    width = control_int(ctl, m_get_width);
    height = control_int(ctl, m_get_height);
    root = DefaultRootWindow(d);
    XQueryPointer(d, root, &root, &child, &sx, &sy, &wx, &wy, &mask);
    while (mask & Button1Mask) {
        int dx, dy, x = left, y = top, w = width, h = height;
        usleep(15000);
        if (!XQueryPointer(d, root, &root, &child, &rx, &ry, &wx, &wy, &mask))
            break;
        dx = rx - sx;
        dy = ry - sy;
        switch (hit) {
        case 2: x += dx; y += dy; break;
        case 10: x += dx; w -= dx; break;                      /* left */
        case 11: w += dx; break;                               /* right */
        case 12: y += dy; h -= dy; break;                      /* top */
        case 13: x += dx; w -= dx; y += dy; h -= dy; break;    /* top left */
        case 14: w += dx; y += dy; h -= dy; break;             /* top right */
        case 15: h += dy; break;                               /* bottom */
        case 16: x += dx; w -= dx; h += dy; break;             /* bottom left */
        case 17: w += dx; h += dy; break;                      /* bottom right */
        default: break;
        }
        if (w < 1) w = 1;
        if (h < 1) h = 1;
        control_set_bounds(ctl, x, y, w, h, BOUNDS_LOCATION | BOUNDS_SIZE);
    }
    XCloseDisplay(d);
}

#define EM_FORMATRANGE 0x439

/* EM_FORMATRANGE: the rich edit box's text from cpMin to cpMax (-1 = end) is drawn in the box's
 * font and fore colour, wrapped, into the rectangle rc (twips, 15 to a pixel as the callers count)
 * of the device context, which is a System.Drawing Graphics' GetHdc (libgdiplus gives the Graphics
 * itself, and Graphics.FromHdc draws on the same bitmap). Formatting within the text is not kept.
 * Only the lines that fit whole into rc are drawn (StringFormatFlags.LineLimit), at least one line;
 * the answer is the index of the first character not drawn, as measured by Graphics.MeasureString
 * with the same font, rectangle and format, or INT_MAX when the rest of the range was drawn. */
struct char_range { int32_t cpMin, cpMax; };
struct format_range {
    void *hdc, *hdcTarget;
    int32_t rc[4], rcPage[4];
    struct char_range chrg;
};

static void *method_of(void *klass, const char *desc)
{
    void *(*p_desc_new)(const char *, int) = (void *(*)(const char *, int))dlsym(RTLD_DEFAULT, "mono_method_desc_new");
    void *(*p_desc_search)(void *, void *) = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_method_desc_search_in_class");
    void (*p_desc_free)(void *) = (void (*)(void *))dlsym(RTLD_DEFAULT, "mono_method_desc_free");
    void *d, *m;
    if (!p_desc_new || !p_desc_search || !p_desc_free || !klass)
        return 0;
    d = p_desc_new(desc, 1);
    if (!d)
        return 0;
    m = p_desc_search(d, klass);
    p_desc_free(d);
    return m;
}

static int draw_format_range(void *hWnd, const struct format_range *fr)
{
    static void *get_text, *get_font, *get_fore, *from_hdc, *draw_string, *brush_ctor, *g_dispose, *b_dispose, *brush_class;
    static void *format_class, *format_ctor, *format_flags, *format_dispose, *measure_string;
    void *(*p_virtual)(void *, void *) = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_object_get_virtual_method");
    void *(*p_domain_get)(void) = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_domain_get");
    void *(*p_object_new)(void *, void *) = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_object_new");
    int (*p_string_length)(void *) = (int (*)(void *))dlsym(RTLD_DEFAULT, "mono_string_length");
    uint16_t *(*p_string_chars)(void *) = (uint16_t *(*)(void *))dlsym(RTLD_DEFAULT, "mono_string_chars");
    void *(*p_string_new_utf16)(void *, const uint16_t *, int) = (void *(*)(void *, const uint16_t *, int))dlsym(RTLD_DEFAULT, "mono_string_new_utf16");
    void *(*p_image_loaded)(const char *) = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*p_class_from_name)(void *, const char *, const char *) = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *ctl, *exc = 0, *text, *sub, *font, *fore, *g, *brush, *domain, *format;
    int len, from, to, fitted = 0, lines = 0, flags = 0x2000; /* StringFormatFlags.LineLimit */
    float rect[4];
    void *args[6];
    ctl = control_of(hWnd);
    if (!ctl || !p_virtual || !p_domain_get || !p_object_new || !p_string_length || !p_string_chars ||
        !p_string_new_utf16 || !p_image_loaded || !p_class_from_name)
        return -1;
    if (!draw_string) {
        void *drawing = p_image_loaded("System.Drawing");
        void *graphics = drawing ? p_class_from_name(drawing, "System.Drawing", "Graphics") : 0;
        brush_class = drawing ? p_class_from_name(drawing, "System.Drawing", "SolidBrush") : 0;
        format_class = drawing ? p_class_from_name(drawing, "System.Drawing", "StringFormat") : 0;
        get_text = method_of(control_class, "System.Windows.Forms.Control:get_Text()");
        get_font = method_of(control_class, "System.Windows.Forms.Control:get_Font()");
        get_fore = method_of(control_class, "System.Windows.Forms.Control:get_ForeColor()");
        from_hdc = method_of(graphics, "System.Drawing.Graphics:FromHdc(intptr)");
        g_dispose = method_of(graphics, "System.Drawing.Graphics:Dispose()");
        brush_ctor = method_of(brush_class, "System.Drawing.SolidBrush:.ctor(System.Drawing.Color)");
        b_dispose = method_of(brush_class, "System.Drawing.Brush:Dispose()");
        format_ctor = method_of(format_class, "System.Drawing.StringFormat:.ctor(System.Drawing.StringFormatFlags)");
        format_flags = method_of(format_class, "System.Drawing.StringFormat:set_FormatFlags(System.Drawing.StringFormatFlags)");
        format_dispose = method_of(format_class, "System.Drawing.StringFormat:Dispose()");
        measure_string = method_of(graphics, "System.Drawing.Graphics:MeasureString(string,System.Drawing.Font,System.Drawing.SizeF,System.Drawing.StringFormat,int&,int&)");
        draw_string = method_of(graphics, "System.Drawing.Graphics:DrawString(string,System.Drawing.Font,System.Drawing.Brush,System.Drawing.RectangleF,System.Drawing.StringFormat)");
        if (!get_text || !get_font || !get_fore || !from_hdc || !g_dispose || !brush_ctor || !format_ctor ||
            !format_flags || !format_dispose || !measure_string || !draw_string) {
            draw_string = 0;
            return -1;
        }
    }
    domain = p_domain_get();
    text = p_runtime_invoke(p_virtual(ctl, get_text), ctl, 0, &exc);
    if (exc || !text)
        return -1;
    len = p_string_length(text);
    from = fr->chrg.cpMin < 0 ? 0 : fr->chrg.cpMin;
    to = (fr->chrg.cpMax < 0 || fr->chrg.cpMax > len) ? len : fr->chrg.cpMax;
    if (from > to)
        from = to;
    sub = p_string_new_utf16(domain, p_string_chars(text) + from, to - from);
    font = p_runtime_invoke(p_virtual(ctl, get_font), ctl, 0, &exc);
    fore = exc ? 0 : p_runtime_invoke(p_virtual(ctl, get_fore), ctl, 0, &exc);
    if (exc || !font || !fore)
        return -1;
    args[0] = (void *)&fr->hdc;
    g = p_runtime_invoke(from_hdc, 0, args, &exc);
    if (exc || !g)
        return -1;
    brush = p_object_new(domain, brush_class);
    args[0] = p_object_unbox(fore);
    p_runtime_invoke(brush_ctor, brush, args, &exc);
    rect[0] = fr->rc[0] / 15.0f;
    rect[1] = fr->rc[1] / 15.0f;
    rect[2] = (fr->rc[2] - fr->rc[0]) / 15.0f;
    rect[3] = (fr->rc[3] - fr->rc[1]) / 15.0f;
    format = p_object_new(domain, format_class);
    args[0] = &flags;
    if (!exc)
        p_runtime_invoke(format_ctor, format, args, &exc);
    args[0] = sub;
    args[1] = font;
    args[2] = rect + 2;
    args[3] = format;
    args[4] = &fitted;
    args[5] = &lines;
    if (!exc)
        p_runtime_invoke(measure_string, g, args, &exc);
    /* A page lower than one line still takes the first line, drawn cut at the bottom. */
    if (!exc && fitted == 0 && from < to) {
        flags = 0;
        args[0] = &flags;
        p_runtime_invoke(format_flags, format, args, &exc);
        args[0] = sub;
        if (!exc)
            p_runtime_invoke(measure_string, g, args, &exc);
    }
    args[2] = brush;
    args[3] = rect;
    args[4] = format;
    if (!exc)
        p_runtime_invoke(draw_string, g, args, &exc);
    exc = 0;
    p_runtime_invoke(g_dispose, g, 0, &exc);
    exc = 0;
    if (b_dispose)
        p_runtime_invoke(b_dispose, brush, 0, &exc);
    exc = 0;
    p_runtime_invoke(format_dispose, format, 0, &exc);
    return (fitted <= 0 || from + fitted >= to) ? INT_MAX : from + fitted;
}

intptr_t SendMessage(void *hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    if ((Msg & 0xffffffffu) == EM_FORMATRANGE && lParam != 0) {
        const struct format_range *fr = (const struct format_range *)lParam;
        int next;
        if (wParam != 0 && (next = draw_format_range(hWnd, fr)) >= 0)
            return next;
        return fr->chrg.cpMax >= 0 ? fr->chrg.cpMax : INT_MAX;
    }
    if ((Msg & 0xffffffffu) == WM_NCLBUTTONDOWN)
        move_size_loop(hWnd, (int)wParam);
    return 0;
}

int GetWindowLong(void *hWnd, int nIndex)
{
    return 0;
}

int SetWindowLong(void *hWnd, int nIndex, int dwNewLong)
{
    return 0;
}


/* Global hot keys: grabs on the root window of a display connection of their own. */
struct hotkey { void *hwnd; int id; unsigned int mods, vk; KeyCode code; unsigned int xmods; };
static pthread_mutex_t hot_lock = PTHREAD_MUTEX_INITIALIZER;
static Display *hot_display;
static struct hotkey hotkeys[64];
static int hotkey_count;
static int hot_failed;

/* Errors on our own connections (e.g. a window that is gone, a key another client grabs) are only
 * noted; others go on to the handler that was installed before (Mono's). The Xlib handler is one for
 * the whole process, so it is installed once for both connections. */
static int error_handler(Display *d, XErrorEvent *e)
{
    if (d == post_display) {
        post_failed = 1;
        return 0;
    }
    if (d == hot_display) {
        hot_failed = 1;
        return 0;
    }
    return previous_handler ? previous_handler(d, e) : 0;
}

static void install_error_handler(void)
{
    previous_handler = XSetErrorHandler(error_handler);
}

static KeySym keysym_of(unsigned int vk)
{
    if (vk >= 0x70 && vk <= 0x87) return XK_F1 + (vk - 0x70);
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    switch (vk) {
    case 0x0D: return XK_Return;
    case 0x1B: return XK_Escape;
    case 0x20: return XK_space;
    case 0x2E: return XK_Delete;
    default: return NoSymbol;
    }
}

/* MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4, MOD_WIN 8 */
static unsigned int xmods_of(unsigned int mods)
{
    return ((mods & 1) ? Mod1Mask : 0) | ((mods & 2) ? ControlMask : 0) |
           ((mods & 4) ? ShiftMask : 0) | ((mods & 8) ? Mod4Mask : 0);
}

static const unsigned int lock_variants[4] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static void *hot_thread(void *arg)
{
    for (;;) {
        XEvent ev;
        int i, have = 0;
        struct hotkey hit;
        pthread_mutex_lock(&hot_lock);
        while (XPending(hot_display)) {
            XNextEvent(hot_display, &ev);
            if (ev.type != KeyPress)
                continue;
            for (i = 0; i < hotkey_count; i++) {
                unsigned int state = ev.xkey.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask);
                if (hotkeys[i].code == ev.xkey.keycode && hotkeys[i].xmods == state) {
                    hit = hotkeys[i];
                    have = 1;
                    break;
                }
            }
            if (have)
                break;
        }
        pthread_mutex_unlock(&hot_lock);
        if (have)
            PostMessage(hit.hwnd, 0x312, hit.id, (intptr_t)(hit.mods | (hit.vk << 16)));
        else
            usleep(20000);
    }
    return arg;
}

static void grab_hotkey(struct hotkey *k, int grab)
{
    int i;
    Window root = DefaultRootWindow(hot_display);
    for (i = 0; i < 4; i++) {
        if (grab)
            XGrabKey(hot_display, k->code, k->xmods | lock_variants[i], root, False, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(hot_display, k->code, k->xmods | lock_variants[i], root);
    }
}

BOOL RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    BOOL ok = 0;
    KeySym sym = keysym_of(vk);
    pthread_mutex_lock(&hot_lock);
    if (hot_display == 0) {
        pthread_t t;
        hot_display = XOpenDisplay(0);
        if (hot_display != 0) {
            pthread_once(&handler_once, install_error_handler);
            pthread_create(&t, 0, hot_thread, 0);
            pthread_detach(t);
        }
    }
    if (hot_display != 0 && sym != NoSymbol && hotkey_count < 64) {
        struct hotkey *k = &hotkeys[hotkey_count];
        k->hwnd = hWnd;
        k->id = id;
        k->mods = fsModifiers & 0xF;
        k->vk = vk;
        k->code = XKeysymToKeycode(hot_display, sym);
        k->xmods = xmods_of(fsModifiers);
        hot_failed = 0;
        if (k->code != 0) {
            grab_hotkey(k, 1);
            XSync(hot_display, False);
            if (!hot_failed) {
                hotkey_count++;
                ok = 1;
            } else {
                grab_hotkey(k, 0);
            }
        }
    }
    pthread_mutex_unlock(&hot_lock);
    return ok;
}

BOOL UnregisterHotKey(void *hWnd, int id)
{
    int i;
    BOOL ok = 0;
    pthread_mutex_lock(&hot_lock);
    for (i = 0; i < hotkey_count; i++) {
        if (hotkeys[i].hwnd == hWnd && hotkeys[i].id == id) {
            grab_hotkey(&hotkeys[i], 0);
            XSync(hot_display, False);
            hotkeys[i] = hotkeys[--hotkey_count];
            ok = 1;
            break;
        }
    }
    pthread_mutex_unlock(&hot_lock);
    return ok;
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
