/*
 * Enum naming two modes, Streaming and Download.
 */
using Windows.Storage;
namespace JalleVik.Api.MethodClass
{
    public enum DownloadType
    {
        /// <summary>
        /// Zero value, so an unset DownloadType reads as Streaming.
        /// </summary>
        Streaming,
        Download,
    }
}
