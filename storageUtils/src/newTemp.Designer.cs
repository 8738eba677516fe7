namespace storageUtils {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class newTemp {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal newTemp() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("storageUtils.newTemp", typeof(newTemp).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        internal static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        internal static string AddAllNew {
            get {
                return ResourceManager.GetString("AddAllNew", resourceCulture);
            }
        }
        
        internal static string AddChosenAddress {
            get {
                return ResourceManager.GetString("AddChosenAddress", resourceCulture);
            }
        }
        
        internal static string Added {
            get {
                return ResourceManager.GetString("Added", resourceCulture);
            }
        }
        
        internal static string AddedDeviceAlreadyPresentWishToReplaceQ {
            get {
                return ResourceManager.GetString("AddedDeviceAlreadyPresentWishToReplaceQ", resourceCulture);
            }
        }
        
        internal static string AddingNewCodedAddress {
            get {
                return ResourceManager.GetString("AddingNewCodedAddress", resourceCulture);
            }
        }
        
        internal static string AddNew {
            get {
                return ResourceManager.GetString("AddNew", resourceCulture);
            }
        }
        
        internal static string AddressCannotBeAddedAlreadyExist {
            get {
                return ResourceManager.GetString("AddressCannotBeAddedAlreadyExist", resourceCulture);
            }
        }
        
        internal static string AddressNotCorrespondCodedAddressFile {
            get {
                return ResourceManager.GetString("AddressNotCorrespondCodedAddressFile", resourceCulture);
            }
        }
        
        internal static string Adres {
            get {
                return ResourceManager.GetString("Adres", resourceCulture);
            }
        }
        
        internal static string AlreadyContainedValuesMatch {
            get {
                return ResourceManager.GetString("AlreadyContainedValuesMatch", resourceCulture);
            }
        }
        
        internal static string ApplicationDoesNotContainReadDataToExport {
            get {
                return ResourceManager.GetString("ApplicationDoesNotContainReadDataToExport", resourceCulture);
            }
        }
        
        internal static string CheckIfCorrectFileChosen {
            get {
                return ResourceManager.GetString("CheckIfCorrectFileChosen", resourceCulture);
            }
        }
        
        internal static string ChosenNodeContainsP {
            get {
                return ResourceManager.GetString("ChosenNodeContainsP", resourceCulture);
            }
        }
        
        internal static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        internal static string ClearScreen {
            get {
                return ResourceManager.GetString("ClearScreen", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string CodedAddresses {
            get {
                return ResourceManager.GetString("CodedAddresses", resourceCulture);
            }
        }
        
        internal static string CodedAddressesDecodedToFile {
            get {
                return ResourceManager.GetString("CodedAddressesDecodedToFile", resourceCulture);
            }
        }
        
        internal static string CodedAddressFileNotFound {
            get {
                return ResourceManager.GetString("CodedAddressFileNotFound", resourceCulture);
            }
        }
        
        internal static string CodedAddressPresenceValidate {
            get {
                return ResourceManager.GetString("CodedAddressPresenceValidate", resourceCulture);
            }
        }
        
        internal static string CodedAddressPresenceValidation {
            get {
                return ResourceManager.GetString("CodedAddressPresenceValidation", resourceCulture);
            }
        }
        
        internal static string CopyToClipboard {
            get {
                return ResourceManager.GetString("CopyToClipboard", resourceCulture);
            }
        }
        
        internal static string CurrentReadingsNumberIs {
            get {
                return ResourceManager.GetString("CurrentReadingsNumberIs", resourceCulture);
            }
        }
        
        internal static string DatumReadApplicationInputFile {
            get {
                return ResourceManager.GetString("DatumReadApplicationInputFile", resourceCulture);
            }
        }
        
        internal static string DcoumentWasNotExported {
            get {
                return ResourceManager.GetString("DcoumentWasNotExported", resourceCulture);
            }
        }
        
        internal static string DecryptFile {
            get {
                return ResourceManager.GetString("DecryptFile", resourceCulture);
            }
        }
        
        internal static string DecryptingNotSuccessfull {
            get {
                return ResourceManager.GetString("DecryptingNotSuccessfull", resourceCulture);
            }
        }
        
        internal static string DeviceListWithoutCodedAddress {
            get {
                return ResourceManager.GetString("DeviceListWithoutCodedAddress", resourceCulture);
            }
        }
        
        internal static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        internal static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }
        
        internal static string DisplayDecryptedFile {
            get {
                return ResourceManager.GetString("DisplayDecryptedFile", resourceCulture);
            }
        }
        
        internal static string DisplayReadPlaces {
            get {
                return ResourceManager.GetString("DisplayReadPlaces", resourceCulture);
            }
        }
        
        internal static string Duplicit {
            get {
                return ResourceManager.GetString("Duplicit", resourceCulture);
            }
        }
        
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        internal static string EditInsertNoteWithClick {
            get {
                return ResourceManager.GetString("EditInsertNoteWithClick", resourceCulture);
            }
        }
        
        internal static string EmailNotSent {
            get {
                return ResourceManager.GetString("EmailNotSent", resourceCulture);
            }
        }
        
        internal static string EmailSuccSent {
            get {
                return ResourceManager.GetString("EmailSuccSent", resourceCulture);
            }
        }
        
        internal static string ErasingAllCodedAddreeFailed {
            get {
                return ResourceManager.GetString("ErasingAllCodedAddreeFailed", resourceCulture);
            }
        }
        
        internal static string ErasingCodedAddressesSucc {
            get {
                return ResourceManager.GetString("ErasingCodedAddressesSucc", resourceCulture);
            }
        }
        
        internal static string ErasingCodedAddressNotSucc {
            get {
                return ResourceManager.GetString("ErasingCodedAddressNotSucc", resourceCulture);
            }
        }
        
        internal static string ErrorInProgram {
            get {
                return ResourceManager.GetString("ErrorInProgram", resourceCulture);
            }
        }
        
        internal static string ExportCodedAddress {
            get {
                return ResourceManager.GetString("ExportCodedAddress", resourceCulture);
            }
        }
        
        internal static string ExportCodedAddressNotSucc {
            get {
                return ResourceManager.GetString("ExportCodedAddressNotSucc", resourceCulture);
            }
        }
        
        internal static string ExportNotSucc {
            get {
                return ResourceManager.GetString("ExportNotSucc", resourceCulture);
            }
        }
        
        internal static string ExportSucc {
            get {
                return ResourceManager.GetString("ExportSucc", resourceCulture);
            }
        }
        
        internal static string ExportSuccToFile {
            get {
                return ResourceManager.GetString("ExportSuccToFile", resourceCulture);
            }
        }
        
        internal static string FactoryNumber {
            get {
                return ResourceManager.GetString("FactoryNumber", resourceCulture);
            }
        }
        
        internal static string FieldWithFactoryNumberNotCountainValidValue {
            get {
                return ResourceManager.GetString("FieldWithFactoryNumberNotCountainValidValue", resourceCulture);
            }
        }
        
        internal static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        internal static string FileCannotBeOpen {
            get {
                return ResourceManager.GetString("FileCannotBeOpen", resourceCulture);
            }
        }
        
        internal static string FileCouldNotBeLoaded {
            get {
                return ResourceManager.GetString("FileCouldNotBeLoaded", resourceCulture);
            }
        }
        
        internal static string FileCouldNotBeProcessed {
            get {
                return ResourceManager.GetString("FileCouldNotBeProcessed", resourceCulture);
            }
        }
        
        internal static string FileEmpty {
            get {
                return ResourceManager.GetString("FileEmpty", resourceCulture);
            }
        }
        
        internal static string FileMightBeDamaged {
            get {
                return ResourceManager.GetString("FileMightBeDamaged", resourceCulture);
            }
        }
        
        internal static string FileMightBeEmpty {
            get {
                return ResourceManager.GetString("FileMightBeEmpty", resourceCulture);
            }
        }
        
        internal static string Fill {
            get {
                return ResourceManager.GetString("Fill", resourceCulture);
            }
        }
        
        internal static string FirstFileNotCountainReadDataToExport {
            get {
                return ResourceManager.GetString("FirstFileNotCountainReadDataToExport", resourceCulture);
            }
        }
        
        internal static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        internal static string ForCompleteListingPickAddressInTree {
            get {
                return ResourceManager.GetString("ForCompleteListingPickAddressInTree", resourceCulture);
            }
        }
        
        internal static string FormeCodedAddressFileDamaged {
            get {
                return ResourceManager.GetString("FormeCodedAddressFileDamaged", resourceCulture);
            }
        }
        
        internal static string FormeFileContainsDuplicitRecord {
            get {
                return ResourceManager.GetString("FormeFileContainsDuplicitRecord", resourceCulture);
            }
        }
        
        internal static string HasAssignedCodedAddress {
            get {
                return ResourceManager.GetString("HasAssignedCodedAddress", resourceCulture);
            }
        }
        
        internal static string HasNotAssignedCodedAddress {
            get {
                return ResourceManager.GetString("HasNotAssignedCodedAddress", resourceCulture);
            }
        }
        
        internal static string HouseNum {
            get {
                return ResourceManager.GetString("HouseNum", resourceCulture);
            }
        }
        
        internal static string HouseNumMustBeNaturalNumber {
            get {
                return ResourceManager.GetString("HouseNumMustBeNaturalNumber", resourceCulture);
            }
        }
        
        internal static string IndicatorWithFactoryNum {
            get {
                return ResourceManager.GetString("IndicatorWithFactoryNum", resourceCulture);
            }
        }
        
        internal static string IndicatorWithFactoryNumAlreadyPresentOnAddress {
            get {
                return ResourceManager.GetString("IndicatorWithFactoryNumAlreadyPresentOnAddress", resourceCulture);
            }
        }
        
        internal static string InFormerFileIsRecordForIndicator {
            get {
                return ResourceManager.GetString("InFormerFileIsRecordForIndicator", resourceCulture);
            }
        }
        
        internal static string InPanelPossiblyDisplayMax {
            get {
                return ResourceManager.GetString("InPanelPossiblyDisplayMax", resourceCulture);
            }
        }
        
        internal static string InputFileDamaged {
            get {
                return ResourceManager.GetString("InputFileDamaged", resourceCulture);
            }
        }
        
        internal static string InsertCode {
            get {
                return ResourceManager.GetString("InsertCode", resourceCulture);
            }
        }
        
        internal static string InsertCodeToFieldAfterReceiving {
            get {
                return ResourceManager.GetString("InsertCodeToFieldAfterReceiving", resourceCulture);
            }
        }
        
        internal static string InsertedCorrectPassQ {
            get {
                return ResourceManager.GetString("InsertedCorrectPassQ", resourceCulture);
            }
        }
        
        internal static string InsertEmailInfo {
            get {
                return ResourceManager.GetString("InsertEmailInfo", resourceCulture);
            }
        }
        
        internal static string InsertFactoryNumberOfIndicatorToValidateIfCodedAddress {
            get {
                return ResourceManager.GetString("InsertFactoryNumberOfIndicatorToValidateIfCodedAddress", resourceCulture);
            }
        }
        
        internal static string InsertNote {
            get {
                return ResourceManager.GetString("InsertNote", resourceCulture);
            }
        }
        
        internal static string InsertNoteByRightClickRemoveWithEraseClick {
            get {
                return ResourceManager.GetString("InsertNoteByRightClickRemoveWithEraseClick", resourceCulture);
            }
        }
        
        internal static string InsertPassword {
            get {
                return ResourceManager.GetString("InsertPassword", resourceCulture);
            }
        }
        
        internal static string InsertPassword1 {
            get {
                return ResourceManager.GetString("InsertPassword1", resourceCulture);
            }
        }
        
        internal static string InsertValidationCode {
            get {
                return ResourceManager.GetString("InsertValidationCode", resourceCulture);
            }
        }
        
        internal static string IsDecryptedToFile {
            get {
                return ResourceManager.GetString("IsDecryptedToFile", resourceCulture);
            }
        }
        
        internal static string IsDeviceWithNumP {
            get {
                return ResourceManager.GetString("IsDeviceWithNumP", resourceCulture);
            }
        }
        
        internal static string KeepFormer {
            get {
                return ResourceManager.GetString("KeepFormer", resourceCulture);
            }
        }
        
        internal static string KeepFormerAll {
            get {
                return ResourceManager.GetString("KeepFormerAll", resourceCulture);
            }
        }
        
        internal static string KeptFormerAlreadyContainedValuesMismatched {
            get {
                return ResourceManager.GetString("KeptFormerAlreadyContainedValuesMismatched", resourceCulture);
            }
        }
        
        internal static string LastnameC {
            get {
                return ResourceManager.GetString("LastnameC", resourceCulture);
            }
        }
        
        internal static string LoadDataFileAndReducedExport {
            get {
                return ResourceManager.GetString("LoadDataFileAndReducedExport", resourceCulture);
            }
        }
        
        internal static string LoadingCodedAddressFileNotSucc {
            get {
                return ResourceManager.GetString("LoadingCodedAddressFileNotSucc", resourceCulture);
            }
        }
        
        internal static string LoadingNotSucc {
            get {
                return ResourceManager.GetString("LoadingNotSucc", resourceCulture);
            }
        }
        
        internal static string ManageApp {
            get {
                return ResourceManager.GetString("ManageApp", resourceCulture);
            }
        }
        
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        internal static string Municipality {
            get {
                return ResourceManager.GetString("Municipality", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string NoDevicesWithoutCodedAddress {
            get {
                return ResourceManager.GetString("NoDevicesWithoutCodedAddress", resourceCulture);
            }
        }
        
        internal static string NoFileForDataExportChosen {
            get {
                return ResourceManager.GetString("NoFileForDataExportChosen", resourceCulture);
            }
        }
        
        internal static string NoRightsForOperation {
            get {
                return ResourceManager.GetString("NoRightsForOperation", resourceCulture);
            }
        }
        
        internal static string NotAllAddressesDisplayedBecauseTooMany {
            get {
                return ResourceManager.GetString("NotAllAddressesDisplayedBecauseTooMany", resourceCulture);
            }
        }
        
        internal static string NotAllRecordsAdded {
            get {
                return ResourceManager.GetString("NotAllRecordsAdded", resourceCulture);
            }
        }
        
        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        internal static string NoteS {
            get {
                return ResourceManager.GetString("NoteS", resourceCulture);
            }
        }
        
        internal static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }
        
        internal static string NotManagedToSaveP {
            get {
                return ResourceManager.GetString("NotManagedToSaveP", resourceCulture);
            }
        }
        
        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        internal static string OpenXml {
            get {
                return ResourceManager.GetString("OpenXml", resourceCulture);
            }
        }
        
        internal static string OperationNotSucc {
            get {
                return ResourceManager.GetString("OperationNotSucc", resourceCulture);
            }
        }
        
        internal static string OverwriteAll {
            get {
                return ResourceManager.GetString("OverwriteAll", resourceCulture);
            }
        }
        
        internal static string OverwriteThis {
            get {
                return ResourceManager.GetString("OverwriteThis", resourceCulture);
            }
        }
        
        internal static string OverwrittenWithNewAlreadyContainedValuesMismatchedP {
            get {
                return ResourceManager.GetString("OverwrittenWithNewAlreadyContainedValuesMismatchedP", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string PasswordMustAtLeast4Chars {
            get {
                return ResourceManager.GetString("PasswordMustAtLeast4Chars", resourceCulture);
            }
        }
        
        internal static string PasswordNotSetSoFileCannotBeExported {
            get {
                return ResourceManager.GetString("PasswordNotSetSoFileCannotBeExported", resourceCulture);
            }
        }
        
        internal static string PasswordNotSetSoFileNotLoaded {
            get {
                return ResourceManager.GetString("PasswordNotSetSoFileNotLoaded", resourceCulture);
            }
        }
        
        internal static string PasswordSet {
            get {
                return ResourceManager.GetString("PasswordSet", resourceCulture);
            }
        }
        
        internal static string PermitDecryptedFileExport {
            get {
                return ResourceManager.GetString("PermitDecryptedFileExport", resourceCulture);
            }
        }
        
        internal static string PossibleAddressDuplicity {
            get {
                return ResourceManager.GetString("PossibleAddressDuplicity", resourceCulture);
            }
        }
        
        internal static string ProbablyBecauseOfWrongPassOrDamagedFileP {
            get {
                return ResourceManager.GetString("ProbablyBecauseOfWrongPassOrDamagedFileP", resourceCulture);
            }
        }
        
        internal static string ProcessReadData {
            get {
                return ResourceManager.GetString("ProcessReadData", resourceCulture);
            }
        }
        
        internal static string RadioAddress {
            get {
                return ResourceManager.GetString("RadioAddress", resourceCulture);
            }
        }
        
        internal static string ReadPlace {
            get {
                return ResourceManager.GetString("ReadPlace", resourceCulture);
            }
        }
        
        internal static string ReadPlaceS {
            get {
                return ResourceManager.GetString("ReadPlaceS", resourceCulture);
            }
        }
        
        internal static string RecordImportTotalAddedDuplicitDuplDiff {
            get {
                return ResourceManager.GetString("RecordImportTotalAddedDuplicitDuplDiff", resourceCulture);
            }
        }
        
        internal static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        internal static string RemoveAddress {
            get {
                return ResourceManager.GetString("RemoveAddress", resourceCulture);
            }
        }
        
        internal static string RemoveChosenAddress {
            get {
                return ResourceManager.GetString("RemoveChosenAddress", resourceCulture);
            }
        }
        
        internal static string RemoveNoteWithClick {
            get {
                return ResourceManager.GetString("RemoveNoteWithClick", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string Save_as {
            get {
                return ResourceManager.GetString("Save as", resourceCulture);
            }
        }
        
        internal static string SaveDataForCity {
            get {
                return ResourceManager.GetString("SaveDataForCity", resourceCulture);
            }
        }
        
        internal static string SaveFileOnDiskFailed {
            get {
                return ResourceManager.GetString("SaveFileOnDiskFailed", resourceCulture);
            }
        }
        
        internal static string SecondFileNotCountainDataToExport {
            get {
                return ResourceManager.GetString("SecondFileNotCountainDataToExport", resourceCulture);
            }
        }
        
        internal static string SendAppManufacturerFollowingCode {
            get {
                return ResourceManager.GetString("SendAppManufacturerFollowingCode", resourceCulture);
            }
        }
        
        internal static string SomeValuesNotValidEntriesNotStored {
            get {
                return ResourceManager.GetString("SomeValuesNotValidEntriesNotStored", resourceCulture);
            }
        }
        
        internal static string SuccAddedRecordSlashRecordsTotal {
            get {
                return ResourceManager.GetString("SuccAddedRecordSlashRecordsTotal", resourceCulture);
            }
        }
        
        internal static string ThisActionEraseAllCodedAddresses {
            get {
                return ResourceManager.GetString("ThisActionEraseAllCodedAddresses", resourceCulture);
            }
        }
        
        internal static string ToAddIndicatorRemoveIndicatorFromSpecifiedAddressFirst {
            get {
                return ResourceManager.GetString("ToAddIndicatorRemoveIndicatorFromSpecifiedAddressFirst", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string WasSuccToFileP {
            get {
                return ResourceManager.GetString("WasSuccToFileP", resourceCulture);
            }
        }
        
        internal static string WishToContinueQ {
            get {
                return ResourceManager.GetString("WishToContinueQ", resourceCulture);
            }
        }
        
        internal static string WishToDisplayDecryptedDataQ {
            get {
                return ResourceManager.GetString("WishToDisplayDecryptedDataQ", resourceCulture);
            }
        }
        
        internal static string WishToSaveQ {
            get {
                return ResourceManager.GetString("WishToSaveQ", resourceCulture);
            }
        }
        
        internal static string WrongFormat {
            get {
                return ResourceManager.GetString("WrongFormat", resourceCulture);
            }
        }
        
        internal static string WrongValue {
            get {
                return ResourceManager.GetString("WrongValue", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
