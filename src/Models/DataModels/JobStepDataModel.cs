/*
 * Holds one step of a job: its step number, the owning JobMasterDataModel, an AutoNext flag, and
 * pre and post command, parameter and flag settings, all stored through SetField.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class JobStepDataModel : BaseDataModel
    {
        private int _jobStep;
        private JobMasterDataModel _jobMaster;
        private bool _autoNext;
        private string _preCmd;
        private string _preParam;
        private bool _preHalt;
        private bool _preHidden;
        private string _postCmd;
        private string _postParam;
        private bool _postErr;
        private bool _postHidden;

        /// <summary>
        /// Same name as JobMasterDataModel.ItemTableName.
        /// </summary>
        public override string TableName => "JobSteps";
        public override Message TableNameMessage => null;

        public int JobStep { get => _jobStep; set => SetField(ref _jobStep, value); }
        /// <summary>
        /// Setting JobMaster does not add the step to that master's JobSteps list, and adding the
        /// step there does not set this reference. Callers keep both sides consistent.
        /// </summary>
        public JobMasterDataModel JobMaster { get => _jobMaster; set => SetField(ref _jobMaster, value); }
        public bool AutoNext { get => _autoNext; set => SetField(ref _autoNext, value); }
        public string PreCmd { get => _preCmd; set => SetField(ref _preCmd, value); }
        public string PreParam { get => _preParam; set => SetField(ref _preParam, value); }
        public bool PreHalt { get => _preHalt; set => SetField(ref _preHalt, value); }
        public bool PreHidden { get => _preHidden; set => SetField(ref _preHidden, value); }
        public string PostCmd { get => _postCmd; set => SetField(ref _postCmd, value); }
        public string PostParam { get => _postParam; set => SetField(ref _postParam, value); }
        public bool PostErr { get => _postErr; set => SetField(ref _postErr, value); }
        public bool PostHidden { get => _postHidden; set => SetField(ref _postHidden, value); }
    }
}
