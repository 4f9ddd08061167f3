/*
 * Downloads and unpacks an application update into a fresh work directory for each instance, then
 * records the update in the local settings. The public RunAsync compares the local and remote
 * versions, picks the download set for the local platform and passes each file to the private
 * RunAsync. That method downloads and checksum-checks the file and, when the action asks for it,
 * extracts it as a zip. GetPath keeps every written path inside the work directory. Save is
 * reached only when all files succeed; any failure removes the work directory and is logged rather
 * than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Milaria.Log;
using Milaria.Net.Http;
using Milaria.Streams;
using Ionic.Zip;

namespace Milaria.Widgets
{
    /* ----------------------------------------------------------------------
     * UpdateClient
     *
     * Summary:
     * 自動更新を行うクラスです。
     *
     * ---------------------------------------------------------------------- */
    public class UpdateClient
    {
        #region Constructors

        /* ------------------------------------------------------------------
         * UpdateClient
         *
         * Summary:
         * オブジェクトを初期化します。
         *
         * Parameters:
         * local  - ローカル設定
         * remote - 遠隔の設定
         *
         * ------------------------------------------------------------------ */
        public UpdateClient(SettingsFolder local, RemoteSettings remote)
        {
            // RootDirectory is derived from LocalSettings, so LocalSettings must be assigned before it.
            LocalSettings   = local;
            RemoteSettings  = remote;
            // The root is a Company\Product folder under the user's local application data.
            // Because UpdateDirectory is computed on each access, setting RootDirectory later
            // changes where files go.
            RootDirectory   = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                $@"{LocalSettings.Company}\{LocalSettings.Product}");
        }

        #endregion

        #region Properties

        /* -----------------------------------------------------------------
         * LocalSettings
         *
         * Summary:
         * ローカルの設定情報を取得します。
         *
         * ----------------------------------------------------------------- */
        public SettingsFolder LocalSettings { get; }

        /* -----------------------------------------------------------------
         * RemoteSettings
         *
         * Summary:
         * 遠隔の設定情報を取得します。
         *
         * ----------------------------------------------------------------- */
        public RemoteSettings RemoteSettings { get; }

        /* -----------------------------------------------------------------
         * RootDirectory
         *
         * Summary:
         * ルートディレクトリを取得または設定します。
         *
         * ----------------------------------------------------------------- */
        public string RootDirectory { get; set; }

        /* -----------------------------------------------------------------
         * UpdateDirectory
         *
         * Summary:
         * 更新ファイルを格納しているディレクトリを取得します。
         *
         * ----------------------------------------------------------------- */
        public string UpdateDirectory => Path.Combine(RootDirectory, _work);

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- 
         * RunAsync
         * 
         * Summary:
         * 遠隔の応答を元に更新処理を行います。
         *
         * Returns:
         * 更新処理を非同期に実行するタスク
         * 
         * ----------------------------------------------------------------- */
        public async Task RunAsync()
        {
            // Every failure below lands in the catch, so the returned task completes normally.
            // This includes a missing platform entry, a bad checksum and an unsafe path.
            try
            {
                // A plain file at the work directory's path would block creating the directory, so
                // it is removed first.
                if (File.Exists(UpdateDirectory)) File.Delete(UpdateDirectory);

                // 新規バージョンがない場合には更新を行わない。
                var version = LocalSettings.Version;
                // The versions are compared as numbers. An update is taken only when the remote
                // version is newer than the local one.
                if (new System.Version(version.ToString(false)).CompareTo(new System.Version(RemoteSettings.Version)) >= 0) return;

                // The directory must exist before any download, because File.Create in
                // DownloadAsync does not create parent folders.
                if (!Directory.Exists(UpdateDirectory)) Directory.CreateDirectory(UpdateDirectory);

                // First throws when no download set matches the local platform, and the catch then
                // cleans up.
                var settings = RemoteSettings.Downloads.First(e => e.Platform == version.Platform);
                using var http = ClientFactory.Create(TimeSpan.FromMinutes(2));

                // Files are handled one at a time in list order, so a later zip may overwrite
                // files that were downloaded or extracted earlier.
                foreach (var file in settings.Files) await RunAsync(http, file).ConfigureAwait(false);
                // Save runs only after every file has succeeded, so the settings never point at a
                // partial update.
                Save();

                http = null;
            }
            catch (Exception err)
            {
                // Deletes partly downloaded or extracted files recursively, so a failed run leaves
                // nothing behind.
                if (Directory.Exists(UpdateDirectory)) Directory.Delete(UpdateDirectory, true);
                this.LogWarn(err.ToString());
            }
        }

        /* ------------------------------------------------------------------
         * RunAsync
         *
         * Summary:
         * 非同期でファイルのダウンロードおよび解凍を行います。
         *
         * Parameters:
         * http - 通信に使用するオブジェクト
         * file - ダウンロードファイル情報
         *
         * Returns:
         * ダウンロードを行うタスク
         *
         * ------------------------------------------------------------------ */
        private async Task RunAsync(HttpClient http, DownloadFile file)
        {
            // The download must be complete before extraction, because UnzipAsync reads the
            // archive from disk by the same path.
            await DownloadAsync(http, file);
            // The action is lowered before comparing, so "Unzip" also matches. Any other action
            // leaves the downloaded file in place.
            if (file.Action.ToLower() == "unzip") await UnzipAsync(file);
        }

        /* ------------------------------------------------------------------
         * DownloadAsync
         *
         * Summary:
         * 非同期でファイルのダウンロードを行います。
         *
         * Parameters:
         * http - 通信に使用するオブジェクト
         * file - ダウンロードファイル情報
         *
         * Returns:
         * ダウンロードを行うタスク
         *
         * ------------------------------------------------------------------ */
        private async Task DownloadAsync(HttpClient http, DownloadFile file)
        {
            var path = GetPath(UpdateDirectory, file.Filename);

            using (var response = await http.GetAsync(file.Url))
            using (var stream   = await response.Content.ReadAsStreamAsync())
            using (var dest     = File.Create(path))
            {
                stream.CopyTo(dest);
            }

            // The file is hashed with the salt and compared as a string with the expected value. A
            // mismatch throws, which aborts the whole update in the outer RunAsync.
            if (new Checksum(ChecksumSalt).ComputeString(path) != file.Checksum) throw new ArgumentException("Checksum");

            this.LogDebug($"File:{path}");
            this.LogDebug($"Checksum:{file.Checksum}");
        }

        /* ------------------------------------------------------------------
         * UnzipAsync
         *
         * Summary:
         * 非同期で zip の解凍を行います。
         *
         * Parameters:
         * file - ファイル情報
         *
         * Returns:
         * 解凍を行うタスク
         *
         * ------------------------------------------------------------------ */
        private Task UnzipAsync(DownloadFile file) => TaskEx.Run(() =>
        {
            var path = GetPath(UpdateDirectory, file.Filename);
            using (var zip = ZipFile.Read(path))
            {
                // Each entry name is passed through GetPath only for its check, and the returned
                // path is discarded. An entry such as ..\x throws before anything is extracted.
                foreach (var entry in zip) GetPath(UpdateDirectory, entry.FileName);
                zip.ExtractAll(UpdateDirectory, ExtractExistingFileAction.OverwriteSilently);
            }

            // Failing to remove the archive is only logged, since the extracted files are already
            // in place.
            try { File.Delete(path); }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        });

        /* ------------------------------------------------------------------
         * Save
         *
         * Summary:
         * 設定ファイルに更新情報を保存します。
         *
         * ------------------------------------------------------------------ */
        private void Save() => LocalSettings.Save(UpdateSubKey, new UpdateSettings
        {
            Version         = RemoteSettings.Version,
            UpdateDirectory = UpdateDirectory
        });

        /* ------------------------------------------------------------------
         * GetPath
         *
         * Summary:
         * ディレクトリ内に位置するファイルのパスを取得します。
         *
         * ------------------------------------------------------------------ */
        private static string GetPath(string root, string name)
        {
            // The trailing separator stops a sibling folder from passing the prefix test. With
            // root C:\w, the path C:\w2\a would otherwise match.
            var dir  = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var dest = Path.GetFullPath(Path.Combine(dir, name));
            // Names that resolve outside root, such as ..\a or an absolute path, throw. The
            // comparison ignores case, as Windows paths do.
            if (!dest.StartsWith(dir, StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("Filename");
            return dest;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Passed to Checksum for every download. The expected checksums in the remote settings
        /// match only when they were computed the same way.
        /// </summary>
        private static readonly string ChecksumSalt = "W2iRAMOu";
        private static readonly string UpdateSubKey = "AutoUpdate";
        /// <summary>
        /// A new random name is made for each instance, so each UpdateClient writes to its own
        /// directory under RootDirectory.
        /// </summary>
        private string _work = Path.GetRandomFileName();

        #endregion
    }
}
