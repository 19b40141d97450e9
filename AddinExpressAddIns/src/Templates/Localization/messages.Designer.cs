namespace AddinExpress.AddIns.Templates.Localization {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddIns.Templates.Localization.messages", typeof(messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string BackupWarning {
            get {
                return ResourceManager.GetString("BackupWarning", resourceCulture);
            }
        }
        
        public static string CheckForUpdatesAtStartup {
            get {
                return ResourceManager.GetString("CheckForUpdatesAtStartup", resourceCulture);
            }
        }
        
        public static string EditingCell {
            get {
                return ResourceManager.GetString("EditingCell", resourceCulture);
            }
        }
        
        public static string ErrorCopyWorksheetFormat1 {
            get {
                return ResourceManager.GetString("ErrorCopyWorksheetFormat1", resourceCulture);
            }
        }
        
        public static string ErrorSelectedRange {
            get {
                return ResourceManager.GetString("ErrorSelectedRange", resourceCulture);
            }
        }
        
        public static string ErrorWrongSelection {
            get {
                return ResourceManager.GetString("ErrorWrongSelection", resourceCulture);
            }
        }
        
        public static string HasNoData {
            get {
                return ResourceManager.GetString("HasNoData", resourceCulture);
            }
        }
        
        public static string IsRunAutomation {
            get {
                return ResourceManager.GetString("IsRunAutomation", resourceCulture);
            }
        }
        
        public static string ItIsNotPossibleToOpenSeveralDialogBoxes {
            get {
                return ResourceManager.GetString("ItIsNotPossibleToOpenSeveralDialogBoxes", resourceCulture);
            }
        }

        public static string MarkedAsFinal {
            get {
                return ResourceManager.GetString("MarkedAsFinal", resourceCulture);
            }
        }
        
        public static string MoreAreasSelected {
            get {
                return ResourceManager.GetString("MoreAreasSelected", resourceCulture);
            }
        }
        
        public static string msgWarningRangeHasOutline {
            get {
                return ResourceManager.GetString("msgWarningRangeHasOutline", resourceCulture);
            }
        }
        
        public static string msgWarningRangeHasOutlineOrPivotTable {
            get {
                return ResourceManager.GetString("msgWarningRangeHasOutlineOrPivotTable", resourceCulture);
            }
        }
        
        public static string NewVersionAvailable {
            get {
                return ResourceManager.GetString("NewVersionAvailable", resourceCulture);
            }
        }
        
        public static string NotSupportVersionFormat {
            get {
                return ResourceManager.GetString("NotSupportVersionFormat", resourceCulture);
            }
        }
        
        public static string ProtectedSheet {
            get {
                return ResourceManager.GetString("ProtectedSheet", resourceCulture);
            }
        }
        
        public static string ProtectedSheetExcel2000 {
            get {
                return ResourceManager.GetString("ProtectedSheetExcel2000", resourceCulture);
            }
        }
        
        public static string ProtectViewMode {
            get {
                return ResourceManager.GetString("ProtectViewMode", resourceCulture);
            }
        }
        
        public static string QuestionRangeHaveOutlineOrSubtotal {
            get {
                return ResourceManager.GetString("QuestionRangeHaveOutlineOrSubtotal", resourceCulture);
            }
        }
        
        public static string RangeContainsOnlyHeader {
            get {
                return ResourceManager.GetString("RangeContainsOnlyHeader", resourceCulture);
            }
        }
        
        public static string RangeMustContainsTwoCells {
            get {
                return ResourceManager.GetString("RangeMustContainsTwoCells", resourceCulture);
            }
        }
        
        public static string ThreadError {
            get {
                return ResourceManager.GetString("ThreadError", resourceCulture);
            }
        }
        
        public static string TrialExpired {
            get {
                return ResourceManager.GetString("TrialExpired", resourceCulture);
            }
        }
        
        public static string WarningAddInStopped {
            get {
                return ResourceManager.GetString("WarningAddInStopped", resourceCulture);
            }
        }
        
        public static string WarningCantProcessSharedWorkbookFormat1 {
            get {
                return ResourceManager.GetString("WarningCantProcessSharedWorkbookFormat1", resourceCulture);
            }
        }
        
        public static string WarningFilterExists {
            get {
                return ResourceManager.GetString("WarningFilterExists", resourceCulture);
            }
        }
        
        public static string WarningInputBoxFailed {
            get {
                return ResourceManager.GetString("WarningInputBoxFailed", resourceCulture);
            }
        }
        
        public static string WarningLongRange {
            get {
                return ResourceManager.GetString("WarningLongRange", resourceCulture);
            }
        }
        
        public static string WarningMultipleSheetsSelected {
            get {
                return ResourceManager.GetString("WarningMultipleSheetsSelected", resourceCulture);
            }
        }
        
        public static string WarningMultipleSheetsSelectedFormat1 {
            get {
                return ResourceManager.GetString("WarningMultipleSheetsSelectedFormat1", resourceCulture);
            }
        }
        
        public static string WarningNonContguousCells {
            get {
                return ResourceManager.GetString("WarningNonContguousCells", resourceCulture);
            }
        }
        
        public static string WarningNonEmptyCells {
            get {
                return ResourceManager.GetString("WarningNonEmptyCells", resourceCulture);
            }
        }
        
        public static string WarningProtectedRange {
            get {
                return ResourceManager.GetString("WarningProtectedRange", resourceCulture);
            }
        }
        
        public static string WarningRangeContainsMergedCells {
            get {
                return ResourceManager.GetString("WarningRangeContainsMergedCells", resourceCulture);
            }
        }
        
        public static string WarningRangeContainsNOData {
            get {
                return ResourceManager.GetString("WarningRangeContainsNOData", resourceCulture);
            }
        }
        
        public static string WarningRangeHasOutline {
            get {
                return ResourceManager.GetString("WarningRangeHasOutline", resourceCulture);
            }
        }
        
        public static string WarningRangeIsFiltered {
            get {
                return ResourceManager.GetString("WarningRangeIsFiltered", resourceCulture);
            }
        }
        
        public static string WarningRangeIsMergedCells {
            get {
                return ResourceManager.GetString("WarningRangeIsMergedCells", resourceCulture);
            }
        }
        
        public static string WarningRangeIsNotValid {
            get {
                return ResourceManager.GetString("WarningRangeIsNotValid", resourceCulture);
            }
        }
        
        public static string WarningResultRangeIsNotValid {
            get {
                return ResourceManager.GetString("WarningResultRangeIsNotValid", resourceCulture);
            }
        }
        
        public static string WarningSelectionIsNotRange {
            get {
                return ResourceManager.GetString("WarningSelectionIsNotRange", resourceCulture);
            }
        }
        
        public static string WarningSelectValidRange {
            get {
                return ResourceManager.GetString("WarningSelectValidRange", resourceCulture);
            }
        }
        
        public static string WarningSingleCell {
            get {
                return ResourceManager.GetString("WarningSingleCell", resourceCulture);
            }
        }
        
        public static string WarningTrialVersion90days {
            get {
                return ResourceManager.GetString("WarningTrialVersion90days", resourceCulture);
            }
        }
        
        public static string WarningTrialVersion90daysFinally {
            get {
                return ResourceManager.GetString("WarningTrialVersion90daysFinally", resourceCulture);
            }
        }
        
        public static string WarningWorkbookProtected {
            get {
                return ResourceManager.GetString("WarningWorkbookProtected", resourceCulture);
            }
        }
        
        public static string WarningWorkbookReadOnly {
            get {
                return ResourceManager.GetString("WarningWorkbookReadOnly", resourceCulture);
            }
        }
        
        public static string WarningWorksheetUnvailable {
            get {
                return ResourceManager.GetString("WarningWorksheetUnvailable", resourceCulture);
            }
        }
        
        public static string WorksheetOptionTransitionExpEval {
            get {
                return ResourceManager.GetString("WorksheetOptionTransitionExpEval", resourceCulture);
            }
        }

        public static string WorksheetOptionTransitionExpEval_MenuPath_2003
        {
            get
            {
                return ResourceManager.GetString("WorksheetOptionTransitionExpEval_MenuPath_2003", resourceCulture);
            }
        }

        public static string WorksheetOptionTransitionExpEval_MenuPath_2007
        {
            get
            {
                return ResourceManager.GetString("WorksheetOptionTransitionExpEval_MenuPath_2007", resourceCulture);
            }
        }

        public static string WorksheetOptionTransitionExpEval_MenuPath_2010
        {
            get
            {
                return ResourceManager.GetString("WorksheetOptionTransitionExpEval_MenuPath_2010", resourceCulture);
            }
        }
    }
}
