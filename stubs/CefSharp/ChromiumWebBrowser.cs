// Stand-in for the Chromium browser control (see Cef.cs). It shows the page's title and text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Browser;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using AngleSharp.Js;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IBrowser, IFrame
    {
        private readonly IBrowsingContext context;

        private IDocument document;

        private readonly List<string> history = new List<string>();

        private int historyIndex = -1;

        /// <summary>
        /// Loads run one after another, on a worker thread, in the order they were asked for.
        /// </summary>
        private Task loads = Task.FromResult(0);

        private readonly string startAddress;

        /// <summary>
        /// What the control shows: the page's title, its links (a click on one follows it) and
        /// its text.
        /// </summary>
        private string screenTitle = "";

        private List<IHtmlAnchorElement> links = new List<IHtmlAnchorElement>();

        private List<string> linkTexts = new List<string>();

        private string screenText = "";

        public ChromiumWebBrowser(string address, object requestContext = null)
        {
            startAddress = address;
            DefaultHttpRequester requester = new DefaultHttpRequester(Cef.Settings.UserAgent);
            if (!string.IsNullOrEmpty(Cef.Settings.AcceptLanguageList))
            {
                requester.Headers["Accept-Language"] = Cef.Settings.AcceptLanguageList;
            }
            IConfiguration config = Configuration.Default
                .WithDefaultLoader()
                .WithOnly<IRequester>(requester)
                .WithJs()
                .With(Cef.Cookies)
                .With<INavigationHandler>(ctx => new Navigator(this, ctx));
            context = BrowsingContext.New(config);
        }

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public string Address { get; private set; } = "";

        /// <summary>
        /// Stored but never read in this stub, so these flags change nothing, unlike CefSharp,
        /// which applies them when it creates the browser.
        /// </summary>
        public BrowserSettings BrowserSettings { get; set; }

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public IFrame MainFrame
        {
            get { return this; }
        }

        public string Url
        {
            get { return Address; }
        }

        public IFrame GetMainFrame()
        {
            return this;
        }

        public void Load(string url)
        {
            Enqueue(DocumentRequest.Get(new Url(url)), -1);
        }

        public void Back()
        {
            if (historyIndex > 0)
            {
                Enqueue(DocumentRequest.Get(new Url(history[historyIndex - 1])), historyIndex - 1);
            }
        }

        public void Forward()
        {
            if (historyIndex >= 0 && historyIndex < history.Count - 1)
            {
                Enqueue(DocumentRequest.Get(new Url(history[historyIndex + 1])), historyIndex + 1);
            }
        }

        /// <summary>
        /// The current DOM as HTML.
        /// </summary>
        public Task<string> GetSourceAsync()
        {
            if (IsDisposed)
            {
                // A closed browser never answers.
                return new TaskCompletionSource<string>().Task;
            }
            using (EngineLock.Take())
            {
                return Task.FromResult(document == null ? "" : document.DocumentElement.OuterHtml);
            }
        }

        public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1)
        {
            // scriptUrl and startLine are ignored here, and the call returns only after the script
            // has run, unlike CefSharp, which returns without waiting.
            EvaluateScriptAsync(code);
        }

        public void ExecuteScriptAsync(string script)
        {
            EvaluateScriptAsync(script);
        }

        /// <summary>
        /// Runs the script on the current page; Result is its value, with whole numbers as int,
        /// or null when it fails.
        /// </summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            JavascriptResponse response = new JavascriptResponse();
            if (IsDisposed)
            {
                return new TaskCompletionSource<JavascriptResponse>().Task;
            }
            // This stub runs the script on the calling thread while it holds the engine lock and
            // hands back a task that is already complete, unlike CefSharp, which evaluates the
            // script in the render process and completes the task later. A script error gives a
            // null Result here instead of CefSharp's failure message.
            using (EngineLock.Take())
            {
                try
                {
                    object result = document == null ? null : document.ExecuteScript(script);
                    if (result is double && (double)result == Math.Floor((double)result) && Math.Abs((double)result) < int.MaxValue)
                    {
                        result = Convert.ToInt32(result);
                    }
                    response.Result = result;
                }
                catch (Exception)
                {
                }
            }
            return Task.FromResult(response);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // As in Chromium, the first page loads once the control exists, after the code that
            // created it has hooked its events.
            if (!string.IsNullOrEmpty(startAddress) && historyIndex < 0)
            {
                BeginInvoke(new Action(() => Load(startAddress)));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int line = Font.Height + 4;
            e.Graphics.DrawString(screenTitle, Font, Brushes.Black, 0, 0);
            for (int i = 0; i < linkTexts.Count; i++)
            {
                e.Graphics.DrawString("→ " + linkTexts[i], Font, Brushes.Blue, 0, line * (i + 1));
            }
            e.Graphics.DrawString(screenText, Font, Brushes.Black, new RectangleF(0, line * (linkTexts.Count + 2), Width, Height));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = e.Y / (Font.Height + 4) - 1;
            if (i >= 0 && i < links.Count)
            {
                IHtmlAnchorElement link = links[i];
                Task.Run(() =>
                {
                    using (EngineLock.Take())
                    {
                        link.DoClick();
                    }
                });
            }
        }

        private void Enqueue(DocumentRequest request, int historyTarget)
        {
            lock (history)
            {
                loads = loads.ContinueWith(t => LoadNow(request, historyTarget), TaskScheduler.Default);
            }
        }

        /// <summary>
        /// Fetches the page and runs its scripts, then raises AddressChanged and FrameLoadEnd. A
        /// page that fails to load leaves the current one in place.
        /// </summary>
        private void LoadNow(DocumentRequest request, int historyTarget)
        {
            using (EngineLock.Take())
            {
                try
                {
                    using (IResponse response = context.GetService<IDocumentLoader>().FetchAsync(request).Task.Result)
                    {
                        document = context.OpenAsync(response, CancellationToken.None).Result;
                    }
                }
                catch (Exception)
                {
                    return;
                }
                Address = document.Url;
                screenTitle = document.Title;
                links = document.QuerySelectorAll("a[href]").OfType<IHtmlAnchorElement>().ToList();
                linkTexts = links.Select(a => a.TextContent).ToList();
                screenText = document.Body == null ? "" : document.Body.TextContent;
                lock (history)
                {
                    if (historyTarget < 0)
                    {
                        history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                        history.Add(Address);
                        historyIndex = history.Count - 1;
                    }
                    else
                    {
                        historyIndex = historyTarget;
                    }
                }
            }
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(Invalidate));
            }
            AddressChanged?.Invoke(this, new AddressChangedEventArgs(Address));
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this));
        }

        /// <summary>
        /// Takes every navigation a page or script starts. One aimed at a new window goes to
        /// LifeSpanHandler; the rest load in this browser after the script that started them.
        /// </summary>
        private class Navigator : INavigationHandler
        {
            private readonly ChromiumWebBrowser browser;

            private readonly IBrowsingContext context;

            public Navigator(ChromiumWebBrowser browser, IBrowsingContext context)
            {
                this.browser = browser;
                this.context = context;
            }

            public bool SupportsProtocol(string protocol)
            {
                return protocol == "http" || protocol == "https";
            }

            public Task<IDocument> NavigateAsync(DocumentRequest request, CancellationToken cancel)
            {
                IHtmlAnchorElement anchor = request.Source as IHtmlAnchorElement;
                if (context.Creator != null || (anchor != null && anchor.Target == "_blank"))
                {
                    if (browser.LifeSpanHandler != null)
                    {
                        browser.LifeSpanHandler.OnBeforePopup(browser, request.Target.Href);
                    }
                }
                else
                {
                    browser.Enqueue(request, -1);
                }
                return Task.FromResult<IDocument>(null);
            }
        }
    }
}
