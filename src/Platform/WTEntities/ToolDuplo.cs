using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Represents a DuploOrtung box entity with tool-related information and location tracking
    /// </summary>
    [DBTable("ToolDuplos", "ID")]
    public class ToolDuplo : SimplestToolDuplo, ITimestamp
    {
        #region Entity Properties

        /// <summary>
        /// Tool number
        /// </summary>
        [DBFieldInt]
        public int ToolNr
        {
            get => _ToolNr;
            set => SetField(ref _ToolNr, value);
        }
        private int _ToolNr;

        /// <summary>
        /// Limited access to tool master data
        /// </summary>
        public Tool_allData LimitedTool =>
            GetReferencedEntity(ToolNr, ref _limitedTool, tool => (Tool_allData)tool.FillSomeData("TNumber", "Descript", "Design", "Drawing", "Sort", "Size", "ToolLife", "StockStateAsShort"));
        private Tool_allData _limitedTool;

        /// <summary>
        /// Combined tool description and design
        /// </summary>
        public string ToolText => LimitedTool is object ? LimitedTool.Descript + ", " + LimitedTool.Design : "";

        /// <summary>
        /// Tool description
        /// </summary>
        public string ToolDescription => LimitedTool is object ? LimitedTool.Descript : "";

        /// <summary>
        /// Tool design
        /// </summary>
        public string ToolDesign => LimitedTool is object ? LimitedTool.Design : "";

        /// <summary>
        /// Tool drawing image data
        /// </summary>
        public byte[] ToolDrawing => LimitedTool?.Drawing;

        /// <summary>
        /// Duplo identification number within the tool
        /// </summary>
        [DBFieldInt(Copyable = false)]
        public int DuploNr
        {
            get => _DuploNr;
            set {
                // The first value assigned, whether from loading or from UpdateNewInstance,
                // becomes the baseline that CheckAndUpdateDuploNrInLists compares against. Later
                // assignments leave the baseline alone until a save resets it.
                if(prevDuploNr is null || prevDuploNr == 0)
                    prevDuploNr = value;
                SetField(ref _DuploNr, value);
            }
        }
        private int _DuploNr;

        /// <summary>
        /// Stores the previous value of DuploNr
        /// </summary>
        private int? prevDuploNr;

        /// <summary>
        /// Previous location ID where the tool was stored
        /// </summary>
        [DBFieldInt(Copyable = false, DefaultValue = null)]
        public int? PrevLoc
        {
            get => _PrevLoc;
            set => SetField(ref _PrevLoc, value);
        }
        private int? _PrevLoc;

        /// <summary>
        /// Limited access to the previous location
        /// </summary>
        private Location LimitedPrevLocation =>
            GetReferencedEntity(PrevLoc, ref _limitedPrevLocation, loc => (Location)loc.FillSomeData("Name"));
        private Location _limitedPrevLocation;

        /// <summary>
        /// Name of the previous location
        /// </summary>
        public string PrevLocName => LimitedPrevLocation?.Name ?? "";

        /// <summary>
        /// Previous location place ID where the tool was stored
        /// </summary>
        [DBFieldInt(Copyable = false, DefaultValue = null)]
        public int? PrevPlace
        {
            get => _PrevPlace;
            set => SetField(ref _PrevPlace, value);
        }
        private int? _PrevPlace;

        /// <summary>
        /// Limited access to the previous location place
        /// </summary>
        private LocationPlace LimitedPrevLocationPlace =>
            GetReferencedEntity(PrevPlace, ref _limitedPrevLocationPlace, place => (LocationPlace)place.FillSomeData("Dim1", "Dim2", "Dim3", "Name"));
        private LocationPlace _limitedPrevLocationPlace;

        /// <summary>
        /// Dimension 1 of the previous place
        /// </summary>
        public int PPlaceD1 => LimitedPrevLocationPlace?.Dim1 ?? 0;

        /// <summary>
        /// Dimension 2 of the previous place
        /// </summary>
        public int PPlaceD2 => LimitedPrevLocationPlace?.Dim2 ?? 0;

        /// <summary>
        /// Dimension 3 of the previous place
        /// </summary>
        public int PPlaceD3 => LimitedPrevLocationPlace?.Dim3 ?? 0;

        /// <summary>
        /// Name of the previous place
        /// </summary>
        public string PPlaceName => LimitedPrevLocationPlace?.Name ?? "";

        /// <summary>
        /// Current location ID where the tool is stored
        /// </summary>
        [DBFieldLong(Copyable = false)]
        public long CurLoc
        {
            get => _CurLoc;
            set => SetField(ref _CurLoc, value);
        }
        private long _CurLoc;

        /// <summary>
        /// Limited access to the current location
        /// </summary>
        public Location LimitedCurLocation =>
            GetReferencedEntity((int)CurLoc, ref _limitedCurLocation, loc => (Location)loc.FillSomeData("Name", "UpLocationId"));
        private Location _limitedCurLocation;

        /// <summary>
        /// Name of the current location
        /// </summary>
        public string CurLocationName => LimitedCurLocation?.Name ?? "";

        /// <summary>
        /// Current location place ID where the tool is stored
        /// </summary>
        [DBFieldInt(Copyable = false, DefaultValue = null)]
        public int? CurPlace
        {
            get => _CurPlace;
            set => SetField(ref _CurPlace, value);
        }
        private int? _CurPlace;

        /// <summary>
        /// Limited access to the current location place
        /// </summary>
        public LocationPlace LimitedCurLocationPlace =>
            GetReferencedEntity(CurPlace, ref _limitedCurLocationPlace, place => (LocationPlace)place.FillSomeData("Dim1", "Dim2", "Dim3", "Name", "LocationId"));
        private LocationPlace _limitedCurLocationPlace;

        /// <summary>
        /// Dimension 1 of the current place
        /// </summary>
        public int CPlaceD1 => LimitedCurLocationPlace?.Dim1 ?? 0;

        /// <summary>
        /// Dimension 2 of the current place
        /// </summary>
        public int CPlaceD2 => LimitedCurLocationPlace?.Dim2 ?? 0;

        /// <summary>
        /// Dimension 3 of the current place
        /// </summary>
        public int CPlaceD3 => LimitedCurLocationPlace?.Dim3 ?? 0;

        /// <summary>
        /// Name of the current place
        /// </summary>
        public string CPlaceName => LimitedCurLocationPlace?.Name ?? "";

        /// <summary>
        /// Default place ID for tool storage
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? DefPlace
        {
            get => _DefPlace;
            set => SetField(ref _DefPlace, value);
        }
        private int? _DefPlace;

        /// <summary>
        /// Station associated with the tool
        /// </summary>
        [DBFieldInt]
        public int Station
        {
            get => _Station;
            set => SetField(ref _Station, value);
        }
        private int _Station;

        /// <summary>
        /// T number for the tool
        /// </summary>
        [DBFieldInt]
        public int T
        {
            get => _T;
            set => SetField(ref _T, value);
        }
        private int _T;

        /// <summary>
        /// Tool life percentage (0.0 to 1.0)
        /// </summary>
        [DBFieldFloat(DefaultValue = 1.0f)]
        public float ToolLife
        {
            get => _ToolLife;
            set {
                // Values are clamped to the range 0 to 1. For example, 1.3 is stored as 1 and -0.2
                // as 0.
                if (value < 0f)
                    value = 0f;
                else if (value > 1f)
                    value = 1f;
                SetField(ref _ToolLife, value);
            }
        }
        private float _ToolLife;

        /// <summary>
        /// Tool life as formatted percentage string
        /// </summary>
        public string ToolLifeString {
            // Formatting with P0 multiplies by 100 and rounds to a whole percent, so 0.856 shows
            // as "86 %" in the current culture.
            get => ToolLife.ToString("P0", System.Globalization.CultureInfo.CurrentCulture);//"P0" => format percentage (and highest rounding)   multiply with 100 and add percentage sign at the end
            set {
                // Unparsable text is ignored and keeps the current tool life. Parsed values still
                // go through the clamp in ToolLife.
                if (WTPercentValueFormatter.TryParse(value, out float _ToolLife))
                    ToolLife = _ToolLife;
            }
        }

        /// <summary>
        /// Dimension 1 of the tool
        /// </summary>
        [DBFieldInt]
        public int D1
        {
            get => _D1;
            set => SetField(ref _D1, value);
        }
        private int _D1;

        /// <summary>
        /// Dimension 1 value
        /// </summary>
        [DBFieldFloat]
        public double D1val
        {
            get => _D1val;
            set => SetField(ref _D1val, value);
        }
        private double _D1val;

        /// <summary>
        /// Height 1 of the tool
        /// </summary>
        [DBFieldInt]
        public int H1
        {
            get => _H1;
            set => SetField(ref _H1, value);
        }
        private int _H1;

        /// <summary>
        /// Height 1 value
        /// </summary>
        [DBFieldFloat]
        public double H1val
        {
            get => _H1val;
            set => SetField(ref _H1val, value);
        }
        private double _H1val;

        /// <summary>
        /// Dimension 2 of the tool
        /// </summary>
        [DBFieldInt]
        public int D2
        {
            get => _D2;
            set => SetField(ref _D2, value);
        }
        private int _D2;

        /// <summary>
        /// Dimension 2 value
        /// </summary>
        [DBFieldFloat]
        public double D2val
        {
            get => _D2val;
            set => SetField(ref _D2val, value);
        }
        private double _D2val;

        /// <summary>
        /// Height 2 of the tool
        /// </summary>
        [DBFieldInt]
        public int H2
        {
            get => _H2;
            set => SetField(ref _H2, value);
        }
        private int _H2;

        /// <summary>
        /// Height 2 value
        /// </summary>
        [DBFieldFloat]
        public double H2val
        {
            get => _H2val;
            set => SetField(ref _H2val, value);
        }
        private double _H2val;

        /// <summary>
        /// Dimension 3 of the tool
        /// </summary>
        [DBFieldInt]
        public int D3
        {
            get => _D3;
            set => SetField(ref _D3, value);
        }
        private int _D3;

        /// <summary>
        /// Dimension 3 value
        /// </summary>
        [DBFieldFloat]
        public double D3val
        {
            get => _D3val;
            set => SetField(ref _D3val, value);
        }
        private double _D3val;

        /// <summary>
        /// Height 3 of the tool
        /// </summary>
        [DBFieldInt]
        public int H3
        {
            get => _H3;
            set => SetField(ref _H3, value);
        }
        private int _H3;

        /// <summary>
        /// Height 3 value
        /// </summary>
        [DBFieldFloat]
        public double H3val
        {
            get => _H3val;
            set => SetField(ref _H3val, value);
        }
        private double _H3val;

        /// <summary>
        /// Date when the tool was measured
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? Measured
        {
            get => _Measured;
            set => SetField(ref _Measured, value);
        }
        private DateTime? _Measured;

        /// <summary>
        /// Date when the tool was last used
        /// </summary>
        [DBFieldDateTime(DefaultValue = null, Copyable = false)]
        public DateTime? LastUsed
        {
            get => _LastUsed;
            set => SetField(ref _LastUsed, value);
        }
        private DateTime? _LastUsed;

        /// <summary>
        /// Indicates if the tool box is locked for editing
        /// </summary>
        [DBFieldBool(Copyable = false)]
        public bool Locked
        {
            get => _Locked;
            set => SetField(ref _Locked, value);
        }
        private bool _Locked;

        /// <summary>
        /// Creation date of this DuploOrtung box
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime? GDate
        {
            get => _GDate;
            set => SetField(ref _GDate, value);
        }
        private DateTime? _GDate;

        /// <summary>
        /// Creator of this DuploOrtung box
        /// </summary>
        [DBFieldString(Copyable = false)]
        public string GUser
        {
            get => _GUser;
            set => SetField(ref _GUser, value);
        }
        private string _GUser;

        /// <summary>
        /// Date of last modification
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        public DateTime? MDate
        {
            get => _MDate;
            set => SetField(ref _MDate, value);
        }
        private DateTime? _MDate;

        /// <summary>
        /// User who made the last modification
        /// </summary>
        [DBFieldString(Copyable = false)]
        public string MUser
        {
            get => _MUser;
            set => SetField(ref _MUser, value);
        }
        private string _MUser;

        public string LUser
        {
            // The modifying user is shown as the lock holder only while the box is locked;
            // otherwise this is empty.
            get => Locked ? MUser : "";
        }

        [DBFieldInt(DefaultValue = null, Copyable = false)]
        public int? OriginId
        {
            get => _OriginId;
            set => SetField(ref _OriginId, value);
        }
        private int? _OriginId;

        /// <summary>
        /// State of the origin
        /// </summary>
        [DBFieldNullableShort(Copyable = false)]
        public short? OriginState
        {
            get => _OriginState;
            set => SetField(ref _OriginState, value);
        }
        private short? _OriginState;

        /// <summary>
        /// Description of how the tool was found or handled
        /// </summary>
        [DBFieldString(Copyable = false)]
        public string How
        {
            get => _How;
            set => SetField(ref _How, value);
        }
        private string _How;

        /// <summary>
        /// Tool size/capacity
        /// </summary>
        public int Size
        {
            // The tool's float size is truncated toward zero, and a missing tool gives 0.
            get => (int)(LimitedTool?.Size ?? 0f);
            // This writes to the shared tool data, not to this box, and throws if no tool is
            // loaded for ToolNr.
            set => LimitedTool.Size = value;
        }

        /// <summary>
        /// Unique text identifier used to track duplos independently of days (see: <see cref="TextUniqueValidation"/>)
        /// </summary>
        [DBFieldString(Copyable = false, DefaultValue = null)]
        public string UniqueText
        {
            get => _UniqueText;
            set => SetField(ref _UniqueText, value);
        }
        private string _UniqueText;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for designer support
        /// </summary>
        public ToolDuplo() : base()
        {
        }

        /// <summary>
        /// Constructor with data provider and DuploOrtung box ID parameters
        /// </summary>
        /// <param name="_wtdp">Data provider instance</param>
        /// <param name="duploId">DuploOrtung box identification number</param>
        public ToolDuplo(WTDataProvider _wtdp = null, long duploId = 0) : base(_wtdp, duploId)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Override ToString to limit exposed information
        /// </summary>
        /// <returns>Description with only specified fields</returns>
        public override string ToString()
        {
            return $"{base.ToString()}, ToolNr='{ToolNr}', DuploNr={DuploNr}, MDate={MDate}";
        }

        /// <summary>
        /// Prepares the current entity for copying by assigning the next free duplo number.
        /// </summary>
        /// <remarks>
        /// Call this method before copying an entity to ensure the new instance has a unique
        /// duplo number. This is useful when managing duplicate records to avoid conflicts.
        /// </remarks>
        public override void PrepareThisForCopy()
        {
            base.PrepareThisForCopy();
            // The base preparation runs first, then the copy gets a fresh duplo number and
            // location under the same tool.
            UpdateNewInstance(ToolNr);
        }

        /// <summary>
        /// Creates a new DuploOrtung box instance with specified tool number and default settings
        /// </summary>
        /// <param name="toolNr">Tool number to associate with this box</param>
        /// <returns>A new ToolDuplo instance</returns>
        public static ToolDuplo GetNewInstance(int toolNr)
        {
            return new ToolDuplo().UpdateNewInstance(toolNr);
        }

        /// <summary>
        /// Retrieves the duplo ID associated with a specific tool number.
        /// </summary>
        /// <remarks>Use this method to obtain the database identifier for a duplo tool based on its tool
        /// number. This can be helpful when performing operations that require the unique ID of a duplo entry.</remarks>
        /// <param name="wtdp">The data provider instance for accessing the database. This cannot be null.</param>
        /// <param name="toolNr">The tool number used to search for the corresponding duplo ID. Must be a valid tool number.</param>
        /// <returns>The duplo ID as an object, or null if no matching duplo is found.</returns>
        public static object GetDuploIdByToolNr(WTDataProvider wtdp, int toolNr)
        {
            // If more than one box exists for the tool, only the first returned ID is given back.
            return wtdp.ExecuteScalar("SELECT Id FROM ToolDuplos WHERE ToolNr=@toolNr", new string[] { "@toolNr" }, new object[] { toolNr });
        }

        /// <summary>
        /// Updates the current instance with the specified tool number and assigns a unique duplo number.
        /// </summary>
        /// <remarks>Assigning a new tool number automatically sets a unique duplo number for the instance
        /// to ensure consistency in tool and duplo assignments.</remarks>
        /// <param name="toolNr">The tool number to assign to the current instance. Must be a valid numeric identifier for a tool.</param>
        /// <returns>The current instance updated with the specified tool number and a new duplo number.</returns>
        protected ToolDuplo UpdateNewInstance(int toolNr)
        {
            ToolNr = toolNr;
            UpdateModificationData();
            // The next number is the current maximum plus one; with no existing rows, GetScalar
            // falls back to 0, so the first box gets 1. Two boxes created at the same time can
            // both read the same maximum.
            DuploNr = GetMaxDuploNr(toolNr) + 1;
            // LimitedTool is looked up from the ToolNr set above, so this line must come after
            // that assignment, and it throws if no tool with that number exists.
            T = LimitedTool.TNumber;
            // A new box starts in the tool crib with the lowest location ID.
            CurLoc = LocationBase.GetMinLocationIdOfLocationType(null, LocationType.ToolCrib);
            return this;
        }

        /// <summary>
        /// Returns the maximum duplo number used for the specified tool number, or 0 if no entries exist.
        /// </summary>
        /// <remarks>Use this method to determine the highest duplo number currently assigned for a given
        /// tool. This can be helpful when generating new duplo numbers or auditing tool usage.</remarks>
        /// <param name="toolNr">The tool number for which to retrieve the maximum duplo number. Must be a valid tool identifier.</param>
        /// <returns>The highest duplo number associated with the specified tool number. Returns 0 if there are no duplo entries
        /// for the tool.</returns>
        private static int GetMaxDuploNr(int toolNr = 0)
        {
            // Here toolNr is an int, so it is inlined into the SQL text rather than bound as a
            // parameter.
            return WTDataProvider.WTDP.GetScalar($"SELECT MAX(DuploNr) FROM ToolDuplos WHERE ToolNr = {toolNr};",0);
        }

        /// <summary>
        /// Determines whether the UniqueText value is unique, allowing empty or blank entries, except for the current instance's own value.
        /// </summary>
        /// <remarks>Use this method to validate whether the current UniqueText value is not used by any other record, while
        /// allowing empty or blank values to be considered valid without requiring uniqueness.</remarks>
        /// <returns>true if the UniqueText value is empty, blank, or does not conflict with any existing value in the database;
        /// otherwise, false.</returns>
        public bool TextUniqueValidation()
        {
            // The box's own ID is excluded so saving an existing box with unchanged text still
            // passes. Null or whitespace-only text is always accepted without a query.
            return UniqueText == null || UniqueText.Trim().Length == 0 || WTDP.ExecuteScalar($"SELECT 1 FROM ToolDuplos WHERE UniqueText=@UniqueText AND NOT (Id = @CurrentDuploId)", new string[] { "@UniqueText", "@CurrentDuploId" }, new object[] { UniqueText, ID }) == null;
        }

        /// <summary>
        /// Updates the current entity and ensures all list associations reflecting the updated duplo number are synchronized.
        /// </summary>
        /// <returns>The number of records affected by the update operation.</returns>
        public override int DBUpdate()
        {
            // The list entries are rewritten before the row itself is saved, and each entry saves
            // on its own, so a failure in base.DBUpdate leaves the lists renumbered already.
            CheckAndUpdateDuploNrInLists();
            return base.DBUpdate();
        }

        /// <summary>
        /// Performs an insert or update operation for the current entity and ensures that all related duplo number list
        /// references are checked and updated as needed.
        /// </summary>
        /// <remarks>This method guarantees that any related list containers referencing the duplo number
        /// are kept consistent during insert or update operations. It should be used wherever data integrity
        /// across related entities is required.</remarks>
        /// <returns>The number of records affected by the insert or update operation. Returns 1 if a new record is inserted;
        /// returns 0 if an existing record is updated without changes.</returns>
        public override int DBUpdateOrInsert()
        {
            CheckAndUpdateDuploNrInLists();
            return base.DBUpdateOrInsert();
        }

        /// <summary>
        /// Updates all list containers that reference a duplo number if the current duplo number does not match the
        /// previous value.
        /// </summary>
        /// <remarks>Call this method after a duplo number change to keep all related list containers
        /// consistent with the new value. This is typically required before performing a database update to avoid
        /// referential inconsistencies.</remarks>
        private void CheckAndUpdateDuploNrInLists()
        {
            // The list entries are renumbered only when an earlier number is known and differs
            // from the current one. The old number is needed to find the entries still pointing to
            // it.
            if (prevDuploNr is object && prevDuploNr != DuploNr)
            {
                var allListConts = new ToolListToolExtByToolAndDuploNr(ToolNr, prevDuploNr.Value);
                allListConts.Load();
                foreach (var listCont in allListConts)
                {
                    listCont.S = DuploNr;
                    listCont.DBUpdate();
                }
            }
            // Resetting the baseline after every save means a later save does not renumber the
            // same list entries again.
            prevDuploNr = DuploNr;
        }

        /// <summary>
        /// Updates the locked state of the entity and persists the change in the database.
        /// </summary>
        /// <remarks>Setting the locked state to locked typically prevents further modifications to the
        /// entity until it is unlocked. This method updates both the in-memory property and the database record to
        /// reflect the new state.</remarks>
        /// <param name="locked">true to lock the entity; false to unlock it.</param>
        public void SetLocked(bool locked)
        {
            // A box that has not been saved has no row to lock, so neither the property nor the
            // database changes.
            if (ID == 0)
                return;
            Locked = locked;
            // The lock is written directly through SQL, so it takes effect without a full entity
            // update, and MUser and MDate are not updated by this path.
            SetLocked(locked, IDAsInt);
        }

        /// <summary>
        /// Updates the locked state for the specified entities based on their unique identifiers.
        /// </summary>
        /// <remarks>If no valid identifiers are provided, the method performs no action.</remarks>
        /// <param name="lockedState">true to lock the specified entities; false to unlock them.</param>
        /// <param name="ids">An array of unique identifiers for the entities to be updated. Entries with a value of 0 are ignored.</param>
        public static void SetLocked(bool lockedState, params int[] ids)
        {
            // Ids of 0 are dropped, so a call with no IDs or only zeros builds an empty condition
            // and returns early without touching the table. For example, IDs 5, 0, 7 give "Id=5 OR
            // Id=7".
            string condition = string.Join(" OR ", ids.Where(id => id != 0).Select(id => $"Id={id}"));
            if (string.IsNullOrEmpty(condition))
                return;

            string query = "UPDATE ToolDuplos SET Locked = " + "@LockedState" + " WHERE " + condition + ";";
            WTDataProvider.WTDP.ExecuteNonQuery(query, new string[] { "@LockedState" }, new object[] { lockedState });
        }

        /// <summary>
        /// Determines whether the tool is currently located on its default storage place.
        /// </summary>
        /// <returns>true if the tool box is on its default place; otherwise, false.</returns>
        public bool IsOnDefaultPlace()
        {
            // Query to check if this DuploOrtung box is on its default place
            return WTDP.ScalarExists($"SELECT ToolDuplos.Id FROM ToolDuplos INNER JOIN LocationPlaces ON ToolDuplos.CurPlace = LocationPlaces.Id " +
                $"WHERE LocationPlaces.DefTool = ToolDuplos.ToolNr AND ToolDuplos.Id = {ID};");
        }

        /// <summary>
        /// Gets the default unload location for the tool from a specified machine location.
        /// </summary>
        /// <param name="fromMachineLocation">The machine location to start the search from</param>
        /// <param name="defaultPlaceId">Receives the ID of the default place if found</param>
        /// <returns>The default unload location, or null if none found</returns>
        public SimplestLocation GetDefaultUnloadLocation(int fromMachineLocation, out int? defaultPlaceId)
        {
            return GetFreeUnloadLocation(fromMachineLocation, true, out defaultPlaceId, LocationType.Undefined);
        }

        /// <summary>
        /// Gets the first free unload location of a specific type starting from the machine location.
        /// </summary>
        /// <param name="fromMachineLocation">The machine location to start the search from</param>
        /// <param name="locationType">The type of location to search for</param>
        /// <param name="freePlaceId">Receives the ID of the free place if found</param>
        /// <returns>The first free unload location of the specified type, or null if none found</returns>
        public SimplestLocation GetFirstFreeUnloadLocationOfType(int fromMachineLocation, LocationType locationType, out int? freePlaceId)
        {
            return GetFreeUnloadLocation(fromMachineLocation, false, out freePlaceId, locationType);
        }

        /// <summary>
        /// Gets a free unload location for the tool from a specified machine location.
        /// </summary>
        /// <param name="fromMachineLocation">The machine location to start the search from</param>
        /// <param name="getDefaultOnly">If true, only returns the default place; if false, returns any free place</param>
        /// <param name="freePlaceId">Receives the ID of the free place if found</param>
        /// <param name="locationType">The type of location to search for; defaults to Undefined for any location type</param>
        /// <returns>The free unload location, or null if none found</returns>
        private SimplestLocation GetFreeUnloadLocation(int fromMachineLocation, bool getDefaultOnly, out int? freePlaceId, LocationType locationType = LocationType.Undefined)
        {
            int? unloadLocId = GetFreeUnloadLocationPlaceId(fromMachineLocation, getDefaultOnly, out freePlaceId, locationType);
            if (!unloadLocId.HasValue)
                return null;
            else
                return (SimplestLocation)new SimplestLocation(null, unloadLocId.Value).FillSomeData(nameof(LocationBase.Name));
        }

        /// <summary>
        /// Gets the ID of a free unload location place for the tool.
        /// </summary>
        /// <param name="fromMachineLocation">The machine location to start the search from</param>
        /// <param name="getDefaultOnly">If true, only returns the default place; if false, returns any free place</param>
        /// <param name="placeId">Receives the ID of the free place</param>
        /// <param name="locationType">The type of location to search for; defaults to Undefined for any location type</param>
        /// <returns>The location ID if found, otherwise null</returns>
        private int? GetFreeUnloadLocationPlaceId(int fromMachineLocation, bool getDefaultOnly, out int? placeId, LocationType locationType = LocationType.Undefined)
        {
            placeId = default;

            // Places come from a right join with ToolDuplos on CurPlace, so a NULL ToolDuplos.Id
            // means no box is sitting on that place.
            string whereFreePlace = " AND ToolDuplos.Id IS NULL";

            // Outside the default search, tool and duplo are bound to 0, so the filters match only
            // places without a default assignment.
            long uToolDuploId = getDefaultOnly ? DuploNr : 0;
            int uToolNr = getDefaultOnly ? ToolNr : 0;
            string whereUDuplo = " AND LocationPlaces.DefDuploNr=@UDuploNr";
            string whereUTool = " AND LocationPlaces.DefTool=@UToolNr";


            string queryRacks = $@"
                    (   {GetQueryForPlacesOnRacks(1)}
                        WHERE MLocation.LocationId=@MachineLId{whereUTool}{whereUDuplo}{whereFreePlace}  
                    )";
            string queryTC = $@"
                    (  {GetQueryForPlacesOnToolCribs(1)}
                        WHERE MLocation.LocationId=@MachineLId{whereUTool}{whereUDuplo}{whereFreePlace} 
                    )";

            string query = "SELECT TOP 1 * FROM";

            // The default search unions four sources: racks and tool cribs matching both tool and
            // duplo, then racks and tool cribs matching only the tool. Sorting by DefDuploNr DESC
            // puts exact duplo matches before tool-only places, so TOP 1 picks the most specific
            // free default place.
            if (getDefaultOnly)
            {
                query +=
                $@" {queryRacks} AS S1 
                    UNION {queryTC}  
                    UNION  
                    ({GetQueryForPlacesOnRacks(1)}
                        WHERE MLocation.LocationId=@MachineLId{whereUTool}{whereFreePlace} 
                    )  
                    UNION  
                    ({GetQueryForPlacesOnToolCribs(1)}
                        WHERE MLocation.LocationId=@MachineLId{whereUTool}{whereFreePlace} 
                    )  
                    ORDER BY DefDuploNr DESC, DefTool ASC;";
            }
            else if (locationType == LocationType.Stock)
            {
                // A stock search reuses queryRacks, which also filters on DefTool and DefDuploNr.
                // Here both parameters are 0, so only places whose defaults are 0 qualify.
                query += $"{queryRacks} AS S1";
            }
            else
            {
                query += $"{queryTC} AS S1";
            }

            // Parameters are bound by name in this order. Every query variant references
            // @MachineLId, @UToolNr and @UDuploNr, so all three must stay in the array.
            var freeLocTable = WTDP.FillDataTable(query, new string[] { "@MachineLId", "@UToolNr", "@UDuploNr" }, new object[] { fromMachineLocation, uToolNr, uToolDuploId });
            if (freeLocTable.Rows.Count == 0)
                return default;
            // Columns are read by the aliases LocationId and PlaceId, which both query builders
            // produce; renaming either alias breaks these reads.
            int val = WTDataProvider.GetFieldValue<int>(freeLocTable.Rows[0], "LocationId");
            placeId = WTDataProvider.GetFieldValue<int>(freeLocTable.Rows[0], "PlaceId");
            return val;
        }

        /// <summary>
        /// Gets the SQL query to retrieve places from storage positions on racks.
        /// </summary>
        /// <param name="maxPlaces">Maximum number of places to return</param>
        /// <returns>SQL query string for rack places</returns>
        private string GetQueryForPlacesOnRacks(int? maxPlaces = default)
        {
            // The chain runs place to stock section, to the machine's storage location through
            // StorageLocationId, then to the machine. MLocation is aliased so the caller can
            // filter on MLocation.LocationId.
            return $@"
                        SELECT {(maxPlaces.HasValue ? $"TOP {maxPlaces}" : "")} MStockSections.LocationId,LocationPlaces.Id AS PlaceId,DefDuploNr,DefTool 
                        FROM   (ToolDuplos 
                                RIGHT JOIN (LocationPlaces 
                                            INNER JOIN (Locations AS MStockSections 
                                                        INNER JOIN (Locations AS MLocation 
                                                                    INNER JOIN Locations AS MStock 
                                                                            ON MLocation.StorageLocationId = MStock.LocationId) 
                                                                ON MStockSections.UpLocationId = MStock.LocationId) 
                                                    ON LocationPlaces.LocationId = MStockSections.LocationId) 
                                        ON ToolDuplos.CurPlace = LocationPlaces.Id)";
        }

        /// <summary>
        /// Gets the SQL query to retrieve places from storage positions on tool cribs.
        /// </summary>
        /// <param name="maxPlaces">Maximum number of places to return</param>
        /// <returns>SQL query string for tool crib places</returns>
        private string GetQueryForPlacesOnToolCribs(int? maxPlaces = default)
        {
            // This follows place to stock section, to the tool-crib stock, to the tool crib the
            // machine points to through ToolCribId. The selected columns match the rack query so
            // the two can be combined with UNION.
            return $@"
                        SELECT {(maxPlaces.HasValue ? $"TOP {maxPlaces}" : "")} ToolCribStockSections.LocationId,LocationPlaces.Id AS PlaceId,DefDuploNr,DefTool 
                        FROM   (ToolDuplos 
                                RIGHT JOIN (LocationPlaces 
                                            INNER JOIN (Locations AS ToolCribStockSections 
                                                        INNER JOIN (Locations AS ToolCribStocks 
                                                                    INNER JOIN (Locations AS MLocation 
                                                                                INNER JOIN Locations AS ToolCrib 
                                                                                        ON MLocation.ToolCribId = ToolCrib.LocationId)
                                                                            ON ToolCribStocks.UpLocationId = ToolCrib.LocationId)
                                                                ON ToolCribStockSections.UpLocationId = ToolCribStocks.LocationId)
                                                    ON LocationPlaces.LocationId = ToolCribStockSections.LocationId) 
                                        ON ToolDuplos.CurPlace = LocationPlaces.Id)";
        }

        /// <summary>
        /// Checks if the DuploOrtung box is attached to any machine location
        /// </summary>
        /// <returns>True if attached to any machine, false otherwise</returns>
        protected bool IsAttachedToAnyMachine()
        {
            return WTDP.ScalarExists($"SELECT TOP 1 ToolDuplos.ToolNr FROM (ToolDuplos INNER JOIN Locations ON ToolDuplos.CurLoc = Locations.LocationId) INNER JOIN Locations AS ParentLocation ON Locations.UpLocationId = ParentLocation.LocationId " +
                $"WHERE ToolDuplos.Id = {ID} AND ParentLocation.LocationTypeId = {(int)LocationType.Machine};");
        }

        /// <summary>
        /// Checks if this DuploOrtung box is used in any active job and returns the job information if found
        /// </summary>
        /// <param name="limitedUsedJob">Output parameter containing the limited job info if this tool is used in an active job, otherwise null</param>
        /// <param name="locationId">Optional location ID to filter the search - if provided, jobs using tools from this location will be ignored</param>
        /// <returns>True if this tool is used in an active job, false otherwise</returns>
        public bool IsUsedInActiveJobs(out Job limitedUsedJob, int? locationId = default)
        {
            // When a location is given, boxes that are currently in that location are not counted
            // as in use.
            string whereLocation = locationId.HasValue ? $" AND ToolDuplos.CurLoc <> {locationId}" : "";
            // Only jobs with a status above 30 and below Finished count as active, and only links
            // that are bound to a tool-list entry count.
            string query = "SELECT TOP 1 ToolNr, DuploNr, Jobs.Id FROM " +
                " (ToolDuplos INNER JOIN JobDuplos ON JobDuplos.DuploId = ToolDuplos.Id) INNER JOIN Jobs ON JobDuplos.JobId = Jobs.Id " +
                $"WHERE ToolDuplos.Id = {ID}{whereLocation} AND Jobs.Status > 30" +
                $" AND Jobs.Status < {(int)JobStates.Finished}" + //70 = finished
                $" AND JobDuplos.ToolListTool IS NOT NULL;";

            var tableJobDuplos = WTDP.FillDataTable(query);
            if (tableJobDuplos.Rows.Count > 0)
            {
                limitedUsedJob = (Job)new Job(null, tableJobDuplos.Rows[0].Field<int>("Id")).FillSomeData("MLocationId");
                // When a match is found, ToolNr and DuploNr are overwritten from the database. A
                // changed DuploNr will then trigger list renumbering on the next save.
                ToolNr = tableJobDuplos.Rows[0].Field<int>("ToolNr");
                DuploNr = tableJobDuplos.Rows[0].Field<int>("DuploNr");
                return true;
            }
            limitedUsedJob = null;
            return false;
        }

        /// <summary>
        /// Moves the DuploOrtung box to a new location and place
        /// </summary>
        /// <param name="newLocationId">New location ID</param>
        /// <param name="newLocationPlaceId">New location place ID</param>
        public void Move(int newLocationId, int newLocationPlaceId)
        {
            // The current place becomes the previous one before being overwritten, and the move is
            // saved straight away through DBUpdate.
            PrevLoc = Convert.ToInt32(CurLoc);
            PrevPlace = CurPlace;

            CurLoc = newLocationId;
            CurPlace = newLocationPlaceId;
            DBUpdate();
        }

        /// <summary>
        /// Removes this DuploOrtung box from all JobDuplos
        /// </summary>
        public void RemoveFromAllJobs()
        {
            JobDuplos.RemoveToolDuploFromJobs(IDAsInt);
        }

        /// <summary>
        /// Removes this DuploOrtung box from a JobDuplos with a certain job
        /// </summary>
        /// <param name="jobId">Job</param>
        public void RemoveFromJob(long jobId)
        {
            JobDuplos.RemoveToolDuploFromJob(IDAsInt, Convert.ToInt32(jobId));
        }

        /// <summary>
        /// Replaces previous JobDuplos entries for a specific job with this DuploOrtung box.
        /// </summary>
        /// <param name="prevDuploId">Previous DuploOrtung box ID</param>
        /// <param name="jobId">Job</param>
        public void ReplaceJobDuplos(int prevDuploId, int jobId)
        {
            JobDuplos.ReplaceToolDuplosForJob(jobId, prevDuploId, IDAsInt);

            // This DuploOrtung box takes over the location of the replaced one
            int curLoc = WTDP.GetScalar($"SELECT CurLoc FROM ToolDuplos WHERE id = {prevDuploId}",0);
            // The replaced box's position is read before either row is updated. A missing or NULL
            // value becomes 0.
            int curPlace = WTDP.GetScalar($"SELECT CurPlace FROM ToolDuplos WHERE id = {prevDuploId}",0);
            // This box's stored position becomes its previous position. The in-memory CurLoc and
            // CurPlace are not changed and still hold the old values used by the next statement.
            WTDP.ExecuteNonQuery($"UPDATE ToolDuplos SET PrevLoc=CurLoc, PrevPlace=CurPlace, CurLoc={curLoc}, CurPlace={curPlace} WHERE Id = {ID}");

            // The replaced DuploOrtung box takes over the previous location of this one
            WTDP.ExecuteNonQuery($"UPDATE ToolDuplos SET PrevLoc=CurLoc, PrevPlace=CurPlace, CurLoc={this.CurLoc}" + (CurPlace.HasValue ? $", CurPlace = {CurPlace}" : ", CurPlace = NULL") + $" WHERE Id = {prevDuploId}");
        }

        /// <summary>
        /// Adds a link between this DuploOrtung box and a job
        /// </summary>
        /// <param name="jobId">Job ID</param>
        public void AddLinkJobDuplos(int jobId)
        {
            // Each call inserts a new link row; this method does not check for an existing link.
            JobDuplos jobDuplo = new() { JobId = jobId, DuploId = IDAsInt  };
            jobDuplo.DBInsert();
        }

        /// <summary>
        /// Clears origin data for old boxes
        /// </summary>
        protected void ClearOriginData()
        {
            // This clears origin data both on this box and on every box whose OriginId points to
            // it.
            WTDP.ExecuteNonQuery($"UPDATE ToolDuplos SET OriginId = NULL, OriginState = NULL WHERE  Id={ID} OR OriginId={ID};");
        }

        /// <summary>
        /// Unbinds this DuploOrtung box from a ToolListTool
        /// </summary>
        /// <param name="jobId">Job ID</param>
        protected void UnbindFromToolListTool(int jobId)
        {
            WTDP.ExecuteNonQuery($"UPDATE JobDuplos SET ToolListTool = NULL WHERE DuploId = {ID} AND JobId = {jobId}");
        }

        /// <summary>
        /// Determines the appropriate unload location for this DuploOrtung box
        /// </summary>
        /// <param name="targetPlaceId">Output parameter for target place ID</param>
        /// <param name="enforceUnloadingToRackForInUse">If true, forces unloading to rack even if the tool is in use. If false and the tool is in use, returns null to prevent unloading.</param>
        /// <returns>The target location, or null if no suitable location found</returns>
        public SimplestLocation GetUnloadLocation(out int? targetPlaceId, bool enforceUnloadingToRackForInUse = false)
        {
            // Assumes the current location and its parent are both loaded; a box whose CurLoc has
            // no row throws here. The parent of the current location is taken as the machine whose
            // racks and tool crib are searched.
            var parentLoc = LimitedCurLocation.UpLocation;

            // First, try to get the default unload location
            SimplestLocation targetLocation = GetDefaultUnloadLocation((int)parentLoc.LocationId, out targetPlaceId);

            // Check if we should use the default location
            if (
                 targetLocation == null || !targetLocation.HasSpaceLeft(LimitedTool.RealSizeAsInt.CeilingOdd()))
            {
                // Determine unload location based on tool state
                if (LimitedTool.StockState == StockStates.InUse && !enforceUnloadingToRackForInUse)
                {
                    // InUse tools should only go back to their default location
                    // Return null to indicate no suitable location found and block the unload
                    targetLocation = null; // Block unloading InUse tools to non-default locations
                }
                else if (LimitedTool.StockState == StockStates.ReadyForUse || LimitedTool.StockState == StockStates.InUse && enforceUnloadingToRackForInUse)
                {
                    // ReadyForUse tools can go to any stock location
                    targetLocation = GetFirstFreeUnloadLocationOfType((int)parentLoc.LocationId, LocationType.Stock, out targetPlaceId);
                    // Only the enforced path falls back to the tool crib; a ReadyForUse box with
                    // no free rack place returns null.
                    if(targetLocation == null && enforceUnloadingToRackForInUse)
                    {
                        targetLocation = parentLoc.LimitedToolCrib; // Fallback to ToolCrib if no stock location found
                    }
                }
                else
                {
                    // All other states go to ToolCrib
                    targetPlaceId = null;
                    targetLocation = parentLoc.LimitedToolCrib ?? new SimplestLocation(null, LocationBase.GetMinLocationIdOfLocationType(null, LocationType.ToolCrib));
                }
            }

            return targetLocation;
        }

        #endregion
    }
}
