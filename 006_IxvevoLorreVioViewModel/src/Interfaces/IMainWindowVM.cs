using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Ixvevo.LorreVio.AppServices.Services;
using Ixvevo.LorreVio.ViewModel.CustomForm;
using Ixvevo.LorreVio.Model.CustomForm;
using Ixvevo.LorreVio.AppServices.Types;
using System.Diagnostics.CodeAnalysis;

namespace Ixvevo.LorreVio.ViewModel.Interfaces
{
   /// <summary>
   /// Contract for the main sign-in window's view model; each property raises PropertyChanged so
   /// the view can bind to it.
   /// </summary>
   public interface IMainWindowVM : INotifyPropertyChanged
   {
      /// <summary>
      /// Occurs when need to close to the galdavel main view (sign in view model).
      /// </summary>
      event EventHandler<EventArgs> CloseGaldavelMainView;

      /// <summary>
      /// Occurs when need to close to progress bar view.
      /// </summary>
      event EventHandler<EventArgs> CloseGaldavelProgressDialogView;

      /// <summary>
      /// Occurs when need to close the error dialog view.
      /// </summary>
      event EventHandler<EventArgs> CloseGaldavelErrorMessageDialogView;

      #region Public Properties

      /// <summary>
      /// Gets or sets the dialog title.
      /// </summary>
      string DialogTitle
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the dialog message.
      /// </summary>
      string DialogMessage
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the custom fields list.
      /// </summary>
      [SuppressMessage(
         "Microsoft.Usage",
         "CA2227:CollectionPropertiesShouldBeReadOnly",
         Justification = "It is neccessary the getter and setter")]
      ObservableCollection<CustomFormFieldVM> CustomFieldsList
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the primary button.
      /// </summary>
      ButtonItem PrimaryButton
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the secondary buttons.
      /// </summary>
      [SuppressMessage(
         "Microsoft.Usage",
         "CA2227:CollectionPropertiesShouldBeReadOnly",
         Justification = "It is neccessary the getter and setter")]
      ObservableCollection<ButtonItem> SecondaryButtons
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Checkbox text.
      /// </summary>
      string CheckBoxText
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the save credential checked state.
      /// </summary>
      bool SaveCredentialsChecked
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the HostName.
      /// </summary>
      string HostName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets a value indicating whether the authentication error is shown.
      /// </summary>
      bool ShowAuthenticationError
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the cost recover grid visibility.
      /// </summary>
      bool IsCostRecoveryGridVisible
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the progress bar dialog visibility.
      /// </summary>
      bool IsProgressBarVisible
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the error dialog visibility.
      /// </summary>
      bool IsErrorDialogVisible
      {
         get;
         set;
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Initializes the galdavel mode.
      /// </summary>
      /// <param name="lorreVioService">The lorrevio service.</param>
      /// <param name="printerAddress">The printer address.</param>
      void InitializeGaldavelMode(ILorreVioService lorreVioService, string printerAddress);

      /// <summary>
      /// Shows the galdavel error dialog.
      /// </summary>
      /// <param name="errorType">Type of the error.</param>
      void ShowGaldavelErrorDialog(GaldavelErrorType errorType);

      /// <summary>
      /// Opens the galdavel progress bar view.
      /// </summary>
      void OpenGaldavelProgressBarView();
      #endregion
   }
}
