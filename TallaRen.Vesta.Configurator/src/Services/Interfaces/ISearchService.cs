/*
 * Contract for device search on a COM port and for reading the configuration of selected ReadPanel
 * items through a repository manager. Found panels are kept in an observable collection.
 */
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB;
using DevExpress.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TallaRen.Vesta.Configurator.Services.Interfaces
{
    public interface ISearchService
    {
        string ComPort { get; set; }

        ObservableCollection<ReadPanel> Panels { get; set; }

        bool SearchVisibility { get; set; }

        void CloseMutex();
        void OnReadConfiguration(IRepositoryManager manager, ISplashScreenService splashScreenService, List<ReadPanel> selectedPanels,
            bool useExDevices);
        /// <summary>
        /// Overload without the splash screen service and without the useExDevices flag.
        /// </summary>
        void OnReadConfiguration(IRepositoryManager manager, List<ReadPanel> selectedPanels);
        void OnSearchDevice(bool onlyPanel);
        void Cancel();
        /// <summary>
        /// Looks up an access key by serial while a splash screen service is supplied.
        /// </summary>
        string GetAccessKey(string serial, ISplashScreenService splashScreenService);
    }
}
