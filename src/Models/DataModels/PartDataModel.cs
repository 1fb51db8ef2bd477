/*
 * Holds one row of the Parts table: four U text fields, UNr, UID, MID, description, design, type,
 * adaptation, keyword and a price, each stored through SetField.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    /// <summary>
    /// ActionToolPartDataModel keeps a private instance of this class and forwards most properties
    /// to it, but not MID, Type or Keyword.
    /// </summary>
    public class PartDataModel : BaseDataModel
    {
        private string _u1;
        private string _u2;
        private string _u3;
        private string _u4;
        private int? _unr;
        private string _uid;
        private string _mid;
        private string _description;
        private string _design;
        private string _type;
        private string _adaptation;
        private string _keyword;
        private float _oPrice;

        public override string TableName => "Parts";
        public override Message TableNameMessage => null;

        public string U1 { get => _u1; set => SetField(ref _u1, value); }

        public string U2 { get => _u2; set => SetField(ref _u2, value); }

        public string U3 { get => _u3; set => SetField(ref _u3, value); }

        public string U4 { get => _u4; set => SetField(ref _u4, value); }

        /// <summary>
        /// UNr is nullable here, while ActionToolPartItemDataModel holds its own UNr as a plain
        /// int.
        /// </summary>
        public int? UNr { get => _unr; set => SetField(ref _unr, value); }

        public string UID { get => _uid; set => SetField(ref _uid, value); }
        public string MID { get => _mid; set => SetField(ref _mid, value); }

        public string Description { get => _description; set => SetField(ref _description, value); }
        public string Design { get => _design; set => SetField(ref _design, value); }
        public string Type { get => _type; set => SetField(ref _type, value); }

        public string Adaptation { get => _adaptation; set => SetField(ref _adaptation, value); }
        public string Keyword { get => _keyword; set => SetField(ref _keyword, value); }

        /// <summary>
        /// OPrice is a non-nullable float, so an unset price reads as 0.
        /// </summary>
        public float OPrice { get => _oPrice; set => SetField(ref _oPrice, value); }
    }
}
