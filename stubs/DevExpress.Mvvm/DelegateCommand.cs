// Stand-in for DevExpress.Mvvm.DelegateCommand / DelegateCommand<T> (DevExpress MVVM, not served here).
// Execute runs the action synchronously when CanExecute allows it; the bool overloads take useCommandManager, not a can-execute.
using System.Windows.Input;

namespace DevExpress.Mvvm;

public class DelegateCommand<T> : ICommand
{
    private readonly Action<T> execute;
    private readonly Func<T, bool> canExecute;
    private readonly bool useCommandManager;
    private EventHandler canExecuteChanged;

    public DelegateCommand(Action<T> executeMethod)
        : this(executeMethod, null, null)
    {
    }

    public DelegateCommand(Action<T> executeMethod, bool useCommandManager)
        : this(executeMethod, null, useCommandManager)
    {
    }

    public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null)
    {
        execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        canExecute = canExecuteMethod;
        this.useCommandManager = useCommandManager ?? true;
    }

    /// <summary>Raised by RaiseCanExecuteChanged and, unless useCommandManager is false, whenever the UI asks commands to requery.</summary>
    public event EventHandler CanExecuteChanged
    {
        add
        {
            canExecuteChanged += value;
            if (useCommandManager)
                CommandRequery.Subscribe?.Invoke(value);
        }
        remove
        {
            canExecuteChanged -= value;
            if (useCommandManager)
                CommandRequery.Unsubscribe?.Invoke(value);
        }
    }

    public bool CanExecute(T parameter) => canExecute == null || canExecute(parameter);

    public void Execute(T parameter)
    {
        if (CanExecute(parameter))
            execute(parameter);
    }

    public void RaiseCanExecuteChanged() => canExecuteChanged?.Invoke(this, EventArgs.Empty);

    bool ICommand.CanExecute(object parameter) => CanExecute(Convert(parameter));

    void ICommand.Execute(object parameter) => Execute(Convert(parameter));

    private static T Convert(object parameter)
    {
        if (parameter == null)
            return default;
        if (parameter is T value)
            return value;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        if (type.IsEnum && parameter is string text)
            return (T)Enum.Parse(type, text);
        return (T)System.Convert.ChangeType(parameter, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}

public class DelegateCommand : DelegateCommand<object>
{
    public DelegateCommand(Action executeMethod)
        : this(executeMethod, null, null)
    {
    }

    public DelegateCommand(Action executeMethod, bool useCommandManager)
        : this(executeMethod, null, useCommandManager)
    {
    }

    public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager = null)
        : base(_ => executeMethod(), canExecuteMethod == null ? null : _ => canExecuteMethod(), useCommandManager)
    {
        ArgumentNullException.ThrowIfNull(executeMethod);
    }
}

/// <summary>
/// Hook for the UI's "requery commands" signal; the WPF part (stubs/DevExpress.Wpf) points it at
/// CommandManager.RequerySuggested, so this assembly stays free of WPF.
/// </summary>
public static class CommandRequery
{
    public static Action<EventHandler> Subscribe { get; set; }

    public static Action<EventHandler> Unsubscribe { get; set; }
}
