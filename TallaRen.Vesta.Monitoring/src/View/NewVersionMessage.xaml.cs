/*
 * Dialog that shows a Russian new-version notice filled in with version numbers supplied by the
 * caller.
 */
using DevExpress.Xpf.Core;
using System.Windows;

namespace TallaRen.Vesta.Monitoring.View
{
    public partial class NewVersionMessage : ThemedWindow
    {
        /// <summary>
        /// Composite format string: {0} is the application version, {3} the central-unit firmware
        /// used twice, {1} the display-unit firmware used four times, and {2} the module version.
        /// </summary>
        private const string NewVersionText =
            @"   Доступна новая версия программного обеспечения (ПО). Рекомендуется установить эту версию ПО прямо сейчас. Это займет всего несколько минут.
   ПО версии {0} работает на 64-х битных версиях ОС не ниже Windows 10 с установленными последними обновлениями.

   Дополнительно информируем, что на текущий момент актуальные версии прошивок (ПО):
     Центральные блоки исполнений:
     - FP-01: ver.{3};
     - FP-01-DIN: ver.{3}.
     Блоки индикации исполнений:
     - D-64: ver.{1};
     - DC-3232: ver.{1};
     - DC-F: ver.{1};
     - DC-WF: ver.{1}.
     Модуль IC: ver.{2}.

   Перед обращением в техническую поддержку убедитесь, что у Вас установлены АКТУАЛЬНЫЕ ВЕРСИИ ПО.";

        public NewVersionMessage((string, string, string, string) firmwaresVersion)
        {
            this.InitializeComponent();

            // Tuple items go to placeholders {0} through {3} in order, so Item4 fills both
            // central-unit lines and Item2 fills all four display-unit lines.
            Label.Text = string.Format(NewVersionText, firmwaresVersion.Item1, firmwaresVersion.Item2, firmwaresVersion.Item3, firmwaresVersion.Item4);
        }
    }
}
