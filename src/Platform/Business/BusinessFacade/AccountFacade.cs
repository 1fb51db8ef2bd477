/*
 * Supports account screens: it builds account pick lists, balance views per account and per part,
 * statement transaction lists, and the load and save cycle of the currently active action. Choices
 * such as the selected account, active action, action type and role action account live in the
 * shared Registry, so the Set methods must run before the getters and loaders that read them. Data
 * comes from SQL text assembled here, with filters joined by AND or OR plus the current site
 * condition, run through the WTDP data provider, and AutoMapper turns each DataRow or entity into
 * a view-model item. LoadAction and UpdateAction share one flag that makes both return early while
 * an update runs.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared.Tools;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class AccountFacade : BaseBusinessFacade, IAccountService
    {
        /// <summary>
        /// Static logger for the class, used when the inventory query fails.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private AddressService _addressService;
        private AddressHandler _addressHandler;
        /// <summary>
        /// True only while UpdateAction runs; during that time LoadAction and any nested
        /// UpdateAction return at once without reading or writing the action.
        /// </summary>
        private bool skipActionChangeProcessing;

        public AccountFacade(AddressService addressService, AddressHandler addressHandler)
        {
            _addressHandler = addressHandler;
            _addressService = addressService;
        }

        private BindingList<SelectListItem> GetAccountList(string filter = "")
        {
            // A non-empty filter gets " AND " appended so it can be joined to the site condition,
            // e.g. "Type=1" becomes "Type=1 AND " followed by the site text; an empty filter
            // leaves only the site condition.
            filter += (filter.Length > 0) ? " AND " : "";

            // Runs the Accounts query with the combined condition in its placeholder and maps
            // every row to a SelectListItem, in the order the rows are returned.
            DataTable tbl = DrabeRel.WTDP.FillDataTable(string.Format(LogisticsQueries.Accounts,
                                                              filter + Platform.WTEntities.Site.CurrentSiteSQLWhere(false)));
            BindingList<SelectListItem> result = new BindingList<SelectListItem>();
            foreach (DataRow row in tbl.Rows)
            {
                result.Add(Mapper.Map<DataRow, SelectListItem>(row));
            }

            return result;
        }

        #region account balance

        /// <summary>
        /// Builds the balance screen's starting state: the account choices, optionally filtered,
        /// and the Registry's selected account preselected if one is stored; otherwise
        /// SelectedAccount keeps its default.
        /// </summary>
        public AccountBalanceModel GetAccountBalanceModel(string filter = "")
        {
            AccountBalanceModel accountBalanceModel = new AccountBalanceModel();
            accountBalanceModel.AccountItems = GetAccountList(filter);
            if (Registry.SelectedAccountID.HasValue)
                accountBalanceModel.SelectedAccount = Registry.SelectedAccountID.Value;

            return accountBalanceModel;
        }

        /// <summary>
        /// Reloads model.InventoryItems for the selected account; with no selected account the list
        /// is left as it was, and a null model throws ArgumentNullException.
        /// </summary>
        public void FillData(AccountBalanceModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            if (model.SelectedAccount != null)
            {
                string q = LogisticsQueries.AccountBalance_InventoryItems;
                // The account is loaded first because its type decides the query: an Ordered
                // account puts "AND State = 2 " into the second placeholder, any other type an
                // empty string, and the site condition fills the third.
                Account account = new Account { Nr = model.SelectedAccount.Value };
                account.FillData(false);
                bool applyOrderCondition = account.AccountType == Platform.WTEntities.WTAccountTypes.Ordered;
                string queryString = string.Format(q, model.SelectedAccount,
                                                   applyOrderCondition ? "AND State = 2 " : string.Empty,
                                                   Platform.WTEntities.Site.CurrentSiteSQLWhere(true));
                // fill inventory items
                try
                {
                    // Clearing happens before the query runs, so if the query throws the list
                    // stays empty.
                    model.InventoryItems.Clear();
                    model.InventoryItems.AddRange(WTDP.FillDataTable(queryString).AsEnumerable().Select(Mapper.Map<DataRow, AccountBalanceModel.InventoryItem>));
                }
                catch (WTDataProviderException ecp)
                {
                    // Data provider failures are logged and written to the console, then rethrown
                    // unchanged so the caller still sees the exception.
                    log.Debug("LogisticsQueries.AccountBalance_InventoryItems failed within {0}:", this.GetType().Name);
                    WTDebug.Exception2Console(ecp);
                    throw;
                }
            }
        }

        #endregion account balance

        /// <summary>
        /// GetAccountBalanceModel and GetAccountStatementModel read this Registry value as the
        /// preselected account.
        /// </summary>
        public void SetActiveAccount(int id)
        {
            Registry.SelectedAccountID = id;
        }

        /// <summary>
        /// Fills the per-part balance view when FilterText is not blank; blank text changes
        /// nothing. If no part matches, message 191 is added to ExMessages and the table is left
        /// untouched.
        /// </summary>
        public void UpdateViewModel(AccountBalancePartModel model)
        {
            if (model == null)
            {
                model = new AccountBalancePartModel();
            }
            
            WTDataProvider dp = DrabeRel.WTDP;
            WTPart part = new WTPart();
            Account account = new Account();
            WTAccount accounting = new WTAccount();

            if (!string.IsNullOrWhiteSpace(model.FilterText))
            {
                // The UNr lookup runs only after the UID lookup fails and the text parses as an
                // integer, e.g. "1234" not found as a UID is then tried as UNr 1234.
                if (part.LoadUID(model.FilterText) || (int.TryParse(model.FilterText, out int i) && part.LoadUNr(i)))
                {
                    // On a match, the part's data is mapped onto the model and every account of
                    // types 2 and 1 for the site is checked in caption order.
                    string query = dp.GetQuery.S_AccountNumbersForTypeOrderedByCaption(Platform.WTEntities.Site.CurrentSiteSQLWhere(true), new int[] { 2, 1 });
                    DataTable dt = dp.FillDataTable(query);

                    Mapper.Map(part.CurrentPart, model);
                    model.TableItems.Clear();
                    foreach (DataRow r in dt.Rows)
                    {
                        // One Account and one WTAccount are reused for all rows; Nr is set and
                        // FillData called again before each balance is read.
                        account.Nr = long.Parse(r["Nr"].ToString());
                        account.FillData(false);
                        accounting.CurrentAccount = account;
                        int balance = accounting.Balance(part.CurrentPart.ID);
                        // Accounts with a balance of 0 are skipped; positive and negative balances
                        // both become rows.
                        if (balance != 0)
                        {
                            AccountBalancePartItemModel item = Mapper.Map<Account, AccountBalancePartItemModel>(account);
                            item.AccountBalance = balance;
                            model.TableItems.Add(item);
                        }
                    }
                }
                else
                {
                    model.ExMessages.Add(DrabeRel.WTLang.GetMsg(191));
                }
            }
		}

        public void ResetModel(AccountBalancePartModel model)
        {
            model.ExMessages.Clear();
            model.FilterText = "";
            model.TableItems.Clear();
            model.UClass = null;
            model.UNr = 0;
            model.InitialPartId = null;
        }

        /// <summary>
        /// Derives the filter from InitialPartId, which must have a value since .Value is read
        /// directly. If the loaded ActionPart has a UClass, its UNr (or an empty string) becomes
        /// FilterText and the UClass is copied, ready for UpdateViewModel.
        /// </summary>
        public void UpdateByInitialPartId(AccountBalancePartModel model)
        {
            if (model == null)
                model = new AccountBalancePartModel();
            ActionPart action = new ActionPart(DrabeRel.WTDP, Platform.WTEntities.Site.CurrentNr, model.InitialPartId.Value);
            if (action != null && action.UClass.HasValue)
            {
                model.FilterText = action.UNr.HasValue ? action.UNr.ToString() : "";
                model.UClass = action.UClass.Value;
            }
        }

        /// <summary>
        /// SelectAll comes from the per-user selections, the account list carries only the site
        /// condition, the preselected account comes from the Registry, and OnlyActive starts true,
        /// so LoadTransactions first hides actions whose state is not above Done.
        /// </summary>
        public AccountStatementModel GetAccountStatementModel()
        {
            var result = new AccountStatementModel();

            result.SelectAll = AppUserSelections.GetInstance().SelAccountsAll;
            result.Accounts = GetAccountList();
            if (Registry.SelectedAccountID.HasValue)
                result.SelectedAccount = Registry.SelectedAccountID.Value;

            result.OnlyActive = true;

            return result;
        }

        /// <summary>
        /// LoadAction and UpdateAction act on this Registry value and both return early until one
        /// is set.
        /// </summary>
        public void SetActiveAction(int id)
        {
            Registry.ActiveActionID = id;
        }

        #region ActiveAction

        public int? GetActiveAction()
        {
            return Registry.ActiveActionID;
        }

        #endregion

        #region account statement

        /// <summary>
        /// Turns the statement options into condition parts joined with AND: OnlyActive keeps
        /// states numerically above Done, a single account matches either side of the transfer, and
        /// filter text matches a part UID and sometimes a UNr.
        /// </summary>
        public BindingList<AccountStatementItemModel> LoadTransactions(AccountStatementModel model)
        {
            List<string> allConditions = new List<string>();
            int filterInt = 0;
            List<string> filterConditions = new List<string>();
            
            if (model.OnlyActive)
                allConditions.Add("(State > " + ((int)ActionState.Done).ToString() + ")");

            if (!model.SelectAll)
                allConditions.Add("(AccountNrFrom = " + model.SelectedAccount + " OR (AccountNrTo =" + model.SelectedAccount + "))");

            if (!string.IsNullOrWhiteSpace(model.SelectFilter))
            {
                // filterIsInt is true only when the text parses but is not written in canonical
                // form: "007" parses to 7, "7" differs from "007", so no UNr condition is added;
                // "7" adds "Parts.UNr = 7"; "ab" does not parse and gets only the UID test.
                bool filterIsInt = Int32.TryParse(model.SelectFilter, out int n) && !n.ToString().Equals(model.SelectFilter);
                if (!filterIsInt && Int32.TryParse(model.SelectFilter, out filterInt))
                    filterConditions.Add("Parts.UNr = " + model.SelectFilter);

                // Single quotes are doubled to keep the text inside the SQL string literal; the
                // UID test is always added, so "7" yields "(Parts.UNr = 7 OR Parts.UID = '7')".
                filterConditions.Add("Parts.UID = '" + model.SelectFilter.Replace("'", "''") + "'");
                allConditions.Add("(" + string.Join(" OR ", filterConditions) + ")");
            }
            // With no option chosen the condition is empty and the overload below adds only the
            // site condition, if any.
            return LoadTransactions(string.Join(" AND ", allConditions));
        }

        private BindingList<AccountStatementItemModel> LoadTransactions(string filter)
        {
            string queryCondition = LogisticsQueries.AccountStatement_Transactions;
            // In multi-site mode a transaction counts for the site if either account belongs to
            // it; otherwise the site condition is empty.
            string multiSiteCondition = LanriNorApp.IsMultiSiteMode ? string.Format("(AccountsFrom.SiteNr={0} OR AccountsTo.SiteNr={0})", Platform.WTEntities.Site.CurrentNr) : "";

            string combinedFilter = string.IsNullOrEmpty(filter) ? multiSiteCondition : filter + (multiSiteCondition.Length == 0 ? "" : " AND " + multiSiteCondition);
            // The placeholder gets "WHERE " plus the combined condition, or an empty string when
            // nothing applies; e.g. "(State > n)" on site 3 in multi-site mode gives "WHERE (State
            // > n) AND (AccountsFrom.SiteNr=3 OR AccountsTo.SiteNr=3)".
            string queryCondExSapce = string.IsNullOrEmpty(combinedFilter) ? string.Format(queryCondition, string.Empty) : string.Format(queryCondition, ("WHERE " + combinedFilter));

            return new BindingList<AccountStatementItemModel>(
                DrabeRel.WTDP.FillDataTable(queryCondExSapce).AsEnumerable().Select(Mapper.Map<DataRow, AccountStatementItemModel>).ToList()
            );
        }

        #endregion account statement

        /// <summary>
        /// Finds the part by model.UNr and sets model.MID to the MID of the newest action (latest
        /// DateStart) for that part and model.AddressNr; if the part or any such action is missing,
        /// the model is left unchanged.
        /// </summary>
        public void UpdateMID(ActionModel model)
        {
            ActionPart part = new ActionPart(DrabeRel.WTDP, 0, 0);
            part.UNr = model.UNr;
            if (!part.LoadByUNr()) return;
            string query = "SELECT MID FROM Actions WHERE Actions.PartID=" + part.ID.ToString() + " AND Actions.AddressNr=" + model.AddressNr.ToString() + " ORDER BY Actions.DateStart DESC;";
            DataTable dt = DrabeRel.WTDP.FillDataTable(query);
            if (dt.Rows.Count == 0) return;
            model.MID = WTDataProvider.GetFieldValue<string>(dt.Rows[0], "MID");
        }

        #region action action

        /// <summary>
        /// Load data of currently active action into model.
        /// </summary>
        public ActionModel LoadAction(ActionModel model)
        {
            // Returns the model untouched, even a null one, while an update runs or when no active
            // action is set.
            if (skipActionChangeProcessing || GetActiveAction().HasValue == false)
                return model;

            if (model == null)
            {
                model = new ActionModel();
            }

            WTEntities.Action action = new Platform.WTEntities.Action(DrabeRel.WTDP, GetActiveAction().Value);
            action.FillData(false);

            // retrieve data and fill fields
            Commission commission = null;
            // CommissionCaption is set only for actions with a commission; otherwise it keeps
            // whatever value the model already had.
            if (action.CommissionNr.HasValue)
            {
                commission = new Commission();
                commission.FillData(action.CommissionNr.Value, false);
                model.CommissionCaption = commission.Caption;
            }

            Mapper.Map(action, model); // update model with action data

            // Looks up role action accounts matching the action's type and its from and to
            // accounts; when Allows() is true the first item's OLE color and caption label the
            // action, otherwise the caption text is blanked.
            WTRoleActionAccounts roleaccounts = new WTRoleActionAccounts(action.AccountNrFrom);
            roleaccounts.ConditionAdd("ActionTypeNr=" + ((int)action.ActionType).ToString());
            roleaccounts.ConditionAdd("AccountNrTo=" + action.AccountNrTo.ToString());
            roleaccounts.ConditionAdd("AccountNrFrom=" + action.AccountNrFrom.ToString());
            if (roleaccounts.Allows())
            {
                model.CaptionColor = System.Drawing.ColorTranslator.FromOle(roleaccounts.GetFirstItem().ActionTypeColor);
                model.CaptionText = roleaccounts.GetFirstItem().CurrentRoleActionAccount.Caption;
            }
            else
            {
                model.CaptionText = "";
            }

            _addressHandler.ReloadAddresses(model);

            #region some strange switch-statement
            // ValueLock starts locked and is unlocked only for a Planned Expense or Rework action
            // under a valid tool library license, which also unlocks MID and address. Other
            // Expense or Rework states and ExpenseSchedule lock MID and address; other types leave
            // those two locks as they were. With the license, text and price unlock; without it,
            // text, MID, address and price lock.
            model.ValueLock = true;
            if (WTLicenseProxy.IsToolLibraryLicenseValid)
            {
                switch (model.WTActionType)
                {
                    case (int)ActionTypes.Expense:
                    case (int)ActionTypes.Rework:
                    {
                        if (model.WTActionState == (int)ActionState.Planned)
                        {
                            model.ValueLock = false;
                            model.MIDLock = false;
                            model.AddressLock = false;
                            break;
                        }
                        model.MIDLock = true;
                        model.AddressLock = true;
                        break;
                    }
                    case (int)ActionTypes.ExpenseSchedule:
                    {
                        model.MIDLock = true;
                        model.AddressLock = true;
                        break;
                    }
                }

                model.TextLock = false;
                model.PriceLock = false;
            }
            else
            {
                model.TextLock = true;
                model.MIDLock = true;
                model.AddressLock = true;
                model.PriceLock = true;
            }
            #endregion
            
            // At most one of the three flags is true; a state other than Planned, Active or Done
            // hides all three.
            model.PlannedVisibility = (model.WTActionState == (int)ActionState.Planned);
            model.ActiveVisibility = (model.WTActionState == (int)ActionState.Active);
            model.DoneVisibility = (model.WTActionState == (int)ActionState.Done);

            // toggle commission data visibility
            model.CommissionDataVisibility = (model.WTActionType == (int)ActionTypes.Expense ||
                model.WTActionType == (int)ActionTypes.ExpenseSchedule ||
                model.WTActionType == (int)ActionTypes.Rework);

            return model;
        }

        /// <summary>
        /// Update currently active action with model data.
        /// </summary>
        public void UpdateAction(ActionModel model)
        {
            // Reloads the active action, maps the model onto it and saves it; observers are told
            // about the action and its site part only when DBUpdate reports more than 0.
            if (skipActionChangeProcessing || GetActiveAction().HasValue == false)
                return;

            // Set before any work so LoadAction or a nested UpdateAction called meanwhile returns
            // at once.
            skipActionChangeProcessing = true;
            try
            {
                WTEntities.Action action = new Platform.WTEntities.Action(DrabeRel.WTDP, GetActiveAction().Value);
                action.FillData(false);
                Mapper.Map(model, action);
                if (action.DBUpdate() > 0)
                {
                    EntityChangeObserver.NotifyDataChange(EntityContext.Action, action, (int)model.Nr, UpdateMode.UpdateAny);
                    EntityChangeObserver.NotifyDataChange(EntityContext.SitePart, model, action.PartID, UpdateMode.ById);
                }
            }
            finally
            {
                // The flag is reset even if mapping or the update throws.
                skipActionChangeProcessing = false;
            }
        }

        public void UpdateDebitOnPlannedPurchase(ActionModel model)
        {
            // special rule: planned purchase also updates debit value
            if (model.WTActionType == (int)ActionTypes.Expense && model.WTActionState == (int) ActionState.Planned)
            {
                model.Debit = model.Value;
                
            }
        }

        #region actiontype
        public int[] GetCurrentActionTypes(RoleActionAccountSelectModel model)
        {
            // Falls back to a one-element array holding Registry.ActiveActionTypeID when the model
            // has none; that Registry value must then be set, and the fallback is returned without
            // being stored in the model.
            int[] actionTypes = model.CurrentActionTypes;
            if (actionTypes == null)
            {
                actionTypes = new int[] { Registry.ActiveActionTypeID.Value };
            }
            return actionTypes;
        }
        public void SetCurrentActionTypes(RoleActionAccountSelectModel model, int[] actionTypes)
        {
            model.CurrentActionTypes = actionTypes;
        }
        #endregion

        #region roleactionaccount

        /// <summary>
        /// Loads account data from DB into given model.
        /// Models CurrentAccountTypes are taken into account. If empty, ActionType from registry is used.
        /// </summary>
        public bool FillData(RoleActionAccountSelectModel model)
        {
            // Both lists are cleared first, so a failed lookup leaves an empty table and the
            // single NoAccountsFound code.
            model.TableItems.Clear();
            model.ErrorCodes.Clear();

            WTRoleActionAccounts ras = GetRoleActionAccounts(model);

            if (ras == null)
            {
                model.ErrorCodes.Add((int)Errors.NoAccountsFound);
                return false;
            }

            // The select names four columns whose order the row reads depend on: 0 caption, 1 Nr,
            // 2 color, 3 action type number; the conditions from GetRoleActionAccounts are
            // appended as SQL.
            foreach (DataRow r in DrabeRel.WTDP.FillDataTable(RoleActionAccountList.GetRoleActionAccountsSelect("RoleActionAccounts.Caption AS Caption, RoleActionAccounts.Nr AS Nr, Color, ActionTypeNr") + ras.SQL()).Rows)
            {
                model.TableItems.Add(new ActionSelectListItem { Id = Int32.Parse(r[1].ToString()), Text = r.Field<string>(0), OleCaptionColor = r.Field<int>(2), ActionTypeNr = r.Field<int>(3) });
            }

            return true;
        }

        private WTRoleActionAccounts GetRoleActionAccounts(RoleActionAccountSelectModel model)
        {
            int[] actionTypesArray = GetCurrentActionTypes(model);
            WTRoleActionAccounts ras = new WTRoleActionAccounts(0) { OrderBy = LogisticsSortOrder.Caption };
            // All current action types form one OR clause, e.g. [2, 5] gives "ActionTypeNr=2 OR
            // ActionTypeNr=5"; the optional caption filter below is added as its own LIKE
            // condition with quotes doubled.
            ras.ConditionAdd(string.Join(" OR ", actionTypesArray.Select((aType) => string.Format("ActionTypeNr={0}", aType))));

            if (!string.IsNullOrWhiteSpace(model.TxtFilter))
            {
                ras.ConditionAdd("(RoleActionAccounts.Caption LIKE '%" + model.TxtFilter.Replace("'", "''") + "%')");
            }

            // A null result is what FillData reports as NoAccountsFound.
            if (!ras.Allows())
                return null;

            return ras;
        }

        public void SetActiveRoleActionAccount(int accountNr)
        {
            Registry.ActiveRoleActionAccountID = accountNr;
        }

        public int? GetActiveRoleActionAccount()
        {
            return Registry.ActiveRoleActionAccountID;
        }

        public void SetActiveActionType(int actionType)
        {
            // GetCurrentActionTypes reads this value as its fallback when the model holds no
            // action types.
            Registry.ActiveActionTypeID = actionType;
        }
        #endregion roleactionaccount
        #endregion action action
    }
}
