/*
 * Downloads one archive from a set URL on a background thread, saves it under a set folder, then
 * passes it to ZipUtil for extraction and a manifest. Progress, speed, start of extraction, finish
 * and failure are reported through public delegate fields. Callers set the folder and URL, then
 * call CheckStartDownload on the shared instance; the Updating flag turns away a second run while
 * one is active. Each run resets the byte and time counters, and every chunk reads them to limit
 * progress reports to about every 100 ms and speed reports to every second.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace LoginMain
{
    public class DownloadGameManager
    {
        /// <summary>
        /// Name of the saved archive, joined to the folder from SetDownloadFolder; FileMode.Create
        /// makes each run overwrite it.
        /// </summary>
        private string m_DownloadName = "客户端.zip";

        public static DownloadGameManager s_Instance;
        /// <summary>
        /// Creates the instance on first read and returns that same one afterwards; the private
        /// constructor leaves this as the only way to get one.
        /// </summary>
        public static DownloadGameManager instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new DownloadGameManager();
                }
                return s_Instance;
            }
        }

        public UpdateEvent OnDownloadStart;
        public UpdateEvent OnDownloadFinish;
        public UpdateEvent OnDownloadUnZip;
        public UpdateErrorEvent OnDownloadFail;
        public UpdateProgress OnDownloadProgress;
        public UpdateSpeed OnDownloadSpeed;

        /// <summary>
        /// Milliseconds since the current run began: the latest elapsed time, the time of the last
        /// speed report and the time of the last progress report.
        /// </summary>
        private long m_TotalMilliseconds;
        private long m_LastMilliseconds;
        private long m_UpdateLastMilliseconds;
        /// <summary>
        /// Bytes expected from Content-Length, bytes written so far this run, and the count at the
        /// last speed report; the difference between the last two gives the speed.
        /// </summary>
        private long m_AllDownTotal;
        private long m_CurDownTotal;
        private long m_OldDownTotal;

        private float m_Percent;
        private string m_RootPath;
        private string m_DownloadUrl;

        private Thread m_DownloadThread;

        public bool Updating { get; private set; }

        private DownloadGameManager()
        {

        }

        public void SetDownloadFolder(string folder)
        {
            m_RootPath = folder;
        }

        public void SetDownloadUrl(string downloadUrl)
        {
            m_DownloadUrl = downloadUrl;
        }

        /// <summary>
        /// Sets Updating before starting the thread, so a second call made meanwhile is turned
        /// away; only the worker clears it when it ends.
        /// </summary>
        public void CheckStartDownload()
        {
            if (Updating)
            { return; }

            Updating = true;

            m_DownloadThread = new Thread(StartDownload);
            m_DownloadThread.Start();
        }

        private void StartDownload()
        {
            Console.WriteLine("开始下载客户端文件");
            try
            {
                //计时器
                Stopwatch runTime = new Stopwatch();
                runTime.Start();

                // Reset at the start so speed and percent begin from zero on every run, including
                // one that follows a failed run.
                m_TotalMilliseconds = 0;
                m_LastMilliseconds = 0;
                m_UpdateLastMilliseconds = 0;
                m_OldDownTotal = 0;
                m_CurDownTotal = 0;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(m_DownloadUrl);

                // m_CurDownTotal was just zeroed, so this reports zero bytes against whatever
                // total the previous run left in m_AllDownTotal, which is 0 on the first run.
                UpdatePercent();

                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    // Any other status skips the file, extraction and manifest, yet still falls
                    // through to the finish event below.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        long totalBytes = response.ContentLength;
                        m_AllDownTotal = totalBytes;
                        Stream responseStream = response.GetResponseStream();
                        //创建本地文件写入流
                        string saveFileName = Path.Combine(m_RootPath, m_DownloadName);

                        string dir = Path.GetDirectoryName(saveFileName);
                        if (dir != null && !Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                        using (Stream stream = new FileStream(saveFileName, FileMode.Create))
                        {
                            long downLength = 0;
                            byte[] buffer = new byte[1024];
                            // Reads 1024-byte chunks until the stream ends or, when a length is
                            // known, until that many bytes are written; with Content-Length 2500
                            // and full reads the chunks are 1024, 1024 and 452.
                            int size = responseStream.Read(buffer, 0, buffer.Length);
                            // 没有长度(-1)的回复读到流结束
                            while (size > 0 && (totalBytes < 0 || totalBytes > downLength))
                            {
                                downLength += size;
                                //写入文件
                                stream.Write(buffer, 0, size);
                                m_CurDownTotal += size;
                                size = responseStream.Read(buffer, 0, buffer.Length);

                                //0.1秒刷新一次
                                if (m_TotalMilliseconds - m_UpdateLastMilliseconds > 100)
                                {
                                    UpdatePercent();
                                    Application.DoEvents();
                                    m_UpdateLastMilliseconds = m_TotalMilliseconds;
                                }
                                if (m_Percent >= 99.99)
                                {
                                    Thread.Sleep(600);
                                }
                                //计算下载速度
                                if (m_TotalMilliseconds - m_LastMilliseconds >= 1000)
                                {
                                    // Bytes since the last report over at least 1000 ms, so
                                    // roughly bytes per second; the event receives this raw count.
                                    long bytesPerSecond = (m_CurDownTotal - m_OldDownTotal);
                                    string downSpeed = "";
                                    // From 1024 bytes up the text is in megabytes: 2621440 gives
                                    // 2.5 M/s and 512000 gives 0.49 M/s; below 1024 the integer
                                    // division gives 0 KB/s.
                                    if (bytesPerSecond >= 1024)
                                    {
                                        downSpeed = Convert.ToSingle(Math.Round(bytesPerSecond / 1024f / 1024f, 2)) + " M/s";
                                    }
                                    else
                                    {
                                        downSpeed = (bytesPerSecond / 1024) + " KB/s";
                                    }
                                    Console.WriteLine("下载速度==== ：" + downSpeed);
                                    OnDownloadSpeed?.Invoke(bytesPerSecond);
                                    m_OldDownTotal = m_CurDownTotal;
                                    m_LastMilliseconds = m_TotalMilliseconds;
                                }

                                // Refreshed after the checks above, so each pass compares against
                                // the time measured at the end of the pass before.
                                m_TotalMilliseconds = (long)runTime.Elapsed.TotalMilliseconds;
                                Application.DoEvents();
                            }
                            stream.Close();
                        }
                        responseStream.Close();

                        // Both streams are closed by now, so the archive is complete on disk when
                        // ZipUtil receives it.
                        OnDownloadUnZip?.Invoke();
                        Application.DoEvents();

                        bool isReal;
                        ZipUtil.UnZip(saveFileName, m_RootPath, out isReal);
                        ZipUtil.SaveManifest(saveFileName, m_RootPath, "download");
                    }
                    response.Close();
                }

                // Cleared before the finish event, so a handler can start another download at
                // once.
                Updating = false;
                Console.WriteLine(string.Format("用时： {0}ms", m_TotalMilliseconds));
                m_DownloadThread = null;
                OnDownloadFinish.Invoke();
            }
            catch (Exception e)
            {
                // Failures in the request, the file, extraction or any event handler invoked above
                // all land here; clearing Updating lets a later CheckStartDownload try again.
                Updating = false;
                Console.WriteLine(e);
                Console.WriteLine("下载更新异常失败");
                OnDownloadFail.Invoke("下载更新异常失败");

                MainLog.SaveLog(e.ToString());
                m_DownloadThread = null;
            }
        }

        private void UpdatePercent()
        {
            // A total of zero, as on the first run before any response, reports 0% instead of
            // dividing by zero.
            if (m_AllDownTotal == 0)
            {
                m_Percent = 0;
            }
            else
            {
                // Rounded to two places: 1536000 of 3072000 bytes gives 50, and 1 of 3 gives
                // 33.33.
                m_Percent = ((float)m_CurDownTotal / m_AllDownTotal) * 100;
                m_Percent = (float)Math.Round(m_Percent, 2);
            }

            Console.WriteLine(string.Format("下载进度 ： {0}", m_Percent));
            OnDownloadProgress?.Invoke(0, 1, m_CurDownTotal, m_AllDownTotal);
        }
        public void Dispose()
        {
            try
            {
                // Stops a live download thread and drops the reference; an exception thrown while
                // stopping it is swallowed.
                if (m_DownloadThread != null)
                {
                    if (m_DownloadThread.IsAlive)
                    {
                        m_DownloadThread.Abort();
                    }

                    m_DownloadThread = null;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
