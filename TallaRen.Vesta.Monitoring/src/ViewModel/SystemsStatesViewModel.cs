namespace TallaRen.Vesta.Monitoring.ViewModel;

using DevExpress.Mvvm;

/// <summary>
/// DataContext of the systems-states window, which shows no bound data.
/// </summary>
public sealed class SystemsStatesViewModel : ViewModelBase
{
}
