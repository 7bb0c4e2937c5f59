/*
 * Every operation goes through SoapHttpClientProtocol.Invoke, which serializes the argument array
 * into the wrapped request element named in the method's attribute and returns the response parts
 * as an object array. Each method then unpacks that array in a fixed order: the return value
 * first, then the ref and out parameters in declaration order. The data classes below map the
 * response XML by field name in the service namespace.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

// Web-reference proxy of the printer's PaperManagement SOAP service (document/literal, wrapped), with the three
// operations IccExtractor calls, on the same actions and element names as 014's ILionPaperManagement.
namespace IccExtractorLibrary.WebReference
{
    [WebServiceBinding(Name = "PaperManagementBinding", Namespace = NS)]
    public class PaperManagementService : SoapHttpClientProtocol
    {
        /// <summary>
        /// This is both the SOAPAction prefix and the XML namespace of every request, response and
        /// data type, so changing it changes all of them at once.
        /// </summary>
        public const string NS = "http://www.bpo.hp.com/PaperManagement";

        [SoapDocumentMethod(NS + "/getMediumCategoryList", RequestElementName = "GETMEDIUMCATEGORYLISTREQUEST", RequestNamespace = NS,
            ResponseElementName = "GETMEDIUMCATEGORYLISTRESPONSE", ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlArray("CategoryList"), XmlArrayItem("Category", IsNullable = false)]
        public CategoryLocalization[] getMediumCategoryList([XmlAnyElement] ref XmlElement Any, Language language, [XmlIgnore] bool languageSpecified,
            [XmlAnyAttribute] ref XmlAttribute[] AnyAttr, out Outcome outcome)
        {
            // The array must follow the method's parameter order. The XmlIgnore'd
            // languageSpecified flag is not sent as an element; it decides whether language is
            // sent at all.
            object[] results = Invoke("getMediumCategoryList", new object[] { Any, language, languageSpecified, AnyAttr });
            // Index 0 holds the return value, and the ref and out values follow in parameter
            // order, so Any, AnyAttr and outcome are at 1, 2 and 3.
            Any = (XmlElement)results[1];
            AnyAttr = (XmlAttribute[])results[2];
            outcome = (Outcome)results[3];
            return (CategoryLocalization[])results[0];
        }

        [SoapDocumentMethod(NS + "/getMediumList", RequestElementName = "GETMEDIUMLISTREQUEST", RequestNamespace = NS,
            ResponseElementName = "GETMEDIUMLISTRESPONSE", ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("MediumList")]
        public MediumList getMediumList([XmlAnyElement] ref XmlElement Any, string CategoryId, Language language, [XmlIgnore] bool languageSpecified,
            [XmlAnyAttribute] ref XmlAttribute[] AnyAttr, out Outcome outcome)
        {
            object[] results = Invoke("getMediumList", new object[] { Any, CategoryId, language, languageSpecified, AnyAttr });
            Any = (XmlElement)results[1];
            AnyAttr = (XmlAttribute[])results[2];
            outcome = (Outcome)results[3];
            return (MediumList)results[0];
        }

        [SoapDocumentMethod(NS + "/getProfile", RequestElementName = "GETPROFILEREQUEST", RequestNamespace = NS,
            ResponseElementName = "GETPROFILERESPONSE", ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("ProfileContents", DataType = "base64Binary")]
        public byte[] getProfile(string MediumId, ProfilingKey Key, [XmlAnyElement] ref XmlElement Any, PublicIccEnum profileId, [XmlIgnore] bool profileIdSpecified,
            [XmlAnyAttribute] ref XmlAttribute[] AnyAttr, out Outcome outcome)
        {
            // Here MediumId and Key come first because they lead the parameter list.
            // profileIdSpecified decides whether profileId is written.
            object[] results = Invoke("getProfile", new object[] { MediumId, Key, Any, profileId, profileIdSpecified, AnyAttr });
            Any = (XmlElement)results[1];
            AnyAttr = (XmlAttribute[])results[2];
            outcome = (Outcome)results[3];
            // The base64Binary return mapping means the ProfileContents text arrives already
            // decoded into bytes.
            return (byte[])results[0];
        }
    }

    [XmlType(Namespace = PaperManagementService.NS)]
    public class CategoryLocalization
    {
        public string Id;
        public string Value;
    }

    [XmlType(Namespace = PaperManagementService.NS)]
    public class MediumList
    {
        /// <summary>
        /// There is no array wrapper here: each Medium element repeats directly inside MediumList.
        /// </summary>
        [XmlElement("Medium")]
        public Medium[] Medium;
    }

    [XmlType(Namespace = PaperManagementService.NS)]
    public class Medium
    {
        public string MediumId;
        public string CategoryId;
        public string DonorId;
        /// <summary>
        /// Version is a non-nullable int, so a missing element leaves it at 0.
        /// </summary>
        public int Version;
        public MediumLocalization Localization;
        [XmlElement("ProfilingTicket")]
        public ProfilingTicket[] ProfilingTicket;
    }

    [XmlType(Namespace = PaperManagementService.NS)]
    public class MediumLocalization
    {
        public string Name;
    }

    [XmlType(Namespace = PaperManagementService.NS)]
    public class ProfilingTicket
    {
        public string iccName;
        public ProfilingKey Key;
    }

    [XmlType(Namespace = PaperManagementService.NS)]
    public class ProfilingKey
    {
        public PublicIccEnum ColorSpace;
        /// <summary>
        /// ColorSpaceSpecified is not serialized itself. It controls whether ColorSpace is written,
        /// and it records whether ColorSpace was present when read.
        /// </summary>
        [XmlIgnore]
        public bool ColorSpaceSpecified;
        public int Quality;
        public int ExtraPasses;
        public bool MaximumDetail;
        public bool GlossEnhancer;
    }
}
