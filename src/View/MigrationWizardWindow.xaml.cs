using System.Windows;

namespace Vector.HardwareConfigurator.ConfigurationInterface.View;

/// <summary>The migration wizard, showing a MigrationWizardViewModel.</summary>
public partial class MigrationWizardWindow : Window
{
    public MigrationWizardWindow()
    {
        InitializeComponent();
    }
}
