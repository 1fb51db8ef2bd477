using System;
using System.Data;
using System.IO;
using System.Linq;
using GalviDex.Base;
using GalviDex.Base.Forms;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// This class wraps a SitePart and the Part information into one class which makes configuring a References by Use action easier because
    /// the full part data is loaded as well.
    /// </summary>
    public class ActionPart : SitePart
    {
        public bool Loaded = false;

        /// <summary>
        /// Set after a load or a database write so the next access to Part reloads the part data
        /// instead of serving the cached copy.
        /// </summary>
        private bool UpdatePart = false;
        private Part_allData _Part;
        protected Part_allData Part
        {
            get
            {
                if (_Part == null || UpdatePart)
                {
                    // The part is always rebuilt from the current PartID, so changing PartID
                    // before the reload decides which part is read.
                    _Part = new Part_allData(WTDP, Convert.ToInt64(this.PartID));
                    _Part.FillData(true);
                    UpdatePart = false;
                }
                return _Part;
            }
        }

        public int ID
        {
            get { return Part.ID; }
            // Setting ID writes the same value into both PartID and the cached part, keeping the
            // site row and the part data pointing at one part.
            set { PartID = Part.ID = value; } // PartID is the db primary key, ID is only the part not connected to a site.
        }

        public ActionPart(WTDataProvider wtdp = null, int siteNr = 0, int partID = 0) : base(wtdp, siteNr, partID)
        {
            PropertyChanged += ActionPart_PropertyChanged;
        }

        /// <summary>
        /// Wraps the Fillfrom DB functionality to store if the current instance has been loaded with a valid dataset. If so, the Instance is marked as Loaded = true
        /// </summary>
        /// <param name="fillDataIfExists"></param>
        /// <returns></returns>
        public override bool Exists(bool fillDataIfExists = true)
        {
            // Loaded mirrors the result of the last existence check, so a failed check resets it
            // to false.
            return Loaded = base.Exists(fillDataIfExists);
        }

        private void ActionPart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PartID")
            {
                // Only a PartID that differs from the cached part is pushed down, which avoids a
                // needless write when ID itself set PartID.
                if (PartID != ID)
                {
                    this.Part.ID = PartID;
                }
            }
        }

        #region Part Attributes
        
        public float OPrice { get { return Part.OPrice; } }

        public string U1 { get => this.Part.U1; }

        public string U2 { get => this.Part.U2; }

        public string U3 { get => this.Part.U3; }

        public string U4 { get => this.Part.U4; }

        public int? UClass { get => this.Part.UClass;  }

        public int? UNr { get => this.Part.UNr; set => this.Part.UNr = value; }

        public string MID { get => this.Part.MID;}

        public string UID { get => this.Part.UID; set => this.Part.UID = value; }

        public string Descript { get => this.Part.Descript; }
        public string Design { get => this.Part.Design; }

        public string Sort { get => this.Part.Sort; }
        public string KeyWord { get => this.Part.KeyWord; }

        public string Adapt { get => this.Part.Adapt; }


        #endregion Part Attributes

        #region Helpers

        /// <summary>
        /// The Parts missing based on Order Minimum instead of Order Maximum, as in the SitePart.
        /// </summary>
        public int Missing
        {
            get
            {
                // Example: OrderMin 10 and Stock 4 give 6 missing, while Stock 12 gives -2, which
                // is clamped to 0.
                int l = this.OrderMin - this.Stock;
                return (l < 0 ? 0 : l);
            }
        }

        /// <summary>
        /// Suggests an order size based on the OrderMin and Stock present compared to the Order already placed before and the ordersize prescribed in OrderQuant.
        /// </summary>
        /// <param name="Ordered">Already placed open order volume by the part. This part of the missing part volume is removed. </param>
        /// <returns>Returns the suggested Ordersize as an integer</returns>
        public int OrderSuggest(int Ordered)
        {
            int OrderSize = 0;

            if (Missing > 0)
            {
                // Example: 6 missing with 4 already ordered leaves 2; with 6 or more ordered
                // nothing is suggested.
                OrderSize = Missing - Ordered;
                if (OrderSize <= 0) { return 0; }
            }
            // OrderQuant acts as a floor, so even with nothing missing the suggestion is
            // OrderQuant. Example: 2 still needed with OrderQuant 5 suggests 5.
            if (OrderSize < OrderQuant)
            {
                return OrderQuant;
            } else
            {
                return OrderSize;
            }
        }

        private string _DisplayedID = null;
        
        public string DisplayedID {
            get
            {
                if (!string.IsNullOrEmpty(_DisplayedID))
                {
                    return _DisplayedID;
                }
                // Without an explicit value this falls back to UNr, and a null UNr yields an empty
                // string.
                return UNr.ToString();
            }

            set => _DisplayedID = value;
        }

        public bool LoadByUNr()
        {
            string strQuery = @"SELECT Parts.Id, SiteParts.* FROM Parts LEFT JOIN SiteParts ON Parts.ID=SiteParts.PartID WHERE Parts.UNr=@UNr";
            // The query selects Parts.Id, and its LEFT JOIN keeps parts that have no SiteParts
            // row, so an unknown site still returns a row to insert from.
            bool success = LoadByQuery(strQuery, new string[] { "@Unr" }, new object[] { UNr });
            if (success) DisplayedID = UNr.ToString();
            return success;
        }

        public bool LoadByUID()
        {
            string strQuery = @"SELECT Parts.Id, SiteParts.* FROM Parts LEFT JOIN SiteParts ON Parts.ID=SiteParts.PartID WHERE Parts.UID=@UID";
            bool success = LoadByQuery(strQuery, new string[] { "@UID" }, new object[] { UID });
            if (success) DisplayedID = UID;
            return success;
        }

        private bool LoadByQuery(string query, string[] fields, object[] values)
        {
            using (DataTable dt = WTDP.FillDataTable(query, fields, values))
            {
                if (dt.IsEmpty()) return false;
                try
                {
                    try
                    {
                        // First throws InvalidOperationException when no row belongs to the
                        // current site, and the catch below relies on that to create the missing
                        // site entry.
                        DataRow dr = dt.AsEnumerable().First(dr2 =>
                            (
                                dr2["SiteNr"] != DBNull.Value && (int)dr2["SiteNr"] == Site.CurrentNr
                            ));
                        FillDataFromSource(dr);
                    } catch (InvalidOperationException)
                    {
                        // Insert a site-specific entry.
                        SiteNr = Site.CurrentNr;
                        // When no site row matches, the part ID is read from the result table so
                        // the new site entry links to the part that was found.
                        PartID = dt.FValue<int>("Id");
                        DBInsert();
                    }
                    
                    Loaded = true;
                    // The site row has changed, so the cached part data must be reloaded on next
                    // access.
                    UpdatePart = true;
                    return true;
                } catch (Exception ex)
                {
                    ex.Exception2Console(true);
                    return false;
                }
                
            }
        }
        #endregion Helpers

        /// <see cref="WTEntity.DBUpdate"/>
        public override int DBUpdate()
        {
            int retvl = base.DBUpdate();
            if (retvl > 0) UpdatePart = true;
            return retvl;
        }
        
        /// <see cref="WTEntity.DBDelete"/>
        public override int DBDelete()
        {
            UpdatePart = true;
            return base.DBDelete();
        }

        /// <see cref="WTEntity.DBInsert"/>
        public override int DBInsert()
        {
            UpdatePart = true;
            return base.DBInsert();
        }

        public static bool CheckForExternalStockApp(string place)
        {
            // The place value is rejected if it holds any character that is not valid in a file
            // name, before it is used in the file search pattern.
            if (Path.GetInvalidFileNameChars().Any(c => place.Contains(c)))
            {
                return false;
            }
            // Only the application root directory is searched, for a file named WTXS followed by
            // the place and ".exe".
            return Directory.GetFiles(WTIO.DrabeRelRootDirectory, $"WTXS{place}.exe", SearchOption.TopDirectoryOnly).Length != 0;

        }
    }
}
