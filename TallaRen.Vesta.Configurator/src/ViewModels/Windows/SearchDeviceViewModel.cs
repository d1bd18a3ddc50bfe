/*
 * Backs a device-search window with a shared search service. It lists the machine's serial ports,
 * shows the panels the service found, searches the chosen port and reads the configuration of the
 * selected panels. Reading also passes the splash-screen service and the UseExDevices flag to the
 * service. Search needs a non-empty ComPort, and reading also needs at least one selected panel.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    #region Using

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO.Ports;
    using System.Linq;

    using Annotations;

    using DevExpress.Mvvm;

    using Models;

    using Services.Interfaces;

    using Vesta.DB;

    #endregion

    internal sealed class SearchDeviceViewModel : ViewModelBase
    {
        private readonly IRepositoryManager manager;
        private readonly ISearchService searchService;

        private bool useExDevices;

        public SearchDeviceViewModel(IRepositoryManager manager,
            ISearchService searchService)
        {
            this.manager = manager;
            this.searchService = searchService;
            // Ports are listed once, when the view model is created, so a port added later does
            // not appear.
            this.ComPorts = new ObservableCollection<string>(SerialPort.GetPortNames().ToList());
            this.SelectedPanels = new List<ReadPanel>();
        }

        public ISearchService SearchService => searchService;

        /// <summary>
        /// Looked up through GetService on each access.
        /// </summary>
        public ISplashScreenService SplashScreenService => GetService<ISplashScreenService>();
        public ObservableCollection<string> ComPorts { get; set; }
        public ObservableCollection<ReadPanel> Panels => SearchService.Panels;
        public List<ReadPanel> SelectedPanels { get; set; }

        public bool UseExDevices
        {
            get => useExDevices;
            // SetValue raises a change notification only when the value actually differs.
            set => SetValue(ref useExDevices, value);
        }

        public System.Windows.Input.ICommand ReadConfigurationCommand =>
            new DelegateCommand(OnReadConfiguration, CanReadConfiguration);

        public System.Windows.Input.ICommand SearchDeviceCommand =>
            new DelegateCommand(OnSearchDevice, () => !string.IsNullOrEmpty(SearchService.ComPort));

        public void CloseMutex()
        {
            SearchService.CloseMutex();
        }

        public void Cancel()
        {
            SearchService.Cancel();
        }

        private void OnReadConfiguration()
        {
            SearchService.OnReadConfiguration(this.manager, this.SplashScreenService,
                this.SelectedPanels, UseExDevices);
        }

        private void OnSearchDevice()
        {
            // Passes true where ReadConfigurationDeviceViewModel passes false for the same call.
            SearchService.OnSearchDevice(true);
        }

        private bool CanReadConfiguration()
        {
            return !string.IsNullOrEmpty(SearchService.ComPort) && SelectedPanels.Any();
        }
    }
}
