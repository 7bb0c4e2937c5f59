/*
 * Wraps a WPF Dispatcher set up through Initialize and released by FinalizeComponent. Actions run
 * on the UI thread asynchronously or synchronously, at Background priority unless stated.
 * DispatchActions drains a queue in batches capped by maxActionsPerInvoke.
 */
using System.Collections.Generic;
using System.Windows.Threading;

namespace Ixvevo.LorreVio.Common.Managers
{
    public interface IUIDispatcherManager
    {
        void Initialize(object value);

        void FinalizeComponent();

        DispatcherOperation BeginInvoke(System.Action action, DispatcherPriority priority = DispatcherPriority.Background);

        void Invoke(System.Action action, DispatcherPriority priority = DispatcherPriority.Background);

        bool IsInitialized();

        void WaitForUiAction(System.Action action, DispatcherPriority priority = DispatcherPriority.Background);

        void WaitForActionsInui(System.Action action, DispatcherPriority priority = DispatcherPriority.Background);

        void DispatchActions(Queue<System.Action> queue, int maxActionsPerInvoke, DispatcherPriority priority = DispatcherPriority.Background);

        bool InUIThread();
    }
}
