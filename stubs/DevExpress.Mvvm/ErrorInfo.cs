// Stand-in for DevExpress.XtraEditors.DXErrorProvider (ErrorType, ErrorInfo, IDXDataErrorInfo; DevExpress, not served here).
namespace DevExpress.XtraEditors.DXErrorProvider;

/// <summary>Severity of an error; the order (None lowest, User1 highest) is what the code sorts by.</summary>
public enum ErrorType
{
    None,
    Warning,
    Critical,
    User1,
}

public class ErrorInfo
{
    public ErrorInfo()
    {
    }

    public ErrorInfo(string errorText, ErrorType errorType)
    {
        ErrorText = errorText;
        ErrorType = errorType;
    }

    public string ErrorText { get; set; }

    public ErrorType ErrorType { get; set; }
}

public interface IDXDataErrorInfo
{
    void GetPropertyError(string propertyName, ErrorInfo info);

    void GetError(ErrorInfo info);
}
