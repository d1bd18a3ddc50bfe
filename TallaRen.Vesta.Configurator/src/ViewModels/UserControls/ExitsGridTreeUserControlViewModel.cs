/*
 * Drives the exit-device grid tree in the same way as the entry grid, with its layout kept in its
 * own user setting and its category written to GeneralSetting.ExitCategory. Copy stores the
 * selected exit device in CopyElement. Paste applies it to each selected exit device whose device
 * type matches.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Properties;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class ExitsGridTreeUserControlViewModel : DeviceViewModel, ICopyPasteSettingsElement<ExitDevice>
    {
        public ExitsGridTreeUserControlViewModel(IRepositoryManager manager, IElementService elementService)
            : base(manager, elementService)
        {
            // Devices is fixed at construction to what Manager.Panels returns.
            Devices = Manager.Panels;
        }
        public override void OnWindowLoaded()
        {
            if (!string.IsNullOrEmpty(Settings.Default.ExitGridLayout))
            {
                LayoutSerializationService.Deserialize(Settings.Default.ExitGridLayout);
            }
        }

        public override void SaveLayout()
        {
            Settings.Default.ExitGridLayout = LayoutSerializationService.Serialize();
            base.SaveLayout();
        }

        public override Lazy<UserControl> RestoreSettingsControl()
        {
            // Clearing the saved layout makes the next OnWindowLoaded skip deserializing, so the
            // new control opens with its default layout. That control is created on the first
            // Lazy.Value access.
            Settings.Default.ExitGridLayout = null;
            return new Lazy<UserControl>(() => new ExitsGridTreeUserControl{DataContext = this});
        }

        public ICommand ChangeCategoryCommand =>
            new DelegateCommand<EVisibleCategory>(OnChangeCategory);

        private void OnChangeCategory(EVisibleCategory eVisibleCategory)
        {
            GeneralSetting.ExitCategory = eVisibleCategory;
        }

        /// <summary>
        /// A non-exit selection leaves CopyElement null, so paste is disabled until an exit device
        /// is copied.
        /// </summary>
        public void OnCopySettingsElementCommandExecuted() =>
            CopyElement = SelectedDevice as ExitDevice;

        public bool CanCopySettingsElementViewCommandExecute() => 
            SelectedDevice is ExitDevice;

        public void OnPasteSettingsElementCommandExecuted()
        {
            // The method group runs the full check on each item, including the device-type match,
            // so mismatched or non-exit devices in a mixed selection are skipped.
            SelectedDevices
                .Where(CanPasteSettingsElementCommandExecute)
                .ForEach(item => (item as ExitDevice)?.CopySetting(CopyElement));
        }

        public bool CanPasteSettingsElementCommandExecute() => 
            CanPasteSettingsElementCommandExecute(SelectedDevice);

        /// <summary>
        /// Order matters here. The null test on CopyElement comes first, so its DeviceType is never
        /// read when nothing is copied, and a null device fails the type test before its DeviceType
        /// is read.
        /// </summary>
        private bool CanPasteSettingsElementCommandExecute(Device device) => 
            CopyElement != null && device is ExitDevice && CopyElement.DeviceType == device.DeviceType;

        public ExitDevice CopyElement { get; set; }
        public override ObservableCollection<Device> Devices { get; }

        public override bool IsNeedDevice(Device device)
        {
            // Only active devices in an output mode (entry-exit or exit) are shown; unlike the
            // entry grid, there is no parent or Dpm filter.
            return device.Active && (device.DeviceType.Mode == EDeviceMode.EntryExit
                    || device.DeviceType.Mode == EDeviceMode.Exit);
        }
    }
}
