// Stand-in for Prism's Prism.Commands.DelegateCommand and DelegateCommand<T> (the Prism library is
// not served by the package registry): the members that the client's model and view models call.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> m_executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            m_executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        /// <summary>
        /// No caller sets a can-execute condition, so nothing raises this.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// Wraps an asynchronous handler; Execute starts it and does not wait for it.
        /// </summary>
        public static DelegateCommand<T> FromAsyncHandler(Func<T, Task> executeMethod)
        {
            return new DelegateCommand<T>(o => executeMethod(o));
        }

        public bool CanExecute(T parameter) => true;

        public void Execute(T parameter) => m_executeMethod(parameter);

        bool ICommand.CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => Execute((T)parameter);
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod) : base(o => executeMethod())
        {
        }
    }
}
