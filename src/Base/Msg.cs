/*
 * Groups integer message codes into enums nested in the class Msg, each with an int underlying
 * type and an explicit number on every member. A caller names a code as, for example,
 * Msg.ED.SaveActiveDocument and casts it to int to get 57603, or casts an int back to the enum
 * type. Numbers are scoped to their own enum. The value 314 appears in six of them, and one member
 * name can map to different numbers in different enums. No enum here gives any member the value 0,
 * so default(Msg.NC) or an unassigned field of any of these types matches no name. The file holds
 * no fields or methods, so no call order or shared state is involved.
 */
namespace GalviDex.Base
{

	/// <summary>
	/// Msg has no fields, constructors or methods of its own. It only scopes the nested enums, so
	/// every code is written with two names, as Msg.WT.InvalidEntry. The class is declared neither
	/// static nor sealed, so new Msg() compiles and yields an object with no state.
	/// </summary>
	public class Msg
	{

		#region DNC

		/// <summary>
		/// DNC holds a single member. Its number does not have to be unique across the class:
		/// NC.SelectDesiredDirectory is also 147. The two are different enum types, so
		/// Msg.DNC.Close == Msg.NC.SelectDesiredDirectory does not compile, and they compare equal
		/// only after both are cast to int.
		/// </summary>
		public enum DNC : int
		{
			/// <summary>
			/// Close is 147 here but 37 in RCTool, so a shared name does not imply a shared number.
			/// </summary>
			Close = 147,
		}

		#endregion

		#region ED

		/// <summary>
		/// ED starts at 101 rather than 1. Its numbers fall into four bands: 101 to 153, 1104 to
		/// 1110, 40003 to 40072, and 57603 to 57644. Inside the bands, values such as 102 to 108,
		/// 110, 125 and 147 to 149 are unused. A loop from the lowest to the highest value would
		/// therefore meet many integers with no name, whereas Enum.GetValues returns only the named
		/// ones.
		/// </summary>
		public enum ED : int
		{
			WTDNC_DoesNotMeetTheRequirements = 101,
			ActivateTabulator = 109,
			ConfigureTabulator = 111,
			InvalidEntry = 112,
			NCEditorDocument = 113,
			Application = 114,
			TextSelection = 115,
			ValueIsTooHigh = 116,
			WinDNC_Interface = 117,
			NCEditor = 118,
			NCTool = 119,
			QEnterUmlauts = 120,
			SelectStringFirst = 121,
			SearchCompleted = 122,
			VBasicHelper = 123,
			EnteredCodeIsWrong = 124,
			/// <summary>
			/// NCEditorWindow is 126, so 125 has no member. A cast such as (Msg.ED)125 still
			/// succeeds because C# does not check enum casts: ToString() on it gives "125" and
			/// Enum.IsDefined(typeof(Msg.ED), 125) returns false. This enum shares the number 126
			/// with NC.DatabaseCantOpenedExclusively, a separate type.
			/// </summary>
			NCEditorWindow = 126,
			NCEditorWindowCollection = 127,
			MacroNameIsNotValid = 128,
			TextChangQSaveIt = 129,
			MacroNameAlreadyExists = 130,
			MacroRecordedWithName = 131,
			ErrorOccuredRunningMacro_QEditIt = 132,
			ProcessingMacroStoppQCorrectMacro = 133,
			MacroIsProcessed = 134,
			TwoFilesIdentical = 135,
			NcCode = 136,
			CompareFiles = 137,
			QAcceptMarkedChanges = 138,
			QDelete = 139,
			AllowsCompareNcProgramVersions = 140,
			EntryIsAlreadyThere = 141,
			TargetBufferIsReadOnly = 142,
			ModuleRequiresLicense = 143,
			WithoutName = 144,
			SecondFileIsEmpty = 145,
			SearchCompletD_ReplacementsExecuted = 146,
			/// <summary>
			/// Numbering resumes at 150 after 146, leaving 147 to 149 unnamed in this enum.
			/// </summary>
			Words = 150,
			Color = 151,
			Tokens = 152,
			StringType = 153,
			/// <summary>
			/// The numbers jump from 153 to 1104 here. Listing order has no effect because each
			/// member carries an explicit number. Moving or inserting lines leaves every existing
			/// value unchanged, while editing a number changes what every (int) cast of that member
			/// yields.
			/// </summary>
			RemovedAssignment = 1104,
			SystemErrorInActiveXComponent = 1105,
			CutSelection = 1106,
			CopySelection = 1107,
			PasteClipboard = 1108,
			BufferWithReadAccessCantChanged = 1109,
			ErrorWithRegularExpression = 1110,
			/// <summary>
			/// 40003 opens the band above 40000. The highest value in ED, 57644, exceeds the short
			/// range of 32767, so these members need an underlying type at least as wide as ushort.
			/// The declared int holds them with room to spare.
			/// </summary>
			NcTabulatorVisible_Invisible = 40003,
			JumpsAtCertainString = 40011,
			JumpToFirstString = 40012,
			JumpToLastString = 40013,
			RenumbersSelectionOrEntireProgram = 40014,
			TabulatesSelectionOrEntireProgram = 40015,
			GetsFileInSecondWindow = 40016,
			SaveSelection = 40017,
			OpenDialogForMskFiles = 40018,
			StartsUpVisualbasicObject = 40023,
			RenumberingOn_Off = 40024,
			NcTabulatorOn_Off = 40025,
			EditorSettings = 40026,
			ContinueSearch = 40027,
			DeletesString = 40028,
			InsertsString = 40029,
			DisplaySelectionInHexadecimalView = 40030,
			TransferSelectionOnly = 40035,
			TransferAll = 40036,
			KeepOpenWindow = 40045,
			OkAllChanges = 40046,
			OkAllMarkedChanges = 40047,
			CancelComparison = 40048,
			JumpToNextChange = 40049,
			JumpToPreviousChange = 40050,
			OkChanges = 40051,
			Macro_Script = 40055,
			SplitView = 40060,
			StopRecordingMacro = 40065,
			CompareOpenNCPWithAnotherNCP = 40066,
			InsertMode = 40067,
			ShowPropertiesAfterInputPoint = 40072,
			/// <summary>
			/// This band is sparse: 57603 and 57607, then 57634 to 57637, then 57641, 57643 and
			/// 57644. Only those seven numbers plus 57604 and 57605 being absent etc. are visible
			/// here, and nothing in the file derives them from each other.
			/// </summary>
			SaveActiveDocument = 57603,
			PrintActiveDocument = 57607,
			CopySelectionAndAddItToClipboard = 57634,
			RemoveSelectionAndAddItToClipboard = 57635,
			SearchesDisplayedText = 57636,
			PastContentOfClipboard = 57637,
			ReplaceTextWithAnotherText = 57641,
			UndoLastCommand = 57643,
			RedoLastUsedCommand = 57644,
		}

		#endregion

		#region NC

		/// <summary>
		/// NC runs upward from 1 with gaps at 39, 51, 66, 67, 124, 125 and 132 to 134. It then
		/// jumps from 166 to 314 and from 318 to 378, ending at 382. Several of its numbers
		/// coincide with members of other enums, such as 314 and 147. Each enum is its own type, so
		/// these do not clash at compile time.
		/// </summary>
		public enum NC : int
		{
			DataPathOfNewMachineIsNotSameAsOld = 1,
			DataPathOfNewMachineNotConfigured = 2,
			DataPathOfOldMachineNotConfigured = 3,
			NCUserTemplateNotAvailable = 4,
			AtLeastOneMachineMustBeRecorded = 5,
			AtLeastOneDataTypeNeedsAssignedToEachUser = 6,
			NcFolder = 7,
			QDeleteLinkInNcFolder = 8,
			ChangesNotAllowed_FileNameIsMandatory = 9,
			LoadNCProgram = 10,
			TransferNCProgram = 11,
			QSaveChangedNCEditor = 12,
			FileNotExist = 13,
			FileNameNotValid = 14,
			InvalidOrUndefinedDataPath = 15,
			FunctionAborted = 16,
			DataPathForDataTypeAndMachineNotConfigured = 17,
			DataPathNotAvailable = 18,
			FileExtensionForThisDataTypeNotDefined = 19,
			LanrinorCDoesNotRun_InstallLanrinorCNC = 20,
			VersionInformationWTDNCocxNotRead = 21,
			WTDNCocxHasOutdatedVersion = 22,
			FileAlreadyExists_QOverwrite = 23,
			ProcessStillRunning_QAbort = 24,
			ErrorClosingWinNCX = 25,
			NoDNCInterfaceForMachineAndDataType = 26,
			FileNameIsTooLong = 27,
			FileNameIsTooShort = 28,
			FileNameIsNotSameAsNCFName = 29,
			FileNameIsNotNCFRecordNumber = 30,
			FileNameIsNotMachineRecordNumberOfNCF = 31,
			Machine = 32,
			NCObject = 33,
			Def = 34,
			QChangeMachineAnyways = 35,
			Inconsistence = 36,
			QCopyRecord = 37,
			NoDataTypeRecordedForActiveUser = 38,
			/// <summary>
			/// No member has 39, so the list goes from 38 straight to 40.
			/// Enum.IsDefined(typeof(Msg.NC), 39) returns false.
			/// </summary>
			FileUsedBySeveralNCFsAndNotDeleted = 40,
			InvalidFileExtension = 41,
			DirectoryIsNotValid = 42,
			VersionConflict_LanrinorCNCArchiveNotRun = 43,
			ErrorOpeningFormNCUser = 44,
			QDeleteNCFolderAndFileLinks = 45,
			FunctionNotSupported = 46,
			DatabaseNotAvailable = 47,
			DatabaseNotExistInConfiguredDataPath = 48,
			NewDataPathRecordedSuccessfully = 49,
			SettingsStoredWhenClosingCNCArchive = 50,
			CNCTemplateNotAvailable = 52,
			PathNotDefinedAndNeedsConfiguredFirst = 53,
			MachineMustSelected = 54,
			NumberOfModifiedFiles = 55,
			FunctionTerminatedSuccessfully = 56,
			QDeleteFileOnServer = 57,
			SchemaIniIsMissingInDataPath = 58,
			QDeleteAllNCFsAndLinkedFilesInDatabase = 59,
			AllUserDataWillBeDeletedNow = 60,
			PathToNCPdbf = 61,
			PathToFilesYouWantImport = 62,
			DataPathNotValid = 63,
			MainDataTypeMustBeSet = 64,
			IdsAllNCFsWillReplacedByNCFRecordNumbers = 65,
			/// <summary>
			/// DataStructureUpdatedSuccessfully is 68 and the previous member is 65, so 66 and 67
			/// are unnamed.
			/// </summary>
			DataStructureUpdatedSuccessfully = 68,
			Unknown = 69,
			ExportMachineSettings = 70,
			ImportMachineSettings = 71,
			MachineNumberWillIdentifiedAndReplacedInNCF = 72,
			NoToolListAssigned = 73,
			DataTypeForToolListsAlreadyExist = 74,
			EditingToolListsMustBeDoneInLanrinor = 75,
			NotPossibleWithToolLists = 76,
			NoValidLicense_LanrinorCNCArchiveNotRun = 77,
			AvoidSimultaneousPrinting = 78,
			NeedFollowingVersionOrHigher = 79,
			BaseFunctionsOfWinlineNotInstalled = 80,
			FunctionParamNotConfigured = 81,
			ExtAppForThisDataTypeNotConfigured = 82,
			NewFileName = 83,
			RenameFile = 84,
			QNameOfAssignedFile = 85,
			CopyFile = 86,
			FunctionAvailableForAdminOnly = 87,
			QuitLanrinorCNCArchiveNow = 88,
			OpenNCFMustBeClosed_QCloseNow = 89,
			NCverifytplIsMissing = 90,
			InvalidLinksToDatabaseDetected = 91,
			SignsNotValid = 92,
			NoLanrinorStartupLinkDetected = 93,
			ToEditSetupSheetsNeedsLanrinorProfessional = 94,
			VersionInformationInWinlinedllCanNotRead = 95,
			WinlinedllHasOutdatedVersion = 96,
			QBackupDatabase = 97,
			DatabaseRepairedSuccessfully = 98,
			DatabaseCompressedSuccessfully = 99,
			QCompressDatabase = 100,
			StartString = 101,
			TransferViaDNCInterface = 102,
			HelpFileNotAvailable = 103,
			LostThisDataTypeAndMachineConfiguration = 104,
			NameAlreadyExists = 105,
			NcClassification = 106,
			ClassificationUsingAndCanNotDeleted = 107,
			SomeNCUsingThisMachine_QDeleteAutomatically = 108,
			SomeNCUsingThisDataType_QDeleteAutomatically = 109,
			BesidesDataTypeConfigurationSettingsWillDeleted = 110,
			BesidesUserConfigurationSettingsWillDeleted = 111,
			UserCantDeleted_NeedAdministratorRights = 112,
			NameOfNewUser = 113,
			UserNotRegisteredInUserAccounts = 114,
			AreUserConfigurationsForThisUserName = 115,
			NoAdditionalFiles = 116,
			AdditionalNewNCFolders = 117,
			QEnterNewFiles = 118,
			AtLeastOneClassificationMustAssignedEachUser = 119,
			Database = 120,
			Program = 121,
			DatabaseNeedsConvertFromOffice97ToOffice2000 = 122,
			QConvertDatabaseToFormatOffice2000 = 123,
			DatabaseCantOpenedExclusively = 126,
			OnlyVersion18CanConverted = 127,
			UnknownErrorDuringConversion = 128,
			WrongDatabaseVersion = 129,
			ChangedNClassification_NCNotSeenUntilReLogOn = 130,
			PathInvalid = 131,
			/// <summary>
			/// The value 135 follows 131, leaving 132, 133 and 134 without names in NC.
			/// </summary>
			UseOnlyFilesSavedInTheDedicatedMachineToolDirectoryOrItsSubfolder = 135,
			NoMatchingDataTypeFoundForThisOperation = 136,
			NoTemplatesFoundInDedicatedFolders = 137,
			FileEntryIsAlreadyInNcFolder = 138,
			NoErrors = 139,
			TheFile = 140,
			ExistsAlready = 141,
			PleaseLockOtherFileVersion = 142,
			ModuleRequiresMicrosoftNETFramework = 143,
			ToRunThisModuleALicenseIsRequired = 144,
			LinkToNewSampleDatabaseDetected = 145,
			KnownErrorOccurred = 146,
			SelectDesiredDirectory = 147,
			AllInterfaceSettingsExceptSelectedWillBeCopied = 148,
			BesidesSelectedAllInterfaceSettingsWillDeleted = 149,
			ToUseFunctionStartLanrinorProfessional = 150,
			YouHaveNoUserRightsToViewNcFolders = 151,
			FileWasChangedOnHardDisk_DoYouWantReLoadIt = 152,
			QOpenNewFormNCFolder = 153,
			RecordCantDeleted_AreRecReferringToIt = 154,
			Jobs = 155,
			ErrorReadingMachineSettings = 156,
			FileIsReadOnlyAndCantBeDeleted = 157,
			NewNCFoldername = 158,
			NewNCFoldernameCouldNotBeSet = 159,
			QLinkFileWithNewNCFolder = 160,
			QCopyFileToNewFilenameAndEmbedInNCF = 161,
			FilenameTooLongOrNameAlreadyIncluded = 162,
			QCopyToolListToNewName = 163,
			NewToolListCouldNotCreated = 164,
			QAttachFileToNewNCFolder = 165,
			NotPossibleWithNCFolders = 166,
			/// <summary>
			/// 314 is used by six enums in this class: NC, PCS, WT, WTT, WTTECH and WTUS. Four of
			/// them name it ErrorEncounteredDuringRecordSaving, and PCS and WTUS name it
			/// ErrorRecordSaving. Converting between these enums by number keeps 314. Converting by
			/// name fails for PCS and WTUS: Enum.Parse(typeof(Msg.PCS),
			/// "ErrorEncounteredDuringRecordSaving") throws ArgumentException.
			/// </summary>
			ErrorEncounteredDuringRecordSaving = 314,
			AtLeastOneTargetDataTypeMustAssignedToUser = 315,
			NewVersionDueToComparision = 316,
			ProhibitedToLinkNCFolderToItself = 317,
			FoundCircularReferenceWhenAddingNCFolder = 318,
			/// <summary>
			/// After 318 the numbers resume at 378 and run without gaps to 382, the highest value
			/// in NC.
			/// </summary>
			FileNamesConflict = 378,
			NcFolderAlreadyExists = 379,
			NcFolderItemsNamesShouldBeDifferent = 380,
			NcFolderItemFileNameShouldNotContainInvalidChars = 381,
			ExportLockedAndArchivedItemsConfirmation = 382,
		}

		#endregion

		#region PCS

		/// <summary>
		/// PCS is laid out in separate runs: 1 to 43, 50 to 54, 60 to 67, 70 to 73, 80 to 83, 90
		/// and 91, and a lone 314. QCopyRecord here is 4, while NC.QCopyRecord is 37, so the same
		/// name carries different numbers in the two enums.
		/// </summary>
		public enum PCS : int
		{
			DuplicatesOnMachinesCantDeleted = 1,
			QCreateNewRecord = 2,
			ErrorOccurredWhileAddingNewRecord = 3,
			QCopyRecord = 4,
			RoleNotDeletedItUseBySomeUsers = 5,
			ProcessModule = 6,
			QDeleteRecord = 7,
			UserRoleAlreadyExists = 8,
			ThisJobStepIsNotDefinedInJobType = 9,
			NoMachineHasBeenSelected = 10,
			NoToolListHasBeenAssigned = 11,
			NoJobMasterAssignedToSelectedMachineType = 12,
			NoMagazinePocketsAvailableToLoadTools = 13,
			ErrorExecutingConfiguredScriptForStep = 14,
			JobNameIsMissing = 15,
			NoUserRightsConfiguredInProcessModule = 16,
			QDeleteRoleIncludingAllRightsForThisRole = 17,
			QPrintLoadList = 18,
			ActiveJobsCanNotBeDeleted = 19,
			NoSuitableRightsConfiguredForThisUser = 20,
			SelectedMachineIsLinkedToJob = 21,
			LocationConflict = 22,
			AreDuplicatesOnLocationCurrently = 23,
			ReferenceForDuplicatesWillDeleted = 24,
			DuplicateIsLinkedToJobBeingBeforeStep = 25,
			SelectLocationHasNotEnoughPocketsAvailable = 26,
			SelectPocketTakenByDuplicateAndCantDeleted = 27,
			PresetDateMustBeBeforeOrAtTheProductionDate = 28,
			DuplicatesTiedUpInOtherRunningJobs_QResetJobs = 29,
			QEmptyToolCribOut = 30,
			QUnloadAllDuplicates = 31,
			QResetThisJob = 32,
			SelectedJobMasterInUseAndNotDeleted = 33,
			QDeleteThisJobMaster = 34,
			QDeleteThisLocation = 35,
			QDeleteThisSection = 36,
			QDeleteThisJob = 37,
			QDeleteThisDuplicate = 38,
			PrintUnloadList = 39,
			JobWithThisNameAlreadyExists = 40,
			SomeComponentsAreNotAvailableAtCostCenter = 41,
			NotAllDuplicatesCouldLoadedToDesiredPlace = 42,
			PleaseSetValidToolCribForMachine = 43,
			/// <summary>
			/// Numbering jumps from 43 to 50, so 44 to 49 have no names in PCS.
			/// </summary>
			ToolRequiredForJobAndCantRemoved = 50,
			MachineDoesntHaveNecessarySpaceAvailable = 51,
			CantRemovedToolRelatedToRequiredToolForJob = 52,
			CantMovedToolsChosenAsAlternatives = 53,
			UsageNote = 54,
			Rack = 60,
			Create = 61,
			Fixed = 62,
			Stays = 63,
			Unload = 64,
			NotLoadable = 65,
			NotOnJobMachine = 66,
			RebuildFrom = 67,
			/// <summary>
			/// 70 to 73 and 80 to 83 line up name for name. Each run has a base name followed by
			/// variants ending in AdjustGauge, then ChangeInsert, then ChangeInsert with
			/// AdjustGauge, in that order. As a result 71 pairs with 81 and 73 with 83. A variant
			/// added to one run has no partner in the other unless a number is added there too.
			/// </summary>
			UseToolDuplicateNo = 70,
			UseToolDupNoAndAdjustGauge = 71,
			UseToolDupNoAndChangeInsert = 72,
			UseToolDupNo_ChangeInsertAndAdjustGauge = 73,
			ChangeToolDuplicateTo = 80,
			ChangeToolDupTo_AdjustGauge = 81,
			ChangeToolDupTo_ChangeInsert = 82,
			ChangeToolDupTo_ChangeInsert_AdjustGauge = 83,
			DupUsedInAnotherJob_ItHasToReleasedFirst = 90,
			SisterToolFor = 91,
			/// <summary>
			/// PCS uses the shorter name ErrorRecordSaving for 314, as WTUS does, while the other
			/// four enums with 314 use the longer name.
			/// </summary>
			ErrorRecordSaving = 314,
		}

		#endregion

		#region RCTool

		/// <summary>
		/// RCTool begins at None = 1, not 0. A field of this type that is never assigned holds 0,
		/// which has no name, so ToString() on it returns "0" rather than "None". Members 1 to 5
		/// are None, Edit, Released, Locked and Archived. The rest run from 8 to 39, with 6, 7, 12,
		/// 14 to 16, 18 and 19 missing, and then 295 to 298.
		/// </summary>
		public enum RCTool : int
		{
			None = 1,
			Edit = 2,
			Released = 3,
			Locked = 4,
			Archived = 5,
			FileAlreadyExists = 8,
			QArchiveExistFileAndReleaseSelectFile = 9,
			ExistFileIsntUsedInAnyNCF_QOverwriteIt = 10,
			AlreadyUsed = 11,
			FileDoesNotExist = 13,
			DataPathForDataTypeAndUserNotConfigured = 17,
			LicenseRequiredToRunThisModule = 20,
			UserHasNoRightsToEditRevisionTracking = 21,
			UserHasNoRightsToOperateRevisionTracking = 22,
			NoActiveEntityFoundForGivenArguments = 23,
			RevisionTrackingNotActivated = 24,
			RevisionTrackingForToolComponentsHasBeenSwitchedOff = 25,
			RevisionTrackingForToolAssembliesHasBeenSwitchedOff = 26,
			RevisionTrackingForToolListsHasBeenSwitchedOff = 27,
			LoadingItems = 28,
			NoItemsFound = 29,
			Ready = 30,
			WaitingForUserInput = 31,
			LogFileIsNotSet = 32,
			LoggingTo = 33,
			Progress = 34,
			FinishedSuccessfully = 35,
			FinishedWithErrors = 36,
			Close = 37,
			ErrorNotEnoughRights = 38,
			ErrorUserIsNotSet = 39,
			/// <summary>
			/// Components and ToolAssemblies are 295 and 296 here, while WT, WTT and WTUS use 20
			/// and 21 for the same names. A value cast straight across, such as
			/// (Msg.WT)(int)Msg.RCTool.Components, gives 295, which WT does not define.
			/// </summary>
			Components = 295,
			ToolAssemblies = 296,
			ComponentsOfToolSupplierCatalogUsedWithinThisAssembly_StatusIsChanged = 297,
			ComponentsOfToolSupplierCatalogUsedWithinThisAssembly_StatusIsNotChanged = 298,
		}

		#endregion

		#region WL

		/// <summary>
		/// WL is numbered 1 to 28 with no gaps. For this enum, Enum.IsDefined(typeof(Msg.WL), n) is
		/// true exactly when n is from 1 to 28. WL.Database is 5, while NC.Database is 120.
		/// </summary>
		public enum WL : int
		{
			PathTo = 1,
			InvalidPath = 2,
			LanrinorShortcut = 3,
			SystemDatabase = 4,
			Database = 5,
			HasNotBeenEnteredCorrectly = 6,
			RegistryEntryIsMissing = 7,
			NoToolListSelected_ChooseOneFirst = 8,
			NoRecordFound = 9,
			NoToolSelected = 10,
			InvalidReference = 11,
			Awaited = 12,
			WrongLineOrder_InputLineInsideOutputLine = 13,
			WrongLineOrder_InfoLineInsideOutputLine = 14,
			LanrinorIsNotActivatedOnThisPc_WinlineSettings = 15,
			InvalidSqrCall = 16,
			InvalidSqrtCall = 17,
			InvalidSinCall = 18,
			MissingIn = 19,
			LineIncludesInvalidReference = 20,
			ReferenceNotIncludedInInputPart = 21,
			ThisCodeIsInvalid = 22,
			PleaseChooseAModuleFirst = 23,
			InvalidName_Max20Min4Characters = 24,
			NameOfLicenseeMustBeEntered = 25,
			NameInvalid_Just_A_Z_a_z_0_9 = 26,
			NameOfEnteredLicenseIsNotValid = 27,
			InvalidNCFolderReference = 28,
		}

		#endregion

		#region WT

		/// <summary>
		/// WT is the largest enum in the class, running from 1 to 379 with many unused numbers.
		/// Several members share both number and name with WTT, such as ImportCatalog 26,
		/// GenerateCatalog 27, SymbolOnly 140 and Release 141. Others share only the number, such
		/// as 172, which is ExportPictureFromDBToDxfFile here and
		/// ExportPictureFromDatabaseToDxfFile in WTUS.
		/// </summary>
		public enum WT : int
		{
			DatabaseNotExistInSpecifiedPath = 1,
			QSpecifyNewAccessPath = 2,
			FullDirectoryPathToWTDataMdb = 3,
			NewAccessPath = 4,
			QRepairThisDatabase = 5,
			NotSameVersionProgramAndDB_QAdjustDBStruct = 6,
			QDatabaseBackup = 7,
			WTDataMdbCantOpened_ItCouldBeDamaged = 8,
			QRepaired = 9,
			NotInstalled = 13,
			EmptyRecord = 15,
			/// <summary>
			/// PictureNeedsTooMuchStorageSpace is 17 here but 41 in WTUS, so this name does not
			/// keep its number across enums.
			/// </summary>
			PictureNeedsTooMuchStorageSpace = 17,
			RecordCannotBeDeleted_AreRecordsReferringToIt = 19,
			Components = 20,
			ToolAssemblies = 21,
			QTextsInSoftwareScreensBeUpdated = 24,
			ImportCatalog = 26,
			GenerateCatalog = 27,
			QCopyCuttingConditions = 30,
			QDeleteThisRecord = 32,
			ToolIsAlreadyInToolList_QAddAnotherOne = 33,
			Temporary = 34,
			NewUniqueToolListName = 37,
			CopyRecord = 39,
			CatFileSelectionFailed = 40,
			NewSpecificAdminNo = 41,
			NewUniqueItemNo = 42,
			QCreateNewRecord = 43,
			AllCutParamForComponentWillDeleted_QContinue = 45,
			AllCutParamForToolAssemblyWillDeleted_QContinue = 46,
			NewUniqueProductCode = 53,
			QRemoveComponent = 55,
			Machines = 60,
			PartAddon = 61,
			ToolAddon = 62,
			ToollistAddon = 63,
			JobAddon = 64,
			Picture = 70,
			AdjustmentLength = 72,
			AdjustmentDia = 73,
			AdjustmentAngle = 74,
			Range = 75,
			AssemblingRules = 76,
			DefaultValueIs = 77,
			AmountOfComponents = 79,
			SelectMatchcodesRelateToManufacturerCatalogAndCantCrossReferenced = 86,
			CatImportMayTakeLongTime = 87,
			PictureWithMatchDescriptionAttachedAutomatically = 89,
			MayProblemWithSizeOfPicturesInDB = 90,
			QDisplayMoreRecords = 92,
			NewStore = 93,
			QAreYouSure = 101,
			InvalidEntry = 107,
			IdOfRecord = 111,
			QDeletePictureLinkedToDeletedComponent = 112,
			SymbolOnly = 140,
			Release = 141,
			/// <summary>
			/// FileAlreadyExists_QOverwrite is 142 here but 23 in NC. The two members only share a
			/// name.
			/// </summary>
			FileAlreadyExists_QOverwrite = 142,
			FunctionNotPermitWithCompactVersion = 143,
			CantEditedNotUserLibraryPicture = 145,
			FileCantCreated_PictureOldFormat = 148,
			DxfCantCreated_PictureInUnknownFormat = 149,
			DxfCantCreated_EmptyPicture = 150,
			ExportRecords = 151,
			LanrinorMessage = 154,
			SelectDesiredDirectory = 155,
			/// <summary>
			/// InvalidFileExtension is 156 in WT and 41 in NC.
			/// </summary>
			InvalidFileExtension = 156,
			ImportDxfAndOverwritePictureInDB = 167,
			Operation = 168,
			File = 169,
			Parameters = 170,
			StartFolder = 171,
			ExportPictureFromDBToDxfFile = 172,
			AttachPictureFirst = 174,
			DataFieldLimitedTo50CharactersOnly = 175,
			QDelSelectToolAssemblyFromToolList = 176,
			DataFieldLimitedTo_Characters = 184,
			Error_IdNotSet = 186,
			NewEntry = 187,
			FunctionIsOnlyPermittedForAdmin = 190,
			InvalidItemOrAdminNumber = 191,
			NoItemsAtThisCostCenter = 192,
			CorrespondingEntryMustSelected = 193,
			InvalidEntry_UseOnlyNumbers = 194,
			InvalidEntry_NumberMustBePositive = 195,
			YouMustEnterTextInDetails = 196,
			NumberCantLargerThanPendingAmount = 197,
			NumberSmallerThanPendingAmount = 198,
			QBookPartialDelivery = 199,
			ListPrice = 202,
			PerLastPrice = 203,
			PerLastPO = 204,
			SelectSupplier = 205,
			EnterSuppliersProductCode = 206,
			NoPendingDeliveryForThisItem = 207,
			NumberOfItemsDelivered = 208,
			GoodsReceived = 209,
			PurchaseOrder = 211,
			EnterPurchaseOrderNumber = 213,
			PoNo = 214,
			EnterPurchaseOrderRemark = 215,
			PoRemark = 216,
			PurchaseRequisitions = 219,
			GeneratePurchaseOrder = 220,
			Amount = 221,
			PendingOrders = 222,
			ClosePurchaseOrder = 223,
			Pending = 224,
			AllMonitoredItemsWithInventoryLevelBelowMinWillAddedToShoppingCart = 225,
			PendingPurchaseOrdersWillBeTakenIntoAccount = 226,
			AutomaticReorder = 227,
			NoValidLanrinorLogisticsLicenseFound = 229,
			NoLogicCombinationEntered = 233,
			LanrinorLogisticsNeedProfessionalLicense = 234,
			NoPOsEntered = 235,
			ThreeDModelError = 236,
			QChangeTheIdentNo = 239,
			FunctionNotPermittedForActiveUser = 240,
			PurchaseRequisition = 241,
			PoWithSameNumberAlreadyExists = 242,
			QRecordPoAsCompleted = 243,
			ShoppingCart = 244,
			InvalidEntry_AmountMustBe0ForPurchaseRequisitions = 246,
			ActivateToolAssemblyFirst = 247,
			Reference = 248,
			ActivateToolListFirst = 249,
			ItemsSuccessfullyIssued = 250,
			IssueAllItemsOfToolList = 251,
			IssueAllItemsOfToolAssembly = 252,
			ForActiveToolListNoItemsNeedToBeIssued_TrackItemIsNotSet = 253,
			ForActiveToolAssemblyNoItemsNeedToBeIssued_TrackItemIsNotSet = 254,
			QConfirmAllItemsAsDelivered = 255,
			NumberOfItemsAddedToShoppingCart = 257,
			Type = 259,
			QShouldAddonComponentsBeIssuedAsWell = 260,
			AreTransactionsLinkedToThisCostCenter_ChangingItsTypeNotPossible = 261,
			Warning = 262,
			FunctionDeletesIrrevocablyAllBookings_InventoryAmounts_ShoppingCarts_OrdersAndGoodsReceiving = 263,
			FunctionOnlyToResetTheEntireLanrinorInventoryDataAtTheStartOfTheUtilization = 264,
			InventoryTooLow = 265,
			AvailableInventory = 266,
			/// <summary>
			/// WTT gives 267 the name QLoadFollowingPriceListFile, without the word The. Enum.Parse
			/// with this spelling against WTT therefore throws ArgumentException, even though both
			/// members are 267.
			/// </summary>
			QLoadTheFollowingPriceListFile = 267,
			Input_mm = 268,
			InputInch = 269,
			Attention_AllFollowingFilesWillBeOverwrittenWithoutWarning = 270,
			SomeItemOrdersAreStillPending_QCancelThem = 271,
			Storno = 272,
			EnteredAmountExceedsOrderedAmount_QBookThisExtraDelivery = 273,
			Extra = 274,
			QChangeToolListName = 278,
			AdjustmentWidth = 280,
			InputDegrees = 281,
			CantMoveAssemblyToToolListWithTheStatusReleasedLockedOrArchived = 282,
			Warning_DeleteToolListThatMightContainImportantManufacturingData = 283,
			InvalidExportPath = 285,
			RecordsetsBefore = 287,
			RecordsetsAfter = 288,
			QChangeMachineType = 289,
			DrawingWasManuallyChanged_QOverwriteDrawing = 290,
			InventoryFallsBelowMinLevel_QDoThisTransaction = 292,
			WTCompVersionIsOutdated_PleaseUpdate = 293,
			QChangePoNumber = 298,
			LicenseServerCannotReached = 299,
			SentinelDriverInstalledIsTooOld = 300,
			LanrinorCatalogInYourDatabaseIsTooOld = 301,
			UsedDatabaseExceedsTheRecommendedSize_DatabaseMustBeMigratedToPreventDataLoss = 302,
			LoadingLocalSettings = 303,
			LoadingLocalDataSources = 304,
			VerifyingLocalDatabase = 305,
			InitializingLogin = 306,
			Ready_LoginInProcess = 307,
			Ready_WaitingForDataEntry = 308,
			NoValidLicenseFoundInDataEntered = 309,
			LicensesAddedUpdated = 310,
			TooManyInvalidLicensingAttemptsEncountered = 311,
			NoValidLicenseFoundInClipboardContent = 312,
			LanrinorBaseModuleAndLanrinorCncArchiveRequireLicenseCodeToWorkInProfessionalMode = 313,
			/// <summary>
			/// Here 314 sits inside the unbroken run from 298 to 351, unlike NC, PCS, WTT, WTTECH
			/// and WTUS, where it stands apart from its neighbours.
			/// </summary>
			ErrorEncounteredDuringRecordSaving = 314,
			FileNotSaved_CheckCorrectPathSettingsAndWriteProtectionStateOfDestinationFile = 315,
			PathForFileServerWasChanged_DoYouWantToAdaptSubsequentPathsAutomatically = 316,
			PathNotFound = 317,
			LoginAccepted_Loading = 318,
			AuthenticatingUser = 319,
			ApplicationError = 320,
			RemovingTemporaryData = 321,
			NoneOfComponentsContainLinkTo3dModel = 322,
			ErrorWhileConnectingToDatabase = 323,
			ErrorWhileLoadingLanguagueLocalisation = 324,
			OpenExistingComponentAsTemplateFirst = 325,
			ActiveComponentAlreadyHasDrawingAssigned_AreYouWantAssignSelectedDrawingInstead = 326,
			SelectedDrawingAlreadyAssignedToAnotherComponent_AreYouWantAssignItToThisComponentToo = 327,
			DirectoryIsntWriteableAndSomeConfigurationFilesAreMissing = 328,
			EmptyReset = 329,
			PleaseAddAtLeast_N_MoreCostCenters = 330,
			NotAllowedToDetachAdminsForAnyStorageClient = 331,
			AtLeastOneStorageClientMustExist = 332,
			RemoveAssignedCostCentersFirst = 333,
			RemoveAssignedWorkstationsFirst = 334,
			QDeleteThisStorageClient_AllLogisticsDataAboutAttachedPartsWillBeRemoved = 335,
			DescriptionForCostCenterAlreadyExists_CheckAllStores = 336,
			AvailabilityValuesAreNotCorrectlyStoredForThisComponent_QCorrect = 337,
			PriceList_PriceUpdate = 338,
			PriceUpdate = 339,
			Ignore = 340,
			Cancel = 341,
			FileYouAreTryingToLinkIsNotLocatedWithinConfiguredPath = 342,
			DoThisForAllRemainingItems = 343,
			PleaseEnterDescription = 344,
			YouHaveNotRequiredUserRightsToAssembleComponentsFromCatalogs = 345,
			FixCorruptedStockDataQ = 346,
			FixingStockDataAbandonedByUser = 347,
			AllStockValuesAreOK = 348,
			CheckFinished_AllLogisticsValuesAreCorrect = 349,
			ToolCantRemoved_ToolListIsUsedInRunningJob = 350,
			QDeleteSelectedComponentFromToolList = 351,
			QDeleteAllSelectedRecords = 354,
			ServiceRequisition = 355,
			AddAllServiceItemsToTheShoppingCart = 356,
			EntryForPortal = 357,
			IsAlreadyInUseInSettings_PortalWillNotDisplayed = 358,
			QHasNoContourAssigned_WantToExportGeneratedShape = 359,
			/// <summary>
			/// The numbers restart at 367 after 359, leaving 360 to 366 unnamed. 375 is also
			/// skipped before the enum ends at 379.
			/// </summary>
			AddingToolIsProhibitedByRCState = 367,
			Component = 368,
			ToolAssembly = 369,
			ToolList = 370,
			NCFolder = 371,
			EntityArchivedOrLocked = 372,
			SomeItemsLockedOrArchived = 373,
			ExtraDeliveryActionNotDefined = 374,
			NoDXF_CADWillBeAborted = 376,
			NoPicture_ExportPictureWillBeAborted = 377,
			PresettingDefinitionFilesNotFound = 378,
			AllLogisticsTransactionsForComponentWillBeDeleted_QContinue = 379,
		}

		#endregion

		#region WTDBC

		/// <summary>
		/// WTDBC is numbered 1 to 9 with no gaps, so any value outside that range cast to this type
		/// has no name.
		/// </summary>
		public enum WTDBC : int
		{
			SelectWTDataAndClickOnCompact = 1,
			SelectWTDataFirst = 2,
			SelectedFileIsNotWTDataMdb = 3,
			MakeSureThatSelectedFileIsNotUsedByOtherUsers = 4,
			FileNotFound = 5,
			MoveFileTo = 6,
			CreateCompactedFile = 7,
			QDeleteTheTemporaryFile = 8,
			Finished = 9,
		}

		#endregion

		#region WTE0

		/// <summary>
		/// WTE0 runs from 1 to 19 with no gaps. NoActiveEntityFoundForGivenArguments is 10 here, 23
		/// in RCTool and 4 in WTTECH, so this one name maps to three different numbers depending on
		/// the enum.
		/// </summary>
		public enum WTE0 : int
		{
			CalculationErrorOccured = 1,
			QSaveCuttingConditionsWithToolAssemblyId = 2,
			ToolDiaDoesNotMatchCalculatedDia_QSaveAnyway = 3,
			SelectedToolIsNotSuitedForThisOperation = 4,
			NoToolActive = 5,
			MissingOrWrongCalculationParameters = 6,
			MaterialClassificationIsNotSet = 7,
			ValueIsNotSet = 8,
			ProcessingError_CutterMaterialNotDefined = 9,
			NoActiveEntityFoundForGivenArguments = 10,
			ProcessingError_VfactorBaseNotFoundForCurrentWorkingMaterial = 11,
			CuttingMaterialNotUsableForWorkingMaterial = 12,
			RadialDiaMustBiggerThanCuttingWidth = 13,
			CuttingWidthShouldNotBiggerThenThreeQuartersOfEdgeLength = 14,
			MissingParameters = 15,
			WrongParameterValue_P0MustBeGreaterThanP1 = 16,
			WrongParameterValue_P0MustBeNotLessThanP1 = 17,
			ToolDiaMustBiggerThanRadialInfeedAe = 18,
			ToolDiaDMustLargerThanTwiceCuttingDepthAp = 19,
		}

		#endregion

		#region WTML

		/// <summary>
		/// WTML is numbered 1 to 23 with no gaps. ToolAssembly is 9 here, while WT.ToolAssembly is
		/// 369.
		/// </summary>
		public enum WTML : int
		{
			VariableUsedMoreThanOnceInDataSectionOfTlsFile_FirstValueWillUsed = 1,
			VariableNotUsedInTheDataSectionOfTheTlsFile_EmptyValueWillUsed = 2,
			ErrorInWtMakelistCfg_SyntaxInvalid = 3,
			LanrinorProfessionalMustStarted_ExitingWtmakelist = 4,
			NotFound_ExitingWtmakelist = 5,
			ConfigurationFileNotFound_ExitingWtmakelist = 6,
			TlsFileVersion = 7,
			NotSupportedByThisVersion = 8,
			ToolAssembly = 9,
			DoesNotExistInLanrinor_NotImported = 10,
			NoListSelected_ImportStopped = 11,
			EnvironmentVariableWtmakelistpathNotSet_ExitingWtmakelist = 12,
			ListLockedAndNotChanged = 13,
			EmptyOrDontChange = 14,
			WrongNumberOfArguments = 15,
			Wtmakelist_FilenameWithPath = 16,
			Tools = 17,
			DoNotExistInLanrinor_NotImported = 18,
			TlsFileNotDeleted = 19,
			UserNotExistInLanrinor = 20,
			UserNotHaveTheRightToCreateOrChangeToolLists = 21,
			UserNotHaveTheRightToCreateToolLists = 22,
			FileSetInConfigurationSettingExeccmdDoesntExist = 23,
		}

		#endregion

		#region WTPS

		/// <summary>
		/// WTPS runs from 1 to 7 with no gaps. ErrorWhileConnectingToDatabase is 5 here and 323 in
		/// WT.
		/// </summary>
		public enum WTPS : int
		{
			ErrorExecutingFunction_ReasonUnknown = 1,
			PresettingDefinitionNotFound = 2,
			ErrorInPresettingDefinitionContents = 3,
			ErrorWritingToFiles_DirectoryNotFoundOrWriteProtected = 4,
			ErrorWhileConnectingToDatabase = 5,
			Error_RequiredDataWasntFoundInDatabase = 6,
			Error_ExecutingPostprocesscmd = 7,
		}

		#endregion

		#region WTProxy

		/// <summary>
		/// WTProxy has one member, with value 1. default(Msg.WTProxy) is 0, not this member, and
		/// every other integer cast to this type is unnamed.
		/// </summary>
		public enum WTProxy : int
		{
			PortalPluginNotInstalled_DoYouWantDownloadIt = 1,
		}

		#endregion

		#region WTR

		/// <summary>
		/// WTR is numbered 1 to 12 with no gaps, and none of its names appear in the other enums of
		/// this class.
		/// </summary>
		public enum WTR : int
		{
			SelectDifferentReport = 1,
			ReportHasOneOrMoreErrors = 2,
			RequiredFolderOfYourLanrinorInstallationIsMissing = 3,
			ErrorOcurredSettingDatabaseProperties = 4,
			UserReportsPathYouSpecifiedInLanrinorDoesntExist = 5,
			StandardReportShouldNotChanged_CopyReportToUserReportsDirectory = 6,
			CantEditCompiledReports_DesignerWillBeLoadedWithEmptyReport = 7,
			ExportTypeIsNotSupported = 8,
			ReportIsExportedToFile = 9,
			DataPathInParameterNotExist = 10,
			InvalidFileExtensionInParameter = 11,
			SelectedReportIsntCompatibleWithTSql_SlowerJetConnectionWillBeUsedForDatabaseAccess = 12,
		}

		#endregion

		#region WTT

		/// <summary>
		/// WTT and WTUS use the same numbers and names for NewMachine 1, QCreateNewRecord 2,
		/// ErrorAddingNewRecord 3 and CopyRecord 4, and near-identical names at 5 to 7. A cast
		/// between them by number keeps these pairs together. Further on they diverge: 14 is
		/// QDeleteSelectedCatalog in WTT and QDeleteTheSelectedCatalog in WTUS.
		/// </summary>
		public enum WTT : int
		{
			NewMachine = 1,
			QCreateNewRecord = 2,
			ErrorAddingNewRecord = 3,
			CopyRecord = 4,
			LengthOfToolNoPrefixAndTNumberExceedsItsMaximumOf9Characters = 5,
			LanrinorMessage = 6,
			QDeleteThisRecord = 7,
			QDeleteSelectedCatalog = 14,
			Components = 20,
			ToolAssemblies = 21,
			QShouldTextsInSoftwareScreensBeUpdated = 24,
			CatalogCanNotBeDeletedBecauseRecordsLinked = 25,
			ImportCatalog = 26,
			GenerateCatalog = 27,
			UserDefinedMaskTextsWillBeReplacedByDefaults = 28,
			Total = 33,
			CatalogFileSelectionFailed = 40,
			ErrorImportingCatalog = 45,
			ErrorUpdatingTable = 46,
			UnrecoverableCatalogDataError_AbortingImport = 47,
			CatalogToImportedContainsAdminNumbers_QGetImportedUpdated = 48,
			DatabaseWithPrices = 69,
			ImportMayTakeALongTime = 87,
			DeletingMayTakeALongTime = 88,
			MayBeProblemsWithTheSizeOfPicturesInDatabase = 90,
			QContinueAnyway = 91,
			QDisplayMoreRecords = 92,
			StorageClientAlreadyExists = 94,
			MaximumNumberOfStorageClientsReachedForAcquiredLogisticsModuleLicense = 95,
			SymbolOnly = 140,
			Release = 141,
			QLoadFollowingPriceListFile = 267,
			ErrorEncounteredDuringRecordSaving = 314,
			/// <summary>
			/// 400 opens a band that runs to 453 with gaps at 402, 404 to 411, 413 to 419, 427 and
			/// 437 to 449. The same number 400 is WTUS.PathNotExist, a different name in a
			/// different type.
			/// </summary>
			ErrorOccurred = 400,
			ExpertIsNotInstalled = 401,
			ExRoleAlreadyExists = 403,
			QReallyDeleteRole = 412,
			Initialize = 420,
			Import = 421,
			Export = 422,
			Delete = 423,
			Owner = 424,
			Matchcodes = 425,
			Groups = 426,
			Pictures = 428,
			NewLanrinorDrawing = 429,
			LanrinorDrawing = 430,
			OwnerPriceInformation = 431,
			Wtdata = 432,
			PriceList = 433,
			ComponentPrice = 434,
			Masks = 435,
			Maskssub = 436,
			ExUserAlreadyExists = 450,
			QReallyDeleteUser = 451,
			ExMustNotDeleteUserAdmin = 452,
			ExMustNotDeleteDefaultRole = 453,
		}

		#endregion

		#region WTTECH

		/// <summary>
		/// WTTECH runs from 1 to 7 and then jumps to 314, the shared number that five other enums
		/// also use.
		/// </summary>
		public enum WTTECH : int
		{
			ErrorOccurredWhileAddingNewRecord = 1,
			NewMaterial = 2,
			QDeleteRecord = 3,
			NoActiveEntityFoundForGivenArguments = 4,
			ToolAssemblyHasNoNamegivingComponent = 5,
			UserHaveNotRightToViewCuttingConditions = 6,
			UserNotExist = 7,
			ErrorEncounteredDuringRecordSaving = 314,
		}

		#endregion

		#region WTUR

		/// <summary>
		/// WTUR holds a single member with value 1. As in every other enum here, 0 is left without
		/// a name.
		/// </summary>
		public enum WTUR : int
		{
			NotRequiredRightsToChangeUsersOrRoleRights = 1,
		}

		#endregion

		#region WTUS

		/// <summary>
		/// WTUS shares 314 under the name ErrorRecordSaving and ends at 400, its highest value. Its
		/// gaps are wide, for example from 42 to 77 and from 185 to 259. Type is 259 here, the same
		/// number WT uses for its own Type member.
		/// </summary>
		public enum WTUS : int
		{
			NewMachine = 1,
			QCreateNewRecord = 2,
			ErrorAddingNewRecord = 3,
			CopyRecord = 4,
			LengthOfToolNoPrefixAndTNumberExceedsMaximumOf9Characters = 5,
			LanrinorMessage = 6,
			QDeleteRecord = 7,
			QDeleteClassification = 8,
			ClassificationCantDeleted_SubClassificationExists = 9,
			ValueForLengthOfIdentNoTooSmall = 10,
			QDeleteTheSelectedCatalog = 14,
			RecordCanNotBeDeleted_AreRecordsReferringToIt = 19,
			Components = 20,
			ToolAssemblies = 21,
			UserHasNoRightsToEditToolClassifiation = 22,
			UserHasNoRightsToEditGroupSettings = 23,
			UserHasNoRightsToEditPictureTable = 24,
			UserHasNoRightsToEditMatchcodeSettings = 25,
			UserHasNoRightsToEditToolTypeSettings = 26,
			UserHasNoRightsToEditCatalogSettings = 27,
			UserHasNoRightsToEditToolDxfConfigurationSettings = 28,
			UserHasNoRightsToEditMachineTypeSettings = 29,
			UserHasNoRightsToEditCamSettings = 30,
			UserHasNoRightsToEditWorkMaterialSettings = 31,
			Groups = 32,
			Machines = 34,
			PictureNeedsTooMuchStorageSpace = 41,
			PictureNeedsTooMuchStorageSpace_PleaseChange = 42,
			QChangeModificationDateOfAllComponentsAndDrawingsToVersionDateOfCatal = 77,
			DateOfCatalogVersionNotExist_ShouldDateOfAllComponentsAndPicturesResetToZero = 78,
			NewGroup = 160,
			ImportDxfAndOverwriteCurrentPictureInDatabase = 164,
			ExportPictureFromDatabaseToDxfFile = 172,
			SizeOfPicture = 177,
			QSetCurrentCatalogDate_RefreshDateOfAllRecordsAutomatically = 185,
			Type = 259,
			Need64BitLicense_LanrinorInCompactModeOnly = 284,
			ErrorRecordSaving = 314,
			PathNotExist = 400,
		}

		#endregion

	}

}
