/*
 * Connects a device-reading window to a shared search service. It exposes the service's panel
 * list, searches the chosen COM port, and reads the configuration of the selected panels into the
 * repository manager. Both commands need the service's ComPort to be non-empty, and reading also
 * needs at least one selected panel. Cancel and CloseMutex only pass the call on to the service.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    #region Using

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Annotations;

    using DevExpress.Mvvm;

    using Models;

    using Services.Interfaces;

    using Vesta.DB;

    #endregion

    public sealed class ReadConfigurationDeviceViewModel : ViewModelBase
    {
        private readonly IRepositoryManager manager;
        private readonly ISearchService searchService;

        public ReadConfigurationDeviceViewModel(IRepositoryManager manager,
            ISearchService searchService)
        {
            this.manager = manager;
            this.searchService = searchService;
            this.SelectedPanels = new List<ReadPanel>();
        }

        public ISearchService SearchService => searchService;

        /// <summary>
        /// Nothing here fills ComPorts, so it stays null unless the caller assigns it.
        /// </summary>
        public ObservableCollection<string> ComPorts { get; set; }
        public ObservableCollection<ReadPanel> Panels => SearchService.Panels;
        public List<ReadPanel> SelectedPanels { get; set; }

        public System.Windows.Input.ICommand ReadConfigurationCommand =>
            new DelegateCommand(OnReadConfiguration, CanReadConfiguration);

        public System.Windows.Input.ICommand SearchDeviceCommand =>
            new DelegateCommand(OnSearchDevice, () => !string.IsNullOrEmpty(SearchService.ComPort));

        private void OnReadConfiguration()
        {
            SearchService.OnReadConfiguration(this.manager, this.SelectedPanels);
        }

        private void OnSearchDevice()
        {
            // Passes false to the service's search, where SearchDeviceViewModel passes true for
            // the same call.
            SearchService.OnSearchDevice(false);
        }

        private bool CanReadConfiguration()
        {
            return !string.IsNullOrEmpty(SearchService.ComPort) && SelectedPanels.Any();
        }

        public void Cancel()
        {
            SearchService.Cancel();
        }

        public void CloseMutex()
        {
            SearchService.CloseMutex();
        }
    }
}
