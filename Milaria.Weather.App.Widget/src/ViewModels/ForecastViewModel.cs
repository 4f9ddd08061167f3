/*
 * Connects the content monitors to the widget's display Spec and to outgoing messages. The
 * constructor stores the monitors and builds a clock timer from the settings. It then subscribes
 * to and starts every monitor, builds the Spec from the settings, and wires the Spec's commands.
 * Each monitor's results come back through one of the overloaded Update handlers, which cache the
 * latest non-null value, refresh the Spec and decide, from settings timestamps and flags, whether
 * to send a notice. Notices go either to the in-app messenger at a point inside the widget or to
 * the base class's Send at the screen's lower-right corner.
 */
using System;
using System.Drawing;
using System.Windows;
using Microsoft.Win32;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Milaria.Processes;
using Milaria.Collections;
using Milaria.Clock;
using Milaria.Log;
using Milaria.Net.Http;
using Milaria.Net.Ntp;
using Milaria.Services;
using Milaria.Tasks;
using Milaria.Weather.App.Widget.Specs;
using Milaria.Weather.App.Widget.Properties;
using Milaria.Forms;

namespace Milaria.Weather.App.Widget.ViewModels
{
    /* --------------------------------------------------------------------- */
    ///
    /// ForecastViewModel class
    ///
    /// <summary>
    /// BasicViewModel をベースにした天気予報用 ViewModel です。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ForecastViewModel : BasicViewModel
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ForecastViewModel
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public ForecastViewModel(SettingsFolder settings,
            ForecastMonitor forecast, NowcastMonitor nowcast,
            AnnouncementMonitor announcement, PromotionMonitor promotion,
            UpdateMessageMonitor update, Monitor ntp, IMessenger<string[]> activator
        ) : base(settings)
        {
            ForecastMonitor     = forecast;
            NowcastMonitor      = nowcast;
            AnnouncementMonitor = announcement;
            PromotionMonitor    = promotion;
            UpdateMessageMonitor = update;
            Ntp                 = ntp;
            Activator = activator;

            // The timer takes its starting state from the settings here. Later changes reach it
            // only through Settings_PropertyChanged.
            ClockNotifyTimer    = new NotifyTimer
            {
                IsEnabled = Settings.Value.NotifyClock,
                Threshold = TimeSpan.FromMilliseconds(Settings.Value.NotifyClockThreshold),
            };

            // InitializeCommands assigns commands on Spec and its parts, so it has to run after
            // InitializeSpecs creates Spec.
            InitializeEvents();
            InitializeSpecs();
            InitializeCommands();
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Spec
        ///
        /// <summary>
        /// ウィジェットに表示する内容を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Milaria.Weather.App.Widget.Specs.Spec Spec { get; private set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Visible
        ///
        /// <summary>
        /// 表示状態を示す値を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Returns early when the value is unchanged, so repeated hides send no extra
                // minimize message and raise no property-change event.
                if (_visible == value) return;
                _visible = value;
                // Only hiding sends the minimize message. Showing again just raises
                // PropertyChanged.
                if (!value) Send(string.Empty, Resources.MessageMinimize);
                RaisePropertyChanged(nameof(Visible));
            }
        }
        private bool _visible = true;

        /* ----------------------------------------------------------------- */
        ///
        /// Index
        ///
        /// <summary>
        /// 天気予報のインデックスを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public int Index
        {
            get { return _index; }
            set
            {
                if (_index == value) return;
                _index = value;
                // Redraws the Spec for the new position using the cached Forecast, which may still
                // be null if no forecast has arrived yet.
                Spec.Update(Forecast, value);
                RaisePropertyChanged(nameof(Index));
            }
        }
        /// <summary>
        /// Starts at -1, before any navigation. Update(Forecast) passes this current value to
        /// Spec.Update.
        /// </summary>
        private int _index = -1;

        #endregion

        #region Commands

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeCommands
        ///
        /// <summary>
        /// 各コマンドを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void InitializeCommands()
        {
            // Clicking the widget itself only refreshes the Spec. It does not ask any monitor for
            // new data.
            Spec.Command = new RelayCommand(() => Spec.Refresh());
            Spec.Close.Command = new RelayCommand(() => Visible = false);
            // Back and Forward pass Index ± 1 through Forecast.Items.Clamp. With no forecast or no
            // item list, the null checks give 0. Each command can run only while the matching Spec
            // button's IsEnabled is true, and both start false in InitializeSpecs.
            Spec.Back.Command = new RelayCommand(() => Index = Forecast?.Items?.Clamp(Index - 1) ?? 0,
                                                 () => Spec.Back.IsEnabled);
            Spec.Forward.Command = new RelayCommand(() => Index = Forecast?.Items?.Clamp(Index + 1) ?? 0,
                                                   () => Spec.Forward.IsEnabled);
            // Passing user = true shows the cached nowcast next to the widget through the
            // messenger, even when NotifyNowcast or NotifyNowcastBySystem would block an automatic
            // notice.
            Spec.Nowcast.Command = new RelayCommand(() => Send(Nowcast, true));
            // Shows the latest clock offset held by the timer as a user-requested message.
            Spec.Clock.Command = new RelayCommand(() => Send(ClockNotifyTimer.Value, true));
            Spec.Settings.Command = new RelayCommand(() => Send("settings"));
        }

        #endregion

        #region Building

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeSpecs
        ///
        /// <summary>
        /// 仕様を初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void InitializeSpecs()
        {
            Spec = new Specs.Spec(Settings.Value.Skin);
            Spec.Name          = Settings.Value.Skin;
            // "D3" left-pads with zeros to three digits, so area code 63 becomes "063".
            Spec.Area.Value    = Settings.Value.ForecastAreaCode.ToString("D3");
            Spec.Wind.Reverse  = Settings.Value.WindMethod != 0 ? true : false;
            Spec.Back.IsEnabled    = false;
            Spec.Forward.IsEnabled = false;

            // Reads Settings.Background rather than Settings.Value.Background, and only a
            // non-empty value replaces the Spec's own background.
            if (!string.IsNullOrEmpty(Settings.Background)) Spec.Background = Settings.Background;

            var left   = (int)SystemParameters.VirtualScreenLeft;
            var top    = (int)SystemParameters.VirtualScreenTop;
            // Right and bottom are the largest X and Y that keep the whole Spec inside the
            // virtual-screen size.
            var right  = (int)SystemParameters.VirtualScreenWidth  - Spec.Width;
            var bottom = (int)SystemParameters.VirtualScreenHeight - Spec.Height;
            // Max then Min clamps the stored position into [left, right]. For example, with left 0
            // and right 1620, X = -50 becomes 0 and X = 2000 becomes 1620. The result is written
            // back into the settings.
            Settings.Value.X = Math.Min(Math.Max(Settings.Value.X, left), right);
            Settings.Value.Y = Math.Min(Math.Max(Settings.Value.Y, top), bottom);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeEvents
        ///
        /// <summary>
        /// イベントに対して各ハンドラを登録します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void InitializeEvents()
        {
            SystemEvents.PowerModeChanged            += System_PowerModeChanged;
            Settings.PropertyChanged                 += Settings_PropertyChanged;

            // NTP
            Ntp.Subscribe(x => Update(x));
            // The NTP monitor is started with a 2-second TimeSpan argument, and the update monitor
            // below with 1 second. The other monitors use their parameterless Start.
            Ntp.Start(TimeSpan.FromSeconds(2));

            // 天気予報
            ForecastMonitor.Subscribe(x => Update(x));
            ForecastMonitor.Start();

            // お知らせ
            AnnouncementMonitor.Subscribe(x => Update(x));
            AnnouncementMonitor.Start();

            // キャンペーン情報
            PromotionMonitor.Subscribe(x => Update(x));
            PromotionMonitor.Start();

            // ナウキャスト
            NowcastMonitor.Subscribe(x => Update(x));
            NowcastMonitor.Start();

            // 最新版の利用可能
            UpdateMessageMonitor.Subscribe(x => Update(x));
            UpdateMessageMonitor.Start(TimeSpan.FromSeconds(1));

            // プロセスのアクティブ化
            Activator.Subscribe(_ => Send("show"));

            // 正確な時刻
            ClockNotifyTimer.Subscribe(() => Send(ClockNotifyTimer.Value, false));
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// System_PowerModeChanged
        ///
        /// <summary>
        /// 電源モードの変更イベントが通知された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void System_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Suspend is ignored, so only other power-mode events, such as resume, log the current
            // display state and refresh the Spec.
            if (e.Mode == PowerModes.Suspend) return;
            this.LogDebug(string.Format("Weather:{0}->{1}", Spec.Weather.Value, Spec.Weather.Image));
            this.LogDebug(string.Format("Nowcast:{0}->{1}", Spec.Nowcast.Value, Spec.Nowcast.Image));
            // The null-conditional checks with ?? 0 let these diagnostics run before any forecast
            // or promotion has arrived.
            this.LogDebug(string.Format("ForecastCount:{0}", Forecast?.Items?.Count ?? 0));
            this.LogDebug(string.Format("Range:{0}-{1}", Spec.Begin.Value, Spec.End.Value));
            this.LogDebug(string.Format("PromotionCount:{0}", Promotion?.Articles?.Count ?? 0));
            this.LogDebug(string.Format("Promotion:{0}", Spec.Promotion.Value));

            Spec.Refresh();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Settings_PropertyChanged
        ///
        /// <summary>
        /// 設定内容の変更イベントが通知された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The case labels are matched against raw property-name strings, so each must equal a
            // SettingsValue property name exactly. Names with no case, such as X or TopMost, are
            // ignored here.
            switch (e.PropertyName)
            {
                case "ForecastAreaCode":
                    Spec.Area.Value = Settings.Value.ForecastAreaCode.ToString("D3");
                    ForecastMonitor.Area = Area.ForecastAreas.Find(Settings.Value.ForecastAreaCode);
                    break;
                case "NowcastAreaCode":
                    NowcastMonitor.Area = Area.NowcastAreas.Find(Settings.Value.NowcastAreaCode);
                    break;
                case "Skin":
                    // The chained assignment gives the Spec and all four content monitors the same
                    // skin name.
                    Spec.Name = ForecastMonitor.Skin = AnnouncementMonitor.Skin =
                    NowcastMonitor.Skin = PromotionMonitor.Skin = Settings.Value.Skin;
                    // Re-runs the promotion handler with the cached promotion so that the
                    // background matching the new skin is chosen. When no promotion has arrived
                    // yet, that handler returns at once.
                    Update(Promotion);
                    break;
                case "Background":
                    Spec.Background = Settings.Background;
                    break;
                case "WindMethod":
                    Spec.Wind.Reverse = Settings.Value.WindMethod != 0 ? true : false;
                    break;
                case "NotifyClock":
                    ClockNotifyTimer.IsEnabled = Settings.Value.NotifyClock;
                    break;
                case "NotifyClockThreshold":
                    ClockNotifyTimer.Threshold = TimeSpan.FromMilliseconds(Settings.Value.NotifyClockThreshold);
                    break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// 天気予報が更新された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update(Forecast src)
        {
            // A null result is ignored, so the previous forecast stays on screen.
            if (src == null) return;
            Forecast = src;
            Spec.Update(src, Index);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// ナウキャストが更新された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update(Nowcast src)
        {
            if (src == null) return;

            try
            {
                Nowcast = src;
                Spec.Update(src);

                // A rain notice needs four things: notices turned on, the previous reading fair,
                // rain in this reading, and more than 6 hours since the last notice. For example,
                // fair then Rain 2 with the last notice 7 hours ago sends one notice, and a
                // following Rain 3 sends none, because NowcastFairLastTime is then false.
                if (Settings.Value.NotifyNowcast &&
                    Settings.Value.NowcastFairLastTime &&
                    src.Rain > 0 &&
                    DateTime.Now - Settings.Value.LastNotifyNowcast > TimeSpan.FromHours(6))
                {
                    Send(src, false);
                    Settings.Value.LastNotifyNowcast = DateTime.Now;
                }
            }
            catch (Exception err) { this.LogError(err.Message, err); }
            finally { Settings.Value.NowcastFairLastTime = (src.Rain <= 0); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// お知らせが更新された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update(Announcement src)
        {
            if (src == null) return;

            Announcement = src;
            // Returns when notices are off or the announcement is not newer than the last one
            // sent. Equal times are skipped as well, so the same announcement is never sent twice.
            if (!Settings.Value.NotifyForecast || src.Time <= Settings.Value.LastNotifyForecast ) return;
            // The timestamp is stored before sending, so it stays advanced even if the send fails.
            Settings.Value.LastNotifyForecast = src.Time;

            Send(src.OpenUrl, src.Title, src.Description);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// プロモーションの取得が正常終了した際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update(Promotion src)
        {
            if (src == null) return;

            Promotion = src;
            // The Spec's promotion update runs in the background and is not awaited. The
            // background lookup below therefore does not wait for it.
            Spec.UpdateAsync(src).Forget();
            foreach (var skin in src.Skins)
            {
                // Skin names are compared after ToLower on both sides, and only the first matching
                // skin is used. If no skin matches, Background is left as it is.
                if (skin.Name.ToLower() == Settings.Value.Skin.ToLower())
                {
                    Settings.Value.Background = skin.Hash.ToLower();
                    break;
                }
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// 最新版に関する情報が更新された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update(UpdateMessage src)
        {
            try
            {
                // Returning inside the try still runs the finally block, so null results and ones
                // with Notify false are still recorded as a check.
                if (src == null || !src.Notify) return;
                Send(src.Uri.ToString(), src.Text);
            }
            catch (Exception err) { this.LogError(err.Message, err); }
            finally {
                Settings.Value.LastUpdateCheck = DateTime.Now;
                // Copies the monitor's Count into the settings rather than counting here.
                Settings.Value.UpdateCheckCount = UpdateMessageMonitor.Count;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// NTP サーバに関する情報が更新された際に実行されるハンドラです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Update(TimeSpan src)
        {
            this.LogDebug(string.Format("Offset:{0}", src));
            // Only stores the offset. The timer's subscription set up in InitializeEvents is what
            // sends the automatic clock notice.
            ClockNotifyTimer.Value = src;
        }

        #endregion

        #region Message

        /* ----------------------------------------------------------------- */
        ///
        /// Send
        ///
        /// <summary>
        /// メッセージを送信します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Send(Nowcast src, bool user)
        {
            // Drops a nowcast whose AreaCode no longer equals the configured area, and one with no
            // Url. In both cases no message is sent.
            if (src == null || src.AreaCode != Settings.Value.NowcastAreaCode) return;
            if (string.IsNullOrEmpty(src.Url)) return;

            var p = GetPoint(user);
            var m = new NowcastMessage(src, p.X, p.Y);

            // User-triggered messages, and automatic ones while system notices are off, go to the
            // in-app messenger. Only automatic messages with NotifyNowcastBySystem set reach the
            // base-class Send with the nowcast title.
            if (user || !Settings.Value.NotifyNowcastBySystem)
            {
                MessengerInstance.Send(m);
                return;
            }

            Send(m, Resources.MessageNowcast);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Send
        ///
        /// <summary>
        /// メッセージを送信します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Send(TimeSpan value, bool user)
        {
            // Drops the sign and truncates to whole seconds, so -12.7 s gives 12. Any difference
            // of 3600 seconds or more is shown with the ClockTooMuch text instead of a number.
            var seconds = (int)Math.Abs(value.TotalSeconds);
            var diff = (seconds < 3600) ?
                       $"{seconds} {Resources.UnitSecond}" :
                       Resources.ClockTooMuch;

            // A negative offset selects the MessageClockAhead text, and zero or positive selects
            // MessageClockBehind. For example, -12.7 s produces MessageClockAhead with "12"
            // followed by the seconds unit.
            var text = (value < TimeSpan.Zero) ?
                        string.Format(Resources.MessageClockAhead, diff) :
                        string.Format(Resources.MessageClockBehind, diff);

            var p = GetPoint(user);
            var m = new ClockMessage(value, p.X, p.Y, Settings.Value.NtpServer);

            // The text built above is only used on the automatic path. A user request sends just
            // the ClockMessage through the messenger.
            if (user)
            {
                MessengerInstance.Send(m);
                return;
            }

            Send(m, Resources.TitleInformation, text);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// GetPoint
        ///
        /// <summary>
        /// メッセージ送信時の座標を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private System.Drawing.Point GetPoint(bool user)
        {
            var p = new System.Drawing.Point(Settings.Value.X, Settings.Value.Y);
            if (user)
            {
                // User messages are placed 20% of the widget's size in from its top-left. For
                // example, X = 100 with a 300-wide Spec gives x = 160.
                var x = (int)(p.X + Spec.Width  * 0.2);
                var y = (int)(p.Y + Spec.Height * 0.2);
                return new System.Drawing.Point(x, y);
            }

            // Automatic messages are anchored at the lower-right corner of the working area of the
            // screen that contains the widget's top-left point.
            var wa = System.Windows.Forms.Screen.FromPoint(p).WorkingArea;
            return new System.Drawing.Point(wa.Right, wa.Bottom);
        }

        #endregion

        #region Services

        /* ----------------------------------------------------------------- */
        ///
        /// ForecastMonitor
        ///
        /// <summary>
        /// 天気予報を監視するオブジェクトを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private ForecastMonitor ForecastMonitor { get; }
        /// <summary>
        /// Latest non-null forecast. It is read by Index, the navigation commands and the
        /// diagnostics, and stays null until the first forecast arrives.
        /// </summary>
        private Forecast Forecast { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastMonitor
        ///
        /// <summary>
        /// ナウキャストを監視するオブジェクトを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private NowcastMonitor NowcastMonitor { get; }
        /// <summary>
        /// Latest non-null nowcast, which the nowcast command sends on user request.
        /// </summary>
        private Nowcast Nowcast { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// AnnouncementMonitor
        ///
        /// <summary>
        /// お知らせを監視するオブジェクトを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private AnnouncementMonitor AnnouncementMonitor { get; }
        /// <summary>
        /// Latest non-null announcement. It is cached even when notices are off or the announcement
        /// is not new.
        /// </summary>
        private Announcement Announcement { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// PromotionMonitor
        ///
        /// <summary>
        /// プロモーションを監視するオブジェクトを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private PromotionMonitor PromotionMonitor { get; }
        /// <summary>
        /// Latest non-null promotion. It is reused to pick a background when the skin changes.
        /// </summary>
        private Promotion Promotion { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateMessageMonitor
        ///
        /// <summary>
        /// 最新版に関する情報を監視するオブジェクトを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private UpdateMessageMonitor UpdateMessageMonitor { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Ntp
        ///
        /// <summary>
        /// NTP サーバとの時刻ずれを監視するオブジェクトを
        /// 取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private Monitor Ntp { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// ClockNotifyTimer
        ///
        /// <summary>
        /// 正確な時刻を通知するためのオブジェクトを取得し
        /// ます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private NotifyTimer ClockNotifyTimer { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Activator
        ///
        /// <summary>
        /// プロセスのアクティブ化メッセージを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private IMessenger<string[]> Activator { get; }

        #endregion
    }
}
