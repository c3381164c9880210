/*
 * Shows a modal WPF message box with only an OK button, captioned "Code Flow Explorer", using an
 * exclamation icon unless the caller picks another icon.
 */
using System.Windows;

static class CodeFlowMessageBox
{
	public static void ShowMessage(string message)
	{
		MessageBox.Show(message, "Code Flow Explorer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
	}

	public static void ShowMessageWithIcon(string message, MessageBoxImage image)
	{
		MessageBox.Show(message, "Code Flow Explorer", MessageBoxButton.OK, image);
	}
}
