using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    // The browser pane: the WebView2 control and what the window asks of it.
    public class Browser : UserControl
    {
        public Microsoft.Web.WebView2.WinForms.WebView2 WebView { get; } = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Fill };

        public Browser()
        {
            Controls.Add(WebView);
        }

        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (var url in urls)
            {
                WebView.CoreWebView2.AddWebResourceRequestedFilter(url, context);
            }
        }

        // Navigates, then waits until the page has completed or the timeout has passed.
        public async Task NavigateAndWaitAsync(string url, int timeoutMs)
        {
            var completed = new TaskCompletionSource<bool>();
            EventHandler done = (sender, e) => completed.TrySetResult(true);
            WebView.CoreWebView2.NavigationCompleted += done;
            WebView.CoreWebView2.Navigate(url);
            await Task.WhenAny(completed.Task, Task.Delay(timeoutMs));
            WebView.CoreWebView2.NavigationCompleted -= done;
        }
    }

    public static class DriverExtensions
    {
        // The first element at the XPath (trimmed when asked), or null when there is none or the lookup fails.
        public static async Task<HtmlElement> FindElementSafe(this WebView2DevToolsContext driver, string xpath, bool trim)
        {
            try
            {
                return (await driver.XPathAsync(trim ? xpath.Trim() : xpath)).FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
