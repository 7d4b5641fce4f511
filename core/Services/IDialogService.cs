/*
 * Shows a message to the user as a plain, error or information pop-up.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Shows messages to the user.</summary>
public interface IDialogService
{
    void ShowPopUp(string message);

    void ShowErrorPopUp(string message);

    void ShowInfoPopUp(string message);
}
