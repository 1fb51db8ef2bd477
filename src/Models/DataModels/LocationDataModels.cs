/*
 * Defines two data models: LocationDataModel for the Locations table and LocationPlacesDataModel
 * for places within a location in LocationPlaces. A location can refer to a parent location and to
 * a storage location of the same type, and each place refers back to its location through
 * UpLocation. Every property stores into its own field through SetField, so both classes share the
 * change handling inherited from BaseDataModel.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    /// <summary>
    /// Account, machine, NC machine and job master IDs are plain ints that read 0 when unset. Only
    /// LocationTypeID is nullable.
    /// </summary>
    public class LocationDataModel : BaseDataModel
    {
        private string _name;
        private string _address;
        private LocationDataModel _upLocation;
        private LocationDataModel _storageLocation;
        private int? _locationTypeId;
        private int _accountId;
        private int _machineType;
        private int _ncMachineId;
        private int _jobMasterId;
        private int _isRevolverId;
        private int _dimensions;
        private bool _measuredTools;
        private bool _justParts;
        private int _realPlaces;
        private int _overload;
        private byte[] _locationPicture;

        public override string TableName => "Locations";

        public override Message TableNameMessage => null;

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        public string Address
        {
            get => _address;
            set => SetField(ref _address, value);
        }

        public LocationDataModel UpLocation
        {
            // Holds another LocationDataModel directly, so locations nest by reference; null means
            // no parent is set.
            get => _upLocation;
            set => SetField(ref _upLocation, value);
        }

        public LocationDataModel StorageLocation
        {
            // A second reference to another location, separate from UpLocation; it can be null.
            get => _storageLocation;
            set => SetField(ref _storageLocation, value);
        }

        public int? LocationTypeID
        {
            get => _locationTypeId;
            set => SetField(ref _locationTypeId, value);
        }

        public int AccountID
        {
            get => _accountId;
            set => SetField(ref _accountId, value);
        }

        public int MachineType
        {
            get => _machineType;
            set => SetField(ref _machineType, value);
        }

        public int NCMachineID
        {
            get => _ncMachineId;
            set => SetField(ref _ncMachineId, value);
        }

        public int JobMasterID
        {
            get => _jobMasterId;
            set => SetField(ref _jobMasterId, value);
        }

        public int IsRevolverID
        {
            get => _isRevolverId;
            set => SetField(ref _isRevolverId, value);
        }

        public int Dimensions
        {
            get => _dimensions;
            set => SetField(ref _dimensions, value);
        }

        public bool MeasuredTools
        {
            get => _measuredTools;
            set => SetField(ref _measuredTools, value);
        }

        public bool JustParts
        {
            get => _justParts;
            set => SetField(ref _justParts, value);
        }

        public int RealPlaces
        {
            get => _realPlaces;
            set => SetField(ref _realPlaces, value);
        }

        public int Overload
        {
            get => _overload;
            set => SetField(ref _overload, value);
        }

        public byte[] LocationPicture
        {
            // The array is stored by reference. Changing bytes inside it runs no setter, so only
            // assigning a new array goes through SetField.
            get => _locationPicture;
            set => SetField(ref _locationPicture, value);
        }
    }

    /// <summary>
    /// Describes one place within a location, with three integer dimensions and default tool and
    /// duplo IDs.
    /// </summary>
    public class LocationPlacesDataModel : BaseDataModel
    {
        private string _name;
        private LocationDataModel _location;
        private int _dim1;
        private int _dim2;
        private int _dim3;
        private int _defTool;
        private int _defDuploId;

        public override string TableName => "LocationPlaces";
        public override Message TableNameMessage => null;

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }

        public LocationDataModel UpLocation
        {
            // Named UpLocation like the parent link on LocationDataModel, but backed by the
            // _location field that ties this place to its location.
            get => _location;
            set => SetField(ref _location, value);
        }

        public int Dim1
        {
            get => _dim1;
            set => SetField(ref _dim1, value);
        }

        public int Dim2
        {
            get => _dim2;
            set => SetField(ref _dim2, value);
        }

        public int Dim3
        {
            get => _dim3;
            set => SetField(ref _dim3, value);
        }

        public int DefTool
        {
            get => _defTool;
            set => SetField(ref _defTool, value);
        }

        public int DefDuploID
        {
            get => _defDuploId;
            set => SetField(ref _defDuploId, value);
        }
    }
}
