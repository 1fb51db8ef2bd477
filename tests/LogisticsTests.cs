using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using GalviDex.Base;
using GalviDex.Base.Data;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform;
using GalviDex.Platform.Logistics;
using GalviDex.Platform.WTEntities;
using Xunit;
using static GalviDex.Base.WTActionTypes;
using static GalviDex.Platform.WTEntities.WTAccountTypes;
using static GalviDex.Platform.WTEntities.WTActionStates;

namespace GalviDex.Tests
{
    /// <summary>
    /// Data of the logistics tests, inserted with plain SQL: accounts of site 1, parts with their site
    /// stock row, movements (role action accounts) of the role admins, bookings.
    /// </summary>
    static class Stock
    {
        static WTDataProvider Db => DrabeRel.WTDP;
        static int counter;

        public static string Unique(string prefix) => $"{prefix} {DateTime.Now.Ticks % 1000000}-{++counter}";

        public static int Insert(string table, string columns, params object[] values)
        {
            var names = values.Select((v, i) => "@p" + i).ToArray();
            Db.ExecuteNonQuery($"INSERT INTO {table} ({columns}) VALUES ({string.Join(", ", names)})", names, values);
            return Db.GetScalar($"SELECT MAX(rowid) FROM {table}", 0);
        }

        public static int Account(WTAccountTypes type, string caption = null) =>
            Insert("Accounts", "AccountTypeNr, Caption, SiteNr", (int)type, caption ?? Unique(type.ToString()), 1);

        public static int Part(out string uid, out int unr)
        {
            uid = Unique("P").Replace(" ", "");
            unr = Db.GetScalar("SELECT MAX(UNr) FROM Parts", 1000) + 1;
            int id = Insert("Parts", "UID, UNr, Descript, Design, KeyWord, Sort, UActiv", uid, unr, "Drill " + uid, "D8", "drill", "HSS", true);
            Insert("SiteParts", "PartID, SiteNr, Stock, Available, OrderMin, OrderMax, OrderQuant, Price", id, 1, 0, 0, 0, 0, 0, 2.5f);
            return id;
        }

        public static int Movement(WTActionTypes type, int from, int to) =>
            Insert("RoleActionAccounts", "ActionTypeNr, UserRoleId, Caption, AccountNrFrom, AccountNrTo", (int)type, 1, Unique(type.ToString()), from, to);

        public static int Booking(WTActionTypes type, int from, int to, int partId, int value, WTActionStates state, string text = "booked") =>
            Insert("Actions", "TID, ActionTypeNr, AccountNrFrom, AccountNrTo, PartID, [Value], Debit, State, DateStart, DateEnd, UserName, [Text], Price",
                Db.GetScalar("SELECT MAX(TID) FROM Actions", 0) + 1, (int)type, from, to, partId, value, 0, (short)state, DateTime.Now, DateTime.Now, "Admin", text, 2.5f);

        public static void Exec(string sql, params object[] values) =>
            Db.ExecuteNonQuery(sql, values.Select((v, i) => "@p" + i).ToArray(), values);

        public static T Field<T>(string sql, params object[] values) =>
            DataExtensions.ToFieldType<T>(Db.ExecuteScalar(sql, values.Select((v, i) => "@p" + i).ToArray(), values));
    }

    [Collection("App")]
    public class LogisticsTests
    {
        static T Service<T>() => DrabeRel.GetInstance<T>();

        [Fact]
        public void AccountsAreAddedSavedAndDeletedAtTheCurrentSite()
        {
            var accounts = Service<ILogisticsAccount>();
            var model = accounts.GetModel();
            long nr = accounts.CreateNewAccount(model);
            Assert.Equal(nr, model.CurrentAccountId);
            string caption = Stock.Unique("Crib");
            model.CurrentAccount.Caption = caption;
            model.CurrentAccount.AccountTyp = (int)InStock;
            Assert.True(accounts.SaveCurrentAccount(model));
            accounts.SaveCurrentAccountNrToRegister(model);

            var again = accounts.GetModel();
            Assert.Equal(caption, again.CurrentAccount.Caption);
            Assert.Equal((int)InStock, again.CurrentAccount.AccountTyp);
            Assert.Equal(1, again.CurrentAccount.SiteNr);
            Assert.Contains(again.AccountTypes, t => t.Nr == 3 && t.Caption == "Ordered");
            Assert.True(accounts.IsAccountRemovable(again).OK);
            accounts.DeleteCurrentAccount(again);
            Assert.Null(again.CurrentAccount);
            Assert.DoesNotContain(again.Accounts, a => a.Nr == nr);
        }

        [Fact]
        public void AnAccountKeepsItsCaptionUniqueAndIsNotDeletedWhileBooked()
        {
            var accounts = Service<ILogisticsAccount>();
            int stock = Stock.Account(InStock), inUse = Stock.Account(InUse);
            Stock.Booking(Issue, stock, inUse, Stock.Part(out _, out _), 1, Done);
            var model = accounts.GetModel();
            model.CurrentAccountId = inUse;
            string caption = model.CurrentAccount.Caption;
            model.CurrentAccount.Caption = Stock.Field<string>("SELECT Caption FROM Accounts WHERE Nr=@p0", stock);
            using (var boxes = new MessageBoxAnswers("OK"))
            {
                Assert.False(accounts.SaveCurrentAccount(model));
                Assert.Single(boxes.Shown);
            }
            Assert.Equal(caption, model.CurrentAccount.Caption);
            Assert.False(accounts.IsAccountRemovable(model).OK);
        }

        [Fact]
        public void AddressesAreAddedSavedRememberedAndDeleted()
        {
            var addresses = Service<IAddressService>();
            var model = addresses.GetModel();
            long nr = addresses.CreateNewAddress(model);
            addresses.RefreshData(model);
            model.CurrentAddressId = nr;
            string caption = Stock.Unique("Supplier");
            model.CurrentAddress.Caption = caption;
            model.CurrentAddress.Tel = "+49 1";
            Assert.True(addresses.SaveCurrentAddress(model));
            addresses.SaveCurrentAddressNrToRegister(model);

            var again = addresses.GetModel();
            Assert.Equal(caption, again.CurrentAddress.Caption);
            Assert.Equal("+49 1", again.CurrentAddress.Tel);
            Assert.True(addresses.IsAddressRemovable(again).OK);
            addresses.DeleteCurrentAddress(again);
            Assert.DoesNotContain(again.Addresses, a => a.Nr == nr);
        }

        [Fact]
        public void AccountBalanceStatementAndTheActiveActionShowTheBookings()
        {
            var service = Service<IAccountService>();
            int none = Stock.Account(Unavailable), stock = Stock.Account(InStock), inUse = Stock.Account(InUse);
            int part = Stock.Part(out string uid, out int unr);
            Stock.Booking(IncreaseInventory, none, stock, part, 10, Done);
            int issue = Stock.Booking(Issue, stock, inUse, part, 3, Active, "to the lathe");

            service.SetActiveAccount(stock);
            var balance = service.GetAccountBalanceModel();
            Assert.Equal(stock, balance.SelectedAccount);
            Assert.Contains(balance.AccountItems, a => a.Id == stock);
            service.FillData(balance);
            var item = Assert.Single(balance.InventoryItems);
            Assert.Equal((part, 7.0, unr), (item.PartID, item.TotAccountValue, item.UNr));

            var statement = service.GetAccountStatementModel();
            statement.OnlyActive = false;
            statement.SelectFilter = uid;
            var rows = service.LoadTransactions(statement);
            Assert.Equal(2, rows.Count);
            Assert.Equal((issue, "3", "to the lathe", unr.ToString()), (rows[0].ActionsNo, rows[0].Amount, rows[0].Subject, rows[0].ItemNo));

            var partBalance = new AccountBalancePartModel { FilterText = unr.ToString() };
            service.UpdateViewModel(partBalance);
            Assert.Equal(new[] { 3, 7 }, partBalance.TableItems.Select(i => i.AccountBalance).OrderBy(b => b).ToArray());

            service.SetActiveAction(issue);
            var action = service.LoadAction(null);
            Assert.Equal((3, "to the lathe"), (action.Value, action.Text));
            action.Text = "to the mill";
            service.UpdateAction(action);
            Assert.Equal("to the mill", Stock.Field<string>("SELECT [Text] FROM Actions WHERE Nr=@p0", issue));
        }

        /// <summary>The insert dialog's steps: the active movement, the part by UID or UNr, quantity and text, booking.</summary>
        static int? Book(IActionInsertService insert, int movement, string id, int quantity, string text)
        {
            Service<IAccountService>().SetActiveRoleActionAccount(movement);
            var model = insert.GetModel();
            insert.FillData(model);
            model.Action.DisplayedID = id;
            Assert.True(insert.TryApplyActionPart(model).OK);
            model.Action.Quantity = quantity;
            model.Action.Text = text;
            Assert.True(insert.ValidateData(model).OK);
            return ((IActionInsertWithExternalStockAppService)insert).TransStart(model, quantity, text);
        }

        [Fact]
        public void ThePartFoundForAnActionIsToldToTheViewsOfItsPartAndStockFields()
        {
            int stock = Stock.Account(InStock);
            int part = Stock.Part(out string uid, out _);
            Stock.Exec("UPDATE SiteParts SET Stock = 41, OrderMin = 43, Price = 7.25 WHERE PartID = @p0", part);
            var insert = Service<IActionInsertService>();
            Service<IAccountService>().SetActiveRoleActionAccount(Stock.Movement(Issue, stock, Stock.Account(InUse)));
            var model = insert.GetModel();
            insert.FillData(model);
            var told = new HashSet<string>();
            model.Action.PropertyChanged += (_, e) => told.Add(e.PropertyName);
            model.Action.DisplayedID = uid;
            Assert.True(insert.TryApplyActionPart(model).OK);
            Assert.Equal(2, model.Action.Missing);
            Assert.Subset(told, new HashSet<string> { nameof(model.Action.PartID), nameof(model.Action.Stock), nameof(model.Action.Missing), nameof(model.Action.SitePartPrice) });
        }

        [Fact]
        public void InsertingAndReturningBookThePartBetweenTheAccountsOfTheMovement()
        {
            int none = Stock.Account(Unavailable), stock = Stock.Account(InStock), inUse = Stock.Account(InUse);
            int part = Stock.Part(out string uid, out int unr);
            Stock.Booking(IncreaseInventory, none, stock, part, 10, Done);

            var insert = Service<IActionInsertService>();
            int? issue = Book(insert, Stock.Movement(Issue, stock, inUse), uid, 3, "to the lathe");
            Assert.Equal(3, WTAccount.PartsAvailableInAccount(inUse, part));
            Assert.Equal(-3, Stock.Field<int>("SELECT Available FROM SiteParts WHERE PartID=@p0", part));
            var model = insert.GetModel();
            insert.FillInsertedParts(model, inUse, stock);
            Assert.Equal((issue, (int?)3, "to the lathe"), ((int?)model.InsertedParts[0].ActionID, model.InsertedParts[0].Quantity, model.InsertedParts[0].Text));

            Book(Service<IActionReturnItemsService>(), Stock.Movement(Return, inUse, stock), unr.ToString(), 1, "back");
            Assert.Equal(2, WTAccount.PartsAvailableInAccount(inUse, part));
            Assert.Equal(8, WTAccount.PartsAvailableInAccount(stock, part));
        }

        [Fact]
        public void WithoutLicenceNoActionIsInsertedPastOneHundredActions()
        {
            int stock = Stock.Account(InStock), inUse = Stock.Account(InUse);
            int part = Stock.Part(out string uid, out _);
            for (int i = Stock.Field<int>("SELECT COUNT(*) FROM Actions"); i < ActionBase.PROGRESS_STEPS; i++)
                Stock.Booking(Issue, stock, inUse, part, 1, Done);
            int count = Stock.Field<int>("SELECT COUNT(*) FROM Actions");
            try
            {
                using (var boxes = new MessageBoxAnswers("OK"))
                {
                    Assert.Null(Book(Service<IActionInsertService>(), Stock.Movement(Issue, stock, inUse), uid, 1, "one more"));
                    Assert.Single(boxes.Shown);
                }
                Assert.Equal(count, Stock.Field<int>("SELECT COUNT(*) FROM Actions"));
            }
            finally
            {
                Stock.Exec("DELETE FROM Actions WHERE PartID=@p0", part);
            }
        }

        [Fact]
        public void TheShoppingCartCollectsPlannedPurchasesAndPutsThemIntoACommission()
        {
            int none = Stock.Account(Unavailable), ordered = Stock.Account(Ordered);
            int part = Stock.Part(out string uid, out _);
            int address = Stock.Insert("Addresses", "Caption", Stock.Unique("Supplier"));
            Service<IAccountService>().SetActiveRoleActionAccount(Stock.Movement(Purchase, none, ordered));
            var insert = Service<IActionInsertService>();
            var toCart = Service<IActionAddItemToCartService>();
            var item = insert.GetModel();
            insert.FillData(item);
            item.Action.DisplayedID = uid;
            Assert.True(insert.TryApplyActionPart(item).OK);
            toCart.FillData(item);
            toCart.UpdateModelFromPreviousActions(item, false);
            Assert.Equal((1, 2.5f), (item.Action.Quantity, item.Action.Price));
            item.SelectedAddressId = address;
            Assert.False(toCart.CheckModelValidity(item).OK);   // no order number of the supplier
            item.Action.MID = "M-1";
            Assert.True(toCart.CheckModelValidity(item).OK);
            int? planned = toCart.InsertAction(item);
            Assert.Equal(planned, item.InsertedParts[0].ActionID);

            var cart = Service<IActionShoppingCartService>();
            var list = Service<IActionInsertContService>();
            var model = cart.GetModel();
            cart.FillData(model);
            list.LoadTransactionItems(model, null);
            var items = model.TransactionItems.Where(i => i.PartID == part).ToList();
            Assert.Equal((planned, "M-1", 2.5f), ((int?)items.Single().ActionID, items[0].MID, items[0].PriceLine));
            string caption = Stock.Unique("PO");
            Assert.True(cart.IsNewCaptionOk(caption));
            var commission = cart.GetNewCommissionInstance(address);
            commission.Caption = caption;
            cart.InsertNewCommission(commission);
            Assert.False(cart.IsNewCaptionOk(caption));
            cart.SetCommissionToTransactionItems(items, commission.CommissionID);
            list.SaveItemsChanges(items.ToArray());
            Assert.Equal(commission.CommissionID, Stock.Field<int>("SELECT CommissionNr FROM Actions WHERE Nr=@p0", planned));
            Assert.Equal((int)Opened, Stock.Field<int>("SELECT State FROM Actions WHERE Nr=@p0", planned));
        }

        [Fact]
        public void AnOrderOfACommissionIsReceivedInPartAndTheRestClosedWithTheCommission()
        {
            int none = Stock.Account(Unavailable), ordered = Stock.Account(Ordered), stock = Stock.Account(InStock);
            int part = Stock.Part(out _, out _);
            string supplier = Stock.Unique("Supplier");
            int address = Stock.Insert("Addresses", "Caption", supplier);
            int commission = Stock.Insert("Commissions", "Caption, Subject, AddressNr, State, DateStart", Stock.Unique("PO"), "tools", address, (short)CommissionStates.Active, DateTime.Now);
            int order = Stock.Booking(Purchase, none, ordered, part, 5, Opened);
            Stock.Exec("UPDATE Actions SET Debit=5, CommissionNr=@p0, AddressNr=@p1 WHERE Nr=@p2", commission, address, order);
            int receive = Stock.Movement(Receive, ordered, stock);

            var select = Service<IBookingService>();
            var selection = select.GetModel();
            select.FillData(selection);
            select.FillData(selection);   // a refresh shows each commission once
            Assert.Single(selection.VisibleCommissionItems, c => c.Nr == commission);
            Assert.Equal(supplier, selection.CommissionItems.Single(c => c.Nr == commission).AddressesCaption);
            select.SetActiveCommission(selection, commission);

            var orders = Service<IActionPurchaseOrdersService>();
            var model = orders.GetModel();
            model.CurrentCommission = new Models.DataModels.CommissionDataModel(commission);
            orders.LoadCommission(model);
            Assert.Equal("tools", model.OriginalSubject);
            model.CommissionNr = commission;
            Service<IActionInsertContService>().LoadTransactionItems(model, null);
            var item = Assert.Single(model.TransactionItems);
            Assert.True(orders.IsRAAsAvailableForActionType(model, (int)Receive));
            orders.FinishTransactionForPOAction(receive, item.ActionID, 3);
            Assert.Equal(3, WTAccount.PartsAvailableInAccount(stock, part));
            Assert.Equal(2, Stock.Field<int>("SELECT Debit FROM Actions WHERE Nr=@p0", order));

            Service<IActionInsertContService>().LoadTransactionItems(model, null);
            orders.CloseCommissions(model);
            Assert.Equal((int)CommissionStates.Done, Stock.Field<int>("SELECT State FROM Commissions WHERE Nr=@p0", commission));
            Assert.Equal((0, (int)Done), (Stock.Field<int>("SELECT Debit FROM Actions WHERE Nr=@p0", order), Stock.Field<int>("SELECT State FROM Actions WHERE Nr=@p0", order)));
            Assert.Equal(2, Stock.Field<int>("SELECT Debit FROM Actions WHERE PartID=@p0 AND ActionTypeNr=@p1", part, (int)Cancel));
        }

        [Fact]
        public void AnOverDeliveryIsBookedOnceAsTheBookingsSay()
        {
            int none = Stock.Account(Unavailable), ordered = Stock.Account(Ordered), stock = Stock.Account(InStock);
            int part = Stock.Part(out _, out _);
            int order = Stock.Booking(Purchase, none, ordered, part, 8, Opened);
            Stock.Exec("UPDATE Actions SET Debit=[Value] WHERE Nr=@p0", order);
            Stock.Movement(Extra, none, ordered);
            var item = new DataModels.TransactionItemModel { ActionID = order };
            Service<IActionInsertContService>().FillActionData(item);

            var orders = Service<IActionPurchaseOrdersService>();
            orders.DoExtraAmountDeliveryIfNecessary(11, item);
            orders.FinishTransactionForPOAction(Stock.Movement(Receive, ordered, stock), order, 11);
            Assert.Equal(11, WTAccount.PartsAvailableInAccount(stock, part));
            Assert.Equal((11, 11), (Stock.Field<int>("SELECT Stock FROM SiteParts WHERE PartID=@p0", part), Stock.Field<int>("SELECT Available FROM SiteParts WHERE PartID=@p0", part)));
        }

        [Fact]
        public void ContinuousInsertListsTheOpenOrdersAndSavesTheirChanges()
        {
            int none = Stock.Account(Unavailable), ordered = Stock.Account(Ordered), stock = Stock.Account(InStock);
            int part = Stock.Part(out _, out _);
            int[] orders = { Stock.Booking(Purchase, none, ordered, part, 4, Opened), Stock.Booking(Purchase, none, ordered, part, 6, Opened) };
            Stock.Exec("UPDATE Actions SET Debit=[Value] WHERE PartID=@p0", part);
            int receive = Stock.Movement(Receive, ordered, stock);
            Service<IAccountService>().SetActiveRoleActionAccount(receive);

            var cont = Service<IActionInsertContService>();
            var model = cont.GetModel();
            cont.FillData(model);
            Assert.Equal(receive, model.CurrentRoleActionAccount.ID);
            model.ActionType = new[] { (int)Delivery };
            model.ActionState = (int)Opened;
            cont.LoadTransactionItems(model, null);
            var items = model.TransactionItems.Where(i => i.PartID == part).ToList();
            Assert.Equal(orders, items.Select(i => i.ActionID));
            Assert.False(cont.AllTransactionItemsDelivered(model));
            Assert.Null(cont.GetCurrentTransactionItem(model, model.TransactionItems.Count, model.TransactionItems.Count));

            items[1].Text = "second delivery";
            items[1].Debit = 0;
            cont.SaveItemsChanges(items[1]);
            var reloaded = new DataModels.TransactionItemModel { ActionID = orders[1] };
            cont.FillActionData(reloaded);
            Assert.Equal(("second delivery", 0, 6), (reloaded.Text, reloaded.Debit, reloaded.Value));
            cont.RemoveTransactionItems(model, model.TransactionItems.Where(i => i.PartID != part || i.Debit == 0).ToList());
            Assert.Equal(orders[0], model.TransactionItems.Single().ActionID);
        }

        [Fact]
        public void TheIssueOfAToolChecksAndBooksItsPartsFromTheStock()
        {
            int none = Stock.Account(Unavailable), stock = Stock.Account(InStock), inUse = Stock.Account(InUse);
            int holder = Stock.Part(out _, out _), insertPart = Stock.Part(out _, out int insertUNr);
            Stock.Booking(IncreaseInventory, none, stock, holder, 5, Done);
            Stock.Exec("UPDATE SiteParts SET Stock=5, Available=5 WHERE PartID=@p0", holder);
            int tool = Stock.Field<int>("SELECT MAX(Nr) FROM Tools") + 1;
            Stock.Insert("Tools", "Nr, Descript", tool, "Drilling tool");
            Stock.Insert("ToolParts", "ToolNr, Pos, PartID, Nbr", tool, 1, holder, 1);
            Stock.Insert("ToolParts", "ToolNr, Pos, PartID, Nbr", tool, 2, insertPart, 2);
            int list = Stock.Insert("ToolLists", "Ident", Stock.Unique("TL"));
            Stock.Insert("ToolList", "ToolListNr, ToolNr, T", list, tool, 1);
            Service<IAccountService>().SetActiveRoleActionAccount(Stock.Movement(Issue, stock, inUse));
            Platform.ActiveEntity<Tool>.KeyValue = tool;
            Platform.ActiveEntity<ToolList>.KeyValue = list;

            var service = Service<IActionInsertToolService>();
            var model = service.GetModel();
            service.SetRoleActionAccount(model);
            service.SetToolId(model);
            service.LoadToolInfo(model);
            Assert.Equal("Drilling tool", model.ToolInfoData.Rows[0]["Descript"]);
            Assert.True(service.FillParts(model));
            service.FillData(model);
            Assert.Equal(1, model.DgvOkTable.Rows.Count);
            Assert.Equal((-2, insertUNr), ((int)model.DgvNotOkTable.Rows[0]["Nbr"], (int)model.DgvNotOkTable.Rows[0]["UNr"]));
            var first = model.PartList[0];
            Assert.NotNull(service.TransStart(model, first.ActionToolPart, first.Nbr, "tool " + tool));
            Assert.Equal(1, WTAccount.PartsAvailableInAccount(inUse, holder));
            var info = Service<IActionInsertContService>().GetActionInfo(holder);
            Assert.Equal((5, 4), (info.Stock, info.Available));

            var listModel = service.GetListModel();
            service.SetToolListId(listModel);
            Assert.True(service.FillPartsList(listModel, false));
            Assert.Equal(new[] { 1, 2 }, listModel.PartList.Select(p => p.Nbr));
        }

        [Fact]
        public void AnExternalStockProgramGetsThePlaceAndPartAndTheBookingIsMadeHere()
        {
            int none = Stock.Account(Unavailable), stock = Stock.Account(InStock);
            int part = Stock.Part(out string uid, out int unr);
            Stock.Exec("UPDATE SiteParts SET Place='B7' WHERE PartID=@p0", part);
            Stock.Exec("UPDATE Parts SET U1='3' WHERE ID=@p0", part);
            int movement = Stock.Movement(IncreaseInventory, none, stock);
            Platform.ActiveEntity<Part>.KeyValue = part;

            var external = Service<IActionInsertWithExternalStockAppService>();
            var model = external.GetModel();
            external.FillData(model);
            Assert.False(external.IsActionLoaded(model));
            Service<IActionInsertService>().LoadActiveActionPart(model);
            Assert.True(external.IsActionLoaded(model));
            model.CurrentRoleActionAccount = new Models.DataModels.RoleActionAccountDataModel { ID = movement };
            Assert.NotNull(external.TransEnd(model, 4, "from the stock program"));
            Assert.Equal(4, WTAccount.PartsAvailableInAccount(stock, part));

            string args = ExternalTests.StandIn(Path.Combine(WTIO.DrabeRelRootDirectory, "WTXSB7.exe"));
            try
            {
                external.StartExternalStockApp(model.Action, "4", "5");
                Assert.Equal("/L3 /R /P /T /UNr" + unr + " /MID /UID" + uid + " /Amount4 /ActionType5", ExternalTests.ArgumentsOf(args));
            }
            finally
            {
                foreach (var f in Directory.GetFiles(WTIO.DrabeRelRootDirectory, "WTXSB7.exe*"))
                    File.Delete(f);
            }
        }

        [Fact]
        public void CompressSumsTheDoneBookingsOfAPeriodAndCloseEndsWhatIsDone()
        {
            int none = Stock.Account(Unavailable), stock = Stock.Account(InStock);
            int part = Stock.Part(out _, out _);
            var old = new DateTime(2001, 3, 1);
            int[] done = { Stock.Booking(IncreaseInventory, none, stock, part, 2, Done), Stock.Booking(IncreaseInventory, none, stock, part, 5, Done) };
            int open = Stock.Booking(Receive, none, stock, part, 1, Opened);
            int purchase = Stock.Booking(Purchase, none, stock, part, 3, Done);   // purchases are not summed, so they stay
            Stock.Exec("UPDATE Actions SET Debit=[Value] WHERE Nr=@p0", open);
            Stock.Exec("UPDATE Actions SET DateStart=@p0 WHERE PartID=@p1", old, part);
            var setup = Service<ILogisticsSetupService>();
            var model = setup.GetModel();
            setup.FillData(model);
            Assert.True(model.EnableControlls > 0);

            int progress = 0;
            setup.Compress(new CompressLogisticsModel { Start = old.AddDays(-1), End = old.AddDays(1), MovementsText = "2001" }, (s, e) => progress = e.ProgressPercentage);
            Assert.Equal(ActionBase.PROGRESS_STEPS, progress);
            Assert.Equal(0, Stock.Field<int>("SELECT COUNT(*) FROM Actions WHERE Nr IN (@p0, @p1)", done[0], done[1]));
            Assert.Equal(1, Stock.Field<int>("SELECT COUNT(*) FROM Actions WHERE Nr=@p0", purchase));
            Assert.Equal(7, Stock.Field<int>("SELECT [Value] FROM Actions WHERE PartID=@p0 AND [Text]='2001'", part));

            Assert.True(setup.CloseLogistics() > 0);
            Assert.Equal(((int)Closed, 0), (Stock.Field<int>("SELECT State FROM Actions WHERE Nr=@p0", open), Stock.Field<int>("SELECT Debit FROM Actions WHERE Nr=@p0", open)));
        }

        [Fact]
        public void DataPathsAreShownReadOnlyWithoutLicenceAndChangedPathsSaved()
        {
            int top = Stock.Field<int>("SELECT MAX(Nr) FROM DataPaths") + 1;
            Stock.Insert("DataPaths", "Nr, Pos, DPName, IsDataPath, DisplayName, DataPath", top, 90, "Local", false, "Local paths", null);
            Stock.Insert("DataPaths", "Nr, UpNr, Pos, DPName, IsDataPath, DisplayName, DataPath, WorkstationId", top + 1, top, 1, "TempPath", true, "Temp", "/tmp/a", LanriNorApp.Workstation.WorkstationId);
            var paths = Service<IDBAccessService<DataPathsConfigModel>>();
            var model = paths.GetModel();
            paths.FillData(model);
            var temp = model.DataPaths.Single(p => p.ID == top + 1);
            Assert.Equal(("/tmp/a", "/tmp/a"), (temp.DataPath, temp.OriginalPath));
            Assert.All(model.DataPaths, p => Assert.True(p.IsReadOnly));
            temp.DataPath = "/tmp/b";
            paths.SaveData(model);
            Assert.Equal("/tmp/b", Stock.Field<string>("SELECT DataPath FROM DataPaths WHERE Nr=@p0", top + 1));
        }

        [Fact]
        public void RevisionControlSettingsAreSavedAsAppSettings()
        {
            var service = Service<IRCSettingsService>();
            var before = service.GetModel<UpdateRCSettingsModel>();
            try
            {
                service.UpdateRCSettings(new UpdateRCSettingsModel { CheckParts = true, CheckTools = false, RCCommentMandatory = true, IsModeFDA = true });
                var after = service.GetModel<UpdateRCSettingsModel>();
                Assert.Equal((true, false, true, true, false), (after.CheckParts, after.CheckTools, after.RCCommentMandatory, after.IsModeFDA, after.IsModeISO));
                Assert.True(AppSettings.GetInstance().TrackParts);
            }
            finally
            {
                service.UpdateRCSettings(before);
            }
        }

        [Fact]
        public void SitesShowTheirRolesAndAreGuardedByTheLicensedNumberOfSites()
        {
            var sites = Service<ISiteService>();
            var model = ((IBaseService<SiteConfigurationModel>)sites).GetModel();
            ((IBaseService<SiteConfigurationModel>)sites).FillData(model);
            model.SelectedSite = model.Sites.Single(s => s.Id == 1);
            Assert.Contains(model.SelectedSite.AssignedRoles, r => r.Text == "admins");
            Assert.False(sites.CheckIfSiteCanBeAdded(model, "").OK);   // one site is licensed
            Assert.False(sites.CheckIfSiteCanBeAdded(model, model.SelectedSite.Text).OK);

            model.SelectedAssignedRole = model.SelectedSite.AssignedRoles.Single(r => r.Text == "admins");
            Assert.False(sites.UnassignSelectedRole(model).OK);
            model.SelectedAssignedRole = model.SelectedSite.AssignedRoles.Single(r => r.Text == "users");
            Assert.True(sites.UnassignSelectedRole(model).OK);
            Assert.Equal(0, Stock.Field<int>("SELECT COUNT(*) FROM SiteUserRoleLinks WHERE SiteNr=1 AND UserRoleId=2"));
            sites.AssignSelectedRole(model);
            Assert.Equal(1, Stock.Field<int>("SELECT COUNT(*) FROM SiteUserRoleLinks WHERE SiteNr=1 AND UserRoleId=2"));

            string name = model.SelectedSite.Text;
            Assert.True(sites.UpdateSiteIfNotExists(model.SelectedSite, "Main site").OK);
            Assert.Equal("Main site", Stock.Field<string>("SELECT Name FROM Sites WHERE Nr=1"));
            sites.UpdateSiteIfNotExists(model.SelectedSite, name);
            Stock.Account(InStock);
            Assert.False(sites.IsSiteRemovable(model.SelectedSite).OK);

            sites.AddSite(model, Stock.Unique("Hall"));   // behind the check of the licensed sites
            var added = model.SelectedSite;
            Assert.True(sites.IsSiteRemovable(added).OK);
            sites.DeleteSite(model, added);
            model = ((IBaseService<SiteConfigurationModel>)sites).GetModel();
            ((IBaseService<SiteConfigurationModel>)sites).FillData(model);
            Assert.DoesNotContain(model.Sites, s => s.Id == added.Id);
        }

        [Fact]
        public void MovementsPerRoleAreAddedRenamedAndDeleted()
        {
            Stock.Movement(Issue, Stock.Account(InStock), Stock.Account(InUse));
            Platform.ActiveEntity<RoleActionAccount>.KeyValue = null;   // as after the start
            var movements = Service<IRoleActionAccountService>();
            var model = movements.GetModel();
            movements.FillData(model);
            Assert.Contains(model.ActionTypes, t => t.Id == 1 && t.Text == "Issue");
            Assert.NotEmpty(model.Roles.Single(r => r.Caption == "admins").Movements);
            Assert.Null(model.SelectedMovementId);   // "users" has no movement yet
            string newEntry = DrabeRel.WTLang.GetMsg(Msg.WT.NewEntry);
            Stock.Insert("RoleActionAccounts", "ActionTypeNr, UserRoleId, Caption", (int)Issue, 1, newEntry + " 98");
            Assert.True(movements.NewData(model).OK);
            int nr = model.SelectedMovementId.Value;
            Assert.Equal(newEntry + " 99", Stock.Field<string>("SELECT Caption FROM RoleActionAccounts WHERE Nr=@p0", nr));   // the next number after the highest
            Assert.Equal((2, (int)Issue), (Stock.Field<int>("SELECT UserRoleId FROM RoleActionAccounts WHERE Nr=@p0", nr), Stock.Field<int>("SELECT ActionTypeNr FROM RoleActionAccounts WHERE Nr=@p0", nr)));
            movements.SetMovement(model);
            model.Caption = Stock.Unique("Issue to users");
            movements.Save(model);
            Assert.Equal(model.Caption, Stock.Field<string>("SELECT Caption FROM RoleActionAccounts WHERE Nr=@p0", nr));
            movements.Delete(model);
            Assert.Equal(0, Stock.Field<int>("SELECT COUNT(*) FROM RoleActionAccounts WHERE Nr=@p0", nr));
        }

        [Fact]
        public void TheStockAnalysisFindsStockValuesThatDifferFromTheBookingsAndRepairsThem()
        {
            int none = Stock.Account(Unavailable), stock = Stock.Account(InStock);
            int part = Stock.Part(out _, out _);
            Stock.Booking(IncreaseInventory, none, stock, part, 6, Done);
            var analysis = Service<ILogisticsSetupService>().Analysis;
            Assert.True(analysis.Analyze() > 0);
            Pump(() => analysis.AnalysisState == Shared.Enums.LogisticsSetupAnalysisState.AnalysisDone);
            Assert.True(analysis.ErrorPartCount > 0);
            analysis.Fix();
            Pump(() => analysis.AnalysisState == Shared.Enums.LogisticsSetupAnalysisState.FixingDone);
            Assert.Equal((6, 6), (Stock.Field<int>("SELECT Stock FROM SiteParts WHERE PartID=@p0", part), Stock.Field<int>("SELECT Available FROM SiteParts WHERE PartID=@p0", part)));
        }

        /// <summary>Runs the UI thread's messages (the background workers report there) until the condition holds.</summary>
        static void Pump(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < until)
                System.Windows.Forms.Application.DoEvents();
            Assert.True(condition());
        }

        [Fact]
        public void ExpertsAreTheOwnersMarkedAsExpertAndFoundBesideTheProgram()
        {
            int owner = Stock.Field<int>("SELECT MAX(Nr) FROM Owner") + 1;
            Stock.Insert("Owner", "Nr, Expert", owner, true);
            var experts = Service<IExpertService>();
            var model = experts.GetModel<ExpertSelectModel>("Parts");
            var expert = model.ExpertItems.Single(e => e.Nr == owner);
            Assert.True(expert.IsVisible);
            Assert.Equal("Parts", expert.ToolOrPartEntityName);
            Assert.True(model.ExpertItems.Count >= 9);
            Assert.False(experts.FindFile(expert));
            string file = System.IO.Path.Combine(WTIO.DrabeRelRootDirectory, $"WTE{owner}.mdb");
            System.IO.File.WriteAllText(file, "");
            try
            {
                Assert.True(experts.FindFile(expert));
                Assert.Equal(file, expert.FullFilePath);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void TheLicenceAndInformationPagesShowNoLicenceAndTheDatabase()
        {
            var licences = Service<ILicenseService>();
            var model = licences.GetModel();
            licences.FillData(model);
            Assert.Contains(model.Licenses, l => l.ProductId == Protection.WTLicense.Product.WTLogistics && l.DisplayString == "WTLogistics: fault");
            Assert.Contains("Logistics: False", model.LicenseInfo);

            // The model's initialisers read the build date of the entry assembly, here the test host: its file names are set as they set them.
            var info = (MaintenanceModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MaintenanceModel));
            (info.WTCompLabel, info.WTDNCLabel, info.WinLineLabel, info.ShapeLabel) = ("WTComp.dll", "WTDNC.ocx", "WinLine.dll", "WTShape.exe");
            (info.PresettingLabel, info.ReportingLabel, info.DXFGeneratorLabel) = ("WT-PresettingTool.exe", "WT-Reporting.exe", "WTDxfGenerator.exe");
            var maintenance = Service<IMaintenanceService>();
            maintenance.FillData(info);
            Assert.Equal(("2023.3", "Admin", "admins"), (info.WTDataVersion, info.LanriNorUser, info.RolesList));
            Assert.EndsWith("WTData.mdb", info.WTDataPath);
            Assert.True(info.IsUserAdmin);
            Assert.Equal("Not installed:", info.ReportingPath);
            Assert.True(info.MetricChecked);
            info.InchChecked = true;
            maintenance.SaveData(info);
            Assert.Equal(UnitSystems.Imperial, AppSettings.GetInstance().UnitSystem);
            info.MetricChecked = true;
            maintenance.SaveData(info);
        }

        [Fact]
        public void TheDashboardCountsTheCreatedEntitiesAndTheMostUsedParts()
        {
            int part = Stock.Part(out _, out int unr);
            var created = new DateTime(2020, 5, 4);
            Stock.Exec("UPDATE Parts SET GDate=@p0 WHERE ID=@p1", created, part);
            for (int pos = 1; pos <= 30; pos++)
                Stock.Insert("ToolParts", "ToolNr, Pos, PartID, Nbr", -part, pos, part, 1);
            var dashboard = DrabeRel.DxDashboardDataProvider;
            Assert.Contains((IEnumerable<ITimestampedAmount>)dashboard.GetData(DashboardDataType.CreatedParts), e => e.TS == created && e.Amount == 1);
            Assert.Contains((IEnumerable<TopAmountsx2>)dashboard.GetData(DashboardDataType.TopPartsUsed), t => t.Amount1 == 30 && t.Caption.Contains(unr.ToString()));
            foreach (var type in Enum.GetValues(typeof(DashboardDataType)).Cast<DashboardDataType>().Where(t => t >= DashboardDataType.CreatedParts))
                Assert.NotNull(((IEnumerable<object>)dashboard.GetData(type)).ToList());
        }
    }
}
