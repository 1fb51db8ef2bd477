/*
 * Gives owned entities a composite integer key in which the owner number fills the high part and a
 * per-owner sequence number, Nr, fills the low part, so that ID = OwnerNr * 65536 + Nr. The static
 * helpers work through IHasOwner, so any owned type can pick its next free Nr from the database,
 * build its ID, or recover Nr and the owner from an ID. Before an insert or copy, FKOwner fixes
 * the keys first and then fills in a default Name, because that name includes the ID.
 */
using System;
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities {
    [DBTable("", "ID", KeyName = "ID")]
    public class FKOwner : WTDataBoundWithNumNoAutoKey, IHasOwner, IOwned {
        #region Public Consts
        /// <summary>
        /// Each owner gets a block of 65536 IDs. Nr runs from short.MinValue to short.MaxValue, so
        /// owner 1 covers IDs 32768 through 98303.
        /// </summary>
        public const int OwnerNrFactor = 1 << 16;
        #endregion

        private int _Nr;

        [DBFieldInt(Copyable = false)]
        public int Nr {
            get { return _Nr; }
            set { SetField(ref _Nr, value, "Nr"); }
        }

        /// <summary>
        /// Exposes Nr under the name the IHasOwner helpers use, so the static key methods can read
        /// and write it.
        /// </summary>
        public int NrAsInt {
            get => Nr;
            set => Nr = value;
        }

        private int _ID;
        [DBFieldInt(Copyable = false)]
        public int ID {
            get { return _ID; }
            set { SetField(ref _ID, value, "ID"); }
        }

        private short _OwnerNr;
        [DBFieldInt(DefaultValue = (short)0)]
        public virtual short OwnerNr {
            get { return _OwnerNr; }
            set { SetField(ref _OwnerNr, value, "OwnerNr"); }
        }

        private Owner _owner;
        /// <summary>
        /// Loads the Owner again whenever the cached one's Nr no longer matches OwnerNr. It returns
        /// null if WTDP is null and nothing is cached yet.
        /// </summary>
        public Owner owner {
            get {
                if (WTDP != null && (_owner == null || OwnerNr != _owner.Nr)) {
                    _owner = new Owner(WTDP, OwnerNr);
                    _owner.FillData(false);
                }
                return _owner;
            }
        }

        private string _OName;
        /// <summary>
        /// Unlike the key fields, this is not routed through SetField, so assigning it does not go
        /// through the field-change path.
        /// </summary>
        public string OName {
            get { return _OName; }
            set { _OName = value; }
        }

        public virtual string Name { get; set; }

        /// <summary>
        /// The language instance is fetched only on first use, which happens in GetNewName.
        /// </summary>
        protected readonly Lazy<WTLanguage> wtLangLazy = new Lazy<WTLanguage>(() => WTLanguage.GetInstance("WTT"));


        #region Constructors
        public FKOwner() { }
        public FKOwner(WTDataProvider wtdp) : base(wtdp) { }
        public FKOwner(WTDataProvider wtdp, int id) : this(wtdp) {
            ID = id;
        } 
        #endregion

        public override void FillDataFromSource(DataRow dr) {
            ID = WTDataProvider.GetFieldValue<int>(dr, "ID");
            Nr = WTDataProvider.GetFieldValue<int>(dr, "Nr");
            OwnerNr = WTDataProvider.GetFieldValue<short>(dr, "OwnerNr");
            // If reading the OName column throws ArgumentException, the owner's OName is used
            // instead. Because the owner is resolved from OwnerNr, OwnerNr must be assigned before
            // this point.
            try {
                OName = WTDataProvider.GetFieldValue<string>(dr, "OName");
            } catch (ArgumentException) {
                if (owner != null) OName = owner.OName;
            }
        }

        #region New Keys and Nr
        protected virtual int NewNameLangId => 0;

        /// <summary>
        /// Uses the language message for NewNameLangId, with "New " plus the type name passed as
        /// fallback. For example, a fallback with ID 32768 gives "New FKOwner 32768".
        /// </summary>
        protected virtual string GetNewName(long newNr) =>
            string.Format("{0} {1}", wtLangLazy.Value.GetMsgSafe(NewNameLangId, "New " + GetType().Name), newNr);

        private void SetNewName() {
            // An existing Name is kept. Only a null or empty Name is replaced.
            if (string.IsNullOrEmpty(Name)) {
                Name = GetNewName(this.ID);
            }

        }

        protected void SetKeyValue() => SetKeyValues(null);

        /// <summary>
        /// The value argument is ignored; the keys always come from the current master owner
        /// number.
        /// </summary>
        public override void SetKeyValues(object value) =>
            SetNewKeys(AppUserSettings.GetInstance().MasterOwnerNr);

        /// <summary>
        /// Calculate OwnerNr and Nr and, using these two, <code>ID</code>, for new or existing owned entities
        /// NOTE: for new item, new <code>ID</code> is provided
        /// </summary>
        public virtual void SetNewKeys(short? masterOwnerNr)
        {
            FKOwner.SetNewKeys(this as IHasOwner, masterOwnerNr);
            OName = this.owner.OName;
        }

        /// <summary>
        /// Calculate OwnerNr and Nr and, using these two, <code>ID</code>, for new or existing owned entities
        /// NOTE: for new item, new <code>ID</code> is provided
        /// </summary>
        public static void SetNewKeys(IHasOwner owned, short? masterOwnerNr) {
            // A null master owner number falls back to owner 1.
            owned.OwnerNr = (short)((masterOwnerNr != null) ? masterOwnerNr : 1);
            if (owned.ID == 0) { // means a new item
                if (owned.NrAsInt == 0) {
                    // item has not been saved to db and does not have any Nr assigned ⇒ get MaxNR + 1
                    int? maxNrForOwner = owned.WTDP.GetScalar<int?>(string.Format("SELECT MAX(Nr) AS maxNr FROM {0} WHERE (OwnerNr={1});", owned.TableName, owned.OwnerNr), null);
                    // With no rows for this owner, numbering starts at short.MinValue (-32768).
                    // Otherwise it continues from the current maximum. So a maximum of -32768
                    // gives -32767.
                    if (maxNrForOwner == null) {
                        owned.NrAsInt = short.MinValue;
                    } else {
                        // Nr must stay within the short range. Once the maximum reaches 32767, no
                        // further item can be added for this owner.
                        if (maxNrForOwner == short.MaxValue) {
                            throw new ArgumentOutOfRangeException("Nr", short.MaxValue, string.Format("Number of parts for requested owner({0}) reached its limit", masterOwnerNr));
                        }
                        owned.NrAsInt = (int)maxNrForOwner + 1;
                    }
                }
                owned.ID = GetID(owned);
            } else { // existing item retrieved from db by ID
                // An existing ID is split back into Nr using the OwnerNr just assigned, so the two
                // keys agree. For example, ID 32768 with owner 1 gives 32768 - 65536 = -32768.
                owned.NrAsInt = GetNr(owned);
            }
        }

        /// <summary>
        /// A zero ID counts as unset and is never treated as consistent.
        /// </summary>
        public static bool AreOwnerKeysConsistent(IHasOwner owned) => owned.ID != 0 && owned.ID == owned.OwnerNr * OwnerNrFactor + owned.NrAsInt;
        #endregion

        #region Ownership
        public static bool IsMasterOwned(IHasOwner owned) => IsMasterOwned(owned.ID);
        public static bool IsMasterOwned(int? ID) => IsOwnedBy(AppUserSettings.GetInstance().MasterOwnerNr, ID);

        /// <summary>
        /// This divides by OwnerNrFactor (65536) after shifting by short.MinValue, which recovers
        /// the owner part of an ID built by GetID.
        /// </summary>
        public static bool IsOwnedBy(short? ownerNr, int? ID) => ownerNr != null && ID != null && (short)((ID - short.MinValue) / OwnerNrFactor) == ownerNr;

        /// <summary>
        /// The inverse of GetID. Each one relies on the other's formula, so the two must change
        /// together.
        /// </summary>
        public static int GetNr(IHasOwner owned) => owned.ID - owned.OwnerNr * Platform.WTEntities.FKOwner.OwnerNrFactor;
        public static int GetID(IHasOwner owned) => owned.OwnerNr * Platform.WTEntities.FKOwner.OwnerNrFactor + owned.NrAsInt;
        #endregion

        #region Database
        private bool AreKeysConsistent => AreOwnerKeysConsistent(this);

        public override int DBInsert() {
            // Keys are recomputed only when ID does not match OwnerNr and Nr, so a consistent
            // preset ID is kept as it is.
            if (!AreKeysConsistent) {
                SetKeyValue();
            }
            // This runs after the key step because the default name embeds the ID.
            SetNewName();
            return base.DBInsert();
        }

        public override void PrepareThisForCopy() {
            base.PrepareThisForCopy();
            // The copy is moved to the current master owner after the base preparation, and then
            // it is named.
            SetNewKeys(AppUserSettings.GetInstance().MasterOwnerNr);
            SetNewName();
        }

        public override string ToString() => $"{GetType().Name} instance: ID={ID}, Nr={Nr}, OwnerNr={OwnerNr}";

        #endregion Database
    }
}
