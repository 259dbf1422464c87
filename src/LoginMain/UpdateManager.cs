/*
 * Checks a remote JSON version manifest against local files and downloads whatever differs.
 * Callers first use SetUpdateUrl, and optionally SetUpdateFolder, then StartCheck. StartCheck
 * fetches the manifest synchronously, CompareVersion compares it with the local version file, and
 * CheckNeedUpdateFiles builds the download queue. When there is work it raises OnNewVersionFound,
 * and the caller then chooses StartDownload or PassUpdate. StartDownload drains the queue on one
 * worker thread, trying each file's addresses in turn, verifying MD5, unzipping zip packages and
 * reporting progress and speed. Results go out through OnUpdateFinish, OnVersionDownloadFail or
 * OnUpdateFail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using LitJson;

namespace LoginMain
{
    public class UpdateManager
    {
        const string UpdateUrl = "";
        /// <summary>
        /// True from StartCheck until the check or download fails or finishes, or PassUpdate runs;
        /// it stays true while queued files wait for StartDownload.
        /// </summary>
        public bool Updating { get; set; }
        /// <summary>
        /// Name of the local version file under m_RootPath; SetUpdateUrl replaces it with the last
        /// segment of the manifest URL.
        /// </summary>
        public string m_VersionFileName = "version.json";
        /// <summary>
        /// Delegates run on the thread doing the work: StartCheck's caller for the check events,
        /// and the download thread for progress, speed, finish and failure during StartDownload.
        /// </summary>
        public UpdateEvent OnUpdateStart;
        public UpdateEvent OnNewVersionFound;
        public UpdateFinishEvent OnUpdateFinish;
        public UpdateEvent OnVersionDownloadFail;
        public UpdateErrorEvent OnUpdateFail;

        /// <summary>
        /// Receives files handled so far, total files, bytes of the current file and that file's
        /// length.
        /// </summary>
        public UpdateProgress OnUpdateProgress;
        public UpdateSpeed OnUpdateSpeed;

        /// <summary>
        /// Set during a download when the running assembly's own file was replaced (written as
        /// .temp) or when unzipping reports its first out flag.
        /// </summary>
        public bool needRestart;

        /// <summary>
        ///     0:强制更新 ,1:默认更新,远端读取才有
        /// </summary>
        public int UpdateType {
            // Returns 0 until a server manifest has been parsed, because StartCheck clears
            // m_ServerVersionConfig when it begins.
            get {
                if (m_ServerVersionConfig == null) {
                    return 0;
                }
                return m_ServerVersionConfig.updateType;
            }
        }

        #region 内部变量

        /// <summary>
        /// Manifest URL stored by SetUpdateUrl and requested as-is by StartCheck.
        /// </summary>
        private string m_UpdateVersionFileUrl;
        /// <summary>
        /// Stopwatch time of the current download run; m_LastMilliseconds marks the last speed
        /// report and m_UpdateLastMilliseconds the last progress report.
        /// </summary>
        private long m_TotalMilliseconds ;
        private long m_LastMilliseconds = 0;
        private long m_UpdateLastMilliseconds = 0;
        /// <summary>
        /// Worker created by StartDownload, cleared in its finally block and aborted by Dispose if
        /// still alive.
        /// </summary>
        private Thread m_UpdateThread;

        /// <summary>
        /// Single shared instance; the private constructor keeps other code from creating more.
        /// </summary>
        public static readonly UpdateManager instance = new UpdateManager();

        // 用于进度计算 总的需要下载的文件byte
        private Int64 m_AllDownTotal = 0;
        // 当前下载文件的总大小
        private Int64 m_CurDownTotal = 0;

        // 用于速度计算
        private Int64 m_OldDownTotal = 0;
        /// <summary>
        /// Last value computed by UpdatePercent, read by the download loops to pause near 100.
        /// </summary>
        private float m_Percent = 0f;

        // 当前程序文件目录
        private string m_RootPath;

        /// <summary>
        /// In-flight per-file threads of StartDownloadThread, capped at five; OnDownloadFail aborts
        /// and clears them.
        /// </summary>
        private Dictionary<VersionFile, Thread> m_DownloadingFileSet = new Dictionary<VersionFile, Thread>();
        
        private VersionConfig m_LocalVersionConfig;
        private VersionConfig m_ServerVersionConfig;
        // 一共需要下载的文件数
        private int m_AllNeedDownloadCount = 0;
        /// <summary>
        /// Files to fetch, filled by CheckNeedUpdateFiles and consumed from index 0 by the download
        /// loops.
        /// </summary>
        private List<VersionFile> m_NeedDownloadFiles;
        

        #endregion
        /// <summary>
        /// The default root is the folder of the executing assembly; SetUpdateFolder can replace
        /// it.
        /// </summary>
        private UpdateManager()
        {
            string locationPath = Assembly.GetExecutingAssembly().Location;
            m_RootPath = Path.GetDirectoryName(locationPath);
        }

        public void SetUpdateUrl(string url) {

            // For a URL ending in "game/ver2.json" the local name becomes "ver2.json"; with no '/'
            // LastIndexOf gives -1, so the whole string is used.
            m_VersionFileName = url.Substring(url.LastIndexOf('/') + 1);
            m_UpdateVersionFileUrl = url;
        }

        public void SetUpdateFolder(string folder) {
            m_RootPath = folder;
        }

        /// <summary>
        /// 开始检测更新
        /// </summary>
        public void StartCheck()
        {
            Console.WriteLine("开始更新:" + m_UpdateVersionFileUrl);
            Updating = true;
            // Clearing the previous server manifest makes UpdateType fall back to 0 during this
            // check and after a failure.
            m_ServerVersionConfig = null;
            if (OnUpdateStart != null) {
                OnUpdateStart.Invoke();
            }
            string requestUrl = m_UpdateVersionFileUrl;
            // If SetUpdateUrl was never called the URL is null, WebRequest.Create throws, and the
            // general catch reports OnVersionDownloadFail.
            try
            {
                //创建Web访问对象
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                // The manifest is fetched synchronously on the caller's thread, which can block
                // for up to 2000 ms before a WebException.
                myRequest.Timeout = 2000;

                using (HttpWebResponse response = (HttpWebResponse)myRequest.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream streamResult = response.GetResponseStream();
                        if (streamResult == null)
                        {
                            Updating = false;
                            if (OnVersionDownloadFail != null)
                            {
                                OnVersionDownloadFail.Invoke();
                            }
                            Console.WriteLine("请求服务器地址失败！: " + requestUrl);
                            return;
                        }
                        // 传过来的版本号文件
                        using (StreamReader streamReader = new StreamReader(streamResult, Encoding.UTF8))
                        {
                            string json = streamReader.ReadToEnd();
                            m_ServerVersionConfig = JsonMapper.ToObject<VersionConfig>(json);

                            // A body that parses to null becomes an empty manifest at version
                            // 1.0.0; with no files listed, the check then always ends as
                            // AlreadyUpdated.
                            if (m_ServerVersionConfig == null)
                            {
                                m_ServerVersionConfig = new VersionConfig();
                                m_ServerVersionConfig.version = "1.0.0";
                                m_ServerVersionConfig.versionFiles = new List<VersionFile>();
                            }
                        }
                        // 开始检测是否需要更新
                        CompareVersion();
                    }
                    else
                    {
                        Console.WriteLine("请求服务器地址失败！: " + requestUrl);
                        Updating = false;
                        if (OnVersionDownloadFail != null)
                        {
                            OnVersionDownloadFail.Invoke();
                        }
                    }
                    response.Close();
                }
            }
            catch (WebException exception)
            {
                Updating = false;
                Console.WriteLine("请求服务器地址失败！: " + requestUrl + " " + exception.ToString());
                if (OnVersionDownloadFail != null)
                {
                    OnVersionDownloadFail.Invoke();
                }
            }
            catch (System.Exception e) {
                // Any other exception lands here and ends the check as a version-download failure
                // logged to MainLog. That includes exceptions from CompareVersion,
                // CheckNeedUpdateFiles or an event handler they invoke.
                Updating = false;
                Console.WriteLine("请求服务器地址失败！: " + requestUrl);
                if (OnVersionDownloadFail != null)
                {
                    OnVersionDownloadFail.Invoke();
                }
                MainLog.SaveLog(e.ToString());
            }
        }

        /// <summary>
        /// 检测是否需要更新
        /// </summary>
        private void CompareVersion()
        {
            string versionFilePath = Path.Combine(m_RootPath, m_VersionFileName);
            m_LocalVersionConfig = null;
            // A missing or unparsable local version file sends every manifest entry to the
            // per-file check.
            if (File.Exists(versionFilePath))
            {
                string json = File.ReadAllText(versionFilePath);
                m_LocalVersionConfig = JsonMapper.ToObject<VersionConfig>(json);
            }

            if (m_LocalVersionConfig == null)
            {
                // 检测哪些文件需要更新
                CheckNeedUpdateFiles();
            }
            else
            {
                // 版本对比
                Version localVersion;
                Version serverVersion;
                // When both strings parse as System.Version they compare numerically, so "1.9.0" <
                // "1.10.0". Otherwise an ordinal string compare is used, under which "1.10.0"
                // sorts before "1.9.0".
                bool isOlder = Version.TryParse(m_LocalVersionConfig.version, out localVersion) && Version.TryParse(m_ServerVersionConfig.version, out serverVersion)
                    ? localVersion < serverVersion
                    : string.CompareOrdinal(m_LocalVersionConfig.version, m_ServerVersionConfig.version) < 0;
                // An equal or newer local version ends the check as AlreadyUpdated without hashing
                // any files.
                if (isOlder) {
                    CheckNeedUpdateFiles();
                } else {
                    Updating = false;
                    if (OnUpdateFinish != null)
                    {
                        OnUpdateFinish.Invoke(FinishState.AlreadyUpdated);
                    }
                    Console.WriteLine("已是最新版本");
                }
            }
        }

        /// <summary>
        ///  获取客户端版本号
        /// </summary>
        /// <returns></returns>
        public string GetVersion() {

            // Reads the local version file and also refreshes m_LocalVersionConfig; without the
            // file it falls back to GlobalConfig.Version.
            string versionFilePath = Path.Combine(m_RootPath, m_VersionFileName);
            if (File.Exists(versionFilePath))
            {
                string json = File.ReadAllText(versionFilePath);
                m_LocalVersionConfig = JsonMapper.ToObject<VersionConfig>(json);

                return m_LocalVersionConfig.version;
            }
            else {
                return GlobalConfig.Version;
            }
        }

        /// <summary>
        /// 检测哪些文件需要更新
        /// </summary>
        private void CheckNeedUpdateFiles()
        {
            Console.WriteLine("开始检测更新下载文件");

            // The list is reused and cleared, so a later StartCheck replaces any earlier queue.
            if (m_NeedDownloadFiles == null) {
                m_NeedDownloadFiles = new List<VersionFile>();
            }
            m_NeedDownloadFiles.Clear();

            // A manifest without versionFiles makes this loop throw, and StartCheck's general
            // catch reports that as a version-download failure.
            foreach (var versionFile in m_ServerVersionConfig.versionFiles)
            {
                // 压缩文件 打开压缩文件进行对比
                if (versionFile.fileType == (int)PackFileType.Zip) {
                    // A zip entry with child files is skipped only when every listed child exists
                    // under m_RootPath with the listed MD5; the first missing or differing child
                    // queues the whole zip. A zip with no child list is always queued.
                    if (versionFile.zipChildFiles != null && versionFile.zipChildFiles.Count > 0) {
                        // 有压缩的内部文件配置 则检测压缩的子文件是否有需要更新的
                        var zipChildFiles = versionFile.zipChildFiles;
                        bool allFileExist = true;
                        foreach (var childFile in zipChildFiles) {
                            // 压缩后文件是否已存在
                            string childFilePath = Path.Combine(m_RootPath, childFile.filePath);
                            string childFileMd5 = childFile.md5;
                            if (File.Exists(childFilePath)) {
                                // String Equals is ordinal and case-sensitive, so manifest hashes
                                // (md5 and fileSign) must use the same letter case
                                // Md5Util.GetMD5Hash returns.
                                if (Md5Util.GetMD5Hash(childFilePath).Equals(childFileMd5))
                                {
                                    continue;
                                }
                                else {
                                    // 文件md5与压缩子文件对比不一致
                                    allFileExist = false;
                                    break;
                                }
                            }
                            else {
                                // 压缩包里的文件不存在
                                allFileExist = false;
                                break;
                            }
                        }

                        if (!allFileExist) {
                            m_NeedDownloadFiles.Add(versionFile);
                        }
                    }
                    else {
                        // 没有配置压缩子文件文件 则直接加入需要下载的文件数
                        m_NeedDownloadFiles.Add(versionFile);
                    }
                    // Zip entries never reach the plain-file check below.
                    continue;
                }

                // A plain file is queued when it is missing or its MD5 differs from fileSign.
                string filePath = Path.Combine(m_RootPath, versionFile.fileName);
                if (File.Exists(filePath))
                {
                    string fileMd5 = Md5Util.GetMD5Hash(filePath);
                    if (!versionFile.fileSign.Equals(fileMd5))
                    {
                        m_NeedDownloadFiles.Add(versionFile);
                    }
                }
                else
                {
                    m_NeedDownloadFiles.Add(versionFile);
                }
            }

            // With nothing to fetch, the check ends as AlreadyUpdated through OnUpdateFinish.
            if (m_NeedDownloadFiles.Count == 0)
            {
                Updating = false;
                OnDownloadFinish(FinishState.AlreadyUpdated);
                return;
            }
            // Finding work only raises OnNewVersionFound; downloading waits for StartDownload.
            m_AllNeedDownloadCount = m_NeedDownloadFiles.Count;

            if (OnNewVersionFound != null)
            {
                OnNewVersionFound.Invoke();
            }            
        }

        /// <summary>
        /// 更新进度计算
        /// </summary>
        private void UpdatePercent()
        {
            // 此文件的下载结束
            m_Percent = (float)m_CurDownTotal / m_AllDownTotal * 100;
            // The percentage is per file, because m_AllDownTotal holds only the current file's
            // length: 512000 of 1024000 bytes gives 50.0, rounded here to two decimals. Before the
            // first response both totals are 0, and the float division yields NaN rather than
            // throwing.
            m_Percent = (float)Math.Round(m_Percent, 2);
            Console.WriteLine(string.Format("更新进度 ： {0}", m_Percent));

            if (OnUpdateProgress != null) {

                // Files already removed from the queue count as done, including the one being
                // fetched; with 3 files and the first just dequeued this reports 1 of 3.
                int curCount = m_AllNeedDownloadCount - m_NeedDownloadFiles.Count;
                OnUpdateProgress.Invoke(curCount, m_AllNeedDownloadCount, this.m_CurDownTotal, this.m_AllDownTotal);
            }
        }

        /// <summary>
        /// 开始下载更新
        /// </summary>
        public void StartDownload()
        {
            // Runs on a new thread, so all download-time events fire off the caller's thread;
            // StartCheck must have filled m_NeedDownloadFiles first.
            m_UpdateThread = new Thread(StartDownloadInternal);
            m_UpdateThread.Start();
        }

        private void StartDownloadInternal() {

            Console.WriteLine(string.Format("开始下载更新文件 {0}", m_NeedDownloadFiles.Count));
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                
                // Timing fields restart for each run; m_TotalMilliseconds is refreshed from the
                // stopwatch at the end of each read step.
                m_TotalMilliseconds = 0;
                m_LastMilliseconds = 0;
                m_UpdateLastMilliseconds = 0;

                while (m_NeedDownloadFiles.Count > 0)
                {
                    // Files are taken in manifest order and removed before fetching, which
                    // UpdatePercent's file count relies on.
                    VersionFile versionFile = m_NeedDownloadFiles[0];
                    m_NeedDownloadFiles.RemoveAt(0);

                    // 要下载的文件目标路径
                    string filePath = GetRootFilePath(versionFile.fileName);
                    // GetRootFilePath throws for a name that resolves outside the root, and the
                    // outer catch turns that into OnDownloadFail for the whole run.
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                    string launcherPath = Assembly.GetExecutingAssembly().Location;
                    // The new copy of the running assembly is written to a .temp file beside it
                    // instead, and needRestart is set.
                    if (fileInfo.FullName.Equals(launcherPath)) {
                        filePath = filePath + ".temp";
                        needRestart = true;
                    }
                    UpdatePercent();
                    // A file with no addresses fails the whole run rather than being skipped.
                    if (versionFile.updateAddresses.Length == 0) {
                        Updating = false;
                        Console.WriteLine("下载更新文件失败！");
                        OnDownloadFail("下载更新文件失败");
                        return;
                    }

                    bool downloadFinish = false;
                    // 下载地址编号
                    int addressIndex = 0;
                    // Each failed attempt moves to the next address: a non-OK status, a network
                    // error or a hash mismatch. After the last address the run fails and the
                    // remaining queue is abandoned.
                    while (!downloadFinish)
                    {
                        if (addressIndex >= versionFile.updateAddresses.Length) {
                            Updating = false;
                            Console.WriteLine("下载更新文件失败！");
                            OnDownloadFail("下载更新文件失败");
                            return;
                        }
                        // 发起下载
                        try
                        {
                            UpdateAddresses address = versionFile.updateAddresses[addressIndex];

                            Console.WriteLine(string.Format("开始下载文件 ： {0}", address));
                            //创建Web访问对象  
                            HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(address.url);
                            //发送请求并获取相应回应数据  
                            m_OldDownTotal = 0;
                            // Byte counters restart for each attempt, so a retried file's progress
                            // starts from zero.
                            m_CurDownTotal = 0;
                            using (HttpWebResponse response = (HttpWebResponse)myRequest.GetResponse())
                            {
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    long totalBytes = response.ContentLength;
                                    // ContentLength is -1 when the server sends no length, and
                                    // m_AllDownTotal is then negative for this file.
                                    m_AllDownTotal = totalBytes;
                                    Stream streamResult = response.GetResponseStream();//返回结果网页(html)的流数据  
                                    // 获取文件的路径
                                    string fileDir = Path.GetDirectoryName(filePath);
                                    if (fileDir != null && !Directory.Exists(fileDir)) {
                                        Directory.CreateDirectory(fileDir);
                                    }
                                    // 创建新文件，创建文件写入流  
                                    using (Stream fileStream = new FileStream(filePath, FileMode.Create))
                                    {
                                        // 已下载大小
                                        long totalDownloadedByte = 0;
                                        // The file opened just above with FileMode.Create is
                                        // truncated, so a retry from another address overwrites
                                        // any partial data; reads use a 1024-byte buffer.
                                        byte[] buffer = new byte[1024];
                                        //从Internet请求的网页流数据读入到buffer字节流中，readSize为读入数量  
                                        int readSize = streamResult.Read(buffer, 0, buffer.Length);

                                        // 没有长度(-1)的回复读到流结束
                                        while (readSize > 0 && (totalBytes < 0 || totalBytes > totalDownloadedByte))
                                        {
                                            // With a known length the loop stops once that many
                                            // bytes are written; a read returning 0 ends it in
                                            // either case.
                                            totalDownloadedByte = totalDownloadedByte + readSize;
                                            //将buffer中的数据写到文件流中  
                                            fileStream.Write(buffer, 0, readSize);
                                            m_CurDownTotal = m_CurDownTotal + readSize;
                                            //从Internet请求的网页流数据再读入到buffer字节流中，readSize为读入数量  
                                            readSize = streamResult.Read(buffer, 0, buffer.Length);
                                            // Progress is reported at most about every 100 ms,
                                            // using the time stored at the end of the previous
                                            // pass.
                                            if (m_TotalMilliseconds - m_UpdateLastMilliseconds > 100) {
                                                UpdatePercent();
                                                Application.DoEvents();
                                                m_UpdateLastMilliseconds = m_TotalMilliseconds;
                                            }
                                            //让下载进度停留一下，太快了玩家看不到
                                            if (this.m_Percent >= 99.99)
                                            {
                                                Thread.Sleep(600);
                                            }

                                            // Speed is reported once at least 1000 ms have passed,
                                            // as bytes since the last report; 1572864 bytes gives
                                            // "1.5 M/s".
                                            if (m_TotalMilliseconds - m_LastMilliseconds >= 1000)
                                            {
                                                Int64 bytesPerSecond = m_CurDownTotal - m_OldDownTotal;
                                                string downSpeed;
                                                if (bytesPerSecond >= 1024)
                                                    downSpeed = (Math.Round(((float)bytesPerSecond / 1024) / 1024, 2)).ToString() + " M/s";
                                                else
                                                    downSpeed = (bytesPerSecond / 1024).ToString() + " KB/s";
                                                Console.WriteLine("下载速度==== ：" + downSpeed);
                                                if (OnUpdateSpeed != null) {
                                                    OnUpdateSpeed.Invoke(bytesPerSecond);
                                                }
                                                m_OldDownTotal = m_CurDownTotal;
                                                m_LastMilliseconds = m_TotalMilliseconds;
                                            }

                                            m_TotalMilliseconds = (long)sw.Elapsed.TotalMilliseconds;
                                            Application.DoEvents();
                                        }
                                        fileStream.Close();
                                    }
                                    streamResult.Close();
                                    // 下载的文件须与版本文件里的md5一致，不一致则删除，换下一个地址
                                    if (!Md5Util.GetMD5Hash(filePath).Equals(versionFile.fileSign))
                                    {
                                        File.Delete(filePath);
                                        throw new IOException("文件校验失败: " + versionFile.fileName);
                                    }
                                    // Set before unzipping, so an exception from ZipUtil.UnZip is
                                    // logged by the inner catch, no other address is tried, and
                                    // the run moves to the next file.
                                    downloadFinish = true;

                                    // 如果是zip文件 则解压zip
                                    if (versionFile.fileType == (int)PackFileType.Zip) {
                                        bool updatingZipManifestFinish;
                                        ZipManifest newZipManifest;
                                        // Extracts the archive into m_RootPath.
                                        ZipUtil.UnZip(filePath, m_RootPath, out updatingZipManifestFinish, out newZipManifest);
                                        // 此包里有标记需更新文件 需下一步重启游戏
                                        if (updatingZipManifestFinish) {
                                            needRestart = true;
                                        }
                                    }
                                }
                                else
                                {
                                    addressIndex++;
                                }
                                response.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            addressIndex++;
                        }
                    }
                }
                // Reached once every queued file has downloaded and verified;
                // FinishState.UpdateFinish goes out through OnUpdateFinish.
                Updating = false;
                Console.WriteLine(string.Format("用时： {0}ms", m_TotalMilliseconds));
                OnDownloadFinish(FinishState.UpdateFinish);
            }
            catch (System.Exception e) {
                // Any other exception fails the run through OnDownloadFail and is logged to
                // MainLog.
                Updating = false;
                Console.WriteLine(e);
                Console.WriteLine("下载更新异常失败");
                OnDownloadFail("下载更新异常失败");
                MainLog.SaveLog(e.ToString());
            }
            finally {
                // Clearing the reference lets Dispose skip the abort once the thread has ended.
                m_UpdateThread = null;
            }
        }

        /// <summary>
        /// 跳过更新
        /// </summary>
        public void PassUpdate()
        {
            // Ends the update state and reports FinishState.PassUpdate; the download queue is left
            // as it is.
            Updating = false;
            if (OnUpdateFinish != null) {
                OnUpdateFinish.Invoke(FinishState.PassUpdate);
            }
        }

        /// <summary>
        /// Concurrent variant that runs up to five per-file threads at once, each using only the
        /// first address of its file. The outer loop polls every 10 ms, and a thread that finishes
        /// removes its file from m_DownloadingFileSet; the run completes when both the queue and
        /// that set are empty. A failing thread clears the captured isDownloading flag, and
        /// OnDownloadFail aborts the others.
        /// </summary>
        private void StartDownloadThread()
        {
            Console.WriteLine(string.Format("开始下载更新文件 {0}", m_NeedDownloadFiles.Count));
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                this.m_TotalMilliseconds = 0;
                this.m_LastMilliseconds = 0;
                this.m_OldDownTotal = 0;
                this.m_CurDownTotal = 0;

                m_DownloadingFileSet.Clear();
                var isDownloading = true;
                while (isDownloading)
                {
                    while (m_NeedDownloadFiles.Count > 0 &&
                        m_DownloadingFileSet.Count < 5)
                    {
                        VersionFile versionFile = m_NeedDownloadFiles[0];
                        m_NeedDownloadFiles.RemoveAt(0);

                        // 创建多线程下载
                        Thread thread = new Thread(() => {
                            try
                            {
                                // 要下载的文件目标路径
                                string filePath = GetRootFilePath(versionFile.fileName);
                                UpdateAddresses address = versionFile.updateAddresses[0];

                                Console.WriteLine(string.Format("开始下载文件 ： {0}", address));
                                UpdatePercent();
                                //创建Web访问对象  
                                HttpWebRequest myRequest = WebRequest.Create(address.url) as HttpWebRequest;
                                //发送请求并获取相应回应数据  
                                using (HttpWebResponse response = myRequest.GetResponse() as HttpWebResponse)
                                {
                                    if (response.StatusCode == HttpStatusCode.OK)
                                    {
                                        long totalBytes = response.ContentLength;
                                        Stream streamResult = response.GetResponseStream();//返回结果网页(html)的流数据  
                                        // 获取文件的路径
                                        string fileDir = Path.GetDirectoryName(filePath);
                                        if (fileDir != null && !Directory.Exists(fileDir))
                                        {
                                            Directory.CreateDirectory(fileDir);
                                        }
                                        // 创建新文件，创建文件写入流  
                                        Stream fileStream = new FileStream(filePath, FileMode.Create);

                                        // 已下载大小
                                        long totalDownloadedByte = 0;
                                        byte[] buffer = new byte[1024];
                                        //从Internet请求的网页流数据读入到buffer字节流中，readSize为读入数量  
                                        int readSize = streamResult.Read(buffer, 0, buffer.Length);

                                        // Unlike StartDownloadInternal, a response without a
                                        // length (-1) writes nothing here, because the loop
                                        // requires totalBytes to exceed the bytes written.
                                        while (readSize > 0 && totalBytes > totalDownloadedByte)
                                        {
                                            totalDownloadedByte = totalDownloadedByte + readSize;
                                            //将buffer中的数据写到文件流中  
                                            fileStream.Write(buffer, 0, readSize);
                                            this.m_CurDownTotal = this.m_CurDownTotal + readSize;

                                            //从Internet请求的网页流数据再读入到buffer字节流中，readSize为读入数量  
                                            readSize = streamResult.Read(buffer, 0, buffer.Length);

                                            UpdatePercent();

                                            //让下载进度停留一下，太快了玩家看不到
                                            if (this.m_Percent >= 99.99)
                                            {
                                                Thread.Sleep(600);
                                            }

                                            if (this.m_TotalMilliseconds - this.m_LastMilliseconds >= 1000)
                                            {
                                                Int64 bytesPerSecond = this.m_CurDownTotal - this.m_OldDownTotal;
                                                string downSpeed;
                                                if (bytesPerSecond >= 1024)
                                                    downSpeed = (Math.Round(((float)bytesPerSecond / 1024) / 1024, 2)).ToString() + " M/s";
                                                else
                                                    downSpeed = (bytesPerSecond / 1024).ToString() + " KB/s";
                                                Console.WriteLine("下载速度==== ：" + downSpeed);
                                                if (OnUpdateSpeed != null) {
                                                    OnUpdateSpeed.Invoke(bytesPerSecond);
                                                }
                                                this.m_OldDownTotal = this.m_CurDownTotal;
                                                this.m_LastMilliseconds = this.m_TotalMilliseconds;
                                            }
                                            this.m_TotalMilliseconds = (long)sw.Elapsed.TotalMilliseconds;
                                        }
                                        fileStream.Close();
                                        streamResult.Close();
                                    }
                                    else
                                    {
                                        Console.WriteLine("下载更新文件失败！");
                                        isDownloading = false;
                                        OnDownloadFail("下载更新文件失败");
                                        return;
                                    }
                                    response.Close();
                                }
                                // Removing the entry lets the polling loop start another file or
                                // detect completion.
                                m_DownloadingFileSet.Remove(versionFile);
                            }
                            catch (Exception e)
                            {
                                isDownloading = false;
                                Console.WriteLine(e);
                                Console.WriteLine("下载更新异常失败");
                                OnDownloadFail("下载更新文件异常失败");
                            }
                        });
                        thread.Start();
                        m_DownloadingFileSet.Add(versionFile, thread);
                    }
                    Thread.Sleep(10);
                    // After a failure isDownloading is false, so the finish event is not raised.
                    if (isDownloading && m_NeedDownloadFiles.Count == 0 && m_DownloadingFileSet.Count == 0)
                    {
                        isDownloading = false;
                        Console.WriteLine(string.Format("用时： {0}ms", m_TotalMilliseconds));
                        OnDownloadFinish(FinishState.UpdateFinish);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("下载更新异常失败");
                OnDownloadFail("下载更新异常失败");
            }
        }

        /// <summary>
        /// 获取程序目录下的文件路径，路径必须位于程序目录内
        /// </summary>
        private string GetRootFilePath(string relativePath)
        {
            // Rejects any name that resolves outside the root: with root C:\Game, "..\x.dll"
            // resolves to C:\x.dll, which lacks the C:\Game\ prefix, so it throws. The appended
            // separator also rejects a sibling such as C:\GameOld. An empty root means the current
            // directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(m_RootPath) ? "." : m_RootPath);
            string rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(root, relativePath));
            if (!fullPath.StartsWith(rootWithSeparator, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("文件路径无效: " + relativePath);
            }
            // Returns the unresolved combination with m_RootPath, not the normalized path checked
            // above.
            return Path.Combine(m_RootPath, relativePath);
        }

        /// <summary>
        /// Aborts any threads left in m_DownloadingFileSet, which only StartDownloadThread fills,
        /// then raises OnUpdateFail with the message.
        /// </summary>
        private void OnDownloadFail(string msg) {
            foreach (var thread in m_DownloadingFileSet.Values)
            {
                thread.Abort();
            }
            m_DownloadingFileSet.Clear();
            if (OnUpdateFail != null) {
                OnUpdateFail.Invoke(msg);
            }
        }

        private void OnDownloadFinish(FinishState finishState) {

            if (OnUpdateFinish != null) {
                OnUpdateFinish.Invoke(finishState);
            }
            Console.WriteLine("下载更新完成");
        }

        /// <summary>
        /// Aborts the download thread if it is still running; any exception from the abort is
        /// swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (m_UpdateThread != null)
                {
                    if (m_UpdateThread.IsAlive)
                    {
                        m_UpdateThread.Abort();
                    }
                    m_UpdateThread = null;
                }
            }
            catch (Exception) {
            }
        }
    }
}
