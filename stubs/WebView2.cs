// Stand-in for Microsoft.Web.WebView2, a browser engine that needs Windows and its Edge runtime.
// It renders nothing: it loads a page's HTML from a file path, file:// or a server on this machine,
// and the WebView2.DevTools.Dom stand-in answers lookups from that HTML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async()
        {
            if (CoreWebView2 == null) CoreWebView2 = new CoreWebView2();
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All }

    public class CoreWebView2
    {
        private readonly List<Regex> filters = new List<Regex>();

        // The HTML of the page last loaded: "" for a filtered page or one that could not be read.
        public string DocumentHtml { get; private set; } = "";

        public event EventHandler NavigationCompleted;

        // A page whose address matches the uri (* for any text) loads empty.
        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext context)
        {
            filters.Add(new Regex("^" + Regex.Escape(uri).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase));
        }

        // Like the real control, it refuses at once what is not an absolute address (a file path counts as one).
        public void Navigate(string uri)
        {
            if (!Uri.TryCreate(uri, UriKind.Absolute, out Uri address)) throw new ArgumentException("Not an absolute URI: " + uri, nameof(uri));
            LoadAsync(address);
        }

        private async void LoadAsync(Uri address)
        {
            try
            {
                DocumentHtml = filters.Any(filter => filter.IsMatch(address.OriginalString)) ? "" : await Task.Run(() => Load(address));
            }
            catch (Exception)
            {
                DocumentHtml = "";
            }
            NavigationCompleted?.Invoke(this, EventArgs.Empty);
        }

        private static string Load(Uri address)
        {
            if (address.IsFile) return File.ReadAllText(address.LocalPath);
            if (!address.IsLoopback) return "";
            using (var client = new WebClient { Encoding = Encoding.UTF8 }) return client.DownloadString(address);
        }
    }
}
