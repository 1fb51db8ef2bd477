/*
 * Wraps the current job master record for an edit form and keeps its read-only flags in step with
 * that record and with the write permission. When a new record becomes CurrentDataModel, the
 * overridden NotifyPropertyChanged subscribes to the record's events and recomputes the flags.
 * After that, OnDataChanged recomputes them when UseDefaultPrinter or AutoUnload changes. Printers
 * holds a one-column table of printer names.
 */
using System.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalviDex.Business.Interfaces;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class JobMasterModel : EntityModel<JobMasterDataModel>
    {
        private bool _hasWritePermission;
        private bool _isPrinterTextboxReadOnly;
        private bool _isUnloadReportReadOnly;
        private DataTable _printers = new DataTable();

        public JobMasterModel()
        {
            _printers.Columns.Add(@"PrinterName", typeof(string));
        }

        protected override void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.NotifyPropertyChanged(propertyName);
            if (propertyName == nameof(CurrentDataModel) && CurrentJobMaster != null)
            {
                CurrentJobMaster.PropertyChanged += OnDataChanged;

                // Read-only when the default printer is used or writing is not allowed.
                // UseDefaultPrinter false with write permission gives an editable box; any other
                // case gives read-only.
                IsPrinterTextboxReadOnly = CurrentJobMaster.UseDefaultPrinter || HasNoWritePermission;
                IsUnloadReportReadOnly = !CurrentJobMaster.AutoUnload || HasNoWritePermission;

                // IsUnloadReportButtonEnabled reads the same field as IsUnloadReportReadOnly,
                // whose SetField announces only its own name, so the inverse is raised here. The
                // name differs from CurrentDataModel, so the call back into this override does
                // nothing more.
                NotifyPropertyChanged(nameof(IsUnloadReportButtonEnabled));
            }
        }

        /// <summary>
        /// Handles only the two record properties that feed the read-only flags; other names fall
        /// through the switch.
        /// </summary>
        private void OnDataChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(JobMasterDataModel.UseDefaultPrinter):
                {
                    IsPrinterTextboxReadOnly = CurrentJobMaster.UseDefaultPrinter || HasNoWritePermission;
                    break;
                }
                case nameof(JobMasterDataModel.AutoUnload):
                {
                    IsUnloadReportReadOnly = !CurrentJobMaster.AutoUnload || HasNoWritePermission;
                    NotifyPropertyChanged(nameof(IsUnloadReportButtonEnabled));
                    break;
                }
            }
        }

        public JobMasterDataModel CurrentJobMaster
        {
            get => (JobMasterDataModel)CurrentDataModel;
            set => CurrentDataModel = value;
        }

        public bool HasWritePermission
        {
            get => _hasWritePermission;
            set => SetField(ref _hasWritePermission, value);
        }

        /// <summary>
        /// Inverse view of HasWritePermission's field: setting it true stores false and raises only
        /// this name's event. The flags are recomputed only on a record swap or a printer or unload
        /// change.
        /// </summary>
        public bool HasNoWritePermission
        {
            get => !_hasWritePermission;
            set => SetField(ref _hasWritePermission, !value);
        }

        public DataTable Printers
        {
            get => _printers;
            set => SetField(ref _printers, value);
        }

        public bool IsPrinterTextboxReadOnly
        {
            get => _isPrinterTextboxReadOnly;
            set => SetField(ref _isPrinterTextboxReadOnly, value);
        }

        public bool IsUnloadReportReadOnly
        {
            get => _isUnloadReportReadOnly;
            set => SetField(ref _isUnloadReportReadOnly, value);
        }

        /// <summary>
        /// Inverse of IsUnloadReportReadOnly over the same field.
        /// </summary>
        public bool IsUnloadReportButtonEnabled
        {
            get => !_isUnloadReportReadOnly;
            set => SetField(ref _isUnloadReportReadOnly, !value);
        }
    }
}
