/*
 * Holds a copy of the caller's panels and offers an OK command that is enabled only while at least
 * one panel is marked as needing a read.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    #region Using

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Annotations;

    using Base;

    using DevExpress.Mvvm;

    using Models;

    #endregion

    internal sealed class NeedReadConfigViewModel : ViewModelBase
    {
        public NeedReadConfigViewModel([NotNull] IEnumerable<ReadPanel> readPanels)
        {
            ReadPanels = new ObservableCollection<ReadPanel>(readPanels);
        }

        public ObservableCollection<ReadPanel> ReadPanels { get; }

        [NotNull]
        public System.Windows.Input.ICommand OkCommand =>
            new DelegateCommand(null, CanExecute);

        private bool CanExecute()
        {
            // Any is false on an empty list, so with no panels the OK command stays disabled.
            return this.ReadPanels.Any(item => item.IsNeedRead);
        }
    }
}
