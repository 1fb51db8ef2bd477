/*
 * Read-only entity for a LocationTypes row whose number doubles as a LocationType enum value. The
 * key property reads Nr as an int and casts it to the enum, and it writes the enum back as a long.
 * ToString shows the type name, the enum value and Name.
 */
using System;

using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("LocationTypes", "ID", KeyName = nameof(LocationTypeId))]
    public class LocationTypeEntity : WTReadOnlyEntity
    {
        private string _Name;

        [DBFieldLong]
        public LocationType LocationTypeId
        {
            get => ((LocationType)(int)Nr);
            set => Nr = Convert.ToInt64(value);
        }
        
        [DBFieldString]
        public string Name
        {
            get => _Name;
            set => SetField(ref _Name, value, nameof(Name));
        }

        public LocationTypeEntity() : base() { }
        public LocationTypeEntity(LocationType locationType) : base(null, Convert.ToInt64(locationType)) 
        { 
        }

        public override string ToString()
        {
            return $"{GetType().Name}({LocationTypeId})='{Name}'";
        }
    }
}
