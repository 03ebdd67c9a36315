namespace Solridex.InScribe;
/// <summary>
/// The overall status of uploading the finished jobs.
/// </summary>
public class UploadResult
{
    public UploadResultStatus Status { get; set; }
}
