/*
 * Parses the cost recovery server's XML responses and builds the requests sent back to it. Loading
 * a response (SetXmlDocument, ParseErrorCode, ParseInteractionForm or
 * ParseAuthenticationCredentials) replaces the shared m_xmlDocument. ParseTitle, ParseMessage,
 * ParseFields, ParseButtons and HasSameVersion then read the Form of whatever was loaded last, so
 * a load must come first. The credential methods parse their own copy of the string they receive:
 * PopulateFormWithCredentials writes entered values and password digests into it, and
 * BuildCustomFormResponse wraps its Form in a new AuthenticationRequest. Missing elements and
 * unparsable numbers fall back to empty strings, 0 or UnknownError.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Ixvevo.LorreVio.AppServices.Helpers;
using Ixvevo.LorreVio.Common.Helpers;
using Ixvevo.LorreVio.Common.Types;
using Ixvevo.LorreVio.Model.CustomForm;

namespace Ixvevo.LorreVio.AppServices.Parser
{
    /// <summary>
    /// Reads and builds the XML exchanged with the cost recovery server:
    /// request:  &lt;AuthenticationRequest ConfigurationSetID="" Language="" ButtonID=""&gt;[Form]&lt;/AuthenticationRequest&gt;
    /// response: &lt;AuthenticationResponse&gt;&lt;ErrorCode&gt;number&lt;/ErrorCode&gt;[Form][Credentials]&lt;/AuthenticationResponse&gt;
    /// form:     &lt;Form Version="" SessionID="" InteractionID=""&gt;&lt;Title/&gt;&lt;Message/&gt;
    ///           &lt;Field Id="" Label="" ControlType="" DataType="" Hash="" Text="" SelectedId=""&gt;&lt;Item Id=""&gt;text&lt;/Item&gt;&lt;/Field&gt;
    ///           &lt;Button Id=""&gt;caption&lt;/Button&gt; (the first button is the primary one)&lt;/Form&gt;
    /// credentials: &lt;Credentials UserName="" ProjectId="" AccountId="" IsBillable="" Comments="" JobToken=""/&gt;
    /// The error code is the number of AuthenticationErrorCode.
    /// </summary>
    public class AuthenticationResponseXmlParser : IAuthenticationResponseXmlParser
    {
        /// <summary>
        /// Written into the ConfigurationSetID attribute of every request; null is written as an
        /// empty string.
        /// </summary>
        private readonly string m_configurationSetId;
        /// <summary>
        /// Optional: when null or empty, requests carry no Language attribute.
        /// </summary>
        private readonly string m_language;
        /// <summary>
        /// The last response loaded, read by the Parse methods and HasSameVersion. Before any load
        /// it is an empty document, so those methods return empty results.
        /// </summary>
        private XmlDocument m_xmlDocument = new XmlDocument();

        /// <summary>
        /// Requests built by this instance have no Language attribute.
        /// </summary>
        public AuthenticationResponseXmlParser(string configurationSetId)
            : this(configurationSetId, null)
        {
        }

        public AuthenticationResponseXmlParser(string configurationSetId, string language)
        {
            m_configurationSetId = configurationSetId;
            m_language = language;
        }

        public string InitialAuthenticationRequest
        {
            // Builds a fresh request on each read, with no ButtonID and no Form child.
            get { return NewRequest().OuterXml; }
        }

        public static string ErrorCodeToString(AuthenticationErrorCode errorCode)
        {
            // Gives the enum name followed by its number in parentheses.
            return errorCode + " (" + (int)errorCode + ")";
        }

        public void SetXmlDocument(string xmlFile)
        {
            // A null or empty string gives an empty document rather than a parse.
            m_xmlDocument = Load(xmlFile);
        }

        public AuthenticationErrorCode ParseErrorCode(string xmlDocument)
        {
            // This load is what the other Parse methods read afterwards.
            SetXmlDocument(xmlDocument);
            XmlNode node = m_xmlDocument.SelectSingleNode("/AuthenticationResponse/ErrorCode");
            // A missing ErrorCode element, or text that is not an invariant-culture integer,
            // becomes -1 before the check below.
            int code = ToInt(node == null ? null : node.InnerText, -1);
            // Any number the enum does not name is reported as UnknownError instead of being cast.
            return Enum.IsDefined(typeof(AuthenticationErrorCode), code) ? (AuthenticationErrorCode)code : AuthenticationErrorCode.UnknownError;
        }

        public InteractionForm ParseInteractionForm(string xmlDocument)
        {
            // Loads the document; the calls below read it.
            AuthenticationErrorCode errorCode = ParseErrorCode(xmlDocument);
            List<ButtonItem> buttons = ParseButtons();
            // The first Button becomes the primary one and the rest go in the second list. For
            // example, three buttons give one primary and two others; with none, the primary is
            // null and the list is empty.
            return new InteractionForm(errorCode, ParseTitle(), ParseMessage(), ParseFields(), buttons.FirstOrDefault(), buttons.Skip(1).ToList());
        }

        public string ParseTitle()
        {
            // Empty when there is no Form or no Title child.
            return FormChildText("Title");
        }

        public string ParseMessage()
        {
            return FormChildText("Message");
        }

        public List<CustomFormField> ParseFields()
        {
            var fields = new List<CustomFormField>();
            // Only direct Field children of Form are read, in document order.
            foreach (XmlElement node in FormChildren(Form(m_xmlDocument), "Field"))
            {
                CustomFormFieldControlType controlType;
                CustomFormFieldDataType dataType;
                // The TryParse results are ignored, so a missing or unknown name leaves the enum
                // at its zero value.
                Enum.TryParse(node.GetAttribute("ControlType"), out controlType);
                Enum.TryParse(node.GetAttribute("DataType"), out dataType);

                CustomFormField field = new CustomFormField();
                // Only combo boxes become list fields with items and a selection; every other
                // control type gets a plain field.
                if (controlType == CustomFormFieldControlType.ComboBox)
                {
                    // Items keep document order. An Id or SelectedId that is not an integer
                    // becomes 0.
                    field = new CustomFormListField
                    {
                        SelectedId = ToInt(node.GetAttribute("SelectedId"), 0),
                        Items = FormChildren(node, "Item").Select(item => new KeyValuePair<int, string>(ToInt(item.GetAttribute("Id"), 0), item.InnerText)).ToList(),
                    };
                }

                // Set after the type is chosen, so both field classes get these values. A missing
                // attribute reads as an empty string.
                field.Id = node.GetAttribute("Id");
                field.Label = node.GetAttribute("Label");
                field.Text = node.GetAttribute("Text");
                field.Hash = node.GetAttribute("Hash");
                field.FieldControlType = controlType;
                field.DataType = dataType;
                fields.Add(field);
            }

            return fields;
        }

        public List<ButtonItem> ParseButtons()
        {
            // The caption is the element's inner text, and a missing Id gives an empty string.
            return FormChildren(Form(m_xmlDocument), "Button").Select(node => new ButtonItem { Id = node.GetAttribute("Id"), Caption = node.InnerText }).ToList();
        }

        /// <summary>
        /// A text or password field must not be empty, a numeric one holds digits only, and a list
        /// field's selection must be one of its items. The first field that fails is named.
        /// </summary>
        public CustomFormValidationData IsFormDataValid(InteractionForm formData)
        {
            // A null field list counts as valid.
            foreach (CustomFormField field in formData.CustomFormFields ?? new List<CustomFormField>())
            {
                bool isValid = true;
                var listField = field as CustomFormListField;
                // Control types not listed below are never rejected.
                switch (field.FieldControlType)
                {
                    case CustomFormFieldControlType.TextBox:
                    case CustomFormFieldControlType.PasswordTextBox:
                        // Text that is empty or only whitespace fails. For numeric fields, "123"
                        // passes while "12a" and "-5" fail.
                        isValid = !string.IsNullOrWhiteSpace(field.Text) && (field.DataType != CustomFormFieldDataType.Numeric || field.Text.All(char.IsDigit));
                        break;
                    case CustomFormFieldControlType.ComboBox:
                        // Fails for a combo box that is not a CustomFormListField, that has no
                        // items, or whose SelectedId matches no item key.
                        isValid = listField != null && listField.Items != null && listField.Items.Any(item => item.Key == listField.SelectedId);
                        break;
                }

                if (!isValid)
                {
                    // Stops at the first failing field in list order and names only that one.
                    return new CustomFormValidationData(false, field.Id);
                }
            }

            // A valid result carries an empty field id.
            return new CustomFormValidationData(true, string.Empty);
        }

        /// <summary>
        /// Compares the form version of the given document with the one of the current document.
        /// </summary>
        public bool HasSameVersion(string inputXml)
        {
            // Reads the shared document. The input is parsed separately and does not replace it.
            XmlElement current = Form(m_xmlDocument);
            XmlElement input = Form(Load(inputXml));
            // An empty or missing Version on the current form counts as a mismatch, even when the
            // input's Version is also empty.
            return current != null && input != null && current.GetAttribute("Version").Length > 0 && current.GetAttribute("Version") == input.GetAttribute("Version");
        }

        public string UpdateSessionId(string savedCredentials, string newFormData)
        {
            // Returns null when either document has no Form or the new form has no SessionID.
            // Otherwise it returns the saved document with only that attribute replaced.
            return CopyFormAttribute(savedCredentials, newFormData, "SessionID");
        }

        public string UpdateInteractionId(string savedCredentials, string newFormData)
        {
            return CopyFormAttribute(savedCredentials, newFormData, "InteractionID");
        }

        /// <summary>
        /// Writes the entered values into the cached form document. PlainCredentials keeps them as
        /// entered; in Credentials each password is replaced by its digest for the form's session.
        /// </summary>
        public AuthenticationRequestData PopulateFormWithCredentials(InteractionForm formData, string credentials)
        {
            // Works on its own parse of the credentials string, not on m_xmlDocument.
            XmlDocument document = Load(credentials);
            XmlElement form = Form(document);
            if (form == null)
            {
                // Without a Form, the input is returned as PlainCredentials and Credentials stays
                // unset.
                return new AuthenticationRequestData { PlainCredentials = credentials };
            }

            List<XmlElement> nodes = FormChildren(form, "Field").ToList();
            foreach (CustomFormField field in formData.CustomFormFields ?? new List<CustomFormField>())
            {
                // Nodes are matched by Id. A field with no matching node is skipped, and when Ids
                // are duplicated only the first node is written.
                XmlElement node = nodes.FirstOrDefault(n => n.GetAttribute("Id") == field.Id);
                if (node != null)
                {
                    // Null text is written as empty.
                    node.SetAttribute("Text", field.Text ?? string.Empty);
                    var listField = field as CustomFormListField;
                    if (listField != null)
                    {
                        node.SetAttribute("SelectedId", listField.SelectedId.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }

            // Serialized before the digest loop, so PlainCredentials keeps passwords as entered.
            var requestData = new AuthenticationRequestData { PlainCredentials = document.OuterXml };
            // Selects nodes whose ControlType attribute spells the enum name exactly, the same
            // text ParseFields reads.
            foreach (XmlElement node in nodes.Where(n => n.GetAttribute("ControlType") == CustomFormFieldControlType.PasswordTextBox.ToString()))
            {
                // The text is replaced by a digest computed from that text and the form's
                // SessionID attribute.
                node.SetAttribute("Text", GaldavelEncryptionHelper.GetDigest(node.GetAttribute("Text"), form.GetAttribute("SessionID")));
            }

            // The same document serialized again, now holding digests.
            requestData.Credentials = document.OuterXml;
            return requestData;
        }

        /// <summary>
        /// Wraps the filled form of the credentials document in a request naming the pressed button
        /// (the form's primary button).
        /// </summary>
        public string BuildCustomFormResponse(InteractionForm formData, string credentials)
        {
            // A new request on each call, so nothing carries over from earlier calls.
            XmlDocument request = NewRequest();
            if (formData != null && formData.PrimaryButton != null)
            {
                // With no form data or no primary button, ButtonID is left off.
                request.DocumentElement.SetAttribute("ButtonID", formData.PrimaryButton.Id);
            }

            XmlElement form = Form(Load(credentials));
            if (form != null)
            {
                // The Form belongs to another XmlDocument, so it must be deep-imported first;
                // appending it directly would throw.
                request.DocumentElement.AppendChild(request.ImportNode(form, true));
            }

            // When the credentials hold no Form, the request carries only its attributes.
            return request.OuterXml;
        }

        public AuthenticationCredentialsData ParseAuthenticationCredentials(string xmlDocument)
        {
            AuthenticationErrorCode errorCode = ParseErrorCode(xmlDocument);
            // Without a Credentials element, an empty unattached element is used, so every string
            // property reads empty.
            XmlElement node = m_xmlDocument.SelectSingleNode("/AuthenticationResponse/Credentials") as XmlElement ?? m_xmlDocument.CreateElement("Credentials");
            bool isBillable;
            // Any text other than true or false (case-insensitive) leaves IsBillable false.
            bool.TryParse(node.GetAttribute("IsBillable"), out isBillable);
            return new AuthenticationCredentialsData
            {
                ErrorCode = errorCode,
                UserName = node.GetAttribute("UserName"),
                ProjectId = node.GetAttribute("ProjectId"),
                AccountId = node.GetAttribute("AccountId"),
                IsBillable = isBillable,
                Comments = node.GetAttribute("Comments"),
                JobToken = node.GetAttribute("JobToken"),
            };
        }

        private XmlDocument NewRequest()
        {
            var request = new XmlDocument();
            XmlElement root = request.CreateElement("AuthenticationRequest");
            root.SetAttribute("ConfigurationSetID", m_configurationSetId ?? string.Empty);
            if (!string.IsNullOrEmpty(m_language))
            {
                root.SetAttribute("Language", m_language);
            }

            request.AppendChild(root);
            return request;
        }

        private string FormChildText(string name)
        {
            XmlElement form = Form(m_xmlDocument);
            // The indexer returns the first child element with that name, or null.
            XmlElement node = form == null ? null : form[name];
            return node == null ? string.Empty : node.InnerText;
        }

        private static string CopyFormAttribute(string savedCredentials, string newFormData, string name)
        {
            XmlDocument saved = Load(savedCredentials);
            XmlElement savedForm = Form(saved);
            XmlElement newForm = Form(Load(newFormData));
            // Null tells the caller that nothing could be copied.
            if (savedForm == null || newForm == null || !newForm.HasAttribute(name))
            {
                return null;
            }

            savedForm.SetAttribute(name, newForm.GetAttribute(name));
            return saved.OuterXml;
        }

        private static XmlDocument Load(string xml)
        {
            // An empty document has no Form, so callers take their no-form branch.
            return string.IsNullOrEmpty(xml) ? new XmlDocument() : (XmlDocument)XmlHelper.LoadXmlDocument(xml);
        }

        private static XmlElement Form(XmlDocument document)
        {
            // Looks only directly under the root, whatever its name, so both requests and
            // responses match.
            return document.SelectSingleNode("/*/Form") as XmlElement;
        }

        private static IEnumerable<XmlElement> FormChildren(XmlElement parent, string name)
        {
            // Only direct child elements whose name matches exactly (case-sensitive); text and
            // comment nodes are skipped.
            return parent == null ? Enumerable.Empty<XmlElement>() : parent.ChildNodes.OfType<XmlElement>().Where(n => n.Name == name);
        }

        private static int ToInt(string text, int fallback)
        {
            int value;
            // Accepts surrounding whitespace and a sign: " 12 " gives 12, while "1,000" gives the
            // fallback.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }
    }
}
