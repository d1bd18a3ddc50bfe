/*
 * Observable list of tactic containers that always holds an Input container and then an Output
 * container, in that order. A third, Blocked, container is appended only when a blocked name is
 * supplied. Each container is also reachable through its own property.
 */
using System.Collections.ObjectModel;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities.Base;

namespace TallaRen.Vesta.Configurator.Models
{
    public sealed class TacticContainers : ObservableCollection<TacticContainer>
    {
        public TacticContainers(string input, string output, [CanBeNull] string blocked = "")
        {
            Input = new TacticContainer { Name = input, Type = ETypeTacticElement.Input };
            Output = new TacticContainer { Name = output, Type = ETypeTacticElement.Output };
            // Adding through Items writes to the underlying list without raising
            // collection-changed events.
            Items.AddRange(new List<TacticContainer> { Input, Output });
            // A null or empty blocked name leaves Blocked null and the collection at two items.
            if (string.IsNullOrEmpty(blocked))
                return;
            Blocked = new TacticContainer { Name = blocked, Type = ETypeTacticElement.Blocked };
            Items.Add(Blocked);
        }

        public TacticContainer Input { get; set; }
        public TacticContainer Output { get; set; }
        public TacticContainer Blocked { get; set; }
    }
}
