/*
 * Stores one link between an NC object type and an NC verb, together with a Parameter string, in
 * the NCObjectTypeVerbs table. The static lookup finds the link's Nr for a type/verb pair and
 * returns the link fully loaded.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("NCObjectTypeVerbs", "ID", KeyName = "Nr")]
    public class NCObjectTypeVerb : WTAutoNrEntity
    {
        private int _NCObjectTypeNr;
        [DBFieldInt]
        public int NCObjectTypeNr
        {
            get { return this._NCObjectTypeNr; }
            set { this.SetField<int>(ref _NCObjectTypeNr, value, "NCObjectTypeNr"); }
        }

        private int _NCObjectVerbNr;
        [DBFieldInt]
        public int NCObjectVerbNr
        {
            get { return this._NCObjectVerbNr; }
            set { this.SetField<int>(ref _NCObjectVerbNr, value, "NCObjectVerbNr"); }
        }

        private string _Parameter;
        [DBFieldString]
        public string Parameter
        {
            get { return this._Parameter; }
            set { this.SetField<string>(ref _Parameter, value, "Parameter"); }
        }

        public NCObjectTypeVerb() : base() { }

        /// <summary>
        /// Only the key is set; the other columns stay at their defaults until FillData loads them.
        /// </summary>
        public NCObjectTypeVerb(WTDataProvider _wtdp, int otvID) : base(_wtdp)
        {
            this.Nr = otvID;
        }

        /// <summary>
        /// The SQL comes from the query builder of the static WTDataProvider.WTDP instance, while
        /// execution uses the wtdp argument. A null scalar means no link exists and yields null;
        /// otherwise the found Nr is loaded with FillData(true) and the result cast with as.
        /// </summary>
        public static NCObjectTypeVerb GetOTVByObjectTypeAndVerb(WTDataProvider wtdp, int NCObjectTypeNr, int NCObjectVerbNr)
        {
            int? result = wtdp.GetScalar<int?>(WTDataProvider.WTDP.GetQuery.S_OTVByObjectTypeAndVerb(NCObjectTypeNr, NCObjectVerbNr));
            if (result.HasValue)
                return new NCObjectTypeVerb(wtdp, result.Value).FillData(true) as NCObjectTypeVerb;
            else
                return null;
        }
    }       
}
