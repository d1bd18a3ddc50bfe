/*
 * Holds the text for the about dialog; the constructor stores its arguments and puts labels in
 * front of email and web.
 */
namespace TallaRen.Vesta.Monitoring.ViewModel;

using DevExpress.Mvvm;

public sealed class AboutViewModel : ViewModelBase
{
    public AboutViewModel(string applicationName, string applicationVersion, string company, string email, string web, string phone)
    {
        this.ApplicationName = applicationName;
        this.ApplicationVersion = applicationVersion;
        this.Company = company;
        // The label is added only here, so for example web "x" becomes "Web: x"; the
        // auto-properties below raise no change notification.
        this.Email = "Email: " + email;
        this.Web = "Web: " + web;
        this.Phone = phone;
    }
    public string ApplicationName { get; set; }
    public string ApplicationVersion { get; set; }
    public string Company { get; set; }
    public string Email { get; set; }
    public string Web { get; set; }
    public string Phone { get; set; }
}
