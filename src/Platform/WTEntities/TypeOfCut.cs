/*
 * Cut-type lookup rows: TypeOfCut maps its Name property to the TypeOfCut column, and TypeOfCuts
 * loads every row ordered by Nr.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("TypeOfCut", "ID", KeyName = "Nr")]
    public class TypeOfCut : WTEntity
    {
        public TypeOfCut() : base() { }
        public TypeOfCut(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        private string _Name;

        [DBFieldString(DBFieldName = "TypeOfCut")]
        public string Name { get { return _Name; } set { SetField(ref _Name, value); } }

        public override string ToString()
        {
            return $"TypeOfCut instance: Nr={Nr}, Name='{Name}'";
        }

        /// <summary>
        /// Fills only Name, from the row's TypeOfCut column; Nr is not read here.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            Name = WTDataProvider.GetFieldValue<string>(dr, "TypeOfCut");
        }
    }

    public class TypeOfCuts : EntitiesList<TypeOfCut>
    {
        public TypeOfCuts(WTDataProvider wtdp) : base(wtdp) { }
        protected override string GetQuery()
        {
            return "SELECT * FROM TypeOfCut ORDER BY Nr;";
        }
    }
}
