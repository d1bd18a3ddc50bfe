/*
 * Thin wrappers over MessageBox.Show with fixed buttons and icons. The error boxes are captioned
 * with the localized error title, while Info, Warning and RealyAskAreYouSure use the program
 * title, and the YesNo variants take the caller's caption. Each returns the pressed button, except
 * RealyAskAreYouSure, which returns a bool.
 */
using System.Windows;
using TallaRen.Vesta.Common;

namespace TallaRen.Vesta.Configurator.Templates
{
    /// <summary>
    /// Message boxes the program asks and tells through.
    /// </summary>
    public static class Ask
    {
        public static void Failed(string message) =>
            MessageBox.Show(message, ResManager.Error, MessageBoxButton.OK, MessageBoxImage.Error);

        /// <summary>
        /// Used where the user may still go on: OK continues and Cancel stops.
        /// </summary>
        public static MessageBoxResult FailedOkCancel(string message) =>
            MessageBox.Show(message, ResManager.Error, MessageBoxButton.OKCancel, MessageBoxImage.Error);

        public static void Info(string message) =>
            MessageBox.Show(message, ResManager.Configurator, MessageBoxButton.OK, MessageBoxImage.Information);

        public static MessageBoxResult InfoYesNo(string caption, string message) =>
            MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);

        public static MessageBoxResult InfoYesNoCancel(string caption, string message) =>
            MessageBox.Show(message, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

        /// <summary>
        /// Only Yes gives true; any other result gives false.
        /// </summary>
        public static bool RealyAskAreYouSure(string message) =>
            MessageBox.Show(message, ResManager.Configurator, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

        public static void Warning(string message) =>
            MessageBox.Show(message, ResManager.Configurator, MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}
