/*
 * Runs an external program once for each queued WriteElement on a background task after the window
 * loads, and collects its standard output into the bindable Output text. A zero exit code hands
 * the element to BuildConfig. Any other exit code shows a failure prompt on the UI thread and sets
 * the element's IsFail. After the loop a success or failure message is shown, and the window that
 * raised the load event is closed. Closing the window cancels the loop and kills the running
 * process.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Templates;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Base;

public abstract class ProgressViewModel : ViewModelBase
{
    /// <summary>
    /// Holds the process for the current element; it is replaced on each iteration and read by
    /// OnClosing to kill it.
    /// </summary>
    protected Process Cmd;

    private ICommand onWindowClosingCommand;
    private ICommand onWindowLoadedCommand;
    private string output;
    private CancellationTokenSource taskController;

    protected ProgressViewModel()
    {
        WriteElements = [];
    }

    protected string FileName { get; init; }

    public string Output
    {
        get => output;
        set => SetProperty(ref output, value);
    }

    public ICommand OnWindowClosingCommand => onWindowLoadedCommand ??= new DelegateCommand<CancelEventArgs>(OnClosing);
    public ICommand OnWindowLoadedCommand => onWindowClosingCommand ??= new DelegateCommand<RoutedEventArgs>(OnLoaded);

    public ObservableCollection<WriteElement> WriteElements { get; set; }


    private void OnLoaded(RoutedEventArgs e)
    {
        // Each load creates a new token source, which OnClosing cancels to stop the loop before
        // the next element starts.
        taskController = new CancellationTokenSource();
        var token = taskController.Token;
        Task.Run(
            () =>
            {
                // The source itself is passed so the loop can check IsCancellationRequested before
                // each element.
                WorkConfigurations(e, taskController);
            }, token);
    }

    private void OnClosing(CancelEventArgs e)
    {
        taskController.Cancel();
        Cmd?.Kill();
    }

    protected virtual void WorkConfigurations([NotNull] RoutedEventArgs e, CancellationTokenSource token)
    {
        // Ends after the last element or once cancellation is requested; a running element still
        // finishes unless its process is killed.
        for (int i = 0; WriteElements.Count > i && !token.IsCancellationRequested; i++)
        {
            var element = WriteElements[i];
            Cmd = new Process();
            var processStartInfo =
                new ProcessStartInfo
                {
                    FileName = FileName,

                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    CreateNoWindow = true
                };
            Cmd.StartInfo = processStartInfo;
            Cmd.OutputDataReceived += OutputDataReceived;
            processStartInfo.Arguments = element.Arguments;

            App.Logger.Info($"{FileName} {element.Arguments}");

            Cmd.Start();
            // Output lines arrive asynchronously through OutputDataReceived while WaitForExit
            // blocks this background thread.
            Cmd.BeginOutputReadLine();
            Cmd.WaitForExit();

            if (Cmd.ExitCode == 0)
            {
                BuildConfig(element);
            }
            else
            {
                // Dialogs must run on the UI thread, so the prompt goes through the dispatcher,
                // and Invoke blocks until the user answers.
                Application.Current.Dispatcher.Invoke(
                    () =>
                        element.IsFail = Ask.FailedOkCancel(FailMessage()) is MessageBoxResult.OK or MessageBoxResult.Cancel
                );
            }

            if (!string.IsNullOrEmpty(output))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    App.Logger.Info(Output);
                });
            }

            // Clears the collected text so each element's log holds only its own output.
            output = string.Empty;
        }

        // With an empty WriteElements list, All returns true and the success message is shown.
        if (WriteElements.All(item => !item.IsFail))
        {
            Application.Current.Dispatcher.Invoke(() => { Ask.Info(SuccessMessage()); });
        }
        else
        {
            Application.Current.Dispatcher.Invoke(
                () =>
                {
                    var ask = Ask.FailedOkCancel(FailMessage());
                    return ask is MessageBoxResult.OK or MessageBoxResult.Cancel;
                }
            );
        }

        // The window is taken from the load event's Source, so that event must come from a Window.
        Application.Current.Dispatcher.Invoke(() => { ((Window)e.Source).Close(); });
    }

    /// <summary>
    /// Hook for subclasses, called only after a zero exit code; it does nothing by default.
    /// </summary>
    protected virtual void BuildConfig(WriteElement element)
    {
    }

    [NotNull]
    protected virtual string SuccessMessage()
    {
        return string.Empty;
    }

    [NotNull]
    protected virtual string FailMessage()
    {
        return string.Empty;
    }

    protected void OutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        // Appends each received line plus a newline; setting the property raises change
        // notification for bindings.
        Output = $"{Output}{e.Data}\n";
    }
}
