namespace Milaria.Widgets.App.Browser.Properties {
    /// <summary>
    ///   リソースのローカライズなどに使用する、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronlyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Milaria.Widgets.App.Browser.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup である現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap CloseButton {
            get {
                object obj = ResourceManager.GetObject("CloseButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap CompactButton {
            get {
                object obj = ResourceManager.GetObject("CompactButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Error に類似している {0} を検索します。
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap HideButton {
            get {
                object obj = ResourceManager.GetObject("HideButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap LargeLogo {
            get {
                object obj = ResourceManager.GetObject("LargeLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Loading に類似している {0} を検索します。
        /// </summary>
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MaximizeButton {
            get {
                object obj = ResourceManager.GetObject("MaximizeButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   時計 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuClock {
            get {
                return ResourceManager.GetString("MenuClock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   閉じる に類似している {0} を検索します。
        /// </summary>
        internal static string MenuClose {
            get {
                return ResourceManager.GetString("MenuClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コンパクト に類似している {0} を検索します。
        /// </summary>
        internal static string MenuCompact {
            get {
                return ResourceManager.GetString("MenuCompact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   経済 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuEconomy {
            get {
                return ResourceManager.GetString("MenuEconomy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   占い に類似している {0} を検索します。
        /// </summary>
        internal static string MenuFortune {
            get {
                return ResourceManager.GetString("MenuFortune", resourceCulture);
            }
        }
        
        /// <summary>
        ///   枠の表示/非表示 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuFx {
            get {
                return ResourceManager.GetString("MenuFx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプ に類似している {0} を検索します。
        /// </summary>
        internal static string MenuHelp {
            get {
                return ResourceManager.GetString("MenuHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ロゴ に類似している {0} を検索します。
        /// </summary>
        internal static string MenuLogo {
            get {
                return ResourceManager.GetString("MenuLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最大化 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuMaximize {
            get {
                return ResourceManager.GetString("MenuMaximize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最小化 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuMinimize {
            get {
                return ResourceManager.GetString("MenuMinimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   元に戻す に類似している {0} を検索します。
        /// </summary>
        internal static string MenuNormalize {
            get {
                return ResourceManager.GetString("MenuNormalize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   政治 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuPolitics {
            get {
                return ResourceManager.GetString("MenuPolitics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ランキング に類似している {0} を検索します。
        /// </summary>
        internal static string MenuRanking {
            get {
                return ResourceManager.GetString("MenuRanking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuSearch {
            get {
                return ResourceManager.GetString("MenuSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   詳細 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuSettings {
            get {
                return ResourceManager.GetString("MenuSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   社会 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuSociety {
            get {
                return ResourceManager.GetString("MenuSociety", resourceCulture);
            }
        }

        /// <summary>
        ///   スポーツ に類似している {0} を検索します。
        /// </summary>
        internal static string MenuSports {
            get {
                return ResourceManager.GetString("MenuSports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   速報 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuTop {
            get {
                return ResourceManager.GetString("MenuTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   特集 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuTopics {
            get {
                return ResourceManager.GetString("MenuTopics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   投稿 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuUploader {
            get {
                return ResourceManager.GetString("MenuUploader", resourceCulture);
            }
        }

        /// <summary>
        ///   天気 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuWeather {
            get {
                return ResourceManager.GetString("MenuWeather", resourceCulture);
            }
        }

        /// <summary>
        ///   世界の話題 に類似している {0} を検索します。
        /// </summary>
        internal static string MenuWorld {
            get {
                return ResourceManager.GetString("MenuWorld", resourceCulture);
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MinimizeButton {
            get {
                object obj = ResourceManager.GetObject("MinimizeButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap NormalizeButton {
            get {
                object obj = ResourceManager.GetObject("NormalizeButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap OthersButton {
            get {
                object obj = ResourceManager.GetObject("OthersButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap OthersButtonHover {
            get {
                object obj = ResourceManager.GetObject("OthersButtonHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SearchButton {
            get {
                object obj = ResourceManager.GetObject("SearchButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SettingsButton {
            get {
                object obj = ResourceManager.GetObject("SettingsButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ShrinkButton {
            get {
                object obj = ResourceManager.GetObject("ShrinkButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ShrinkButtonHover {
            get {
                object obj = ResourceManager.GetObject("ShrinkButtonHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SmallLogo {
            get {
                object obj = ResourceManager.GetObject("SmallLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap TitleLogo {
            get {
                object obj = ResourceManager.GetObject("TitleLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
