using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixvevo.LorreVio.Common.Services;

namespace Ixvevo.LorreVio.ViewModel.CustomForm
{
   /// <summary>
   /// View model for list type of custom form field.
   /// </summary>
   public class CustomFormListFieldVM : CustomFormFieldVM
   {
      #region Private Fields

      /// <summary>
      /// Stores the property value for Items.
      /// </summary>
      private IList<IntegerKeyValueNumericLevel> m_items;

      /// <summary>
      /// Stores the property value for SelectedId.
      /// </summary>
      private int m_selectedId;
 
      #endregion      

      #region Public Properties

      /// <summary>
      /// Gets or sets the items.
      /// </summary>
      /// <value>
      /// The items.
      /// </value>
      [SuppressMessage(
         "Microsoft.Usage",
         "CA2227:CollectionPropertiesShouldBeReadOnly",
         Justification = "Reviewed")]
      public IList<IntegerKeyValueNumericLevel> Items
      {
         get
         {
            return this.m_items;
         }
         set
         {
            this.m_items = value;

            // Replacing the list raises a change notification; adding to or removing from the
            // current list does not.
            this.OnPropertyChanged(() => Items);
         }
      }

      /// <summary>
      /// Gets or sets the selected identifier.
      /// </summary>
      /// <value>
      /// The selected identifier.
      /// </value>
      public int SelectedId
      {
         get
         {
            return this.m_selectedId;
         }
         set
         {
            this.m_selectedId = value;

            this.OnPropertyChanged(() => SelectedId);
         }
      }

      public static string NoResultsLiteral
      {
          // This is looked up through the service locator on every read, so the text follows the
          // current localization.
          get { return ServiceLocator.Get<ILocalizationService>().GetLocalization("NoResultsLiteral"); }
      }

      public static string WatermarkLiteral
      {
          get { return ServiceLocator.Get<ILocalizationService>().GetLocalization("WatermarkLiteral"); }
      }
      #endregion
   }
}
