/*
 * Offers one command that saves pending repository changes, logging any exception instead of
 * passing it to the caller.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    #region Using

    using System;
    using System.Windows.Input;

    using DevExpress.Mvvm;
    using DevExpress.Xpf.Grid;

    using Vesta.DB;

    #endregion

    public class ReporterViewModel : ViewModelBase
    {
        private readonly IRepositoryManager repositoryManager;

        public ReporterViewModel(IRepositoryManager repositoryManager)
        {
            this.repositoryManager = repositoryManager;
        }

        /// <summary>
        /// Each read of this property creates a new command object.
        /// </summary>
        public ICommand SaveChangesCommand => new DelegateCommand(() =>
        {
            try
            {
                this.repositoryManager.Save();
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex);
            }
        });
    }
}
