/*
 * Fetches a URL into a local file synchronously, with at most one download per full path in the
 * process at a time. Download claims the normalized path in a static set, runs DownloadTo and
 * frees the path in a finally block, even when it throws. DownloadTo resumes from the size already
 * on disk, reports progress after each written chunk, and reports completion once the streams are
 * closed unless Cancel was called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Downloader
{
    /// <summary>The size of the file being downloaded and how much of it is on disk.</summary>
    public class DownloadEventArgs : EventArgs
    {
        /// <summary>
        /// -1 when the response gave no length; otherwise the resume offset plus the body length,
        /// and in the completion event the byte count actually reached.
        /// </summary>
        public readonly long TotalFileSize;
        public readonly long CurrentFileSize;

        public DownloadEventArgs(long totalFileSize, long currentFileSize)
        {
            TotalFileSize = totalFileSize;
            CurrentFileSize = currentFileSize;
        }
    }

    /// <summary>
    /// Downloads a URL into a file on the calling thread. With resume, a file already there is
    /// continued from its end (an HTTP range request); a server that sends the whole file again
    /// overwrites it. Errors are thrown (WebException, IOException...); Cancel stops quietly.
    /// </summary>
    public class FileDownloader
    {
        private static readonly HashSet<string> s_inProgress = new HashSet<string>();

        public event DownloadProgressHandler ProgressChanged;
        public event DownloadProgressHandler DownloadComplete;

        private volatile bool m_cancel;

        public static bool IsFileInProgress(string localPath)
        {
            lock (s_inProgress)
            {
                return s_inProgress.Contains(Path.GetFullPath(localPath));
            }
        }

        public void Cancel()
        {
            m_cancel = true;
        }

        public void Download(string url, string localPath, bool resume)
        {
            string fullPath = Path.GetFullPath(localPath);
            lock (s_inProgress)
            {
                // Add fails when the path is already claimed, so a second download of the same
                // file throws before any request is made.
                if (!s_inProgress.Add(fullPath))
                    throw new IOException("already downloading " + fullPath);
            }
            try
            {
                DownloadTo(url, fullPath, resume);
            }
            finally
            {
                lock (s_inProgress)
                {
                    s_inProgress.Remove(fullPath);
                }
            }
        }

        private void DownloadTo(string url, string path, bool resume)
        {
            // The offset is the size already on disk: a 1000-byte file asks for the bytes from
            // 1000 on.
            long start = resume && File.Exists(path) ? new FileInfo(path).Length : 0;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (start > 0)
                request.AddRange(start);
            long total;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // Any answer but 206 means the whole body is coming, so the offset drops to 0 and
                // the file below is opened with Create, truncating it.
                if (response.StatusCode != HttpStatusCode.PartialContent)
                    start = 0;
                // With 206, ContentLength counts only the remaining bytes: 1000 on disk plus 4000
                // sent gives a total of 5000.
                total = response.ContentLength < 0 ? -1 : start + response.ContentLength;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(path, start > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[64 * 1024];
                    long current = start;
                    int n;
                    // Cancel is checked before each read; the partial file stays, so a later
                    // resume can continue it.
                    while (!m_cancel && (n = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, n);
                        current += n;
                        if (ProgressChanged != null)
                            ProgressChanged(this, new DownloadEventArgs(total, current));
                    }
                    total = current;
                }
            }
            if (!m_cancel && DownloadComplete != null)
                DownloadComplete(this, new DownloadEventArgs(total, total));
        }
    }
}
