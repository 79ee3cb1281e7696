/*
 * Stand-in for the user32.dll and winmm.dll calls that LiaoTianFu's Form1 makes, for Mono on
 * X11. Built as libuser32.so and libwinmm.so beside LiaoTianFu.exe, where Mono finds them by name.
 * - A handle stands for one window's life, as on Windows: it carries the X window id in its low
 *   32 bits and a number of its own above them. Once the window is destroyed its handle stays
 *   dead, and a window found later gets a new handle even when X gives it the old id.
 * - FindWindow searches the top-level windows by title; FindWindowEx searches all of the
 *   parent's descendants, since Mono nests a control's window inside its form's.
 * - SetParent reparents, MoveWindow moves and resizes, IsWindow tells whether the window exists.
 * - X errors are ignored rather than ending the process.
 * - Windows applies a window's text at once, while Mono's WinForms keeps it in its X connection
 *   until its message loop runs; so the searches first flush that connection, which they reach
 *   through Mono's embedding API.
 * - mciSendString stands in for the sound device: it prints each command.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <dlfcn.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>

static Display *dpy;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int failed;

/* The handles of the windows handed out that still exist. */
static struct { Window xid; intptr_t handle; } *live;
static size_t nlive, caplive;
static intptr_t serial;

static int ignore_error(Display *d, XErrorEvent *e)
{
    failed = 1;
    return 0;
}

static Display *display(void)
{
    if (!dpy) {
        dpy = XOpenDisplay(NULL);
        XSetErrorHandler(ignore_error);
    }
    return dpy;
}

/* Opens the display, and forgets the handles of the windows destroyed since the last call. */
static int ready(void)
{
    if (!display())
        return 0;
    XSync(dpy, False);
    while (XPending(dpy)) {
        XEvent e;
        XNextEvent(dpy, &e);
        for (size_t i = 0; e.type == DestroyNotify && i < nlive; i++)
            if (live[i].xid == e.xdestroywindow.window)
                live[i] = live[--nlive];
    }
    return 1;
}

/* The window's handle; a window seen for the first time is watched for its end. */
static intptr_t handle_of(Window w)
{
    if (!w)
        return 0;
    for (size_t i = 0; i < nlive; i++)
        if (live[i].xid == w)
            return live[i].handle;
    failed = 0;
    XSelectInput(dpy, w, StructureNotifyMask);
    XSync(dpy, False);
    if (failed)
        return 0;
    if (nlive == caplive)
        live = realloc(live, (caplive = caplive ? 2 * caplive : 16) * sizeof *live);
    live[nlive].xid = w;
    live[nlive].handle = (++serial << 32) | (intptr_t)w;
    return live[nlive++].handle;
}

/* The X window behind a handle, or 0 when that window has been destroyed. */
static Window window_of(intptr_t h)
{
    for (size_t i = 0; i < nlive; i++)
        if (live[i].handle == h)
            return live[i].xid;
    return 0;
}

/* Flushes Mono's own X connection, System.Windows.Forms.XplatUIX11.DisplayHandle. */
static void flush_host(void)
{
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*field_from_name)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void *(*domain_get)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    void *(*class_vtable)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_class_vtable");
    void (*static_get_value)(void *, void *, void *) = dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
    if (!image_loaded || !class_from_name || !field_from_name || !domain_get || !class_vtable || !static_get_value)
        return;
    void *image = image_loaded("System.Windows.Forms");
    void *klass = image ? class_from_name(image, "System.Windows.Forms", "XplatUIX11") : NULL;
    void *field = klass ? field_from_name(klass, "DisplayHandle") : NULL;
    Display *host = NULL;
    if (field)
        static_get_value(class_vtable(domain_get(), klass), field, &host);
    if (host)
        XFlush(host);
}

/* The window's title in UTF-8: _NET_WM_NAME, else WM_NAME converted. */
static int has_title(Window w, const char *title)
{
    Atom type;
    int format, match = 0;
    unsigned long n, after;
    unsigned char *value = NULL;
    if (XGetWindowProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), 0, 1024, False,
                           AnyPropertyType, &type, &format, &n, &after, &value) == Success && value) {
        match = strcmp((char *)value, title) == 0;
        XFree(value);
        return match;
    }
    XTextProperty tp;
    if (XGetWMName(dpy, w, &tp) && tp.value) {
        char **list = NULL;
        int count = 0;
        if (Xutf8TextPropertyToTextList(dpy, &tp, &list, &count) >= Success && count > 0) {
            match = strcmp(list[0], title) == 0;
            XFreeStringList(list);
        }
        XFree(tp.value);
    }
    return match;
}

/* Depth-first search below parent; depth 1 looks at the direct children only. */
static Window find(Window parent, const char *title, int depth)
{
    Window root, up, *kids = NULL, found = 0;
    unsigned int n = 0;
    if (!XQueryTree(dpy, parent, &root, &up, &kids, &n))
        return 0;
    for (unsigned int i = 0; i < n && !found; i++)
        if (title == NULL || has_title(kids[i], title))
            found = kids[i];
    for (unsigned int i = 0; i < n && !found && depth != 1; i++)
        found = find(kids[i], title, depth - 1);
    if (kids)
        XFree(kids);
    return found;
}

intptr_t FindWindow(const char *cls, const char *title)
{
    pthread_mutex_lock(&lock);
    flush_host();
    intptr_t w = ready() ? handle_of(find(DefaultRootWindow(dpy), title, 1)) : 0;
    pthread_mutex_unlock(&lock);
    return w;
}

intptr_t FindWindowEx(intptr_t parent, intptr_t after, const char *cls, const char *title)
{
    pthread_mutex_lock(&lock);
    flush_host();
    Window p = ready() ? window_of(parent) : 0;
    intptr_t w = p ? handle_of(find(p, title, -1)) : 0;
    pthread_mutex_unlock(&lock);
    return w;
}

long SetParent(intptr_t child, intptr_t parent)
{
    pthread_mutex_lock(&lock);
    Window c = ready() ? window_of(child) : 0, p = window_of(parent);
    if (c && p) {
        XReparentWindow(dpy, c, p, 0, 0);
        XSync(dpy, False);
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

int MoveWindow(intptr_t w, int x, int y, int width, int height, int repaint)
{
    pthread_mutex_lock(&lock);
    Window x11 = ready() ? window_of(w) : 0;
    failed = 0;
    if (x11 && width > 0 && height > 0) {
        XMoveResizeWindow(dpy, x11, x, y, width, height);
        XSync(dpy, False);
    }
    int ok = x11 && !failed;
    pthread_mutex_unlock(&lock);
    return ok;
}

int IsWindow(intptr_t w)
{
    XWindowAttributes attrs;
    pthread_mutex_lock(&lock);
    Window x11 = ready() ? window_of(w) : 0;
    failed = 0;
    int ok = x11 && XGetWindowAttributes(dpy, x11, &attrs) && !failed;
    pthread_mutex_unlock(&lock);
    return ok ? 1 : 0;
}

int mciSendString(const char *command, char *ret, unsigned int size, intptr_t callback)
{
    printf("mciSendString: %s\n", command);
    fflush(stdout);
    return 0;
}
