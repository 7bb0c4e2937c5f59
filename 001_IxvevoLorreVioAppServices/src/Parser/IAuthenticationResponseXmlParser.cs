using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixvevo.LorreVio.Model.CustomForm;

namespace Ixvevo.LorreVio.AppServices.Parser
{
    /// <summary>
    /// Parses and builds the XML exchanged with the cost recovery server during authentication.
    /// </summary>
    public interface IAuthenticationResponseXmlParser
    {
        #region Attributes

        /// <summary>
        /// Holds the first request sent, so later rounds can be compared to it or rebuilt from it.
        /// </summary>
        string InitialAuthenticationRequest { get; }

        /// <summary>
        /// Loads the document that the parameterless Parse methods below read from.
        /// </summary>
        void SetXmlDocument(string xmlFile);

        #endregion

        #region Public_methods

        /// <summary>
        /// Parses the authentication response.
        /// </summary>
        /// <param name="xmlDocument">The XML response.</param>
        /// <returns>
        /// The CustomForm object type ofAuthenticationResponse
        /// </returns>
        InteractionForm ParseInteractionForm(string xmlDocument);

        /// <summary>
        /// Reads the error code from a response passed in as text.
        /// </summary>
        AuthenticationErrorCode ParseErrorCode(string xmlDocument);

        /// <summary>
        /// Parses the title.
        /// </summary>
        /// <returns>The title</returns>
        string ParseTitle();

        /// <summary>
        /// Parses the message.
        /// </summary>
        /// <returns>The message</returns>
        string ParseMessage();

        /// <summary>
        /// Parses the fields.
        /// </summary>
        /// <returns>List of all fields</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        List<CustomFormField> ParseFields();

        /// <summary>
        /// Parses the buttons.
        /// </summary>
        /// <returns>List of all buttons</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        List<ButtonItem> ParseButtons();

        /// <summary>
        /// Determines whether [is form data valid] [the specified form data].
        /// </summary>
        /// <param name="formData">The form data.</param>
        /// <returns>
        /// CustomFormValidationData object type of CustomFormValidationData
        /// </returns>
        CustomFormValidationData IsFormDataValid(InteractionForm formData);

        /// <summary>
        /// Determines whether [has same version] [the specified input XML].
        /// </summary>
        /// <param name="inputXml">The input XML.</param>
        /// <returns>
        /// True, if has same version. False otherwise
        /// </returns>
        bool HasSameVersion(string inputXml);

        /// <summary>
        /// Updates the session identifier.
        /// </summary>
        /// <param name="savedCredentials">The saved credentials.</param>
        /// <param name="newFormData">The new form data.</param>
        /// <returns>
        /// The value of Session Id in a string format.
        /// </returns>
        string UpdateSessionId(string savedCredentials, string newFormData);

        /// <summary>
        /// Updates the interaction identifier.
        /// </summary>
        /// <param name="savedCredentials">The saved credentials.</param>
        /// <param name="newFormData">The new form data.</param>
        /// <returns>
        /// The value of Interaction Id in a string format.
        /// </returns>
        string UpdateInteractionId(string savedCredentials, string newFormData);

        /// <summary>
        /// Populates the form with credentials.
        /// </summary>
        /// <param name="formData">The form data.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns>
        /// AuthenticationRequestData object type of AuthenticationRequestData
        /// </returns>
        AuthenticationRequestData PopulateFormWithCredentials(InteractionForm formData, string credentials);

        /// <summary>
        /// Builds the custom form response.
        /// </summary>
        /// <param name="formData">The form data.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns>Xml document string</returns>
        string BuildCustomFormResponse(InteractionForm formData, string credentials);

        /// <summary>
        /// Reads stored credentials from their XML form.
        /// </summary>
        AuthenticationCredentialsData ParseAuthenticationCredentials(string xmlDocument);
        #endregion
    }
}
