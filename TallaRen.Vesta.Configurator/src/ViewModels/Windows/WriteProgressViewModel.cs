/*
 * Writes configurations to devices by running the D2_write.exe program from the application
 * directory once per queued element, one after another. Each run's output is parsed: lines with a
 * percentage drive the element's progress, other lines go to the shared Output text and to a
 * per-run buffer that is logged afterwards. The exit code decides what follows: success copies the
 * new configuration into the device's stored old configuration, exit codes 4 and 11 retry with
 * changed settings, and the rest ask the user and mark the element failed. When no element has
 * failed, a success message is shown and the window closes.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Templates;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
namespace TallaRen.Vesta.Configurator.ViewModels.Windows;
public sealed class WriteProgressViewModel : ProgressViewModel
{
    public WriteProgressViewModel()
    {
        WriteElements = new ObservableCollection<WriteElement>();
        FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "D2_write.exe");
        App.Logger.Info($"D2_write path {FileName}");
    }

    /// <summary>
    /// Prefix printed before the format number; stripped from the match when exit code 4 is
    /// handled.
    /// </summary>
    private const string formatString = "формат=";
    protected override void BuildConfig(WriteElement element)
    {
        // Posted to the UI thread without waiting for it; the two checks are independent, so a
        // root device that also has a keyboard updates both old configurations.
        Application.Current.Dispatcher.BeginInvoke(() =>
        {
            if (element.RootDevice.Keyboard != null)
                element.RootDevice.Keyboard.OldConfig = element.NewConfig;
            if (element.RootDevice is RootDevice rootDevice)
                rootDevice.OldConfig = element.NewConfig;

            return element.Progress = 100;
        });
    }

    protected override void WorkConfigurations(RoutedEventArgs e, CancellationTokenSource token)
    {
        // Cancellation is checked only between elements, so the element being written always runs
        // to the end.
        for (var index = 0; WriteElements.Count > index && !token.IsCancellationRequested; index++)
        {
            WriteConfig(WriteElements[index]);
        }

        // All is also true for an empty list, so an empty queue reports success.
        if (WriteElements.All(item => !item.IsFail))
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                Ask.Info(SuccessMessage());
                ((Window)e.Source).Close();
            });
        }
    }
    private void WriteConfig(WriteElement writeElement)
    {
        // Cmd is replaced on every call, including the recursive retries below, so it always
        // refers to the latest run.
        Cmd = new Process();
        ProcessStartInfo startInfo = new(FileName)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardInput = true,
            CreateNoWindow = true,
            Arguments = writeElement.Arguments
        };

        Cmd.StartInfo = startInfo;

        // Matches one to three digits before a percent sign: a line containing 45% yields 45,
        // which becomes the element's progress.
        Regex reg = new("([0-9]{1,3})%");

        var localOutput = string.Empty;

        // The Process class raises this event on a background thread, so values shown in the UI
        // are set through the dispatcher, while localOutput is only gathered here.
        Cmd.OutputDataReceived += (_, arg) =>
        {
            // Data is null at the end of the stream; treated as empty it takes the else branch and
            // adds just a line break.
            if (reg.IsMatch(arg.Data ?? string.Empty))
            {
                var progress = reg.Match(arg.Data ?? string.Empty).Value.Replace("%", "");
                Application.Current.Dispatcher.BeginInvoke(() => writeElement.Progress = int.Parse(progress));
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(() => Output += arg.Data + Environment.NewLine);
                localOutput += arg.Data + Environment.NewLine;
            }
        };

        App.Logger.Info(FileName + " " + writeElement.Arguments);

        Cmd.Start();
        Cmd.BeginOutputReadLine();
        // The parameterless WaitForExit also waits until the redirected output has been fully
        // read, so localOutput is complete before the exit code is checked.
        Cmd.WaitForExit();
        if (Cmd.ExitCode == 0)
        {
            BuildConfig(writeElement);
        }
        else
        {
            switch (Cmd.ExitCode)
            {
                case 4:
                    {
                        // Exit code 4 is handled as a format mismatch: the format is the prefix
                        // followed by one or two digits, so output holding the prefix and 12 gives
                        // format 12.
                        Regex formatReg = new("(формат=)\\d{1,2}");

                        if (formatReg.IsMatch(localOutput))
                        {
                            var format = formatReg.Match(localOutput).Value.Replace(formatString, string.Empty);

                            // The configuration file on disk is rewritten with the reported format
                            // before the retry, and NewConfig is refreshed from it so BuildConfig
                            // later stores the content that was actually written.
                            var xdocument = XDocument.Load(writeElement.FilePath);

                            xdocument.Element("PanelConfig").Attribute("format").Value = format;

                            xdocument.Save(writeElement.FilePath);

                            writeElement.NewConfig = xdocument.ToString();

                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                // A panel takes the format itself; any other root device passes it
                                // to its keyboard, if it has one.
                                if (writeElement.RootDevice is Panel panel)
                                    panel.Format = uint.Parse(format);
                                else if (writeElement.RootDevice.Keyboard != null)
                                    writeElement.RootDevice.Keyboard.Format = uint.Parse(format);
                            });

                            // Retries the whole write with the corrected file; that run logs its
                            // own output and adds its own separator before this call continues.
                            WriteConfig(writeElement);
                        }
                        else
                        {
                            // Clicking OK and clicking Cancel both mark the element failed.
                            Application.Current.Dispatcher.Invoke(() =>
                                writeElement.IsFail = Ask.FailedOkCancel(ResManager.WrongFormat) is MessageBoxResult.OK or MessageBoxResult.Cancel);
                        }

                        break;
                    }

                case 6:
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                            writeElement.IsFail = Ask.FailedOkCancel(ResManager.ConnectionLost) is MessageBoxResult.OK or MessageBoxResult.Cancel);

                        break;
                    }

                // Exit code 11 drops the " /V2" argument and retries at the slower speed; a second
                // code 11, with no " /V2" left to remove, fails like any other code.
                case 11:
                    {
                        if (!writeElement.Arguments.Contains(" /V2"))
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                                writeElement.IsFail = Ask.FailedOkCancel(ResManager.WriteFail) is MessageBoxResult.OK or MessageBoxResult.Cancel);
                            break;
                        }
                        // Arguments is changed on the UI thread before the retry reads it.
                        Application.Current.Dispatcher.Invoke(() => writeElement.Arguments = writeElement.Arguments.Replace(" /V2", string.Empty));
                        Output += $"{ResManager.SwitchSlowSpeed}\n";
                        WriteConfig(writeElement);

                        break;
                    }

                default:
                    Application.Current.Dispatcher.Invoke(() =>
                        writeElement.IsFail = Ask.FailedOkCancel(ResManager.WriteFail) is MessageBoxResult.OK or MessageBoxResult.Cancel);

                    break;
            }
        }

        // Logged only after any recursive retry has returned, so a retried element's logs show the
        // latest run first.
        if (!string.IsNullOrEmpty(localOutput))
        {
            Application.Current.Dispatcher.Invoke(() => { App.Logger.Info(localOutput); });
        }

        // A separator closes every run, so each retry adds its own divider.
        Output += "----------------------------------------\n";
    }
    protected override string SuccessMessage() => ResManager.WriteSuccess;
    protected override string FailMessage() => ResManager.WriteFail;
}
