/*
 * One row of the device search list, with Id and ParentId strings that link outputs and detectors
 * to their grouping parent. A row is built in one of three ways: from a scanned serial number,
 * from a grouped parent serial, or by the list view model from a stored device through the
 * parameterless constructor and object initializers. Properties raise change notifications through
 * SetValue. Setting DeviceType also reloads DeviceInfo, which SvgSourse reads. Status maps the
 * search state to one of the brushes held by DeviceListViewModel.
 */
using System.Collections.Generic;
using System.Windows.Media;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Models.Enum;
using TallaRen.Vesta.Vesta.DB;
using DevExpress.Mvvm;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class DeviceItem : ViewModelBase, ISvgImageSourse
{
	private EDeviceType deviceType;

	private string serial = null!;

	private int? address;

	private EDeviceSearchState deviceSearchState;

	private bool isAdded = true;

	public uint SerialNumber { get; set; }

	public string? Id { get; set; }

	public string? ParentId { get; set; }

	public List<DeviceItem> Children { get; set; } = new();

	public IDeviceInfo? DeviceInfo { get; set; }

	public EDeviceType DeviceType {
		get => deviceType;
		set {
			if (SetValue(ref deviceType, value))
			{
				// SetValue returns true only when the value changes, so the info lookup runs only
				// on a real type change.
				DeviceInfo = DeviceInfoHelper.DeviceInfos[DeviceType];
			}
		}
	}

	public int? Address {
		get => address;
		set => SetValue(ref address, value);
	}

	public string Serial {
		get => serial;
		set => SetValue(ref serial, value);
	}

	public EDeviceSearchState DeviceSearchState {
		get => deviceSearchState;
		set => SetValue(ref deviceSearchState, value);
	}

	public bool IsAdded {
		get => isAdded;
		set => SetValue(ref isAdded, value);
	}

	public string SvgSourse => DeviceInfo!.SvgSourse;

	/// <summary>
	/// Any state other than already added or lost, including NewDevice, falls back to the
	/// new-device brush.
	/// </summary>
	public SolidColorBrush Status =>
	DeviceSearchState switch {
		EDeviceSearchState.AlreadyAddedDevices => DeviceListViewModel.AlreadyAddedDevices,
		EDeviceSearchState.LostDevices => DeviceListViewModel.LostDevices,
		_ => DeviceListViewModel.NewDevices,
	};

	public DeviceItem()
	{

	}

	public DeviceItem(uint serialNumber, bool useExDevices)
	{
		// The format pads to eight digits, so serial 1234 becomes "00001234".
		Serial = serialNumber.ToString("00000000");
		SerialNumber = serialNumber;
		DeviceSearchState = EDeviceSearchState.NewDevice;
		var concreteType = DeviceTypeHelper.GetDeviceType(serialNumber);
		// With useExDevices, the type decoded from the serial is replaced by the ExDeviceType
		// listed in its info.
		DeviceType = useExDevices ? DeviceInfoHelper.DeviceInfos[concreteType].ExDeviceType : concreteType;
		if(DeviceType == EDeviceType.ManualCallPoint)
		{
			// Serial 12345 gives Serial "45", ParentId "Device12300" and Id "Device12345", so the
			// call point hangs under the serial rounded down to hundreds.
			Serial = (serialNumber % 100).ToString();
			ParentId = $"Device{(serialNumber / 100) * 100}";
			Id = $"Device{serialNumber}";
		}
		else if (DeviceType.IsMultiInputModule())
		{
			// Serial 12345 gives ParentId "Device1234X", which matches the Id the list view model
			// gives the shared parent of a group of ten.
			ParentId = $"Device{(serialNumber / 10)}X";
			Id = $"Device{Serial}";
		}
		else
		{
			Id = $"Device{Serial}";
		}
		// An address of 255 is treated downstream as "not set", so the add window keeps its own
		// default address.
		Address = 255;
	}

	/// <summary>
	/// Builds a grouping parent: the caller supplies the display serial, and the type is the first
	/// DeviceInfos entry whose serial range contains the number.
	/// </summary>
	public DeviceItem(string serialNumber, uint serial)
	{
		Serial = serialNumber;
		SerialNumber = serial;
		DeviceSearchState = EDeviceSearchState.NewDevice;
		DeviceType = DeviceInfoHelper.DeviceInfos.First((item) => serial >= item.Value.MinSerialNumber && serial <= item.Value.MaxSerialNumber).Key;
		Id = $"Device{Serial}";
	}
}
