/*
 * Part is a database-bound entity for a row of the Parts table, with stock and site bookkeeping
 * layered on top. Its property setters go through SetField, and the overridden insert, update and
 * delete calls persist the row; update also writes the current site's SitePart and delete drops it
 * from the cached list. Per-site stock lives in a lazily loaded SiteParts list that is reloaded
 * whenever ID changes. GetSitePartsDataSource combines account amounts and a per-site SQL query
 * into the rows shown to the user. AreStockValuesCorrupted, CheckAndFixStockValues and
 * FixStockValues rebuild stock from account balances and overwrite the stored SitePart values when
 * they disagree.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using GalviDex.Base;
using System.Reflection;
using GalviDex.Platform.Business;
using GalviDex.Platform.Logistics;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Maps to the Parts table with key column ID; the Actions and CustomData rows whose PartID
    /// matches are child relations marked DeleteChild = true, so they go with the part.
    /// </summary>
    [LoggedEntity]
    [DBTable("Parts", "ID", KeyName = "ID"), ChildRelation("Actions", "PartID", false, DeleteChild = true)]
    [ChildRelation("CustomData", "PartID", false, DeleteChild = true)]
    [EntityContext(EntityContext.Part)]
    public class Part : ToolAndPartBase, IUpdatableFromCat, IHasOwner, ITempSettingBound, IAppUserSelectionBound
    {
        /// <summary>
        /// Logger instance.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Built on first use of Mapper and then shared by every Part instance; it is used here to
        /// turn account rows into PartsInAccountInfo objects.
        /// </summary>
        private static readonly Lazy<IMapper> _autoMapperLazy = new Lazy<IMapper>(AutoMapperHelper.GetMapper);
        private static IMapper Mapper => _autoMapperLazy.Value;

        #region Fields
	
        /// <summary>
        /// Primary key of the Parts row; CutDataListParentValue and the SiteParts lookups key on
        /// it.
        /// </summary>
        private int _ID;
	
        private float _ZMin;
	
        private string _MID;
	
        private string _Adapt;
	
        private string _UID;
	
        private int? _UNr;
	
        private bool _Cutter;
	
        /// <summary>
        /// Stored in the UMDate column (see the MDate attribute), not in a column named after the
        /// field.
        /// </summary>
        private DateTime? _mDate;
	
        private string _mUser;
	
        private short _OwnerNr;
	
        private bool _MeasurePoint;
	
        private float? _SpinArc;
	
        private short? _SpinDir;
	
        private float? _NeckDia;
	
        private float? _UseLength;
	
        private string _InfoLink1;
	
        private string _InfoLink2;
	
        private string _InfoLink3;
	
        private short _WearPart;
	
        private int? _PackageSize;
	
        private bool _IsUnique;
	
        private float? _YInfluence;
	
        private short? _ArcInfluenceX;
	
        private short? _ArcInfluenceZ;
	
        private short? _MasksSubNr;
	
        private string _InfoLink;
	
        private int? _UClass;
	
        private int _GroupID;
	
        private int? _PartPicID;
	
        /// <summary>
        /// Lazily created cache behind SiteParts; null until that property is first read.
        /// </summary>
        private SitePartsList _SiteParts;

        #endregion Fields
	
        #region Properties

        /// <summary>
        /// 
        /// </summary>
        [DBFieldLong(Copyable = false)]
        public override long Nr
        {
			get { return this._Nr; }
            set { this.SetField(ref this._Nr, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldInt(Copyable = false)]
        public int ID
        {
			get { return this._ID; }
            set { this.SetField(ref this._ID, value); }
        }
	
        /// <summary>
        /// Default child record for timedata list (<see cref="CutDataListParentValue">property CutDataListParentValue</see>)
        /// </summary>
        protected override int CutDataListParentValue { get { return ID; } }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldFloat, MeasurementDetails]
        public float ZMin
        {
			get { return this._ZMin; }
            set { this.SetField(ref this._ZMin, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldString]
        public string MID
        {
			get { return this._MID; }
            set { this.SetField(ref this._MID, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string Adapt
        {
			get { return this._Adapt; }
            set { this.SetField(ref this._Adapt, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string UID
        {
			get { return this._UID; }
            set { this.SetField(ref this._UID, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? UNr
        {
			get { return this._UNr; }
            set { this.SetField(ref this._UNr, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldBool]
        public bool Cutter
        {
			get { return this._Cutter; }
            set { this.SetField(ref this._Cutter, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldDateTime(DefaultValue = null, DBFieldName = "UMDate", Copyable = false)]
        public DateTime? MDate
        {
			// Not copyable, so copying one part to another leaves the target's modification date
			// unchanged.
			get { return this._mDate; }
            set { this.SetField(ref this._mDate, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null, DBFieldName = "USign", Copyable = false)]
        public string MUser
        {
			get { return this._mUser; }
            set { this.SetField(ref this._mUser, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short OwnerNr
        {
			get { return this._OwnerNr; }
            set { this.SetField(ref this._OwnerNr, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldBool]
        public bool MeasurePoint
        {
			get { return this._MeasurePoint; }
            set { this.SetField(ref this._MeasurePoint, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldFloat(DefaultValue = null)]
        public float? SpinArc
        {
			get { return this._SpinArc; }
            set { this.SetField(ref this._SpinArc, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldShort(DefaultValue = (short)1)]
        public short? SpinDir
        {
			get { return this._SpinDir; }
            set { this.SetField(ref this._SpinDir, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldFloat(DefaultValue = null), MeasurementDetails]
        public float? NeckDia
        {
			get { return this._NeckDia; }
            set { this.SetField(ref this._NeckDia, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldFloat(DefaultValue = null), MeasurementDetails]
        public float? UseLength
        {
			get { return this._UseLength; }
            set { this.SetField(ref this._UseLength, value); }
        }
	
        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public virtual string InfoLink1
        {
			get { return this._InfoLink1; }
            set { this.SetField(ref this._InfoLink1, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public virtual string InfoLink2
        {
			get { return this._InfoLink2; }
            set { this.SetField(ref this._InfoLink2, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public virtual string InfoLink3
        {
			get { return this._InfoLink3; }
            set { this.SetField(ref this._InfoLink3, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldShort(DefaultValue = (short)0)]
        public short WearPart
        {
			get { return this._WearPart; }
            set { this.SetField(ref this._WearPart, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldInt(DefaultValue = (int)1)]
        public int? PackageSize
        {
			get { return this._PackageSize; }
            set { this.SetField(ref this._PackageSize, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldBool(DefaultValue = false)]
        public bool IsUnique
        {
			get { return this._IsUnique; }
            set { this.SetField(ref this._IsUnique, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldFloat(DefaultValue = null), MeasurementDetails]
        public float? YInfluence
        {
			get { return this._YInfluence; }
            set { this.SetField(ref this._YInfluence, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short? ArcInfluenceX
        {
			get { return this._ArcInfluenceX; }
            set { this.SetField(ref this._ArcInfluenceX, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short? ArcInfluenceZ
        {
			get { return this._ArcInfluenceZ; }
            set { this.SetField(ref this._ArcInfluenceZ, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public virtual short? MasksSubNr
        {
			get { return this._MasksSubNr; }
            set { this.SetField(ref this._MasksSubNr, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string InfoLink
        {
			get { return this._InfoLink; }
            set { this.SetField(ref this._InfoLink, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? UClass
        {
			get { return this._UClass; }
            set { this.SetField(ref this._UClass, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int GroupID
        {
			get { return this._GroupID; }
            set { this.SetField(ref this._GroupID, value); }
        }

        /// <summary>
        /// 
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public virtual int? PartPicID
        {
			get { return this._PartPicID; }
            set { this.SetField(ref this._PartPicID, value); }
        }

        #endregion Properties

        #region DB Interaction

        /// <summary>
        /// Assigns current field values to the insert-command parameters
        /// </summary>
        protected override void AssignValuesToInsertParameters()
        {
            // The general assignment runs first and the key is overwritten afterwards; swapping
            // the two calls would let the general assignment put this object's ID back.
            AssignValuesToCommandParameters(InsertCommand);

            // this section starts with keyfield
            AssignValueToCommandParameter(InsertCommand, "ID", null);
        }

        /// <summary>
        /// See <see cref="WTDataBound.DBInsert()" />
        /// </summary>
        public override int DBInsert()
        {
            // The connection is taken before the try block, so the finally block can always hand
            // it back, even when the insert throws.
            DbConnection conn = this.WTDP.GetConnection();
            try
            {
                // Creation and modification data must be stamped before the parameters are
                // assigned, or the insert would write the old values.
                UpdateCreationData();
                UpdateModificationData();

                // When the owner keys disagree, new keys are generated from the master owner
                // number before the row is written.
                if (!this.AreOwnerKeysConsistent())
                    this.SetNewKeys(AppUserSettings.GetInstance().MasterOwnerNr);

                this.AssignValuesToInsertParameters();
                // SetUnchangedOnSuccess receives the row count together with EntityState.Added;
                // the count it passes back is what this method returns.
                int rowsAffected = 
                    SetUnchangedOnSuccess(WTDP.ExecuteNonQuery(InsertCommand, conn), EntityState.Added);

                // Logging and cleanup of the child relations happen only when at least one row was
                // written; a zero count returns 0 with no log entry.
                if (rowsAffected > 0)
                {
                    EntityLog.Add(this, LogStates.Add);
                    this.DeleteChildRelationRecords();
                }
                return rowsAffected;
            }
            catch (Exception ex)
            {
                // Any failure, including one raised by the logging step, is rethrown wrapped, with
                // ToString naming the part in the message.
                throw new WTDataBoundException(string.Format("DBInsert transaction failed for {0}", this.ToString()), ex);
            }
            finally
            {
                this.WTDP.ReleaseConnection(conn);
            }
        }

        /// <summary>
        /// Updates data in the DB. This implementation uses assigning parameter values to a static command object.
        /// </summary>
        /// <returns>See <see cref="WTDataBound.DBUpdate()" /></returns>
        public override int DBUpdate()
        {
            // The row count returned is that of the Parts update alone; the SitePart update that
            // follows does not change it.
            int result = base.DBUpdate();

            // update entity in WT+ too provided that there's such a row in SQL+
            CurrentSitePartAD?.DBUpdate();

            return result;
        }

        /// <summary>
        /// Deletes this Record from DB.
        /// </summary>
        /// <returns >Returns the number of rows affected.</returns>
        public override int DBDelete()
        {
            int res = base.DBDelete();

            // Only the current site's entry is removed, and only from the in-memory list;
            // SiteParts of other sites stay in the cache.
            var activeSP = this.CurrentSitePart;
            if (activeSP != null)
                SiteParts.Remove(activeSP);

            return res;
        }

        #endregion DB Interaction

        #region SiteParts-related
        public SitePartsList SiteParts
        {
            get
            {
                // Created once per Part with this part's data provider.
                if (this._SiteParts == null)
                    this._SiteParts = new SitePartsList(WTDP);

                // Runs on every read, so after ID changes the next access returns the SitePart
                // rows of the new part.
                this._SiteParts.LoadIfParentChanged(this.ID);

                return this._SiteParts;
            }
        }

        /// <summary>
        /// Keeps the per-site rows and the raw account rows together, so UpdateStockToBestValue can
        /// compare the two from one argument.
        /// </summary>
        private struct BookingInfos
        {
            public List<BookingInfo> sitesList;
            public List<PartsInAccountInfo> currentSiteAccountsList;
        }

        /// <summary>
        /// Returns booking rows in display order. Current-site account rows come first, sorted by
        /// caption. Then comes the current site's own row, inserted at index 0. In multi-site mode
        /// the other sites and an "all sites" total follow. On any exception the error is logged
        /// and a failed result carrying the message is returned instead of throwing.
        /// </summary>
        public WTXResult<IEnumerable<BookingInfo>> GetSitePartsDataSource()
        {
            log.Debug("Retrieving Stock/Available/Ordered amounts for siteparts and accounts within sites");
            // The current site number is read once, so every filter below uses the same value.
            var currentSiteNr = Site.CurrentNr;
            BookingInfos bookingInfos = default;
            try
            {

                // Amounts of this part in each account, across all sites; each row becomes a
                // PartsInAccountInfo through AutoMapper.
                var dtAccountsAccess = WTAccount.PartsAvailableInAccounts(this.ID);
                bookingInfos.currentSiteAccountsList = new List<PartsInAccountInfo>();
                bookingInfos.currentSiteAccountsList.AddRange(dtAccountsAccess.AsEnumerable().Select(Mapper.Map<DataRow,PartsInAccountInfo>));

                // Non-commission accounts of the current site. Rows of the same account are summed
                // into one entry, entries with a total of 0 or less are dropped, and each entry is
                // flagged HasCommission = true.
                List<PartsInAccountInfo> pInSSearchAccess = bookingInfos.currentSiteAccountsList.Where(pInfo => pInfo.SiteNr == currentSiteNr && pInfo.AccountTypeNr != (int)WTAccountTypes.Commission)
                        .GroupBy(info => new { info.AccountTypeNr, info.AccountNr, info.AccountName, info.AccountTypeName })
                        .Select(g => new PartsInAccountInfo
                        {
                            AccountName = g.Key.AccountName,
                            AccountTypeName = g.Key.AccountTypeName,
                            AccountNr = g.Key.AccountNr,
                            AccountTypeNr = g.Key.AccountTypeNr,
                            Amount = g.Sum(x => x.Amount),
                            FromAccountName = "",
                            HasCommission = true
                        })
                        .Where(pInAccount => pInAccount.Amount > 0).ToList();

                // Commission accounts of the current site that have HasCommission set, summed per
                // account in the same way and kept only when the sum is positive.
                List<PartsInAccountInfo> cInSSearchAccess = bookingInfos.currentSiteAccountsList.Where(pInfo => pInfo.SiteNr == currentSiteNr && pInfo.AccountTypeNr == (int)WTAccountTypes.Commission && pInfo.HasCommission)
                        .GroupBy(info => new { info.AccountTypeNr, info.AccountNr, info.AccountName, info.AccountTypeName, info.HasCommission })
                        .Select(g => new PartsInAccountInfo
                        {
                            AccountName = g.Key.AccountName,
                            AccountTypeName = g.Key.AccountTypeName,
                            AccountNr = g.Key.AccountNr,
                            AccountTypeNr = g.Key.AccountTypeNr,
                            Amount = g.Sum(x => x.Amount),
                            FromAccountName = "",
                            HasCommission = g.Key.HasCommission
                        })
                        .Where(pInAccount => pInAccount.Amount > 0).ToList();

                // Commission accounts without HasCommission are not filtered by site and not
                // grouped; each positive row is kept as it is.
                List<PartsInAccountInfo> cInNSSearchAccess = bookingInfos.currentSiteAccountsList.Where(pInfo => pInfo.AccountTypeNr == (int)WTAccountTypes.Commission && pInfo.HasCommission == false)
                        .Where(pInAccount => pInAccount.Amount > 0)
                        .ToList();

                pInSSearchAccess.AddRange(cInSSearchAccess);
                pInSSearchAccess.AddRange(cInNSSearchAccess);
                // The three lists are merged, sorted by DisplayName, and filtered to displayable
                // entries. The sort runs before the filter, so the order is by name regardless of
                // which list a row came from.
                List<PartsInAccountInfo> accessPartsInAccounts = pInSSearchAccess.OrderBy(partAmountInfo => partAmountInfo.DisplayName).Where(accInfo => accInfo.IsDisplayable).ToList();

                // Each account entry becomes a booking row tagged with the current site number.
                var bInfos = accessPartsInAccounts
                    .Select(partAmountInfo => new BookingInfo
                    {
                        Caption = partAmountInfo.DisplayName,
                        SiteNr = currentSiteNr,
                        Stock = partAmountInfo.Stock,
                        Available = partAmountInfo.Available,
                        Ordered = partAmountInfo.Ordered,
                        IsGreyed = partAmountInfo.IsGreyed

                    })
                    .ToList();

                // Searching amounts for sites
                string query = "SELECT Sites.Name AS SiteName, Stock, Available, Ordered, Sites.Nr AS SiteNr FROM Sites " +
                               "LEFT JOIN (SELECT SiteParts.SiteNr, Stock, Available, Deb.Ordered AS Ordered FROM SiteParts" + 
                               " LEFT JOIN (SELECT SUM(Actions.Debit) AS Ordered, SiteNr, PartId FROM (Actions" +
                               " INNER JOIN Accounts ON Actions.AccountNrFrom=Accounts.Nr) INNER JOIN Commissions ON Commissions.Nr = Actions.CommissionNr"+
                               " WHERE ActionTypeNr=@ActionTypeNr AND Actions.PartId=@PartId1 AND Actions.State=@ActionState" +
                               " GROUP BY SiteNr, PartId) AS Deb ON SiteParts.PartId=Deb.PartId AND SiteParts.SiteNr=Deb.SiteNr WHERE SiteParts.PartId=@PartId2) AS sp ON sp.SiteNr=Sites.Nr;";


                // The part ID is bound twice, as @PartId1 and @PartId2, because the query
                // references it in two places.
                var dtSitesAccess = this.WTDP.FillDataTable(query, new[] { "@ActionTypeNr", "@PartId1", "@ActionState", "@PartId2" }, new object[] { WTActionTypes.Purchase, this.ID, WTActionStates.Active, this.ID});
                // NULL Stock, Available and Ordered become 0. Ordered is read as object and
                // converted, so any numeric type the SUM returns is accepted.
                bookingInfos.sitesList = dtSitesAccess.AsEnumerable()
                    .Select(dr => new BookingInfo
                    {
                        Caption = Convert.ToInt32(dr.Field<int>("SiteNr")) == currentSiteNr && !LanriNorApp.IsMultiSiteMode
                            ? WTLanguage.GetInstance("WTT").GetMsgSafe(33, "Total")
                            : dr.Field<string>("SiteName"),
                        SiteNr = Convert.ToInt32(dr.Field<int>("SiteNr")),
                        Stock = dr["Stock"] is DBNull ? 0 : Convert.ToInt32(dr.Field<int>("Stock")),
                        Available = dr["Available"] is DBNull
                            ? 0
                            : Convert.ToInt32(dr.Field<int>("Available")),
                        Ordered = dr["Ordered"] is DBNull ? 0 : Convert.ToInt32(dr.Field<object>("Ordered"))
                    })
                    .OrderBy(bi => bi.Caption)
                    .ToList();


                // Since we already have sums for currentSite accounts, insert that site on the first position
                bInfos.Insert(0, bookingInfos.sitesList.First(bInfo => bInfo.SiteNr == Site.CurrentNr));

                // Add other sites in multisite mode
                if (LanriNorApp.IsMultiSiteMode)
                {

                    // The other sites are appended after the current-site rows, in caption order.
                    bInfos.InsertRange(bInfos.Count,
                        bookingInfos.sitesList.Where(bInfo => bInfo.SiteNr != currentSiteNr));

                    // All rows are grouped under one constant key to produce a single total with
                    // SiteNr 0. Example: sites holding stock 4 and 6 give a total of 10; NULL
                    // amounts count as 0.
                    BookingInfo totalDataRow = dtSitesAccess.AsEnumerable()
                        .GroupBy(dr => 0)
                        .Select(site => new BookingInfo
                        {
                            Caption=WTLanguage.GetDefaultInstance().GetCaptionSafe("WT", nameof(Part), "AllSites", "All stores"),
                            SiteNr = 0,
                            Stock = site.Sum(dr => dr["Stock"] is DBNull ? 0 : dr.Field<int>("Stock")),
                            Available = site.Sum(dr => dr["Available"] is DBNull ? 0 : dr.Field<int>("Available")),
                            Ordered = site.Sum(dr => dr["Ordered"] is DBNull ? 0 : Convert.ToInt32(dr.Field<object>("Ordered")))

                        }).First();
                    bInfos.Add(totalDataRow);

                    // Called only in multi-site mode. It writes nothing into bInfos and only logs
                    // mismatches.
                    UpdateStockToBestValue(ref bookingInfos);
                }

                return new WTXResult<IEnumerable<BookingInfo>>(bInfos);
            }
            catch (Exception ex)
            {
                log.Error(WTDebug.Exception2String(ex));

                return new WTXResult<IEnumerable<BookingInfo>>(WTResult.Fail, ex.Message, ex);
            }
        }

        /// <summary>
        /// Compares the amounts summed over the accounts of every site with the amounts read for that site
        /// and logs a warning where they differ.
        /// </summary>
        /// <param name="infos"></param>
        private void UpdateStockToBestValue(ref BookingInfos infos)
        {
            // For each site, the positive and displayable accounts of that site are summed into
            // one BookingInfo. When none remain, the sum is treated as all zeros. Ordered is
            // summed but not compared.
            foreach (var site in infos.sitesList)
            {
                var modifiedSite = infos.currentSiteAccountsList.Where(pInfo => pInfo.SiteNr == site.SiteNr)
                .GroupBy(info => new { info.AccountTypeNr, info.AccountNr, info.AccountName, info.AccountTypeName, info.HasCommission })
                .Select(g => new PartsInAccountInfo
                {
                    AccountName = g.Key.AccountName,
                    AccountTypeName = g.Key.AccountTypeName,
                    AccountNr = g.Key.AccountNr,
                    AccountTypeNr = g.Key.AccountTypeNr,
                    Amount = g.Sum(x => x.Amount),
                    FromAccountName = "",
                    HasCommission = g.Key.HasCommission
                })
                .Where(pInAccount => pInAccount.IsDisplayable && pInAccount.Amount > 0)
                .GroupBy(info => new { info.SiteNr })
                .Select(gP
                    => new BookingInfo
                    {
                        SiteNr=site.SiteNr,
                        Stock = gP.Sum(x => x.Stock),
                        Available = gP.Sum(x => x.Available),
                        Ordered = gP.Sum(x => x.Ordered)
                    })
                    .FirstOrDefault();

                if (modifiedSite is null)
                    modifiedSite = new BookingInfo() { SiteNr = site.SiteNr, Stock = 0, Available = 0, Ordered = 0 };

                var currSite = infos.sitesList.First(s => s.SiteNr == site.SiteNr);

                // Example: accounts summing to stock 5 and available 3, against a site row of 5
                // and 4, trigger a warning. The site row itself is left unchanged.
                if (modifiedSite.Stock != currSite.Stock || modifiedSite.Available != currSite.Available)
                {
                    log.Warn(string.Format(WTLanguage.GetDefaultInstance().GetMsgSafe(21, "Part({0})/Site({1}/{2}): amounts calculated for accounts (S={3}, A={4}) differ from those got for sites (S={5}, A={6})"),
                                          this.ID, // part id
                                          currSite.SiteNr,
                                          currSite.Caption,
                                          modifiedSite.Stock,
                                          modifiedSite.Available,
                                          // original values
                                          currSite.Stock,
                                          currSite.Available));

                }
            }
        }

        /// <summary>
        /// A lookup without creation: null when the current site has no SitePart for this part.
        /// </summary>
        public SitePart CurrentSitePart
        {
            get { return this.GetSitePart(); }
        }

        /// <summary>
        /// Returns a WT+DbLink version of the current <see cref="CurrentSitePart">SitePart</see>.
        /// Returns <c>null</c> if no SitePart with the current SiteNr.
        /// <para>If <see cref="AppSettings.WTPlus"/> is off returns a native flavour of <see cref="CurrentSitePart"/></para>
        /// </summary>
        public SitePart CurrentSitePartAD
        {
            get
            {
                // The returned object is new on each read when WTPlus is on; changes made to it do
                // not reach the cached SitePart.
                var sp = this.CurrentSitePart;
                if (sp == null) return null;
                if (!AppSettings.GetInstance().WTPlus) return sp;

                var spAD = new SitePartAD(WTDP); 
                spAD.CopyFrom(sp, true, false, true);
                return spAD;
            }
        }


        /// <summary>
        /// Создание новой записи связи Part-Site для переопределенного склада
        /// </summary>
        /// <param name="originalSitePart">Склад скопированному или GetSitePart(siteNr) если null</param>
        /// <param name="siteNr">Номер склада назначения.</param>
        /// <returns>Новый объект SitePart полностью определенный в связи с PartNr и SiteNr</returns>
        public SitePart CreateNewSitePart(SitePart originalSitePart = null, int siteNr = int.MaxValue)
        {
            // Returns the existing SitePart for the site when there is one, so this method can
            // overwrite and save an existing record rather than add a second. Otherwise a new
            // record is added through DBAdd.
            var sitePart = this.GetSitePart(siteNr, true, true);
            if (originalSitePart != null)
                sitePart.CopyFrom(originalSitePart, false);
            sitePart.PartID = this.ID;
            // int.MaxValue stands for "current site", the same convention GetSitePart uses.
            sitePart.SiteNr = siteNr == int.MaxValue ? Site.CurrentNr : siteNr;
            // PSUsed is set only for copies; a blank SitePart keeps its default.
            if (originalSitePart != null)
                sitePart.PSUsed = true;
            // Always persisted before it is returned.
            sitePart.DBUpdate();
            return sitePart;
        }
        
        /// <summary>
        /// Looks up the cached SiteParts by site number. When nothing matches, it returns null
        /// unless asked to create. A created instance is always added to the cached list; with
        /// createNewRecordAsWell it is added through DBAdd instead of a plain Add.
        /// </summary>
        public SitePart GetSitePart(int siteNr = int.MaxValue, bool createNewInstanceIfMissing = false, bool createNewRecordAsWell = false)
        {
            if (siteNr == int.MaxValue)
                siteNr = Site.CurrentNr;

            SitePart result = this.SiteParts.FirstOrDefault(sitePart => sitePart.SiteNr == siteNr);

            if ((result == null) && createNewInstanceIfMissing)
            {
                result = new SitePart(this.WTDP, siteNr, this.ID);
                if (createNewRecordAsWell)
                    this.SiteParts.DBAdd(result); // the new one will be added at the end
                else
                    this.SiteParts.Add(result);
            }
            
            return result;
        }

        public void UpdateSiteParts(SitePart sp)
        {
            // The match is on both PartID and SiteNr. The entry is replaced or appended in the
            // cached list only; nothing is written to the database.
            int index = this.SiteParts.FindIndex(0, this.SiteParts.Count,
                                                 el => (el.PartID == sp.PartID) && (el.SiteNr == sp.SiteNr));
            if (index > -1)
                this.SiteParts[index] = sp;
            else
                this.SiteParts.Add(sp);
        }

        /// <summary>
        /// Delegates to the current site's SitePart. It reads false when there is none, and a set
        /// is then silently dropped.
        /// </summary>
        public bool Preferred
        {
            get
            {
                SitePart cutsp = this.CurrentSitePart;
                return (cutsp != null) && cutsp.Preferred;
            }
            set
            {
                SitePart cutsp = this.CurrentSitePart;
                if (cutsp != null)
                    cutsp.Preferred = value;
            }
        }

        /// <summary>
        /// Classifies an action row as inbound for the given site. A move between active sessions
        /// counts as inbound only when SiteNrTo is that site. Compared with IsCDInbound, this list
        /// also includes MoveActSessTtoSite.
        /// </summary>
        private static bool IsCInbound(DataRow dr, int siteNr)
        {
            return
                dr.Field<int>("ActionTypeNr").IsOneOf((int)WTActionTypes.Account2ActiveSession, (int)WTActionTypes.Account2Account, (int)WTActionTypes.Account2StockStandard, (int)WTActionTypes.MoveActSessTtoSite) ||
              (dr.Field<int>("ActionTypeNr") == (int)WTActionTypes.MoveActSessTtoActSessT && dr.Field<int>("SiteNrTo") == siteNr);
                
        }
        /// <summary>
        /// Outbound counterpart of IsCInbound: a move between sessions counts as outbound only when
        /// SiteNrFrom is the site. CompleteCutDataUsage is outbound here, where IsCDOutbound uses
        /// CancelAssign instead.
        /// </summary>
        private static bool IsCOutbound(DataRow dr, int siteNr)
        {
            return
                dr.Field<int>("ActionTypeNr").IsOneOf((int)WTActionTypes.StockStandard2Account, (int)WTActionTypes.CompleteCutDataUsage) ||
              (dr.Field<int>("ActionTypeNr") == (int)WTActionTypes.MoveActSessTtoActSessT && dr.Field<int>("SiteNrFrom") == siteNr);
        }
        /// <summary>
        /// Same rule as IsCInbound, except that MoveActSessTtoSite is not counted as inbound.
        /// </summary>
        private static bool IsCDInbound(DataRow dr, int siteNr)
        {
            return
                dr.Field<int>("ActionTypeNr").IsOneOf((int)WTActionTypes.Account2ActiveSession, (int)WTActionTypes.Account2Account, (int)WTActionTypes.Account2StockStandard) ||
              (dr.Field<int>("ActionTypeNr") == (int)WTActionTypes.MoveActSessTtoActSessT && dr.Field<int>("SiteNrTo") == siteNr);
        }
        /// <summary>
        /// Same rule as IsCOutbound, with CancelAssign in place of CompleteCutDataUsage.
        /// </summary>
        private static bool IsCDOutbound(DataRow dr, int siteNr)
        {
            return
                dr.Field<int>("ActionTypeNr").IsOneOf((int)WTActionTypes.StockStandard2Account, (int)WTActionTypes.CancelAssign) ||
              (dr.Field<int>("ActionTypeNr") == (int)WTActionTypes.MoveActSessTtoActSessT && dr.Field<int>("SiteNrFrom") == siteNr);
        }

        /// <summary>
        /// Возвращает словарь с значениями запаса, рассчитанными по истории действий.
        /// Целевой словарь представляет из себя значения SiteNr - Stock со всеми складами.
        /// Если <paramref name="siteNr"/> не равно Int32.MaxValue (стандартному), то выполняется поиск только по заданному  складу.
        /// </summary>
        /// <param name="partId">ID детали для поиска</param>
        /// <param name="siteNr">Номер склада для поиска</param>
        /// <returns>Список с идентификаторами складов и расчитанным запасом</returns>
        public static IDictionary<int, ActionInfo> GetStockValuesFromHistory(int partId, int siteNr = Int32.MaxValue)
        {
            // Получаем список номеров складов для обработки
            var dtSitenr =
                WTDataProvider.GetDefaultInstance().FillDataTable("SELECT Nr FROM Sites " +
                                                                  (siteNr == Int32.MaxValue
                                                                      ? ""
                                                                      : "WHERE Nr=" + siteNr) + " ORDER BY Nr");
            // Инициализируем и заполняем данными словарь
            IDictionary<int, ActionInfo> stockinfos = new Dictionary<int, ActionInfo>();
            // An empty Sites table, or a siteNr that matches no site, yields an empty dictionary.
            var sitenrs = dtSitenr.AsEnumerable().Select(row => row.Field<int>("Nr"));
            foreach (int sNr in sitenrs)
            {
                // Available is the sum over the site's InStock accounts; Stock adds the InUse
                // accounts on top. Example: 3 in stock and 2 in use give Available 3 and Stock 5.
                int aval = StockValuesByAccountType(partId, sNr, WTAccountTypes.InStock);
                int stock = aval + StockValuesByAccountType(partId, sNr, WTAccountTypes.InUse);
                ActionInfo stockinfo = new ActionInfo
                {
                    Stock = stock,
                    Available = aval
                };
                // The site number is the key, so each site appears once.
                stockinfos[sNr] = stockinfo;
            }

            return stockinfos;
        }

        /// <summary>
        /// Выполняет запрос всей имеющейся истории внутри одного склада и одного типа аккаунта.
        /// </summary>
        /// <param name="partId">ID детали для поиска</param>
        /// <param name="sNr">Номер склада для обработки</param>
        /// <param name="accountType">Тип аккаунта для обработки</param>
        /// <returns>Запас в указанном складе и с типом аккаунта</returns>
        private static int StockValuesByAccountType(int partId, int sNr, WTAccountTypes accountType)
        {
            // Sums the part's amount over every account of the given type at the given site; a
            // site with no such accounts gives 0.
            int availableStockInAccounts = 0;
            var dtRplRow = WTDataProvider.GetDefaultInstance()
                .FillDataTable(WTDataProvider.GetDefaultInstance().GetQuery.
                        S_AccountNumbersForTypeOrderedByCaption(String.Format(" AND SiteNr={0} ", sNr), (int)accountType));
            // Each account found is queried separately, one call per account number.
            var accounts = dtRplRow.AsEnumerable().Select(row => row.Field<int>("Nr"));
            foreach (int accnr in accounts)
            {
                // Получаем запас детали в аккаунте
                availableStockInAccounts += (short)WTAccount.PartsAvailableInAccount(accnr, partId);
            }
            return availableStockInAccounts;
        }

        /// <summary>
        /// Выполняет проверку хранимых данных с расчитанными на основе истории действий.
        /// В случае неспоставления возвращает <c>True</c>, в обратном случае <c>False</c>
        /// </summary>
        public bool AreStockValuesCorrupted(out List<SitePart> sitePartsWithHistoryStock, int siteNr = Int32.MaxValue)
        {
            // Values rebuilt from account balances, keyed by site number.
            var historyStockValues = GetStockValuesFromHistory(this.ID, siteNr);
            // The cached list is invalidated before the comparison, so the check reads SiteParts
            // again rather than relying on possibly stale cached values.
            this.SiteParts.Invalidate();
            // A SitePart whose site is in the rebuilt values must match both Stock and Available.
            // One whose site is absent must hold 0 for both. Any single mismatch marks the part as
            // corrupted.
            var needToFix = this.SiteParts.Any(sp => 
               (historyStockValues.ContainsKey(sp.SiteNr)
                   ? sp.Stock != historyStockValues[sp.SiteNr].Stock || sp.Available != historyStockValues[sp.SiteNr].Available
                   : sp.Stock != 0 || sp.Available != 0));
            // Built only when a mismatch is found, and otherwise left null. It holds one detached
            // SitePart, with no data provider, for every site in the rebuilt values, not only the
            // mismatched ones. A null Available becomes 0.
            sitePartsWithHistoryStock = needToFix
                    ? historyStockValues.Keys.Select(sitenr => new SitePart(null, sitenr, this.ID)
                                                  {
                                                      Stock = historyStockValues[sitenr].Stock,
                                                      Available = historyStockValues[sitenr].Available ?? 0
                                                  }).ToList()
                    : null;
            return needToFix;
        }


        public bool CheckAndFixStockValues(bool skipStockCheck = false)
        {
            List<SitePart> sourceSiteParts;
            // With skipStockCheck set, nothing is checked or fixed and the result is false.
            if (! skipStockCheck && this.AreStockValuesCorrupted(out sourceSiteParts))
            { 
                // Returns true only after the fix has been written.
                this.FixStockValues(sourceSiteParts);
                return true;
            }
            return false;
        }

        public void FixStockValues(List<SitePart> sourceSiteParts)
        {
            // Every cached SitePart is overwritten and saved, including ones that already matched.
            // A site missing from the source list is set to 0/0. SingleOrDefault throws if two
            // source entries share a site number.
            foreach (var sitePart in this.SiteParts)
            {
                SitePart fromSiteParts =
                    sourceSiteParts.SingleOrDefault(sp => sitePart.SiteNr == sp.SiteNr);
                sitePart.Stock = fromSiteParts?.Stock ?? 0;
                sitePart.Available = fromSiteParts?.Available ?? 0;
                sitePart.DBUpdate();
            }
        }

        #endregion SiteParts-related
        #region IDBAccess methods

        /// <summary>
        /// Assigns valut of <see cref="KeyName"/> property to a DeleteCommand parameter
        /// </summary>
        protected override void AssignValuesToDeleteParameters()
        {
            // The delete parameter is named after KeyName and bound to ID.
            DeleteCommand.Parameters[WTDataBoundMetaDescriptor.FieldNameToParamName(KeyName)].Value = this.ID;
        }

        #endregion IDBAccess methods
        #region TimeDataSpecific
        /// <summary>
        /// Gets and instantiates TPCutter object. Sets it to be of <see cref="PartCutter"/> type.
        /// </summary>
        public override Cutter TPCutter
        {
            get
            {
                // Created and filled from this part on first access, then reused; later edits to
                // the part are not copied into the cutter.
                if (this._TPCutter == null)
                {
                    this._TPCutter = new PartCutter(this.WTDP, this.ID);
                    ((PartCutter)this._TPCutter).FillFromPart(this);
                }

                return this._TPCutter;
            }
        }

        public override string CutDataWTReportingLocation
        {
            get
            {
                return @"1-Parts";
            }
        }

        #endregion TimeDataSpecific

        /// <summary>
        /// Constructor
        /// </summary>
        public Part() { }

        /// <summary>
        /// Initialized when each Part is constructed, before the constructor body runs.
        /// </summary>
        private readonly AppUserSelections AUS = AppUserSelections.GetInstance();
	

        /// <summary>
        /// Default constructor. Calls a <c>base()</c>
        /// </summary>
        /// <param name="wtdp">Data Provider to perform operations through</param>
        /// <param name="activeNr">Active Nr of an object</param>
        public Part(WTDataProvider wtdp = null, long activeNr = 0)
          : base(wtdp)
        {
            // ID = 0 already set when base() is called
            this.ID = Convert.ToInt32(activeNr);

            // Do not relate to current Owner initially
            this.UID = null;
            // With UID and UNr cleared, a new part does not point at any existing unique item.
            this.UNr = null;
            // The modification date starts at the application's minimum date constant, not at
            // null.
            this.MDate = WTConst.DATETIME_MIN_VALUE;

            this.EntityName = "Part";

            // Whether changes to this part are tracked follows the TrackParts application setting.
            FollowTrackingSetting(nameof(AppSettings.TrackParts));

            // initialize timeData stuff for auxparts
            if (wtdp != null)
                this._CutDataList = new PartCutDataList(this.WTDP);
        }

        public override string ToString()
        {
            // Used in the DBInsert error message, so changes here change that text.
            return string.Format("{0}, ID={1}, OwnerNr={2}, UNr={3}, UClass={4}, UID={5}, MID='{6}', GroupID={7}", base.ToString(), this.ID, this.OwnerNr, UNr, UClass, UID, MID, GroupID);
        }

        /// <summary>
        /// see <see cref="Entity.IsRCTracked">Entity.IsRCTracked</see>.
        /// </summary>
        public override bool IsRCTracked
        {
            // Read from settings on every call, so a change to the setting takes effect right
            // away.
            get { return AppSettings.GetInstance().TrackParts; }
        }

        /// <summary>
        /// see <see cref="ToolAndPartBase.RevisionEntityFieldName">ToolAndPartBase.RevisionEntityFieldName</see>
        /// </summary>
        public override string RevisionEntityFieldName { get { return "PartID"; } }

        /// <summary>
        /// see <see cref="ToolAndPartBase.RevisionEntityName">ToolAndPartBase.RevisionEntityName</see>
        /// </summary>
        public override string RevisionEntityName { get { return "Part"; } }

        /// <summary>
        /// see <see cref="ToolAndPartBase.CutDataEntityDescription">Entity.CutDataEntityDescription</see>.
        /// </summary>
        public override string CutDataEntityDescription
        {
            // Prefixes the unit number only when it is not 0. Example: UNr 42 with Descript
            // "Drill" gives "42 Drill", and UNr 0 gives "Drill".
            get { return (0 == UNr ? "" : $"{UNr} ") + Descript; }
        }

        /// <summary>
        /// see <see cref="ToolAndPartBase.RevisionEntityDescription">ToolAndPartBase.RevisionEntityDescription</see>
        /// </summary>
        public override string RevisionEntityDescription { get { return MID + "   " + Descript; } }

        /// <summary>
        /// see <see cref="ToolAndPartBase.RevisionsTableName">ToolAndPartBase.RevisionsTableName</see>
        /// </summary>
        public override string RevisionsTableName
        {
            // Taken from the PartRevision table metadata, so it follows any change to that
            // mapping.
            get { return WTDataBound.GetDBMeta(typeof(PartRevision)).TableName; }
        }

        /// <summary>
        /// see <see cref="ToolAndPartBase.GetRevisionInstance(WTDataProvider, int)">ToolAndPartBase.GetRevisionInstance(WTDataProvider, int) method</see>
        /// </summary>
        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp = null, int nr = 0)
        {
            // Every call creates a new PartRevision for the given provider and number.
            return new PartRevision(wtdp, nr);
        }

        #region automagic

        /// <summary>
        /// Пока не уточнена и не введена спецификация, позади оставлено false.
        /// </summary>
        public override bool HasCascaded()
        {
            // Because this returns false, callers that check it first never reach
            // GetCascadedCommand.
            return false;
        }

        public override DbCommand GetCascadedCommand()
        {
            // Always throws, whatever the state of the part.
            throw new WTEntityException("Error! Part: the method GetCascadedCommand() must not ever be called!");
        }

        /// <summary>
        /// Creates a new <see cref="Part"/> object. 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "No need to check for an object type alien to all the parent classes")]
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // The key value becomes the active number and thus the ID of the new Part.
            return new Part(wtdp, Convert.ToInt64(keyvalue));
        }

        #endregion automagic

        #region IUpdatableFromCat implementation

        public void FillDataFromCatalog(DataRow dr)
        {
            // The key fields are set here because ReplaceDataFromCatalog sets no keys; calling
            // that method alone keeps this part's ID, Nr and OwnerNr.
            ID = WTDataProvider.GetFieldValue<int>(dr, "ID");
            Nr = WTDataProvider.GetFieldValue<int>(dr, "Nr");
            OwnerNr = WTDataProvider.GetFieldValue<short>(dr, "OwnerNr");

            ReplaceDataFromCatalog(dr);
        }

        public override void ReplaceDataFromCatalog(DataRow dr)
        {
            // assume no keyfields

            base.ReplaceDataFromCatalog(dr);

            // Overwrites the non-key fields from a catalog row. Base fields are filled first, then
            // the part-specific ones.
            MeasurePoint = WTDataProvider.GetFieldValue<bool>(dr, "MeasurePoint");
            SpinArc = WTDataProvider.GetFieldValue<float>(dr, "SpinArc");

            var spinDir = WTDataProvider.GetFieldValue<int?>(dr, "SpinDir");
            // The nullable int is narrowed to short while keeping null as null.
            SpinDir = spinDir==null ? default(short?) : (short)(spinDir);

            NeckDia = WTDataProvider.GetFieldValue<float>(dr, "NeckDia");
            UseLength = WTDataProvider.GetFieldValue<float>(dr, "UseLength");
            InfoLink1 = WTDataProvider.GetFieldValue<string>(dr, "InfoLink1");
            InfoLink2 = WTDataProvider.GetFieldValue<string>(dr, "InfoLink2");
            InfoLink3 = WTDataProvider.GetFieldValue<string>(dr, "InfoLink3");
            WearPart = WTDataProvider.GetFieldValue<short>(dr, "WearPart");
            PackageSize = WTDataProvider.GetFieldValue<int>(dr, "PackageSize");
            IsUnique = WTDataProvider.GetFieldValue<bool>(dr, "IsUnique");
            YInfluence = WTDataProvider.GetFieldValue<float>(dr, "YInfluence");
            // The catalog supplies int values, and these three are cast to short for their
            // properties.
            ArcInfluenceX = (short)WTDataProvider.GetFieldValue<int>(dr, "ArcInfluenceX");
            ArcInfluenceZ = (short)WTDataProvider.GetFieldValue<int>(dr, "ArcInfluenceZ");
            MasksSubNr = (short)WTDataProvider.GetFieldValue<int>(dr, "MasksSubNr");
            GroupID = WTDataProvider.GetFieldValue<int>(dr, "GroupID");
            PartPicID = WTDataProvider.GetFieldValue<int?>(dr, "PartPicID");

            MID = WTDataProvider.GetFieldValue<string>(dr, "MID");
            // The catalog UMDate is read into a local only; MDate is not changed.
            var umDate = WTDataProvider.GetFieldValue<DateTime>(dr, "UMDate");
        }

        #endregion IUpdatableFromCat implementation

        /// <summary>
        /// Sets UMDate on every Parts row of the given owner in one statement and returns the
        /// number of rows changed; a null date is passed through as the parameter value.
        /// </summary>
        public static int UpdateUMDateForOwnerParts(DateTime? umDate, short ownerNr)
        {
            string sql = "UPDATE Parts SET UMDate=@UMDate WHERE OwnerNr=@OwnerNr;";

            return WTDataProvider.GetDefaultInstance().ExecuteNonQuery(
              WTDataBound.GetWTDataProvider().GetCommand(sql, new[] { "@UMDate", "@OwnerNr" }, new object[] { umDate, ownerNr }));
        }

        #region IAppUserSelectionBound Members

        /// <summary>
        /// Name of the setting that holds the active part ID.
        /// </summary>
        public string SettingName()
        {
            return "ActivePartID";
        }

        /// <summary>
        /// Name of the selection entry for part IDs.
        /// </summary>
        public string SelectionName()
        {
            return "SelPartID";
        }

        /// <summary>
        /// A new lookup of the shared cache on every access.
        /// </summary>
        protected PartsDefaultsCache PDCache { get { return PartsDefaultsCache.GetInstance(); } }

        /// <summary>
        /// For each field that can have a default, the best match for this part's MaskNr and
        /// MasksSubNr is converted to the property's type. It is assigned only when the converted
        /// value is not null. Set the mask numbers before calling, or the defaults are chosen for
        /// the old ones.
        /// </summary>
        public void SetDefaults()
        {
            // get field names of all defaults capable fields
            var enum_fieldnames = PDCache.GetAvailableFields();

            // iterate through them and set defaults
            foreach (var fieldname in enum_fieldnames)
            {
                // The target type is read from the entity metadata, so the value is converted to
                // the property's declared type.
                var dvalue = PDCache.GetBestValueMatch(fieldname, this.MaskNr, this.MasksSubNr).Value(WTDataBound.GetDBMeta(this.GetType()).GetPropertyInfo(fieldname).PropertyType);

                if(dvalue!=null)
                    this.SetFieldOrPropertyValueByName(fieldname, dvalue);
            }
        }

        #endregion IAppUserSelectionBound Members

        /// <summary>
        /// Выдаёт свободный номер для новой детали
        /// </summary>
        /// <returns>Свободный номер для новой детали</returns>
        public static int GetNewUNr()
        {
            // 999 is passed to GetScalar as its second argument.
            int tmpNewUNr = WTDataBound.GetWTDataProvider().GetScalar<int>("SELECT MAX(UNr) FROM Parts", 999);

            // Example: when the highest stored UNr is 1204, the next free number is 1205.
            return tmpNewUNr + 1;
        }
    }
}
