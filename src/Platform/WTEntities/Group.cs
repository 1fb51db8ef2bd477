/*
 * Defines the Groups table entities. GroupBase holds the name and remark fields that every variant
 * shares; Group adds a parent GroupID, a slot position, flags and a picture; ListableGroup adds an
 * owner description for lists. Free positions are offered from 1 to 100 for top-level groups and
 * from 1 to 10 inside a parent. A static cache of occupied (GroupID, Pos) pairs backs those
 * lookups: it is loaded from the database once and patched by ReplaceCachedGroupPos. Each list
 * class supplies one SQL query: all groups with their owner, top-level groups, one owner's upper
 * groups, or one ten-slot page of a subtree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using GalviDex.Base;
using GalviDex.Platform.Miniframework;

using static GalviDex.Platform.Miniframework.FormManagerFrame.FormNavTabSet;

namespace GalviDex.Platform.WTEntities
{

    [EntityContext(EntityContext.Group)]
    [DBTable("Groups", "ID", KeyName = nameof(ID))]
    public class GroupBase : FKOwner
    {
        string _Name1;
        string _Name2;
        string _Rem1;
        string _Rem2;

        [DBFieldString]
        public string Name1
        {
            get => _Name1;
            set => SetField(ref _Name1, value, nameof(Name1));
        }

        /// <summary>
        /// Name and Name1 share the _Name1 field, but Name passes "Name" rather than "Name1" to
        /// SetField.
        /// </summary>
        public override string Name
        {
            get { return _Name1; }
            set { SetField(ref _Name1, value, nameof(Name)); }
        }

        [DBFieldString]
        public string Name2
        {
            get => _Name2;
            set => SetField(ref _Name2, value, nameof(Name2));
        }

        [DBFieldString]
        public string Rem1
        {
            get => _Rem1;
            set => SetField(ref _Rem1, value, nameof(Rem1));
            }


        [DBFieldString]
        public string Rem2
        {
            get => _Rem2;
            set => SetField(ref _Rem2, value, nameof(Rem2));
            }

        /// <summary>
        /// Returns " - " plus s for a non-empty s, and an empty string for null or empty, so a
        /// missing part leaves no stray separator.
        /// </summary>
        string Pfx(string s)
        {
            return (!string.IsNullOrEmpty(s)) ? (" - " + s) : "";
        }

        /// <summary>
        /// Example: Name1 "Bolts", Name2 "M8", Rem1 null and Rem2 "zinc" give "Bolts - M8 - zinc".
        /// Name1 is never prefixed, and a null Name1 adds nothing to the concatenation.
        /// </summary>
        public string Descr => Name1 + Pfx(Name2) + Pfx(Rem1) + Pfx(Rem2);

        public GroupBase() : base() { }
        public GroupBase(WTDataProvider _wtdp = null, int id = 0) : base(_wtdp, id) { }

        /// <summary>
        /// Base fields load first, then the four text columns by property name, so the DataRow must
        /// have columns named Name1, Name2, Rem1 and Rem2.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);

            Name1 = WTDataProvider.GetFieldValue<string>(dr, nameof(Name1));
            Name2 = WTDataProvider.GetFieldValue<string>(dr, nameof(Name2));
            Rem1 = WTDataProvider.GetFieldValue<string>(dr, nameof(Rem1));
            Rem2 = WTDataProvider.GetFieldValue<string>(dr, nameof(Rem2));
        }

        /// <summary>
        /// Copies the identity, the texts and the owner number from a full Group; overrides add
        /// their own fields after calling this.
        /// </summary>
        public virtual void FillDataFromGroup(Group group)
        {
            ID = group.ID;
            Name1 = group.Name1;
            Name2 = group.Name2;
            Rem1 = group.Rem1;
            Rem2 = group.Rem2;
            OwnerNr = group.OwnerNr;
        }

        /// <summary>
        /// Every read runs a COUNT query joining Parts to this group's ID, with 0 passed to
        /// GetScalar as its default.
        /// </summary>
        public int AttachedPartsQuantity
        {
            get { return WTDP.GetScalar($"SELECT COUNT(Parts.ID) AS AttachedParts FROM Groups INNER JOIN Parts ON Parts.GroupID=Groups.ID WHERE Groups.ID={ID}", 0); }
        }

        public override string ToString()
        {
            return $"{base.ToString()}, Name1='{Name1}', Name2='{Name2}'";
        }

    }

    [DBTable("Groups", "ID", KeyName = nameof(ID))]
    public class Group : GroupBase, IUpdatableFromCat, IHasBLOBMember, ITempSettingBound, ISettingBound
    {
        private int? _GroupID;
		int _Pos;
		bool _Active;
		bool _UpperGroup;
		byte[] _Pic;


        /// <summary>
        /// A mutable reference-type pair. ReplaceCachedGroupPos sets Value on the element that
        /// First returns, which works only because the element is an object with a writable field;
        /// the read-only KeyValuePair struct would not allow it.
        /// </summary>
        private class KVPair<TKey,TValue>
        {
            public TKey Key;
            public TValue Value;
            public KVPair(TKey key, TValue value)
            {
                Key = key;
                Value = value;
            }
        }

        /// <summary>
        /// Static cache of every group's (GroupID, Pos), shared by all Group instances. It is null
        /// until the first GetAllAvailablePositions call and is replaced as a whole on refresh,
        /// while ReplaceCachedGroupPos edits its entries in place.
        /// </summary>
        static volatile List<KVPair<int?,int>> OccupiedPositionsList;

        [DBFieldNullableLong]
        public int? GroupID
		{
			get => _GroupID;
			set => SetField<int?>(ref _GroupID, value, nameof(GroupID));
		}

		/// <summary>
		/// Maps the nullable GroupID to an int, with 0 standing for null both ways: a null GroupID
		/// reads as 0, setting 0 stores null, and setting 7 stores 7.
		/// </summary>
		public int IntGroupID
		{
			get => Convert.ToInt32(GroupID ?? 0);
			set
			{
				if (value == 0)
					GroupID = null;
				else
					GroupID = value;				
			}
		}
		
		[DBFieldInt(DefaultValue = 1, Copyable = false)]
		public int Pos
		{
			get => _Pos;
			set => SetField(ref _Pos, value, nameof(Pos));
		}

		[DBFieldBool]
		public bool Active
		{
			get => _Active;
			set => SetField(ref _Active, value, nameof(Active));
		}

		[DBFieldBool]
		public bool UpperGroup
		{
			get => _UpperGroup;
			set => SetField(ref _UpperGroup, value, nameof(UpperGroup));
		}

		public event EventHandler<ValueEventArgs<byte[]>> PicChanged;

		/// <summary>
		/// PicChanged fires only when SetField reports a change, and it carries the newly stored
		/// array.
		/// </summary>
		[DBFieldBLOB]
		public byte[] Pic
		{
			get => _Pic;
			set
			{
				if (SetField(ref _Pic, value, nameof(Pic)))
				{
					PicChanged?.Invoke(this,
						new ValueEventArgs<byte[]>(_Pic));
				}
			}
		}

		public Group() : base() { }
        public Group(WTDataProvider _wtdp = null, int id = 0) : base(_wtdp, id) { }

		public override void FillDataFromSource(DataRow dr)
		{
			base.FillDataFromSource(dr);

			// Pic is assigned through its setter, so PicChanged can also fire while a row is being
			// loaded.
			Pic = WTDataProvider.GetFieldValue<byte[]>(dr, nameof(Pic));
			Pos = WTDataProvider.GetFieldValue<int>(dr, nameof(Pos));
			GroupID = WTDataProvider.GetFieldValue<int?>(dr, nameof(GroupID));
			Active = WTDataProvider.GetFieldValue<bool>(dr, nameof(Active));
			UpperGroup = WTDataProvider.GetFieldValue<bool>(dr, nameof(UpperGroup));
		}

        /// <summary>
        /// Base preparation runs first, then SetKeyValue, then OName is taken from the owner
        /// object. Pos is marked Copyable = false in its field attribute.
        /// </summary>
        public override void PrepareThisForCopy()
        {
			base.PrepareThisForCopy();
			SetKeyValue();
			OName = owner.OName;
        }

        #region static positions availability

        const string all_groups_positions_query = "SELECT GroupID, Pos FROM Groups ORDER BY GroupID, Pos;";

        /// <summary>
        /// Moves the cached pair matching GroupID and oldPos to newPos without touching the
        /// database. The cache must already be loaded and hold that pair: First throws when nothing
        /// matches, and a null list throws as well.
        /// </summary>
        public static void ReplaceCachedGroupPos(int? GroupID, int oldPos, int newPos)
        {
            OccupiedPositionsList
                .First(kv => (kv.Key == GroupID) && (kv.Value == oldPos))
                .Value = newPos;
        }

        /// <summary>
        /// Passes this group's own GroupID and Pos, so its current slot stays among the offered
        /// ones.
        /// </summary>
        public List<TypeWrapper<int>> GetAvailablePositions(bool refreshFromDB = false)
        {
            return GetAllAvailablePositions(GroupID, refreshFromDB, Pos);
        }

        public static List<TypeWrapper<int>> GetAllAvailablePositions(int? groupID = default(int?), bool refreshFromDB = false, int? pos = default(int?))
        {
            // Reloads when asked to, or when the cache has never been filled. The Pos column is
            // read as a short and widened to int.
            if (refreshFromDB || (OccupiedPositionsList == null))
            {
                var gg = WTDataProvider.GetDefaultInstance().FillDataTable(all_groups_positions_query).AsEnumerable();
                OccupiedPositionsList = gg.Select(dr => 
                            new KVPair<int?,int>(dr.Field<int?>(nameof(GroupID)),
                                                 dr.Field<short>(nameof(Pos)))).ToList();
            }

            // Takes the occupied slots of the requested parent and removes the caller's own pos
            // when given, since Range(pos, 1) is the single value pos.
            var occupiedpos = OccupiedPositionsList.Where(kv => kv.Key == groupID).Select(kv => kv.Value); 
            IOrderedEnumerable<int> excludedPos = occupiedpos.Except((pos == null) ? Enumerable.Empty<int>() : Enumerable.Range(pos ?? 1, 1))
                                                .OrderBy(e => e);
            // Top-level groups (null parent) get slots 1 to 100, subgroups 1 to 10. Example:
            // groupID 5 with cached positions 2, 4 and 7 and pos 4 excludes 2 and 7, so the result
            // is 1, 3, 4, 5, 6, 8, 9, 10.
            IEnumerable<int> origpos = Enumerable.Range(1, (groupID == null) ? 100 : 10);

            return TypeWrapper<int>.WrapList(origpos.Except(excludedPos));  
        }

        /// <summary>
        /// The query yields a row for each Pos value held by more than one top-level group, and the
        /// result is the negation of ScalarExists on it.
        /// </summary>
        public static bool IsPosIntegrityOK()
        {
            return !WTDataBound.GetWTDataProvider().ScalarExists($"SELECT COUNT(Pos) FROM Groups WHERE (GroupID Is NULL) GROUP BY Pos HAVING COUNT(Pos) > 1;");
        }

        #endregion

        #region static subtrees functions

		/// <summary>
		/// Highest Pos among the children of subtreeID, or among top-level groups when it is null,
		/// with 0 as the GetScalar default.
		/// </summary>
		public static int GetMaxPosForSubtree(int? subtreeID)
		{
			return WTDataBound.GetWTDataProvider().GetScalar("SELECT Max(Pos) FROM Groups WHERE " + ListQueryFilter(subtreeID) + ";", 0);
		}

        /// <summary>
        /// Looks for any group under groupId whose Pos falls in 1 to 10, the subgroup slot range.
        /// </summary>
        public static bool HasSubgroups(int? groupId)
        {
            return WTDataBound.GetWTDataProvider().ScalarExists($"SELECT TOP 1 Groups.{nameof(Group.ID)} FROM Groups WHERE (({nameof(Pos)} BETWEEN 1 AND 10) AND ({ListQueryFilter(groupId)}));");
        }
        
        /// <summary>
        /// A null parent must become IS NULL, because a SQL comparison with NULL using = never
        /// matches a row.
        /// </summary>
        public static string ListQueryFilter(int? subtreeID)
		{
			return subtreeID == null ? "GroupID IS NULL" : $"GroupID = {subtreeID}";
		}

		#endregion

        #region IUpdatable implementation

        /// <summary>
        /// The new instance is built on the wtdp argument.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue) => new Group(wtdp, keyvalue);

        /// <summary>
        /// Catalog loading is the same as a full row load, base fields included.
        /// </summary>
        public void FillDataFromCatalog(DataRow dr)
        {
			FillDataFromSource(dr);
        }

        /// <summary>
        /// Replaces content fields only; the base class's identity and owner fields are not read
        /// from the row. GroupID is set before Pos so that GetMaxPosForSubtree searches the new
        /// parent.
        /// </summary>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
			Name1 = WTDataProvider.GetFieldValue<string>(dr, nameof(Name1));
			Name2 = WTDataProvider.GetFieldValue<string>(dr, nameof(Name2));
			Rem1 = WTDataProvider.GetFieldValue<string>(dr, nameof(Rem1));
			Rem2 = WTDataProvider.GetFieldValue<string>(dr, nameof(Rem2));

			GroupID = WTDataProvider.GetFieldValue<int?>(dr, nameof(GroupID));
			
			Active = WTDataProvider.GetFieldValue<bool>(dr, nameof(Active));
			Pic = WTDataProvider.GetFieldValue<byte[]>(dr, nameof(Pic));
			UpperGroup = WTDataProvider.GetFieldValue<bool>(dr, nameof(UpperGroup));

			// With a null catalog Pos, a group whose Pos is 0 keeps 0; any other group takes the
			// subtree's current maximum. Example: Pos 3 and a new GroupID 12 whose children reach
			// Pos 6 make Pos 6.
			if (dr[nameof(Pos)] == DBNull.Value)
			{
				if (Pos != 0) // i.e. there's an actual group from which merging with catalog
					Pos = GetMaxPosForSubtree(GroupID);
			}
			else
				Pos = WTDataProvider.GetFieldValue<int>(dr, nameof(Pos));
        }
        #endregion

        public override string ToString()
        {
			return $"{base.ToString()}, Pos={Pos}";
        }

		public string SettingName()
		{
			return "ActiveGroupID";
		}
	}

	/// <summary>
	/// List-row form of a group: it keeps Active and UpperGroup but has no position or picture.
	/// OwnerDescription comes from its own column or from the group's owner.
	/// </summary>
	public class ListableGroup : GroupBase
    {
		string _OwnerDescription;
		bool _Active;
		bool _UpperGroup;

		public string OwnerDescription
		{
			get => _OwnerDescription;
			set => SetField(ref _OwnerDescription, value, nameof(OwnerDescription));
		}

		[DBFieldBool]
		public bool Active
		{
			get => _Active;
			set => SetField(ref _Active, value, nameof(Active));
		}

		[DBFieldBool]
		public bool UpperGroup
		{
			get => _UpperGroup;
			set => SetField(ref _UpperGroup, value, nameof(UpperGroup));
		}

		public ListableGroup() : base() { }
        public ListableGroup(WTDataProvider _wtdp = null, int id = 0) : base(_wtdp, id) { }

		public override void FillDataFromSource(DataRow dr)
		{
			base.FillDataFromSource(dr);

			Active = WTDataProvider.GetFieldValue<bool>(dr, nameof(Active));
			UpperGroup = WTDataProvider.GetFieldValue<bool>(dr, nameof(UpperGroup));
			OwnerDescription = WTDataProvider.GetFieldValue<string>(dr, nameof(OwnerDescription));
		}

		public override void FillDataFromGroup(Group group)
		{
			base.FillDataFromGroup(group);
			Active = group.Active;
			UpperGroup = group.UpperGroup;
            OwnerDescription = group.owner.Description;
        }
	}

    /// <summary>
    /// The inner join with Owner leaves out groups that have no matching Owner row; results are
    /// sorted by Name1, then Name2.
    /// </summary>
    public class AllGroups : WTDataBoundList<ListableGroup>
    {
        public AllGroups(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery()
        {
            return @"SELECT Groups.ID, Groups.Nr As Nr, Groups.Name1, Groups.Name2, Owner.Description AS OwnerDescription, Groups.Rem1, Groups.Rem2, Groups.Active, Groups.UpperGroup, Groups.OwnerNr, Owner.OName AS OName FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1, Name2;";
        }
		
		/// <summary>
		/// Scans the loaded items in order and returns null when none has the ID.
		/// </summary>
		public ListableGroup GetItemByID(int id)
		{
			foreach (var group in this)
			{
				if (group.ID == id)
					return group;
			}

			return null;
        }
    }

	/// <summary>
	/// Top-level groups (GroupID null) sorted by Pos, with an empty OName column added to each row.
	/// </summary>
	public class UpperGroups : WTDataBoundList<Group>
    {
		public UpperGroups(WTDataProvider wtdp) : base(wtdp) { }

		protected override string GetQuery()
		{
			return "SELECT Groups.*, '' AS OName FROM Groups WHERE GroupID IS NULL ORDER BY Pos;";
		}
	}

	public class OwnerGroups : WTDataBoundList<GroupBase>
    {
        
		/// <summary>
		/// Owner number that GetQuery filters on.
		/// </summary>
		public int ParentId { get; set; }

		public OwnerGroups(WTDataProvider wtdp = null, int ownerNr = 0) : base(wtdp)
        {
            ParentId = ownerNr;
        }

		/// <summary>
		/// Keeps only the owner's groups whose UpperGroup is nonzero.
		/// </summary>
		protected override string GetQuery()
		{
			return $"SELECT ID, Nr, Name1, Name2, Rem1, Rem2, OwnerNr, '' AS OName FROM {ItemTableName}  WHERE ((OwnerNr={ParentId}) And (UpperGroup<>0)) ORDER BY Name1, Name2;";
        }

		/// <summary>
		/// After loading, appends the instance from GetItemInstance, then removes every item whose
		/// ID equals excludeID. The removal comes after the append and is skipped when excludeID is
		/// 0.
		/// </summary>
		public void Load(int parentId, int excludeID = 0)
        {
			ParentId = parentId;
			Load();
			Add(GetItemInstance());
			if (excludeID != 0)
				RemoveAll(g => g.ID == excludeID);
        }
    }

	/// <summary>
	/// page is zero-based: page 0 covers Pos 1 to 10 and page 2 covers Pos 21 to 30, inside the
	/// subtree chosen by ListQueryFilter.
	/// </summary>
	public class PageOfGroups : WTDataBoundList<Group>
    {
		int? groupId { get; set; }
		int page { get; set; }

		public PageOfGroups(WTDataProvider wtdp, int? groupID, int pageNr) : base(wtdp)
        {
			page = pageNr;
			groupId = groupID;
        }

		public PageOfGroups(int? groupID, int pageNr) : base(null)
        {
			page = pageNr;
			groupId = groupID;
        }

		protected override string GetQuery()
		{
            var filter = Group.ListQueryFilter(groupId);

            // Sorting by Name1, Name2 and ID after Pos fixes the order when several groups share a
            // Pos.
            return $"SELECT TOP 10 Groups.*, '' AS OName FROM {ItemTableName} WHERE ((Pos BETWEEN {page * 10 + 1} AND {page * 10 + 10}) AND ({filter})) ORDER BY Pos, Name1, Name2, ID;";
		}

		/// <summary>
		/// First group at pos in list order, or null when there is none; GetAllGroupsByPos returns
		/// every group that shares it.
		/// </summary>
		public Group GetGroupByPos(int pos)
        {
			return this.FirstOrDefault(gr => gr.Pos == pos);
        }

		public List<Group> GetAllGroupsByPos(int pos)
        {
			return this.Where(gr => gr.Pos == pos).ToList();
        }

		/// <summary>
		/// Keeps groups with Pos from startPos to endPos inclusive, in list order, and then takes
		/// at most quantity of them.
		/// </summary>
		public List<Group> GetInterval(int startPos, int endPos, int quantity)
        {
			return this.Where(gr => (gr.Pos <= endPos) && (gr.Pos >= startPos)).Take(quantity).ToList();
        }
	}
}
