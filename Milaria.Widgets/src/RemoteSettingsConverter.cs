/*
 * Turns an HTTP response body into RemoteSettings: it first reads the body as JSON into
 * JsonRemoteSettings and then maps that object.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Milaria.Net.Http;

namespace Milaria.Widgets
{
    /* ----------------------------------------------------------------------
     * RemoteSettingsConverter
     *
     * Summary:
     * HTTP 通信での応答結果を RemoteSettings オブジェクトに変換するため
     * のクラスです。
     *
     * ---------------------------------------------------------------------- */
    public class RemoteSettingsConverter : IContentConverter<RemoteSettings>
    {
        #region Implementations

        /* ------------------------------------------------------------------
         * ConvertAsync (implementation)
         *
         * Summary:
         * 非同期で処理を行います。
         *
         * Parameters:
         * src - ソース
         *
         * Returns:
         * 変換した結果を示すタスクオブジェクト
         *
         * ------------------------------------------------------------------ */
        public async Task<RemoteSettings> ConvertAsync(HttpContent src)
        {
            // A new JSON converter is created on each call, so no state is kept between calls.
            var cv   = new JsonContentConverter<JsonRemoteSettings>();
            var json = await cv.ConvertAsync(src);
            // If the JSON reader yields null, null is returned instead of calling
            // ToRemoteSettings, so callers must handle a null result.
            return json?.ToRemoteSettings();
        }

        #endregion
    }
}
