using System.Net;
using System.Net.Sockets;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils;

/// <summary>
/// The options of the command line. It never throws: an option whose value is missing or bad
/// counts as absent.
/// </summary>
public class CommandLine
{
    public CommandLine(string[] args)
    {
        for (var i = 0; i < args.Length; i++)
        {
            // The n-th value after the option, or null when it is missing.
            string Value(int n = 1) => i + n < args.Length && !args[i + n].StartsWith("--") ? args[i + n] : null;

            switch (args[i])
            {
                case "--server": ShouldStartBackendServer = true; break;
                case "--flash": FlashFile = Value(); break;
                case "--migrate":
                    if (Value(2) != null)
                    {
                        VasetFile = Value();
                        MigrationTargetPath = Value(2);
                    }
                    break;
                case "--migrationWizard": VectorToolXml = Value(); break;
                case "--backup": ShouldBackup = true; break;
                case "--restore": ShouldRestore = true; break;
                case "--deviceConfigFilePath": OpenDeviceByFilePath = Value(); break;
                case "--caller": Caller = Value(); break;
                case "--hwName": HwName = Value(); break;
                case "--hwIndex": HwIndex = int.TryParse(Value(), out var hwIndex) ? hwIndex : 0; break;
                case "--usbRemote":
                    if (int.TryParse(Value(2), out var usbHwIndex) && Value() != null)
                    {
                        USBHwType = Value();
                        USBHwIndex = usbHwIndex;
                    }
                    break;
                case "--ipv4Remote":
                    Ipv4Address = IPAddress.TryParse(Value() ?? "", out var address) && address.AddressFamily == AddressFamily.InterNetwork ? address : null;
                    break;
            }
        }
    }

    public bool ShouldStartBackendServer { get; }

    public bool ShouldFlash => FlashFile != null;

    public bool ShouldDoMigration => VasetFile != null;

    public bool ShouldDoMigrationWizard => VectorToolXml != null;

    public bool ShouldBackup { get; }

    public bool ShouldRestore { get; }

    public bool ShouldOpenDeviceByFile => OpenDeviceByFilePath != null;

    public bool ShouldUSBRemote => USBHwType != null;

    public bool ShouldIPv4Remote => Ipv4Address != null;

    public bool ShouldRemote => ShouldUSBRemote || ShouldIPv4Remote;

    public bool HasObjectIdentifier => !string.IsNullOrEmpty(HwName);

    public string FlashFile { get; }

    public string VasetFile { get; }

    public string MigrationTargetPath { get; }

    public string VectorToolXml { get; }

    public string OpenDeviceByFilePath { get; }

    public string Caller { get; }

    public string HwName { get; }

    public int HwIndex { get; }

    public string USBHwType { get; }

    public int USBHwIndex { get; }

    public IPAddress Ipv4Address { get; }
}
