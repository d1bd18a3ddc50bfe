/*
 * Holds the fixed text for an About window. Constructor values become read-only properties, and
 * the email and web values get a label prefix. The window to close arrives as the command
 * parameter.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class AboutViewModel : ViewModelBase
{
    public AboutViewModel(string applicationName, string applicationVersion, string company, string email, string web, string phone)
    {
        ApplicationName = applicationName;
        ApplicationVersion = applicationVersion;
        Company = company;
        Email = $"Email: {email}";
        Web = $"Web: {web}";
        Phone = phone;
    }

    #region Property

    public string ApplicationName { get; }
    public string ApplicationVersion { get; }
    public string Company { get; }
    public string Email { get; }
    public string Web { get; }
    public string Phone { get; }

    #endregion

    #region Command

    /// <summary>
    /// Each read creates a new command, which closes whichever Window is passed to it.
    /// </summary>
    public static ICommand ExitCommand => new DelegateCommand<Window>(OnExitCommand);

    private static void OnExitCommand(Window thisWindow)
    {
        thisWindow.Close();
    }

    #endregion
}
