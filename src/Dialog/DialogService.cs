using System;
using System.Windows;
using Vector.HardwareConfigurator.ConfigurationInterface.Services;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Dialog;

/// <summary>
/// Shows messages in message boxes, owned by the window that the function returns, if any.
/// </summary>
public class DialogService : IDialogService
{
    private const string Caption = "Ethernet Device Configuration";

    private readonly Func<Window> mOwner;

    public DialogService(Func<Window> owner)
    {
        mOwner = owner;
    }

    public void ShowPopUp(string message) => Show(message, MessageBoxImage.None);

    public void ShowErrorPopUp(string message) => Show(message, MessageBoxImage.Error);

    public void ShowInfoPopUp(string message) => Show(message, MessageBoxImage.Information);

    private void Show(string message, MessageBoxImage image)
    {
        var owner = mOwner();
        if (owner == null)
            MessageBox.Show(message, Caption, MessageBoxButton.OK, image);
        else
            MessageBox.Show(owner, message, Caption, MessageBoxButton.OK, image);
    }
}
