using System.Windows.Input;
using Ixvevo.LorreVio.Common.Services;
using Ixvevo.LorreVio.Common.Types;
using Ixvevo.LorreVio.Model.CustomForm;
using Prism.Commands;
using Prism.Mvvm;

namespace Ixvevo.LorreVio.ViewModel.CustomForm
{
   /// <summary>
   /// View model for custom form field.
   /// </summary>
   public class CustomFormFieldVM : BindableBase
   {
      #region Private Fields

      /// <summary>
      /// Stores the property value for Id.
      /// </summary>
      private string m_id;

      /// <summary>
      /// Stores the property value for Label.
      /// </summary>
      private string m_label;

      /// <summary>
      /// Stores the property value for Text.
      /// </summary>
      private string m_text;

      /// <summary>
      /// Stores the property value for Hash.
      /// </summary>
      private string m_hash;

      /// <summary>
      /// Stores the property value for FieldControlType.
      /// </summary>
      private CustomFormFieldControlType m_fieldControlType;

      /// <summary>
      /// Stores the property value for DataType.
      /// </summary>
      private CustomFormFieldDataType m_dataType;

      /// <summary>
      /// Validation status of the field. It is necessary for the custom forms.
      /// </summary>
      private ValidationStatus m_validationStatus;

      #endregion

      #region Public Fields

      /// <summary>
      /// Command used to validate if input string are allowed caracter for the text fields.
      /// </summary>
      public ICommand CommandValidateLimitChar { get; set; }

      #endregion

      #region Public Properties      

      /// <summary>
      /// Gets or sets the identifier.
      /// </summary>
      public string Id
      {
         get
         {
            return this.m_id;
         }

         set
         {
            this.m_id = value;
            // Every setter raises PropertyChanged, even when the value is unchanged.
            this.OnPropertyChanged(() => this.Id);
         }
      }

      /// <summary>
      /// Gets or sets the label.
      /// </summary>
      public string Label
      {
         get
         {
            return this.m_label;
         }

         set
         {
            this.m_label = value;
            this.OnPropertyChanged(() => this.Label);
         }
      }

      /// <summary>
      /// Gets the display label.
      /// </summary>
      public string DisplayLabel
      {
         get
         {
            // Appends a colon only when the label lacks one, so "Account" becomes "Account:" and
            // "Account:" stays as it is. A null Label throws here.
            return this.Label.EndsWith(":", System.StringComparison.CurrentCulture) ?
                                          this.m_label : this.m_label + ":";
         }
      }

      /// <summary>
      /// Gets or sets the text.
      /// </summary>
      public string Text
      {
         get
         {
            return this.m_text;
         }

         set
         {
            this.m_text = value;
            this.OnPropertyChanged(() => this.Text);
         }
      }

      /// <summary>
      /// Gets or sets the hash.
      /// </summary>
      public string Hash
      {
         get
         {
            return this.m_hash;
         }

         set
         {
            this.m_hash = value;
            this.OnPropertyChanged(() => this.Hash);
         }
      }

      /// <summary>
      /// Gets or sets the type of the field control.
      /// </summary>
      public CustomFormFieldControlType FieldControlType
      {
         get
         {
            return this.m_fieldControlType;
         }

         set
         {
            this.m_fieldControlType = value;
            this.OnPropertyChanged(() => this.FieldControlType);
         }
      }

      /// <summary>
      /// Gets or sets the type of the data.
      /// </summary>
      public CustomFormFieldDataType DataType
      {
         get
         {
            return this.m_dataType;
         }

         set
         {
            this.m_dataType = value;
            this.OnPropertyChanged(() => this.DataType);
         }
      }

      /// <summary>
      /// Gets or sets the validation status.
      /// </summary>
      public ValidationStatus ValidationStatus
      {
         get
         {
            return this.m_validationStatus;
         }

         set
         {
            this.m_validationStatus = value;
            this.OnPropertyChanged(() => this.ValidationStatus);
         }
      }
      #endregion
   }
}
