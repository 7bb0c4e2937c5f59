namespace IccSyncCommonModels.Models
{
    /// <summary>
    /// Colour spaces of a profile: the members and order of the service's PublicIccEnum, which converts to and from it by value.
    /// </summary>
    public enum CommonPublicIccEnum
    {
        UNDEFINED,
        INKLIMIT,
        PRINTERCMYK,
        PRINTERRGB,
        PANTONE,
        CMYKPLUS,
        SRGBTOCMYK,
        ADOBERGBTOCMYK,
        DEVICERGBTOCMYK,
        SRGBTODRGB,
        ADOBERGBTODRGB,
        PSEMULATION,
        SEPARATION,
        SEPARATION2,
        SPECIALCOLORS,
        CMYKPROFILINGDATA,
        RGBPROFILINGDATA,
        INKCOVERAGE,
        DEVICECMYKTORGB
    }
}
