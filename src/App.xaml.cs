/*
 * Decides at startup, from the parsed command-line flags, whether the process runs headless or
 * shows a window. The headless modes are the tool-coupling server, flashing, migration, backup and
 * restore. The windowed modes are the migration wizard, a configuration opened from a file, and
 * the main editor. A single device-access service is built from the same flags on first use and
 * cached in a field, so every mode and the main window share it. For the editor modes,
 * CreateCompositionRoot wires services, factories and view models into a MainViewModel and
 * MainWindow, which OpenDeviceByFile then drives. Messages go to the parent console in headless
 * modes and to pop-ups otherwise, and the headless paths end the application with an exit code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using Vector.HardwareConfigurator.ConfigurationCommon;
using Vector.HardwareConfigurator.ConfigurationInterface.Dialog;
using Vector.HardwareConfigurator.ConfigurationInterface.Item.Common;
using Vector.HardwareConfigurator.ConfigurationInterface.Item.Model;
using Vector.HardwareConfigurator.ConfigurationInterface.Main;
using Vector.HardwareConfigurator.ConfigurationInterface.Manager;
using Vector.HardwareConfigurator.ConfigurationInterface.Obsolete;
using Vector.HardwareConfigurator.ConfigurationInterface.Properties;
using Vector.HardwareConfigurator.ConfigurationInterface.Services;
using Vector.HardwareConfigurator.ConfigurationInterface.Utils;
using Vector.HardwareConfigurator.ConfigurationInterface.Utils.Factory;
using Vector.HardwareConfigurator.ConfigurationInterface.View;
using Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;
using Vector.HardwareConfigurator.Migration;
using Vector.HardwareConfigurator.Model;
using Vector.HardwareConfigurator.Model.AbstractDataModel;
using Vector.HardwareConfigurator.Plugins;
using Vector.HardwareConfigurator.Tool;
using Vector.HardwareConfigurator.XLApi;
using XlDeviceAccess.Vtp;

namespace Vector.HardwareConfigurator.ConfigurationInterface
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Win32 call used with ATTACH_PARENT_PROCESS so that Console.WriteLine output from this
        /// GUI process appears in the console it was launched from; the result is ignored, so a
        /// launch without a parent console simply proceeds.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);

        private const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// Set by ExecuteCommandLine from the mode flags and read by ShowErrorMessage and
        /// ShowInfoMessage; until it is set it stays true and messages go to the console.
        /// </summary>
        private bool mOutputToConsole = true;

        /// <summary>
        /// Assigned only by CreateCompositionRoot; mMainViewModel is the window's DataContext cast
        /// back, so both exist only on the GUI paths.
        /// </summary>
        MainViewModel mMainViewModel;
        MainWindow mMainWindow;
        /// <summary>
        /// Cache filled by GetXlApiService on its first call; later calls return this instance, and
        /// Flash reads the field directly after GetXlApiService has filled it.
        /// </summary>
        IXlApiService mXlApiService;


        /// <summary>
        /// We need to handle both: commandline arguments and  programatically arguments.
        /// </summary>
        /// <param name="e">programatically arguments.</param>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            var cmdLineParser = new CommandLine(e.Args);
            AttachConsole(ATTACH_PARENT_PROCESS);

            // Any exception from the chosen mode lands in the catch below, which discards the
            // exception itself, reports the raw arguments and exits with code 1.
            try
            {
                ExecuteCommandLine(cmdLineParser);
            }
            catch
            {
                // The arguments are rejoined with single spaces, so the arguments --a and b are
                // reported as '--a b'.
                var errorMessage = "Starting Ethernet Device Configuration failed! " +
                            "Passed cmd line parameters: '" +
                            string.Join(" ", e.Args) + "'";
                ShowErrorMessage(errorMessage);
                //just in case...
                Shutdown(1);
            }
        }
    
        private void ShowErrorMessage(string output)
        {
            // The console branch relies on the console attached at startup; the pop-up branch
            // builds a DialogService whose window provider returns null, unlike the one in
            // CreateCompositionRoot, which returns mMainWindow.
            if (mOutputToConsole == true)
            {
                Console.WriteLine(output);
            }
            else
            {
                var dialogService = new DialogService(() => null);
                dialogService.ShowErrorPopUp(output);
            }
        }

        /// <summary>
        /// Same routing as ShowErrorMessage, used for informational text.
        /// </summary>
        private void ShowInfoMessage(string output)
        {
            if (mOutputToConsole == true)
            {
                Console.WriteLine(output);
            }
            else
            {
                var dialogService = new DialogService(() => null);
                dialogService.ShowInfoPopUp(output);
            }
        }


        private void ExecuteCommandLine(CommandLine cmdLineParser)
        {
            // Server, flash, migration and backup modes report to the console; restore, the
            // migration wizard, opening a file and the default editor use pop-ups, although Flash
            // prints its own errors with Console.WriteLine whatever this flag says.
            mOutputToConsole = cmdLineParser.ShouldStartBackendServer || cmdLineParser.ShouldFlash || cmdLineParser.ShouldDoMigration || cmdLineParser.ShouldBackup;

            // Stops here when a device named on the command line cannot be reached;
            // CheckDeviceVersion has already reported the error.
            if (!CheckDeviceVersion(cmdLineParser))
                return;

            // The branches are tried in this order and only the first flag that is set runs, so a
            // command line asking for both flashing and backup only flashes.
            if (cmdLineParser.ShouldStartBackendServer)
            {
                // The server gets the same cached device service that every other mode uses.
                ToolCouplingServer.OpenServer(GetXlApiService(cmdLineParser));
            }
            else if (cmdLineParser.ShouldFlash)
            {
                // Flash ends the application itself, with exit code 0 on success or 1 on any
                // error.
                Flash(cmdLineParser, cmdLineParser.FlashFile);
            }
            else if (cmdLineParser.ShouldDoMigrationWizard)
            {
                StartMigrationWizard(cmdLineParser);
            }
            else if (cmdLineParser.ShouldDoMigration)
            {
                // An exception from Migrate skips this Shutdown and reaches the catch in
                // App_Startup, which exits with code 1.
                Migrate(cmdLineParser.VasetFile, cmdLineParser.MigrationTargetPath);
                Shutdown();
            }
            else if (cmdLineParser.ShouldBackup)
            {
                // Backup and restore need a device identified on the command line; without one
                // they do nothing but still shut down.
                if (cmdLineParser.HasObjectIdentifier)
                {
                    CreateBackup(cmdLineParser);
                }
                Shutdown();
            } 
            else if (cmdLineParser.ShouldRestore)
            {
                if (cmdLineParser.HasObjectIdentifier)
                {
                    Restore(cmdLineParser);
                }
                Shutdown();
            }
            else if (cmdLineParser.ShouldOpenDeviceByFile)
            {
                // ShouldOpenDeviceByFile is taken from commandline parameter --deviceConfigFilePath. This specifies the path of a configuration file and tells the GUI to open this file and to show it in the device view when launching the GUI [OPENLABS-1170].
                OpenDeviceByFile(cmdLineParser);
            }
            else
            {
                // The default GUI path always validates the caller and hardware name.
                CreateCompositionRoot(cmdLineParser, checkArgs: true);
                // Show is called only after CreateCompositionRoot has assigned mMainWindow.
                mMainWindow.Show();
            }
        }

        private void Migrate(string vasetPath, string targetPath)
        {
            // Each device configuration found in the vaset is converted into its own XML file
            // under targetPath.
            var migrationService = new MigrationService(new PluginAPIService());
            var migratedDevices = migrationService.Migrate(vasetPath, vasetPath, true);

            // CreateDirectory also succeeds when the folder already exists, so a rerun into the
            // same target works.
            Directory.CreateDirectory(targetPath);

            foreach (var migratedDevice in migratedDevices)
            {
                // A device with HwName A and HwIndex 2 is written to A_2.xml; two devices with the
                // same name and index map to the same path.
                string dataPath = Path.Combine(targetPath, $@"{migratedDevice.HwName}_{migratedDevice.HwIndex}.xml");

                Serialization.Serialize(migratedDevice.HardwareConfig, dataPath);
            }
        }

        private void OpenDeviceByFile(CommandLine cmdLineParser)
        {
            // Becomes true only when the saved serial number was not found and a replacement
            // device chosen by the user connected.
            bool showLogger = false;
            var readHardware = false;
            // readHardware false selects the MainViewModel constructor without hardware index and
            // basic type, and checkArgs false skips the caller and hardware-name checks.
            CreateCompositionRoot(cmdLineParser, false, readHardware);

            try
            {
                // Only the first interface configuration of the file is used; an empty list makes
                // First throw, which the catch below turns into exit code 2.
                VectorInterfaceConfiguration tempVectorInterfaceConfiguration = Serialization.Deserialize(cmdLineParser.OpenDeviceByFilePath, true).VectorInterfaceConfigurations.First();

                var sn = tempVectorInterfaceConfiguration.SerialNumber;
                var ean = tempVectorInterfaceConfiguration.ArticleNumber;

                // First tries the serial number stored in the file, passing -1 as the index; the
                // retry below passes the chosen device's own DevIndex.
                if (!mMainViewModel.ConnectToDevice(sn, -1))
                {
                    // no device with this SN available -> Look for a device of the same type
                    var xlApiService = GetXlApiService(cmdLineParser);

                    // Create the hwType parameter. Combining the eanPart and snPart and BasicItemType of the config file will lead to the wanted configuration
                    var hwType = new XL_DEVICE
                    {
                        HwType = xlApiService.ToHwTypeNum(tempVectorInterfaceConfiguration.ToString()),
                        SerialNumber = tempVectorInterfaceConfiguration.SerialNumber
                    };

                    // Candidates are devices whose hardware type matches the type derived from the
                    // file's configuration name.
                    var compatibleDevices = xlApiService.GetAllV3DevicesSameType(hwType.HwType);

                    if (compatibleDevices.Count() > 0)
                    {
                        // Got compatible devices but no device with the configured SN
                        // Store Device with same type that is available. Write it to a mapping list
                        // Create the SelectDevice window
                        List<Tuple<string, string, int, List<Tuple<XL_DEVICE, bool>>>> devicesMapping = new List<Tuple<string, string, int, List<Tuple<XL_DEVICE, bool>>>>();
                        // One mapping entry holds the file path, the configuration name, the saved
                        // serial number and the compatible devices; SelectDevice returns the
                        // user's choice through its Mapping.
                        devicesMapping.Add(new Tuple<string, string, int, List<Tuple<XL_DEVICE, bool>>> (cmdLineParser.OpenDeviceByFilePath, tempVectorInterfaceConfiguration.ToString(), sn, compatibleDevices));

                        var selectDevice = new SelectDevice(devicesMapping, xlApiService, false);

                        // Any close other than OK, including a dialog result that is not true,
                        // exits with code 1 without showing the main window.
                        if (selectDevice.ShowDialog() == true && selectDevice.Answer == SelectDevice.CloseOptions.OK)
                        {
                            // Only one entry was added to the mapping, so element 0 holds the
                            // choice for this file.
                            var selectedDevice = selectDevice.Mapping.ElementAt(0).SelectedDevice;     // The first and only device in the Mapping list
                            // Make sure that the I/O HAT is in V3 mode
                            if (!selectedDevice.IsV3Mode)
                                xlApiService.SwitchEthernetVersion(true);

                            // Connect to the (possibly) other device
                            if (!mMainViewModel.ConnectToDevice(selectedDevice.SerialNumber, selectedDevice.Device.DevIndex))
                            {
                                // Connecting to the chosen device failed, so the error is reported
                                // and the app exits with code 1 before the configuration is
                                // opened.
                                ShowErrorMessage(Singleton<Properties.STRResourceManager>.Instance.GetString(ConfigurationInterface.Properties.Resources.OpenDeviceByFileErrorDeviceNotFound));
                                Shutdown(1);
                                return;
                            }
                            else
                            {
                                // actually connecting to a device that we just added to the view
                                showLogger = true;
                            }
                        }
                        else
                        {
                            Shutdown(1);
                            return;
                        }
                    }
                    else
                    {
                        // No device of this type is present; the file still opens, but flashing is
                        // disabled and the view shows the hardware type as the connected hardware.
                        mMainViewModel.AllowFlashing = false; // no identify for any device!
                        mMainViewModel.HardwareConnected = hwType.HwType.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while reading the file or connecting ends the app with code 2,
                // distinct from the code 1 used for a cancelled or failed device choice.
                ShowErrorMessage(e.Message);
                Shutdown(2);
                return;
            }
            // Reached when the saved device connected, a replacement connected, or no compatible
            // device exists.
            mMainViewModel.OpenConfiguration(cmdLineParser.OpenDeviceByFilePath, showLogger);
            mMainWindow.Show();
        }

        private void Restore(CommandLine cmdLineParser)
        {
            // The caller already checks the identifier; this keeps the method from running without
            // one.
            if (!cmdLineParser.HasObjectIdentifier) return;

            var pluginApiService = new PluginAPIService();
            var xlApiService = GetXlApiService(cmdLineParser);
            var persistencyService = new PersistencyService(new TransformerService(), xlApiService, pluginApiService);

            // Points the shared service at the device from the command line before the persistency
            // service lists that device's recent configurations.
            xlApiService.DevIndex = cmdLineParser.HwIndex;
            xlApiService.HwType = xlApiService.ToHwTypeNum(cmdLineParser.HwName);

            // A recent XML configuration is preferred; a vaset one is used only when no XML is
            // listed, and when neither exists nothing is flashed.
            if (persistencyService.CurrentDeviceRecentXMLConfigs().Any())
            {
                var configPath = persistencyService.CurrentDeviceRecentXMLConfigs().First();
                // The first listed entry is flashed; Flash then shuts down with its own exit code.
                Flash(cmdLineParser, configPath);
            }
            else if (persistencyService.CurrentDeviceRecentVasetConfigs().Any())
            {
                var configPath = persistencyService.CurrentDeviceRecentVasetConfigs().First();
                Flash(cmdLineParser, configPath);
            }
        }

        private bool CheckDeviceVersion(CommandLine cmdLineParser)
        {
            // Without a device identifier there is nothing to check, so startup continues.
            if (!cmdLineParser.HasObjectIdentifier) return true;

            IXlApiService xlApiService;
            try
            {
                // A timeout while building the service is reported and stops startup without an
                // explicit Shutdown.
                xlApiService = GetXlApiService(cmdLineParser);
            }
            catch (System.TimeoutException e)
            {
                ShowErrorMessage(e.Message);
                return false;
            }

            try
            {
                // The driver version is requested only to see whether the device answers; its
                // value is discarded.
                xlApiService.GetDriverVersion();
            }
            catch (DeviceNotFoundException)
            {
                // DevIndex is zero-based while the message shows it one-based, so index 0 appears
                // as 1.
                var errorMessage = Singleton<STRResourceManager>.Instance.GetString(ConfigurationInterface.Properties.Resources.ErrorByGetHardwareVersionNumber, xlApiService.HwType.ToString(), (xlApiService.DevIndex + 1).ToString());
                ShowErrorMessage(errorMessage);
                Shutdown(1);
                return false;
            }

            return true;
        }

        private void CreateBackup(CommandLine commandLine)
        {
            var pluginApiService = new PluginAPIService();
            var xlApiService = GetXlApiService(commandLine);
            var persistencyService = new PersistencyService(new TransformerService(), xlApiService, pluginApiService);

            // Reads the device's current configuration and hands it straight to the persistency
            // service for saving; no target path comes from the command line.
            persistencyService.SaveToPublicFolder(persistencyService.ReadHardwareConfiguration());
        }

        private void StartMigrationWizard(CommandLine commandLine)
        {
            var pluginApiService = new PluginAPIService();
            var xlApiService = GetXlApiService(commandLine);

            // Shows the wizard modally, so StartMigrationWizard returns only after the window is
            // closed.
            void OpenWindow(object viewModel)
            {
                new MigrationWizardWindow
                {
                    DataContext = viewModel
                }.ShowDialog();
            }

            // The wizard shares the cached device service; the tool XML named on the command line
            // is read whole into memory, and a missing file throws to the catch in App_Startup.
            var viewModel = new MigrationWizardViewModel(
                new MigrationService(pluginApiService),
                xlApiService,
                new PersistencyService(
                    new TransformerService(),
                    xlApiService,
                    pluginApiService
                ),
                new MergeApplicationService(),
                File.ReadAllBytes(commandLine.VectorToolXml)
                );

            OpenWindow(viewModel);
        }

        private void CreateCompositionRoot(CommandLine cmdLineParser, bool checkArgs = false, bool readHardware = true)
        {
            // Fresh collections per call: networks is published through the CollectionManager
            // singleton, and uplinks goes to the filter, layout, uplink list and main view model
            // so that they all see one list.
            ObservableCollection<Network> networks = new ObservableCollection<Network>();
            ObservableCollection<Uplink> uplinks = new ObservableCollection<Uplink>();

            Singleton<CollectionManager>.Instance.Networks = networks;

            // This logger is passed to the layout service and main view model, and records the
            // executable path at the end of this method.
            var loggerService = new LoggerServiceMock();
            var filterService = new FilterService(uplinks);
            // The filter service is built over the shared uplinks and also published through a
            // singleton provider.
            Singleton<FilterServiceProvider>.Instance.FilterService = filterService;

            var pluginApiService = new PluginAPIService();
            var transformerService = new TransformerService();

            // Same cached service as every other mode; device index and type come from the command
            // line when an identifier is given.
            var xlApiService = GetXlApiService(cmdLineParser);


            // The provider reads mMainWindow only when invoked, so pop-ups raised before the
            // window is assigned below, such as those in CheckValidArgs, get null as their owner.
            var dialogService = new DialogService(() => { return mMainWindow; });
            var selectionService = new SelectionService();
            var dragAndDropService = new DragAndDropService();
            var hardwareService = new HardwareService(selectionService);
            var persistencyService = new PersistencyService(transformerService, xlApiService, pluginApiService);
            var portDictionaryService = new PhysicalPortDictionaryService(hardwareService);
            var layoutService = new LayoutService(hardwareService, dialogService, selectionService, loggerService, xlApiService, portDictionaryService, uplinks);

            // Factories are built in dependency order: segment factories need both port factories,
            // and network factories need the segment factory.
            var physicalPortViewModelFactory = new PhysicalPortViewModelFactory(selectionService, layoutService, dragAndDropService, xlApiService, dialogService);
            var virtualPortViewModelFactory = new VirtualPortViewModelFactory(selectionService, layoutService, dragAndDropService);
            var segmentViewModelFactory = new SegmentViewModelFactory(selectionService, layoutService, dragAndDropService, virtualPortViewModelFactory, physicalPortViewModelFactory);
            var networkViewModelFactory = new NetworkViewModelFactory(selectionService, layoutService, dragAndDropService, segmentViewModelFactory);
            var uplinkViewModelFactory = new UplinkViewModelFactory(selectionService);

            var portDictionaryViewModel = new PortDictionaryViewModel(hardwareService, layoutService, virtualPortViewModelFactory, physicalPortViewModelFactory, portDictionaryService);
            var segmentDictionaryViewModel = new SegmentDictionaryViewModel(layoutService, segmentViewModelFactory, hardwareService);
            var layoutViewModel = new LayoutViewModel(layoutService, hardwareService, xlApiService, networkViewModelFactory, networks);
            var uplinkListViewModel = new UplinkListViewModel(uplinks, uplinkViewModelFactory, selectionService);
            var propertyWindowViewModel = new PropertyWindowViewModel(selectionService, layoutService);
            var panelsViewModel = new PanelsViewModel(selectionService, layoutViewModel, segmentDictionaryViewModel, uplinkListViewModel, portDictionaryViewModel, propertyWindowViewModel) { };


            // The layout service exists before LayoutViewModel, so the layout is wired back into
            // it once the view model has created it.
            layoutService.Layout = layoutViewModel.Layout;


            if (checkArgs)
            {
                // Only the default GUI path validates the caller and hardware name.
                CheckValidArgs(cmdLineParser, dialogService);
            }

            // remoteLocation stays null for local devices, becomes USB for a USB gateway, or the
            // text form of the IPv4 address.
            string remoteLocation = null;
            if (cmdLineParser.ShouldUSBRemote)
            {
                remoteLocation = "USB";
            }
            else if (cmdLineParser.ShouldIPv4Remote)
            {
                remoteLocation = cmdLineParser.Ipv4Address.ToString();
            }

            // A hardware name the plugin lookup does not know yields null and falls back to an
            // empty string.
            string basicType = pluginApiService.GetHWType(cmdLineParser.HwName)?.HWName ?? "";

            // readHardware selects the constructor: the first passes hardware index and basic
            // type, the second omits them and is the one OpenDeviceByFile uses.
            mMainWindow = new MainWindow()
            {
                DataContext = readHardware ? new MainViewModel(
                    uplinks,
                    remoteLocation,
                    cmdLineParser.HwIndex,
                    basicType,
                    panelsViewModel,
                    selectionService,
                    hardwareService,
                    layoutService,
                    dialogService,
                    loggerService,
                    pluginApiService,
                    xlApiService,
                    persistencyService,
                    transformerService)
                : new MainViewModel(
                    uplinks,
                    remoteLocation,
                    panelsViewModel,
                    selectionService,
                    hardwareService,
                    layoutService,
                    dialogService,
                    loggerService,
                    pluginApiService,
                    xlApiService,
                    persistencyService,
                    transformerService)
            };

            // Kept so OpenDeviceByFile can drive the view model after the window is built.
            mMainViewModel = (MainViewModel)mMainWindow.DataContext;

            loggerService.WriteLine("App.ApplicationPath = \"" + Assembly.GetExecutingAssembly().Location + "\"");
        }

        private void CheckValidArgs(CommandLine cmdLineParser, IDialogService dialogService)
        {
            // The caller name is compared case-insensitively against a fixed expected value; a
            // mismatch shows a pop-up and requests shutdown.
            if (string.Compare(cmdLineParser.Caller, "vCanConf", StringComparison.OrdinalIgnoreCase) != 0)
            {
                dialogService.ShowPopUp(Singleton<STRResourceManager>.Instance.GetString(ConfigurationInterface.Properties.Resources.ApplicationMustBeStartedByvCANConf));
                Shutdown();
            }

            // A null or empty hardware name is reported as an error and also requests shutdown.
            if (string.IsNullOrEmpty(cmdLineParser.HwName))
            {
                dialogService.ShowErrorPopUp("No Hardware specified");
                Shutdown();
            }
        }

        private void Flash(CommandLine commandLine, string filePath)
        {
            // Stays 0 unless a step throws; the method ends by shutting down with this code in
            // both cases.
            int exitcode = 0;
            var pluginApiService = new PluginAPIService();
            var transformerService = new TransformerService();
            var xlApiService = GetXlApiService(commandLine);
            var persistencyService = new PersistencyService(transformerService, xlApiService, pluginApiService);
            var migrationService = new MigrationService(pluginApiService);

            try
            {
                HardwareConfiguration hardwareConfiguration;

                // The extension alone selects the format, ignoring case, so .VASET also counts as
                // a vaset.
                bool isVaset = filePath.EndsWith(".vaset", StringComparison.CurrentCultureIgnoreCase);

                if (isVaset)
                {
                    // A vaset is migrated in memory and must yield exactly one device, because one
                    // configuration is written to the single target device.
                    var migratedConfigs = migrationService.Migrate(filePath, filePath, true)
                        .ToList();


                    if (migratedConfigs.Count != 1)
                        throw new System.Exception("You can only flash a vaset file with exactly one device configuration.");

                    hardwareConfiguration = migratedConfigs.First().HardwareConfig;
                }
                else
                {
                    // Any other extension is read directly as an XML hardware configuration.
                    hardwareConfiguration = Serialization.Deserialize(filePath, false);
                }

                // The file's serial and article numbers are replaced by the connected device's, so
                // a configuration saved from another unit can be written to this one.
                VectorInterfaceConfiguration tempVectorInterfaceConfiguration = hardwareConfiguration.VectorInterfaceConfigurations.First();
                tempVectorInterfaceConfiguration.SerialNumber = xlApiService.GetSerialNumber();
                tempVectorInterfaceConfiguration.ArticleNumber = xlApiService.GetArticleNumber();

                // A version string that cannot be parsed counts as acceptable; only a parseable
                // version newer than the application is rejected, and nothing is written.
                var isVersionOK = !System.Version.TryParse(hardwareConfiguration.Version, out var cfgVersion) || cfgVersion <= Serialization.AppVersion;

                if (isVersionOK == false)
                    throw new System.Exception(Singleton<STRResourceManager>.Instance.GetString(ConfigurationInterface.Properties.Resources.WrongCfgVersion, Serialization.AppVersion.ToString(), cfgVersion.ToString()));
                else
                {
                    // File validation runs only after the version check has passed.
                    if (isVaset == false)
                        //already validated by migration
                        Serialization.Validate(filePath);
                }

                // mXlApiService is the same instance as xlApiService, because GetXlApiService
                // stored it in that field before returning it.
                var validator = new ConfigurationVersusVariantValidator(mXlApiService);

                IHWVariant hwVariant;
                try
                {
                    var hwRevision = mXlApiService.GetHWRevision();
                    // The variant matching the device's hardware revision is preferred; otherwise
                    // the first variant listed for the type is used, and hwVariant is null when
                    // the type lists none.
                    hwVariant = pluginApiService.GetHWVariant(xlApiService.HwType.ToString(), hwRevision) ?? pluginApiService.GetHWVariants(xlApiService.HwType.ToString()).FirstOrDefault();
                }
                catch (DeviceNotFoundException)
                {
                    // A missing device becomes a plain message so that the outer catch prints it
                    // like any other error.
                    throw new System.Exception("Device not found");
                }

                // The collected errorList is not printed; only a message naming the file is.
                if (!validator.Validate(hardwareConfiguration, hwVariant, out var errorList))
                    throw new System.Exception(Singleton<STRResourceManager>.Instance.GetString(ConfigurationInterface.Properties.Resources.ChannelFindingFlash, filePath));

                // The device is written only after format, version and channel validation have all
                // passed.
                persistencyService.WriteHardwareConfiguration(hardwareConfiguration);
            }
            catch (System.Exception e)
            {
                exitcode = 1;
                // Errors are printed straight to the console, whatever mOutputToConsole says.
                Console.WriteLine(e.Message);
            }

            Shutdown(exitcode);
        }

        private IGatewayConnectionInfo GetGatewayFromCommandLine(CommandLine commandLine)
        {
            // USB takes precedence when both remote flags are set; IPv4 uses port 0 on the given
            // address, and with neither flag the method throws.
            if (commandLine.ShouldUSBRemote) return new UsbConnectionInfo { HardwareIndex = commandLine.USBHwIndex, HardwareType = commandLine.USBHwType };
            if (commandLine.ShouldIPv4Remote) return new Ipv4ConnectionInfo { EndPoint = new IPEndPoint(commandLine.Ipv4Address, 0) };
            throw new InvalidOperationException();
        }

        private IXlApiService GetXlApiService(CommandLine commandLine)
        {
            // Every later call returns the first instance, so the flags seen on that first call
            // decide remote or local access.
            if (mXlApiService != null) return mXlApiService;
            var pluginApiService = new PluginAPIService();

            DeviceAccess.DeviceBackendManager deviceBackendManager;
            // Remote mode pairs a placeholder local backend with gateway discovery, which is
            // started before the service is created; local mode uses a local command handler and
            // backend.
            if (commandLine.ShouldRemote)
            {
                var localDeviceDummy = new DummyLocalDeviceBackend();
                var deviceDiscovery = new VtpDeviceDiscovery(GetGatewayFromCommandLine(commandLine));
                deviceBackendManager = new DeviceAccess.DeviceBackendManager(localDeviceDummy, deviceDiscovery);
                deviceDiscovery.Start();
            }
            else
            {
                var localXlCommandHandler = new XlDeviceAccess.Shared.DeviceCommands.LocalDeviceCommandHandler();
                var localDeviceBackend = new XlDeviceAccess.Shared.LocalDeviceBackend(localXlCommandHandler, pluginApiService);
                deviceBackendManager = new DeviceAccess.DeviceBackendManager(localDeviceBackend);
            }

            mXlApiService = new PrototypeXlApiService(deviceBackendManager, pluginApiService);

            // Without a device identifier the service keeps its default index and type; with one,
            // the type comes from the plugin lookup of HwName.
            if (commandLine.HasObjectIdentifier)
            {
                mXlApiService.DevIndex =  commandLine.HwIndex;
                mXlApiService.HwType = new XL_HWTYPE(pluginApiService.GetHWType(commandLine.HwName).HWType);
            }
            
            return mXlApiService;
        }
    }
}
