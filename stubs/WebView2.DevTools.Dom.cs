// Stand-in for WebView2.DevTools.Dom, which no registry serves: it runs no script and renders nothing.
// XPath lookups are answered from the HTML the WebView2 stand-in loaded, through HtmlAgilityPack.
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Microsoft.Web.WebView2.Core;

namespace WebView2.DevTools.Dom
{
    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 coreWebView2)
        {
            return Task.FromResult(new WebView2DevToolsContext(coreWebView2));
        }
    }

    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 coreWebView2;

        public WebView2DevToolsContext(CoreWebView2 coreWebView2)
        {
            this.coreWebView2 = coreWebView2;
        }

        public Task<HtmlElement[]> XPathAsync(string expression)
        {
            var document = new HtmlDocument();
            document.LoadHtml(coreWebView2.DocumentHtml);
            var nodes = document.DocumentNode.SelectNodes(expression);
            return Task.FromResult(nodes == null ? new HtmlElement[0] : nodes.Select(node => new HtmlElement(node)).ToArray());
        }
    }

    public class HtmlElement
    {
        private readonly HtmlNode node;

        internal HtmlElement(HtmlNode node)
        {
            this.node = node;
        }

        public Task<string> GetAttributeAsync(string name)
        {
            return Task.FromResult(node.GetAttributeValue(name, (string)null));
        }

        // Nothing is rendered, so there is nothing to scroll.
        public Task ScrollIntoViewIfNeededAsync()
        {
            return Task.CompletedTask;
        }

        // Runs no script: hands back the element's text.
        public Task<T> EvaluateFunctionAsync<T>(string function, params object[] args)
        {
            return Task.FromResult((T)(object)HtmlEntity.DeEntitize(node.InnerText));
        }
    }
}
