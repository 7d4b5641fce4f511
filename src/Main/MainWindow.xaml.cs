using System.Windows;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Main;

/// <summary>The main window, showing a MainViewModel.</summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }
}
