/*
 * Keeps a browser window's position and size as a settings object stored under a registry subkey.
 * BrowserFolder ties the BrowserSetting type to registry storage with AutoSave turned on. After
 * each load it asks the loaded value to normalize itself. BrowserSetting holds four integers, X,
 * Y, Width and Height, as named serialized members. Location and Size are not serialized; they
 * read and write those same four members in pairs.
 */
using System.Runtime.Serialization;
using Milaria.DataContract;
using Milaria.Services.Widgets.Mixin.Settings;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// BrowserFolder
    /// 
    /// <summary>
    /// アプリケーションの設定情報へアクセスするための機能を提供します。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class BrowserFolder : SettingFolder<BrowserSetting>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// BrowserFolder
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="version">現在のソフトウェアバージョン</param>
        ///
        /* ----------------------------------------------------------------- */
        public BrowserFolder(SoftwareVersion version) :
            this(version, @"ZennoNia\MilariaNews\Browser") { }

        /* ----------------------------------------------------------------- */
        ///
        /// BrowserFolder
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="subkey">レジストリのサブキー名</param>
        /// <param name="version">現在のソフトウェアバージョン</param>
        ///
        /* ----------------------------------------------------------------- */
        public BrowserFolder(SoftwareVersion version, string subkey) :
            base(Format.Registry, subkey, version) { AutoSave = true; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnLoad
        /// 
        /// <summary>
        /// 設定ファイルからの値の読み込み時に実行されます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnLoad()
        {
            // base.OnLoad is called first, and Normalize then runs on whatever Value holds after
            // it.
            base.OnLoad();
            var src = Value;
            // A null Value ends the method without normalizing anything.
            if (src == null) return;
            src.Normalize();
        }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// BrowserSetting
    /// 
    /// <summary>
    /// 各種設定情報を保持するためのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class BrowserSetting : SerializableBase
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// X
        /// 
        /// <summary>
        /// ウィンドウの X 座標を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int X
        {
            // Stored and read under the key "X" through the base Get/Set pair. Because the key is
            // nameof(X), renaming the property also renames the stored entry, and existing saved
            // data would no longer match it.
            get { return Get<int>(nameof(X)); }
            set { Set<int>(value, nameof(X)); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Y
        /// 
        /// <summary>
        /// ウィンドウの Y 座標を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Y
        {
            get { return Get<int>(nameof(Y)); }
            set { Set<int>(value, nameof(Y)); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Width
        /// 
        /// <summary>
        /// ウィンドウの幅を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Width
        {
            // Width and Height use the same name-keyed storage. Nothing here bounds them, so zero
            // or negative sizes are stored as given.
            get { return Get<int>(nameof(Width)); }
            set { Set<int>(value, nameof(Width)); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Height
        /// 
        /// <summary>
        /// ウィンドウの高さを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Height
        {
            get { return Get<int>(nameof(Height)); }
            set { Set<int>(value, nameof(Height)); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Location
        /// 
        /// <summary>
        /// ウィンドウの位置を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public System.Drawing.Point Location
        {
            // Location is not a DataMember, so it is not serialized itself. The getter builds a
            // new Point from X and Y on every read. The setter writes X and then Y as two separate
            // Set calls; for example, assigning Point(100, 50) sets X to 100 and then Y to 50.
            get => new System.Drawing.Point(X, Y);
            set { X = value.X; Y = value.Y; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Size
        /// 
        /// <summary>
        /// ウィンドウのサイズを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public System.Drawing.Size Size
        {
            // Size works the same way over Width and Height: assigning Size(800, 600) stores Width
            // 800 and Height 600, and reading it builds a fresh Size from the two stored members.
            get => new System.Drawing.Size(Width, Height);
            set { Width = value.Width; Height = value.Height; }
        }

        #endregion
    }
}
