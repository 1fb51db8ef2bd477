/*
 * Maps rows of the CoolentTypes table to CoolentType entities, whose Name is stored in the
 * CoolentType column. CoolentTypes loads every row, ordered by Nr.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("CoolentTypes", "ID", KeyName = "Nr")]
    public class CoolentType : WTAutoNrEntity
    {
        private string _Name;

        [DBFieldString(DBFieldName = "CoolentType")]
        public string Name
        {
            get { return this._Name; }
            set { this.SetField<string>(ref this._Name, value, "Name"); }
        }

        public string CoolentName
        {
            // Display form: an empty name shows as "-". A null name comes back as null, because
            // only the empty string is compared.
            get { return (this._Name == "") ? "-" : this._Name; }
        }

        public CoolentType() : base() { }

        public CoolentType(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        public override string ToString()
        {
            return string.Format("CoolentType instance: Nr={0}, Name='{1}'", this.Nr, this.Name);
        }

        public override void FillDataFromSource(DataRow dr)
        {
            // Fills Name from the same CoolentType column that the Name attribute maps.
            this.Name = WTDataProvider.GetFieldValue<string>(dr, "CoolentType");
        }
    }

    public class CoolentTypes : EntitiesList<CoolentType>
    {
        public CoolentTypes(WTDataProvider wtdp)
            : base(wtdp) { }

        protected override string GetQuery()
        {
            return "SELECT * FROM CoolentTypes ORDER BY Nr;";
        }
    }
}
