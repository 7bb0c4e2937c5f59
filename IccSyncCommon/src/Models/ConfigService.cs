namespace IccSyncCommon.Models
{
    /// <summary>
    /// The sync service's saved configuration.
    /// </summary>
    public class ConfigService
    {
    }
}
