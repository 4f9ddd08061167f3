/*
 * Holds the state that the widget's view binds to: a skin name, a width and height derived from
 * it, a background, and twelve Element objects. Each Element carries a value, an image, an enabled
 * flag and a command. The two Update overloads copy a chosen forecast item or the nowcast into the
 * elements. UpdateAsync cycles promotion articles every ten seconds until a newer promotion
 * replaces it. Refresh raises change notifications for everything. Each Element posts
 * CanExecuteChanged to the synchronization context of the thread that created it. WindElement
 * turns a wind direction into the arrow's rotation text.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Milaria.Collections;

namespace Milaria.Weather.App.Widget.Specs
{
    /* --------------------------------------------------------------------- */
    ///
    /// Spec
    ///
    /// <summary>
    /// ウィジェットに表示する内容を保持するクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class Spec : ObservableObject
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// Spec
        ///
        /// <summary>
        /// 指定されたスキンでオブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Spec(string skin)
        {
            // The skin goes through the Name setter, so Width and Height notifications fire as
            // soon as the name changes from null.
            Name = skin;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Name
        ///
        /// <summary>
        /// スキン名を取得または設定します。スキンは幅と高さを決めます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Name
        {
            get { return _name; }
            set
            {
                // Set returns false when the value is unchanged, so the derived notifications are
                // skipped too.
                if (!Set(ref _name, value)) return;
                // Width and Height are computed from Name and have no setters, so bindings learn
                // of their change only through these calls.
                RaisePropertyChanged(nameof(Width));
                RaisePropertyChanged(nameof(Height));
            }
        }
        private string _name;

        /* ----------------------------------------------------------------- */
        ///
        /// Width/Height
        ///
        /// <summary>
        /// スキンに応じたウィジェットの大きさを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public int Width => Name == Skin.Pictogram.Name ? 200 : 250;
        /// <summary>
        /// The Pictogram skin gives 200×150. Any other name, including null, gives 250×170.
        /// </summary>
        public int Height => Name == Skin.Pictogram.Name ? 150 : 170;

        /* ----------------------------------------------------------------- */
        ///
        /// Background
        ///
        /// <summary>
        /// 背景画像のパスを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Background
        {
            get { return _background; }
            // Set raises PropertyChanged only when the path actually differs.
            set { Set(ref _background, value); }
        }
        private string _background;

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        ///
        /// <summary>
        /// 表示を更新するコマンドを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public ICommand Command { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Area/Wind/Back/Forward/Close/Nowcast/Clock/Settings/Weather/
        /// Begin/End/Promotion
        ///
        /// <summary>
        /// ウィジェットの各要素を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Element Area { get; } = new Element();
        /// <summary>
        /// Wind is a WindElement, so Update sets its Degree and the element derives Value from it.
        /// </summary>
        public WindElement Wind { get; } = new WindElement();
        /// <summary>
        /// Back and Forward are enabled or disabled by Update(Forecast, int) from the position of
        /// the shown item.
        /// </summary>
        public Element Back { get; } = new Element();
        public Element Forward { get; } = new Element();
        public Element Close { get; } = new Element();
        public Element Nowcast { get; } = new Element();
        public Element Clock { get; } = new Element();
        public Element Settings { get; } = new Element();
        public Element Weather { get; } = new Element();
        public Element Begin { get; } = new Element();
        public Element End { get; } = new Element();
        public Element Promotion { get; } = new Element();

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// 天気予報の指定された項目を表示します。負の値は最初の項目を
        /// 示します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Update(Forecast src, int index)
        {
            // With no source, no list or an empty list, nothing is touched and the previous
            // display stays.
            if (src?.Items == null || src.Items.Count == 0) return;

            // Every value below uses the clamped i, not the requested index.
            var i    = src.Items.Clamp(index);
            var item = src.Items[i];
            // Each element's Set fires a notification only when the value changes.
            Weather.Value = item.Weather;
            Weather.Image = item.Image;
            Begin.Value   = item.Begin;
            End.Value     = item.End;
            // Setting Degree recomputes Wind.Value.
            Wind.Degree   = item.Wind;
            // With 3 items, i = 0 disables Back and enables Forward, and i = 2 does the reverse. A
            // single item disables both.
            Back.IsEnabled    = i > 0;
            Forward.IsEnabled = i < src.Items.Count - 1;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// ナウキャストを表示します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Update(Nowcast src)
        {
            // The rain amount is shown with a unit, for example Rain 3 becomes "3 mm".
            Nowcast.Value = $"{src.Rain} mm";
            Nowcast.Image = src.Image;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateAsync
        ///
        /// <summary>
        /// プロモーションの記事を 10 秒ごとに順に表示します。新しい
        /// プロモーションを受け取ると、以前のものは終了します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public async Task UpdateAsync(Promotion src)
        {
            // Recording the newest source makes an earlier running loop fail its check on its next
            // pass and stop.
            _promotion = src;
            // The article list is read once, so Count and the indexes stay consistent for this
            // loop.
            var articles = src.Articles;
            // The loop runs while src is still the latest promotion and has articles. i wraps
            // modulo Count, so 3 articles show 0, 1, 2, 0, and so on. A null or empty list never
            // enters the loop.
            for (var i = 0; _promotion == src && articles?.Count > 0; i = (i + 1) % articles.Count)
            {
                Promotion.Value = articles[i].Title;
                Promotion.Image = articles[i].Image;
                // The check comes after the delay and before the next write. A replaced promotion
                // therefore writes nothing more and ends within ten seconds. With
                // ConfigureAwait(false), later writes may run on a pool thread.
                await Task.Delay(TimeSpan.FromSeconds(10)).ConfigureAwait(false);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Refresh
        ///
        /// <summary>
        /// 表示内容をすべて再描画させます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Refresh()
        {
            // An empty property name tells WPF bindings that every property of this object
            // changed.
            RaisePropertyChanged(string.Empty);
            // Each element raises its own notifications, since its bindings listen to the element
            // and not to Spec.
            foreach (var e in new[] { Area, Wind, Back, Forward, Close, Nowcast, Clock, Settings, Weather, Begin, End, Promotion })
            {
                e.Refresh();
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Shared between UpdateAsync calls; only the latest source keeps its loop running.
        /// </summary>
        private Promotion _promotion;
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Element
    ///
    /// <summary>
    /// ウィジェットの各要素を表すクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class Element : ObservableObject
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        ///
        /// <summary>
        /// 要素がクリックされたときに実行するコマンドを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public ICommand Command { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// IsEnabled
        ///
        /// <summary>
        /// 要素が有効かどうかを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool IsEnabled
        {
            get { return _enabled; }
            set
            {
                // The command of this element asks IsEnabled, so it is told on the thread that
                // created the element (the UI thread when there is one).
                if (!Set(ref _enabled, value) || !(Command is RelayCommand rc)) return;
                // A posted raise runs CanExecuteChanged on the creating thread even when IsEnabled
                // is set elsewhere. Without a context it runs inline on the setter's thread. Only
                // a RelayCommand is notified.
                if (_context != null) _context.Post(_ => rc.RaiseCanExecuteChanged(), null);
                else rc.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Elements start enabled until Update disables Back or Forward.
        /// </summary>
        private bool _enabled = true;

        /* ----------------------------------------------------------------- */
        ///
        /// Value
        ///
        /// <summary>
        /// 表示する値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Value
        {
            get { return _value; }
            set { Set(ref _value, value); }
        }
        private string _value;

        /* ----------------------------------------------------------------- */
        ///
        /// Image
        ///
        /// <summary>
        /// 表示する画像のパスを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Image
        {
            get { return _image; }
            set { Set(ref _image, value); }
        }
        private string _image;

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Refresh
        ///
        /// <summary>
        /// 表示内容を再描画させます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Refresh() => RaisePropertyChanged(string.Empty);

        #endregion

        #region Fields
        /// <summary>
        /// The field initializer runs on the constructing thread, so elements built on the UI
        /// thread capture its context. On a thread without a context, this is null.
        /// </summary>
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WindElement
    ///
    /// <summary>
    /// 風向を表す要素です。Value は矢印を回す角度です。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class WindElement : Element
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Degree
        ///
        /// <summary>
        /// 風向 (北から吹く風を 0 とする角度) を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public int Degree
        {
            get { return _degree; }
            // Any real change of direction recomputes Value.
            set { if (Set(ref _degree, value)) Update(); }
        }
        private int _degree;

        /* ----------------------------------------------------------------- */
        ///
        /// Reverse
        ///
        /// <summary>
        /// When true, the arrow points the way the wind blows instead of where it
        /// comes from.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Reverse
        {
            get { return _reverse; }
            // Flipping Reverse recomputes Value from the current Degree.
            set { if (Set(ref _reverse, value)) Update(); }
        }
        /// <summary>
        /// In Update, Degree 270 with Reverse gives (270 + 180) % 360 = 90, so Value is "90".
        /// Without Reverse it gives "270". The C# remainder keeps the sign, so Degree -90 gives
        /// "-90".
        /// </summary>
        private bool _reverse;

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// Value に矢印を回す角度を設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update() => Value = ((Reverse ? Degree + 180 : Degree) % 360).ToString();

        #endregion
    }
}
