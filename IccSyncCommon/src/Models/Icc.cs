namespace IccSyncCommon.Models
{
    /// <summary>
    /// An ICC profile handled by the file service.
    /// </summary>
    public class Icc
    {
    }
}
