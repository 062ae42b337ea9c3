namespace Downloader
{
    /// <summary>
    /// Paused is 0, so a default-initialized status reads as paused, not waiting.
    /// </summary>
    public enum DownloadTaskStatus
    {
        /// <summary>
        /// 暂停
        /// </summary>
        Paused = 0,
        /// <summary>
        /// 等待下载
        /// </summary>
        Waiting = 1,
        /// <summary>
        /// 正在下载
        /// </summary>
        Downloading = 2,
        /// <summary>
        /// 检查MD5
        /// </summary>
        Checking = 3,
        /// <summary>
        /// 下载完成
        /// </summary>
        Finished = 4,
        /// <summary>
        /// 下载出错
        /// </summary>
        Failed = 5
    }
   /// <summary>
   /// Success is 0, so an unset error code reads as success.
   /// </summary>
   public enum DownloadTaskErrorCode
    {
        Success = 0,
        NetworkError = 1,
        IOError = 2,
        Md5Dismatch = 3
    }
    /// <summary>
    /// 下载文件的重试次数
    /// </summary>
    public enum RetryTimes
    {
        /// <summary>
        /// The numeric values are the retry counts themselves.
        /// </summary>
        Normal_Retry= 3,
        Quiet_Retry=5
    }

}
