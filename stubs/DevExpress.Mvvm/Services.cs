// Stand-in for the DevExpress MVVM service interfaces and the splash-screen view model (DevExpress MVVM, not served here).
// Only the members the code calls; the WPF part (stubs/DevExpress.Wpf) implements them on views.
namespace DevExpress.Mvvm;

public interface ISplashScreenService
{
    void ShowSplashScreen(string documentType = null);

    void HideSplashScreen();
}

public interface ILayoutSerializationService
{
    string Serialize();

    void Deserialize(string state);
}

public interface IFolderBrowserDialogService
{
    string ResultPath { get; }

    bool ShowDialog();
}

public interface ICurrentWindowService
{
    void Close();
}

public interface IDocumentManagerService
{
}

public interface ISupportLogicalLayout
{
    bool CanSerialize { get; }

    IDocumentManagerService DocumentManagerService { get; }

    IEnumerable<object> LookupViewModels { get; }
}

public class DXSplashScreenViewModel : ViewModelBase
{
    private string title;
    private string subtitle;
    private string status;
    private string copyright;
    private Uri logo;

    public string Title { get => title; set => SetValue(ref title, value); }

    public string Subtitle { get => subtitle; set => SetValue(ref subtitle, value); }

    public string Status { get => status; set => SetValue(ref status, value); }

    public string Copyright { get => copyright; set => SetValue(ref copyright, value); }

    public Uri Logo { get => logo; set => SetValue(ref logo, value); }
}
