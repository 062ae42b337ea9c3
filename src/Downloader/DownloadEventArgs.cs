/*
 * Declares the delegate for download progress callbacks, which receive a DownloadEventArgs.
 */
namespace Downloader
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
}
