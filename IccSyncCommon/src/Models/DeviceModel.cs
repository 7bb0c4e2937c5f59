namespace IccSyncCommon.Models
{
    /// <summary>
    /// The paper-management service generation of a printer model.
    /// </summary>
    public enum DeviceModel
    {
        DCPModelUnknown,
        DCPModelLion
    }
}
