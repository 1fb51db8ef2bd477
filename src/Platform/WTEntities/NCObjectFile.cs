/*
 * Maps one row of the NCObjectsFiles table and links it to NC folders through the
 * NCFoldersObjectsFiles join table, so one object-file row can belong to several folders. File
 * names get their extension from the object type and may carry a "-NNN" revision suffix. The
 * on-disk path is built from the machine path of the owning folder, RelDir and the name. Revision
 * numbers come from database queries over sibling rows, and renames and copies on disk are
 * recorded in FileOperationsTrace. DBInsert reuses a matching row and only adds a link, DBDelete
 * removes the link and deletes the row once no links remain, and the validation methods reject
 * duplicate, self and circular references of tool lists and nested folders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Platform.NCDifferCode;
using GalviDex.Platform.WTMachines;

namespace GalviDex.Platform.WTEntities
{
	[GalviDex.Base.EntityContext(GalviDex.Base.EntityContext.NCObjectFile)]
	[GalviDex.Base.DBTable("NCObjectsFiles", "ID", KeyName = "Nr")]
	public class NCObjectFile : RevisionedEntity, ITempSettingBound, ISettingBound, GalviDex.Base.ITimestamp
	{
		/// <summary>
		/// Turns a set of folder numbers into the Nr values of every object-file row linked to
		/// those folders. Duplicate folder numbers are removed before the query runs.
		/// </summary>
		public class NCFolderToObjectFilesValueMapper : IValueMapper
		{
			public static readonly IValueMapper Instance;

			static NCFolderToObjectFilesValueMapper()
			{
				Instance = new NCFolderToObjectFilesValueMapper();
			}

			public IEnumerable<object> Map(IEnumerable<object> srcValues)
			{
				object[] array = srcValues.ToArray();
				// An empty input returns an empty array without touching the database.
				if (!array.Any())
				{
					return new object[0];
				}
				return GalviDex.Base.WTDataProvider.GetDefaultInstance().FillDataTable(GalviDex.Base.WTDataProvider.WTDP.GetQuery.S_NCObjectFilesByFolder(array.Distinct())).Rows
					.Cast<DataRow>()
					.Select((DataRow dr) => GalviDex.Base.WTDataProvider.GetFieldValue(dr, "Nr"));
			}
		}

		/// <summary>
		/// Result codes that IsToolListReferenceValid and IsFolderReferenceValid report through
		/// their out parameter.
		/// </summary>
		public enum INTERNAL_OBJECT_REFERENCE_ERROR
		{
			NO_ERROR = 0,
			NCOBJECT_ALREADY_EXISTS = 1,
			SELF_LINK = 2,
			CIRCULAR_REFERENCE = 3
		}

		private static readonly ILogger log = (ILogger)LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The trace is created on first use and then collects the copy, move and rename steps made
		/// by this instance.
		/// </summary>
		private readonly Lazy<OperationTrace> lazyFileOperationTrace = new Lazy<OperationTrace>();

		private NCFolder _ncFolder;

		private int _NCObjectTypeNr;

		private NCObjectTypeBase _ncObjectType;

		private string _FileName;

		private string _RelDir;

		private int? _ToolListNr;

		/// <summary>
		/// Number of the folder that this object stands for when the object type is an NCFolder;
		/// null for every other type.
		/// </summary>
		private int? _ncFolderAsObject;

		private NCFolder _ncFolderObject;

		private string _Comment;

		private DateTime? _gDate;

		private string _gUser;

		private DateTime? _mDate;

		private string _mUser;

		private DateTime? _DateUsed;

		private string _UserIDUsed;

		private int _Revision;

		/// <summary>
		/// Cache for DefaultFileDir, filled on first read once a data provider is available.
		/// </summary>
		private string _DefaultFileDir;

		/// <summary>
		/// Read in this class only by TryGetExistingNCObjectNr, where it narrows the search for a
		/// matching file row to one machine.
		/// </summary>
		public int TargetNCMachineNr;

		public ITraceble FileOperationsTrace => lazyFileOperationTrace.Value;

		[GalviDex.Base.DBFieldLong("Nr", Autonumber = true, Copyable = false)]
		public override long Nr
		{
			get
			{
				return _Nr;
			}
			set
			{
				SetField(ref _Nr, value, "Nr");
			}
		}

		/// <summary>
		/// Carries no DB field attribute. The folder link itself is written to
		/// NCFoldersObjectsFiles by DBInsert and removed by DBDelete.
		/// </summary>
		public int NCFolderNr { get; set; }

		public NCFolder ncFolder => WTDataBound.GetReferencedEntity(NCFolderNr, ref _ncFolder);

		public string NCFolderDescript => ncFolder?.Descript1 ?? "";

		/// <summary>
		/// Lists every folder linked to this row, which can be more than the single NCFolderNr held
		/// by this instance.
		/// </summary>
		public int[] GetLinkedNCFoldersNrs()
		{
			return WTDP.FillDataTable($"SELECT NCFolderNr FROM NCFoldersObjectsFiles WHERE NCObjectsFilesNr={Nr}").AsEnumerable()
				.Select((DataRow dr) => dr.FValue<int>("NCFolderNr"))
				.ToArray();
		}

		[GalviDex.Base.DBFieldInt]
		public int NCObjectTypeNr
		{
			get
			{
				return _NCObjectTypeNr;
			}
			set
			{
				SetField(ref _NCObjectTypeNr, value, "NCObjectTypeNr");
			}
		}

		/// <summary>
		/// The setter replaces the cached type object only; NCObjectTypeNr is left unchanged.
		/// </summary>
		public NCObjectTypeBase ncObjectType
		{
			get
			{
				return WTDataBound.GetReferencedEntity(NCObjectTypeNr, ref _ncObjectType);
			}
			set
			{
				_ncObjectType = value;
			}
		}

		public string NCObjectTypeCaption => ncObjectType?.Caption ?? "";

		[GalviDex.Base.DBFieldString]
		public string FileName
		{
			get
			{
				return _FileName;
			}
			set
			{
				SetField(ref _FileName, value, "FileName");
			}
		}

		/// <summary>
		/// Splits a name into base and extension. When defFileExt is set and the name's extension
		/// differs from it, the whole name is kept as the base and defFileExt is used instead:
		/// "PART.1" with "nc" gives ("PART.1", ".nc"), while "PART.NC" with "nc" gives ("PART",
		/// ".NC"). A null or empty name gives two empty strings.
		/// </summary>
		public static void ParseFileName(string fileName, string defFileExt, out string fileNameWoExtension, out string extension)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				fileNameWoExtension = "";
				extension = "";
				return;
			}
			extension = Path.GetExtension(fileName);
			// Both comparisons are made so that defFileExt matches whether or not it was given
			// with a leading dot.
			if (defFileExt.Length > 0 && !defFileExt.Equals(extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase) && !defFileExt.Equals(extension, StringComparison.OrdinalIgnoreCase))
			{
				extension = (defFileExt.StartsWith(".") ? defFileExt : ("." + defFileExt));
				fileNameWoExtension = fileName;
				return;
			}
			fileNameWoExtension = Path.GetFileNameWithoutExtension(fileName);
		}

		public void ParseFileName(out string fileNameWoExtension, out string extension)
		{
			ParseFileName(FileName, DefFileExt, out fileNameWoExtension, out extension);
		}

		/// <summary>
		/// When the object type defines an extension, this always ends with it, even if FileName
		/// itself has none or a different one.
		/// </summary>
		public string FullFileName
		{
			get
			{
				ParseFileName(out var fileNameWoExtension, out var extension);
				return fileNameWoExtension + extension;
			}
		}

		/// <summary>
		/// Unlike ParseFileName, this only adds the default extension when the name has none; an
		/// existing, different extension is kept as it is.
		/// </summary>
		private string NCFileExtension(string _NCFileName)
		{
			string extension = Path.GetExtension(_NCFileName);
			if (extension == "" && DefFileExt != "")
			{
				extension = "." + DefFileExt;
			}
			return extension;
		}

		/// <summary>
		/// Removes the four-character "-NNN" revision suffix when there is one, so "ABC-003.nc"
		/// becomes "ABC.nc". A name without a suffix is returned as parsed.
		/// </summary>
		public static string GetFileNameBase(string fileName, string defFileExt = "")
		{
			ParseFileName(fileName, defFileExt, out var fileNameWoExtension, out var extension);
			if (!TryGetRevisionFromFileName(fileName, defFileExt, out _))
			{
				return fileNameWoExtension + extension;
			}
			return fileNameWoExtension.Substring(0, fileNameWoExtension.Length - 4) + extension;
		}

		public string FileNameBase => GetFileNameBase(FileName, DefFileExt);

		public static bool TryGetRevisionFromFileName(string fileName, string defFileExt, out int revision)
		{
			ParseFileName(fileName, defFileExt, out var fileNameWoExtension, out _);
			// The pattern needs at least one character before the dash and exactly three digits at
			// the end: "ABC-003" gives revision 3, while "ABC-03" does not match and gives 0.
			Match match = Regex.Match(fileNameWoExtension, ".+-([0-9]{3})$");
			revision = (match.Success ? int.Parse(match.Groups[1].Value) : 0);
			return match.Success;
		}

		public bool TryGetRevisionFromFileName(out int revision)
		{
			return TryGetRevisionFromFileName(FileName, DefFileExt, out revision);
		}

		/// <summary>
		/// Builds the name for a revision from the base name; with base "ABC.nc" and revision 5 the
		/// result is "ABC-005.nc".
		/// </summary>
		public string GetRevisionedFileName(int revision)
		{
			return $"{Path.GetFileNameWithoutExtension(FileNameBase)}-{revision:000}{NCFileExtension(FileNameBase)}";
		}

		/// <summary>
		/// True when the current name carries a revision suffix, because only then does stripping
		/// it change the name.
		/// </summary>
		public bool IsFileRevisioned => FullFileName != FileNameBase;

		/// <summary>
		/// Empty when no object type is resolved, which turns off the extension substitution in
		/// ParseFileName.
		/// </summary>
		private string DefFileExt => ncObjectType?.FileExtension ?? "";

		[GalviDex.Base.DBFieldString]
		public string RelDir
		{
			get
			{
				return _RelDir;
			}
			set
			{
				SetField(ref _RelDir, value, "RelDir");
			}
		}

		[GalviDex.Base.DBFieldNullableInt(DefaultValue = null)]
		public int? ToolListNr
		{
			get
			{
				return _ToolListNr;
			}
			set
			{
				SetField(ref _ToolListNr, value, "ToolListNr");
			}
		}

		[GalviDex.Base.DBFieldNullableInt(DefaultValue = null)]
		public int? NCFolderAsObject
		{
			get
			{
				return _ncFolderAsObject;
			}
			set
			{
				SetField(ref _ncFolderAsObject, value, "NCFolderAsObject");
			}
		}

		public NCFolder NCFolderObject => WTDataBound.GetReferencedEntity(NCFolderAsObject, ref _ncFolderObject);

		public INTERNAL_SERVER_TYPE InternalServerType => ncObjectType?.InternalServerType ?? INTERNAL_SERVER_TYPE.UNDEFINED;

		public bool IsWZL => InternalServerType == INTERNAL_SERVER_TYPE.WZL;

		public bool IsNCFolder => InternalServerType == INTERNAL_SERVER_TYPE.NCFOLDER;

		public bool IsInternalType
		{
			get
			{
				if (!IsWZL)
				{
					return IsNCFolder;
				}
				return true;
			}
		}

		/// <summary>
		/// Adds the trailing separator that GetFilePath needs for plain concatenation. An empty
		/// RelDir gives an empty string.
		/// </summary>
		public string RelDirSlashed
		{
			get
			{
				if (!string.IsNullOrEmpty(RelDir))
				{
					if (!RelDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						return RelDir + Path.DirectorySeparatorChar;
					}
					return RelDir;
				}
				return "";
			}
		}

		/// <summary>
		/// Stores the part of the path between the default directory and the file name. With
		/// default "C:\NC\", path "C:\NC\sub\ABC.nc" and FileName "ABC.nc", RelDir becomes "sub\".
		/// A path outside the default directory leaves RelDir unchanged. FileName must already be
		/// set and must end the path.
		/// </summary>
		public void SetRelDirForPath(string fullFilePath)
		{
			string defaultFileDir = Environment.ExpandEnvironmentVariables(DefaultFileDir);
			if (fullFilePath.StartsWith(defaultFileDir))
			{
				RelDir = fullFilePath.Substring(defaultFileDir.Length, fullFilePath.Length - defaultFileDir.Length - FileName.Length);
			}
		}

		[GalviDex.Base.DBFieldString]
		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				SetField(ref _Comment, value, "Comment");
			}
		}

		[GalviDex.Base.DBFieldDateTime(DefaultValue = null, DBFieldName = "DateInserted", Copyable = false)]
		public DateTime? GDate
		{
			get
			{
				return _gDate;
			}
			set
			{
				SetField(ref _gDate, value, "GDate");
			}
		}

		[GalviDex.Base.DBFieldString(DBFieldName = "UserIDInserted")]
		public string GUser
		{
			get
			{
				return _gUser;
			}
			set
			{
				SetField(ref _gUser, value, "GUser");
			}
		}

		[GalviDex.Base.DBFieldDateTime(DefaultValue = null, DBFieldName = "DateModified", Copyable = false)]
		public DateTime? MDate
		{
			get
			{
				return _mDate;
			}
			set
			{
				SetField(ref _mDate, value, "MDate");
			}
		}

		[GalviDex.Base.DBFieldString(DBFieldName = "UserIDModified")]
		public string MUser
		{
			get
			{
				return _mUser;
			}
			set
			{
				SetField(ref _mUser, value, "MUser");
			}
		}

		[GalviDex.Base.DBFieldDateTime(DefaultValue = null)]
		public DateTime? DateUsed
		{
			get
			{
				return _DateUsed;
			}
			set
			{
				SetField(ref _DateUsed, value, "DateUsed");
			}
		}

		[GalviDex.Base.DBFieldString]
		public string UserIDUsed
		{
			get
			{
				return _UserIDUsed;
			}
			set
			{
				SetField(ref _UserIDUsed, value, "UserIDUsed");
			}
		}

		[GalviDex.Base.DBFieldInt(DefaultValue = 0)]
		public int Revision
		{
			get
			{
				return _Revision;
			}
			set
			{
				SetField(ref _Revision, value, "Revision");
			}
		}

		public string DefaultFileDir
		{
			get
			{
				// GetDefaultFileDir never returns an empty string, so the lookup runs at most once
				// per instance when a provider exists; with no provider this returns "".
				if (string.IsNullOrEmpty(_DefaultFileDir) && WTDP != null)
				{
					_DefaultFileDir = GetDefaultFileDir();
				}
				return _DefaultFileDir ?? "";
			}
		}

		/// <summary>
		/// Plain concatenation, so the result can still hold environment variables; the callers
		/// that touch the disk expand them first where needed.
		/// </summary>
		public string GetFilePath(string fileName)
		{
			return DefaultFileDir + RelDirSlashed + fileName;
		}

		public string FullFilePath => GetFilePath(FullFileName);

		public bool IsReferenceValid
		{
			get
			{
				// Internal types have no file on disk, so their reference counts as valid without
				// a check.
				if (!IsInternalType)
				{
					return File.Exists(Environment.ExpandEnvironmentVariables(FullFilePath));
				}
				return true;
			}
		}

		/// <summary>
		/// Looks up the path configured for the folder's machine and this object type. It needs
		/// ncFolder to be resolvable. A missing path gives the root separator, and a found path
		/// gets a trailing separator: "D:\NC" becomes "D:\NC\".
		/// </summary>
		private string GetDefaultFileDir()
		{
			NCMachinePath machinePath = NCMachinePath.GetMachinePathByMachineAndObjectType(WTDP, ncFolder.NCMachineNr, NCObjectTypeNr);
			if (machinePath == null || string.IsNullOrEmpty(machinePath.FilePath))
			{
				return Path.DirectorySeparatorChar.ToString();
			}
			return machinePath.FilePath + (machinePath.FilePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? "" : Path.DirectorySeparatorChar.ToString());
		}

		public bool IsFilePathStringCorrect(string newFilename)
		{
			return WTIO.IsWithinDirectory(newFilename, DefaultFileDir);
		}

		/// <summary>
		/// Checks a proposed name against the object type's rules and throws
		/// NCFileNameCheckException on the first rule it breaks; it never returns false. The checks
		/// run in order: maximum length, fixed length, then consistency with the owning folder.
		/// </summary>
		public bool IsFileNameStringCorrect(string newFilenameWithExt)
		{
			NCObjectTypeBase objectType = ncObjectType;
			string fileNameWoExtension;
			// With revision control active, a "-NNN" suffix is stripped first so that it does not
			// count toward the length limits. The temporary entity has no object type, so the
			// name's own extension is used.
			if (objectType.EnableRCTool && WTLicenseProxy.IsRCToolLicenseValid)
			{
				NCObjectFile nCObjectFile = new NCObjectFile
				{
					FileName = newFilenameWithExt
				};
				fileNameWoExtension = Path.GetFileNameWithoutExtension(nCObjectFile.FileNameBase);
			}
			else
			{
				fileNameWoExtension = Path.GetFileNameWithoutExtension(newFilenameWithExt);
			}
			if (objectType.FileNameLengthMax > 0 && fileNameWoExtension.Length > objectType.FileNameLengthMax)
			{
				throw new NCFileNameCheckException(NC_FILENAME_ERROR.NCLANG_MSGS_MIN);
			}
			// A fixed length only applies when a maximum is set, and the base name must then have
			// exactly that length.
			if (objectType.FileNameLengthFixed && objectType.FileNameLengthMax > 0 && fileNameWoExtension.Length != objectType.FileNameLengthMax)
			{
				throw new NCFileNameCheckException(NC_FILENAME_ERROR.FILENAME_TOO_SHORT);
			}
			// Without a fixed name type, any name that passed the length checks is accepted.
			if (!objectType.FileNameTypeFixed)
			{
				return true;
			}
			bool isConsistent;
			switch (objectType.FileNameType)
			{
			case FILENAME_TYPE.NCFName:
				isConsistent = fileNameWoExtension.Equals(ncFolder.Name, StringComparison.OrdinalIgnoreCase);
				break;
			case FILENAME_TYPE.Autonum:
				isConsistent = fileNameWoExtension.Equals(ncFolder.Nr.ToString(), StringComparison.OrdinalIgnoreCase);
				break;
			case FILENAME_TYPE.NPMachine:
				isConsistent = fileNameWoExtension.Equals(ncFolder.No.ToString(), StringComparison.OrdinalIgnoreCase);
				break;
			case FILENAME_TYPE.IdentIndex:
				// The name must start with the folder name, ignoring case, and the rest must end
				// in an underscore and a lowercase letter; for folder "P100", "P100_b" passes.
				isConsistent = fileNameWoExtension.Length >= ncFolder.Name.Length && fileNameWoExtension.Substring(0, ncFolder.Name.Length).Equals(ncFolder.Name, StringComparison.OrdinalIgnoreCase) && Regex.IsMatch(fileNameWoExtension.Substring(ncFolder.Name.Length), "_[a-z]$");
				break;
			default:
				return true;
			}
			if (!isConsistent)
			{
				throw new NCFileNameCheckException(NC_FILENAME_ERROR.INCONSISTENT_FILENAME);
			}
			return true;
		}

		private bool OTRevisioned => ncObjectType.EnableRCTool;

		/// <summary>
		/// Shows the first letter of the latest revision state in upper case, or an empty string
		/// for types without revision control.
		/// </summary>
		public string Status
		{
			get
			{
				if (!OTRevisioned)
				{
					return "";
				}
				return GetRevisionStateName(GetLastRevisionState()).Substring(0, 1).ToUpper();
			}
		}

		public string Version
		{
			get
			{
				if (!OTRevisioned)
				{
					return "";
				}
				// Revision 0 is shown as "001" and revision 12 as "012".
				return ((Revision > 0) ? Revision : 1).ToString("000");
			}
		}

		/// <summary>
		/// Tool-list and folder objects show the referenced entity's Ident or Name, and file
		/// objects show their file name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (IsWZL)
				{
					return WTDataBound.GetFieldAsScalar<ToolListBase, string>(ToolListNr, "Ident");
				}
				if (IsNCFolder)
				{
					return WTDataBound.GetFieldAsScalar<NCFolder, string>(NCFolderNr, "Name");
				}
				return FullFileName;
			}
		}

		public DateTime RealFileDate
		{
			get
			{
				// A missing file gives DateTime.MinValue, so any date comparison treats it as
				// older.
				if (!File.Exists(FullFilePath))
				{
					return DateTime.MinValue;
				}
				return File.GetLastWriteTime(FullFilePath);
			}
		}

		/// <summary>
		/// With revision control on, both this object and its folder must be in the Edit state. The
		/// user verb and the license are required in every case.
		/// </summary>
		public bool IsWritable(bool userHasWriteVerb, bool proLicense)
		{
			bool isEditable = !ncObjectType.EnableRCTool || (RCState == RevisionStates.Edit && ncFolder.RCState == RevisionStates.Edit);
			return isEditable && userHasWriteVerb && proLicense;
		}

		public NCObjectFile()
		{
		}

		public NCObjectFile(GalviDex.Base.WTDataProvider _wtdp = null, long _activeNr = 0L, int _ncFolderNr = 0)
			: base(_wtdp, _activeNr)
		{
			EntityName = "NCObjectFile";
			NCFolderNr = _ncFolderNr;
		}

		/// <summary>
		/// If a matching row already exists, only a link from this folder to it is added, and the
		/// link count is returned. Otherwise a new row is inserted and linked, and the product of
		/// the two counts is 1 only when both statements succeed.
		/// </summary>
		public override int DBInsert()
		{
			if (TryGetExistingNCObjectNr(out var existingNCObjectNr))
			{
				return AddNCFolderRelation(NCFolderNr, existingNCObjectNr);
			}
			// C# evaluates the left operand first, so the row is inserted before NrAsInt is read
			// for the link.
			return base.DBInsert() * AddNCFolderRelation(NCFolderNr, NrAsInt);
		}

		/// <summary>
		/// Uses the default data provider rather than the instance's WTDP, so the static copy
		/// helper below can call it.
		/// </summary>
		private static int AddNCFolderRelation(int ncFolderNr, int ncObjectFileNr)
		{
			return WTDataBound.GetWTDataProvider().ExecuteNonQuery("INSERT INTO NCFoldersObjectsFiles (NCFolderNr, NCObjectsFilesNr) VALUES (@ncFolderNr, @ncObjectFileNr);", new string[2] { "@ncFolderNr", "@ncObjectFileNr" }, new object[2] { ncFolderNr, ncObjectFileNr }, (System.Data.Common.DbConnection)null, (System.Data.Common.DbTransaction)null, false);
		}

		/// <summary>
		/// Counts rows that share this FileName under the given object type, across all folders.
		/// </summary>
		public int GetReferenceCount(int ncObjectTypeNr)
		{
			return WTDP.GetScalar<int>("SELECT Count(1) FROM NCObjectsFiles WHERE FileName=@fileName AND NCObjectTypeNr=@ncObjectTypeNr", new string[2] { "@fileName", "@ncObjectTypeNr" }, new object[2] { FileName, ncObjectTypeNr }, 0);
		}

		/// <summary>
		/// Deletes object rows for the tool list that have no folder link; the left join yields a
		/// null NCFolderNr exactly for those rows.
		/// </summary>
		public static int DeleteOrphansOfToolLists(int toolListNr)
		{
			log.Debug($"Deleting orphaned NCObjectsFiles records for ToolList({toolListNr})");
			WTDataProvider dataProvider = WTDataBound.GetWTDataProvider();
			int num = dataProvider.ExecuteNonQuery($"DELETE FROM NCObjectsFiles WHERE Nr IN \r\n(\r\n    SELECT NCObjectsFiles.Nr \r\n    FROM NCObjectsFiles LEFT JOIN NCFoldersObjectsFiles NFOF on NCObjectsFiles.Nr = NFOF.NCObjectsFilesNr \r\n    WHERE ToolListNr={toolListNr} AND NCFolderNr IS NULL\r\n);");
			log.Debug($"    ...deleted {num} records");
			return num;
		}

		/// <summary>
		/// Removes only this folder's link first. The row itself is deleted only when no other
		/// folder still links to it; otherwise the link-deletion count is returned.
		/// </summary>
		public override int DBDelete()
		{
			int result = WTDP.ExecuteNonQuery("DELETE FROM NCFoldersObjectsFiles \r\nWHERE NCFoldersObjectsFiles.NCFolderNr = @ncFolderNr AND NCFoldersObjectsFiles.NCObjectsFilesNr = @ncObjectFileNr;", new string[2] { "@ncFolderNr", "@ncObjectFileNr" }, new object[2] { NCFolderNr, NrAsInt }, (System.Data.Common.DbConnection)null, (System.Data.Common.DbTransaction)null, false);
			if (!WTDP.ScalarExists($"SELECT TOP 1 Nr FROM NCFoldersObjectsFiles WHERE NCObjectsFilesNr={NrAsInt}"))
			{
				return base.DBDelete();
			}
			return result;
		}

		public override string RevisionEntityFieldName => "NCObjectsFilesNr";

		public override string RevisionEntityName => "NCObjectFile";

		public override string RevisionEntityDescription
		{
			get
			{
				if (ncFolder != null)
				{
					return ncFolder.Name;
				}
				return "";
			}
		}

		public override string RevisionsTableName => WTDataBound.GetDBMeta(typeof(NCObjectFileRevision)).TableName;

		public override RevisionBase GetRevisionInstance(GalviDex.Base.WTDataProvider wtdp = null, int nr = 0)
		{
			return new NCObjectFileRevision(wtdp, nr);
		}

		/// <summary>
		/// Cascading is reported as absent, so GetCascadedCommand is not expected to be reached.
		/// </summary>
		public override bool HasCascaded()
		{
			return false;
		}

		public override DbCommand GetCascadedCommand()
		{
			throw new WTEntityException("Error! NCObjectFile: the method must not be ever called!");
		}

		/// <summary>
		/// Internal types only get their revision raised. For files, the source defaults to this
		/// object's own path, and with revision control the copy goes to a newly numbered
		/// revisioned name. On success FileName is switched to the destination's name, but nothing
		/// is written to the database here.
		/// </summary>
		public WTXResult<string> CopyFile(string copyFromFile = null)
		{
			if (IsInternalType)
			{
				log.Info("Copy file requested, but internal object type (WZL/NCFolder) detected, therefore incrementing Revision and exiting, instead.");
				Revision++;
				return new WTXResult<string>(WTResult.Success, "Internal object type (WZL/NCFolder) detected, raised revision, skipping file copy operation");
			}
			// UpdateRevisionNumber only acts while Revision is 0, so this reset is what makes it
			// choose a new number.
			Revision = 0;
			string text = copyFromFile;
			if (string.IsNullOrEmpty(text))
			{
				text = Environment.ExpandEnvironmentVariables(GetFilePath(FullFileName));
			}
			log.Debug("Copying the file " + text);
			if (!File.Exists(text))
			{
				return new WTXResult<string>(WTResult.Fail, "File not found: " + text);
			}
			string destinationFilePath;
			if (!ncObjectType.EnableRCTool)
			{
				destinationFilePath = Environment.ExpandEnvironmentVariables(GetFilePath(FullFileName));
			}
			else
			{
				UpdateRevisionNumber(createNewRevision: true);
				destinationFilePath = Environment.ExpandEnvironmentVariables(GetFilePath(GetRevisionedFileName(Revision)));
			}
			// Copying a file onto itself is skipped, because File.Copy would fail on it.
			if (text.Equals(destinationFilePath, StringComparison.Ordinal))
			{
				string text2 = "Skipping file copy operation from '" + text + "' to '" + destinationFilePath + "', files are identical";
				log.Debug(text2);
				return new WTXResult<string>(text2);
			}
			log.Debug("Performing file copy operation from '" + text + "' to '" + destinationFilePath + "'");
			try
			{
				// File.Copy is called without overwrite, so an existing destination raises an
				// exception, which is logged and returned as Fail.
				File.Copy(text, destinationFilePath);
				FileOperationsTrace.Add("File '{0}' copied to '{1}'", text, destinationFilePath);
				FileName = Path.GetFileName(destinationFilePath);
				FileOperationsTrace.Add("NCObjectFile: Filename changed to '{0}'", FileName);
				log.Debug("FileName updated, now is {0}", FileName);
			}
			catch (Exception ex)
			{
				string text3 = "File copy failed: " + WTDebug.GetInnerExceptionsMessages(ex);
				log.Error(text3);
				return new WTXResult<string>(WTResult.Fail, text3);
			}
			return new WTXResult<string>(WTResult.Success);
		}

		/// <summary>
		/// Proposes the next revision from the rows in the same folder and type whose name is the
		/// base name or base-anything with the same extension. No rows gives 1, and a maximum above
		/// 0 gives max+1 (revisions 0 and 3 give 4). A maximum of 0 gives 0 when there are several
		/// rows and 1 when there is only one.
		/// </summary>
		private int GetNextRevision()
		{
			string text = $"\r\n                        SELECT IIF(MAX(Revision) IS NULL, 1, IIF( MAX(Revision) > 0, MAX(Revision)+1, IIF( COUNT(*) > 1, 0, 1) )) as NextRevision \r\n                        FROM NCObjectsFiles \r\n                        INNER JOIN NCFoldersObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr \r\n                        WHERE NCFoldersObjectsFiles.NCFolderNr = {NCFolderNr} \r\n                              AND \r\n                              ( \r\n                                 NCObjectsFiles.FileName Like @fileNameBase \r\n                                 OR \r\n                                 NCObjectsFiles.FileName Like @revisionedFileNamePattern \r\n                              )\r\n                              AND \r\n                              NCObjectsFiles.NCObjectTypeNr = {NCObjectTypeNr}\r\n                        ;\r\n                        ";
			int result = 0;
			using (DataTable dataTable = WTDP.FillDataTable(text, new string[2] { "@fileNameBase", "@revisionedFileNamePattern" }, new object[2] { FileNameBase, Path.GetFileNameWithoutExtension(FileNameBase) + "-%" + Path.GetExtension(FileName) }))
			{
				result = dataTable.FValue<int>("NextRevision");
			}
			return result;
		}

		/// <summary>
		/// Returns the lowest gap in the sorted revisions of the sibling rows, counting from 1:
		/// [1,2,4] gives 3, [2,3] gives 1 and no rows give 1. When the lowest revision is 0, a
		/// single row gives 2, and otherwise counting starts at 0, so [0,1,2] gives 3.
		/// </summary>
		private int GetFirstAvailableRevision()
		{
			string text = $"\r\n                        SELECT Revision \r\n                        FROM NCObjectsFiles \r\n                        INNER JOIN NCFoldersObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr \r\n                        WHERE NCFoldersObjectsFiles.NCFolderNr = {NCFolderNr} \r\n                              AND \r\n                              ( \r\n                                 NCObjectsFiles.FileName Like @fileNameBase \r\n                                 OR \r\n                                 NCObjectsFiles.FileName Like @revisionedFileNamePattern \r\n                              ) \r\n                              AND \r\n                              NCObjectsFiles.NCObjectTypeNr = {NCObjectTypeNr}\r\n                        ORDER BY Revision\r\n                        ;\r\n                        ";
			int num = 1;
			using (DataTable dataTable = WTDP.FillDataTable(text, new string[2] { "@fileNameBase", "@revisionedFileNamePattern" }, new object[2] { FileNameBase, Path.GetFileNameWithoutExtension(FileNameBase) + "-%" + Path.GetExtension(FileName) }))
			{
				if (dataTable.Rows.Count > 0 && dataTable.Rows[0].FValue<int>("Revision") == 0)
				{
					if (dataTable.Rows.Count == 1)
					{
						return 2;
					}
					num = 0;
				}
				foreach (DataRow row in dataTable.Rows)
				{
					int num2 = row.FValue<int>("Revision");
					if (num2 != num)
					{
						break;
					}
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Does nothing unless Revision is 0. A query result of 0 means no usable number was found,
		/// so the revision is then raised to at least 1 and moved past every revisioned file that
		/// already exists on disk.
		/// </summary>
		private void UpdateRevisionNumber(bool createNewRevision)
		{
			if (Revision == 0)
			{
				int value = Revision;
				int num = (createNewRevision ? GetNextRevision() : GetFirstAvailableRevision());
				if (num == 0)
				{
					if (Revision == 0)
					{
						Revision++;
					}
					if (!createNewRevision)
					{
						Revision++;
					}
					// For example, if "ABC-001.nc" and "ABC-002.nc" exist, Revision ends at 3.
					while (File.Exists(GetFilePath(GetRevisionedFileName(Revision))))
					{
						Revision++;
					}
				}
				else
				{
					Revision = num;
				}
				FileOperationsTrace.Add("NCObjectFile: Revision changed from {0} to {1}", value, Revision);
				log.Debug($"Revision raised from {value} to {Revision}");
			}
		}

		/// <summary>
		/// Gives an unrevisioned object the first free revision number, renames FileName to the
		/// matching revisioned name and moves the base file on disk when there is one, then saves.
		/// FileName must change before the target path is built, because FileNameBase stays the
		/// same while FullFileName switches to the new name.
		/// </summary>
		public void MakeFileRevisioned()
		{
			log.Debug("Requesting MakeFileRevisioned operation...");
			if (!IsFileRevisioned)
			{
				UpdateRevisionNumber(createNewRevision: false);
				FileName = GetRevisionedFileName(Revision);
				string text = GetFilePath(FileNameBase);
				if (!IsInternalType && File.Exists(text))
				{
					string text2 = GetFilePath(FullFileName);
					log.Debug("Performing file move operation from " + text + " to " + text2);
					File.Move(text, text2);
					FileOperationsTrace.Add("File '{0}' moved to '{1}'", text, text2);
				}
				else
				{
					log.Debug($"   ...skipped as IsInternalType={IsInternalType} and {text} file {(File.Exists(text) ? "exists" : "doesn't exist")}");
				}
				DBUpdate();
			}
			else
			{
				log.Debug("   ...skipped as already revisioned");
			}
		}

		/// <summary>
		/// Moves the revisioned file back to its base name and saves. It throws for file types when
		/// a file with the base name already exists, so that file is not replaced. Revision itself
		/// is left as it was.
		/// </summary>
		public void MakeFileUnrevisioned()
		{
			log.Debug("Requesting MakeFileUnrevisioned operation");
			if (IsFileRevisioned)
			{
				string text = GetFilePath(FileNameBase);
				if (!IsInternalType && File.Exists(text))
				{
					log.Debug($"   ...skipped as IsInternalType={IsInternalType} and {text} file {(File.Exists(text) ? "exists" : "doesn't exist")}");
					throw new WTOperationDeniedException($"IsInternalType={IsInternalType} or target file {text} already exists", text);
				}
				string text2 = GetFilePath(FullFileName);
				if (!IsInternalType && File.Exists(text2))
				{
					log.Debug("Performing file move operation from " + text2 + " to " + text);
					File.Move(text2, text);
					FileOperationsTrace.Add("File '{0}' moved to '{1}'", text2, text);
				}
				else
				{
					log.Debug($"   ...skipped as IsInternalType={IsInternalType} and {text2} file {(File.Exists(text2) ? "exists" : "doesn't exist")}");
				}
				FileName = FileNameBase;
				FileOperationsTrace.Add("NCObjectFile: Filename changed to '{0}'", FileName);
				DBUpdate();
			}
			else
			{
				log.Debug("   ...skipped as already unrevisioned");
			}
		}

		/// <summary>
		/// true makes the file Normal and false makes it ReadOnly. A failure is only logged and
		/// does not stop the caller.
		/// </summary>
		public void ChModFile(bool rw)
		{
			string fileName = GetFilePath(FullFileName);
			try
			{
				File.SetAttributes(fileName, rw ? FileAttributes.Normal : FileAttributes.ReadOnly);
				FileOperationsTrace.Add("File {0}: file mode changed from Normal to ReadOnly", fileName);
			}
			catch
			{
				log.Error("File {0}: attributes could not be changed", fileName);
			}
		}

		/// <summary>
		/// Returns the first tool list linked to the folder through an object row. A machine type,
		/// when given, is added as a filter on ToolLists.MachineNr.
		/// </summary>
		public static int? FindFirstMatchingToolList(int? machineType, int ncFolderNr)
		{
			string arg = ((!machineType.HasValue) ? "" : $" AND ToolLists.MachineNr = {machineType}");
			return (int?)WTDataProvider.WTDP.ExecuteScalar($"\r\n                        SELECT TOP 1 ToolLists.Nr \r\n                        FROM \r\n                        (\r\n                            ToolLists \r\n                            INNER JOIN NCObjectsFiles \r\n                                ON ToolLists.Nr = NCObjectsFiles.ToolListNr\r\n                        ) \r\n                        INNER JOIN NCFoldersObjectsFiles \r\n                            ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr \r\n                        WHERE NCFoldersObjectsFiles.NCFolderNr = {ncFolderNr}{arg}\r\n                    ");
		}

		/// <summary>
		/// Clearing Nr makes DBInsert treat this instance as new, so it either inserts a row or
		/// links an existing matching one.
		/// </summary>
		public void SwitchToNewEntity()
		{
			log.Debug("Inserting/switching to a new record...");
			Nr = 0L;
			log.Debug($"    ...successfully inserted {DBInsert()} record(s)");
		}

		/// <summary>
		/// Adds links from the destination row to every folder that links the source row but not
		/// yet the destination, and returns the summed insert counts. With the source in folders
		/// {1,2,3} and the destination in {2}, links to 1 and 3 are added.
		/// </summary>
		public static int CopyMissingParentNCFoldersRelations(int srcNCObjectFileNr, int dstNCObjectFileNr)
		{
			return (from dr in WTDataBound.GetWTDataProvider().FillDataTable("SELECT NCFolderNr\r\nFROM (SELECT NCFolderNr AS dstNCFolderNr, NCObjectsFilesNr AS dstNCObjectsFilesNr FROM NCFoldersObjectsFiles WHERE NCObjectsFilesNr=@dstNCObjectFileNr) AS dst \r\n    RIGHT JOIN NCFoldersObjectsFiles ON dst.dstNCFolderNr=NCFoldersObjectsFiles.NCFolderNr\r\nWHERE NCObjectsFilesNr=@srcNCObjectFileNr AND dstNCFolderNr IS NULL", new string[2] { "@dstNCObjectFileNr", "@srcNCObjectFileNr" }, new object[2] { dstNCObjectFileNr, srcNCObjectFileNr }).Rows.Cast<DataRow>()
				select (int)dr[0]).Select((int ncFNr) => AddNCFolderRelation(ncFNr, dstNCObjectFileNr)).Sum();
		}

		/// <summary>
		/// Returns No unless the file on disk is newer than bufferFileDate. A newer file gives Yes
		/// without a message, or the user's answer when a message is given, with "&lt;1&gt;"
		/// replaced by the file path.
		/// </summary>
		public DialogResult CheckFileChanged(string message, DateTime bufferFileDate)
		{
			if (RealFileDate <= bufferFileDate)
			{
				return DialogResult.No;
			}
			if (!string.IsNullOrEmpty(message))
			{
				return WTForms.ShowYesNoMessageBox(message.Replace("<1>", FullFilePath));
			}
			return DialogResult.Yes;
		}

		/// <summary>
		/// Sets the modification date of each entity that NCOFMultiUse loads for this file name and
		/// folder, and saves each one. The date is the file's write time, or the current time when
		/// the file is missing.
		/// </summary>
		public void SetAllModified(string withFileName)
		{
			DateTime dateTime = (File.Exists(withFileName) ? File.GetLastWriteTime(withFileName) : DateTime.Now);
			foreach (NCObjectFile item in new NCOFMultiUse(WTDP, withFileName, NCFolderNr).LoadData())
			{
				item.MDate = dateTime;
				item.DBUpdate();
			}
		}

		/// <summary>
		/// Returns false when the file is missing or older than MDate. An equal time counts as
		/// newer, and a null MDate makes the lifted comparison false, so the file then also counts
		/// as newer. When asked, MDate and MUser are updated and the result reports whether the
		/// update wrote rows.
		/// </summary>
		public bool IsTimestampOfFileIsNewer(bool updateEntityIfFileIsNewer)
		{
			if (!File.Exists(FullFilePath))
			{
				return false;
			}
			DateTime lastWriteTime = File.GetLastWriteTime(FullFilePath);
			if (lastWriteTime < MDate)
			{
				return false;
			}
			if (!updateEntityIfFileIsNewer)
			{
				return true;
			}
			MDate = lastWriteTime;
			MUser = WTTechApplication.appUser.Name;
			return DBUpdate() > 0;
		}

		/// <summary>
		/// Sets FileName from the folder according to the object type's name rule. Types without a
		/// rule get an empty name.
		/// </summary>
		public void SetFileNameDefault()
		{
			switch (ncObjectType.FileNameType)
			{
			case FILENAME_TYPE.NCFName:
				FileName = ncFolder.Name;
				break;
			case FILENAME_TYPE.Autonum:
				FileName = ncFolder.Nr.ToString();
				break;
			case FILENAME_TYPE.NPMachine:
				FileName = ncFolder.No.ToString();
				break;
			case FILENAME_TYPE.IdentIndex:
			{
				string text = ncFolder.Name + "_";
				// Tries the suffixes _a to _z in order and keeps the first one that has neither a
				// base file nor any "-NNN" revisioned file on disk. FileName keeps each attempt,
				// so after the exception it holds the last one tried.
				for (char c = 'a'; c <= 'z'; c = (char)(c + 1))
				{
					FileName = text + c;
					ParseFileName(out var fileNameWoExtension, out var extension);
					if (!File.Exists(FullFilePath) && !Directory.EnumerateFiles(DefaultFileDir + RelDirSlashed, fileNameWoExtension + "-???" + extension).Any())
					{
						return;
					}
				}
				throw new NCFileNameCheckException($"SetFileNameDefault: No more suffix is available for NCFolder({ncFolder.Name}) with FileNameType={ncObjectType.FileNameType} - _a-_z interval is fully ocupied in {DefaultFileDir}", NC_FILENAME_ERROR.UNDEFINED);
			}
			default:
				FileName = "";
				break;
			}
		}

		/// <summary>
		/// Computes the same default name as SetFileNameDefault without changing ncof. For
		/// IdentIndex, a temporary entity with the same name, folder and type resolves the
		/// directory and extension for each candidate.
		/// </summary>
		public static string GetFileNameDefault(NCObjectFile ncof)
		{
			switch (ncof.ncObjectType.FileNameType)
			{
			case FILENAME_TYPE.NCFName:
				return ncof.ncFolder.Name;
			case FILENAME_TYPE.Autonum:
				return ncof.ncFolder.Nr.ToString();
			case FILENAME_TYPE.NPMachine:
				return ncof.ncFolder.No.ToString();
			case FILENAME_TYPE.IdentIndex:
			{
				string text = ncof.ncFolder.Name + "_";
				NCObjectFile nCObjectFile = new NCObjectFile
				{
					FileName = ncof.FileName,
					NCFolderNr = ncof.NCFolderNr,
					NCObjectTypeNr = ncof.NCObjectTypeNr
				};
				for (char c = 'a'; c <= 'z'; c = (char)(c + 1))
				{
					nCObjectFile.FileName = text + c;
					nCObjectFile.GetFilePath(text + c);
					nCObjectFile.ParseFileName(out var fileNameWoExtension, out var extension);
					if (!File.Exists(nCObjectFile.FullFilePath) && Directory.EnumerateFiles(nCObjectFile.DefaultFileDir + nCObjectFile.RelDirSlashed, fileNameWoExtension + "-???" + extension).Count() == 0)
					{
						return nCObjectFile.FileName;
					}
				}
				throw new NCFileNameCheckException($"SetFileNameDefault: No more suffix is available for NCFolder({ncof.ncFolder.Name}) with FileNameType={ncof.ncObjectType.FileNameType} - _a-_z interval is fully ocupied in {ncof.DefaultFileDir}", NC_FILENAME_ERROR.UNDEFINED);
			}
			default:
				return "";
			}
		}

		/// <summary>
		/// Key under which the active object's number is stored as a setting.
		/// </summary>
		public string SettingName()
		{
			return "ActiveNCObjectFileNr";
		}

		/// <summary>
		/// Valid only for tool-list objects that have a ToolListNr. Fails when the parent folder
		/// already holds an object row for the same tool list.
		/// </summary>
		public bool IsToolListReferenceValid(out INTERNAL_OBJECT_REFERENCE_ERROR errorCode)
		{
			if (!IsInternalType || IsNCFolder || !ToolListNr.HasValue)
			{
				throw new InvalidOperationException("Applicable to a new NCObjectFile with InternalServerType=ToolList only!");
			}
			if (WTDP.ScalarExists("SELECT TOP 1 NCFoldersObjectsFiles.Nr FROM NCFoldersObjectsFiles INNER JOIN NCObjectsFiles ON NCFoldersObjectsFiles.NCObjectsFilesNr = NCObjectsFiles.Nr\r\n    WHERE ToolListNr = @toolListNr AND NCFoldersObjectsFiles.NCFolderNr = @parentNCFolderNr", new string[2] { "@toolListNr", "@parentNCFolderNr" }, new object[2] { ToolListNr.Value, NCFolderNr }))
			{
				errorCode = INTERNAL_OBJECT_REFERENCE_ERROR.NCOBJECT_ALREADY_EXISTS;
				return false;
			}
			errorCode = INTERNAL_OBJECT_REFERENCE_ERROR.NO_ERROR;
			return true;
		}

		/// <summary>
		/// Valid only for folder objects that have a target folder. The checks run in order: a
		/// folder may not contain itself, may not hold the same target twice, and may not create a
		/// cycle.
		/// </summary>
		public bool IsFolderReferenceValid(out INTERNAL_OBJECT_REFERENCE_ERROR errorCode)
		{
			if (!IsNCFolder || !NCFolderAsObject.HasValue)
			{
				throw new InvalidOperationException("Applicable to a new NCObjectFile with InternalServerType=NCFolder only!");
			}
			errorCode = INTERNAL_OBJECT_REFERENCE_ERROR.NO_ERROR;
			if (NCFolderNr == NCFolderAsObject.Value)
			{
				errorCode = INTERNAL_OBJECT_REFERENCE_ERROR.SELF_LINK;
				return false;
			}
			if (WTDP.ScalarExists("SELECT TOP 1 NCFoldersObjectsFiles.Nr FROM NCFoldersObjectsFiles INNER JOIN NCObjectsFiles ON NCFoldersObjectsFiles.NCObjectsFilesNr = NCObjectsFiles.Nr\r\n    WHERE NCFolderAsObject = @ncFolderObjectNr AND NCFoldersObjectsFiles.NCFolderNr = @parentNCFolderNr", new string[2] { "@ncFolderObjectNr", "@parentNCFolderNr" }, new object[2] { NCFolderAsObject.Value, NCFolderNr }))
			{
				errorCode = INTERNAL_OBJECT_REFERENCE_ERROR.NCOBJECT_ALREADY_EXISTS;
				return false;
			}
			// The set starts with the parent and the target, so reaching either of them again
			// while walking upward marks a cycle.
			HashSet<int> uniqueParentNrs = new HashSet<int>(8) { NCFolderNr, NCFolderAsObject.Value };
			bool areParentFoldersOk = true;
			// Walks up from the parent folder through every folder that holds it as an object. If
			// folder A is to contain B while B already contains A, the walk from A finds B in the
			// set and reports CIRCULAR_REFERENCE.
			if (AreParentFoldersNotReferenced(NCFolderNr))
			{
				return true;
			}
			errorCode = INTERNAL_OBJECT_REFERENCE_ERROR.CIRCULAR_REFERENCE;
			return false;
			// Recursive check sharing uniqueParentNrs and areParentFoldersOk. Once the flag is
			// false it stays false, and any folder reached twice, whether through a cycle or
			// through two paths, fails the check.
			bool AreParentFoldersNotReferenced(int ncFolderObjectNr)
			{
				foreach (int parentFolder in GetParentFolders(ncFolderObjectNr))
				{
					if (!uniqueParentNrs.Add(parentFolder))
					{
						return false;
					}
					areParentFoldersOk = areParentFoldersOk && AreParentFoldersNotReferenced(parentFolder);
				}
				return areParentFoldersOk;
			}
			// Returns the folders linked to object rows whose NCFolderAsObject is the given
			// folder, that is, the folders containing it.
			IEnumerable<int> GetParentFolders(int ncFolderObjectNr)
			{
				return from dr in WTDP.FillDataTable($"SELECT NCFolderNr \r\n                   FROM NCObjectsFiles \r\n                   INNER JOIN NCFoldersObjectsFiles  \r\n                      ON NCFoldersObjectsFiles.NCObjectsFilesNr = NCObjectsFiles.Nr \r\n                   WHERE NCFolderAsObject={ncFolderObjectNr}").Rows.Cast<DataRow>()
					select (int)dr[0];
			}
		}

		/// <summary>
		/// For each parent folder of the object, takes the ChangeToState of that folder's highest
		/// RCNCFolders revision and returns the largest one. A null argument gives Unrevisioned,
		/// and a query with no value gives state 0.
		/// </summary>
		public static RevisionStates GetMaxRCStateOfParentNCFolders(object ncObjectFileNr)
		{
			if (ncObjectFileNr == null)
			{
				return RevisionStates.Unrevisioned;
			}
			int scalar = WTDataBound.GetWTDataProvider().GetScalar<int?>("SELECT MAX(RCNCFoldersTable.RCState) AS MaxRCStateOfParentNCFolders\r\nFROM ((NCObjectsFiles INNER JOIN NCFoldersObjectsFiles ON NCObjectsFiles.Nr=NCFoldersObjectsFiles.NCObjectsFilesNr) INNER JOIN\r\n    NCFolders ON NCFoldersObjectsFiles.NCFolderNr=NCFolders.Nr) \r\n    LEFT JOIN\r\n     (SELECT RCNCFolders.NCFoldersNr, RCNCFolders.ChangeToState AS RCState, MaxRCTRev\r\n      FROM (SELECT NCFoldersNr, Max(RCNCFolders.Revision) AS MaxRCTRev FROM RCNCFolders GROUP BY NCFoldersNr) AS RCMaxRevTable\r\n               INNER JOIN RCNCFolders\r\n                          ON RCNCFolders.NCFoldersNr = RCMaxRevTable.NCFoldersNr AND RCNCFolders.Revision = RCMaxRevTable.MaxRCTRev\r\n     ) AS RCNCFoldersTable\r\n     ON NCFolders.Nr = RCNCFoldersTable.NCFoldersNr\r\nWHERE NCObjectsFiles.Nr=@ncObjectFileNr", new string[1] { "@ncObjectFileNr" }, new object[1] { ncObjectFileNr }, null).GetValueOrDefault();
			return (RevisionStates)scalar;
		}

		/// <summary>
		/// For example "FolderName/TypeCaption/ABC-002.nc"; the first part is empty when the folder
		/// cannot be resolved.
		/// </summary>
		public string ToDisplayString()
		{
			return RevisionEntityDescription + "/" + NCObjectTypeCaption + "/" + FileName;
		}

		/// <summary>
		/// Looks for a row that DBInsert can reuse. Folder and tool-list objects match on their
		/// target and type, and file objects use the S_NCOFMultiLinked query with name, type,
		/// target machine and RelDir. When nothing is found, the out value is 0 and the method
		/// returns false.
		/// </summary>
		private bool TryGetExistingNCObjectNr(out int existingNCObjectNr)
		{
			int? nr;
			if (IsInternalType)
			{
				nr = (IsNCFolder
					? WTDP.GetScalar<int?>("SELECT TOP 1 Nr FROM NCObjectsFiles WHERE NCFolderAsObject = @ncFolderAsObject AND NCObjectTypeNr = @ncObjectTypeNr", new string[2] { "@ncFolderAsObject", "@ncObjectTypeNr" }, new object[2] { NCFolderAsObject, NCObjectTypeNr }, null)
					: WTDP.GetScalar<int?>("SELECT TOP 1 Nr FROM NCObjectsFiles WHERE ToolListNr = @toolListNr AND NCObjectTypeNr = @ncObjectTypeNr", new string[2] { "@toolListNr", "@ncObjectTypeNr" }, new object[2] { ToolListNr, NCObjectTypeNr }, null));
			}
			else
			{
				nr = WTDP.GetScalar<int?>(WTDP.GetQuery.S_NCOFMultiLinked(FileName, NCObjectTypeNr, TargetNCMachineNr, RelDir), null);
			}
			existingNCObjectNr = nr.GetValueOrDefault();
			return nr.HasValue;
		}
	}
}
