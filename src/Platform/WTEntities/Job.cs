/*
 * Defines the tool assist job entity, which maps one row of the Jobs table onto change-tracked
 * properties that all write through SetField. Referenced rows such as the machine location, the
 * tool list and the NC folder are resolved lazily through GetReferencedEntity and kept in private
 * cache fields. The parameterized constructor wires property changes to StatusChanged and to the
 * IsXSet flags. It also subscribes to the shared EntityChangeObserver so that changes to tool
 * duplos or location places reach a live job. Static and instance helpers run direct SQL for
 * resetting a job, checking order numbers and linking duplos, while AvailableToolDuplosList builds
 * the query for the duplos a job may take.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
	/// <summary>Tool assist job.</summary>
	/// <remarks>A job could be connected to an NC program (milling machine controller, tool measure device, etc.)
	/// connected either via <see cref="NCFolderNr"/> or via <see cref="NCFolderName"/>.</remarks>
	[DBTable("Jobs", "ID", KeyName = "ID")]
	[EntityContext(EntityContext.Job)]
	public class Job : GalviDex.Base.WTDataBoundWithNumNoAutoKey, GalviDex.Base.IKey, GalviDex.Base.ITimestamp, ITempSettingBound, ISettingBound
	{
		#region ID
		private long _ID;
		/// <summary>
		/// Alias of ID, so code written against Nr and code written against ID see the same key.
		/// </summary>
		public long Nr { get => ID;
							set => ID = value; }

		[DBFieldLong]
		public long ID
		{
			get => _ID;
			set => SetField(ref _ID, value);
		}
		/// <summary>
		/// Convert.ToInt32 throws OverflowException when ID lies outside the int range; the setter
		/// widens the int back into the long ID.
		/// </summary>
		public int IDAsInt { get => Convert.ToInt32(ID);
							 set => ID = value; }
		#endregion ID
		#region OrderNo
		private string _OrderNo;

		[DBFieldString]
		public string OrderNo
		{
			get => _OrderNo;
			set => SetField(ref _OrderNo, value);
		}
		#endregion OrderNo
		#region MLocationId
		private int? _MLocationId;
		/// <summary>
		/// Cache for MLocation; the constructor's observer handler sets it to null when a tool
		/// duplo or location place changes.
		/// </summary>
		private Location _MLocation;

		[DBFieldNullableLong]
		public int? MLocationId
		{
			get => _MLocationId;
			set => SetField(ref _MLocationId, value);
		}

		/// <summary>
		/// Its change is announced by the constructor's PropertyChanged handler whenever
		/// MLocationId changes.
		/// </summary>
		public bool IsMLocationSet => MLocationId.HasValue;

		/// <summary>
		/// The location row is resolved from MLocationId through GetReferencedEntity, with
		/// _MLocation passed by reference as its cache.
		/// </summary>
		public Location MLocation => GetReferencedEntity(MLocationId, ref _MLocation);
		#endregion MLocationId
		#region PrepDate / EndDate
		private DateTime _PrepDate;
		private DateTime _EndDate;

		[DBFieldDateTime]
		public DateTime PrepDate
		{
			get => _PrepDate;
			set => SetField(ref _PrepDate, value);
		}

		[DBFieldDateTime]
		public DateTime EndDate
		{
			get => _EndDate;
			set => SetField(ref _EndDate, value);
		}
		#endregion PrepDate / EndDate
		#region Rem
		private string _Rem;
		[DBFieldString]
		public string Rem
		{
			get => _Rem;
			set => SetField(ref _Rem, value);
		}
		#endregion Rem
		#region MDate / MUser
		private DateTime? _MDate;
		private string _MUser;
		/// <summary>
		/// Copyable = false marks these modification stamps; JobMaster-style copies of a job do not
		/// carry them over, and Reset overwrites them.
		/// </summary>
		[DBFieldDateTime(Copyable = false)]
		public DateTime? MDate
		{
			get => _MDate;
			set => SetField(ref _MDate, value);
		}

		[DBFieldString(Copyable = false)]
		public string MUser
		{
			get => _MUser;
			set => SetField(ref _MUser, value);
		}
		#endregion MDate / MUser
		#region Qty
		private int _Qty;

		[DBFieldInt]
		public int Qty
		{
			get => _Qty;
			set => SetField(ref _Qty, value);
		}
		#endregion Qty
		#region GDate / GUser
		private DateTime? _GDate;
		private string _GUser;

		[DBFieldDateTime(Copyable = false)]
		public DateTime? GDate
		{
			get => _GDate;
			set => SetField(ref _GDate, value);
		}

		[DBFieldString(Copyable = false)]
		public string GUser
		{
			get => _GUser;
			set => SetField(ref _GUser, value);
		}
		#endregion GDate / GUser
		#region Status

		private int _Status;

		/// <summary>The default status: <c>0</c> (new)</summary>
		public const int DefaultStatus = 0;
		/// <summary>
		/// Copyable = false; when set on a job built by the parameterized constructor, the change
		/// reaches StatusChanged through the PropertyChanged handler.
		/// </summary>
		[DBFieldInt(Copyable = false)]
		public int Status
		{
			get => _Status;
			set => SetField(ref _Status, value);
		}

		/// <summary>
		/// Receives the new status value; it is raised only through the handler attached in the
		/// parameterized constructor, so jobs made with Job() never raise it.
		/// </summary>
		public event EventHandler<int> StatusChanged;
		private void OnStatusChanged(int newStatus)
								  => StatusChanged?.Invoke(this, newStatus);

		#endregion Status
		#region ToolListNr
		private int? _ToolListNr;
		private ToolList _LimitedToolList;

		public bool IsToolListSet => ToolListNr.HasValue;

		[DBFieldNullableLong]
		public int? ToolListNr
		{
			get => _ToolListNr;
			set => SetField(ref _ToolListNr, value);
		}
		public ToolList LimitedToolList
		{
			get
			{
				// Only Ident, Descript and MachineNr are filled on the referenced tool list, so
				// other ToolList members are not loaded here; the result is stored back into the
				// cache field.
				_LimitedToolList = GetReferencedEntity(_ToolListNr, ref _LimitedToolList, tl => (ToolList)tl.FillSomeData(nameof(ToolList.Ident), nameof(ToolList.Descript), nameof(ToolList.MachineNr)));
				return _LimitedToolList;
			}
			// Replaces the cached list directly without touching ToolListNr, so the two can
			// disagree until the getter resolves again.
			set => _LimitedToolList = value;
		}
		/// <summary>
		/// Runs a query on every access. With ToolListNr null no query runs and an empty array
		/// is returned.
		/// </summary>
		public int[] ToolListToolNrs => !ToolListNr.HasValue ? new int[0] : WTDP.FillDataTable($"SELECT ToolNr FROM ToolList WHERE ToolListNr={ToolListNr}")
											   .AsEnumerable()
											   .Select(dr => dr.Field<int>(0))
											   .ToArray();

		public bool JobMasterUnrestrictedNetListEdit => WTDP.GetScalar<bool>(
		@"SELECT UnrestrictedNetListEdit FROM
			(
				SELECT JobMaster.Id AS Id, LocationId, UnrestrictedNetListEdit
				FROM JobMaster INNER JOIN Locations ON JobMaster.Id = Locations.JobMasterId
			) AS JML INNER JOIN Jobs ON Jobs.MLocationId = JML.LocationId
			WHERE Jobs.Id = @Id", new[] { "@Id" }, new object[] { IDAsInt }, true); 

		///<summary><see cref="ToolListNr"/> is the link to the table of tools assigned to this job.</summary>
		public string ToolListIdent => LimitedToolList?.Ident ?? String.Empty;

		///<summary><see cref="ToolListNr"/> is the link to the table of tools assigned to this job.</summary>
		public string ToolListDescript => LimitedToolList?.Descript ?? String.Empty;
		#endregion ToolListNr
		#region PSToolListNr
		private int? _PSToolListNr;

		/// <summary>
		/// The ID of the table containing the list of tools that have been preset {PS} for this job.
		/// </summary>
		/// <remarks>If this job is reset, this too is reset after the referenced preset list gets deleted.</remarks>
		[DBFieldNullableLong(Copyable = false)]
		public int? PSToolListNr
		{
			get => _PSToolListNr;
			set => SetField(ref _PSToolListNr, value);
		}

		/// <summary>Could be <c>null</c></summary>
		public ToolList PSToolList
		{
			get
			{
				// Each access with a value builds a new ToolList instance for PSToolListNr; no
				// instance is cached.
				if (PSToolListNr.HasValue)
					return new ToolList(null, PSToolListNr.Value);
				else
					return null;
			}
		}
		#endregion PSToolListNr
		#region NCFolderNr
		private int? _NCFolderNr;
		private NCFolder _limitedNCFolder;

		[DBFieldNullableLong]
		public int? NCFolderNr
		{
			get => _NCFolderNr;
			set => SetField(ref _NCFolderNr, value);
		}
		/// <summary>
		/// Only Name, Descript1 and NCMachineNr are filled on the referenced NC folder; the public
		/// NCFolder properties fall back to "" or 0 when no folder resolves.
		/// </summary>
		private NCFolder limitedNCFolder => GetReferencedEntity(_NCFolderNr, ref _limitedNCFolder, ncf => (NCFolder)ncf.FillSomeData(nameof(NCFolder.Name), nameof(NCFolder.Descript1), nameof(NCFolder.NCMachineNr)));

		/// <summary>WTEntity.NCFolder.Name</summary>
		public string NCFolderName => limitedNCFolder?.Name ?? "";

		/// <summary>WTEntity.NCFolder.Descript1</summary>
		public string NCFolderDescript1 => limitedNCFolder?.Descript1 ?? "";

		/// <summary>WTEntity.NCFolder.NCMachineNr</summary>
		public int NCFolderNCMachineNr => limitedNCFolder?.NCMachineNr ?? 0;

		#endregion NCFolderName
		#region Effort
		private double _Effort;
		[DBFieldLong]
		public double Effort
		{
			get => _Effort;
			set => SetField(ref _Effort, value);
		}
		#endregion Effort
		#region S00...S80

		/// <summary>
		/// S00 to S80 form nine date and user pairs, all Copyable = false; Reset stamps S10, nulls
		/// S20 through S80 and leaves S00 as it was.
		/// </summary>
		private DateTime? _S00Date;
		private string _S00User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S00Date
		{
			get => _S00Date;
			set => SetField(ref _S00Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S00User
		{
			get => _S00User;
			set => SetField(ref _S00User, value);
		}

		private DateTime? _S10Date;
		private string _S10User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S10Date
		{
			get => _S10Date;
			set => SetField(ref _S10Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S10User
		{
			get => _S10User;
			set => SetField(ref _S10User, value);
		}

		private DateTime? _S20Date;
		private string _S20User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S20Date
		{
			get => _S20Date;
			set => SetField(ref _S20Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S20User
		{
			get => _S20User;
			set => SetField(ref _S20User, value);
		}

		private DateTime? _S30Date;
		private string _S30User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S30Date
		{
			get => _S30Date;
			set => SetField(ref _S30Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S30User
		{
			get => _S30User;
			set => SetField(ref _S30User, value);
		}

		private DateTime? _S40Date;
		private string _S40User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S40Date
		{
			get => _S40Date;
			set => SetField(ref _S40Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S40User
		{
			get => _S40User;
			set => SetField(ref _S40User, value);
		}

		private DateTime? _S50Date;
		private string _S50User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S50Date
		{
			get => _S50Date;
			set => SetField(ref _S50Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S50User
		{
			get => _S50User;
			set => SetField(ref _S50User, value);
		}

		private DateTime? _S60Date;
		private string _S60User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S60Date
		{
			get => _S60Date;
			set => SetField(ref _S60Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S60User
		{
			get => _S60User;
			set => SetField(ref _S60User, value);
		}

		private DateTime? _S70Date;
		private string _S70User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S70Date
		{
			get => _S70Date;
			set => SetField(ref _S70Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S70User
		{
			get => _S70User;
			set => SetField(ref _S70User, value);
		}

		private DateTime? _S80Date;
		private string _S80User;

		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? S80Date
		{
			get => _S80Date;
			set => SetField(ref _S80Date, value);
		}

		[DBFieldString(Copyable = false)]
		public string S80User
		{
			get => _S80User;
			set => SetField(ref _S80User, value);
		}
		#endregion S00...S80

		/// <summary>
		/// Single list instance per job, reloaded in place rather than replaced.
		/// </summary>
		private readonly AvailableToolDuplosList _AvailableToolDuplos = new AvailableToolDuplosList();

		/// <summary>
		/// Each access passes the current tool list, storage location and tool crib ids; unset
		/// values become 0, and LoadIfParentChanged decides whether the list is queried again.
		/// </summary>
		public AvailableToolDuplosList AvailableToolDuplos => (AvailableToolDuplosList)_AvailableToolDuplos.LoadIfParentChanged(ToolListNr ?? 0, MLocation?.StorageLocationId ?? 0, MLocation?.ToolCribId ?? 0);

		#region instance
		public Job()
		{
		}

		public Job(WTDataProvider _wtdp = null, long id = 0)
			: base(_wtdp)
		{
			// Attached before ID and Status are assigned below, so those assignments already pass
			// through it.
			PropertyChanged += (_, args) => { 
				if(args.PropertyName == "Status")
					OnStatusChanged(Status);
				else if(args.PropertyName == "MLocationId")
					OnPropertyChanged(nameof(IsMLocationSet));
				else if(args.PropertyName == "ToolListNr")
					OnPropertyChanged(nameof(IsToolListSet));
			};

			ID = id;
			Status = Job.DefaultStatus;
			// The handler on the shared observer holds this job only weakly and removes itself
			// once the job is gone, so the observer does not keep constructed jobs alive.
			var weakSelf = new WeakReference<Job>(this);
			EntityChangeObserver.WTChangeHandler handler = null;
			// The lambda reads the handler variable to unsubscribe itself, so the variable is
			// declared as null first and assigned in the same statement.
			EntityChangeObserver.DataChanged += handler = (context, sender, entityId, mode, state) => {
				if (!weakSelf.TryGetTarget(out Job self))
				{
					EntityChangeObserver.DataChanged -= handler;
					return;
				}
				// Dropping the cached location means the next MLocation access resolves it through
				// GetReferencedEntity again.
				if (context.IsOneOf(EntityContext.ToolDuplo, EntityContext.LocationPlace))
				{
					self._MLocation = null;
				}
				// Only Change updates are handled; inserts and deletes of duplos leave the list as
				// it is.
				if (context == EntityContext.ToolDuplo && mode == UpdateMode.Change)
				{
					// a toolduplo has changed: if it's among ours, replace it
					var myChanged = from td in self.AvailableToolDuplos
									where td.ID.Equals(entityId)
									select td;
					// The reference comparison skips the swap when the sender is already the
					// instance held in the list; otherwise the old entry is replaced at the same
					// index so the order is kept.
					if (myChanged.Any() && (sender != myChanged.First()))
					{
						var old = myChanged.First();
						int index = self.AvailableToolDuplos.IndexOf(old);
						self.AvailableToolDuplos.RemoveAt(index);
						// The sender is cast to ToolDuplo, so this branch expects the changed
						// duplo object itself as sender.
						self.AvailableToolDuplos.Insert(index, (ToolDuplo)sender);
					}
				}
			};
		}
		#endregion instance

		#region WTDataBound Members

		public override void FillDataFromSource(DataRow dr)
		{
			base.FillDataFromSource(dr);
			// Loading a row goes through the property setters, so Changed is cleared afterwards to
			// leave a freshly read job unmodified.
			Changed = false;
		}

		public override string ToString()
		{
			// Reading LimitedToolList here can trigger its lazy load.
			return $"{base.ToString()}: Id={ID}, MLocationId='{MLocationId}', ToolList={LimitedToolList}...";
		}
		#endregion WTDataBound Members
		#region ITempSettingBound Members

		/// <summary>
		/// Key under which the active job id is kept as a temporary setting.
		/// </summary>
		public string SettingName() => "ActiveJobId";

		#endregion ITempSettingBound Members

		/// <summary>
		/// Single quotes in OrderNo are doubled for the SQL literal and the job's own Id is
		/// excluded; a null OrderNo interpolates as an empty string and so compares against ''.
		/// </summary>
		public bool AnotherJobWithSameOrderExists() => WTDP.ScalarExists($"SELECT TOP 1 Id FROM Jobs WHERE OrderNo='{OrderNo?.Replace("'", "''")}' AND Id<>{ID}");

		/// <summary>
		/// Works on the database by Id alone, without a loaded Job instance, so loaded Job objects
		/// keep their old values until reloaded.
		/// </summary>
		public static void Reset(int Id)
        {
			JobDuplos.RemoveAllDuplosFromJob(Id);

			// PSToolListNr must be read before the UPDATE below nulls it, otherwise the preset
			// list to delete could no longer be found.
			int PSToolListNr = WTDataProvider.WTDP.GetScalar<int>($"SELECT PSToolListNr FROM Jobs WHERE Jobs.Id = {Id};", 0);
			// Only a positive number is treated as an existing preset list.
			if(PSToolListNr > 0)
				new ToolList(null, PSToolListNr).DBDelete();

			string resetCmd =
@"UPDATE Jobs
SET Status = @ResetStatus,
	MDate = @ResetDate,
	MUser = @ResetUser,
	S10Date = @ResetDate,
	S10User = @ResetUser,
	S20Date = Null,
	S20User = Null,
	S30Date = Null,
	S30User = Null,
	S40Date = Null,
	S40User = Null,
	S50Date = Null,
	S50User = Null,
	S60Date = Null,
	S60User = Null,
	S70Date = Null,
	S70User = Null,
	S80Date = Null,
	S80User = Null,
    PSToolListNr = Null
WHERE Jobs.Id = @ResetJobId";

			// Sets Status to 10 and stamps MDate/MUser and S10 with the current time and
			// application user, or an empty user name when there is none; for example, a job at
			// S50 ends with S10 freshly stamped and S20 to S80 plus PSToolListNr null.
			WTDataProvider.WTDP.ExecuteNonQuery(resetCmd,
				new string[4] { "@ResetStatus", "@ResetDate", "@ResetUser", "@ResetJobId" },
				new object[4] { 10, DateTime.Now, WTTechApplication.appUser?.Name ?? String.Empty, Id }
				);
        }

		/// <summary>
		/// Runs the tool duplo "measured" update query from GetQuery with the current time and this
		/// job's ID.
		/// </summary>
		protected void SetNewToolsMeasured()
		{
			WTDP.ExecuteNonQuery(WTDP.GetQuery.U_ToolDuplosMeasured(),
				new string[2] { "@MeasureDate", "@JobId" },
				new object[2] { DateTime.Now, ID });
		}

		/// <summary>
		/// Same pattern as SetNewToolsMeasured, using the last-used update query.
		/// </summary>
		protected void SetToolsLastUsed()
		{
			WTDP.ExecuteNonQuery(WTDP.GetQuery.U_ToolDuplosLastUsed(),
				new string[2] { "@LastUseDate", "@JobId" },
				new object[2] { DateTime.Now, ID });
		}

		public void UnlinkJobDuplos(object duploId)
        {
			// The object argument is unboxed to int, so it must hold a boxed int or the cast
			// throws InvalidCastException.
			JobDuplos.RemoveToolDuploFromJob((int)duploId, IDAsInt);
        }

		public void AddLinkJobDuplos(int DuploId)
		{
			// Inserts a new JobDuplos link row between this job and the duplo.
			var jd = new JobDuplos() { JobId = IDAsInt, DuploId = DuploId };
			jd.DBInsert();
		}
	}

	/// <inheritdoc />
	/// <remarks>A list of duplos that are allowed to be set into a job.
	/// This depends on the assigned tool list, the storage location and the tool crib.</remarks>
	public class AvailableToolDuplosList : GalviDex.Base.Foreign3XEntitiesList<ToolDuplo>
	{
		/// <summary>
		/// The three parent ids of the base list carry the tool list, storage location and tool
		/// crib, in that order.
		/// </summary>
		private int ToolListNr => ParentId;
		private int StorageLocationId => ParentId2;
		private int ToolCribId => ParentId3;

		public AvailableToolDuplosList(int toolListNr = 0, int storageLocationId = 0, int toolCribId = 0)
			:base(null, toolListNr, storageLocationId, toolCribId)
		{ }

		/// <summary>
		/// Builds a UNION of two selects over unlocked duplos whose tool is on tool list
		/// ToolListNr; the first keeps duplos whose current location is directly under
		/// StorageLocationId, the second those whose location sits under a stock that sits under
		/// ToolCribId. UNION drops duplos found by both. For example, with ToolListNr 5,
		/// StorageLocationId 12 and ToolCribId 3, a duplo in a section under 12 or in a section
		/// under a stock of crib 3 is listed.
		/// </summary>
		protected override string GetQuery()
		{
			string toolsFieldsString = "ToolDuplos.Id AS ID, " + ItemDBMeta.GetFieldsAsString(null, false, true, false, true);

			return "(SELECT " + toolsFieldsString +
						@" FROM (ToolDuplos
							INNER JOIN ToolList ON ToolList.ToolNr = ToolDuplos.ToolNr) 
								INNER JOIN Locations AS StockSections ON StockSections.LocationId = ToolDuplos.CurLoc " +
						$"WHERE ToolDuplos.Locked = 0 AND ToolList.ToolListNr = {ToolListNr} AND StockSections.UpLocationId = {StorageLocationId}) " +
					"UNION " +
				"(SELECT " + toolsFieldsString +
					@" FROM ToolDuplos INNER JOIN ToolList ON ToolList.ToolNr = ToolDuplos.ToolNr " +
					$"WHERE ToolDuplos.Locked = 0 AND ToolList.ToolListNr = {ToolListNr} AND " +
							@"(ToolDuplos.CurLoc IN ( SELECT TCSSection.LocationId 
													  FROM Locations AS TCSSection 
															INNER JOIN (Locations AS TCStock 
																		INNER JOIN Locations ON TCStock.UpLocationId = Locations.LocationId) 
															ON TCSSection.UpLocationId = TCStock.LocationId " +
							$"WHERE Locations.LocationId={ToolCribId})));";
		}
	}
}
