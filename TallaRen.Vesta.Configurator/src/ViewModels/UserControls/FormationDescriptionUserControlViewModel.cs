/*
 * Backs the description list by exposing the repository's descriptions and the user's selection,
 * and turning add, group add and remove commands into repository calls. Each command first asks
 * elementService for input or confirmation and stops if that returns false. On success the new
 * entity is read back from elementService.Description. Repository errors are caught and logged by
 * message only, so the command simply has no effect.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Common;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls;

public sealed class FormationDescriptionUserControlViewModel(IRepositoryManager manager, IElementService elementService)
    : ElementNavBarViewModel, IAddElement, IRemoveElement, IEditElement, IAddGroupElement
{
    /// <summary>
    /// manager is captured as a field, while elementService is used straight from the
    /// primary-constructor parameter.
    /// </summary>
    private readonly IRepositoryManager manager = manager;

    public ObservableCollection<Description> Descriptions => manager.AllDescriptions;
    public ObservableCollection<Description> SelectedDescriptions { get; set; } = [];

    /// <summary>
    /// Editing is blocked when any selected item is a default description, and an empty selection
    /// passes.
    /// </summary>
    public bool CanEditElementCommandExecute(object? grid) => 
        !SelectedDescriptions.Any(item => item.IsDefaultDescription);

    public void OnShowAddElementCommandExecuted()
    {
        if (!elementService.AddDescription(SelectedDescriptions.FirstOrDefault()))
        {
            return;
        }
        try
        {
            // This relies on AddDescription having filled elementService.Description, and
            // ClearHistory runs only if the add did not throw.
            manager.AddDescription(elementService.Description);
            App.Logger.Info("Add description " + elementService.Description.Abbreviation);
            ClearHistory();
        }
        catch (Exception e)
        {
            App.Logger.Error(e.Message);
        }
    }

    public bool CanAddElementViewCommandExecute() => 
        SelectedDescriptions.Any();

    public void OnShowRemoveElementCommandExecuted()
    {
        if (!elementService.AskConfirmForRemoveElement(ResManager.AreYouSureDeleteDescription))
        {
            return;
        }
        try
        {
            App.Logger.Info("Remove descriptions " + string.Join(", ", SelectedDescriptions
                .Select(item => item.Abbreviation)));
            // ToList hands the manager a snapshot rather than the live selection collection.
            manager.RemoveDescription(SelectedDescriptions.ToList());
        }
        catch (Exception e)
        {
            App.Logger.Error(e.Message);
        }
    }

    public string RemoveString => ResManager.Remove;

    /// <summary>
    /// All on an empty selection is true, so remove stays enabled with nothing selected.
    /// </summary>
    public bool CanRemoveElementViewCommandExecute() => 
        SelectedDescriptions.All(item => !item.IsDefaultDescription);

    public void OnShowAddGroupElementCommandExecuted()
    {
        if (!elementService.AddGroupDescription())
        {
            return;
        }
        try
        {
            manager.AddDescription(elementService.Description);
            App.Logger.Info("Add group description " + elementService.Description.Notation);
            ClearHistory();
        }
        catch (Exception e)
        {
            App.Logger.Error(e.Message);
        }
    }

    public bool CanAddGroupElementCommandExecute() => 
        true;

    /// <summary>
    /// This is a display string from ResManager, not a Description entity.
    /// </summary>
    public string Description => ResManager.GroupDescription;
}
