using System;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities {
    public class ActionToolPartItem : WTEntity {

        private short _nbr;
        private int _ID;
        private int? _UNr;
        private string _Descript;
        private readonly AppUserSelections AUS = AppUserSelections.GetInstance();
        private ActionToolPart _ActionToolPart;


        /// <summary>
        /// Constructor to create a new instance of the class ToolPartItem with default values (so this is a common part and not a connection to any tool or tool list)
        /// </summary>
        public ActionToolPartItem() : base(null) { }

        /// <summary>
        /// Constructor to create a new instance of the class ToolPartItem with default values except one particlar utilized ID.
        /// </summary>
        /// <param name="id">Parts ID in database</param>
        public ActionToolPartItem(int id = 0) : base(null)
        {
            this.ID = id;
        }

        #region Database fields

        [DBFieldDouble]
        public double TotalNbr
        {
            get
            {
                // TotalNbr and Nbr share one short field, so the double from the query is
                // truncated into a short and both properties show the same count.
                return this._nbr;
            }
            set
            {
                // Convert.ToInt16 rounds the double and throws OverflowException for values
                // outside the short range.
                this.SetField(ref this._nbr, Convert.ToInt16(value), nameof(this.TotalNbr));
            }
        }

        public short Nbr
        {
            get
            {
                return this._nbr;
            }
            set
            {
                // Writing through Nbr skips SetField, so no change notification is raised, unlike
                // a write through TotalNbr.
                _nbr = value;
            }
        }

        [DBFieldInt]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set { this.SetField(ref this._ID, value, nameof(this.ID)); }
        }

        [DBFieldNullableInt]
        public int? UNr
        {
            get
            {
                return this._UNr;
            }
            set
            { this.SetField(ref this._UNr, value, nameof(this.UNr)); }
        }

        [DBFieldString]
        public string Descript
        {
            get
            {
                return this._Descript;
            }
            set
            { this.SetField(ref this._Descript, value, nameof(this.Descript)); }
        }

        public ActionToolPart ActionToolPart
        {
            get
            {
                if (_ActionToolPart == null)
                {
                    // Created lazily for the current site. If the site row is missing it is
                    // inserted, so the first read of this property can write to the database.
                    _ActionToolPart = new ActionToolPart(WTDP, Site.CurrentNr, ID);
                    if (!_ActionToolPart.Exists())
                    {
                        _ActionToolPart.DBInsert();
                    }
                }
                return _ActionToolPart;
            }
        }
        #endregion Database fields

    }
}
