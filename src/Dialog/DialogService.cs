/*
 * Shows the program's message boxes, all with one fixed caption and only an OK button, so the
 * three public methods differ only in their icon. Each call asks the owner function for a window
 * anew, so the owning window can change between calls.
 */
using System;
using System.Windows;
using Vector.HardwareConfigurator.ConfigurationInterface.Services;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Dialog;

/// <summary>Shows messages in message boxes, owned by the window that the function returns.</summary>
public class DialogService(Func<Window> owner) : IDialogService
{
    private const string Caption = "Ethernet Device Configuration";

    public void ShowPopUp(string message) => Show(message, MessageBoxImage.None);

    public void ShowErrorPopUp(string message) => Show(message, MessageBoxImage.Error);

    public void ShowInfoPopUp(string message) => Show(message, MessageBoxImage.Information);

    private void Show(string message, MessageBoxImage image)
    {
        var window = owner();
        // A null window takes the overload without an owner rather than being passed on as the
        // owner.
        if (window == null)
            MessageBox.Show(message, Caption, MessageBoxButton.OK, image);
        else
            MessageBox.Show(window, message, Caption, MessageBoxButton.OK, image);
    }
}
