// Stand-in for the maker's web page control (Milaria.Forms.WebControl, an Internet Explorer
// host). No page renderer is rebuilt here: the control keeps and shows the address or document it
// was sent to, and raises the navigation events the project listens to when a link on the page is
// followed (Follow) or a script message box would show (ShowMessage): these two stand in for a
// user's click and a page's message box on a page that is not rendered.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Milaria.Forms
{
    public enum BrowserVersion { Latest }

    /// <summary>Process-wide settings of the web controls.</summary>
    public static class BrowserSettings
    {
        public static BrowserVersion Version { get; set; } = BrowserVersion.Latest;
        public static bool NavigationSounds { get; set; } = true;
    }

    public class NavigatingEventArgs : CancelEventArgs
    {
        public NavigatingEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public class NavigatingErrorEventArgs : EventArgs { }

    /// <summary>A script message box the page wants to show; Result is the answer given.</summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message) { Message = message; }
        public string Message { get; }
        public DialogResult Result { get; set; } = DialogResult.None;
    }

    public interface IWebControl : IControl
    {
        void Start(Uri uri);
        void Start(string document);
        event EventHandler<NavigatingEventArgs> BeforeNewWindow;
    }

    public class WebControl : UserControl, IWebControl
    {
        public WebControl()
        {
            _view = new Label { Dock = DockStyle.Fill, UseMnemonic = false, BackColor = SystemColors.Window };
            Controls.Add(_view);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAggregator Aggregator { get; set; }

        public Uri Url { get => _url; set { _url = value; _view.Text = value?.ToString(); } }

        public string UserAgent { get; set; }
        public bool ScriptErrorsSuppressed { get; set; }
        public bool AllowWebBrowserDrop { get; set; } = true;
        public bool IsWebBrowserContextMenuEnabled { get; set; } = true;
        public bool ScrollBarsEnabled { get; set; } = true;

        public event EventHandler<NavigatingEventArgs> BeforeNavigating;
        public event EventHandler<NavigatingEventArgs> BeforeNewWindow;
        public event EventHandler<NavigatingErrorEventArgs> NavigatingError;
        public event EventHandler<MessageEventArgs> MessageShowing;

        public void Start(Uri uri) => Url = uri;

        /// <summary>Shows a built-in document (its name) instead of an address.</summary>
        public void Start(string document)
        {
            _url = null;
            _view.Text = document;
        }

        /// <summary>Follows a link of the page, as a click on it would, in this or a new window.</summary>
        public void Follow(string url, bool newWindow)
        {
            var e = new NavigatingEventArgs(url);
            (newWindow ? BeforeNewWindow : BeforeNavigating)?.Invoke(this, e);
            if (!e.Cancel && !newWindow) Start(new Uri(url));
        }

        /// <summary>Shows a script message box, as the page's alert would; gives the handlers' answer.</summary>
        public DialogResult ShowMessage(string message)
        {
            var e = new MessageEventArgs(message);
            MessageShowing?.Invoke(this, e);
            return e.Result;
        }

        private readonly Label _view;
        private Uri _url;
    }
}
