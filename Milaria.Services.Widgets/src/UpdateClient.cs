/*
 * Downloads an update into a fresh folder under the executable's directory, checks each file, and
 * records the result in local settings. The public RunAsync compares the local version with the
 * remote one and downloads only when the local one is older. It then fetches each file listed for
 * the local platform, one at a time, and unpacks archives where asked. Every file name and archive
 * entry goes through Combine, which rejects paths outside the update folder. Any failure deletes
 * the whole folder and is logged, not rethrown; Save runs only after every file has succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Ionic.Zip;
using Milaria.Log;
using Milaria.Net;
using Milaria.Net.Http;
using Milaria.Net35;

namespace Milaria.Services.Widgets
{
    /* ----------------------------------------------------------------- */
    /// <summary>
    /// UpdateClient
    /// </summary>
    /// 
    /// <remarks>
    /// サーバが提供するアップデート情報を元にソフトウェアの更新を
    /// 行う機能を提供します。
    /// </remarks>
    ///
    /* ----------------------------------------------------------------- */
    public class UpdateClient
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// UpdateClient
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public UpdateClient(SettingsFolder local, RemoteSettings remote)
        {
            LocalSettings  = local;
            RemoteSettings = remote;

            // The field initializer for _work has already run at this point, so UpdateDirectory is
            // usable as soon as RootDirectory is set.
            RootDirectory = Path.GetDirectoryName(LocalSettings.ExecutablePath);
            this.LogDebug($"RootDirectory:{RootDirectory}");
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// LocalSettings
        /// </summary>
        /// 
        /// <remarks>
        /// 本体アプリケーションの設定情報を取得します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsFolder LocalSettings { get; }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// RemoteSettings
        /// </summary>
        /// 
        /// <remarks>
        /// サーバが提供するソフトウェアの最新情報を取得します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public RemoteSettings RemoteSettings { get; }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// RootDirectory
        /// </summary>
        /// 
        /// <remarks>
        /// 本体アプリケーションが配備されているディレクトリを示す
        /// パスを取得または設定します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public string RootDirectory { get; set; }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// UpdateDirectory
        /// </summary>
        /// 
        /// <remarks>
        /// アップデートファイルを配備するディレクトリを示すパスを取得します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public string UpdateDirectory => Path.Combine(RootDirectory, _work);

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// RunAsync
        /// </summary>
        /// 
        /// <remarks>
        /// ソフトウェアの更新を開始します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        public async Task RunAsync()
        {
            try
            {
                // A plain file with the folder's name would block CreateDirectory below, so it is
                // removed first.
                if (File.Exists(UpdateDirectory)) File.Delete(UpdateDirectory);

                // The local version is turned into a string and compared with the remote version
                // string. Nothing is downloaded unless the local version is older than the remote
                // one.
                var ver  = LocalSettings.Version;
                var curr = ver.ToString(false);
                // The strings are compared as version numbers, so "1.9.0" is older than "1.10.0".
                if (new System.Version(curr).CompareTo(new System.Version(RemoteSettings.Version)) >= 0) return;

                // The folder is created only after the version check, so nothing is left on disk
                // when no update is needed.
                if (!Directory.Exists(UpdateDirectory)) Directory.CreateDirectory(UpdateDirectory);

                var plt   = ver.Platform;
                // First throws when no download entry matches the local platform, and the catch
                // below handles that like any other failure.
                var dl    = RemoteSettings.Downloads.First(x => x.Platform == plt);
                // One client with a two-minute timeout is shared across every file in this update,
                // and released when the update ends.
                using var http = HttpClientFactory.Create(TimeSpan.FromMinutes(2));

                // Files are awaited in list order, so an archive is unpacked before the next file
                // is fetched.
                foreach (var file in dl.Files)
                {
                    await RunAsync(http, file).ConfigureAwait(false);
                }

                // Reached only when every download and extraction has succeeded, so a partial
                // update is never recorded.
                Save();
            }
            catch (Exception err) // 失敗した場合は _work を破棄
            {
                // A deletion failure here would escape the catch and reach the caller.
                if (Directory.Exists(UpdateDirectory)) Directory.Delete(UpdateDirectory, true);
                this.LogWarn(err);
            }
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// RunAsync
        /// </summary>
        /// 
        /// <remarks>
        /// ダウンロード用アドレスからファイルをダウンロードし、種別に応じて
        /// 後処理を行います。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        private async Task RunAsync(HttpClient http, DownloadFile file)
        {
            await DownloadAsync(http, file);

            // Any action other than "unzip" leaves the downloaded file in place as it is.
            var action = file.Action.ToLower();
            if (action == "unzip") await UnzipAsync(file);
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// DownloadAsync
        /// </summary>
        /// 
        /// <remarks>
        /// ファイルをダウンロードします。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        private async Task DownloadAsync(HttpClient http, DownloadFile file)
        {
            // The name from the server is checked before anything is written, so "..\x.dll" throws
            // here.
            var path = Combine(file.Filename);

            using (var res = await http.GetAsync(file.Url))
            using (var rs  = await res.Content.ReadAsStreamAsync())
            using (var ws  = File.Create(path)) rs.CopyTo(ws);

            // The write stream is closed at the end of the using chain above, so the checksum
            // covers the whole file on disk.
            if (new Checksum(ChecksumSalt).ComputeString(path) != file.Checksum)
            {
                // This throw makes the outer RunAsync delete the update folder.
                throw new ArgumentException(nameof(Checksum));
            }

            this.LogDebug($"File:{path}");
            this.LogDebug($"Checksum:{file.Checksum}");
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// UnzipAsync
        /// </summary>
        /* ----------------------------------------------------------------- */
        private Task UnzipAsync(DownloadFile file) => TaskEx.Run(() =>
        {
            // The archive lives inside the update folder and is read from the path where
            // DownloadAsync saved it.
            var fname = Combine(file.Filename);
            using (var zip = ZipFile.Read(fname))
            {
                // The returned paths are discarded; the loop only checks the entries. One bad
                // entry throws before ExtractAll, so nothing is extracted.
                foreach (var entry in zip.Entries) Combine(entry.FileName);
                // Entries overwrite files of the same name, including ones extracted from earlier
                // archives in the same update.
                zip.ExtractAll(UpdateDirectory, ExtractExistingFileAction.OverwriteSilently);
            }

            try
            {
                // A failed delete is only logged, so the extracted files still count as a
                // successful step.
                File.Delete(fname);
            }
            catch (Exception err)
            {
                this.LogWarn(err);
            }
        });

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Combine
        /// </summary>
        /// 
        /// <remarks>
        /// UpdateDirectory と name を結合したパスを取得します。
        /// 結果が UpdateDirectory の外を示す場合は例外を送出します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        private string Combine(string name)
        {
            // A rooted name replaces UpdateDirectory entirely in Path.Combine, and the prefix
            // check below rejects it.
            var path   = Path.Combine(UpdateDirectory, name);
            var root   = Path.GetFullPath(UpdateDirectory);
            var dest   = Path.GetFullPath(path);
            var sep    = Path.DirectorySeparatorChar.ToString();
            // The trailing separator keeps a sibling such as "C:\App\abc2\x" from matching a root
            // of "C:\App\abc".
            var prefix = root.EndsWith(sep) ? root : root + sep;

            // Example: with root "C:\App\abc", the name "sub\a.dll" resolves to
            // "C:\App\abc\sub\a.dll" and passes, while "..\a.dll" resolves to "C:\App\a.dll" and
            // throws.
            if (!dest.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(dest, root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(name);
            }
            // The combined path is returned as built, not in its GetFullPath form.
            return path;
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Save
        /// </summary>
        /// 
        /// <remarks>
        /// アップデートした情報を保存します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        private void Save()
        {
            var update = new UpdateSettings
            {
                Version         = RemoteSettings.Version,
                UpdateDirectory = UpdateDirectory
            };
            // The record is stored under the UpdateSubKey key through the settings object.
            LocalSettings.Save(UpdateSubKey, update);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Passed to Checksum when each downloaded file's hash is computed, so the expected
        /// checksums must be computed with the same salt.
        /// </summary>
        private static readonly string ChecksumSalt  = "W2iRAMOu";
        private static readonly string UpdateSubKey = "AutoUpdate";

        /// <summary>
        /// Set once per instance, so each UpdateClient downloads into its own randomly named
        /// folder.
        /// </summary>
        private string _work = Path.GetRandomFileName();

        #endregion
    }

    #region UpdateSettings

    /// <summary>
    /// Only the two marked properties take part in serialization.
    /// </summary>
    [DataContract]
    public class UpdateSettings
    {
        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string UpdateDirectory { get; set; }
    }

    #endregion
}
