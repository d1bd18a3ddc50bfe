/*
 * Drives the entry-device grid tree. It supplies the panel collection, decides for each device
 * whether it belongs in the grid, and keeps the grid layout in user settings. The layout is read
 * on window load, written back by SaveLayout, and cleared by RestoreSettingsControl, which also
 * builds a new view bound to this same instance. Copy and paste of settings share state through
 * CopyElement: copy stores the selected entry device, and paste applies its settings to selected
 * entry devices of the same device type.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using TallaRen.Vesta.Configurator.Properties;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class EntriesGridTreeUserControlViewModel : DeviceViewModel, ICopyPasteSettingsElement<EntryDevice>
    {
        public EntriesGridTreeUserControlViewModel(IRepositoryManager manager, IElementService elementService) 
            : base(manager, elementService)
        {
            // Devices is set once here to the collection Manager.Panels returns, and the
            // getter-only property cannot be swapped later.
            Devices = Manager.Panels;
        }

        public override ObservableCollection<Device> Devices { get; }

        public override void OnWindowLoaded()
        {
            if (!string.IsNullOrEmpty(Settings.Default.EntryGridLayout))
            {
                LayoutSerializationService.Deserialize(Settings.Default.EntryGridLayout);
            }
        }

        public override void SaveLayout()
        {
            Settings.Default.EntryGridLayout = LayoutSerializationService.Serialize();
            base.SaveLayout();
        }

        public override Lazy<UserControl> RestoreSettingsControl()
        {
            // Clearing the stored layout first means a later OnWindowLoaded finds an empty string
            // and skips deserializing, so the new control opens with its default layout. The
            // control itself is built only when the Lazy's Value is first read.
            Settings.Default.EntryGridLayout = null;
            return new Lazy<UserControl>(() => new EntriesGridTreeUserControl { DataContext = this });
        }

        public override bool IsNeedDevice(Device device)
        {
            // Only active devices in an input mode (those the XML import reads as entries) pass,
            // excluding Dpm devices and devices whose parent is a Panel or Dummy; a device without
            // a parent is not excluded by the parent checks.
            return device.Active
                && (device.DeviceType.Mode == EDeviceMode.EntryExit || device.DeviceType.Mode == EDeviceMode.Entry
                    || device.DeviceType.Mode == EDeviceMode.Detector || device.DeviceType.Mode == EDeviceMode.PowerSupply)
                && device.Type != EDeviceType.Dpm && device.Parent?.Type != EDeviceType.Panel
                && device.Parent?.Type != EDeviceType.Dummy;
        }

        /// <summary>
        /// Each read of this property builds a new command, and the chosen category is written
        /// straight into GeneralSetting.
        /// </summary>
        public ICommand ChangeCategoryCommand =>
            new DelegateCommand<EVisibleCategory>(OnChangeCategory);

        private void OnChangeCategory(EVisibleCategory eVisibleCategory)
        {
            GeneralSetting.EntryCategory = eVisibleCategory;
        }

        /// <summary>
        /// A selection that is not an EntryDevice sets CopyElement to null, which turns paste off.
        /// </summary>
        public void OnCopySettingsElementCommandExecuted() =>
            CopyElement = SelectedDevice as EntryDevice;

        public bool CanCopySettingsElementViewCommandExecute() =>
            SelectedDevice is EntryDevice;

        public void OnPasteSettingsElementCommandExecuted()
        {
            // Each selected device is checked on its own, so a mixed selection pastes only into
            // entry devices of the copied type and skips the rest.
            SelectedDevices
                .Where(item => CanPasteSettingsElementCommandExecute(item) && CopyElement.DeviceType == item.DeviceType)
                .ForEach(item => (item as EntryDevice)?.CopySetting(CopyElement));
        }

        /// <summary>
        /// The private check runs first, so a null SelectedDevice or CopyElement stops evaluation
        /// before DeviceType is read.
        /// </summary>
        public bool CanPasteSettingsElementCommandExecute() =>
            CanPasteSettingsElementCommandExecute(SelectedDevice) 
            && CopyElement.DeviceType == SelectedDevice.DeviceType;

        public EntryDevice CopyElement { get; set; }

        private bool CanPasteSettingsElementCommandExecute(Device device) => 
            CopyElement != null && device is EntryDevice;
    }
}
