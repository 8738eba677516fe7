namespace app2.Properties {
    using System;
    
    
    /// <summary>
    ///   Třída pro vyhledávání lokalizovaných řetězců apod.
    /// </summary>
    // Tato třída byla generována automaticky třídou StronglyTypedResourceBuilder
    // pomocí takového nástroje jako ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a pak znovu spusťte nástroj ResGen
    // s argumentem /str nebo si znovu sestavte svůj projekt VS.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vrací zpět ve spojitosti s touto třídou ukládanou instanci ResourceManager používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("app2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost aktuálního vlákna CurrentUICulture u všech
        ///   vyhledání prostředků pomocí této třídy pevně stanovených typů.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný &quot;About Vipa Reading&quot;.
        /// </summary>
        internal static string AboutVipaReading {
            get {
                return ResourceManager.GetString("AboutVipaReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Adapter detected and set to port {0}.
        /// </summary>
        internal static string AdapterDetectedAndSetToPort {
            get {
                return ResourceManager.GetString("AdapterDetectedAndSetToPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Adapter not found. Try to reconnect and detect again or select port manually..
        /// </summary>
        internal static string AdapterNotFoundTryReconnectAndDetectOrSelectManually {
            get {
                return ResourceManager.GetString("AdapterNotFoundTryReconnectAndDetectOrSelectManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Address.
        /// </summary>
        internal static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Address Filter Screen.
        /// </summary>
        internal static string AddressFilterScreen {
            get {
                return ResourceManager.GetString("AddressFilterScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Obrazovka Filtr adres.
        /// </summary>
        internal static string AddressFilterScreenD {
            get {
                return ResourceManager.GetString("AddressFilterScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Address validation was rejected..
        /// </summary>
        internal static string AddressValidationRejected {
            get {
                return ResourceManager.GetString("AddressValidationRejected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Administration.
        /// </summary>
        internal static string Administration {
            get {
                return ResourceManager.GetString("Administration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Allowed time diference (minutes).
        /// </summary>
        internal static string AllowedTimeDifferenceMinutes {
            get {
                return ResourceManager.GetString("AllowedTimeDifferenceMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Allowed time for electronic sealing of broken device.
        /// </summary>
        internal static string AllowedTimeElectronicSealingBreakingSeconds {
            get {
                return ResourceManager.GetString("AllowedTimeElectronicSealingBreakingSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný All readings was saved to file {0}. Processed devices count = {1}..
        /// </summary>
        internal static string AllReadingsSavingSuccessful {
            get {
                return ResourceManager.GetString("AllReadingsSavingSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Application login.
        /// </summary>
        internal static string ApplicationLogin {
            get {
                return ResourceManager.GetString("ApplicationLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Automatic adapter check on connect.
        /// </summary>
        internal static string AutomaticAdapterCheck {
            get {
                return ResourceManager.GetString("AutomaticAdapterCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Available ports detected.
        /// </summary>
        internal static string AvailableComPorts {
            get {
                return ResourceManager.GetString("AvailableComPorts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Back Flow.
        /// </summary>
        internal static string BackFlow {
            get {
                return ResourceManager.GetString("BackFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Back Flow (l).
        /// </summary>
        internal static string BackFlowLitres {
            get {
                return ResourceManager.GetString("BackFlowLitres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Battery voltage is low. Service may be needed in future..
        /// </summary>
        internal static string BatteryLowVoltage {
            get {
                return ResourceManager.GetString("BatteryLowVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cancel.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný The device address cannot be changed for the already read device.
        /// </summary>
        internal static string CannotChangeAddressOfAlreadyReadDevice {
            get {
                return ResourceManager.GetString("CannotChangeAddressOfAlreadyReadDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cannot get time from device. {0}.
        /// </summary>
        internal static string CannotGetTimeFromDevice {
            get {
                return ResourceManager.GetString("CannotGetTimeFromDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Channel closing.
        /// </summary>
        internal static string ChannelClosing {
            get {
                return ResourceManager.GetString("ChannelClosing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Checking and settings time..
        /// </summary>
        internal static string CheckingAndSettingTime {
            get {
                return ResourceManager.GetString("CheckingAndSettingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Close.
        /// </summary>
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Close &amp; Save.
        /// </summary>
        internal static string CloseAndSave {
            get {
                return ResourceManager.GetString("CloseAndSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Command was successfully done.
        /// </summary>
        internal static string CommandWasSuccessfulyDone {
            get {
                return ResourceManager.GetString("CommandWasSuccessfulyDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Communication.
        /// </summary>
        internal static string Communication {
            get {
                return ResourceManager.GetString("Communication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Communication was not successful. {0}.
        /// </summary>
        internal static string CommunicationWasNotSuccessful {
            get {
                return ResourceManager.GetString("CommunicationWasNotSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection was not successfully established..
        /// </summary>
        internal static string ConnectionNotEstablishedSh {
            get {
                return ResourceManager.GetString("ConnectionNotEstablishedSh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection was not successfully finished..
        /// </summary>
        internal static string ConnectionNotFinishedSh {
            get {
                return ResourceManager.GetString("ConnectionNotFinishedSh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Consumption.
        /// </summary>
        internal static string Consumption {
            get {
                return ResourceManager.GetString("Consumption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Consumption change for last month is too big. Meter has to be checked..
        /// </summary>
        internal static string ConsumptionChangeTooBig {
            get {
                return ResourceManager.GetString("ConsumptionChangeTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Current broadcasted reading.
        /// </summary>
        internal static string CurrentReading {
            get {
                return ResourceManager.GetString("CurrentReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Current reading is being terminated. Irreversible act. OK?.
        /// </summary>
        internal static string CurrentReadingTerminationConfirmation {
            get {
                return ResourceManager.GetString("CurrentReadingTerminationConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Současný vysílaný odečet.
        /// </summary>
        internal static string CurrentReadingWarm {
            get {
                return ResourceManager.GetString("CurrentReadingWarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Data file could not be found. Readings will not be loaded..
        /// </summary>
        internal static string DataFileCouldNotBeFound {
            get {
                return ResourceManager.GetString("DataFileCouldNotBeFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Readings was saved to file {0}. Processed readings count = {1}..
        /// </summary>
        internal static string DataSavingSuccessful {
            get {
                return ResourceManager.GetString("DataSavingSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Default.
        /// </summary>
        internal static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Defaults will be used..
        /// </summary>
        internal static string DefaultValuesWillBeUsed {
            get {
                return ResourceManager.GetString("DefaultValuesWillBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Delete old data.
        /// </summary>
        internal static string DeleteOldData {
            get {
                return ResourceManager.GetString("DeleteOldData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Delete Saved Readings.
        /// </summary>
        internal static string DeleteSavedReadings {
            get {
                return ResourceManager.GetString("DeleteSavedReadings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Deleting was successful..
        /// </summary>
        internal static string DeletingWasSuccessful {
            get {
                return ResourceManager.GetString("DeletingWasSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Deletion was not completed.
        /// </summary>
        internal static string DeletionWasNotCompleted {
            get {
                return ResourceManager.GetString("DeletionWasNotCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Detailed values.
        /// </summary>
        internal static string DetailedValuesScreen {
            get {
                return ResourceManager.GetString("DetailedValuesScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Detail hodnot.
        /// </summary>
        internal static string DetailedValuesScreenD {
            get {
                return ResourceManager.GetString("DetailedValuesScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Devices saved {0} / processed {1} / total count {2}.
        /// </summary>
        internal static string DeviceCountSavedProcessedTotal {
            get {
                return ResourceManager.GetString("DeviceCountSavedProcessedTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device count to be read = {0}..
        /// </summary>
        internal static string DeviceCountToBeRead {
            get {
                return ResourceManager.GetString("DeviceCountToBeRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device errors state displaying.
        /// </summary>
        internal static string DeviceErrorsStateDisplaying {
            get {
                return ResourceManager.GetString("DeviceErrorsStateDisplaying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device ID.
        /// </summary>
        internal static string DeviceId {
            get {
                return ResourceManager.GetString("DeviceId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device ID {0} is already used and won&apos;t be used..
        /// </summary>
        internal static string DeviceIdAlreadyUsedAndWontBeUsed {
            get {
                return ResourceManager.GetString("DeviceIdAlreadyUsedAndWontBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Devices count for reading {0}..
        /// </summary>
        internal static string DevicesCountForReading {
            get {
                return ResourceManager.GetString("DevicesCountForReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Devices count found {0}.
        /// </summary>
        internal static string DevicesCountFound {
            get {
                return ResourceManager.GetString("DevicesCountFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Devices done / saved / total {0} / {1} / {2}.
        /// </summary>
        internal static string DevicesDoneSavedTotal {
            get {
                return ResourceManager.GetString("DevicesDoneSavedTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device..
        /// </summary>
        internal static string DeviceSh {
            get {
                return ResourceManager.GetString("DeviceSh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Devices..
        /// </summary>
        internal static string DevicesP {
            get {
                return ResourceManager.GetString("DevicesP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device was already read..
        /// </summary>
        internal static string DeviceWasAlreadyRead {
            get {
                return ResourceManager.GetString("DeviceWasAlreadyRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Display possible device influencing.
        /// </summary>
        internal static string DisplayPossibleDeviceInfluencing {
            get {
                return ResourceManager.GetString("DisplayPossibleDeviceInfluencing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Display result of last data export.
        /// </summary>
        internal static string DisplayResultLastDataExport {
            get {
                return ResourceManager.GetString("DisplayResultLastDataExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Really and presented datum correspond?.
        /// </summary>
        internal static string DoesRealAndPresentedDatumCorrespondQ {
            get {
                return ResourceManager.GetString("DoesRealAndPresentedDatumCorrespondQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Electronic sealing broken.
        /// </summary>
        internal static string ElectronicSealingBroken {
            get {
                return ResourceManager.GetString("ElectronicSealingBroken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Error in initialization file. {0}.
        /// </summary>
        internal static string ErrInPropertiesFile {
            get {
                return ResourceManager.GetString("ErrInPropertiesFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Error while setting data from config file. Check the file..
        /// </summary>
        internal static string ErrorValuesSetting {
            get {
                return ResourceManager.GetString("ErrorValuesSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Export data for analysis.
        /// </summary>
        internal static string ExportDataForAnalysis {
            get {
                return ResourceManager.GetString("ExportDataForAnalysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Export data icon setting.
        /// </summary>
        internal static string ExportDataIconSetting {
            get {
                return ResourceManager.GetString("ExportDataIconSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Export data type.
        /// </summary>
        internal static string ExportDataType {
            get {
                return ResourceManager.GetString("ExportDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Export not successfully read devices.
        /// </summary>
        internal static string ExportNotSuccReadDevices {
            get {
                return ResourceManager.GetString("ExportNotSuccReadDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Export service data.
        /// </summary>
        internal static string ExportServiceData {
            get {
                return ResourceManager.GetString("ExportServiceData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Factory number.
        /// </summary>
        internal static string FactoryNumber {
            get {
                return ResourceManager.GetString("FactoryNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Failed to load config file. Loading default values..
        /// </summary>
        internal static string FailedToLoadConfigFileLoadingDefaultValues {
            get {
                return ResourceManager.GetString("FailedToLoadConfigFileLoadingDefaultValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Failed to store backup of application state.
        /// </summary>
        internal static string FailedToStoreBackupOfApplicationState {
            get {
                return ResourceManager.GetString("FailedToStoreBackupOfApplicationState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Failed to read restoring data..
        /// </summary>
        internal static string FailToReadRestoringData {
            get {
                return ResourceManager.GetString("FailToReadRestoringData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný File.
        /// </summary>
        internal static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný File type isn&apos;t to be restored.
        /// </summary>
        internal static string FileTypeIsNotForRecovery {
            get {
                return ResourceManager.GetString("FileTypeIsNotForRecovery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Find RF adapter settings.
        /// </summary>
        internal static string FindRFAdapterSetting {
            get {
                return ResourceManager.GetString("FindRFAdapterSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Find RF adapter version.
        /// </summary>
        internal static string FindRFAdapterVersion {
            get {
                return ResourceManager.GetString("FindRFAdapterVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Flat no.
        /// </summary>
        internal static string FlatNum {
            get {
                return ResourceManager.GetString("FlatNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Flat Number List Screen.
        /// </summary>
        internal static string FlatNumberListScreen {
            get {
                return ResourceManager.GetString("FlatNumberListScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Obrazovka Výpis čísel bytů.
        /// </summary>
        internal static string FlatNumberListScreenD {
            get {
                return ResourceManager.GetString("FlatNumberListScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Flat nos..
        /// </summary>
        internal static string FlatNumS {
            get {
                return ResourceManager.GetString("FlatNumS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný For?.
        /// </summary>
        internal static string ForQ {
            get {
                return ResourceManager.GetString("ForQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Function isn&apos;t allowed..
        /// </summary>
        internal static string FunctionIsNotAllowed {
            get {
                return ResourceManager.GetString("FunctionIsNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Function isn&apos;t yet implemented..
        /// </summary>
        internal static string FunctionIsNotYetImplemented {
            get {
                return ResourceManager.GetString("FunctionIsNotYetImplemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do you have enough rights to do this?.
        /// </summary>
        internal static string HaveEnoughRightsQ {
            get {
                return ResourceManager.GetString("HaveEnoughRightsQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný You have to select at least one item..
        /// </summary>
        internal static string HaveToSelectItem {
            get {
                return ResourceManager.GetString("HaveToSelectItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Help.
        /// </summary>
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Nápověda pro obrazovku.
        /// </summary>
        internal static string HelpForScreen {
            get {
                return ResourceManager.GetString("HelpForScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný If you know adapter is connected automatic detection might turn off option for correct adapter..
        /// </summary>
        internal static string IfKnowAdapterConnectedAutomaticDetectionMightTurnOff {
            get {
                return ResourceManager.GetString("IfKnowAdapterConnectedAutomaticDetectionMightTurnOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný If not set correctly, set time before launching application!.
        /// </summary>
        internal static string IfNotSetCorrectTimeBeforeRunningApp {
            get {
                return ResourceManager.GetString("IfNotSetCorrectTimeBeforeRunningApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Indicator List Screen.
        /// </summary>
        internal static string IndicatorListScreen {
            get {
                return ResourceManager.GetString("IndicatorListScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Obrazovka Výpis indikátorů.
        /// </summary>
        internal static string IndicatorListScreenD {
            get {
                return ResourceManager.GetString("IndicatorListScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Indicator removal.
        /// </summary>
        internal static string IndicatorRemoval {
            get {
                return ResourceManager.GetString("IndicatorRemoval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný C. Indicator removal zeroing.
        /// </summary>
        internal static string IndicatorRemovalZeroing {
            get {
                return ResourceManager.GetString("IndicatorRemovalZeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Indicator removal, zeroing beginning.
        /// </summary>
        internal static string IndicatorRemovalZeroingBegining {
            get {
                return ResourceManager.GetString("IndicatorRemovalZeroingBegining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Indicator Removal Zero Beginning. Doesn&apos;t Support 16 Char Secure..
        /// </summary>
        internal static string IndicatorRemovalZeroingRITNBegining {
            get {
                return ResourceManager.GetString("IndicatorRemovalZeroingRITNBegining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný RITN removal zeroing v2.
        /// </summary>
        internal static string IndicatorRITNRemovalZeroing {
            get {
                return ResourceManager.GetString("IndicatorRITNRemovalZeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Influence.
        /// </summary>
        internal static string Influence {
            get {
                return ResourceManager.GetString("Influence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Init connection.
        /// </summary>
        internal static string InitConnection {
            get {
                return ResourceManager.GetString("InitConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Input File.
        /// </summary>
        internal static string InputFile {
            get {
                return ResourceManager.GetString("InputFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Internal error occured. {0}.
        /// </summary>
        internal static string InternalErrOccured {
            get {
                return ResourceManager.GetString("InternalErrOccured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Interrupt.
        /// </summary>
        internal static string Interrupt {
            get {
                return ResourceManager.GetString("Interrupt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Last name.
        /// </summary>
        internal static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Load offline data.
        /// </summary>
        internal static string LoadOfflineData {
            get {
                return ResourceManager.GetString("LoadOfflineData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Login.
        /// </summary>
        internal static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Main values.
        /// </summary>
        internal static string MainValuesScreen {
            get {
                return ResourceManager.GetString("MainValuesScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Zobrazení hlavních hodnot.
        /// </summary>
        internal static string MainValuesScreenD {
            get {
                return ResourceManager.GetString("MainValuesScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Manually.
        /// </summary>
        internal static string Manually {
            get {
                return ResourceManager.GetString("Manually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Manual reading.
        /// </summary>
        internal static string ManualReading {
            get {
                return ResourceManager.GetString("ManualReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Manual reading was canceled..
        /// </summary>
        internal static string ManualReadingCanceled {
            get {
                return ResourceManager.GetString("ManualReadingCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Manual RF Address Setting.
        /// </summary>
        internal static string ManualRfAddressSetting {
            get {
                return ResourceManager.GetString("ManualRfAddressSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Maximum zeroing.
        /// </summary>
        internal static string MaximumZeroing {
            get {
                return ResourceManager.GetString("MaximumZeroing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Max Reading Zeroing. Doesn&apos;t Support 16 Char Secure..
        /// </summary>
        internal static string MaximumZeroingBegining {
            get {
                return ResourceManager.GetString("MaximumZeroingBegining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Monthly consumption diff (l).
        /// </summary>
        internal static string MonthConsumptionDifferenceLitres {
            get {
                return ResourceManager.GetString("MonthConsumptionDifferenceLitres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný *NEQ RF*.
        /// </summary>
        internal static string NEqRF {
            get {
                return ResourceManager.GetString("NEqRF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný New file.
        /// </summary>
        internal static string NewFile {
            get {
                return ResourceManager.GetString("NewFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No data export was yet recorded.
        /// </summary>
        internal static string NoDataExportWasYetRecorded {
            get {
                return ResourceManager.GetString("NoDataExportWasYetRecorded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No data type to save is defined for this action..
        /// </summary>
        internal static string NoDataTypeSaveDefinedForAction {
            get {
                return ResourceManager.GetString("NoDataTypeSaveDefinedForAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný There is no date an time information in the reading and it is not possible to check that it is correct..
        /// </summary>
        internal static string NoDateTimeInReadingAndNotPossibleToCheckDateTime {
            get {
                return ResourceManager.GetString("NoDateTimeInReadingAndNotPossibleToCheckDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No device found..
        /// </summary>
        internal static string NoDeviceFound {
            get {
                return ResourceManager.GetString("NoDeviceFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No device selected for reading..
        /// </summary>
        internal static string NoDeviceSelected {
            get {
                return ResourceManager.GetString("NoDeviceSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No device in read context. Add at least one DEVICE to work with into current context..
        /// </summary>
        internal static string NoDevicesInContext {
            get {
                return ResourceManager.GetString("NoDevicesInContext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No device in context, context of exactly 1 device or context of multiple devices with the same address must be defined for use of service commands.
        /// </summary>
        internal static string NoDevicesInContextServiceCmdAllowedForSingleDeviceOnlyOrDeviceGroupOnSingleAddress {
            get {
                return ResourceManager.GetString("NoDevicesInContextServiceCmdAllowedForSingleDeviceOnlyOrDeviceGroupOnSingleAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No ports detected. Check if antenna device is connected to the USB port and drivers are properly installed..
        /// </summary>
        internal static string NoPortsDetected {
            get {
                return ResourceManager.GetString("NoPortsDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný No rigts to access selected input file..
        /// </summary>
        internal static string NoRigtsToAccessInputFile {
            get {
                return ResourceManager.GetString("NoRigtsToAccessInputFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Not connected.
        /// </summary>
        internal static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Not corrected time difference (minutes).
        /// </summary>
        internal static string NotCorrectedTimeDifferenceMinutes {
            get {
                return ResourceManager.GetString("NotCorrectedTimeDifferenceMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do not add units to data in export files.
        /// </summary>
        internal static string NotDisplayUnitsInExportedData {
            get {
                return ResourceManager.GetString("NotDisplayUnitsInExportedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Note for device.
        /// </summary>
        internal static string NoteForDevice {
            get {
                return ResourceManager.GetString("NoteForDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Adapter not found.
        /// </summary>
        internal static string NotFoundAdapter {
            get {
                return ResourceManager.GetString("NotFoundAdapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Notification.
        /// </summary>
        internal static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Device is not in context to read..
        /// </summary>
        internal static string NotInContextToRead {
            get {
                return ResourceManager.GetString("NotInContextToRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný It is not possible to manually read already read or exported device..
        /// </summary>
        internal static string NotPossibleManuallyReadAlreadyReadOrExportedDevice {
            get {
                return ResourceManager.GetString("NotPossibleManuallyReadAlreadyReadOrExportedDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Not saved.
        /// </summary>
        internal static string NotSaved {
            get {
                return ResourceManager.GetString("NotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Not valid, value was not set..
        /// </summary>
        internal static string NotValidValue {
            get {
                return ResourceManager.GetString("NotValidValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Offline data.
        /// </summary>
        internal static string OfflineData {
            get {
                return ResourceManager.GetString("OfflineData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Křivka z předchozího odečtu.
        /// </summary>
        internal static string OldStateLoading {
            get {
                return ResourceManager.GetString("OldStateLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný On port.
        /// </summary>
        internal static string OnPort {
            get {
                return ResourceManager.GetString("OnPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Opening Config File Failed. {0}.
        /// </summary>
        internal static string OpeningConfigFileFailed {
            get {
                return ResourceManager.GetString("OpeningConfigFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Output File.
        /// </summary>
        internal static string OutputFile {
            get {
                return ResourceManager.GetString("OutputFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Partially.
        /// </summary>
        internal static string Partly {
            get {
                return ResourceManager.GetString("Partly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Password.
        /// </summary>
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Past reading.
        /// </summary>
        internal static string PastReading {
            get {
                return ResourceManager.GetString("PastReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Planned reading list not loaded. 
        ///
        ///Export Not Successfully Read Devices cannot be done..
        /// </summary>
        internal static string PlannedReadingsListNotLoaded {
            get {
                return ResourceManager.GetString("PlannedReadingsListNotLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Port detection.
        /// </summary>
        internal static string PortDetection {
            get {
                return ResourceManager.GetString("PortDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Quit app?.
        /// </summary>
        internal static string QuitAppQ {
            get {
                return ResourceManager.GetString("QuitAppQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Read.
        /// </summary>
        internal static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading data from unknown device..
        /// </summary>
        internal static string ReadDataIsFromUknownDevice {
            get {
                return ResourceManager.GetString("ReadDataIsFromUknownDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading.
        /// </summary>
        internal static string Reading {
            get {
                return ResourceManager.GetString("Reading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading date.
        /// </summary>
        internal static string ReadingDate {
            get {
                return ResourceManager.GetString("ReadingDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný reading has been finished.
        /// </summary>
        internal static string ReadingHasBeenFinished {
            get {
                return ResourceManager.GetString("ReadingHasBeenFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný reading has begun.
        /// </summary>
        internal static string ReadingHasBegun {
            get {
                return ResourceManager.GetString("ReadingHasBegun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading is being terminated. Irreversible act. OK?.
        /// </summary>
        internal static string ReadingIsBeingTerminated {
            get {
                return ResourceManager.GetString("ReadingIsBeingTerminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Readings list not saved. Processed readings count = 0..
        /// </summary>
        internal static string ReadingListNotSaved {
            get {
                return ResourceManager.GetString("ReadingListNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading place.
        /// </summary>
        internal static string ReadingPlace {
            get {
                return ResourceManager.GetString("ReadingPlace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading planning list loaded successfully. Devices count {0}..
        /// </summary>
        internal static string ReadingPlannigListLoadedSucc {
            get {
                return ResourceManager.GetString("ReadingPlannigListLoadedSucc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Readings recovered from file named &apos;{0}&apos;. Recovered readings count = {1}..
        /// </summary>
        internal static string ReadingsRecoveredFromP {
            get {
                return ResourceManager.GetString("ReadingsRecoveredFromP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading Termination.
        /// </summary>
        internal static string ReadingTermination {
            get {
                return ResourceManager.GetString("ReadingTermination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading time.
        /// </summary>
        internal static string ReadingTime {
            get {
                return ResourceManager.GetString("ReadingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Really want to perform {0}?.
        /// </summary>
        internal static string ReallyWantToPerformP {
            get {
                return ResourceManager.GetString("ReallyWantToPerformP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný None of RF adapter connected port will be selected. Detect port in COM port selection menu to select connected port..
        /// </summary>
        internal static string RecomendLaunchPortDetection {
            get {
                return ResourceManager.GetString("RecomendLaunchPortDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Restore default.
        /// </summary>
        internal static string RestoreDefault {
            get {
                return ResourceManager.GetString("RestoreDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Restricted printout of cleared readings.
        /// </summary>
        internal static string RestricPrintoutNotRead {
            get {
                return ResourceManager.GetString("RestricPrintoutNotRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný RF address.
        /// </summary>
        internal static string RFAddress {
            get {
                return ResourceManager.GetString("RFAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save.
        /// </summary>
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saved.
        /// </summary>
        internal static string Saved {
            get {
                return ResourceManager.GetString("Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save Data.
        /// </summary>
        internal static string SaveData {
            get {
                return ResourceManager.GetString("SaveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save State.
        /// </summary>
        internal static string SaveState {
            get {
                return ResourceManager.GetString("SaveState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save values.
        /// </summary>
        internal static string SaveValues {
            get {
                return ResourceManager.GetString("SaveValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving complex data was successful..
        /// </summary>
        internal static string SavingComplexDataSuccessful {
            get {
                return ResourceManager.GetString("SavingComplexDataSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving data fail. {0}.
        /// </summary>
        internal static string SavingDataFail {
            get {
                return ResourceManager.GetString("SavingDataFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving data failed. {0}.
        /// </summary>
        internal static string SavingDataFailed {
            get {
                return ResourceManager.GetString("SavingDataFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving data was successful.
        /// </summary>
        internal static string SavingDataForManageAppSuccessful {
            get {
                return ResourceManager.GetString("SavingDataForManageAppSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving failed; message: {0}.
        /// </summary>
        internal static string SavingFailed {
            get {
                return ResourceManager.GetString("SavingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving service data was successful..
        /// </summary>
        internal static string SavingServiceDataSuccessful {
            get {
                return ResourceManager.GetString("SavingServiceDataSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Saving was successful..
        /// </summary>
        internal static string SavingWasSuccessful {
            get {
                return ResourceManager.GetString("SavingWasSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select device type.
        /// </summary>
        internal static string SelectDeviceType {
            get {
                return ResourceManager.GetString("SelectDeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Selected Devices List?.
        /// </summary>
        internal static string SelectedDevicesPQ {
            get {
                return ResourceManager.GetString("SelectedDevicesPQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sending all readings by email was NOT successful..
        /// </summary>
        internal static string SendingAllReadingsOverEmailFail {
            get {
                return ResourceManager.GetString("SendingAllReadingsOverEmailFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sending all readings by email was successful..
        /// </summary>
        internal static string SendingAllReadingsOverEmailSuccessful {
            get {
                return ResourceManager.GetString("SendingAllReadingsOverEmailSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Serviceable.
        /// </summary>
        internal static string Serviceable {
            get {
                return ResourceManager.GetString("Serviceable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Service cmds.
        /// </summary>
        internal static string ServiceCmds {
            get {
                return ResourceManager.GetString("ServiceCmds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Setting is being done in menu..
        /// </summary>
        internal static string SettingIsBeingDoneInMenu {
            get {
                return ResourceManager.GetString("SettingIsBeingDoneInMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Signal.
        /// </summary>
        internal static string SignalSh {
            get {
                return ResourceManager.GetString("SignalSh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný One readed device must be selected..
        /// </summary>
        internal static string SingleReadDeviceHasToBeSelected {
            get {
                return ResourceManager.GetString("SingleReadDeviceHasToBeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný something.
        /// </summary>
        internal static string Something {
            get {
                return ResourceManager.GetString("Something", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Speed Reading.
        /// </summary>
        internal static string SpeedReading {
            get {
                return ResourceManager.GetString("SpeedReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný State.
        /// </summary>
        internal static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný State recovered from file named &apos;{0}&apos;..
        /// </summary>
        internal static string StateRecoveredFromFileNamedP {
            get {
                return ResourceManager.GetString("StateRecoveredFromFileNamedP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Street.
        /// </summary>
        internal static string Street {
            get {
                return ResourceManager.GetString("Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Street Name List Screen.
        /// </summary>
        internal static string StreetNameListScreen {
            get {
                return ResourceManager.GetString("StreetNameListScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Obrazovka Výpis jmen ulic.
        /// </summary>
        internal static string StreetNameListScreenD {
            get {
                return ResourceManager.GetString("StreetNameListScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Street no.
        /// </summary>
        internal static string StreetNum {
            get {
                return ResourceManager.GetString("StreetNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Street Number List Screen.
        /// </summary>
        internal static string StreetNumberListScreen {
            get {
                return ResourceManager.GetString("StreetNumberListScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Obrazovka Výpis čísel domů.
        /// </summary>
        internal static string StreetNumberListScreenD {
            get {
                return ResourceManager.GetString("StreetNumberListScreenD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Tarif1.
        /// </summary>
        internal static string Tarif1 {
            get {
                return ResourceManager.GetString("Tarif1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Tarif2.
        /// </summary>
        internal static string Tarif2 {
            get {
                return ResourceManager.GetString("Tarif2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný This action is irreversible and deletes data older 30 months from device&apos;s memory. Do you wish to continue?.
        /// </summary>
        internal static string ThisActionDeletesDataOlder30Months {
            get {
                return ResourceManager.GetString("ThisActionDeletesDataOlder30Months", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Time check.
        /// </summary>
        internal static string TimeCheck {
            get {
                return ResourceManager.GetString("TimeCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Time magnetic field influence.
        /// </summary>
        internal static string TimeMagneticFieldInfluence {
            get {
                return ResourceManager.GetString("TimeMagneticFieldInfluence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Timeout Setting.
        /// </summary>
        internal static string TimeoutSetting {
            get {
                return ResourceManager.GetString("TimeoutSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Time Setting.
        /// </summary>
        internal static string TimeSetting {
            get {
                return ResourceManager.GetString("TimeSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Time setting beginning.
        /// </summary>
        internal static string TimeSettingBegining {
            get {
                return ResourceManager.GetString("TimeSettingBegining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reading planning list must be loaded to use this function..
        /// </summary>
        internal static string ToBeAbleExportReadingPlanHasToBeLoaded {
            get {
                return ResourceManager.GetString("ToBeAbleExportReadingPlanHasToBeLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Tools.
        /// </summary>
        internal static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný To be able to restore password has to match restoring data..
        /// </summary>
        internal static string ToRestorePasswordHasToMatchRestoringData {
            get {
                return ResourceManager.GetString("ToRestorePasswordHasToMatchRestoringData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Total amount.
        /// </summary>
        internal static string TotalAmount {
            get {
                return ResourceManager.GetString("TotalAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Total time magnetic field influence.
        /// </summary>
        internal static string TotalTimeMagneticFieldInfluence {
            get {
                return ResourceManager.GetString("TotalTimeMagneticFieldInfluence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Total time reading.
        /// </summary>
        internal static string TotalTimeReading {
            get {
                return ResourceManager.GetString("TotalTimeReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Total time sensor removed.
        /// </summary>
        internal static string TotalTimeSensorRemoved {
            get {
                return ResourceManager.GetString("TotalTimeSensorRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Turn off encrypting.
        /// </summary>
        internal static string TurnOffEncrypting {
            get {
                return ResourceManager.GetString("TurnOffEncrypting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Type.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Unknown (count).
        /// </summary>
        internal static string UnknowCount {
            get {
                return ResourceManager.GetString("UnknowCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Unknown screen.
        /// </summary>
        internal static string UnknownScreen {
            get {
                return ResourceManager.GetString("UnknownScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Unkn.
        /// </summary>
        internal static string UnknownShrt {
            get {
                return ResourceManager.GetString("UnknownShrt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Username and Password has to be set..
        /// </summary>
        internal static string UsernameAndPasswordHasToBeSet {
            get {
                return ResourceManager.GetString("UsernameAndPasswordHasToBeSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný User.
        /// </summary>
        internal static string UserSh {
            get {
                return ResourceManager.GetString("UserSh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Use speed reading.
        /// </summary>
        internal static string UseSpeedReading {
            get {
                return ResourceManager.GetString("UseSpeedReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Validation
        ///Rejected.
        /// </summary>
        internal static string ValidationRejected {
            get {
                return ResourceManager.GetString("ValidationRejected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Values were saved..
        /// </summary>
        internal static string ValuesWereSaved {
            get {
                return ResourceManager.GetString("ValuesWereSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Version.
        /// </summary>
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Antena not found. VIPA reading will not work..
        /// </summary>
        internal static string WirelessAdapterNotFound {
            get {
                return ResourceManager.GetString("WirelessAdapterNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Wish to continue?.
        /// </summary>
        internal static string WishToContinue {
            get {
                return ResourceManager.GetString("WishToContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Wish to continue reading on selected COM port?.
        /// </summary>
        internal static string WishToContinueReadingOnSelectedCOMPort {
            get {
                return ResourceManager.GetString("WishToContinueReadingOnSelectedCOMPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Wish to end work with application?.
        /// </summary>
        internal static string WishToEndWorkWithAppQ {
            get {
                return ResourceManager.GetString("WishToEndWorkWithAppQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Wrong address format or not included in interval [10000000..99999999]..
        /// </summary>
        internal static string WrongAddressFormat {
            get {
                return ResourceManager.GetString("WrongAddressFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Wrong format.
        /// </summary>
        internal static string WrongFormat {
            get {
                return ResourceManager.GetString("WrongFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Wrong password or file format. Cannot restore state..
        /// </summary>
        internal static string WrongPasswordOrFile {
            get {
                return ResourceManager.GetString("WrongPasswordOrFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Yes.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
