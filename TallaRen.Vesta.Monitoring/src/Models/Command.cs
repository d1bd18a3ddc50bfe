/*
 * An immutable description of one legend command: the constructor sets all six values and none of
 * them has a setter.
 */
using TallaRen.Vesta.Monitoring.Model;
using System.Collections.Generic;
using System.Windows.Input;

namespace TallaRen.Vesta.Monitoring.Models
{
    /// <summary>
    /// A command with its tooltip, description and glyph, as listed in the commands legend.
    /// </summary>
    public sealed class Command
    {
        public Command(string tooltip, string description, string glyph, ICommand commandExecute, List<ECommandType> commandType, ECommandKind commandKind = ECommandKind.Action)
        {
            Tooltip = tooltip;
            Description = description;
            Glyph = glyph;
            CommandExecute = commandExecute;
            CommandType = commandType;
            CommandKind = commandKind;
        }

        public string Tooltip { get; }

        public string Description { get; }

        public string Glyph { get; }

        public ICommand CommandExecute { get; }

        /// <summary>
        /// This holds the same List the constructor received, typed as a read-only sequence, so
        /// later changes a caller makes to that list show through here.
        /// </summary>
        public IEnumerable<ECommandType> CommandType { get; }

        public ECommandKind CommandKind { get; }
    }
}
