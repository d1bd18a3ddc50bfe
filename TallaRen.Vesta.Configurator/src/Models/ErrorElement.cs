/*
 * Turns validation errors of a logical element, a keyboard element or an access key into one
 * display row. Each relevant property's ErrorInfo whose type is in an allowed set goes into
 * ErrorsList, its text is joined into ErrorMessage, and the ruling severity is kept in Error.
 * UpdateErrorInfo is the shared accumulation step, and GetDeviceErrorText seeds it from a device's
 * serial number, address and name errors. Error then drives the checkbox rules and the generic
 * message reported through IDXDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Mvvm;
using DevExpress.XtraEditors.DXErrorProvider;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Models;

internal class ErrorElement : ViewModelBase, ISvgImageSourse, IDXDataErrorInfo, IAddress
{
    public ErrorElement(LogicalElement element)
    {
        Name = element.Name;
        (ErrorType ErrorType, List<string> ErrorList) errorText;
        ElementId = element.ElementGuid.ToString();
        ParentElementId = element.ParentGuid?.ToString();
        SvgSourse = element.SvgSourse;
        AddressString = element.AddressString;
        AddressPriority = element.AddressPriority;
        ErrorsList = new List<ErrorInfo>();

        // Only rays and groups get element-level checks here: Name also accepts User1, while
        // address and the ray detector count consider only Critical and Warning.
        if (element.Ray != null || element.Group != null)
        {
            var errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning, ErrorType.User1 };
            errorText = UpdateErrorInfo((ErrorType.None, new List<string>()), element.Errors["Name"], errorConditions);

            errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning };
            errorText = UpdateErrorInfo(errorText, element.Errors["AddressString"], errorConditions);

            errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning };
            if (element.Ray != null)
            {
                errorText = UpdateErrorInfo(errorText, element.Errors["Ray.CountDetector"], errorConditions);
            }
            ErrorMessage = string.Join(Environment.NewLine, errorText.ErrorList);
            Error = (errorText.ErrorType, ErrorMessage);
        }

        // Ordering ascending and then reversing lists errors by descending ErrorType value.
        ErrorsList = ErrorsList.OrderBy(error => error.ErrorType).Reverse().ToList();

        // Without a device, the ray or group result stands; if there was neither, ErrorMessage
        // stays null and Error keeps its default.
        if (element.Device == null)
        {
            return;
        }

        // The device result replaces the accumulated text and severity from above, while entries
        // already added to ErrorsList remain.
        errorText = GetDeviceErrorText(element.Device);

        // An element with a parent adds its own Name error; one without a parent is handled as the
        // top-level panel.
        if (element.Parent != null)
        {
            var errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning, ErrorType.User1 };
            errorText = UpdateErrorInfo(errorText, element.Errors["Name"], errorConditions);
        }
        else
        {
            if (element.Device is Panel panel)
            {
                var errorConsumption = panel.ConsumptionCount;
                // For example, ConsumptionCount 260 exceeds 250: the panel's Name error becomes
                // Warning, the overall type becomes Warning unless it is already Critical or
                // User1, and consumption warning texts are rewritten to include 260.
                if (panel.ConsumptionCount > 250m)
                {
                    // This changes the panel entity's own error state, not just this row.
                    panel.Errors["Name"].ErrorType = ErrorType.Warning;
                    errorText.ErrorType = errorText.ErrorType is ErrorType.Critical or ErrorType.User1 ? errorText.ErrorType : ErrorType.Warning;
                    errorText.ErrorList = errorText.ErrorList
                        .Select(m => m.Replace(ResManager.ConsumptionWarning, string.Format(ResManager.ConsumptionCheckWarning, errorConsumption))).ToList();
                    ErrorsList.Add(new ErrorInfo(string.Format(ResManager.ConsumptionCheckWarning, errorConsumption), ErrorType.Warning));
                }
            }

            var erType = element.Errors["Name"].ErrorType;
            if (erType is ErrorType.Critical or ErrorType.Warning or ErrorType.User1)
            {
                errorText.ErrorType = errorText.ErrorType is ErrorType.Critical or ErrorType.User1 ? errorText.ErrorType : element.Errors["Name"].ErrorType;
                errorText.ErrorList.Add(ResManager.ErrorPanel);
                ErrorsList.Add(new ErrorInfo(ResManager.ErrorPanel, element.Errors["Name"].ErrorType));
                // True only when the element's Name warning does not also appear on the device, so
                // after the consumption case above sets the device warning this becomes false.
                IsIgnoreWarning = element.Errors["Name"].ErrorType == ErrorType.Warning && element.Device.Errors["Name"].ErrorType != ErrorType.Warning;
            }
        }

        // Sorted again because panel checks may have added entries.
        ErrorsList = ErrorsList.OrderBy(error => error.ErrorType).Reverse().ToList();

        ErrorMessage = string.Join(Environment.NewLine, errorText.ErrorList);
        Error = (errorText.ErrorType, ErrorMessage);
    }

    public ErrorElement(KeyboardElement element)
    {
        ElementId = element.ElementGuid.ToString();
        ParentElementId = element.ParentElementId;
        SvgSourse = (element as ISvgImageSourse)?.SvgSourse;
        ErrorsList = new List<ErrorInfo>();
        // A keyboard reports its device errors plus the element's Name and Address errors; any
        // other keyboard element reports only a Critical or Warning Name error.
        if (element is Keyboard keyboard)
        {
            Name = keyboard.Device.Name;
            AddressString = keyboard.Device.AddressString;
            AddressPriority = keyboard.Device.AddressPriority;
            var errorText = GetDeviceErrorText(keyboard.Device);
            var errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning, ErrorType.User1 };
            errorText = UpdateErrorInfo(errorText, element.Errors["Name"], errorConditions);
            ErrorMessage = string.Join(Environment.NewLine, errorText.Item2);
            errorText = UpdateErrorInfo(errorText, element.Errors["Address"], errorConditions);
            ErrorMessage = string.Join(Environment.NewLine, errorText.Item2);
            ErrorsList = ErrorsList.OrderBy(error => error.ErrorType).Reverse().ToList();
            Error = (errorText.Item1, ErrorMessage);
        }
        else
        {
            Name = element.Name;
            var errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning };
            var errorText = UpdateErrorInfo((ErrorType.None, new List<string>()), element.Errors["Name"], errorConditions);
            ErrorsList = ErrorsList.OrderBy(error => error.ErrorType).Reverse().ToList();
            ErrorMessage = string.Join(Environment.NewLine, errorText.Item2);
            Error = (errorText.Item1, ErrorMessage);
        }
    }

    /// <summary>
    /// Both Code and Action errors enter ErrorsList whatever their type, but Error and ErrorMessage
    /// come only from the Code error.
    /// </summary>
    public ErrorElement(AccessKey key)
    {
        Name = key.Code;
        ElementId = key.ElementGuid.ToString();
        SvgSourse = key.SvgSourse;
        ErrorsList = new List<ErrorInfo>();
        var error = key.Errors["Code"];

        ErrorsList.Add(key.Errors["Code"]);
        ErrorsList.Add(key.Errors["Action"]);
        ErrorsList = ErrorsList.OrderBy(info => info.ErrorType).Reverse().ToList();

        ErrorMessage = error.ErrorText;
        Error = (error.ErrorType, error.ErrorText);
    }

    public string Name { get; }

    public string ElementId { get; }

    public string ParentElementId { get; }

    public string ErrorMessage { get; }

    public List<ErrorInfo> ErrorsList { get; }

    public (ErrorType, string) Error { get; }

    public bool IsIgnoreWarning { get; set; }

    private bool check;

    /// <summary>
    /// Assignments are ignored while Error is Critical, so a critical row keeps its current Check
    /// value.
    /// </summary>
    public bool Check
    {
        get => check;
        set
        {
            if (Error.Item1 == ErrorType.Critical)
            {
                return;
            }
            SetProperty(ref check, value, nameof(Check));
        }
    }

    /// <summary>
    /// Only CheckErrorElement instances are enabled, and only when the severity is neither User1
    /// nor Critical.
    /// </summary>
    public bool Enabled => this is CheckErrorElement && Error.Item1 != ErrorType.User1 && Error.Item1 != ErrorType.Critical;

    public bool Visibility => this is CheckErrorElement;

    public string AddressString { get;  set; }

    public int? AddressPriority { get; }

    /// <summary>
    /// Only Name reports an error, with a generic text by severity in which User1 counts as
    /// critical; None gives an empty text and other properties leave info untouched.
    /// </summary>
    public void GetPropertyError(string propertyName, ErrorInfo info)
    {
        if (propertyName == "Name")
        {
            info.ErrorType = Error.Item1;
            info.ErrorText = Error.Item1 switch
            {
                ErrorType.Warning => ResManager.WarningError,
                ErrorType.Critical or ErrorType.User1 => ResManager.CriticalError,
                _ => string.Empty
            };
        }
    }

    /// <summary>
    /// No object-level error is reported.
    /// </summary>
    public void GetError(ErrorInfo info) { }

    public string SvgSourse { get; }

    /// <summary>
    /// Each property has its own accepted severities: a serial number accepts all three, an address
    /// only Critical or Warning, and a name only Warning or User1, so a Critical name error is
    /// skipped.
    /// </summary>
    private (ErrorType, List<string>) GetDeviceErrorText(Entity device)
    {
        var errorList = new List<string>();
        var errorType = ErrorType.None;
        var errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning, ErrorType.User1 };
        (errorType, errorList) = UpdateErrorInfo((errorType, errorList), device.Errors["SerialNumber"], errorConditions);

        errorConditions = new List<ErrorType>() { ErrorType.Critical, ErrorType.Warning };
        (errorType, errorList) = UpdateErrorInfo((errorType, errorList), device.Errors["AddressString"], errorConditions);

        errorConditions = new List<ErrorType>() { ErrorType.Warning, ErrorType.User1 };
        (errorType, errorList) = UpdateErrorInfo((errorType, errorList), device.Errors["Name"], errorConditions);

        return (errorType, errorList);
    }

    /// <summary>
    /// Infos whose type is outside errorConditions change nothing; otherwise the info is added to
    /// ErrorsList and its text is appended to the same list instance passed in.
    /// </summary>
    private (ErrorType, List<string>) UpdateErrorInfo((ErrorType ErrorType, List<string> ErrorList) error, ErrorInfo info, IEnumerable<ErrorType> errorConditions)
    {
        if (!errorConditions.Contains(info.ErrorType))
        {
            return error;
        }

        ErrorsList.Add(info);
        // Critical or User1 stays once reached, and any other current value takes the new info's
        // type: Warning then Critical gives Critical, and Critical then Warning stays Critical.
        error.ErrorType = error.ErrorType switch
        {
            ErrorType.Critical => error.ErrorType,
            ErrorType.User1 => error.ErrorType,
            _ => info.ErrorType
        };
        error.ErrorList.Add(info.ErrorText);
        return error;
    }
}
