/*
 * Named container for one tactic element kind, holding an observable collection of entities. The
 * collection starts empty rather than null.
 */
using System.Collections.ObjectModel;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities.Base;

namespace TallaRen.Vesta.Configurator.Models
{
    public sealed class TacticContainer
    {
        public TacticContainer()
        {
            Collections = new ObservableCollection<Entity>();
        }

        public string Name { get; set; }
        public ETypeTacticElement Type { get; set; }
        public ObservableCollection<Entity> Collections { get; set; }
    }
}
