// Stand-in for DevExpress.Mvvm.BindableBase / ViewModelBase (DevExpress MVVM, not served here).
// Written from the callers in this repo: store on change only, raise PropertyChanged, report the change.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace DevExpress.Mvvm;

public abstract class BindableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected bool SetValue<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value))
            return false;
        storage = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) =>
        SetValue(ref storage, value, propertyName);

    protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression) =>
        SetValue(ref storage, value, GetPropertyName(expression));

    protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected void RaisePropertiesChanged(params string[] propertyNames)
    {
        foreach (var name in propertyNames)
            RaisePropertyChanged(name);
    }

    protected static string GetPropertyName<T>(Expression<Func<T>> expression)
    {
        var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
        return ((MemberExpression)body).Member.Name;
    }
}

/// <summary>Lets a view attach services to a view model (used by the WPF part's ServiceBase).</summary>
public interface ISupportServices
{
    ServiceContainer ServiceContainer { get; }
}

/// <summary>
/// Services attached to one view model. GetService returns the last attached one of the asked type,
/// or, given a key, the one registered under that key (a view names its service with x:Name).
/// </summary>
public sealed class ServiceContainer
{
    private readonly List<KeyValuePair<string, object>> services = new();

    public void Register(object service, string key = null)
    {
        Unregister(service);
        services.Add(new KeyValuePair<string, object>(key, service));
    }

    public void Unregister(object service) => services.RemoveAll(entry => ReferenceEquals(entry.Value, service));

    public T GetService<T>() where T : class => services.Select(entry => entry.Value).OfType<T>().LastOrDefault();

    public T GetService<T>(string key) where T : class =>
        services.Where(entry => entry.Key == key).Select(entry => entry.Value).OfType<T>().LastOrDefault();
}

public abstract class ViewModelBase : BindableBase, ISupportServices
{
    private ServiceContainer serviceContainer;

    ServiceContainer ISupportServices.ServiceContainer => serviceContainer ??= new ServiceContainer();

    protected T GetService<T>() where T : class => serviceContainer?.GetService<T>();

    protected T GetService<T>(string key) where T : class => serviceContainer?.GetService<T>(key);
}
