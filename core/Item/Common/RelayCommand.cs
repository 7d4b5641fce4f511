using System.Windows.Input;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Item.Common;

/// <summary>A command that runs an action, when its condition allows.</summary>
public class RelayCommand : ICommand
{
    private readonly Action mExecute;
    private readonly Func<bool> mCanExecute;

    public RelayCommand(Action execute, Func<bool> canExecute = null)
    {
        mExecute = execute;
        mCanExecute = canExecute;
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter) => mCanExecute?.Invoke() ?? true;

    public void Execute(object parameter) => mExecute();

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
