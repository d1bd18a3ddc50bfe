/*
 * Shows a themed window that announces a new software version and lists the current firmware
 * versions. It fills a fixed Russian text template from the version tuple passed to the
 * constructor and puts the result into a label.
 */
using System.Windows;
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Interaction logic for NewVersionMessage.xaml
/// </summary>
internal sealed partial class NewVersionMessage : ThemedWindow
{
    /// <summary>
    /// Expects the versions as (D64, IC, controller, FP); the text uses them as {0} software (controller),
    /// {1} display units (D64), {2} IC module (IC), {3} central units (FP).
    /// </summary>
    public NewVersionMessage((string D64Version, string IcVersion, string ControllerVersion, string FpVersion) firmwaresVersion)
    {
        // Must run first, since it loads the XAML that creates the Label element written on the
        // next line.
        InitializeComponent();
        Label.Text = string.Format(NewVersionText, firmwaresVersion.ControllerVersion, firmwaresVersion.D64Version, firmwaresVersion.IcVersion, firmwaresVersion.FpVersion);
    }

    /// <summary>
    /// Composite format string with placeholders {0} to {3}; {1} and {3} appear several times, so
    /// one value fills every matching slot, and leading spaces and \n characters give the shown
    /// layout.
    /// </summary>
    private const string NewVersionText = "   Доступна новая версия" +
                                          " программного обеспечения (ПО). Рекомендуется установить эту версию" +
                                          " ПО прямо сейчас. Это займет всего несколько минут.\n   ПО версии" +
                                          " {0} работает на 64-х битных версиях ОС не ниже Windows 10 с установленными последними обновлениями.\n" +
                                          "\n   Дополнительно информируем, что на текущий момент актуальные версии прошивок" +
                                          " (ПО):\n     Центральные блоки исполнений:\n     - FP-01: ver.{3};\n     - FP-01-DIN: ver.{3}." +
                                          "\n     Блоки индикации исполнений:\n     - D-64: ver.{1};\n     - DC-3232: ver.{1}" +
                                          ";\n     - DC-F: ver.{1};\n     - DC-WF: ver.{1}.\n     Модуль IC: ver" +
                                          ".{2}.\n" +
                                          "\n   Перед обращением в техническую поддержку убедитесь, что у Вас установлены АКТУАЛЬНЫЕ ВЕРСИИ ПО.";
}
