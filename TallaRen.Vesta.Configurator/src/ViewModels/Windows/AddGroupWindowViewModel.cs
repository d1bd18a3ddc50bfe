/*
 * Builds a new group for a panel, together with its logical-element tree, from a name, a zone/exit
 * type and up to three device searches. The constructor computes the candidate devices once from
 * the parent's device subtree and fills the lookup lists the window binds to. Picking a type
 * updates Type and the explanatory Description text. Running the add command unions the results of
 * the non-empty searches, creates the Group and a logical element for it under the parent, and
 * adds entry and exit folders that hold one element per found device. Groups and LogicalElements
 * hold the result for the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;
 
using Panel = TallaRen.Vesta.Vesta.DB.Entities.Devices.Panel;
 
namespace TallaRen.Vesta.Configurator.ViewModels.Windows;
 
public sealed class AddGroupWindowViewModel : ViewModelBase
{
    private string name;
    private EZoneExitType type;
    private ZoneExitTypeNode selectedType;
    /// <summary>
    /// The candidate pool is fixed at construction, so later searches never see devices added
    /// afterwards.
    /// </summary>
    private readonly List<Device> devices;
    private readonly LogicalElement parent;
    /// <summary>
    /// Each search is a separate set of criteria. Criteria inside one set must all match, and the
    /// results of different sets are combined as a union.
    /// </summary>
    private SearchDevices search1 = new SearchDevices();
    private SearchDevices search2 = new SearchDevices();
    private SearchDevices search3 = new SearchDevices();
 
    public AddGroupWindowViewModel(LogicalElement parent, IRepositoryManager manager)
    {
        this.parent = parent;
        this.Floors = DeviceHelper.GetFloors(manager.GeneralSetting);
        // Offers only device types whose registered mode is Exit or Entry, which matches the modes
        // GetDevices accepts.
        this.DeviceTypes = new ObservableCollection<EDeviceType>(
            from item in DeviceInfoHelper.DeviceInfos
            where item.Value.Mode is EDeviceMode.Exit or EDeviceMode.Entry
            select item.Key);
        
        this.devices = this.GetDevices();
 
        this.FullDescriptions = new ObservableCollection<Description>(manager.AllDescriptions);
        // FullDescriptions keeps every description, while Descriptions drops those without a
        // Parent, so top-level entries cannot be picked.
        this.Descriptions = new ObservableCollection<Description>(from item in this.FullDescriptions where item.Parent != null select item);
 
        this.FullTypes = new ObservableCollection<ZoneExitTypeNode>(ListConverterToKey.GetAddZoneExitTypesList());
        // Only type nodes with a ParentId are selectable. Assigning the first one runs the
        // SelectedType setter, which initialises Type and the description text.
        this.Types = new ObservableCollection<ZoneExitTypeNode>(from item in this.FullTypes where !string.IsNullOrEmpty(item.ParentId) select item);
        this.SelectedType = this.Types.FirstOrDefault();
    }
 
    public List<Group> Groups { get; private set; }
 
    public List<LogicalElement> LogicalElements { get; private set; }
 
    public string Name
    {
        get => this.name;
        set => this.SetValue(ref this.name, value, nameof(Name));
    }
 
    public ZoneExitTypeNode SelectedType
    {
        get => this.selectedType;
        set
        {
            // SetValue returns false when the value is unchanged, so re-selecting the same node
            // does nothing.
            if (!this.SetValue(ref this.selectedType, value, nameof(this.selectedType))) return;
 
            if (this.SelectedType == null) return;
            this.Type = this.SelectedType.Type;
            // Description is computed from Type and raises no notification of its own, so the view
            // is told here.
            this.RaisePropertiesChanged(nameof(this.Description));
        }
    }
 
    public EZoneExitType Type
    {
        get => this.type;
        set => this.SetValue(ref this.type, value, nameof(Type));
    }
 
    public SearchDevices Search1
    {
        get => this.search1;
        set => this.SetValue(ref this.search1, value, nameof(Search1));
    }
 
    public SearchDevices Search2
    {
        get => this.search2;
        set => this.SetValue(ref this.search2, value, nameof(Search2));
    }
 
    public SearchDevices Search3
    {
        get => this.search3;
        set => this.SetValue(ref this.search3, value, nameof(Search3));
    }
 
    public ObservableCollection<EDeviceType> DeviceTypes { get; set; }
    public ObservableCollection<string> Floors { get; set; }
 
    public ObservableCollection<Description> FullDescriptions { get; set; }
 
    public ObservableCollection<Description> Descriptions { get; set; }
 
    public ObservableCollection<ZoneExitTypeNode> FullTypes { get; set; }
 
    public ObservableCollection<ZoneExitTypeNode> Types { get; set; }
 
    /// <summary>
    /// APT, ON_OFF and Trimmed have their own texts, and every other type falls back to the
    /// notification text. ON_OFF alone omits the turning-on paragraph.
    /// </summary>
    public string Description => this.Type switch
    {
        EZoneExitType.APT => ResManager.TurningOnZonesDescription + Environment.NewLine + Environment.NewLine + ResManager.ZoneStartingDescription,
        EZoneExitType.ON_OFF => ResManager.ZoneOffDescription,
        EZoneExitType.Trimmed => ResManager.TurningOnZonesDescription + Environment.NewLine + Environment.NewLine + ResManager.ZoneStartingTrimmedDescription,
        _ => ResManager.TurningOnZonesDescription + Environment.NewLine + Environment.NewLine + ResManager.ZoneNotificationDescription
    };
 
    private List<Device> GetDevices()
    {
        // Candidates are the panel and all of its descendants. A device qualifies if it has a free
        // logical slot, is an exit device or an entry device other than a closing
        // entry device, and no element already links it under a general group. A parent without a
        // device gives an empty list.
        return this.parent.Device != null ? (from item in EnumerableEx.Return(this.parent.Device).Expand(i => i.Children)
                where item.LogicalElements.Count < item.MaxLogicalElement && (item.DeviceType.Mode == EDeviceMode.Exit || (item.DeviceType.Mode == EDeviceMode.Entry && item is not EntryDevice { TypeEntry: ETypeEntry.Closing })) && item.LogicalElements
                    .All(it => it.Parent is not { Parent.Group.IsGeneralGroup: true })
                select item).ToList() : new List<Device>();
    }
 
    /// <summary>
    /// A new DelegateCommand is created on each read. It is enabled only when Name is non-empty, so
    /// a group can be added with no devices at all.
    /// </summary>
    public ICommand AddElementCommand => new DelegateCommand(this.OnAddElementCommandExecuted, this.CanAddElementCommandExecute, null);
 
    private bool CanAddElementCommandExecute()
    {
        return !string.IsNullOrEmpty(this.Name);
    }
 
    /// <summary>
    /// Every run replaces Groups and LogicalElements, so the caller sees only the latest group. The
    /// three searches are concatenated and duplicates removed, so a device matched by two
    /// searches gets one element.
    /// </summary>
    private void OnAddElementCommandExecuted()
    {
        this.Groups = new List<Group>();
        this.LogicalElements = new List<LogicalElement>();
        var devicesList = new List<Device>();
 
        // A search with no criteria is skipped rather than matching the whole pool. For example,
        // Search1 with floor "2" and Search2 with a device type add floor-2 devices plus devices
        // of that type, and Distinct then removes any device found by both.
        if (!CheckEmptySearch(this.Search1)) devicesList.AddRange(this.SearchDevicesByCriteria(this.Search1));
        if (!CheckEmptySearch(this.Search2)) devicesList.AddRange(this.SearchDevicesByCriteria(this.Search2));
        if (!CheckEmptySearch(this.Search3)) devicesList.AddRange(this.SearchDevicesByCriteria(this.Search3));
        devicesList = devicesList.Distinct().ToList();
 
        // GetAddress runs after Groups was reset to an empty list above, so the helper receives
        // that empty list. ParentPanel is null unless the parent's device is a Panel, and the
        // Groups.Add call below needs it to be non-null.
        var group = new Group
        {
            Address = this.GetAddress(),
            Name = this.Name,
            ParentPanel = this.parent.Device as Panel,
            IsSoundZone = false,
            Type = this.Type,
            AutoOnInit = this.Type == EZoneExitType.GuardZoneReadiness ? EAutoOnInit.On : EAutoOnInit.On,
            IgnoreReset = this.Type == EZoneExitType.ON_OFF
        };
 
        group.ParentPanel.Groups.Add(group);
        // The group's element mirrors the group's name and address string and is linked both ways:
        // Parent is set here and the element is added to the parent's Children next.
        var logical = new LogicalElement { Group = group, Name = group.Name, Parent = this.parent, AddressString = group.AddressString };
        logical.Parent.Children.Add(logical);
 
        // Two fixed folders split the group's devices by role, and each found device is placed in
        // one of them below.
        var entryGroup = new LogicalElement { Name = ResManager.EntryDevices, GroupDevice = EGroupDevice.Entry, Parent = logical };
        var exitGroup = new LogicalElement { Name = ResManager.ExitDevices, GroupDevice = EGroupDevice.Exit, Parent = logical };
 
        logical.Children.Add(entryGroup);
        logical.Children.Add(exitGroup);
        this.Groups.Add(group);
        this.LogicalElements.AddRange(new List<LogicalElement>
        {
            logical,
            entryGroup,
            exitGroup
        });
 
        if (devicesList.Count > 0)
        {
            devicesList.ForEach(item =>
            {
                // EntryDevice instances go under the entry folder and every other device goes
                // under the exit folder. The element copies the device's name and address string.
                var logicalElement = new LogicalElement
                {
                    Device = item,
                    Name = item.Name,
                    Parent = item is EntryDevice ? entryGroup : exitGroup,
                    AddressString = item.AddressString
                };
 
                logicalElement.Parent.Children.Add(logicalElement);
                this.LogicalElements.Add(logicalElement);
            });
        }
    }
 
    /// <summary>
    /// A search counts as empty only when all five criteria are unset. Empty strings count as
    /// unset, just like null.
    /// </summary>
    private static bool CheckEmptySearch(SearchDevices searchDevices)
    {
        return searchDevices.EDeviceType == null && string.IsNullOrEmpty(searchDevices.Floor) &&
               string.IsNullOrEmpty(searchDevices.NumberRoom) && string.IsNullOrEmpty(searchDevices.NameRoom) && searchDevices.Description == null;
    }
 
    /// <summary>
    /// Applies each set criterion in turn to the pool, so only devices matching all of them
    /// survive. Floor, room number and room name compare ordinal and case-insensitive, so floor
    /// "2a" matches "2A". Type and Description use equality.
    /// </summary>
    private IEnumerable<Device> SearchDevicesByCriteria(SearchDevices searchDevices)
    {
        var foundDevices = this.devices;
        if (searchDevices.EDeviceType != null)
        {
            foundDevices = (from item in foundDevices where item.Type == searchDevices.EDeviceType select item).ToList();
        }
        if (!string.IsNullOrEmpty(searchDevices.Floor))
        {
            foundDevices = (from item in foundDevices where string.Equals(item.Floor, searchDevices.Floor, StringComparison.OrdinalIgnoreCase) select item).ToList();
        }
        if (!string.IsNullOrEmpty(searchDevices.NumberRoom))
        {
            foundDevices = (from item in foundDevices where string.Equals(item.NumberRoom, searchDevices.NumberRoom, StringComparison.OrdinalIgnoreCase) select item).ToList();
        }
        if (!string.IsNullOrEmpty(searchDevices.NameRoom))
        {
            foundDevices = (from item in foundDevices where string.Equals(item.NameRoom, searchDevices.NameRoom, StringComparison.OrdinalIgnoreCase) select item).ToList();
        }
        if (searchDevices.Description != null)
        {
            foundDevices = (from item in foundDevices where Equals(item.Description, searchDevices.Description) select item).ToList();
        }
        return foundDevices;
    }
 
    /// <summary>
    /// The address is derived by the helper from the parent element and the Groups list passed in.
    /// </summary>
    private int GetAddress()
    {
        return LogicalElementHelper.GetAddress(this.parent, this.Groups);
    }
}
