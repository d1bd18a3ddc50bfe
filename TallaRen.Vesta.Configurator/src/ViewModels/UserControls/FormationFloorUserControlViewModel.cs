/*
 * Gives the floor formation view access to GeneralSetting, which is read through the repository
 * manager on every access rather than held here.
 */
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class FormationFloorUserControlViewModel : ElementNavBarViewModel
    {
        private readonly IRepositoryManager manager;

        public FormationFloorUserControlViewModel(IRepositoryManager manager)
        {
            this.manager = manager;
        }

        public GeneralSetting GeneralSetting => manager.GeneralSetting;
    }
}
