namespace Milaria.Services.Widgets.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Milaria.Services.Widgets.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap LogoClock {
            get {
                object obj = ResourceManager.GetObject("LogoClock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoClockAlert {
            get {
                object obj = ResourceManager.GetObject("LogoClockAlert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoDefault {
            get {
                object obj = ResourceManager.GetObject("LogoDefault", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoFortune {
            get {
                object obj = ResourceManager.GetObject("LogoFortune", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoFx {
            get {
                object obj = ResourceManager.GetObject("LogoFx", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoNews {
            get {
                object obj = ResourceManager.GetObject("LogoNews", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoSearch {
            get {
                object obj = ResourceManager.GetObject("LogoSearch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoSettings {
            get {
                object obj = ResourceManager.GetObject("LogoSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoUpload {
            get {
                object obj = ResourceManager.GetObject("LogoUpload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoWeather {
            get {
                object obj = ResourceManager.GetObject("LogoWeather", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TitleClock {
            get {
                return ResourceManager.GetString("TitleClock", resourceCulture);
            }
        }
        
        internal static string TitleNews {
            get {
                return ResourceManager.GetString("TitleNews", resourceCulture);
            }
        }
        
        internal static string TitleWeather {
            get {
                return ResourceManager.GetString("TitleWeather", resourceCulture);
            }
        }
    }
}
