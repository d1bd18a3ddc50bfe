/*
 * Drives the editor for global tactics: it lists the repository's global tactics, rebuilds the
 * container panes when another tactic is selected, and lets the user drag groups and rays from the
 * logical-element tree into those containers. IsNeedLogicalElement filters which tree elements
 * appear, OnDrag picks which of them may be dragged, IsElementDrop decides whether a drop is
 * accepted, and OnDropElement stores the new TacticElement through the repository manager and
 * refreshes the panes. CountLink mirrors the link count of the device at the root of the selected
 * element's tree and is recomputed after selection, drops, removals and collection refreshes. The
 * pane layout is saved to and restored from application settings.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using TallaRen.Vesta.Configurator.Properties;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls;

public sealed class GlobalTacticsUserControlViewModel : TacticViewModel
{
    public const int MaxCountGlobalTactic = 32;
    /// <summary>
    /// Upper bound on links per root device; IsElementDrop enforces it and CountLinkText shows it
    /// as the progress maximum.
    /// </summary>
    public const int MaxCountLink = 256;
    private TacticElement selectedElementTactic;
    private Tactic selectedTactic;
    private int countLink;

    public GlobalTacticsUserControlViewModel(IElementService elementService, IRepositoryManager manager) : base(elementService, manager)
    {
        // Before any tactic is chosen, the panes use the three-title set that a flag tactic gets.
        TacticContainers = new TacticContainers(ResManager.ZoneStartSignal, ResManager.ActivateGroup, ResManager.BlockedGroup);
        SelectedTactics = new ObservableCollection<Tactic>();
    }

    public override Tactic SelectedTactic
    {
        get => selectedTactic;
        set
        {
            // SetProperty returns false when the value did not change, so reselecting the same
            // tactic leaves the containers and selections untouched.
            if (!SetProperty(ref selectedTactic, value))
                return;

            // With no tactic selected the containers are removed and the header falls back to the
            // generic element label.
            if (SelectedTactic is null)
            {
                TacticContainers = null;
                TacticName = string.Empty;
                ElementName = Common.ResManager.Element;
                return;
            }

            // A link gets no blocked-group container, so the third title is empty.
            TacticContainers = SelectedTactic.GlobalTactic == EGlobalTactic.Flag
                ? new TacticContainers(ResManager.ZoneStartSignal, ResManager.ActivateGroup, ResManager.BlockedGroup)
                : new TacticContainers(ResManager.ZoneStartSignal, ResManager.ActivateGroup, string.Empty);

            ElementName = SelectedTactic.Name;
            // The element, container and multi-selection are reset so none of them still refers to
            // the previously selected tactic.
            SelectedLogicalElement = null;
            SelectedTacticContainer = null;

            SelectedLogicalElements.Clear();
            TacticName = SelectedTactic?.Name ?? string.Empty;

            RefreshTacticContainers();
        }
    }

#region SelectedElementTactic

    public override TacticElement SelectedElementTactic
    {
        get => selectedElementTactic;
        set
        {
            // Choosing a tactic element clears the tree multi-selection, while setting it to null
            // does not; SelectedLogicalElement clears this property in turn, so only one side
            // keeps a selection.
            if (!SetProperty(ref selectedElementTactic, value) || SelectedElementTactic is null)
                return;
            SelectedLogicalElements.Clear();
        }
    }


    public override LogicalElement SelectedLogicalElement
    {
        get => selectedLogicalElement;
        set
        {
            // Selecting a tree element recomputes the link counter for its root device and drops
            // the tactic-element selection.
            if (SetProperty(ref selectedLogicalElement, value) && SelectedLogicalElement is not null)
            {
                UpdateCountLink();
                SelectedElementTactic = null;
            }
        }
    }
    #endregion


    public int CountLink
    {
        get => countLink;
        set
        {
            // CountLinkText is derived from CountLink, so its change notice is raised here.
            if (SetProperty(ref countLink, value))
                RaisePropertyChanged(nameof(CountLinkText));
        }
    }

    /// <summary>
    /// Example: with CountLink 40 the format receives 40 and 256.
    /// </summary>
    public string CountLinkText => string.Format(ResManager.ProgressBarText, CountLink, MaxCountLink);

    /// <summary>
    /// Climbs Parent links to the topmost ancestor; an element without a parent is its own root,
    /// and null input gives null.
    /// </summary>
    private static LogicalElement GetMainParent(LogicalElement element)
    {
        if (element is null)
            return null;

        while (element.Parent is not null)
            element = element.Parent;
        return element;
    }

    #region Property

    public ObservableCollection<Tactic> Tactics => Manager.GlobalTactics;

    #endregion

    #region Command

    public override void OnShowAddElementCommandExecuted()
    {
        // The element service collects the new tactic; only when it reports success is the tactic
        // added to the repository, selected and the history cleared.
        if (!ElementService.AddTacticElement(null, true))
            return;

        Manager.AddGlobalTactic(ElementService.Tactic);
        SelectedTactic = ElementService.Tactic;
        ClearHistory();
    }

    public override bool CanAddElementViewCommandExecute() => true;

    public override void OnShowRemoveElementCommandExecuted()
    {
        if (!ElementService.AskConfirmForRemoveElement(ResManager.AreYouSureDeleteTactic))
            return;

        // Every tactic in the multi-selection is removed, not just SelectedTactic; afterwards the
        // first remaining tactic is selected, or null when none remain, which takes the empty
        // branch of the setter.
        Manager.RemoveGlobalTactics(SelectedTactics.ToList());
        SelectedTactics.Clear();
        SelectedTactic = Tactics.FirstOrDefault();
        UpdateCountLink();
    }

    #endregion

    public override void RefreshCollection()
    {
        RefreshTacticContainers();

        // Picks the first entry from Entity.GetLightElements that is a LogicalElement contained in
        // LogicalElements, or null when none is.
        LightLogicalElement = (LogicalElement)Entity.GetLightElements().FirstOrDefault(item => item is LogicalElement c && LogicalElements.Contains(c));
        UpdateCountLink();
        base.RefreshCollection();
    }

    public override bool IsNeedLogicalElement(LogicalElement element)
    {
        // Checked first, so an element is hidden whenever any ancestor is hidden, and a hidden
        // node hides its whole subtree.
        if (element.Parent is not null && !IsNeedLogicalElement(element.Parent))
            return false;

        if (element.Ray is not null)
            return true;

        // The panel is shown as the root that holds its zones.
        if (element.Device?.DeviceType.Mode == EDeviceMode.Panel)
            return true;

        // Entry and exit devices are shown when their parent belongs to a non-general group.
        if (element.GroupDevice is EGroupDevice.Entry or EGroupDevice.Exit && element.Parent?.Group is not null && !element.Parent.Group.IsGeneralGroup)
            return true;

        if (element.Group is not null && !element.Group.IsGeneralGroup)
            return true;

        // Any element not matched above and without a device is hidden.
        if (element.Device is null)
            return false;
        if (element.Device.DeviceType.Mode == EDeviceMode.RADIO)
            return true;

        // Other devices are shown only when their parent is a ray or an entry or exit device.
        return element.Parent?.Ray is not null || element.Parent?.GroupDevice is EGroupDevice.Entry or EGroupDevice.Exit;
    }

    public override void OnWindowLoaded()
    {
        // The stored layout is applied only when one exists; RestoreSettingsControl clears it, so
        // the next load keeps the control's default layout.
        if (!string.IsNullOrEmpty(Settings.Default.GlobalTacticLayout))
            LayoutSerializationService.Deserialize(Settings.Default.GlobalTacticLayout);
    }

    public override void OnWindowClosing()
    {
        Settings.Default.GlobalTacticLayout = LayoutSerializationService.Serialize();
        SaveLayout();
    }

    public override Lazy<UserControl> RestoreSettingsControl()
    {
        // Clears the stored layout and hands back a new control bound to this view model.
        Settings.Default.GlobalTacticLayout = null;
        return new Lazy<UserControl>(new GlobalTacticsUserControl { DataContext = this });
    }

    protected override void SelectedLogicalElementsOnCollectionChanged(object sender,
        NotifyCollectionChangedEventArgs e)
    {
        // Only additions clear the tactic-element selection; removals and resets leave it as is.
        if (e.Action != NotifyCollectionChangedAction.Add)
            return;
        SelectedElementTactic = null;
    }

    private void UpdateCountLink()
    {
        // Falls back to 0 when nothing is selected or the root has no device.
        CountLink = GetMainParent(SelectedLogicalElement)?.Device?.CountLink ?? 0;
    }

    protected override void OnRemoveElementTactic()
    {
        base.OnRemoveElementTactic();
        UpdateCountLink();
    }

    protected override void OnDrag(object item)
    {
        if (item is not LogicalElement element)
            return;
        // Non-general groups are always draggable; rays only when their parent is not itself a
        // ray, so nested rays are skipped; anything else is ignored.
        if (element.Group is not null && !element.Group.IsGeneralGroup)
            DragElements.Add(element);
        else if (element.Ray is not null)
        {
            if (element.Parent?.Ray is null)
                DragElements.Add(element);
        }
    }

    protected override void OnDropElement(LogicalElement dragElement, TacticContainer container)
    {
        // Groups keep the container type they were dropped on, while rays are stored as Input
        // whatever the target container.
        if (dragElement.Group is not null)
        {
            Manager.AddTacticElement(new TacticElement
            {
                Type = container.Type,
                LogicalElement = dragElement,
                Tactic = SelectedTactic
            });
            RefreshTacticContainers();
        }
        else if (dragElement.Ray is not null)
        {
            Manager.AddTacticElement(new TacticElement
            {
                Type = ETypeTacticElement.Input,
                LogicalElement = dragElement,
                Tactic = SelectedTactic
            });
            RefreshTacticContainers();
        }

        // An element that is neither a group nor a ray adds nothing, but the counter is still
        // refreshed.
        UpdateCountLink();
    }

    public override bool IsElementDrop(LogicalElement element, TacticContainer container)
    {
        // Without a target container or a selected tactic nothing can be dropped.
        if (container is null)
            return false;
        if (SelectedTactic is null)
            return false;
        // A flag system skips the panel and link-limit checks. Rays may only go to Input, and
        // anything else must be a group.
        if (SelectedTactic.GlobalTactic == EGlobalTactic.Flag)
        {
            if (element.Ray is not null && container.Type == ETypeTacticElement.Input)
                return SelectedTactic.TacticElements.All(item => item.LogicalElement.ElementGuid != element.ElementGuid);
            return element.Group is not null && SelectedTactic.TacticElements.Where(item => item.Type == container.Type)
                .All(item => item.LogicalElement.ElementGuid != element.ElementGuid);
        }

        if (element.Ray?.ERayType is ERayType.GlobalPartition)
        {
            if (container.Type != ETypeTacticElement.Input)
                return false;

            // The panel is taken as the address segment before the first '.'. A global partition
            // can span several panels, so the set of its children's panels is compared instead of
            // its own address.
            var panels = element.Children.GroupBy(item => item.AddressString.Split('.').First())
                .Select(it => it.Key);

            // A global partition input is refused when any element in another container type sits
            // on one of its panels. This keeps inputs and outputs of a global tactic on different
            // panels.
            if (SelectedTactic.TacticElements.Where(item => !(item.Type == container.Type))
                .Any(item => panels.Contains(item.LogicalElement.AddressString.Split('.').First())))
                return false;
        }
        else
        {
            // Example: an address of "3.12.4" yields the panel segment "3".
            var addressPanel = element.AddressString.Split('.').First();
            // In a link an element may appear only once across all containers. In a flag
            // system the duplicate check is per container type for groups.
            if (SelectedTactic.TacticElements.Any(item => item.LogicalElement.ElementGuid == element.ElementGuid))
                return false;

            // Rays of other types are Input-only in a link as well.
            if (element.Ray is not null && container.Type != ETypeTacticElement.Input)
                return false;

            // The same panel rule applies in reverse. An existing partition or global partition is
            // matched through its children's panels; any other element is matched through its own
            // address.
            if (SelectedTactic.TacticElements.Where(item => !(item.Type == container.Type))
                .Any(item =>
                {
                    if (item.LogicalElement.Ray?.ERayType is not ERayType.Partition and not ERayType.GlobalPartition)
                        return item.LogicalElement.AddressString.Split('.').First() == addressPanel;

                    var panels = item.LogicalElement.Children.GroupBy(g => g.AddressString.Split('.').First())
                        .Select(it => it.Key);
                    return panels.Contains(addressPanel);
                }))
            {
                return false;
            }
        }

        switch (container.Type)
        {
            case ETypeTacticElement.Input:
                // A partition or global partition adds one link per child zone. For example, a ray
                // with 12 children adds 12, while a single group or zone adds 1.
                var countAddZone = element.Ray?.ERayType is ERayType.Partition or ERayType.GlobalPartition
                    ? element.Children.Count
                    : 1;

                // For each distinct root device among the outputs, its current link count plus the
                // new links must stay within MaxCountLink; with no outputs All returns true.
                // Example: a root at 250 accepts a partition with 6 children (256) but refuses one
                // with 7.
                return SelectedTactic.TacticElements.Where(item => item.Type == ETypeTacticElement.Output)
                    .GroupBy(item => GetMainParent(item.LogicalElement))
                    .All(item =>
                        item.Key.Device.CountLink + countAddZone <= MaxCountLink);

            case ETypeTacticElement.Output:

                // An output's root device gains one link per existing input, each input counted
                // once whatever its children. Example: a root at 200 links with 60 inputs reaches
                // 260 and is refused.
                var on = GetMainParent(element);
                var count = SelectedTactic.TacticElements.Count(item =>
                    item.Type == ETypeTacticElement.Input);

                return on.Device.CountLink + count <= MaxCountLink;
        }

        // Any other container type is refused.
        return false;
    }
}
