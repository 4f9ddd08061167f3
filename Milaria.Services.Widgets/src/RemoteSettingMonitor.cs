/*
 * Polls the remote settings content once a day and turns each response into a RemoteSetting
 * through RemoteSettingConverter. The target Uri comes from ContentType.Settings through
 * ContentUri. The converter is created with exception ignoring turned on and reads the response
 * body as JSON.
 */
using System;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettingMonitor
    /// 
    /// <summary>
    /// リモート設定を監視するクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class RemoteSettingMonitor : ServiceMonitor<RemoteSetting>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// RemoteSettingMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="version">アプリケーションのバージョン</param>
        /// 
        /* ----------------------------------------------------------------- */
        public RemoteSettingMonitor(SoftwareVersion version) :
            base(new RemoteSettingConverter(), version)
        {
            Interval = TimeSpan.FromDays(1);
            Uri      = ContentType.Settings.ToUri();
        }

        #endregion
    }
}
