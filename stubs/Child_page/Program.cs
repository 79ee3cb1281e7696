// Plain stand-in for the per-shop chat program that LiaoTianFu embeds: a top-level X window
// named "chatOnline" that draws the shop given as its argument and runs until it is ended. It
// talks to libX11 directly, without WinForms, so that its window shows well inside the 800 ms
// that LiaoTianFu waits before it looks for the window.
using System;
using System.Runtime.InteropServices;
using System.Text;

static class Program
{
    private const long ExposureMask = 1L << 15;

    private const int Expose = 12;

    [DllImport("libX11.so.6")]
    private static extern IntPtr XOpenDisplay(string name);

    [DllImport("libX11.so.6")]
    private static extern int XDefaultScreen(IntPtr display);

    [DllImport("libX11.so.6")]
    private static extern IntPtr XRootWindow(IntPtr display, int screen);

    [DllImport("libX11.so.6")]
    private static extern IntPtr XDefaultGC(IntPtr display, int screen);

    [DllImport("libX11.so.6")]
    private static extern UIntPtr XBlackPixel(IntPtr display, int screen);

    [DllImport("libX11.so.6")]
    private static extern UIntPtr XWhitePixel(IntPtr display, int screen);

    [DllImport("libX11.so.6")]
    private static extern IntPtr XCreateSimpleWindow(IntPtr display, IntPtr parent, int x, int y, uint width, uint height, uint border, UIntPtr borderPixel, UIntPtr background);

    [DllImport("libX11.so.6")]
    private static extern int XStoreName(IntPtr display, IntPtr window, string name);

    [DllImport("libX11.so.6")]
    private static extern int XSelectInput(IntPtr display, IntPtr window, IntPtr mask);

    [DllImport("libX11.so.6")]
    private static extern int XMapWindow(IntPtr display, IntPtr window);

    [DllImport("libX11.so.6")]
    private static extern int XFlush(IntPtr display);

    [DllImport("libX11.so.6")]
    private static extern int XNextEvent(IntPtr display, long[] xevent);

    [DllImport("libX11.so.6")]
    private static extern int XDrawString(IntPtr display, IntPtr drawable, IntPtr gc, int x, int y, byte[] text, int length);

    static void Main(string[] args)
    {
        byte[] shop = Encoding.UTF8.GetBytes(args.Length > 0 ? args[0] : "");
        IntPtr display = XOpenDisplay(null);
        int screen = XDefaultScreen(display);
        IntPtr window = XCreateSimpleWindow(display, XRootWindow(display, screen), 0, 0, 400, 300, 0, XBlackPixel(display, screen), XWhitePixel(display, screen));
        XStoreName(display, window, "chatOnline");
        XSelectInput(display, window, (IntPtr)ExposureMask);
        XMapWindow(display, window);
        XFlush(display);
        // XEvent is a union of 24 longs; its first member is the event's type.
        long[] xevent = new long[24];
        while (XNextEvent(display, xevent) == 0)
        {
            if ((int)xevent[0] == Expose)
            {
                XDrawString(display, window, XDefaultGC(display, screen), 10, 20, shop, shop.Length);
            }
        }
    }
}
