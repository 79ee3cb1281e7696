using CefSharp;
using CefSharp.WinForms;

namespace TianMaoTaoBao_WholePage.common
{
    /// <summary>
    /// Opens a link aimed at a new window in the same browser.
    /// </summary>
    public class OpenPageSelf : ILifeSpanHandler
    {
        public bool OnBeforePopup(ChromiumWebBrowser browser, string targetUrl)
        {
            browser.Load(targetUrl);
            return true;
        }
    }
}
