/*
 * Base view model for pages with a navigation bar and a tree or grid of elements. It finds out
 * what the page can do by testing this instance against capability interfaces such as IAddElement,
 * IHideElement or ICopyPasteElement. For each capability it exposes a command that forwards to
 * that interface's execute and can-execute methods, a Visible flag, and a MenuItem that bundles
 * both with a resource text and a glyph. Most of these properties build new objects on every read.
 * MenuItems gathers the items into one list. Element highlighting keeps its state in the static
 * fields IsLight and rootLight, which all instances of every derived page share.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Helpers;
using TallaRen.Vesta.Configurator.Services;
using MenuItem = TallaRen.Vesta.Configurator.Models.MenuItem;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Point = System.Windows.Point;
using TableView = DevExpress.Xpf.Grid.TableView;

#endregion

namespace TallaRen.Vesta.Configurator.ViewModels.Base
{
    /// <summary>
    ///     Базовая ViewModel для страниц с NavBar
    /// </summary>

    public abstract partial class ElementNavBarViewModel : UndoRedoManager
    {
        /// <summary>
        /// Default caption comes from the resource manager; Set stores a new value and raises
        /// change notification so bound headers refresh.
        /// </summary>
        private string elementName = ResManager.Element;
        private string hideImagePath;

        #region Свойства

        public string ElementName
        {
            get { return elementName; }
            set { Set(ref elementName, value); }
        }

        /// <summary>
        /// Looked up through GetService on every read rather than cached, so it reflects whichever
        /// service is registered at the time of the call.
        /// </summary>
        public ILayoutSerializationService LayoutSerializationService => GetService<ILayoutSerializationService>();
        
        public KeyboardViewModel KeyboardViewModel { get; set; }

        #endregion

        #region Сохранение состояния окна

        /// <summary>
        ///     Обновление коллекции
        /// </summary>
        public virtual void RefreshCollection()
        {
        }

        /// <summary>
        ///     Сохранение состояния окна
        /// </summary>
        public virtual void SaveLayout()
        {
        }

        #endregion

        #region Сохранение и восстанновление состояния настроек

        /// <summary>
        ///     Восстановление состояния настроек
        /// </summary>
        [CanBeNull]
        public virtual Lazy<UserControl> RestoreSettingsControl()
        {
            // Derived pages override this to supply their settings panel. Lazy lets the caller
            // defer building the control until it is shown, and null means the page has no
            // settings panel.
            return null;
        }

        #endregion
        #region Команды

        #region Базовые комманды

        /// <summary>
        /// Static and built anew on every read; the handlers are static helpers, so the command
        /// holds no reference to any view model instance.
        /// </summary>
        [NotNull]
        public static ICommand NodeChangedCommand => new DelegateCommand<TreeListNodeChangedEventArgs>(ExpandAddedNode.OnNodeChanged);
        [NotNull]
        public static ICommand CustomSortCommand => new DelegateCommand<NodeSortArgs>(CustomSortDeviceGrid.CustomSort);

        #endregion

        #region Добавить элемент

        /// <summary>
        ///     Добавить элемент
        /// </summary>
        [CanBeNull]
        public ICommand AddElementCommand =>
            this is IAddElement addElement
                ? new DelegateCommand(addElement.OnShowAddElementCommandExecuted, addElement.CanAddElementViewCommandExecute)
                : null;

        /// <summary>
        /// Derived from the same interface test as AddElementCommand, so a visible button always
        /// has a non-null command behind it.
        /// </summary>
        public bool VisibleAddButton => this is IAddElement;

        /// <summary>
        ///     Описание команды добавления элемента
        /// </summary>
        [NotNull]
        public virtual string AddElementToolTip => string.Empty;

        #endregion

        #region Удалить элемент

        /// <summary>
        ///     Удалить элемент
        /// </summary>
        [CanBeNull]
        public ICommand RemoveElementCommand =>
            this is IRemoveElement removeElement
                ? new DelegateCommand(removeElement.OnShowRemoveElementCommandExecuted, removeElement.CanRemoveElementViewCommandExecute)
                : null;

        public bool VisibleRemoveButton => this is IRemoveElement;
        /// <summary>
        /// Yields an empty string both when the page cannot remove elements and when RemoveString
        /// is null, so a bound header never receives null.
        /// </summary>
        public string RemoveElementString => (this as IRemoveElement)?.RemoveString ?? string.Empty;

        /// <summary>
        ///     Описание команды удаления элемента
        /// </summary>
        [NotNull]
        public virtual string RemoveElementToolTip => string.Empty;

        #endregion

        #region Добавить элемент группы

        /// <summary>
        ///     Добавить элемент группы
        /// </summary>
        [CanBeNull]
        public ICommand AddGroupElementCommand =>
            this is IAddGroupElement addGroupElement
                ? new DelegateCommand(addGroupElement.OnShowAddGroupElementCommandExecuted, addGroupElement.CanAddGroupElementCommandExecute)
                : null;

        public bool VisibleAddGroupElementButton => this is IAddGroupElement;
        /// <summary>
        /// Pattern match and read happen in one expression; pages without IAddGroupElement get an
        /// empty description instead of null.
        /// </summary>
        public string AddGroupElementDescription => this is IAddGroupElement addGroupElement ? addGroupElement.Description : string.Empty;

        #endregion

        #region Редактировать элемент

        /// <summary>
        ///     Редактирование элемента
        /// </summary>
        [CanBeNull]
        public ICommand EditElementCommand =>
            this is IEditElement editElement
                ? new DelegateCommand<object>(editElement.OnShowEditElementCommandExecuted, editElement.CanEditElementCommandExecute)
                : null;

        public bool VisibleEditButton => this is IEditElement;

        /// <summary>
        ///     Обработчик команды редактирования элемента
        /// </summary>
        /// <param name="grid"></param>
        public virtual void OnShowEditElementCommandExecuted(object grid)
        {
            // Supports two grid kinds and does nothing for any other argument, including null. The
            // active cell editor is closed before the inline edit form opens.
            if (grid is TreeListControl treeList)
            {
                treeList.View.HideEditor();
                treeList.View.ShowInlineEditForm();
            }
            else if (grid is TableView tableView)
            {
                // The cast works with master-detail grids, where the focused view can be a nested
                // detail view and not the one passed in. It throws if FocusedView is not a
                // TableView.
                var focusedView = ((TableView)tableView.FocusedView);
                focusedView.HideEditor();
                focusedView.ShowInlineEditForm();
            }
        }

        #endregion

        #region Копировать/Вырезать/Вставить элемент

        /// <summary>
        ///     Копирование выбранного элемента
        /// </summary>
        [CanBeNull]
        public ICommand CopyElementCommand =>
            this is ICopyPasteElement copyPasteElement
                ? new DelegateCommand(copyPasteElement.OnCopyElementCommandExecuted, copyPasteElement.CanCopyElementViewCommandExecute)
                : null;

        /// <summary>
        ///     Вырезать выбранный элемент
        /// </summary>
        [CanBeNull]
        public ICommand CutElementCommand =>
            this is ICopyPasteElement copyPasteElement
                ? new DelegateCommand(copyPasteElement.OnCutElementCommandExecuted, copyPasteElement.CanCutElementViewCommandExecute)
                : null;

        /// <summary>
        ///     Вставить выбранный элемент
        /// </summary>
        [CanBeNull]
        public ICommand PasteElementCommand =>
            this is ICopyPasteElement copyPasteElement
                ? new DelegateCommand(copyPasteElement.OnPasteElementCommandExecuted, copyPasteElement.CanPasteElementViewCommandExecute)
                : null;

        public bool VisibleCopyPasteButton => this is ICopyPasteElement;

        /// <summary>
        ///     Отменить копирование/вырезание выбранного элемента
        /// </summary>
        [CanBeNull]
        public ICommand CancelCopyingElementItemCommand =>
            this is ICopyPasteElement copyPasteElement
                ? new DelegateCommand(copyPasteElement.OnCancelCopyingElementCommandExecuted, copyPasteElement.CanCancelCopyingElementCommandExecute)
                : null;

        public bool VisibleCancelCopyingButton => this is ICopyPasteElement;

        #endregion

        #region Копировать/Вставить настройки

        /// <summary>
        ///     Копировать настройки устройства
        /// </summary>
        [CanBeNull]
        public ICommand CopySettingsElementCommand =>
            this is ICopyPasteSettingsElement copyPasteSettings
                ? new DelegateCommand(copyPasteSettings.OnCopySettingsElementCommandExecuted, copyPasteSettings.CanCopySettingsElementViewCommandExecute)
                : null;

        /// <summary>
        ///     Вставить настройки устройства
        /// </summary>
        [CanBeNull]
        public ICommand PasteSettingsElementCommand =>
            this is ICopyPasteSettingsElement copyPasteSettings
                ? new DelegateCommand(copyPasteSettings.OnPasteSettingsElementCommandExecuted, copyPasteSettings.CanPasteSettingsElementCommandExecute)
                : null;

        public bool VisibleCopyPasteSettingsButton => this is ICopyPasteSettingsElement;

        #endregion

        #region Скрыть и отобразить элемент

        /// <summary>
        ///     Скрыть\отобразить элемент
        /// </summary>
        [CanBeNull]
        public ICommand HideElementCommand =>
            this is IHideElement hideElement
                ? new DelegateCommand<object>(hideElement.OnHideElementCommandExecuted, hideElement.CanHideElementViewCommandExecute)
                : null;
        
        public bool VisibleHideElementButton => this is IHideElement;

        /// <summary>
        ///     Строка "Скрыть" или "Отобразить"
        /// </summary>
        public string HideElementString => this is IHideElement hideElement ? hideElement.HideString : string.Empty;

        /// <summary>
        /// Glyph for the hide/show button; it shows the "show" image when the element is hidden and
        /// the "hide" image otherwise.
        /// </summary>
        [CanBeNull]
        public string HideImagePath
        {
            get
            {
                // Null when the page does not implement IHideElement; null and false both select
                // the hide image, because only an explicit true compares equal.
                var isHidden = (this as IHideElement)?.IsHidden;
                // The getter recomputes the path on every read and overwrites the field, so a
                // value assigned through the setter lasts only until the next read. FindResource
                // throws if the key is missing from the application resources.
                return hideImagePath = isHidden == true
                    ? (string)Application.Current.FindResource("ShowButtonImage")
                    : (string)Application.Current.FindResource("HideButtonImage");
            }
            set { SetProperty(ref hideImagePath, value); }
        }

        #endregion

        #region Свет

        /// <summary>
        /// The text names the action the button will perform: while highlighting is on it offers to
        /// turn it off, and the reverse.
        /// </summary>
        [NotNull]
        public string LightString => IsLight ? ResManager.LightOff : ResManager.LightOn;

        /// <summary>
        /// Needs both the ICanLightElement interface and its CanLightElement flag to be true.
        /// Visibility is decided elsewhere by the separate ILightElement interface.
        /// </summary>
        public bool CanLightElementViewCommandExecute()
        {
            return this is ICanLightElement canLightElement && canLightElement.CanLightElement;
        }

        /// <summary>
        ///     Обработчик команды LightElementCommand
        /// </summary>
        public virtual void OnLightElementCommandExecuted()
        {
            // IsLight is static, so toggling on one page also changes the state that every other
            // page reads.
            IsLight = !IsLight;

            if (IsLight)
            {
                // The element chosen when highlighting starts is kept in static storage, so the
                // later switch-off can unsubscribe that same root even if the selection has
                // changed since. With the base GetSelected the root is null, and nothing is
                // highlighted.
                rootLight = GetSelected();
                (rootLight as ILightEntity)?.LightRelatedElement();
            }
            else
            {
                (rootLight as ILightEntity)?.UnsubscribeLightElement();
                // Turning off clears IsLight on every entity that Entity.GetLightElements returns,
                // not only on the ones related to the root. ToList is needed because ForEach is a
                // List method.
                Entity.GetLightElements().ToList().ForEach(item => item.IsLight = false);
            }

            // The text, the glyph and the menu list are all computed properties, so they must be
            // re-read explicitly. MenuItems rebuilds LightElementItem with the new text and image.
            RaisePropertiesChanged("LightString", "LightImagePath", "MenuItems");
        }

        /// <summary>
        ///     Метод получения выбранного элемента
        /// </summary>
        /// <returns>Выбранный элемент</returns>
        [CanBeNull]
        public virtual Entity GetSelected()
        {
            // The base implementation has no selection, so highlighting does nothing until a
            // derived page overrides this.
            return null;
        }

        /// <summary>
        ///     Команда нажатия на кнопку LightElementButtonItem
        /// </summary>
        [CanBeNull]
        public ICommand LightElementCommand =>
            new DelegateCommand(OnLightElementCommandExecuted, CanLightElementViewCommandExecute);

        /// <summary>
        /// Checks ILightElement, while the can-execute check uses ICanLightElement.
        /// LightElementItem sets Visible to true and does not read this flag.
        /// </summary>
        public bool VisibleLightElementButton => this is ILightElement;

        /// <summary>
        ///     Пусть к картинке
        /// </summary>
        [CanBeNull]
        public string LightImagePath =>
            IsLight
                ? (string)Application.Current.FindResource("LightOnButtonImage")
                : (string)Application.Current.FindResource("LightOffButtonImage");

        #endregion

        #region События окна

        /// <summary>
        ///     Обработчик закрытия окна
        /// </summary>
        [NotNull]
        public ICommand OnWindowClosingCommand =>
            onWindowClosingCommand ?? (onWindowClosingCommand = new DelegateCommand(OnWindowClosing));
        
        /// <summary>
        /// Filled on the first read of OnWindowClosingCommand, so every binding shares one command
        /// instance.
        /// </summary>
        private ICommand onWindowClosingCommand;

        /// <summary>
        /// Empty hooks that derived pages override to save layout or release resources when the
        /// window closes or finishes loading.
        /// </summary>
        public virtual void OnWindowClosing() { }

        public virtual void OnWindowLoaded() { }

        #endregion

        /// <summary>
        /// A public static field, not a property: assigning it raises no change notification.
        /// OnLightElementCommandExecuted raises notifications by hand after it changes this value.
        /// </summary>
        public static bool IsLight;

        /// <summary>
        /// Root of the current highlight, set when highlighting starts and unsubscribed when it
        /// stops.
        /// </summary>
        private static Entity rootLight;

        /// <summary>
        /// When the backing field is null, each read returns a new command and the field is left
        /// unchanged. The handler is a static helper.
        /// </summary>
        [NotNull]
        public ICommand CopyingToClipboardCommand =>
            copyingToClipboardCommand ??
            new DelegateCommand<TreeListCopyingToClipboardEventArgs>(MultipleCopyPasteSetting.OnCopyingToClipboard);

        private readonly ICommand copyingToClipboardCommand;

        [NotNull]
        public ICommand PastingFromClipboardCommand =>
            pastingFromClipboardCommand ??
            new DelegateCommand<PastingFromClipboardEventArgs>(MultipleCopyPasteSetting.OnPastingFromClipboard);
        
        private readonly ICommand pastingFromClipboardCommand;

        /// <summary>
        /// Like the commands above, this is null when the page lacks the capability, and its
        /// Visible flag comes from the same interface test.
        /// </summary>
        public ICommand GetVersionCommand =>
            this is IGetVersion getVersion
                ? new DelegateCommand(getVersion.GetVersion, getVersion.CanGetVersion)
                : null;

        public bool VisibleGetVersionButton => this is IGetVersion;

        public ICommand EditKeyboardCommand =>
            this is IEditKeyboard editKeyboard
                ? new DelegateCommand(editKeyboard.EditKeyboard, editKeyboard.CanEditKeyboard)
                : null;

        public bool VisibleEditKeyboardButton => this is IEditKeyboard;

        /// <summary>
        /// The generic parameter means the bound command parameter is passed to OnPrintExecuted and
        /// CanPrintExecute as a bool.
        /// </summary>
        public ICommand PrintCommand =>
            this is IPrintElement printElement
                ? new DelegateCommand<bool>(printElement.OnPrintExecuted, printElement.CanPrintExecute)
                : null;

        public bool VisiblePrintButton => this is IPrintElement;

        public ICommand CopyDragElementCommand =>
            this is ICopyPasteDragElement dragElement
                ? new DelegateCommand(dragElement.OnCopyDragElement, dragElement.CanCopyDragElement)
                : null;

        public ICommand PasteDragElementCommand =>
            this is ICopyPasteDragElement dragElement
                ? new DelegateCommand(dragElement.OnPasteDragElement, dragElement.CanPasteDragElement)
                : null;

        public bool VisiblePasteDragElementButton => this is ICopyPasteDragElement;

        /// <summary>
        /// Built without a can-execute delegate, so the command stays enabled whenever the page
        /// implements ISystemDevices. The same holds for SearchCommand and the expand/collapse
        /// commands.
        /// </summary>
        public ICommand SystemDevicesCommand =>
            this is ISystemDevices systemDevices ? new DelegateCommand(systemDevices.GetDeviceTypeReport) : null;

        public bool VisibleSystemDevicesButton => this is ISystemDevices;

        public ICommand SearchCommand => this is ISearch search ? new DelegateCommand(search.Search) : null;

        public bool VisibleSearchButton => this is ISearch;

        public ICommand EditKeyboardElementCommand =>
            this is IEditKeyboardElement editKeyboardElement
                ? new DelegateCommand(editKeyboardElement.OnEditKeyboardElement, editKeyboardElement.CanEditKeyboardElement)
                : null;

        public bool VisibleEditKeyboardElement => this is IEditKeyboardElement;

        /// <summary>
        /// Expand and collapse share the one IChangeStateNode interface, so either both commands
        /// exist or neither does.
        /// </summary>
        public ICommand ExpandAllNodesCommand =>
            this is IChangeStateNode changeStateNode ? new DelegateCommand(changeStateNode.OnExpandAllNodes) : null;

        public bool VisibleExpandAllNodesElement => this is IChangeStateNode;

        public ICommand CollapseAllNodesCommand =>
            this is IChangeStateNode changeStateNode ? new DelegateCommand(changeStateNode.OnCollapseAllNodes) : null;

        public bool VisibleCollapseAllNodesElement => this is IChangeStateNode;

        /// <summary>
        /// Always marked visible and kept out of MenuItems, so it appears only where a view binds
        /// to it directly. The command inside is still null when the page lacks
        /// ICopyPasteDragElement.
        /// </summary>
        public MenuItem CopyDragElementItem => new()
        {
            Command = CopyDragElementCommand,
            Visible = true,
            HeaderName = ResManager.Copy,
            Glyph = (string)Application.Current.FindResource("CopyButtonImage"),
            KeyGesture = "Ctrl+Alt+D"
        };

        /// <summary>
        /// A new list is built on every read and its order sets the menu order. CopyDragElementItem
        /// is not part of it. Each entry's Visible flag decides whether it is shown, so unsupported
        /// actions stay in the list as hidden items.
        /// </summary>
        [NotNull]
        public List<MenuItem> MenuItems =>
            new()
            {
                AddElementItem,
                RemoveElementItem,
                EditElementItem,
                AddPartitionItem,
                CutElementItem,
                CopyElementItem,
                CancelCopyingElementItem,
                PasteElementItem,
                CopySettingsItem,
                PasteSettingsItem,
                HideElementItem,
                LightElementItem,
                GetVersionItem,
                PasteDragElementItem,
                ShowSettingsItem,
                ExpandAllNodesItem,
                CollapseAllNodesItem
            };

        /// <summary>
        /// Each menu item property builds a fresh MenuItem that reads its command, visibility and
        /// glyph at that moment. The glyph key must exist in the application resources, or
        /// FindResource throws.
        /// </summary>
        [NotNull]
        public MenuItem AddElementItem => new()
        {
            Command = AddElementCommand, Visible = VisibleAddButton, HeaderName = ResManager.Add,
            Glyph = (string)Application.Current.FindResource("AddButtonImage")
        };

        [NotNull]
        public MenuItem RemoveElementItem => new()
        {
            Command = RemoveElementCommand, Visible = VisibleRemoveButton, HeaderName = ResManager.Remove,
            Glyph = (string)Application.Current.FindResource("RemoveButtonImage")
        };

        [NotNull]
        public MenuItem EditElementItem =>
            new()
            {
                Command = EditElementCommand, Visible = VisibleEditButton, HeaderName = ResManager.Edit,
                Glyph = (string)Application.Current.FindResource("EditButtonImage")
            };

        [NotNull]
        public MenuItem AddPartitionItem => new()
        {
            Command = AddGroupElementCommand, Visible = VisibleAddGroupElementButton,
            HeaderName = ResManager.AddPartition,
            Glyph = (string)Application.Current.FindResource("AddButtonImage")
        };

        [NotNull]
        public MenuItem CopyElementItem => new()
        {
            Command = CopyElementCommand, Visible = VisibleCopyPasteButton, HeaderName = ResManager.CopyDevice,
            Glyph = (string)Application.Current.FindResource("CopyButtonImage")
        };

        [NotNull]
        public MenuItem CutElementItem => new()
        {
            Command = CutElementCommand, Visible = VisibleCopyPasteButton, HeaderName = ResManager.CutDevice,
            Glyph = (string)Application.Current.FindResource("CutButtonImage")
        };

        [NotNull]
        public MenuItem CancelCopyingElementItem => new()
        {
            Command = CancelCopyingElementItemCommand, Visible = VisibleCancelCopyingButton,
            HeaderName = ResManager.CancelCopyDevice,
            Glyph = (string)Application.Current.FindResource("CutButtonImage")
        };

        [NotNull]
        public MenuItem PasteElementItem => new()
        {
            Command = PasteElementCommand, Visible = VisibleCopyPasteButton, HeaderName = ResManager.PasteDevice,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage")
        };

        [NotNull]
        public MenuItem CopySettingsItem => new()
        {
            Command = CopySettingsElementCommand, Visible = VisibleCopyPasteSettingsButton,
            HeaderName = ResManager.CopySettings,
            Glyph = (string)Application.Current.FindResource("CopyButtonImage")
        };

        [NotNull]
        public MenuItem PasteSettingsItem => new()
        {
            Command = PasteSettingsElementCommand, Visible = VisibleCopyPasteSettingsButton,
            HeaderName = ResManager.PasteSettings,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage")
        };

        /// <summary>
        /// Header and glyph come from HideElementString and HideImagePath, so the item shows the
        /// current hidden state only when it is rebuilt.
        /// </summary>
        [NotNull]
        public MenuItem HideElementItem => new()
        {
            Command = HideElementCommand, Visible = VisibleHideElementButton, HeaderName = HideElementString,
            Glyph = HideImagePath
        };

        /// <summary>
        /// Visible is fixed to true here; whether the action can run is left to the command's
        /// can-execute check.
        /// </summary>
        [NotNull]
        public MenuItem LightElementItem => new()
        {
            Command = LightElementCommand, Visible = true, HeaderName = LightString, Glyph = LightImagePath
        };

        [NotNull]
        public MenuItem GetVersionItem => new()
        {
            Command = GetVersionCommand, Visible = VisibleGetVersionButton, HeaderName = ResManager.GetVersion,
            Glyph = (string)Application.Current.FindResource("GetVersionImage")
        };

        [NotNull]
        public MenuItem PasteDragElementItem => new()
        {
            Command = PasteDragElementCommand, Visible = VisiblePasteDragElementButton, HeaderName = ResManager.Paste,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage"),
            KeyGesture = "Ctrl+Alt+J"
        };

        public MenuItem ShowSettingsItem => new()
        {
            Command = ShowSettingsCommand, Visible = VisibleShowSettingsButton, HeaderName = ResManager.SettingsDevice,
            Glyph = (string)Application.Current.FindResource("ShowSettingImage")
        };

        public MenuItem ExpandAllNodesItem => new()
        {
            Command = ExpandAllNodesCommand, Visible = VisibleExpandAllNodesElement, HeaderName = ResManager.ExpandAllNodes,
            Glyph = (string)Application.Current.FindResource("ExpandAllNodesImage")
        };

        public MenuItem CollapseAllNodesItem => new()
        {
            Command = CollapseAllNodesCommand, Visible = VisibleCollapseAllNodesElement, HeaderName = ResManager.CollapseAllNodes,
            Glyph = (string)Application.Current.FindResource("CollapseAllNodesImage")
        };

        /// <summary>
        /// Cached on the first read like OnWindowClosingCommand, and it dispatches to the virtual
        /// OnShowingEditor so derived pages can add their own rules.
        /// </summary>
        [NotNull]
        public ICommand ShowingEditorCommand =>
            showingEditorCommand ?? (showingEditorCommand =
                new DelegateCommand<TreeListShowingEditorEventArgs>(OnShowingEditor));

        private ICommand showingEditorCommand;

        protected virtual void OnShowingEditor([NotNull] TreeListShowingEditorEventArgs e)
        {
            // Stops the in-cell editor from opening while the inline edit form is on screen. This
            // matches OnShowEditElementCommandExecuted, which closes the cell editor before it
            // opens the form.
            e.Cancel = e.Source.IsEditFormVisible;
        }

        private ICommand showSettingsCommand;

        /// <summary>
        /// Used by ShowSettingsItem; true only for pages that implement IShowSettings.
        /// </summary>
        public bool VisibleShowSettingsButton => this is IShowSettings;

        /// <summary>
        /// True if any of the listed capabilities is present. Search, system devices, drag paste,
        /// show settings and expand/collapse are not included, so a page with only those
        /// capabilities gets false.
        /// </summary>
        public bool VisibleGroupElement => VisibleAddButton
                                           || VisibleRemoveButton
                                           || VisibleEditButton
                                           || VisibleCopyPasteButton
                                           || VisibleCopyPasteSettingsButton
                                           || VisibleHideElementButton
                                           || VisibleLightElementButton
                                           || VisibleGetVersionButton
                                           || VisibleEditKeyboardButton
                                           || VisibleEditKeyboardElement
                                           || VisiblePrintButton;

        #endregion
    }
}
