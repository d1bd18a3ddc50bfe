using TallaRen.Vesta.Common;
using System.Windows;

namespace TallaRen.Vesta.Monitoring.Templates
{
    /// <summary>
    /// Confirmation questions to the operator.
    /// </summary>
    public static class Ask
    {
        /// <summary>
        /// True only when the operator answers Yes.
        /// </summary>
        public static bool RealyAskAreYouSure(string text)
        {
            return MessageBox.Show(text, ResManager.AreYouSure, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
