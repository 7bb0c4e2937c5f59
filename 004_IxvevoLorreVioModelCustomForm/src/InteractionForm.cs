/*
 * Describes an interaction dialog made of an error code, a title, a message, the fields to fill
 * in, one primary button and further secondary buttons. Each of the three constructors fills a
 * different subset, and every property stays settable, so later code can complete or change a
 * form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixvevo.LorreVio.Model.CustomForm
{
    public class InteractionForm
    {
        /// <summary>
        /// Fills every property; the lists are stored as references, so later changes the caller
        /// makes to them show up in the form.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public InteractionForm(AuthenticationErrorCode errorCode, string title, string message,
            List<CustomFormField> fields, ButtonItem primaryButton, List<ButtonItem> secondaryButtons)
        {
            ErrorCode = errorCode;
            DialogTitle = title;
            DialogMessage = message; 
            CustomFormFields = fields;
            PrimaryButton = primaryButton;
            SecondaryButtons = secondaryButtons;
        }
        
        /// <summary>
        /// Leaves ErrorCode at its default of 0, which is Success, and sets the title and message
        /// to empty strings rather than null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public InteractionForm(List<CustomFormField> fields, ButtonItem primaryButton, List<ButtonItem> secondaryButtons)
        {
            DialogTitle = String.Empty;
            DialogMessage = String.Empty;
            CustomFormFields = fields;
            PrimaryButton = primaryButton;
            SecondaryButtons = secondaryButtons;
        }

        /// <summary>
        /// Sets only the code, so code that reads the title, message, field list or either button
        /// property sees null.
        /// </summary>
        public InteractionForm(AuthenticationErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public AuthenticationErrorCode ErrorCode { get; set; }

        public string DialogTitle { get; set; }

        public string DialogMessage { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public List<CustomFormField> CustomFormFields { get; set; }

        public ButtonItem PrimaryButton { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public List<ButtonItem> SecondaryButtons { get; set; }
    }
}
