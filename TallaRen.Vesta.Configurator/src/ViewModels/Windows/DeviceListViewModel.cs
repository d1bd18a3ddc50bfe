/*
 * Compares serial numbers found by a scan with the devices stored under the root panel, and then
 * writes the devices the user chooses into the repository. The constructor fills Items once.
 * BuildModules loads the stored devices as lost, then marks scanned serials it finds as already
 * added and adds the others as new. BuildPowerSupply then groups the power-supply serials into
 * units with their outputs. Items is the shared state; lookups match on numeric SerialNumber or on
 * the Id/ParentId strings. OnAddDevices first makes sure the panel exists, then adds new checked
 * top-level items, then Vesta detectors, each through an AddDeviceWindowViewModel followed by
 * manager.AddNewDevices.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Models.Enum;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class DeviceListViewModel : ViewModelBase
{
	private readonly List<uint> serials;

	private readonly bool useExDevices;

	private readonly IRepositoryManager manager;

	private readonly string rootSerial;

	/// <summary>
	/// Each read creates a new brush (green, grey or white) for DeviceItem.Status.
	/// </summary>
	public static SolidColorBrush AlreadyAddedDevices => new(Color.FromRgb(0, byte.MaxValue, 0));

    public static SolidColorBrush LostDevices => new(Color.FromRgb(150, 150, 150));

    public static SolidColorBrush NewDevices => new(Color.FromRgb(byte.MaxValue, byte.MaxValue, byte.MaxValue));

    public DeviceListViewModel(List<uint> serials, string rootSerial, IRepositoryManager manager, bool useExDevices)
	{
		this.serials = serials;
		this.useExDevices = useExDevices;
		this.rootSerial = rootSerial;
		this.manager = manager;
		Items = new ObservableCollection<DeviceItem>();
		BuildConfiguration();
	}

	public ICommand AddDevicesCommand => new DelegateCommand(OnAddDevices);

	public ObservableCollection<DeviceItem> Items { get; set; }

	/// <summary>
	/// Power supplies and multi-input modules, whether parents or outputs, are left out of every
	/// count.
	/// </summary>
	public int CountDevices => CountNewDevices + CountAlreadyAddedDevices + CountLostDevices;

	public int CountNewDevices => Items.Count((DeviceItem item) => item.DeviceSearchState == EDeviceSearchState.NewDevice && !DeviceTypeHelper.IsPowerSupply(item.DeviceType) && !DeviceTypeHelper.IsMultiInputModule(item.DeviceType));

	public int CountLostDevices => Items.Count((DeviceItem item) => item.DeviceSearchState == EDeviceSearchState.LostDevices && !DeviceTypeHelper.IsPowerSupply(item.DeviceType) && !DeviceTypeHelper.IsMultiInputModule(item.DeviceType));

	public int CountAlreadyAddedDevices => Items.Count((DeviceItem item) => item.DeviceSearchState == EDeviceSearchState.AlreadyAddedDevices && !DeviceTypeHelper.IsPowerSupply(item.DeviceType) && !DeviceTypeHelper.IsMultiInputModule(item.DeviceType));

	private void BuildConfiguration()
	{
        // Stored devices must be in Items first, because the power-supply pass matches its roots
        // and outputs against them.
        BuildModules();
		BuildPowerSupply(EDeviceType.PowerSupply315_12V_10A, 5);
		BuildPowerSupply(EDeviceType.PowerSupply315_12V_4A, 3);
    }

    private void BuildModules()
	{
        var rootDevice = manager.Panels.FirstOrDefault((item) => item.SerialNumber == rootSerial);
        if(rootDevice != null)
        {
            // Walks the whole stored tree, skipping the root and devices whose State is false. The
            // stable bool sort puts deeper devices before direct children of the root, so a
            // parent's Children lookup finds descendants that were already added.
            EnumerableEx.Return(rootDevice)
                        .Expand((item) => item.Children)
                        .Where(item => item.SerialNumber != rootSerial && item.State)
                        .OrderBy((item) => item.Parent!.SerialNumber == rootSerial)
                        .ForEach((TallaRen.Vesta.Vesta.DB.Entities.Devices.Device item) =>
                        {
                            DeviceItem newItem = new()
                            {
                                DeviceType = item.Type,
                                Serial = item.SerialNumber ?? "",
                                DeviceSearchState = EDeviceSearchState.LostDevices,
                                Id = DeviceTypeHelper.IsVestaDetectorChild(item.Type) ? $"Device{Convert.ToInt32(item.Parent!.SerialNumber) + Convert.ToInt32(item.SerialNumber)}" : $"Device{item.SerialNumber}",
                                ParentId = $"Device{item.Parent!.SerialNumber}",
                                SerialNumber = DeviceTypeHelper.IsVestaDetectorChild(item.Type) ? Convert.ToUInt32(item.Parent!.SerialNumber) + Convert.ToUInt32(item.SerialNumber) : Convert.ToUInt32(item.SerialNumber!.Replace("X", "0")),
                                Address = item.Address,
								Children = Items.Where((c) => c.ParentId == $"Device{item.SerialNumber}").ToList(),
                            };
                            Items.Add(newItem);
                        });
        }
        // Serials in either power-supply range are excluded here and handled by BuildPowerSupply.
        serials.Where((item) => (item < DeviceInfoHelper.DeviceInfos[EDeviceType.PowerSupply315_12V_10A].MinSerialNumber || item > DeviceInfoHelper.DeviceInfos[EDeviceType.PowerSupply315_12V_10A].MaxSerialNumber) && (item < DeviceInfoHelper.DeviceInfos[EDeviceType.PowerSupply315_12V_4A].MinSerialNumber || item > DeviceInfoHelper.DeviceInfos[EDeviceType.PowerSupply315_12V_4A].MaxSerialNumber))
        .ForEach((item) =>
        {
            var device = Items.FirstOrDefault(di => di.SerialNumber == item);
            if (device != null)
            {
                // A scanned serial that matches a stored device turns that lost row into already
                // added.
                device.DeviceSearchState = EDeviceSearchState.AlreadyAddedDevices;
            }
            else if (DeviceTypeHelper.IsMultiInputModule(item.GetDeviceType()))
            {
                // One parent is shared by each group of ten serials, for example 12341 to 12349
                // under Device1234X, and it is created on first use.
                DeviceItem parent1 = Items.FirstOrDefault((it) => it.Id == $"Device{item / 10}X");
                if (parent1 == null)
                {
                    Items.Add(parent1 = new DeviceItem($"{item / 10}X", item));
                }

                DeviceItem child = new DeviceItem(item, useExDevices);
                if (child.DeviceType == EDeviceType.MultiInputModule4)
                {
                    // A four-input output upgrades the shared parent to an eight-input type;
                    // setting the type reloads its DeviceInfo.
                    parent1.DeviceType = useExDevices ? EDeviceType.MultiInputModule8 : EDeviceType.MultiInputModule8Legacy;
                }

                parent1.Children.Add(child);
				// The output is listed both under its parent and in Items. Its ParentId keeps it
				// out of the top-level pass in OnAddDevices.
				Items.Add(child);
            }
            else
            {
                Items.Add(new DeviceItem(item, useExDevices));
            }
        });
	}

	private void BuildPowerSupply(EDeviceType rootType, int chunk)
	{
        // Serials in the type's range are split into chunks of chunk size, and each chunk is one
        // unit identified by its first serial.
        serials.Where((item) => item >= DeviceInfoHelper.DeviceInfos[rootType].MinSerialNumber && item <= DeviceInfoHelper.DeviceInfos[rootType].MaxSerialNumber).Chunk(chunk)
            .ForEach((item) =>
            {
                // A first serial of 12341 looks for a stored root of 12340, which is the value
                // BuildModules derives from "1234X".
                var root = Items.FirstOrDefault(di => di.SerialNumber == (item[0] / 10) * 10);
                if (root != null)
                {
                    root.DeviceSearchState = EDeviceSearchState.AlreadyAddedDevices;
                }
                else
                {
                    root = new DeviceItem()
                    {
                        DeviceType = rootType,
                        Serial = $"{item[0] / 10}X",
                        DeviceSearchState = EDeviceSearchState.NewDevice,
                        Id = $"RootDevice{item[0]}",
                    };
                    Items.Add(root);
                }

                // The expected serial of each output is the unit's first serial plus that output
                // type's MinSerialNumber.
                DeviceHelper.GetMultiModulesList(rootType, true).ForEach((it) =>
                {
                    var info = DeviceInfoHelper.DeviceInfos[it];
                    var serialNumber = item[0] + (uint)info.MinSerialNumber;
                    var device = Items.FirstOrDefault(di => di.SerialNumber == serialNumber);
                    if (device != null)
                    {
                        device.DeviceSearchState = EDeviceSearchState.AlreadyAddedDevices;
                    }
                    else
                    {
						// Missing outputs are created only under a new root; a root that already
						// exists gets no new output rows.
						if(root.DeviceSearchState == EDeviceSearchState.NewDevice)
						{
							DeviceItem child = new()
							{
								DeviceType = it,
								Serial = $"{serialNumber}",
								DeviceSearchState = EDeviceSearchState.NewDevice,
								Id = $"Device{serialNumber}",
								ParentId = root.Id,
								Address = 255,
								SerialNumber = serialNumber,
							};
							root.Children.Add(child);
							Items.Add(child);
						}
                    }
                }
                );
            }
        );
	}

	private void OnAddDevices()
	{
		var panel = manager.Panels.FirstOrDefault((item) => item.SerialNumber == rootSerial);
		if (panel == null)
		{
			// If the panel is absent, it is created first with the device type whose Type is the
			// default value, and it is given rootSerial.
			AddDeviceWindowViewModel dev = new(null, manager);
			dev.SelectedDeviceType = dev.DeviceTypes.First((it) => it.Type == default);

			dev.DeviceSettings.ForEach((it) => it.Serial = rootSerial);
			dev.AddDeviceCommand.Execute(null);
			manager.AddNewDevices(dev.Devices!);
			panel = dev.Devices!.First();
		}
			

		// Only new, checked rows without a parent are added here; their children travel in through
		// the window settings.
		Items.Where((item) => string.IsNullOrEmpty(item.ParentId)).ForEach((dev) =>
		{
			if(dev.DeviceSearchState != EDeviceSearchState.NewDevice || !dev.IsAdded)
			{
				return;
			}
			AddDeviceWindowViewModel w = new(panel, manager);
			w.SelectedDeviceType = w.DeviceTypes.FirstOrDefault((it) => it.Type == dev!.DeviceType);
			if (dev.DeviceType is EDeviceType.PowerSupply or EDeviceType.PowerSupply315_12V_10A)
			{
				w.DeviceSettings.ForEach((item) =>
				{
					// The case button is passed as a flag. It is excluded from the output count
					// that picks the mode.
					item.PSCaseOpening = dev.Children.Any((i) => i.IsAdded && i.DeviceType == EDeviceType.PSCaseOpeningButton);
					// Counting selected outputs without the case button gives the three-address
					// mode for 3, the four-address mode for 4, and the one-address mode otherwise.
					item.PowerSupplyMode = dev.Children.Where(it => it.DeviceType != EDeviceType.PSCaseOpeningButton && it.IsAdded).Count() switch
					{
						3 => EPowerSupplyMode.Three,
						4 => EPowerSupplyMode.Four,
						_ => EPowerSupplyMode.One,
					};
					item.Serial = dev.Children.First().Serial;
				});
			}
			else
			{
				if (dev.DeviceType.IsFakeDevice())
				{
					// Settings rows are matched to this item's children by type. A row with no
					// matching child is deactivated, and a row with a match takes its serial,
					// checked state and any address other than 255.
					w.DeviceSettings.Where((item) => string.IsNullOrEmpty(item.ParentId)).ForEach((it) =>
				   {
					   it.Active = true;
					   it.Children.ForEach(i =>
					   {
						   DeviceItem? exDev = dev.Children.FirstOrDefault((ch) => ch.DeviceType == i.DeviceType);
						   if (exDev == null)
						   {
							   i.Active = false;
							   return;
						   }
						   i.Serial = exDev.Serial;
						   i.Active = exDev.IsAdded;
						   if (exDev.Address != 255)
						   {
							   i.Address = exDev.Address;
						   }
					   });
				   });
				}
				else
				{
					w.DeviceSettings.ForEach((item) =>
					{
						item.Serial = dev.Serial;
						// 255 means no address was set, so the window's default is kept.
						item.Address = dev.Address != 255 ? dev.Address : item.Address;
					});
				}
			}

			w.AddDeviceCommand.Execute(null);
			manager.AddNewDevices(w.Devices!);
		});

		// Runs after the top-level pass because each detector's parent is looked up by its serial
		// rounded down to hundreds (12345 gives "12300"), and First requires that device to exist
		// in AllDevices.
		Items.Where((it) => it.DeviceType.IsVestaDetector() && it.DeviceType != EDeviceType.VestaManualCallPointSignal).ForEach(
			(dev) =>
			{
				if (dev.DeviceSearchState != EDeviceSearchState.NewDevice || !dev.IsAdded)
				{
					return;
				}
				string cmSerial = ((dev.SerialNumber / 100) * 100).ToString();
				AddDeviceWindowViewModel w = new(manager.AllDevices.First((i) => i.SerialNumber == cmSerial), manager);
				w.SelectedDeviceType = w.DeviceTypes.First((it) => it.Type == dev.DeviceType);
				w.DeviceSettings.ForEach((item) =>
				{
					item.Serial = dev.Serial;
					item.Address = dev.Address != 255 ? dev.Address : item.Address;
				});
				w.AddDeviceCommand.Execute(null);
				manager.AddNewDevices(w.Devices!);
			}
		);
	}
}
