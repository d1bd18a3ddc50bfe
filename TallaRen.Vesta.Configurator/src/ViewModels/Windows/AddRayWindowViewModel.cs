/*
 * View model for a window that adds one or more rays under a logical element and fills them with
 * child elements for matching devices. The constructor fills the pick lists and takes a snapshot
 * of the candidate devices from the parent's device tree. The add command merges up to three sets
 * of search criteria and groups the matches by signal type and, if asked, by room. It creates a
 * ray for each group, attaches it to the parent's panel and puts a logical element for it under
 * the parent, with one child element per device. Long detector lists can be split over extra rays.
 * The created rays and elements are left in Rays and LogicalElements for the caller to read after
 * the command has run.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

public sealed class AddRayWindowViewModel : ViewModelBase
{
    /// <summary>
    /// Candidate devices, computed once in the constructor. Every search filters this list, and it
    /// is used whole when all searches are empty and a room grouping is on.
    /// </summary>
    private readonly List<Device> devices;
    private readonly LogicalElement parent;
    private bool isAutoCreateZoneMore32;
    private bool isFormZoneByName;
    private bool isFormZoneByNumberRoom;
    private string name;
    /// <summary>
    /// Three independent criteria sets. Their matches are unioned, and inside one set every filled
    /// field must match.
    /// </summary>
    private SearchDevices search1 = new();
    private SearchDevices search2 = new();
    private SearchDevices search3 = new();
    private ICommand? addElementCommand;

    public AddRayWindowViewModel(LogicalElement parent, IRepositoryManager manager)
    {
        this.parent = parent;
        // Floor choices come from the general settings, not from the devices found.
        Floors = TallaRen.Vesta.Vesta.DB.EntitiesHelper.DeviceHelper.GetFloors(manager.GeneralSetting);
        // Lists the entry (loop device) and detector types, leaving out DetektorGooid. This matches
        // the filter in GetDevices.
        DeviceTypes = new ObservableCollection<EDeviceType>(DeviceInfoHelper.DeviceInfos.Where(item => item.Value.Mode == EDeviceMode.Entry || item.Value.Mode == EDeviceMode.Detector && item.Key != EDeviceType.DetektorGooid).Select(item => item.Key));
        // Must run after the parent field is set, because GetDevices reads the parent's device.
        devices = this.GetDevices();
        FullDescriptions = new ObservableCollection<Description>(manager.AllDescriptions);
        // Only descriptions that have a parent are offered for picking, while FullDescriptions
        // keeps all of them.
        Descriptions = new ObservableCollection<Description>(FullDescriptions.Where(item => item.Parent is not null));
    }

    /// <summary>
    /// Output of the last command run. It is reset to a new empty list each time the command
    /// executes.
    /// </summary>
    public List<Ray>? Rays { get; private set; }

    public List<LogicalElement>? LogicalElements { get; private set; }

    public string? Name
    {
        get => name;
        set => SetValue(ref name, value);
    }

    public SearchDevices Search1
    {
        get => search1;
        set => SetValue(ref search1, value);
    }

    public SearchDevices Search2
    {
        get => search2;
        set => SetValue(ref search2, value);
    }

    public SearchDevices Search3
    {
        get => search3;
        set => SetValue(ref search3, value);
    }

    public ObservableCollection<EDeviceType> DeviceTypes { get; set; }

    public ObservableCollection<string> Floors { get; set; }

    public ObservableCollection<Description> FullDescriptions { get; set; }

    public ObservableCollection<Description> Descriptions { get; set; }

    public bool IsAutoCreateZoneMore32
    {
        get => isAutoCreateZoneMore32;
        set => SetValue(ref isAutoCreateZoneMore32, value);
    }

    public bool IsFormZoneByName
    {
        get => isFormZoneByName;
        set
        {
            // SetValue returns true only when the value changed. Switching this on clears the
            // room-number grouping, so at most one grouping is on, while switching it off leaves
            // the other one alone.
            if (SetValue(ref isFormZoneByName, value) && IsFormZoneByName)
            {
                IsFormZoneByNumberRoom = false;
            }
        }
    }

    public bool IsFormZoneByNumberRoom
    {
        get => isFormZoneByNumberRoom;
        set
        {
            if (SetValue(ref isFormZoneByNumberRoom, value) && IsFormZoneByNumberRoom)
            {
                IsFormZoneByName = false;
            }
        }
    }

    /// <summary>
    /// Created lazily on first access. It can run only while Name is non-empty, since every ray
    /// name is built from it.
    /// </summary>
    public ICommand AddElementCommand => addElementCommand ??= new DelegateCommand(OnAddElementCommandExecuted, CanAddElementCommandExecute);

    /// <summary>
    /// Walks the whole device tree below the parent's device, the root included. It keeps active
    /// devices in a good state with room for logical elements, of entry or detector
    /// kind, that are EntryDevice with the default entry type.
    /// </summary>
    private List<Device> GetDevices()
    {
        // With no device on the parent there are no candidates, so every run ends in the
        // single-ray path.
        if (this.parent.Device is null)
            return [];
        return EnumerableEx.Return(this.parent.Device)
            .Expand(item => item.Children)
            .Where(item => item.Active
                           && item.State
                           && item.LogicalElements.Count < item.MaxLogicalElement
                           && (item.DeviceType.Mode == EDeviceMode.Entry
                               || item.DeviceType.Mode == EDeviceMode.Detector && item.Type != EDeviceType.DetektorGooid)
                           && item is EntryDevice entryDevice
                           && entryDevice.TypeEntry == default(ETypeEntry)).ToList();
    }

    private bool CanAddElementCommandExecute() => !string.IsNullOrEmpty(Name);

    private void OnAddElementCommandExecuted()
    {
        Rays = [];
        LogicalElements = [];
        List<Device> searchDevices = [];

        // Matches from the three searches are appended in turn and duplicates removed, so a
        // device that fits two searches is added once.
        if (CheckEmptySearch(Search1) == false)
            searchDevices.AddRange(SearchDevicesByCriteria(Search1));

        if (CheckEmptySearch(Search2) == false)
            searchDevices.AddRange(SearchDevicesByCriteria(Search2));

        if (CheckEmptySearch(Search3) == false)
            searchDevices.AddRange(SearchDevicesByCriteria(Search3));

        searchDevices = searchDevices.Distinct().ToList();

        // With all three searches empty, candidates are taken only when a room grouping is on.
        // Otherwise the list stays empty and one empty ray is made.
        if (CheckEmptySearch(Search1) && CheckEmptySearch(Search2) && CheckEmptySearch(Search3))
        {
            if (IsFormZoneByName || IsFormZoneByNumberRoom)
                searchDevices.AddRange(devices);
        }

        // Also reached when criteria are set but nothing matches. A ray named exactly Name is then
        // created with no device children.
        if (searchDevices.Count == 0)
        {
            var ray = this.AddRay(this.Name);
            var logicalElementRay = new LogicalElement
            {
                Ray = ray,
                Name = ray.Name,
                Parent = this.parent,
                AddressString = ray.AddressString
            };

            logicalElementRay.Parent.Children.Add(logicalElementRay);
            Rays?.Add(ray);
            LogicalElements?.Add(logicalElementRay);
            return;
        }

        // Each signal type gets its own ray or rays. Inside the lambda, return ends only the
        // current group.
        searchDevices.GroupBy(item => (item as EntryDevice)?.TypeSignal).ForEach(item =>
        {
            // Only the first ray takes Name as it is. For later rays the current ray count is
            // appended, for example "R", then "R1", "R2".
            var ray = Rays?.Count > 0 ? this.AddRay($"{Name}{Rays.Count}") : this.AddRay(Name);
            var logicalElementRay = new LogicalElement
            {
                Ray = ray,
                Name = ray.Name,
                Parent = this.parent,
                AddressString = ray.AddressString
            };
            logicalElementRay.Parent.Children.Add(logicalElementRay);
            Rays?.Add(ray);
            LogicalElements?.Add(logicalElementRay);

            if (IsFormZoneByName || IsFormZoneByNumberRoom)
            {
                // The key is the room name when grouping by name and the room number otherwise,
                // lowercased so that case is ignored. Devices with no value share one null-key
                // group. Groups keep the order in which they first appear.
                var list = item.AsEnumerable().GroupBy(it => IsFormZoneByName == false ? it.NumberRoom?.ToLowerInvariant() : it.NameRoom?.ToLowerInvariant()).ToList();
                // The first room group goes onto the ray already made for this signal type, and
                // each further room group gets a new ray. For example, type A in rooms 101 and 102
                // and type B in room 101 give rays R, R1 and R2.
                this.BuildLogicalElementsGroups(list.First().ToList(), logicalElementRay);
                list.Remove(list.First());
                while (list.Count > 0)
                {
                    var newRay = this.AddRay($"{Name}{Rays!.Count}");
                    var newLogicalElementRay = new LogicalElement
                    {
                        Ray = newRay,
                        Name = newRay.Name,
                        Parent = this.parent,
                        AddressString = newRay.AddressString
                    };

                    newLogicalElementRay.Parent.Children.Add(newLogicalElementRay);
                    Rays.Add(newRay);
                    LogicalElements?.Add(newLogicalElementRay);
                    this.BuildLogicalElementsGroups(list.First().ToList(), newLogicalElementRay);
                    list.Remove(list.First());
                }

                // Skips the plain build below, because every room group was already placed.
                return;
            }

            this.BuildLogicalElementsGroups(item.ToList(), logicalElementRay);
        });
    }

    private void BuildLogicalElementsGroups(List<Device> searchDevices, LogicalElement firstLogicalElement)
    {
        // The first batch of detectors goes under firstLogicalElement, and each leftover batch
        // gets a new ray under the parent. With a limit of 32, 70 detectors would land as 32, 32
        // and 6.
        if (IsAutoCreateZoneMore32)
        {
            // Entry devices do not count toward the 32 limit. All of them stay on the first ray,
            // and only detectors are spread over the extra rays.
            searchDevices.Where(item => item.DeviceType.Mode == EDeviceMode.Entry).ForEach(item =>
            {
                var logicalElement = new LogicalElement
                {
                    Device = item,
                    Name = item.Name,
                    Parent = firstLogicalElement,
                    AddressString = item.AddressString
                };
                logicalElement.Parent.Children.Add(logicalElement);
                LogicalElements?.Add(logicalElement);
            });

            List<Device> detectorList = [];
            searchDevices.Where(item => item.DeviceType.Mode is EDeviceMode.Detector).ToList()
                .ForEach(item => detectorList.Add(item));
            detectorList = this.BuildLogicalElements(detectorList, firstLogicalElement);
            while (detectorList.Count > 0)
            {
                // The name uses the count before this ray is added. After two rays it is Name plus
                // "2".
                var ray = this.AddRay($"{Name}{Rays?.Count}");
                var logicalElement = new LogicalElement
                {
                    Ray = ray,
                    Name = ray.Name,
                    Parent = this.parent,
                    AddressString = ray.AddressString
                };
                Rays?.Add(ray);
                logicalElement.Parent.Children.Add(logicalElement);
                LogicalElements?.Add(logicalElement);
                detectorList = this.BuildLogicalElements(detectorList, logicalElement);
            }

            return;
        }

        // Without splitting, every device becomes a direct child of the given element, however
        // many there are.
        searchDevices.ForEach(item =>
        {
            var logicalElement = new LogicalElement
            {
                Device = item,
                Name = item.Name,
                Parent = firstLogicalElement,
                AddressString = item.AddressString
            };
            logicalElement.Parent.Children.Add(logicalElement);
            LogicalElements?.Add(logicalElement);
        });
    }

    /// <summary>
    /// Precondition: the parent's device must be a Panel, otherwise ParentPanel is null and the Add
    /// below throws. The ray is registered on the panel here, but callers add it to Rays
    /// themselves.
    /// </summary>
    private Ray AddRay(string nameRay)
    {
        Ray ray = new()
        {
            ERayType = default(ERayType),
            Address = this.GetAddress(),
            Name = nameRay,
            ParentPanel = this.parent.Device as Panel
        };
        ray.ParentPanel!.Rays.Add(ray);
        return ray;
    }

    /// <summary>
    /// A null or empty string counts as unset. The search is empty only when all five criteria are
    /// unset.
    /// </summary>
    private static bool CheckEmptySearch(SearchDevices? searchDevices)
    {
        return searchDevices!.EDeviceType is null && string.IsNullOrEmpty(searchDevices.Floor) && string.IsNullOrEmpty(searchDevices.NumberRoom) &&
               string.IsNullOrEmpty(searchDevices.NameRoom) && searchDevices.Description is null;
    }

    private IEnumerable<Device> SearchDevicesByCriteria(SearchDevices searchDevices)
    {
        // Every filled criterion narrows the list in turn, so the criteria combine with AND. Text
        // fields are compared ordinally and case-insensitively.
        var searchList = this.devices;

        if (searchDevices.EDeviceType is not null)
            searchList = searchList.Where(item => item.Type == searchDevices.EDeviceType).ToList();

        if (!string.IsNullOrEmpty(searchDevices.Floor))
            searchList = searchList.Where(item => string.Equals(item.Floor, searchDevices.Floor, StringComparison.OrdinalIgnoreCase)).ToList();

        // The field chosen for room grouping is not used as a filter, so a search is not narrowed
        // to one room of that kind, and the rooms are split into rays afterward.
        if (IsFormZoneByNumberRoom is false)
            if (!string.IsNullOrEmpty(searchDevices.NumberRoom))
                searchList = searchList.Where(item => string.Equals(item.NumberRoom, searchDevices.NumberRoom, StringComparison.OrdinalIgnoreCase)).ToList();

        if (IsFormZoneByName is false)
            if (!string.IsNullOrEmpty(searchDevices.NameRoom))
                searchList = searchList.Where(item => string.Equals(item.NameRoom, searchDevices.NameRoom, StringComparison.OrdinalIgnoreCase)).ToList();

        if (searchDevices.Description is not null)
            searchList = searchList.Where(item => Equals(item.Description, searchDevices.Description)).ToList();

        return searchList;
    }

    /// <summary>
    /// Moves up to Ray.MaxDevicesInZone devices from the front of the list under the given element.
    /// It returns the same list, now holding only the rest, which lets callers loop until it is
    /// empty.
    /// </summary>
    private List<Device> BuildLogicalElements(List<Device> searchDeviceList, LogicalElement logicalElement)
    {
        searchDeviceList
            .Take(Ray.MaxDevicesInZone).ToList()
            .ForEach(item =>
            {
                var childElement = new LogicalElement
                {
                    Device = item,
                    Name = item.Name,
                    Parent = logicalElement,
                    AddressString = item.AddressString
                };
                childElement.Parent.Children.Add(childElement);
                LogicalElements?.Add(childElement);
                // Removes the first equal item. The input was already made distinct, so this is
                // the device that was just placed.
                searchDeviceList.Remove(item);
            });
        return searchDeviceList;
    }

    private int? GetAddress()
    {
        // Passes the parent and the rays created so far in this run.
        return LogicalElementHelper.GetAddress(this.parent, this.Rays);
    }
}
