/*
 * Editable copy of the user settings behind the settings window. ApplyFrom copies
 * SettingsFolder.Value into local fields and ApplyTo writes them back; the Apply, Cancel and Reset
 * commands drive those copies. While subscribed, any change in the model reloads everything
 * through Model_PropertyChanged. IsModified records only property changes made while Visible is
 * true. Choosing a prefecture rebuilds the area lists and selects the first forecast area, and
 * that selection in turn proposes its linked nowcast area, so the area properties form a chain.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using Milaria;
using Milaria.Log;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsViewModel
    /// 
    /// <summary>
    /// Represents the model for SettingsWindow class.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class SettingsViewModel : BasicViewModel
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsViewModel
        /// 
        /// <summary>
        /// Initializes a new instance of the SettingsViewModel class with
        /// the specified arguments.
        /// </summary>
        /// 
        /// <param name="settings">Settings folder.</param>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsViewModel(SettingsFolder settings) : base(settings)
        {
            // The first copy runs before this object's own handler is attached, so loading the
            // initial values is never counted as an edit.
            ApplyFrom();
            Settings.PropertyChanged += Model_PropertyChanged;
            // This handler sees every property change of this object, including the derived
            // notifications that setters raise.
            PropertyChanged += ViewModel_PropertyChanged;
            IsModified = false;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Skins
        /// 
        /// <summary>
        /// Gets the collection of availavle skins.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public IEnumerable<Skin> Skins => Widget.Skin.Standards;

        /* ----------------------------------------------------------------- */
        ///
        /// Visible
        /// 
        /// <summary>
        /// Gets or sets a value indicating whether the window is visible or not.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Showing or hiding the window is excluded from change tracking, but this flag
                // decides whether other changes are tracked at all.
                if (_visible == value) return;
                _visible = value;
                RaisePropertyChanged("Visible");
            }
        }
        private bool _visible;

        /* ----------------------------------------------------------------- */
        ///
        /// Skin
        /// 
        /// <summary>
        /// Gets or sets the applied skin.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Skin
        {
            // Inside this class the name Skin means this string property, which is why Skins
            // reaches the type as Widget.Skin.
            get { return _skin; }
            set
            {
                // Holds the skin's Name string, the same form that is stored in the settings, not
                // a Skin object.
                if (_skin == value) return;
                _skin = value;
                RaisePropertyChanged("Skin");
            }
        }
        private string _skin;

        /* ----------------------------------------------------------------- */
        ///
        /// ForecastAreas
        /// 
        /// <summary>
        /// 天気情報を取得する場所の都道府県と市町村の名前を取得
        /// します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ObservableCollection<AreaInfo> ForecastAreas { get; } =
            new ObservableCollection<AreaInfo>();

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastAreas
        /// 
        /// <summary>
        /// 選択された都道府県の、天気ナウキャスト情報を取得する地域の
        /// 一覧を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ObservableCollection<AreaInfo> NowcastAreas { get; } =
            new ObservableCollection<AreaInfo>();

        /* ----------------------------------------------------------------- */
        ///
        /// Prefectures
        /// 
        /// <summary>
        /// Gets the collection of prefectures.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public IEnumerable<string> Prefectures => Area.Prefectures;

        /* ----------------------------------------------------------------- */
        ///
        /// Prefecture
        /// 
        /// <summary>
        /// Gets or sets the selected prefecture.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Prefecture
        {
            get { return _prefecture; }
            set
            {
                // Update runs only when the prefecture actually changes, so re-selecting the same
                // one keeps the current lists and selection.
                if (_prefecture == value) return;
                _prefecture = value;
                RaisePropertyChanged("Prefecture");
                // Rebuilding the lists also selects the new prefecture's first forecast area,
                // which overwrites ForecastAreaCode.
                Update(value);
            }
        }
        private string _prefecture;

        /* ----------------------------------------------------------------- */
        ///
        /// ForecastAreaCode
        /// 
        /// <summary>
        /// Gets or sets the area code for forecast.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public int ForecastAreaCode
        {
            get { return _forecastAreaCode; }
            set
            {
                if (_forecastAreaCode == value) return;
                _forecastAreaCode = value;
                RaisePropertyChanged("ForecastAreaCode");
                // NowcastCity is derived from the forecast code, so it is announced together with
                // it.
                RaisePropertyChanged("NowcastCity");

                // A missing area or a missing link both give -1. Only a positive linked code
                // replaces NowcastAreaCode, so 0 or no link keeps the current nowcast choice.
                var result = Area.ForecastAreas.Find(value)?.Link?.Code ?? -1;
                if (result > 0) NowcastAreaCode = result;
            }
        }
        private int _forecastAreaCode;

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastAreaCode
        /// 
        /// <summary>
        /// Gets or sets the area code for nowcast.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public int NowcastAreaCode
        {
            get { return _nowcastAreaCode; }
            set
            {
                if (_nowcastAreaCode == value) return;
                _nowcastAreaCode = value;
                // Setting this directly does not touch ForecastAreaCode; the link only runs from
                // forecast to nowcast.
                RaisePropertyChanged("NowcastAreaCode");
            }
        }
        private int _nowcastAreaCode;

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastCity
        /// 
        /// <summary>
        /// Gets the message of nowcast forecast area.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string NowcastCity
        {
            get
            {
                // Looked up on every read. An unknown code puts an empty city into the localized
                // message format.
                var area = Area.ForecastAreas.Find(ForecastAreaCode);
                return string.Format(Properties.Resources.MessageNowcastArea, area?.City ?? string.Empty);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// TopMost
        /// 
        /// <summary>
        /// Gets or sets a value indicating whether the window is always
        /// top most or not.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool TopMost
        {
            get { return _topMost; }
            set
            {
                if (_topMost == value) return;
                _topMost = value;
                RaisePropertyChanged("TopMost");
            }
        }
        private bool _topMost;

        /* ----------------------------------------------------------------- */
        ///
        /// WindNormalDirection
        /// 
        /// <summary>
        /// 風向の計算方法を標準状態にするかどうかを示す値を取得または
        /// 設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool WindNormalDirection
        {
            get { return _windNormalDirection; }
            set
            {
                if (_windNormalDirection == value) return;
                _windNormalDirection = value;
                RaisePropertyChanged("WindNormalDirection");
                // WindReverseDirection and WindDirectionImage are computed from this flag, so
                // without these extra notifications they would show stale values.
                RaisePropertyChanged("WindReverseDirection");
                RaisePropertyChanged("WindDirectionImage");
            }
        }
        private bool _windNormalDirection;

        /* ----------------------------------------------------------------- */
        ///
        /// WindReverseDirection
        /// 
        /// <summary>
        /// 風向の計算方法を逆転させるかどうかを示す値を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool WindReverseDirection => !WindNormalDirection;

        /* ----------------------------------------------------------------- */
        ///
        /// WindDirectionImage
        /// 
        /// <summary>
        /// 風向のサンプル画像を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string WindDirectionImage
        {
            get
            {
                // Pack URIs into the Weather assembly's resources. The image follows the flag on
                // each read.
                return WindNormalDirection ?
                    @"/Weather;component/Resources/Wind.png" :
                    @"/Weather;component/Resources/WindReverse.png";
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// TimeBlink
        /// 
        /// <summary>
        /// Gets or sets a value indicating whether the time text is blinked
        /// or not.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool TimeBlink
        {
            get { return _timeBlink; }
            set
            {
                if (_timeBlink == value) return;
                _timeBlink = value;
                RaisePropertyChanged("TimeBlink");
            }
        }
        private bool _timeBlink;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyForecast
        /// 
        /// <summary>
        /// 土日の天気情報を取得した際に通知を行うかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool NotifyForecast
        {
            get { return _notifyForecast; }
            set
            {
                if (_notifyForecast == value) return;
                _notifyForecast = value;
                RaisePropertyChanged("NotifyForecast");
            }
        }
        private bool _notifyForecast;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyNowcast
        /// 
        /// <summary>
        /// 雨雲の動きを監視した際に通知を行うかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool NotifyNowcast
        {
            get { return _notifyNowcast; }
            set
            {
                if (_notifyNowcast == value) return;
                _notifyNowcast = value;
                RaisePropertyChanged("NotifyNowcast");
            }
        }
        private bool _notifyNowcast;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyBySystem
        /// 
        /// <summary>
        /// システム標準の通知で通知を行うかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool NotifyBySystem
        {
            get { return _notifyBySystem; }
            set
            {
                if (_notifyBySystem == value) return;
                // Backs the setting named NotifyNowcastBySystem; ApplyFrom and ApplyTo map the two
                // names onto each other.
                _notifyBySystem = value;
                RaisePropertyChanged("NotifyBySystem");
            }
        }
        private bool _notifyBySystem;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyClock
        /// 
        /// <summary>
        /// 時報とのずれを検出した際に通知を行うかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool NotifyClock
        {
            get { return _notifyClock; }
            set
            {
                if (_notifyClock == value) return;
                _notifyClock = value;
                RaisePropertyChanged("NotifyClock");
            }
        }
        private bool _notifyClock;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyClockThreshold
        /// 
        /// <summary>
        /// 時報とのずれを通知する際の閾値を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string NotifyClockThreshold
        {
            // Exposed as text for a text box binding but stored as an int.
            get { return _notifyClockThreshold.ToString(); }
            set
            {
                try
                {
                    // int.Parse throws on empty, non-numeric or out-of-range text. The catch logs
                    // it, keeps the previous number and raises no notification. For example, "30"
                    // stores 30, while "3o" leaves the old value in place.
                    var dest = int.Parse(value);
                    // Text that parses to the same number, such as "030" after 30, raises nothing.
                    if (_notifyClockThreshold == dest) return;
                    _notifyClockThreshold = dest;
                    RaisePropertyChanged("NotifyClockThreshold");
                }
                catch (Exception err) { this.LogError(err.Message, err); }
            }
        }
        private int _notifyClockThreshold;

        /* ----------------------------------------------------------------- */
        ///
        /// NtpServer
        /// 
        /// <summary>
        /// Gets or sets the NTP server.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string NtpServer
        {
            // Stored exactly as entered.
            get { return _ntpServer; }
            set
            {
                if (_ntpServer == value) return;
                _ntpServer = value;
                RaisePropertyChanged("NtpServer");
            }
        }
        private string _ntpServer;

        /* ----------------------------------------------------------------- */
        ///
        /// IsModified
        /// 
        /// <summary>
        /// 設定内容が更新されたかどうかを示す値を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                if (_isModified == value) return;
                _isModified = value;
                // ViewModel_PropertyChanged ignores IsModified, so this notification cannot mark
                // the settings as modified again.
                RaisePropertyChanged("IsModified");
            }
        }
        private bool _isModified;

        /* ----------------------------------------------------------------- */
        ///
        /// Apply
        /// 
        /// <summary>
        /// Gets the command for applying the settings.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ICommand Apply
        {
            get
            {
                if (_apply != null) return _apply;
                // The command parameter is the settings window, and the command works with or
                // without one.
                _apply = new RelayCommand<SettingsWindow>(
                    (x) =>
                    {
                        // The model is written before the flag is cleared, so IsModified is false
                        // only once the values are stored.
                        ApplyTo();
                        IsModified = false;

                        // Without a window, the values are applied and nothing is closed or
                        // hidden.
                        if (x == null) return;
                        // Setting DialogResult on a window shown with ShowDialog closes it and
                        // returns true to the caller.
                        x.DialogResult = true;
                        Visible = false;
                    },
                    (x) =>
                    {
                        // With a window the command is always enabled, so confirming works even
                        // without edits. Without a window it needs pending changes.
                        return x != null || IsModified;
                    }
                );

                return _apply;
            }
        }
        private ICommand _apply;

        /* ----------------------------------------------------------------- */
        ///
        /// Cancel
        /// 
        /// <summary>
        /// Gets the command for cancelling the settings.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ICommand Cancel
        {
            get
            {
                if (_cancel != null) return _cancel;
                _cancel = new RelayCommand<SettingsWindow>((x) =>
                {
                    x.DialogResult = false;
                    // Visible is cleared before ApplyFrom, so the reloaded values are not counted
                    // as edits.
                    Visible = false;
                    // Discards edits by reloading every field from the model, then the flag is
                    // cleared explicitly.
                    ApplyFrom();
                    IsModified = false;
                });

                return _cancel;
            }
        }
        private ICommand _cancel;

        /* ----------------------------------------------------------------- */
        ///
        /// Reset
        /// 
        /// <summary>
        /// Gets the command for resetting the settings.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ICommand Reset
        {
            get
            {
                if (_reset != null) return _reset;
                _reset = new RelayCommand(() =>
                {
                    // A fresh SettingsValue supplies the default forecast area code. Only the area
                    // selection is reset; other fields keep their edits.
                    var model = new SettingsValue();
                    var area  = Area.ForecastAreas.Find(model.ForecastAreaCode);
                    // Prefecture goes first because it rebuilds the lists and picks the first
                    // area. ForecastAreaCode then selects the default area and, through its link,
                    // the nowcast area.
                    Prefecture       = area.Prefecture;
                    ForecastAreaCode = area.Code;
                });
                return _reset;
            }
        }
        private ICommand _reset;

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Model_PropertyChanged
        /// 
        /// <summary>
        /// ユーザ設定のプロパティ変更時に呼び出されるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any model change reloads every field and replaces unapplied edits. ApplyTo detaches
            // this handler while it writes, so its own writes do not trigger it.
            ApplyFrom();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ViewModel_PropertyChanged
        /// 
        /// <summary>
        /// プロパティ変更通知イベントのハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skipping IsModified stops Apply's IsModified = false from being turned back to true
            // while the window is still visible. Skipping Visible stops showing or hiding from
            // counting as an edit.
            if (e.PropertyName == "IsModified" || e.PropertyName == "Visible") return;

            // SettingsWindow が表示されている時の設定変更のみを
            // 変更点と認識する。
            if (!Visible) return;
            IsModified = true;
        }

        #endregion

        #region Other

        /* ----------------------------------------------------------------- */
        ///
        /// ApplyFrom
        /// 
        /// <summary>
        /// 設定情報を ViewModel へ反映します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ApplyFrom()
        {
            Skin = Settings.Value.Skin;
            // Prefecture is set before the area codes because its setter resets ForecastAreaCode
            // to the prefecture's first area. Trace with stored forecast code F and nowcast code
            // N: the prefecture picks the first area; ForecastAreaCode = F proposes F's linked
            // nowcast code; finally NowcastAreaCode = N, so the stored pair wins.
            Prefecture = Area.ForecastAreas.Find(Settings.Value.ForecastAreaCode).Prefecture;
            ForecastAreaCode = Settings.Value.ForecastAreaCode;
            NowcastAreaCode = Settings.Value.NowcastAreaCode;
            // Only a stored WindMethod of 0 counts as the normal direction. Every other value
            // shows as reverse, and ApplyTo writes it back as 1, so a stored 2 becomes 1 after
            // Apply.
            WindNormalDirection = Settings.Value.WindMethod == 0 ? true : false;
            TopMost = Settings.Value.TopMost;
            TimeBlink = Settings.Value.TimeBlink;
            NotifyForecast = Settings.Value.NotifyForecast;
            NotifyNowcast = Settings.Value.NotifyNowcast;
            NotifyBySystem = Settings.Value.NotifyNowcastBySystem;

            NotifyClock = Settings.Value.NotifyClock;
            // Goes through the string setter, so the number is formatted and then parsed again.
            NotifyClockThreshold = Settings.Value.NotifyClockThreshold.ToString();
            NtpServer = Settings.Value.NtpServer;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ApplyTo
        /// 
        /// <summary>
        /// ViewModel の設定情報を保持するオブジェクトへ反映します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ApplyTo()
        {
            // Detached so that notifications from the writes below cannot call ApplyFrom midway,
            // which would overwrite fields not yet written with the model's old values. It is
            // reattached at the end.
            Settings.PropertyChanged -= Model_PropertyChanged;

            Settings.Value.Skin                  = Skin;
            Settings.Value.ForecastAreaCode      = ForecastAreaCode;
            Settings.Value.NowcastAreaCode       = NowcastAreaCode;
            // The normal direction is stored as 0 and the reverse direction as 1.
            Settings.Value.WindMethod            = WindNormalDirection ? 0 : 1;
            Settings.Value.TopMost               = TopMost;
            Settings.Value.TimeBlink             = TimeBlink;
            Settings.Value.NotifyForecast        = NotifyForecast;
            Settings.Value.NotifyNowcast         = NotifyNowcast;
            Settings.Value.NotifyNowcastBySystem = NotifyBySystem;
            Settings.Value.NotifyClock           = NotifyClock;
            // Uses the backing int rather than the string property, which avoids a second parse.
            Settings.Value.NotifyClockThreshold  = _notifyClockThreshold;
            Settings.Value.NtpServer             = NtpServer;

            Settings.PropertyChanged += Model_PropertyChanged;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        /// 
        /// <summary>
        /// 指定された都道府県に対応する地域の一覧を更新します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void Update(string prefecture)
        {
            // The collections are emptied and refilled in place rather than replaced, so bound
            // views keep the same collection objects.
            ForecastAreas.Clear();
            foreach (var area in Area.ForecastAreas.Filter(prefecture))
            {
                ForecastAreas.Add(area);
            }

            NowcastAreas.Clear();
            // Nowcast areas are filtered by the same prefecture, but none is selected here. The
            // selection comes from the forecast area's link.
            foreach (var area in Area.NowcastAreas.Filter(prefecture))
            {
                NowcastAreas.Add(area);
            }

            // If the prefecture has no forecast areas, ForecastAreaCode is left unchanged.
            if (ForecastAreas.Count > 0) ForecastAreaCode = ForecastAreas[0].Code;
        }

        #endregion
    }
}
