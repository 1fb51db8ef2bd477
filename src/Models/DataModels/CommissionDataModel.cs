/*
 * Holds a commission's caption, subject, address number, text, optional start and end dates and
 * state number, each stored through SetField.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace GalviDex.Models.DataModels
{
    public class CommissionDataModel : BaseModel
    {
        private int _commissionID;
        private string _caption;
        private string _subject;
        private int? _addressNr;
        private string _text;
        private DateTime? _dateStart;
        private DateTime? _dateEnd;
        private short _stateNr;

        /// <summary>
        /// The ID defaults to 0 and is assigned through the CommissionID property, so SetField
        /// already runs while the object is being constructed.
        /// </summary>
        public CommissionDataModel(int commissionId = 0)
        {
            CommissionID = commissionId;
        }
        public int CommissionID { get => _commissionID; set => SetField(ref _commissionID, value); }
        public string Caption { get => _caption; set => SetField(ref _caption, value); }
        public string Subject { get => _subject; set => SetField(ref _subject, value); }
        public int? AddressNr { get => _addressNr; set => SetField(ref _addressNr, value); }
        public string Text { get => _text; set => SetField(ref _text, value); }
        /// <summary>
        /// Both dates are nullable, so a commission need not have a start or an end.
        /// </summary>
        public DateTime? DateStart { get => _dateStart; set => SetField(ref _dateStart, value); }
        public DateTime? DateEnd { get => _dateEnd; set => SetField(ref _dateEnd, value); }
        public short StateNr { get => _stateNr; set => SetField(ref _stateNr, value); }
    }
}
