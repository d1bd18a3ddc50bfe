/*
 * State for the event-collection dialog: collect since a date or collect a number of events, with
 * a command enabled only when the chosen mode is valid.
 */
namespace TallaRen.Vesta.Monitoring.ViewModel;

using DevExpress.Mvvm;
using System;
using System.Windows.Input;

internal sealed class CollectEventViewModel : ViewModelBase
{
    private int count = 1;
    /// <summary>
    /// Defaults to this time yesterday, which already passes the date check.
    /// </summary>
    private DateTime dateTime = DateTime.Now.AddDays(-1);
    private bool isCollectCount = false;

    public DateTime DateTime
    {
        get => this.dateTime;
        set => this.SetProperty(ref this.dateTime, value, nameof(this.DateTime));
    }

    public int Count
    {
        get => this.count;
        set => this.SetProperty(ref this.count, value, nameof(this.Count));
    }

    public bool IsCollectCount
    {
        get => this.isCollectCount;
        set => this.SetProperty(ref this.isCollectCount, value, nameof(this.IsCollectCount));
    }

    /// <summary>
    /// Each read creates a new command whose CanExecute is CanCollectCommand.
    /// </summary>
    public ICommand CollectCommand => new DelegateCommand(() => { return; }, this.CanCollectCommand);

    private bool CanCollectCommand()
    {
        if (!this.IsCollectCount)
        {
            // Date mode needs a moment before today's midnight: yesterday at 23:59 passes, today
            // at 00:00 does not.
            return this.DateTime < DateTime.Now.Date;
        }

        // Count mode needs at least one event, so a Count of 0 disables the command.
        return this.Count > 0;
    }
}
