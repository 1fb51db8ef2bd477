/*
 * Serves the commission selection list. It loads active commissions for the current site, keeps a
 * full list and a filtered visible list, and stores the chosen commission in the shared
 * Registry.ActiveCommissionID. GetModel highlights the commission already active in Registry.
 * FillData rebuilds both lists from the database, and FilterData narrows the visible list by
 * caption.
 */
using System;
using System.Data;
using System.Reflection;
using GalviDex.Business.Interfaces;
using GalviDex.Base;
using GalviDex.Base.Exceptions;
using GalviDex.Models;
using GalviDex.Platform.Logistics;
using System.Linq;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class CommissionSelectFacade : BaseBusinessFacade, IBookingService
    {
        #region IBaseService<CommissionSelectModel> Members

        public CommissionSelectModel GetModel()
        {
            var model = new CommissionSelectModel();

            if (Registry.ActiveCommissionID != null)
            {
                model.HighlightedCommissionId = Registry.ActiveCommissionID.Value;
            }

            return model;
        }

        public void FillData (CommissionSelectModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // The Commissions query receives the current site's WHERE clause; its parameters
            // select commissions in the Active state with account type Ordered.
            var sql = string.Format(LogisticsQueries.Commissions, WTEntities.Site.CurrentSiteSQLWhere(true));
            DataTable source;
            try
            {
                // The query runs before the lists are cleared, so if it throws, the previous items
                // stay in place; the exception is logged and rethrown.
                source = WTDP.FillDataTable(sql, new string[] { "@State", "@AccountToType" }, 
                    new object[] { WTEntities.CommissionStates.Active, WTEntities.WTAccountTypes.Ordered });
                
                // Clears both CommissionItems and VisibleCommissionItems before they are
                // filled again.
                model.CommissionItems.Clear();
                model.VisibleCommissionItems.Clear();
                foreach (DataRow row in source.Rows)
                {
                    model.CommissionItems.Add(Mapper.Map<DataRow, CommissionSelectModel.CommissionItem>(row));
                    // Visible items are the same instances as in CommissionItems, not copies.
                    model.VisibleCommissionItems.Add(model.CommissionItems.Last());
                }
            }
            catch (WTDataProviderException ex)
            {
                log.Debug("LogisticsQueries.Commissions failed within {0}:", GetType().Name);
                WTDebug.Exception2Console(ex);
                throw;
            }
        }

        public void SetActiveCommission (CommissionSelectModel model, int? commissionNumber)
        {
            model.HighlightedCommissionId = commissionNumber;
            // The model highlight and the Registry value change together; passing null clears
            // both.
            Registry.ActiveCommissionID = commissionNumber;
        }

        public void UnsetActiveCommission (CommissionSelectModel model)
        {
            SetActiveCommission(model, null);
        }

        #endregion

        #region IBookingService Members

        public void FilterData(CommissionSelectModel model)
        {
            model.VisibleCommissionItems.Clear();
            foreach (var item in model.CommissionItems)
            {
                // The match is case-sensitive and ordinal, e.g. "Ab" keeps "Abc" but not "abc"; an
                // empty FilterText keeps every item.
                if (item.Caption.Contains(model.FilterText))
                    model.VisibleCommissionItems.Add(item);
            }
        }

        #endregion

        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

}
