/*
 * Holds the inputs of an export: a target file path, a flag for whether a start date applies, and
 * a from/to date range. Each value is set through SetField. Both dates start at the time the model
 * is created, and the path starts empty rather than null.
 */
using System;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class LogisticsExportModel : BaseModel
    {
        private string _filePath = String.Empty;
        public string FilePath
        {
            get { return _filePath; }
            set { SetField(ref _filePath, value); }
        }

        private bool _fromDateAllowed;
        public bool FromDateAllowed 
        { 
            get { return _fromDateAllowed; }
            set { SetField(ref _fromDateAllowed, value); }
        }

        private DateTime _fromDate = DateTime.Now;
        public DateTime FromDate 
        {
            get { return _fromDate; }
            set { SetField(ref _fromDate, value); }
        }

        private DateTime _toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return _toDate; }
            set { SetField(ref _toDate, value); }
        }
    }
}
