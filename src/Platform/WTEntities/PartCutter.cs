/*
 * Maps a part row of the Parts table, keyed on ID, onto a Cutter, and CustomData rows linked by
 * PartId are deleted along with it. It keeps a long Nr and a separate int ID, and can copy cutter
 * dimensions from a Part.
 */
using System;

using GalviDex.Base;
using GalviDex.Base.Classes;
using GalviDex.WTEntities;

namespace GalviDex.Platform.WTEntities
{
    /**
     *Artikel mit komplexen Eigenschaften, spezifische Durchmesser, Schnittrichtung....
     */
    [DBTable("Parts", "ID", KeyName = "ID")]
    [ChildRelation("CustomData", "PartId", false, DeleteChild = true)]
    public class PartCutter : Cutter
    {
        /**
         * Nr ipsId 0, Id 1 DatentypDatentypInteger
         */
        private int _ID;


        /// <summary>
        /// Marked non-copyable, like ID below, and backed by the base class's _Nr field.
        /// </summary>
        [DBFieldLong(Copyable = false)]
        public override long Nr
        {
            get { return this._Nr; }
            set { SetField(ref _Nr, value); }
        }

        /** Nr ipsId 0, Id 1 */
        [DBFieldInt(Copyable = false)]
        public int ID
        {
            get { return _ID; }
            set { SetField(ref _ID, value); }
        }


        /// <summary>
        /// new PartCutter() binds here rather than to the optional-argument constructor, so ID
        /// stays 0.
        /// </summary>
        public PartCutter() { }
        /// <summary>
        /// The base always receives 0 as its number; the given id goes to ID instead, and
        /// Convert.ToInt32 throws OverflowException for values outside the int range.
        /// </summary>
        public PartCutter(WTDataProvider _wtdp = null, long _activeID = 0)
            : base(_wtdp, 0)
        {
            ID = Convert.ToInt32(_activeID);
        }

        public void FillFromPart(Part part)
        {
            // Nothing is copied unless part.Cutter is true; a null part throws
            // NullReferenceException here.
            if (part.Cutter)
            {
                NonMetric = part.NonMetric;
                CWidth = part.CWidth;
                DMC = part.DMC;
                Teeth = part.Teeth;
                MaskNr = part.MaskNr;
                ZMin = part.ZMin;
            }
        }

        /// <see>System.Object.ToString()</see>
        public override string ToString()
        {
            // Appends the ID, e.g. ", ID=42", to the base text.
            return String.Format("{0}, ID={1}", base.ToString(), ID);
        }
    }

}
