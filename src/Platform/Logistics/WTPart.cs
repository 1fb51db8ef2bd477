using System.Collections.Generic;
using System.Data;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Logistics
{
    /// <summary>
    /// A bit staticized wrapper around WTEntities.ActionPart: a part with its stock data at the
    /// current site.
    /// </summary>
    public class WTPart
    {
        public ActionPart CurrentPart { get; set; }

        private WTDataProvider WTDP => DrabeRel.WTDP;

        public WTPart()
        {
            CurrentPart = new ActionPart(WTDP, Site.CurrentNr, 0);
        }

        /// <summary>
        /// Loads the part with the ID; a part without stock data at the current site gets them
        /// added. False when there is no such part.
        /// </summary>
        public bool Load(int partId)
        {
            CurrentPart = new ActionPart(WTDP, Site.CurrentNr, partId);
            if (CurrentPart.Exists(true))
                return true;
            if (!WTEntity.RecordExists<Part>(partId))
                return false;
            CurrentPart.DBInsert();
            CurrentPart.Loaded = true;
            return true;
        }

        public bool LoadUNr(int uNr)
        {
            CurrentPart = new ActionPart(WTDP, Site.CurrentNr, 0) { UNr = uNr };
            return CurrentPart.LoadByUNr();
        }

        public bool LoadUID(string uid)
        {
            CurrentPart = new ActionPart(WTDP, Site.CurrentNr, 0) { UID = uid };
            return CurrentPart.LoadByUID();
        }

        /// <summary>
        /// Amount of the part still to be delivered at the current site: the Debit of the active
        /// purchases on commissions.
        /// </summary>
        public int Ordered()
        {
            return WTDP.GetScalar<int>("SELECT SUM(Actions.Debit) FROM (Actions INNER JOIN Accounts ON Actions.AccountNrFrom=Accounts.Nr) " +
                "INNER JOIN Commissions ON Commissions.Nr = Actions.CommissionNr " +
                "WHERE Actions.ActionTypeNr=@actionTypeNr AND Actions.PartID=@partId AND Actions.State=@state AND Accounts.SiteNr=@siteNr",
                new[] { "@actionTypeNr", "@partId", "@state", "@siteNr" },
                new object[] { (int)WTActionTypes.Purchase, CurrentPart.PartID, (short)WTActionStates.Active, CurrentPart.SiteNr }, 0);
        }

        /// <summary>The actions of the type booked for the part, the latest last.</summary>
        public IEnumerable<ActionBase> GetLastSimilarActions(int actionTypeNr)
        {
            var actions = new WTActions(ActionDirection.ToAccount);
            actions.ConditionAdd($"PartID={CurrentPart.PartID}");
            actions.ConditionAdd($"ActionTypeNr={actionTypeNr}");
            actions.Load();
            return actions.OrderBy(action => action.DateStart).ThenBy(action => action.Nr).ToList();
        }
    }
}
