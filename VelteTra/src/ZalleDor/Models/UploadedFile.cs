namespace ZalleDor.Models
{
    /// <summary>
    /// A file uploaded for a job; MyJob keeps them out of its table.
    /// </summary>
    public class UploadedFile
    {
    }

    public enum JobReference : short
    {
        None = 0
    }
}
