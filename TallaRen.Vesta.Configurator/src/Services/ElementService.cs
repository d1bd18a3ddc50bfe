/*
 * Opens the modal dialogs used to add or edit configuration elements and hands their results back
 * to the caller. Each method builds a view model, sets it as the DataContext of a new window and
 * shows that window through the dialog service. Only a true dialog result copies the view model's
 * output into a public property of this service and returns true. Callers read Rays,
 * LogicalElements, Groups, Devices, Description, Device, Tactic or AccessKey right after a true
 * return, because later calls overwrite them and a cancelled dialog leaves the old values in
 * place.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB;

namespace TallaRen.Vesta.Configurator.Services;

internal sealed class ElementService : IElementService
{
    #region Поля

    /// <summary>
    /// Not used by the service itself; it is passed on to the view models that need it.
    /// </summary>
    private readonly IRepositoryManager _manager;
    private readonly IDialogService     _dialogService;

    #endregion

    #region Конструкторы

    public ElementService( IRepositoryManager manager, IDialogService dialogService )
    {
        _manager       = manager;
        _dialogService = dialogService;
    }

    #endregion

    #region Declared in interface

    /// <summary>
    /// Explicit interface member, so it is reachable only through IElementService; it returns the
    /// answer from Ask.RealyAskAreYouSure unchanged.
    /// </summary>
    bool IElementService.AskConfirmForRemoveElement( string message )
    {
        return Ask.RealyAskAreYouSure( message );
    }

    public bool AddPartition( LogicalElement parent )
    {
        var addPartitionVm = new AddPartitionWindowViewModel( parent, _manager );
        var window = new AddPartitionWindow { DataContext = addPartitionVm };
        // ShowDialog returns bool?, so both false and null (window closed) count as a cancel and
        // leave every property as it was.
        var responce = _dialogService.ShowDialog( window );

        if ( responce != true )
            return false;

        // AddPartition, AddRayElement and AddGroupElement all write LogicalElements, so it holds
        // only the result of whichever succeeded last.
        Rays = addPartitionVm.Rays;
        LogicalElements = addPartitionVm.LogicalElements;
        return true;
    }

    /// <summary>
    /// A device whose type reports IsFakeDevice opens the edit dialog for that device; any other
    /// device, and null, opens the add dialog with selectedDevice passed as its starting point.
    /// </summary>
    bool IElementService.AddDevice( Device selectedDevice )
    {
        // The null check comes first so that Type is never read from a null device.
        if ( selectedDevice != null && selectedDevice.Type.IsFakeDevice() )
        {
            var editDeviceVm = new EditDeviceViewModel( selectedDevice, _manager );
            var editDeviceWindow = new EditDeviceWindow { DataContext = editDeviceVm };

            bool? editDeviceResponce = _dialogService.ShowDialog( editDeviceWindow );

            if ( editDeviceResponce != true )
                return false;

            Devices = editDeviceVm.Devices;
            return true;
        }
        else
        {
            var addDeviceVm = new AddDeviceWindowViewModel( selectedDevice, _manager );
            var addDeviceWindow = new AddDeviceWindow { DataContext = addDeviceVm };
            bool? responce = _dialogService.ShowDialog( addDeviceWindow );

            if( responce != true )
                return false;

            Devices = addDeviceVm.Devices;
            return true;
        }

    }

    /// <summary>
    /// Set by either branch of AddDevice, from the edit or the add view model.
    /// </summary>
    public List<Device> Devices { get; set; }

    public bool AddDescription( Description description )
    {
        var addDescriptionVm = new AddDescriptionWindowViewModel( description );
        var addDescriptionWindow = new AddDescriptionWindow { DataContext = addDescriptionVm };
        var responce = _dialogService.ShowDialog( addDescriptionWindow );

        if( responce != true )
            return false;

        // AddDescription and AddGroupDescription share this property, so the last confirmed dialog
        // wins.
        Description = addDescriptionVm.Description;
        return true;
    }

    public bool AddGroupDescription()
    {
        var addGroupDescriptionVm = new AddGroupDescriptionViewModel();
        var addGroupDescriptionWindow = new AddGroupDescriptionWindow { DataContext = addGroupDescriptionVm };
        var responce = _dialogService.ShowDialog( addGroupDescriptionWindow );

        if( responce != true )
            return false;

        Description =  addGroupDescriptionVm.Description;
        return true;
    }

    public Description Description { get; set; }
    public bool EditExitSettings( [NotNull] Device selectedDevice )
    {
        // The dialog edits an AMKDevice; EditExitSettingCommand is offered only for one.
        var locationVm = new EditAdditionalSettingsExitViewModel( (AMKDevice)selectedDevice );
        var locationWindow = new EditAdditionalSettingsExit { DataContext = locationVm };

        bool? editDeviceResponce = _dialogService.ShowDialog( locationWindow );

        if ( editDeviceResponce != true )
            return false;

        // On confirmation Device takes whatever the view model exposes; on cancel it keeps its
        // earlier value.
        Device = locationVm.Device;
        return true;
    }

    public Device Device { get; set; }
    public bool AddRayElement( LogicalElement parent )
    {
        var addRayVm = new AddRayWindowViewModel( parent, _manager );
        var addRayWindow = new AddRayWindow { DataContext = addRayVm };
        var responce = _dialogService.ShowDialog( addRayWindow );

        if (responce != true)
            return false;

        Rays = addRayVm.Rays;
        LogicalElements = addRayVm.LogicalElements;
        return true;
    }

    public List<Ray> Rays { get; set; }

    public List<LogicalElement> LogicalElements { get; set; }

    public List<Group> Groups { get; set; }
    /// <summary>
    /// Fills Groups and LogicalElements from the view model, the same way AddRayElement fills Rays
    /// and LogicalElements.
    /// </summary>
    public bool AddGroupElement( LogicalElement parent )
    {
        var addGroupVm = new AddGroupWindowViewModel( parent, _manager );
        var addGroupWindow = new AddGroupWindow { DataContext = addGroupVm };
        var responce = _dialogService.ShowDialog( addGroupWindow );

        if (responce != true)
            return false;

        Groups = addGroupVm.Groups;
        LogicalElements = addGroupVm.LogicalElements;
        return true;
    }

    public Tactic Tactic { get; set; }
    /// <summary>
    /// isGlobal goes to the view model and also picks the window: false shows AddTacticWindow, true
    /// shows AddGlobalTacticWindow, and both bind to the same view model.
    /// </summary>
    public bool AddTacticElement( Panel device, bool isGlobal )
    {
        var addTacticVm = new AddTacticViewModel( device, _manager, isGlobal );

        // Declared as the shared base type so that either window can be assigned to it.
        DevExpress.Xpf.Core.ThemedWindow addTacticWindow = null;

        if ( !isGlobal )
        {
            addTacticWindow = new AddTacticWindow { DataContext = addTacticVm };
        }
        else
        {
            addTacticWindow = new AddGlobalTacticWindow { DataContext = addTacticVm };
        }
        var result = _dialogService.ShowDialog( addTacticWindow );

        if ( result != true )
            return false;

        Tactic = addTacticVm.Tactic;
        return true;
    }

    public bool AddAccessKeyElement( ObservableCollection<LogicalElement> rays, ObservableCollection<LogicalElement> groups, ObservableCollection<LogicalElement> entries, ObservableCollection<LogicalElement> exits, ISearchService searchService, IRepositoryManager manager )
    {
        return false;
    }

    public AccessKey AccessKey { get; set; }

    public bool AddAccessKeyElement( ObservableCollection<LogicalElement> rays, ObservableCollection<LogicalElement> groups, ObservableCollection<LogicalElement> entries, ObservableCollection<LogicalElement> exits, ISearchService searchService )
    {
        var addAccessKeyVm = new AddAccessKeyViewModel( rays, groups, entries, exits, searchService, _manager );
        var addGroupWindow = new AddAccessKeyWindow { DataContext = addAccessKeyVm };
        var result = _dialogService.ShowDialog( addGroupWindow );

        // On cancel, the view model's Cansel and then CloseMutex are called before returning
        // false; on confirmation neither is called here.
        if ( result != true )
        {
            addAccessKeyVm.Cansel();
            addAccessKeyVm.CloseMutex();
            return false;
        }

        AccessKey = addAccessKeyVm.AccessKey;
        return true;
    }

    /// <summary>
    /// On confirmation, null font size or orientation values are turned into their defaults. For
    /// example, a null FontSize gives 0, so the result (true, 0, …) can come from a confirmed
    /// dialog. A cancel always returns (false, 0, 0).
    /// </summary>
    public ( bool result, double valueFont, EOrientation valueOrientation ) EditKeyboardFont( Keyboard keyboard )
    {
        var editKeyboardVm = new EditKeyboardViewModel( keyboard );
        var editKeyboard = new EditKeyboardWindow { DataContext = editKeyboardVm };
        var result = _dialogService.ShowDialog( editKeyboard );

        // The literal 0 converts implicitly to EOrientation, giving the enum's zero value.
        return result == true ? ( true, editKeyboardVm.FontSize.GetValueOrDefault(), editKeyboardVm.Orientation.GetValueOrDefault() ) : ( false, 0, 0 );
    }

    public void EditKeyboardElement( Keyboard keyboard )
    {
        var editKeyboardElementVm = new EditKeyboardElementViewModel( keyboard, _manager );
        var editKeyboardElement = new EditKeyboardElementWindow { DataContext = editKeyboardElementVm };

        // The dialog result is discarded; nothing is copied back and nothing is reported to the
        // caller.
        _dialogService.ShowDialog( editKeyboardElement );
    }

    #endregion
}
