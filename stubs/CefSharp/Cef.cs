// Stand-in for the Chromium engine's .NET wrapper (CefSharp), which no registry here serves.
// It holds only the members that CaiGou's two forms and OpenPageSelf use. Pages are fetched
// through the machine's proxy setting; AngleSharp holds the DOM and AngleSharp.Js runs the
// scripts. See ChromiumWebBrowser.cs for the browser control.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Io;
using CefSharp.WinForms;

namespace CefSharp
{
    public static class Cef
    {
        internal static CefSettings Settings = new CefSettings();

        internal static readonly CookieStore Cookies = new CookieStore();

        public static bool Initialize(CefSettings settings)
        {
            Settings = settings;
            return true;
        }

        public static void EnableHighDPISupport()
        {
        }

        public static ICookieManager GetGlobalCookieManager()
        {
            return Cookies;
        }
    }

    /// <summary>
    /// One lock serialises every browser's engine, since several threads call it at once. The
    /// callers take turns in the order they came, as Chromium answers them in order.
    /// </summary>
    internal sealed class EngineLock : IDisposable
    {
        private static readonly object gate = new object();

        private static readonly EngineLock held = new EngineLock();

        private static long next;

        private static long serving;

        public static EngineLock Take()
        {
            lock (gate)
            {
                long ticket = next++;
                while (ticket != serving)
                {
                    Monitor.Wait(gate);
                }
            }
            return held;
        }

        public void Dispose()
        {
            lock (gate)
            {
                serving++;
                Monitor.PulseAll(gate);
            }
        }
    }

    public class CefSettings
    {
        public bool PersistSessionCookies { get; set; }
        public string Locale { get; set; }
        public string CachePath { get; set; }
        public string AcceptLanguageList { get; set; }
        public string UserAgent { get; set; }
    }

    public enum CefState
    {
        Enabled
    }

    public class BrowserSettings
    {
        public CefState FileAccessFromFileUrls { get; set; }
        public CefState UniversalAccessFromFileUrls { get; set; }
        public CefState WebSecurity { get; set; }
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
    }

    public interface ICookieVisitor : IDisposable
    {
        bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie);
    }

    public interface ICookieManager
    {
        bool VisitAllCookies(ICookieVisitor visitor);
    }

    /// <summary>
    /// Decides what happens to a link or window.open aimed at a new window. Returning true means
    /// it was handled; otherwise no window opens, since the stand-in has no popups.
    /// </summary>
    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(ChromiumWebBrowser browser, string targetUrl);
    }

    public interface IFrame
    {
        string Url { get; }
        Task<string> GetSourceAsync();
        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser)
        {
            Browser = browser;
        }

        public IBrowser Browser { get; }
    }

    public class JavascriptResponse
    {
        public object Result { get; set; }
    }

    /// <summary>
    /// The global cookie store: what the sites set, sent back on the browsers' requests and
    /// readable by document.cookie.
    /// </summary>
    internal class CookieStore : ICookieManager, ICookieProvider
    {
        private readonly CookieContainer container = new CookieContainer();

        private readonly HashSet<string> sites = new HashSet<string>();

        public string GetCookie(Url url)
        {
            lock (this)
            {
                return container.GetCookieHeader(new Uri(url.Href));
            }
        }

        public void SetCookie(Url url, string value)
        {
            lock (this)
            {
                Uri uri = new Uri(url.Href);
                sites.Add(uri.GetLeftPart(UriPartial.Authority));
                try
                {
                    container.SetCookies(uri, value);
                }
                catch (CookieException)
                {
                }
            }
        }

        public bool VisitAllCookies(ICookieVisitor visitor)
        {
            List<System.Net.Cookie> all;
            lock (this)
            {
                all = sites.SelectMany(site => container.GetCookies(new Uri(site)).Cast<System.Net.Cookie>())
                    .GroupBy(c => c.Domain + c.Path + c.Name).Select(g => g.First()).ToList();
            }
            for (int i = 0; i < all.Count; i++)
            {
                bool deleteCookie = false;
                Cookie cookie = new Cookie { Name = all[i].Name, Value = all[i].Value, Domain = all[i].Domain };
                if (!visitor.Visit(cookie, i, all.Count, ref deleteCookie))
                {
                    break;
                }
            }
            visitor.Dispose();
            return true;
        }
    }
}
