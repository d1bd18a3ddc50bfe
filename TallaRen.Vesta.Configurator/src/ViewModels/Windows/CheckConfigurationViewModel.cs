/*
 * Turns validation results into a flat list of ErrorElement rows for a check-configuration grid,
 * and derives the critical-error and warning counts shown with it. One constructor validates the
 * whole repository and then adds rows for zones, devices, keyboards with their children, and
 * access keys. The other walks given panels and keyboard devices and adds a checkable row for each
 * panel and keyboard, and checking any row enables the Apply command. Elements is filled and both
 * counts are computed only during construction. The grid's filter command hides warning rows while
 * IsViewWarnings is false, and its sort command ranks critical and User1 rows against warnings
 * after the device sort.
 */
using System.Windows.Input;

using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.XtraEditors.DXErrorProvider;
using Keyboard = TallaRen.Vesta.Vesta.DB.Entities.Keyboard;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class CheckConfigurationViewModel : ViewModelBase
{
    /// <summary>
    /// Read by OnCustomNodeFilter each time the grid filters a row.
    /// </summary>
    private bool _isViewWarnings;

    #region Constructors

    public CheckConfigurationViewModel(IRepositoryManager repositoryManager)
    {
        // Must exist before any builder runs, because the Build helpers append to it.
        Elements = new List<ErrorElement>();

        IsViewWarnings = true;

        // Every item is validated before any row is built, so the Errors lookups below read
        // results from this pass.
        repositoryManager.AllLogicalElements.ForEach(item => item.Validate());
        repositoryManager.AllAccessKeys.ForEach(item => item.Validate());
        repositoryManager.Keyboards.ForEach(item => item.Validate());


        repositoryManager.AllLogicalElements.ForEach(item =>
        {
            // Both checks below may add a row, so one element with a ray or group and a
            // non-extender device can appear twice.
            if (item.Ray is not null || item.Group is not null)
            {
                BuildErrorZoneElement(item);
            }

            // Elements without a device, and devices whose type mode is Extender, get no device
            // row.
            if (item.Device is null || item.Device.DeviceType.Mode == EDeviceMode.Extender)
            {
                return;
            }

            BuildErrorDeviceElement(item);
        });


        repositoryManager.Keyboards.ForEach(keyboard =>
        {
            var keyErrors = BuildErrorKeyboardElement(keyboard);

            // A keyboard row is added when its own Name entry is critical or a warning, or when
            // any child has a row; the child rows are added right after it, keeping
            // keyboard-then-children order.
            if (keyboard.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning
                || keyErrors.Any())
            {
                Elements.Add(new ErrorElement(keyboard));
            }

            if (keyErrors.Any())
            {
                Elements.AddRange(keyErrors);
            }
        });

        repositoryManager.AllAccessKeys.ForEach(accessKey =>
        {
            // Only a Critical Code entry lists an access key; a Code warning adds nothing.
            if (accessKey.Errors["Code"].ErrorType is not ErrorType.Critical)
            {
                return;
            }

            Elements.Add(new ErrorElement(accessKey));
        });


        // Counts Critical entries inside each row's ErrorsList, not rows: rows with 2 and 1
        // critical entries give 3. Warnings count only for rows whose IsIgnoreWarning is false,
        // and User1 entries fall in neither count.
        ErrorCount = Elements.Sum(elementWithErrors
            => elementWithErrors.ErrorsList.Count(item => item.ErrorType is ErrorType.Critical));

        WarningCount = Elements.Sum(elementWithErrors
            => elementWithErrors.ErrorsList.Count(item =>
                item.ErrorType is ErrorType.Warning && !elementWithErrors.IsIgnoreWarning));
    }

    /// <summary>
    /// Each panel and child device must have at least one logical element, since First() throws on
    /// an empty list. Unlike the other constructor this one calls no Validate itself; only zone
    /// rows are validated, inside BuildErrorZoneElement.
    /// </summary>
    public CheckConfigurationViewModel(List<Panel> panels, List<Device> keyboards)
    {
        Elements = new List<ErrorElement>();

        IsViewWarnings = true;

        panels.ForEach(panel =>
        {
            // The panel row is added whatever its errors, and starts checked only when the first
            // item of its Error tuple is None.
            var checkError = new CheckErrorElement(panel.LogicalElements.First());
            checkError.Check = checkError.Error.Item1 is ErrorType.None;
            Elements.Add(checkError);

            panel.ChildrenDevices.ForEach(item => BuildErrorDeviceElement(item.LogicalElements.First()));
            panel.Rays.ForEach(item => BuildErrorZoneElement(item.LogicalElement));
            panel.Groups.ForEach(item => BuildErrorZoneElement(item.LogicalElement));
        });

        keyboards.ForEach(item =>
        {
            // Assumes every passed device has a Keyboard; its row is pre-checked on None like the
            // panel rows, and its child rows follow it.
            var checkErrorElement = new CheckErrorElement(item.Keyboard!);
            checkErrorElement.Check = checkErrorElement.Error.Item1 is ErrorType.None;

            Elements.Add(checkErrorElement);
            Elements.AddRange(BuildErrorKeyboardElement(item.Keyboard!));
        });

        // Same counting rule as in the repository constructor.
        ErrorCount = Elements.Sum(elementWithErrors =>
            elementWithErrors.ErrorsList.Count(item => item.ErrorType is ErrorType.Critical));

        WarningCount = Elements.Sum(elementWithErrors =>
            elementWithErrors.ErrorsList.Count(item =>
                item.ErrorType is ErrorType.Warning && !elementWithErrors.IsIgnoreWarning));
    }

    #endregion

    #region Methods

    /// <summary>
    ///     Строит текст ошибки клавиатуры.
    /// </summary>
    /// <param name="keyboard">Клавиатура.</param>
    private static List<ErrorElement> BuildErrorKeyboardElement(Keyboard keyboard)
    {
        // Only collects LEDs, keys, sections and public LEDs, in that order, whose Name entry is
        // Critical or Warning; the caller decides where the rows go in Elements.
        var elements = new List<ErrorElement>();

        keyboard.Leds.ForEach(led =>
        {
            if (led.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning)
            {
                elements.Add(new ErrorElement(led));
            }
        });

        keyboard.Keys.ForEach(key =>
        {
            if (key.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning)
            {
                elements.Add(new ErrorElement(key));
            }
        });

        keyboard.Sections.ForEach(section =>
        {
            if (section.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning)
            {
                elements.Add(new ErrorElement(section));
            }
        });

        keyboard.PublicLeds.ForEach(publicLed =>
        {
            if (publicLed.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning)
            {
                elements.Add(new ErrorElement(publicLed));
            }
        });


        return elements;
    }

    /// <summary>
    ///     Строит текст ошибки прибора.
    /// </summary>
    /// <param name="element">Логический элеменет.</param>
    private void BuildErrorDeviceElement(LogicalElement element)
    {
        // Adds at most one row, trying the element's Name, then the device's AddressString,
        // SerialNumber and Name. The element's Name and the device's Name also accept User1. The
        // three device checks apply only when the element has no parent or its parent has a
        // device. Device! expects a device; the repository constructor filters out null devices
        // before calling.
        if (element.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning or ErrorType.User1)
        {
            Elements.Add(new ErrorElement(element));
        }
        else if (element.Device!.Errors["AddressString"].ErrorType is ErrorType.Critical or ErrorType.Warning
                 && element.Parent is not { Device: null })
        {
            Elements.Add(new ErrorElement(element));
        }
        else if (element.Device!.Errors["SerialNumber"].ErrorType is ErrorType.Critical or ErrorType.Warning
                 && element.Parent is not { Device: null })
        {
            Elements.Add(new ErrorElement(element));
        }
        else if (element.Device!.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning or ErrorType.User1
                 && element.Parent is not { Device: null })
        {
            Elements.Add(new ErrorElement(element));
        }
    }

    private void BuildErrorZoneElement(LogicalElement element)
    {
        // This builder validates the element itself, so zone rows have fresh results even from the
        // panel constructor. The first three checks form one chain and add at most one row for the
        // element.
        element.Validate();

        // Проверяем, что имя элемента не пустое и не повторяется.
        if (element.Errors["Name"].ErrorType is ErrorType.Critical or ErrorType.Warning or ErrorType.User1)
        {
            Elements.Add(new ErrorElement(element));
        }
        // Проверяем, что адрес элемента не пустое и не повторяется.
        else if (element.Errors["AddressString"].ErrorType is ErrorType.Critical or ErrorType.Warning)
        {
            Elements.Add(new ErrorElement(element));
        }
        // Шлейфа.
        else if (element.Ray is not null
                 && element.Errors["Ray.CountDetector"].ErrorType is ErrorType.Critical or ErrorType.Warning)
        {
            Elements.Add(new ErrorElement(element));
        }

        // Проверяем, что имя шлейфа или раздела не повторяется.
        if (element.Group is not null && element.Errors["Name"].ErrorType is ErrorType.Warning)
        {
            // For a group with a Name warning, each child that has grandchildren whose
            // Device.State is false adds those grandchildren first and then the child. Example:
            // grandchild states false, true and null give one grandchild row and then the child
            // row. A null State, or a missing device, never matches "is false".
            element.Children.ForEach(item =>
            {
                var itemsGrid = item.Children.Where(i => i.Device?.State is false).ToList();
                if (!itemsGrid.Any())
                {
                    return;
                }

                itemsGrid.ForEach(i => { Elements.Add(new ErrorElement(i)); });

                Elements.Add(new ErrorElement(item));
            });
        }

        // For a ray with a Name warning, only direct children whose device State is false get
        // rows.
        if (element.Ray is not null && element.Errors["Name"].ErrorType is ErrorType.Warning)
        {
            element.Children.Where(i => i.Device?.State is false).ForEach(item =>
            {
                Elements.Add(new ErrorElement(item));
            });
        }
    }

    #endregion

    #region Properties

    /// <summary>
    ///     Флаг вывода предупреждения
    /// </summary>
    public bool IsViewWarnings
    {
        get => _isViewWarnings;
        set => SetProperty(ref _isViewWarnings, value);
    }

    /// <summary>
    ///     Количество критических ошибок.
    /// </summary>
    public int ErrorCount { get; }

    /// <summary>
    ///     Количество критических ошибок.
    /// </summary>
    public string CriticalErrorCount => string.Format(ResManager.CriticalErrorCount, ErrorCount);

    /// <summary>
    ///     Количество предупреждений.
    /// </summary>
    public int WarningCount { get; }

    /// <summary>
    ///     Количество предупреждений.
    /// </summary>
    public string WarningErrorCount => string.Format(ResManager.WarningErrorCount, WarningCount);

    

    /// <summary>
    /// Команда фильтрации элементов.
    /// </summary>
    public ICommand CustomNodeFilterCommand => new DelegateCommand<NodeFilterArgs>(OnCustomNodeFilter);

    public static ICommand CustomSortCommand => new DelegateCommand<NodeSortArgs>(OnSort);

    /// <summary>
    /// Кастомная сортировка по имени адресу прибора.
    /// </summary>
    private static void OnSort(NodeSortArgs args)
    {
        // The device-grid sort sets args.Result first, and the switch overrides it only when the
        // two rows differ in severity. First Critical and second Warning gives -1, so the critical
        // row ranks first. Two Warnings keep the device-sort result, and items that are not
        // ErrorElement keep it too.
        CustomSortDeviceGrid.CustomSort(args);

        var firstItem = args.FirstItem as ErrorElement;
        var secondItem = args.SecondItem as ErrorElement;

        if (firstItem is null || secondItem is null)
        {
            return;
        }

        args.Result = secondItem.Error.Item1 switch
        {
            ErrorType.Warning when firstItem.Error.Item1 is ErrorType.Critical or ErrorType.User1 => -1,
            ErrorType.Critical or ErrorType.User1 when firstItem.Error.Item1 is ErrorType.Warning => 1,
            _ => args.Result
        };
    }

    /// <summary>
    /// Событие NodeFilter выполняется перед отображением данных.
    /// </summary>
    private void OnCustomNodeFilter(NodeFilterArgs args)
    {
        if (args.Item is not ErrorElement element)
        {
            return;
        }

        // Rows whose top error is Warning are hidden while IsViewWarnings is false; all other rows
        // stay visible. Items that are not ErrorElement keep the grid's own visibility.
        args.Visible = element.Error.Item1 != ErrorType.Warning || IsViewWarnings;
    }

    /// <summary>
    ///     Устройства, в которых имеются ошибки.
    /// </summary>
    public List<ErrorElement> Elements { get; }

    /// <summary>
    ///     Команда нажатия на кнопку - Исправить (сенсорная панель).
    /// </summary>
    public ICommand ApplyCommand => new DelegateCommand(OnApply, CanApply);

    #endregion

    #region Private Methods

    /// <summary>
    ///     При нажатии на кнопку - Исправить (сенсорная панель).
    /// </summary>
    private static void OnApply()
    {
    }

    /// <summary>
    ///     Запрос на см. <see cref="OnApply" />.
    /// </summary>
    private bool CanApply() => Elements.Any(item => item.Check);

    #endregion
}
