using System.Windows.Input;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Item.Common;

/// <summary>A command that runs an action, when its condition allows.</summary>
public class RelayCommand(Action execute, Func<bool> canExecute = null) : ICommand
{
    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter) => canExecute?.Invoke() ?? true;

    public void Execute(object parameter) => execute();

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
