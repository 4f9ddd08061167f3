namespace Milaria.Services.Widgets.App.Browser.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Milaria.Services.Widgets.App.Browser.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   error.html に類似した文字列を検索します。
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
        ///   loading.html に類似した文字列を検索します。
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
        ///   ローカライズされた時刻 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuClock {
            get {
                return ResourceManager.GetString("MenuClock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 閉じる に類似した文字列を検索します。
        /// </summary>
        internal static string MenuClose {
            get {
                return ResourceManager.GetString("MenuClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされたコンパクト に類似した文字列を検索します。
        /// </summary>
        internal static string MenuCompact {
            get {
                return ResourceManager.GetString("MenuCompact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた経済 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuEconomy {
            get {
                return ResourceManager.GetString("MenuEconomy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた占い に類似した文字列を検索します。
        /// </summary>
        internal static string MenuFortune {
            get {
                return ResourceManager.GetString("MenuFortune", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた為替 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuFx {
            get {
                return ResourceManager.GetString("MenuFx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされたヘルプ に類似した文字列を検索します。
        /// </summary>
        internal static string MenuHelp {
            get {
                return ResourceManager.GetString("MenuHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされたロゴ に類似した文字列を検索します。
        /// </summary>
        internal static string MenuLogo {
            get {
                return ResourceManager.GetString("MenuLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた最大化 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuMaximize {
            get {
                return ResourceManager.GetString("MenuMaximize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた最小化 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuMinimize {
            get {
                return ResourceManager.GetString("MenuMinimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた標準状態に戻す に類似した文字列を検索します。
        /// </summary>
        internal static string MenuNormalize {
            get {
                return ResourceManager.GetString("MenuNormalize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた全般 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuOther {
            get {
                return ResourceManager.GetString("MenuOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた政治 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuPolitics {
            get {
                return ResourceManager.GetString("MenuPolitics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされたランキング に類似した文字列を検索します。
        /// </summary>
        internal static string MenuRanking {
            get {
                return ResourceManager.GetString("MenuRanking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた検索 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuSearch {
            get {
                return ResourceManager.GetString("MenuSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた設定 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuSettings {
            get {
                return ResourceManager.GetString("MenuSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた社会 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuSociety {
            get {
                return ResourceManager.GetString("MenuSociety", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされたトップ に類似した文字列を検索します。
        /// </summary>
        internal static string MenuTop {
            get {
                return ResourceManager.GetString("MenuTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた話題 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuTopics {
            get {
                return ResourceManager.GetString("MenuTopics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた投稿 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuUploader {
            get {
                return ResourceManager.GetString("MenuUploader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた天気 に類似した文字列を検索します。
        /// </summary>
        internal static string MenuWeather {
            get {
                return ResourceManager.GetString("MenuWeather", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた海外 に類似した文字列を検索します。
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
