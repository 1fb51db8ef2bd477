/*
 * Holds a job definition from the JobMaster table together with its list of steps. Plain settings
 * go through SetField. The warning threshold is exposed twice, as a fraction in WarningThreshold
 * and as percent text in WarningThresholdPercent, and both are backed by the same field.
 */
using System.ComponentModel;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class JobMasterDataModel : BaseDataModel
    {
        private string _name;
        private int _jobType;
        private string _toolListReport;
        private string _toolListPrinter;
        private bool _useDefaultPrinter;
        private bool _preset;
        private bool _delPresetFile;
        private string _unloadReport;
        private bool _autoUnload;
        private int _autoUnloadStep;
        private float _warningThreshold;
        private bool _unrestrictedNetListEdit;
        /// <summary>
        /// Starts as an empty BindingList, so JobSteps is not null unless a caller assigns null.
        /// </summary>
        private BindingList<JobStepDataModel> _jobSteps = new BindingList<JobStepDataModel>();

        public override string TableName => "JobMaster";
        /// <summary>
        /// Names the table that holds the JobStepDataModel rows; it matches
        /// JobStepDataModel.TableName.
        /// </summary>
        public string ItemTableName => "JobSteps";
        public override Message TableNameMessage => null;
        public string Name { get => _name; set => SetField(ref _name, value); }
        public int JobType { get => _jobType; set => SetField(ref _jobType, value); }
        public string ToolListReport { get => _toolListReport; set => SetField(ref _toolListReport, value); }
        public string ToolListPrinter { get => _toolListPrinter; set => SetField(ref _toolListPrinter, value); }
        public bool UseDefaultPrinter { get => _useDefaultPrinter; set => SetField(ref _useDefaultPrinter, value); }
        public bool Preset { get => _preset; set => SetField(ref _preset, value); }
        public bool DelPresetFile { get => _delPresetFile; set => SetField(ref _delPresetFile, value); }
        public string UnloadReport { get => _unloadReport; set => SetField(ref _unloadReport, value); }
        public bool AutoUnload { get => _autoUnload; set => SetField(ref _autoUnload, value); }
        public int AutoUnloadStep { get => _autoUnloadStep; set => SetField(ref _autoUnloadStep, value); }


        public float WarningThreshold
        {
            get => _warningThreshold;
            set
            {
                SetField(ref _warningThreshold, value);
                // Both properties share one field, so a change to the fraction is also announced
                // under the percent name for bound text to refresh.
                NotifyPropertyChanged("WarningThresholdPercent");
            }
        }
        public string WarningThresholdPercent
        {
            // Formats with P0, so 0.25 shows as 25 with a percent sign, with spacing and rounding
            // set by the current culture.
            get => _warningThreshold.ToString("P0");
            set
            {
                // Null or unparsable text throws inside the try and is swallowed, leaving the
                // stored threshold unchanged.
                try
                {
                    // Trailing percent signs and spaces are cut, and the number is divided by 100:
                    // "25 %" becomes 25 and then 0.25. Parsing uses the current culture, and the
                    // property name passed is WarningThresholdPercent.
                    SetField(ref _warningThreshold, float.Parse(value.TrimEnd('%', ' ')) / 100f, "WarningThresholdPercent");
                }
                catch (System.Exception)
                {
                    //ignore
                }
            }
        }

        public bool UnrestrictedNetListEdit { get => _unrestrictedNetListEdit; set => SetField(ref _unrestrictedNetListEdit, value); }

        public BindingList<JobStepDataModel> JobSteps { get => _jobSteps; set => SetField(ref _jobSteps, value); }
    }
}
