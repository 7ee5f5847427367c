/*
 * libuser32.so: a stand-in for the Win32 user32 functions that NetFormEditor's embedded mode
 * calls (GetWindowRect, GetWindowLong, SetWindowLong), answered from the X server under Mono on
 * Linux. Mono's window handles are X window ids, and Mono loads this library from the program's
 * folder for DllImport("user32.dll").
 *
 * Build: gcc -shared -fPIC -o libuser32.so user32.c -lX11
 */
#include <stdint.h>
#include <X11/Xlib.h>

typedef struct {
    int left;
    int top;
    int right;
    int bottom;
} RECT;

#define GWL_EXSTYLE -20
#define WS_EX_TOOLWINDOW 0x00000080
#define MAX_WINDOWS 64

static Display *display;

/* The extended style of each window that SetWindowLong was given. */
static struct {
    Window window;
    int exStyle;
} styles[MAX_WINDOWS];
static int styleCount;

/* A bad window id gives an X error; ignored, so it does not end the process. */
static int IgnoreError(Display *d, XErrorEvent *e)
{
    return 0;
}

/* Opens $DISPLAY on the first call. */
static Display *GetDisplay(void)
{
    if (display == NULL) {
        display = XOpenDisplay(NULL);
    }
    return display;
}

/* The window's screen rectangle, border included; FALSE and lpRect untouched for an unknown window. */
int GetWindowRect(void *hWnd, RECT *lpRect)
{
    Window window = (Window)(uintptr_t)hWnd;
    XWindowAttributes attributes;
    XErrorHandler previous;
    Window child;
    int x;
    int y;
    int found;

    if (GetDisplay() == NULL) {
        return 0;
    }
    previous = XSetErrorHandler(IgnoreError);
    found = XGetWindowAttributes(display, window, &attributes)
        && XTranslateCoordinates(display, window, attributes.root, 0, 0, &x, &y, &child);
    XSetErrorHandler(previous);
    if (!found) {
        return 0;
    }
    lpRect->left = x - attributes.border_width;
    lpRect->top = y - attributes.border_width;
    lpRect->right = x + attributes.width + attributes.border_width;
    lpRect->bottom = y + attributes.height + attributes.border_width;
    return 1;
}

static int FindStyle(Window window)
{
    int i;

    for (i = 0; i < styleCount; i++) {
        if (styles[i].window == window) {
            return i;
        }
    }
    return -1;
}

/* Only GWL_EXSTYLE is kept; 0 for anything else. */
int GetWindowLong(void *hWnd, int nIndex)
{
    int i = FindStyle((Window)(uintptr_t)hWnd);

    if (nIndex != GWL_EXSTYLE || i < 0) {
        return 0;
    }
    return styles[i].exStyle;
}

/*
 * The window that the window manager manages: the first one up from the given window that has
 * WM_STATE or whose parent is the root (a Mono form's handle is a child of that window).
 */
static Window TopLevelWindow(Window window)
{
    Atom wmState = XInternAtom(display, "WM_STATE", False);
    Window root;
    Window parent;
    Window *children;
    unsigned int count;
    Atom type;
    int format;
    unsigned long items;
    unsigned long after;
    unsigned char *data;

    for (;;) {
        type = None;
        data = NULL;
        XGetWindowProperty(display, window, wmState, 0, 0, False, AnyPropertyType, &type, &format, &items, &after, &data);
        if (data != NULL) {
            XFree(data);
        }
        if (type != None || !XQueryTree(display, window, &root, &parent, &children, &count)) {
            return window;
        }
        if (children != NULL) {
            XFree(children);
        }
        if (parent == root) {
            return window;
        }
        window = parent;
    }
}

/* Asks the window manager to add or remove skip-taskbar and skip-pager (_NET_WM_STATE). */
static void SetSkipTaskbar(Window window, Window root, int skip)
{
    XEvent event = { 0 };

    event.xclient.type = ClientMessage;
    event.xclient.window = TopLevelWindow(window);
    event.xclient.message_type = XInternAtom(display, "_NET_WM_STATE", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = skip ? 1 : 0; /* _NET_WM_STATE_ADD or _NET_WM_STATE_REMOVE */
    event.xclient.data.l[1] = XInternAtom(display, "_NET_WM_STATE_SKIP_TASKBAR", False);
    event.xclient.data.l[2] = XInternAtom(display, "_NET_WM_STATE_SKIP_PAGER", False);
    event.xclient.data.l[3] = 1;
    XSendEvent(display, root, False, SubstructureRedirectMask | SubstructureNotifyMask, &event);
}

/*
 * Keeps GWL_EXSTYLE for the window and returns the previous value; a change of WS_EX_TOOLWINDOW
 * goes to the window manager. 0 and nothing kept for an unknown window or another index.
 */
int SetWindowLong(void *hWnd, int nIndex, int dwNewLong)
{
    Window window = (Window)(uintptr_t)hWnd;
    XWindowAttributes attributes;
    XErrorHandler previous;
    int found;
    int i;
    int old;

    if (nIndex != GWL_EXSTYLE || GetDisplay() == NULL) {
        return 0;
    }
    previous = XSetErrorHandler(IgnoreError);
    found = XGetWindowAttributes(display, window, &attributes);
    i = FindStyle(window);
    if (found && i < 0 && styleCount < MAX_WINDOWS) {
        i = styleCount++;
        styles[i].window = window;
        styles[i].exStyle = 0;
    }
    old = 0;
    if (found && i >= 0) {
        old = styles[i].exStyle;
        styles[i].exStyle = dwNewLong;
        if ((old ^ dwNewLong) & WS_EX_TOOLWINDOW) {
            SetSkipTaskbar(window, attributes.root, dwNewLong & WS_EX_TOOLWINDOW);
        }
    }
    XSync(display, False);
    XSetErrorHandler(previous);
    return old;
}
