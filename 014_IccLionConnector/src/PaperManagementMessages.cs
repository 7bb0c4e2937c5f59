/*
 * Maps the paper-management SOAP bodies onto .NET types for WCF and XmlSerializer. Each unwrapped
 * message class puts its single body member straight into the SOAP body, and the XmlType classes
 * serialize as elements in the service namespace. A profile list request goes out as
 * getProfileListRequest1 and returns a ProfilingList of Profile entries. A single profile is asked
 * for by medium id and ProfilingKey, and its bytes return in getProfileResponse. Element names
 * match field names exactly and are case sensitive, so mediumId in Profile and MediumId in
 * getProfileRequest are different names on the wire.
 */
using System.ServiceModel;
using System.Xml.Serialization;

// The message contracts and data types that ILionPaperManagement names (svcutil style, document/literal). Only
// getProfileList and getProfile carry their members; every element is in the namespace of the service's actions.

[MessageContract(IsWrapped = false)]
public partial class getServiceVersionRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getServiceVersionResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getSupportedPrintmodesRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getSupportedPrintmodesResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class newCustomMediumRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class newCustomMediumResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class deleteCustomMediumRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class deleteCustomMediumResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class setMediumPropertiesRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class setMediumPropertiesResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getMediumListRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getMediumListResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getMediumCategoryListRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getMediumCategoryListResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getMediumListVersionRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getMediumListVersionResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class setProfileRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class setProfileResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class deleteProfileRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class deleteProfileResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getCurrentLoadedMediaRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getCurrentLoadedMediaResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class restoreICCProfileRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class restoreICCProfileResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class setDefaultPaperPresetRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class setDefaultPaperPresetResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class setIdentificationPropertiesRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class setIdentificationPropertiesResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getIdentificationPropertiesRequest1 { }

[MessageContract(IsWrapped = false)]
public partial class getIdentificationPropertiesResponse1 { }

[MessageContract(IsWrapped = false)]
public partial class getCurrentICCProfilerStatusRequest { }

[MessageContract(IsWrapped = false)]
public partial class getCurrentICCProfilerStatusResponse { }

[MessageContract(IsWrapped = false)]
public partial class getProfileListRequest1
{
    /// <summary>
    /// With no Name given, the body element takes the field's own name, GETPROFILELISTREQUEST, so
    /// renaming the field changes the element the service receives.
    /// </summary>
    [MessageBodyMember(Namespace = "http://www.bpo.hp.com/PaperManagement", Order = 0)]
    public getProfileListRequest GETPROFILELISTREQUEST;

    public getProfileListRequest1() { }

    public getProfileListRequest1(getProfileListRequest GETPROFILELISTREQUEST)
    {
        this.GETPROFILELISTREQUEST = GETPROFILELISTREQUEST;
    }
}

[MessageContract(IsWrapped = false)]
public partial class getProfileListResponse1
{
    /// <summary>
    /// The reply body must be an element named GETPROFILELISTRESPONSE in this namespace; the
    /// PaperManagement stub builds that name by upper-casing the operation and appending RESPONSE.
    /// </summary>
    [MessageBodyMember(Namespace = "http://www.bpo.hp.com/PaperManagement", Order = 0)]
    public getProfileListResponse GETPROFILELISTRESPONSE;

    public getProfileListResponse1() { }

    public getProfileListResponse1(getProfileListResponse GETPROFILELISTRESPONSE)
    {
        this.GETPROFILELISTRESPONSE = GETPROFILELISTRESPONSE;
    }
}

[MessageContract(IsWrapped = false)]
public partial class getProfileRequest1
{
    /// <summary>
    /// As with the list request, the field name GETPROFILEREQUEST is the element name in the SOAP
    /// body.
    /// </summary>
    [MessageBodyMember(Namespace = "http://www.bpo.hp.com/PaperManagement", Order = 0)]
    public getProfileRequest GETPROFILEREQUEST;

    public getProfileRequest1() { }

    public getProfileRequest1(getProfileRequest GETPROFILEREQUEST)
    {
        this.GETPROFILEREQUEST = GETPROFILEREQUEST;
    }
}

[MessageContract(IsWrapped = false)]
public partial class getProfileResponse1
{
    /// <summary>
    /// The field name GETPROFILERESPONSE is the element name expected in the reply body.
    /// </summary>
    [MessageBodyMember(Namespace = "http://www.bpo.hp.com/PaperManagement", Order = 0)]
    public getProfileResponse GETPROFILERESPONSE;

    public getProfileResponse1() { }

    public getProfileResponse1(getProfileResponse GETPROFILERESPONSE)
    {
        this.GETPROFILERESPONSE = GETPROFILERESPONSE;
    }
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class getProfileListRequest
{
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class getProfileListResponse
{
    /// <summary>
    /// XmlSerializer reads and writes these fields as child elements in declaration order: outcome,
    /// then ProfilingList.
    /// </summary>
    public Outcome outcome;
    public ProfilingList ProfilingList;
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class ProfilingList
{
    /// <summary>
    /// Each array item is a separate Profile element directly under ProfilingList, with no wrapping
    /// array element between them.
    /// </summary>
    [XmlElement("Profile")]
    public Profile[] Profile;
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class Profile
{
    public string iccName;
    public string iccId;
    public string mediumId;
    /// <summary>
    /// A Revision element that is missing from the reply leaves the field at 0.
    /// </summary>
    public int Revision;
    public ProfilingKey Selectors;
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class ProfilingKey
{
    public PublicIccEnum ColorSpace;
    /// <summary>
    /// Following the XmlSerializer Specified pattern, ColorSpace is written only when this flag is
    /// true, and the flag is set to true when a ColorSpace element is read. CommonProfilingKey
    /// mirrors it as IsColorSpaceSpecified.
    /// </summary>
    [XmlIgnore]
    public bool ColorSpaceSpecified;
    /// <summary>
    /// These four fields have no Specified partner, so they are always written, including when they
    /// are 0 or false.
    /// </summary>
    public int Quality;
    public int ExtraPasses;
    public bool MaximumDetail;
    public bool GlossEnhancer;
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class getProfileRequest
{
    public string MediumId;
    public ProfilingKey Key;
    public PublicIccEnum profileId;
    /// <summary>
    /// This flag stays false by default, so profileId is left out of the request unless a caller
    /// sets it.
    /// </summary>
    [XmlIgnore]
    public bool profileIdSpecified;
}

[XmlType(Namespace = "http://www.bpo.hp.com/PaperManagement")]
public partial class getProfileResponse
{
    public Outcome outcome;
    /// <summary>
    /// The profile bytes travel as base64 text inside the element and are decoded into the array
    /// when read.
    /// </summary>
    [XmlElement(DataType = "base64Binary")]
    public byte[] ProfileContents;
}
