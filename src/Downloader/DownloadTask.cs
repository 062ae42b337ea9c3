/*
 * Classifies download task states for callers and carries read-only snapshots of a task and of an
 * error. Each extension method tests one DownloadTaskStatus against fixed values, so adding a
 * status means deciding here whether it can start, can pause or counts as an error.
 * DownloadTaskInfo and DownloadTaskErrorInfo are plain structs filled once through their
 * constructors.
 */
namespace Downloader
{
    public static class DownloadTaskStatusExtension
    {
        /// <summary>
        /// Only Paused and Failed tasks can be started again; Waiting, Downloading and Checking all
        /// return false.
        /// </summary>
        public static bool CanStart(this DownloadTaskStatus status)
        {
            return status == DownloadTaskStatus.Paused || status == DownloadTaskStatus.Failed;
        }
        /// <summary>
        /// A task can be paused only while it is queued or transferring; a task in Checking cannot
        /// be paused.
        /// </summary>
        public static bool CanPause(this DownloadTaskStatus status)
        {
            return status == DownloadTaskStatus.Waiting || status == DownloadTaskStatus.Downloading;
        }
        public static bool HasError(this DownloadTaskStatus status)
        {
            return status == DownloadTaskStatus.Failed;
        }
        public static bool IsPaused(this DownloadTaskStatus status)
        {
            return status == DownloadTaskStatus.Paused;
        }
        public static bool IsWaiting(this DownloadTaskStatus status)
        {
            return status == DownloadTaskStatus.Waiting;
        }
        public static bool IsChecking(this DownloadTaskStatus status)
        {
            return status == DownloadTaskStatus.Checking;
        }
    }

    public struct DownloadTaskInfo
    {
        public readonly string md5;
        public readonly string url;
        public readonly string localPath;
        public readonly DownloadTaskStatus status;
        public readonly long totalSize;
        public readonly long finishedSize;
        public readonly bool quiet_mode;
        public readonly DownloadTaskErrorCode errorCode;
        public DownloadTaskInfo(string md5, string url, string localPath, DownloadTaskStatus status,
            long totalSize, long finishedSize, bool quiet_mode, DownloadTaskErrorCode errorCode)
        {
            this.md5 = md5;
            this.url = url;
            this.localPath = localPath;
            this.status = status;
            this.totalSize = totalSize;
            this.finishedSize = finishedSize;
            this.quiet_mode = quiet_mode;
            this.errorCode = errorCode;
        }
    }

    /// <summary>
    /// innerErrorCode is the one field that is not readonly, so it can be changed after
    /// construction while the code and message cannot.
    /// </summary>
    public struct DownloadTaskErrorInfo
    {
        public readonly DownloadTaskErrorCode errorCode;
        public int innerErrorCode;
        public readonly string errorMessage;
        public DownloadTaskErrorInfo(DownloadTaskErrorCode errorCode, int innerErrorCode, string errorMessage)
        {
            this.errorCode = errorCode;
            this.innerErrorCode = innerErrorCode;
            this.errorMessage = errorMessage;
        }
    }

}
