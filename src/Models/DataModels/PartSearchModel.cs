/*
 * Describes one row of the Parts table as a bindable model. Each property writes its backing field
 * through the inherited SetField, so every change passes through that one helper. The two table
 * members are fixed overrides that the data properties do not depend on. Text, whole-number,
 * nullable and float columns sit side by side with no checks or defaults beyond the type defaults.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class PartSearchModel : BaseDataModel
    {      
        #region Table

        /// <summary>
        /// NotMapped keeps this computed name out of an attribute-driven schema mapping, and
        /// Browsable(false) hides it from property grids, so only the data properties below show up
        /// there.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public override string TableName
        {
            get { return "Parts"; }
        }

        /// <summary>
        /// Returns null, so no message is tied to this table.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public override Message TableNameMessage => null;

        #endregion // Table

        #region Fields


        /// <summary>
        /// Backing fields start at the type defaults: null for strings and nullable ints, 0 for
        /// short, int and float.
        /// </summary>
        private int _RCState;
        private string _Keyword;
        private string _Descript;
        private string _Design;
        private string _Sort;
        private string _Adapt;
        private string _Rem1;
        private string _Rem2;
        private string _MID;
        private string _UID;
        private short _OwnerNr;
        /// <summary>
        /// UClass and UNr are int?, so an unset value stays null, unlike GroupID, Stock and
        /// Available, which read 0 when unset.
        /// </summary>
        private int? _UClass;
        private int _GroupID;
        private float _DMC;
        private float _CLength;
        private float _CRadius;
        private float _CMainArc;
        private float _Length;
        private float _ZConflict;
        private int? _UNr;
        private int _Stock;
        private int _Available;

        /// <summary>
        /// Every setter hands its field to SetField by reference; the getter returns whatever was
        /// last stored, with no range or format check.
        /// </summary>
        public int RCState
        {
            get => _RCState;
            set => SetField(ref _RCState, value);
        }

        public string Keyword
        {
            get => _Keyword;
            set => SetField(ref _Keyword, value);
        }


        public string Descript
        {
            get => _Descript;
            set => SetField(ref _Descript, value);
        }

        public string Design
        {
            get => _Design;
            set => SetField(ref _Design, value);
        }

        public string Sort
        {
            get => _Sort;
            set => SetField(ref _Sort, value);
        }

        public string Adapt
        {
            get => _Adapt;
            set => SetField(ref _Adapt, value);
        }

        public string Rem1
        {
            get => _Rem1;
            set => SetField(ref _Rem1, value);
        }

        public string Rem2
        {
            get => _Rem2;
            set => SetField(ref _Rem2, value);
        }

        public string MID
        {
            get => _MID;
            set => SetField(ref _MID, value);
        }

        public string UID
        {
            get => _UID;
            set => SetField(ref _UID, value);
        }

        /// <summary>
        /// OwnerNr is a short, so it holds only -32768 to 32767.
        /// </summary>
        public short OwnerNr
        {
            get => _OwnerNr;
            set => SetField(ref _OwnerNr, value);
        }

        public int? UClass
        {
            get => _UClass;
            set => SetField(ref _UClass, value);
        }

        public int GroupID
        {
            get => _GroupID;
            set => SetField(ref _GroupID, value);
        }

        public float DMC
        {
            get => _DMC;
            set => SetField(ref _DMC, value);
        }

        public float CLength
        {
            get => _CLength;
            set => SetField(ref _CLength, value);
        }

        public float CRadius
        {
            get => _CRadius;
            set => SetField(ref _CRadius, value);
        }

        public float CMainArc
        {
            get => _CMainArc;
            set => SetField(ref _CMainArc, value);
        }

        public float Length
        {
            get => _Length;
            set => SetField(ref _Length, value);
        }

        public float ZConflict
        {
            get => _ZConflict;
            set => SetField(ref _ZConflict, value);
        }

        public int? UNr
        {
            get => _UNr;
            set => SetField(ref _UNr, value);
        }

        public int Stock
        {
            get => _Stock;
            set => SetField(ref _Stock, value);
        }

        public int Available
        {
            get => _Available;
            set => SetField(ref _Available, value);
        }

        #endregion // Fields

    }

}
