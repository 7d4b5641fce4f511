using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Vector.HardwareConfigurator.XLApi;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Dialog;

/// <summary>Lets the user choose, for each file whose device is not connected, a device of the same type.</summary>
public partial class SelectDevice : Window
{
    private readonly IXlApiService mXlApiService;

    /// <param name="multipleFiles">whether several files are mapped; each gets its row either way.</param>
    public SelectDevice(List<Tuple<string, string, int, List<Tuple<XL_DEVICE, bool>>>> devicesMapping, IXlApiService xlApiService, bool multipleFiles)
    {
        InitializeComponent();
        mXlApiService = xlApiService;
        Mapping = devicesMapping.Select(entry => new DeviceMapping(entry.Item1, entry.Item2, entry.Item3, entry.Item4.Select(device => new CompatibleDevice(device.Item1, device.Item2)).ToList())).ToList();
        DataContext = this;
    }

    public enum CloseOptions
    {
        OK,
        Cancel
    }

    public CloseOptions Answer { get; private set; } = CloseOptions.Cancel;

    public List<DeviceMapping> Mapping { get; }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        // The chosen device becomes the current one, so that the calls which follow reach it.
        var selectedDevice = Mapping[0].SelectedDevice;
        mXlApiService.SelectDevice(selectedDevice.SerialNumber, selectedDevice.Device.DevIndex);
        Answer = CloseOptions.OK;
        DialogResult = true;
    }
}
