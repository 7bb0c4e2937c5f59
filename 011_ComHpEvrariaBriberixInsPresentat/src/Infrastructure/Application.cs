/*
 * Provides view-model plumbing: a base class that raises PropertyChanged by property name, a
 * command that may always run and forwards to its delegate, and a helper that opens an address
 * through the shell.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Input;

    /// <summary>
    /// Base of the view models: change notification. Dispose has nothing to release.
    /// </summary>
    [Serializable]
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// NonSerialized on the event's backing field keeps the subscriber list out of the binary
        /// serialization that [Serializable] would otherwise include.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [System.Xml.Serialization.XmlIgnore]
        public virtual string DisplayName
        {
            // Returns the runtime type name, so a subclass named X reports "X" unless it overrides
            // this property.
            get { return this.GetType().Name; }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Derived classes release their resources in Dispose(bool). SuppressFinalize is called
            // even though no finalizer is declared here.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A command that runs the action it is given.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are discarded, so CanExecuteChanged never fires. Together with CanExecute
            // always returning true, any control bound to this command stays enabled.
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }

    /// <summary>
    /// Opens an address in the user's browser.
    /// </summary>
    public class OpenNavigationCommand
    {
        public void DoDisplayUrl(object url)
        {
            // An argument that is not a string, or is empty, does nothing. UseShellExecute lets
            // the shell open the address with its default handler.
            string address = url as string;
            if (!string.IsNullOrEmpty(address))
            {
                Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
            }
        }
    }
}
