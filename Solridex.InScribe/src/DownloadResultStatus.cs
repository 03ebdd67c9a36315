/*
 * Two outcome enums: four states for a download and two for an upload.
 */
namespace Solridex.InScribe
{
    public enum DownloadResultStatus
    {
        Completed,
        Stopped,
        MaxReached,
        Failed
    }

    public enum UploadResultStatus
    {
        Completed,
        Failed
    }
}
