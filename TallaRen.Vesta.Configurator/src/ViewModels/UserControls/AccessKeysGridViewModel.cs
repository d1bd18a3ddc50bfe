/*
 * Backs the access key grid: it exposes the access keys held by the repository manager and
 * rebuilds the lists a new key can refer to, namely entry and exit devices, ray and group
 * elements, keyboard elements and panels. RefreshCollection clears and refills these lists from
 * the manager before the base refresh, so each refresh reflects the manager's current contents.
 * Adding hands the ray, group, entry and exit lists to the element service, which builds the key.
 * Removal asks for confirmation and then deletes every key in the multi-selection. The grid layout
 * is kept in application settings and restored when the window loads.
 */
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Properties;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Annotations;
using Panel = TallaRen.Vesta.Vesta.DB.Entities.Devices.Panel;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls;
public sealed class AccessKeysGridViewModel 
    : ElementNavBarViewModel, IAddElement, IRemoveElement, ICanLightElement, ILightElement
{
    private readonly IRepositoryManager manager;

    private readonly IElementService elementService;
    public ISearchService SearchService;
    public AccessKeysGridViewModel(IRepositoryManager manager, IElementService elementService, ISearchService searchService)
    {
        this.manager = manager;
        this.elementService = elementService;

        SearchService = searchService;
        
        EntryDevices = new SilentObservableCollection<LogicalElement>();
        ExitDevices = new SilentObservableCollection<LogicalElement>();

        RaysElements = new SilentObservableCollection<LogicalElement>();
        GroupsElements = new SilentObservableCollection<LogicalElement>();

        KeyboardElements = new SilentObservableCollection<KeyboardElement>();
        // Holds the multi-selection that removal acts on, while SelectedAccessKey is the single
        // key that enables removal and lighting.
        SelectedAccessKeys = new ObservableCollection<AccessKey>();

        Panels = new SilentObservableCollection<Panel>();
    }

    public ObservableCollection<AccessKey> AccessKeys => manager.AllAccessKeys;
    
    public SilentObservableCollection<LogicalElement> EntryDevices { get; }
    public SilentObservableCollection<LogicalElement> ExitDevices { get; }

    public SilentObservableCollection<LogicalElement> RaysElements { get; }
    public SilentObservableCollection<KeyboardElement> KeyboardElements { get; }

    public ObservableCollection<Keyboard> Keyboards => manager.Keyboards;
    public ObservableCollection<AccessKey> SelectedAccessKeys { get; set; }
    public SilentObservableCollection<LogicalElement> GroupsElements { get; }
    public SilentObservableCollection<Panel> Panels { get; }
    
    private AccessKey? selectedAccessKey;
    public AccessKey? SelectedAccessKey
    {
        get { return selectedAccessKey; }
        set { SetProperty(ref selectedAccessKey, value); }
    }

    public void OnShowAddElementCommandExecuted()
    {
        // On a false result nothing is stored; on true the key the service built is read back from
        // its AccessKey property, added to the manager and selected.
        if (!elementService.AddAccessKeyElement(RaysElements, GroupsElements, EntryDevices, ExitDevices, SearchService)) return;

        manager.AddAccessKey(elementService.AccessKey);
        SelectedAccessKey = elementService.AccessKey;
        ClearHistory();
    }

    public bool CanAddElementViewCommandExecute() => true;
    public bool CanRemoveElementViewCommandExecute() => SelectedAccessKey != null;
    public void OnShowRemoveElementCommandExecuted()
    {
        if(!elementService.AskConfirmForRemoveElement(ResManager.AreYouSureDeleteAccessKey)) return;

        // Removes the whole multi-selection, not only SelectedAccessKey; ToList hands the manager
        // a snapshot, so changes to the bound selection during removal do not alter the list it
        // receives.
        manager.RemoveAccessKey(SelectedAccessKeys.ToList()!);
        ClearHistory();
    }

    public string RemoveString => ResManager.Remove;
    /// <summary>
    /// The null-forgiving operator only silences the warning; null is returned when nothing is
    /// selected.
    /// </summary>
    public override Entity GetSelected() => SelectedAccessKey!;

    public override void RefreshCollection()
    {
        UpdateDevices();
        UpdateZones();
        UpdateKeyboards();

        base.RefreshCollection();
    }
    
    private void UpdateDevices()
    {
        EntryDevices.Clear();
        ExitDevices.Clear();
        Panels.Clear();

        // Each device is represented by its first logical element, its own node, which every
        // device gets when it is added.
        var list = manager.AllDevices.Select(item => item.LogicalElements.First()).ToList();
        // A device whose type has both flags set appears in both the entry and the exit list.
        EntryDevices.AddRange(list.Where(item => item.Device.DeviceType.EntryAccessKeyDevice));
        ExitDevices.AddRange(list.Where(item => item.Device.DeviceType.ExitAccessKeyDevice));
        // OfType keeps only items of the database Panel entity type named by the alias above.
        Panels.AddRange(manager.Panels.OfType<Panel>());
    }
    private void UpdateZones()
    {
        RaysElements.Clear();
        GroupsElements.Clear();

        // Elements of Backup-mode devices are offered as both ray and group members whether or not
        // they have a ray or group.
        RaysElements.AddRange(manager.AllLogicalElements.Where(item =>
            item.Ray != null || item.Device?.DeviceType.Mode == EDeviceMode.Backup));

        // The property pattern excludes elements with no group as well as those in the general
        // group.
        GroupsElements.AddRange(manager.AllLogicalElements.Where(item =>
            item.Group is { IsGeneralGroup: false } || item.Device?.DeviceType.Mode == EDeviceMode.Backup));
    }

    private void UpdateKeyboards()
    {
        KeyboardElements.Clear();

        // Flattened in level order: all keyboards first, then every section, then every key, so
        // two keyboards with three sections each give 2 keyboard entries followed by 6 section
        // entries before the keys.
        KeyboardElements.AddRange(Keyboards);
        KeyboardElements.AddRange(Keyboards.SelectMany(item => item.Sections));
        KeyboardElements.AddRange(Keyboards.SelectMany(item => item.Keys));
    }

    public override void OnWindowLoaded()
    {
        // Nothing is restored when no layout has been saved or when RestoreSettingsControl has
        // cleared it.
        if (!string.IsNullOrEmpty(Settings.Default.AccessKeyLayout))
            LayoutSerializationService.Deserialize(Settings.Default.AccessKeyLayout);
    }
    public override void SaveLayout()
    {
        Settings.Default.AccessKeyLayout = LayoutSerializationService.Serialize();
        base.SaveLayout();
    }

    [NotNull]
    public override Lazy<UserControl> RestoreSettingsControl()
    {
        // With the setting cleared, the next OnWindowLoaded skips deserialization, so the new
        // control keeps its default layout until SaveLayout stores one again.
        Settings.Default.AccessKeyLayout = null;
        return new Lazy<UserControl>(new AccessKeysGridUserControl { DataContext = this });
    }

    /// <summary>
    /// True while lighting is on even with nothing selected.
    /// </summary>
    public bool CanLightElement => IsLight || SelectedAccessKey != null;
}
