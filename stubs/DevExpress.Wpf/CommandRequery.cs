// Stand-in glue for DevExpress MVVM commands in WPF (DevExpress, not served here): DelegateCommand's
// CanExecuteChanged follows WPF's CommandManager.RequerySuggested, as the commands' useCommandManager asks.
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace DevExpress.Mvvm.UI
{
    internal static class CommandRequeryHook
    {
        [ModuleInitializer]
        internal static void Init()
        {
            CommandRequery.Subscribe = handler => CommandManager.RequerySuggested += handler;
            CommandRequery.Unsubscribe = handler => CommandManager.RequerySuggested -= handler;
        }
    }
}
