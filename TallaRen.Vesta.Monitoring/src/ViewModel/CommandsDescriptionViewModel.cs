/*
 * Expands the given commands into one entry per command type and splits them into action and query
 * lists for the commands description window. The expansion runs once in the constructor, and both
 * properties filter that stored list by CommandKind.
 */
namespace TallaRen.Vesta.Monitoring.ViewModel;

using TallaRen.Vesta.Common;
using Models;
using Model;
using System.Collections.Generic;
using System.Linq;

public sealed class CommandsDescriptionViewModel
{
    private readonly List<Command> expandedCommands;

    public CommandsDescriptionViewModel(IEnumerable<Command> Commands)
    {
        // ToList materializes the result once, so the filters below read a fixed list instead of
        // expanding again.
        this.expandedCommands = Commands.SelectMany(command =>
        {
            // A command with no types still appears, as a single copy with an empty type list.
            if (!command.CommandType.Any())
            {
                return new List<Command>
                {
                    new(command.Tooltip, command.Description, command.Glyph, command.CommandExecute, new List<ECommandType>(), command.CommandKind)
                };
            }

            // A command with types TestExit and TestEntry yields two entries that share tooltip,
            // glyph and handler but each carry one type and its own description.
            return command.CommandType.Select(type =>
            {
                var tooltip = command.Tooltip;
                // Only the two test types get their own resource text; any other type keeps the
                // command's description.
                var description = type switch
                {
                    ECommandType.TestExit => ResManager.StartTestExitDescription,
                    ECommandType.TestEntry => ResManager.StartTestEntryDescription,
                    _ => command.Description
                };

                return new Command(tooltip, description, command.Glyph, command.CommandExecute, new List<ECommandType> { type }, command.CommandKind);
            });
        }).ToList();
    }

    public IEnumerable<Command> ActionCommands => from c in this.expandedCommands where c.CommandKind == ECommandKind.Action select c;

    public IEnumerable<Command> QueryCommands => from c in this.expandedCommands where c.CommandKind == ECommandKind.Query select c;

    /// <summary>
    /// True when at least one query command exists.
    /// </summary>
    public bool VisibilityQueryCommands => this.QueryCommands.Any();
}
