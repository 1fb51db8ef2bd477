/*
 * Defines the job master entity, a named job definition with report and printer settings, unload
 * options, a tool life warning threshold and its list of processing steps. All persisted fields
 * write through SetField. The step list is one private instance that reloads when the master's
 * number changes. The ID setter also moves that list's parent id. Report paths are stored as given
 * and rewritten relative to the file server path only when read.
 */
using System;
using System.ComponentModel;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
	/// <summary>Defines a job master with its processing steps.</summary>
	/// <remarks>Report paths lying within <see cref="WTDataPaths.FileServerPath"/> are returned relative to it.</remarks>
	[DBTable("JobMaster", "ID")]
	[EntityContext(EntityContext.JobMaster)]
	public class JobMaster : WTEntity, GalviDex.Base.ITempSettingBound, ISettingBound
	{
		// ID is Nr
		[DBFieldLong(Autonumber = true)]
		public long ID { get => _Nr; set { if (SetField(ref _Nr, value)) if ( JobSteps != null ) JobSteps.ParentId = Convert.ToInt32(value); } }
		#region  Name
		private string _Name;

		[DBFieldString]
		public string Name
		{
			get => _Name;
			set => SetField(ref _Name, value);
		}
		#endregion Name
		#region JobType
		private JobTypes _JobType;

		[DBFieldInt(DefaultValue = JobTypes.easy)]
		public JobTypes JobType
		{
			get => _JobType;
			set => SetField(ref _JobType, value);
		}
		#endregion JobType
		#region ToolListReport
		private string _ToolListReport;

		[DBFieldString]
		public string ToolListReport
		{
			get
			{
				// The stored value stays as given; only the getter rewrites a path inside
				// FileServerPath into a ".\"-prefixed relative path, so the database keeps what
				// was set.
				if (WTIO.IsWithinDirectory(_ToolListReport, WTDataPaths.FileServerPath))
					return @".\" + WTIO.GetRelativePath(_ToolListReport, WTDataPaths.FileServerPath);
				else
					return _ToolListReport;
			}
			set => SetField(ref _ToolListReport, value);
		}
		#endregion ToolListReport
		#region ToolListPrinter
		private string _ToolListPrinter;

		[DBFieldString]
		public string ToolListPrinter
		{
			get => _ToolListPrinter;
			set => SetField(ref _ToolListPrinter, value);
		}

		#endregion ToolListPrinter
		#region UseDefaultPrinter
		private bool _UseDefaultPrinter;

		[DBFieldBool(DefaultValue = true)]
		public bool UseDefaultPrinter
		{
			get => _UseDefaultPrinter;
			set => SetField(ref _UseDefaultPrinter, value);
		}

		#endregion UseDefaultPrinter
		#region Preset
		private bool _Preset;

		/// <summary>Must be set by the program</summary>
		[DBFieldBool(DefaultValue = false)]
		public bool Preset
		{
			get => _Preset;
			set => SetField(ref _Preset, value);
		}
		#endregion Preset
		#region DelPresetFile

		private bool _DelPresetFile;

		/// <summary>Must be set by the program</summary>
		[DBFieldBool(DefaultValue = false)]
		public bool DelPresetFile
		{
			get => _DelPresetFile;
			set => SetField(ref _DelPresetFile, value);
		}
		#endregion DelPresetFile
		#region UnloadReport name
		private string _UnloadReport;

		[DBFieldString]
		public string UnloadReport
		{
			get
			{
				// Same read-time rewrite as ToolListReport: paths inside FileServerPath come back
				// relative with ".\", others unchanged.
				if (WTIO.IsWithinDirectory(_UnloadReport, WTDataPaths.FileServerPath))
					return @".\" + WTIO.GetRelativePath(_UnloadReport, WTDataPaths.FileServerPath);
				else
					return _UnloadReport;
			}
			set => SetField(ref _UnloadReport, value);
		}
		#endregion UnloadReport name
		#region AutoUnload
		private bool _AutoUnload;

		[DBFieldBool(DefaultValue = true)]
		public bool AutoUnload
		{
			get => _AutoUnload;
			set => SetField(ref _AutoUnload, value);
		}
		#endregion AutoUnload
		#region AutoUnloadStep
		private short _AutoUnloadStep;

		[DBFieldShort]
		public short AutoUnloadStep
		{
			get => _AutoUnloadStep;
			set => SetField(ref _AutoUnloadStep, value);
		}
		#endregion AutoUnloadStep
		#region WarningThreshold
		private float _WarningThreshold;

		/// <summary>
		/// Remaining tool life threshold. The user is warned if the remaning tool life is below the threshold,
		/// when trying to assign a ToolDuplo to a Locaton having this JobMaster assigned.
		/// <para>value in the range from 0.0 to 1.0 - to be interpreted as a percentage.</para></summary>
		[DBFieldFloat]
		public float WarningThreshold
		{
			get => _WarningThreshold;
			set => SetField(ref _WarningThreshold, value);
		}

		public string WarningThresholdString
		{
			// Formats as a whole-number percent in the current culture, so 0.25 shows as 25 with
			// the culture's percent sign.
			get => WarningThreshold.ToString("P0", System.Globalization.CultureInfo.CurrentCulture);
			set
			{
				// Text that WTPercentValueFormatter cannot parse is ignored and the threshold
				// keeps its old value.
				if(WTPercentValueFormatter.TryParse(value, out float v))
					WarningThreshold = v;
			}
		}
		#endregion WarningThreshold
		#region UnrestrictedNetListEdit
		private bool _UnrestrictedNetListEdit;

		[DBFieldBool(DefaultValue = false)]
		public bool UnrestrictedNetListEdit
		{
			get => _UnrestrictedNetListEdit;
			set => SetField(ref _UnrestrictedNetListEdit, value);
		}
		#endregion UnrestrictedNetListEdit
		#region JobSteps
		private readonly SimplestJobStepsList _JobSteps = new SimplestJobStepsList();

		/// <summary>
		/// Reloads the step list through LoadIfParentChanged whenever NrAsInt differs from the
		/// list's parent.
		/// </summary>
		public SimplestJobStepsList JobSteps => (SimplestJobStepsList)_JobSteps.LoadIfParentChanged(NrAsInt);
		#endregion JobSteps

		public JobMaster(): base(null, 0) {}
		public JobMaster(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr) {}

		public override int DBDelete()
		{
			// Steps are removed before the master row, so the step rows that point at this master
			// are gone first.
			JobSteps.DBRemoveAll();
			return base.DBDelete();
		}

		#region ToString
		public override string ToString()
		{
			return $"{GetType().Name} instance: Id={ID}, Name='{Name}', JobType={JobType}, Preset={Preset}, JobSteps({JobSteps?.Count ?? 0})";
		}
		#endregion ToString
		#region ITempSettingBound Members

		/// <summary>
		/// Key under which the active job master id is kept as a temporary setting.
		/// </summary>
		public string SettingName() => "ActiveJobMasterId";

		#endregion ITempSettingBound Members
	}
}
