using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Kind of a location (Locations.LocationTypeId, LocationTypes.LocationTypeId).
    /// </summary>
    public enum LocationType
    {
        Undefined = 0,
        Stock = 1,
        ToolCrib = 2,
        Machine = 3
    }

    /// <summary>
    /// A place tools are kept at (table Locations): a machine, a tool crib, a stock (rack) or a
    /// section of one; locations form a tree through UpLocationId.
    /// </summary>
    [DBTable("Locations", "LocationId", KeyName = nameof(LocationId))]
    public abstract class LocationBase : WTEntity
    {
        [DBFieldLong(Autonumber = true, Copyable = false)]
        public long LocationId { get => _Nr; set => SetField(ref _Nr, value); }

        private string _Name;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        protected LocationBase(WTDataProvider wtdp = null, long locationId = 0) : base(wtdp, locationId) { }

        /// <summary>The lowest LocationId of the locations of the type; 0 when there is none.</summary>
        public static int GetMinLocationIdOfLocationType(WTDataProvider wtdp, LocationType locationType)
        {
            return (wtdp ?? WTDataProvider.GetDefaultInstance()).GetScalar<int>(
                "SELECT MIN(LocationId) FROM Locations WHERE LocationTypeId=@locationTypeId",
                new[] { "@locationTypeId" }, new object[] { (int)locationType }, 0);
        }

        public override string ToString() => $"{GetType().Name}({LocationId})='{Name}'";
    }

    /// <summary>
    /// A location with its id and name only.
    /// </summary>
    public class SimplestLocation : LocationBase
    {
        public SimplestLocation() : base(null, 0) { }

        public SimplestLocation(WTDataProvider wtdp, long locationId) : base(wtdp, locationId) { }

        /// <summary>
        /// Whether a tool of the size still fits: the sizes of the tool copies kept here (a size 0
        /// counting as 1) plus the new one must not exceed RealPlaces + Overload. A location without
        /// RealPlaces has no limit.
        /// </summary>
        public bool HasSpaceLeft(int toolSize)
        {
            using (DataTable dt = WTDP.FillDataTable(WTDP.GetQuery.S_LocationOccupiedSpaceInfo(), new[] { "@LocationId" }, new object[] { LocationId }))
            {
                if (dt.IsEmpty())
                    return false;
                int realPlaces = dt.FValue<int>("RealPlaces");
                return realPlaces <= 0 || dt.FValue<int>("TotalToolSize") + toolSize <= realPlaces + dt.FValue<int>("Overload");
            }
        }
    }

    /// <summary>
    /// A location with its parent and, for a machine, the stock (StorageLocationId) and the tool
    /// crib (ToolCribId) its tools are unloaded to.
    /// </summary>
    public class Location : LocationBase
    {
        private int? _UpLocationId;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? UpLocationId { get => _UpLocationId; set => SetField(ref _UpLocationId, value); }

        private int _LocationTypeId;
        [DBFieldInt]
        public int LocationTypeId { get => _LocationTypeId; set => SetField(ref _LocationTypeId, value); }

        public LocationType LocationType => (LocationType)LocationTypeId;

        private int? _StorageLocationId;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? StorageLocationId { get => _StorageLocationId; set => SetField(ref _StorageLocationId, value); }

        private int? _ToolCribId;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? ToolCribId { get => _ToolCribId; set => SetField(ref _ToolCribId, value); }

        private Location _UpLocation;
        public Location UpLocation => GetReferencedEntity(UpLocationId, ref _UpLocation);

        private SimplestLocation _LimitedToolCrib;
        public SimplestLocation LimitedToolCrib => GetReferencedEntity(ToolCribId, ref _LimitedToolCrib, loc => (SimplestLocation)loc.FillSomeData(nameof(Name)));

        public Location() : base(null, 0) { }

        public Location(WTDataProvider wtdp, long locationId) : base(wtdp, locationId) { }
    }

    /// <summary>
    /// A place of a location (table LocationPlaces), addressed by up to three dimensions (e.g.
    /// shelf, row, column), optionally reserved for a tool (DefTool) or one copy of it (DefDuploNr).
    /// </summary>
    [DBTable("LocationPlaces", "Id", KeyName = nameof(Id))]
    [EntityContext(EntityContext.LocationPlace)]
    public class LocationPlace : WTEntity
    {
        [DBFieldLong(Autonumber = true, Copyable = false)]
        public long Id { get => _Nr; set => SetField(ref _Nr, value); }

        private int _LocationId;
        [DBFieldInt]
        public int LocationId { get => _LocationId; set => SetField(ref _LocationId, value); }

        private string _Name;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        private int _Dim1, _Dim2, _Dim3;
        [DBFieldInt]
        public int Dim1 { get => _Dim1; set => SetField(ref _Dim1, value); }
        [DBFieldInt]
        public int Dim2 { get => _Dim2; set => SetField(ref _Dim2, value); }
        [DBFieldInt]
        public int Dim3 { get => _Dim3; set => SetField(ref _Dim3, value); }

        private int? _DefTool;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? DefTool { get => _DefTool; set => SetField(ref _DefTool, value); }

        private int? _DefDuploNr;
        [DBFieldNullableInt(DefaultValue = null)]
        public int? DefDuploNr { get => _DefDuploNr; set => SetField(ref _DefDuploNr, value); }

        public LocationPlace() : base(null, 0) { }

        public LocationPlace(WTDataProvider wtdp, long id) : base(wtdp, id) { }
    }
}
