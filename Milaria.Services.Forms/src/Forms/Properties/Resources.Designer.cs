namespace Milaria.Services.Forms.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは ResGen または Visual Studio のようなツールを使用して StronglyTypedResourceBuilder
    // クラスから自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に ResGen
    // を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "13.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Milaria.Services.Forms.Properties.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Separator に類似しているキャッシュされていない Bitmap を検索します。
        /// </summary>
        public static System.Drawing.Bitmap Separator {
            get {
                object obj = ResourceManager.GetObject("Separator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   CloseButton に類似しているキャッシュされていない Bitmap を検索します。
        /// </summary>
        public static System.Drawing.Bitmap CloseButton {
            get {
                object obj = ResourceManager.GetObject("CloseButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SyncButton に類似しているキャッシュされていない Bitmap を検索します。
        /// </summary>
        public static System.Drawing.Bitmap SyncButton {
            get {
                object obj = ResourceManager.GetObject("SyncButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Title に類似しているキャッシュされていない Bitmap を検索します。
        /// </summary>
        public static System.Drawing.Bitmap Title {
            get {
                object obj = ResourceManager.GetObject("Title", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   時計が合っていますです。 に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessageCorrect {
            get {
                return ResourceManager.GetString("MessageCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   時  に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessageHour {
            get {
                return ResourceManager.GetString("MessageHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   時以上 に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessageHourMore {
            get {
                return ResourceManager.GetString("MessageHourMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   遅れ に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessageBehind {
            get {
                return ResourceManager.GetString("MessageBehind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   進み に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessageAhead {
            get {
                return ResourceManager.GetString("MessageAhead", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessageSecond {
            get {
                return ResourceManager.GetString("MessageSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   時計が に類似した翻訳リソースをキャッシュします。
        /// </summary>
        public static string MessagePrefix {
            get {
                return ResourceManager.GetString("MessagePrefix", resourceCulture);
            }
        }
    }
}
