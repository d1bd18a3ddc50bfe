using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Xml.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.BuilderXML;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Extension;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using TallaRen.Vesta.Vesta.DB.Models;

namespace VestaDb.Tests;

/// <summary>The device catalogue and the rules keyed on device types.</summary>
public class DeviceCatalogueTests
{
    private static readonly EDeviceType[] AllTypes = Enum.GetValues<EDeviceType>();

    private static EDeviceGroup GroupOf(EDeviceType type) =>
        typeof(EDeviceType).GetField(type.ToString())!.GetCustomAttribute<DeviceGroupAttribute>()!.Group;

    [Fact]
    public void EveryTypeHasItsCatalogueEntryAndTheAttributesItsReadersNeed()
    {
        Assert.All(AllTypes, type =>
        {
            Assert.True(DeviceInfoHelper.DeviceInfos.ContainsKey(type), $"{type} has no catalogue entry");
            var field = typeof(EDeviceType).GetField(type.ToString())!;
            Assert.NotNull(field.GetCustomAttribute<DeviceGroupAttribute>());
            // The readers show the resource text the Display attribute names, and fall back to the key.
            var display = field.GetCustomAttribute<DisplayAttribute>()!;
            Assert.NotNull(typeof(ResManager).GetProperty(display.Name!));
            Assert.NotNull(typeof(ResManager).GetProperty(display.Description!));
            Assert.Equal(typeof(ResManager).GetProperty(display.Name!)!.GetValue(null), EnumHelper.GetDisplayValue(type));
        });
        // The import picks the panel model by subtype with Single, and a new panel is the default type.
        var panelSubTypes = DeviceInfoHelper.DeviceInfos.Values.Where(item => item.Mode == EDeviceMode.Panel).Select(item => item.SubType).ToList();
        Assert.Equal(panelSubTypes.Count, panelSubTypes.Distinct().Count());
        Assert.Equal(EDeviceType.Panel, default(EDeviceType));
    }

    [Fact]
    public void CreateDeviceGivesTheEntityClassEachKindNeeds()
    {
        Assert.IsType<IPTDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.Vesta_T));
        Assert.IsType<IPDDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.Vesta_S));
        Assert.IsType<IPDLDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.MscDetector));
        Assert.IsType<IPFDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.FireDetector));
        Assert.IsType<NitaDetector>(DeviceTypeHelper.CreateDevice(EDeviceType.DetektorGooid));
        Assert.IsType<AMKDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.Ampk));
        Assert.IsType<SirenDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.Display_RGB));
        Assert.IsType<Modbus>(DeviceTypeHelper.CreateDevice(EDeviceType.MODBUS));
        Assert.IsType<EntryDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.AMC1_42Entry1));
        Assert.IsType<ExitDevice>(DeviceTypeHelper.CreateDevice(EDeviceType.Output));
        Assert.IsType<Device>(DeviceTypeHelper.CreateDevice(EDeviceType.AMC1_42));

        // Across the catalogue: panels are Panel (the import casts them), the modes the XML import
        // reads as inputs are EntryDevice and outputs ExitDevice, and the type is set.
        Assert.All(AllTypes, type =>
        {
            var device = DeviceTypeHelper.CreateDevice(type);
            Assert.Equal(type, device.Type);
            switch (device.DeviceType.Mode)
            {
                case EDeviceMode.Panel:
                    Assert.IsType<Panel>(device);
                    break;
                case EDeviceMode.Entry or EDeviceMode.Detector or EDeviceMode.PowerSupply or EDeviceMode.EntryExit:
                    Assert.IsAssignableFrom<EntryDevice>(device);
                    break;
                case EDeviceMode.Exit:
                    Assert.IsAssignableFrom<ExitDevice>(device);
                    break;
            }
        });
    }

    [Fact]
    public void TypeFamiliesAgreeWithTheDeviceGroupsAndTheSerialRules()
    {
        Assert.All(AllTypes.Where(item => item.IsPowerSupply()), type => Assert.Equal(EDeviceGroup.PowerSupply, GroupOf(type)));
        Assert.All(AllTypes.Where(item => item.IsAMPC()), type => Assert.Equal(EDeviceGroup.VoltageModule, GroupOf(type)));
        Assert.All(AllTypes.Where(item => item.IsVestaDetector()), type => Assert.Equal(EDeviceGroup.Detector, GroupOf(type)));
        Assert.All(AllTypes.Where(item => item.IsDragDeviceAndChildren()), type => Assert.True(type.IsFakeDevice()));
        Assert.All(AllTypes.Where(item => item.IsAMPC()), type => Assert.True(type.IsMultiInputModule()));

        // A sub-module's serial is its module's (a multiple of ten) plus its offset, and the scan
        // turns such a serial back into the sub-module.
        Assert.All(AllTypes.Where(item => item.IsMultiInputModule()), type =>
        {
            var parents = DeviceTypeHelper.GetParentModule(type);
            Assert.NotEmpty(parents);
            Assert.All(parents, parent =>
            {
                Assert.True(parent.IsFakeDevice());
                var children = DeviceHelper.GetMultiModulesList(parent);
                Assert.Equal(children.IndexOf(type), DeviceInfoHelper.DeviceInfos[type].MinSerialNumber);
                var serial = (uint)DeviceInfoHelper.DeviceInfos[parent].MinSerialNumber + (uint)children.IndexOf(type);
                Assert.Equal(type, DeviceTypeHelper.GetDeviceType(serial));
            });
        });

        // The device search tells roots apart by serial alone: panels from 10 300 000 (the panel
        // stand-in's 10300123 among them), keyboards from 10 200 000, Modbus interfaces below;
        // and a scanned serial in a root's range is that root.
        Assert.Equal(EDeviceType.Panel, DeviceTypeHelper.GetDeviceType(10300123));
        Assert.All(AllTypes.Where(item => DeviceInfoHelper.DeviceInfos[item].IsRootDevice), type =>
        {
            var info = DeviceInfoHelper.DeviceInfos[type];
            var (min, max) = info.Mode switch
            {
                EDeviceMode.Panel => (10_300_000, int.MaxValue),
                EDeviceMode.Keyboard => (10_200_000, 10_299_999),
                _ => (100, 10_199_999)
            };
            Assert.InRange(info.MinSerialNumber, min, max);
            Assert.InRange(info.MaxSerialNumber, min, max);
            Assert.Equal(type, DeviceTypeHelper.GetDeviceType((uint)info.MinSerialNumber));
        });

        // Inputs of a module switch on in order: first has no previous, last no next.
        Assert.Null(DeviceTypeHelper.GetPreviousDevice(EDeviceType.AMC1_42Entry1));
        Assert.Equal(EDeviceType.AMC1_42Entry2, DeviceTypeHelper.GetNextDevice(EDeviceType.AMC1_42Entry1));
        Assert.Null(DeviceTypeHelper.GetNextDevice(EDeviceType.AMC1_42Entry2));
        // The case-opening button is listed only when asked for, after the outputs.
        Assert.Equal(EDeviceType.PSCaseOpeningButton, DeviceHelper.GetMultiModulesList(EDeviceType.PowerSupply315_12V_10A, true).Last());
        Assert.DoesNotContain(EDeviceType.PSCaseOpeningButton, DeviceHelper.GetMultiModulesList(EDeviceType.PowerSupply315_12V_10A));
    }

    [Fact]
    public void PanelChildrenComeBackFromTheXmlAsTheTypesTheyWentOutAs()
    {
        // As the export writes them: the XML type, and the subtype in the aux data at the address.
        var children = AllTypes.Where(item => DeviceInfoHelper.DeviceInfos[item].IsChildrenPanel).ToList();
        Assert.NotEmpty(children);
        var aux = new byte[1024];
        var devices = children.Select((type, i) =>
        {
            var info = DeviceInfoHelper.DeviceInfos[type];
            aux[DeviceHelper.CalcAuxDataIndex(i + 1)] = info.SubType;
            return $"<device id=\"{i + 1}\" serial=\"{info.MinSerialNumber}\" type=\"{info.TypeString}\" />";
        }).ToList();
        var root = XElement.Parse($"<config type=\"FP\" serial=\"10300000\" panelId=\"1\">{string.Concat(devices)}" +
                                  $"<auxData>{string.Join(" ", aux.Select(item => item.ToString("X2")))}</auxData></config>");

        Assert.Equal(children, ImportXML.GetPanelConfig(root).config!.Devices.Select(item => item.DeviceType));
    }

    [Fact]
    public void DeviceSettingForAPanelYieldsItsChildrenAsTheAddDeviceDialogExpects()
    {
        var setting = new GeneralSetting();
        var panel = (Panel)DeviceTypeHelper.CreateDevice(EDeviceType.Panel);
        panel.Address = 1;
        panel.ChangeAddressString();
        var existing = DeviceTypeHelper.CreateDevice(EDeviceType.InputModule);
        existing.Active = true;
        existing.Address = 1;
        existing.Parent = panel;
        existing.ParentPanel = panel;
        panel.Children.Add(existing);
        setting.Devices.AddRange(new[] { panel, existing });
        var settings = new ObservableCollection<DeviceSetting>();
        var roots = new List<Device> { panel };

        // As the dialog does: the module's row, then a row for each sub-module below it.
        var root = new DeviceSetting(EDeviceType.AMC1_42, 0, setting, panel, () => settings, roots, setting.Devices.ToList());
        settings.Add(root);
        DeviceHelper.GetMultiModulesList(EDeviceType.AMC1_42).ForEach(type =>
        {
            var child = new DeviceSetting(type, 0, setting, panel, () => settings, roots, setting.Devices.ToList()) { ParentId = root.Id, Parent = root };
            root.Children.Add(child);
            settings.Add(child);
        });

        // Switching the module on switches its inputs on; they take the free addresses of the
        // panel, the module (a fake device) none, and the inputs keep their serial offsets.
        root.Active = true;
        Assert.Null(root.Address);
        Assert.Equal(new int?[] { 2, 3 }, root.Children.Select(item => item.Address));
        Assert.Equal(new[] { "0", "1" }, root.Children.Select(item => item.Serial));

        // The next row the dialog adds is a clone with its own child rows.
        var clone = root.Clone("15900010");
        settings.Add(clone);
        clone.Children.ForEach(settings.Add);
        clone.Children.ForEach(item => item.UpdateAddress());
        Assert.Equal("15900010", clone.Serial);
        Assert.All(clone.Children, item => Assert.Equal(clone.Id, item.ParentId));
        Assert.Equal(new int?[] { 4, 5 }, clone.Children.Select(item => item.Address));

        // A module whose inputs are on from the start, in a dialog of its own: its rows are made
        // before they stand in the dialog, which then switches each on; they take distinct
        // addresses.
        var dialog = new List<DeviceSetting>();
        var module8 = new DeviceSetting(EDeviceType.MultiInputModule8, 0, setting, panel, () => dialog, roots, setting.Devices.ToList());
        module8.Children.AddRange(DeviceHelper.GetMultiModulesList(EDeviceType.MultiInputModule8).Select(type =>
            new DeviceSetting(type, 0, setting, panel, () => dialog, roots, setting.Devices.ToList()) { ParentId = module8.Id, Parent = module8 }));
        dialog.AddRange(module8.Children.Prepend(module8));
        dialog.ForEach(item => item.Active = item.DeviceInfo.DefaultDeviceActive);
        Assert.Equal(new int?[] { 2, 3, 4, 5 }, module8.Children.Select(item => item.Address));

        // The rows become a module with its inputs under the panel; the inputs take the module's
        // serial plus their offsets, and the module shows theirs with an X, as the import does.
        root.Serial = "15900020";
        var devices = settings.Where(item => item.Parent == null || item.Parent == root)
            .Select(item => DeviceHelper.AddModuleDevice(item, panel, EDeviceType.AMC1_42)).ToList();
        var module = devices[0];
        Assert.Equal(EDeviceType.AMC1_42, module.Type);
        Assert.Same(panel, module.Parent);
        Assert.Equal(new[] { EDeviceType.AMC1_42Entry1, EDeviceType.AMC1_42Entry2 }, module.Children.Select(item => item.Type));
        Assert.Equal(new[] { "15900020", "15900021" }, module.Children.Select(item => item.SerialNumber));
        Assert.Equal("1590002X", module.SerialNumber);
        Assert.Equal(EDeviceType.AMC1_42Entry2, DeviceTypeHelper.GetDeviceType(15900021));
        Assert.All(module.Children, item => Assert.Same(panel, item.ParentPanel));
        Assert.Equal("1.2", module.Children[0].AddressString);

        // The edit dialog's rows of an existing module come with one row for each input.
        var edited = new ObservableCollection<DeviceSetting>();
        _ = new DeviceSetting(EDeviceType.AMC1_42, 1, "1590001X", setting, () => edited, module, roots, new List<Device>());
        Assert.Equal(new[] { EDeviceType.AMC1_42, EDeviceType.AMC1_42Entry1, EDeviceType.AMC1_42Entry2 }, edited.Select(item => item.DeviceType));
        Assert.All(edited.Skip(1), item => Assert.Same(edited[0], item.Parent));
    }
}
