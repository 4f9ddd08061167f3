namespace Milaria.Services.Widgets.App.Tasktray.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Milaria.Services.Widgets.App.Tasktray.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static System.Drawing.Icon App {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("App", resourceCulture))); }
        }
        
        internal static string MenuShow {
            get { return ResourceManager.GetString("MenuShow", resourceCulture); }
        }
        
        internal static string MenuExit {
            get { return ResourceManager.GetString("MenuExit", resourceCulture); }
        }
        
        internal static string TitleNews {
            get { return ResourceManager.GetString("TitleNews", resourceCulture); }
        }
        
        internal static string TitleWeather {
            get { return ResourceManager.GetString("TitleWeather", resourceCulture); }
        }
        
        internal static string TitleClock {
            get { return ResourceManager.GetString("TitleClock", resourceCulture); }
        }
        
        internal static string TitleDefault {
            get { return ResourceManager.GetString("TitleDefault", resourceCulture); }
        }
        
        internal static string MessageNowcast {
            get { return ResourceManager.GetString("MessageNowcast", resourceCulture); }
        }
    }
}
