using System.Windows;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Main;

/// <summary>
/// The main window, showing a <see cref="MainViewModel"/>.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }
}
