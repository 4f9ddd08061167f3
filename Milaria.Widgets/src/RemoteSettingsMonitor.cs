/*
 * Polls the remote settings JSON once a day through the base Monitor, turning each response into a
 * RemoteSettings object with RemoteSettingsConverter. The URI and interval are assigned after the
 * base constructor has received the converter.
 */
using System;
using Milaria.Net.Http;

namespace Milaria.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettingsMonitor
    ///
    /// <summary>
    /// リモートの設定情報を監視するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class RemoteSettingsMonitor : Milaria.Net.Http.Monitor<RemoteSettings>
    {
        /* ----------------------------------------------------------------- */
        /// 
        /// RemoteSettingsMonitor
        /// 
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public RemoteSettingsMonitor() :
            base(new RemoteSettingsConverter())
        {
            Uri      = ContentUri.GetRemoteSettingsUri();
            Interval = TimeSpan.FromDays(1); // 1日
        }
    }
}
