/*
 * Holds the rows of a data path grid, plus license and local-only settings, for a configuration
 * form. Each row is a nested DataPathModel whose properties, like the outer ones, raise
 * PropertyChanged only when a value actually changes. CurrentFileServerPath picks the first row
 * whose Name equals "FileServerPath" exactly. It returns null when DataPaths is null or no row
 * matches.
 */
using System.ComponentModel;
using System.Linq;

namespace GalviDex.Models
{
    public class DataPathsConfigModel : BaseModel
    {
        /// <summary>
        /// One grid row, which raises its own PropertyChanged separately from the outer model.
        /// </summary>
        public class DataPathModel : BaseModel
        {
            private int _id;
            private string _name;
            private bool _isDataPath;
            private string _originalPath;
            private string _displayName;
            private string _dataPath;
            /// <summary>
            /// Rows start read-only until a caller clears the flag.
            /// </summary>
            private bool _isReadOnly = true;

            public int ID
            {
                get => _id;
                set => SetField(ref _id, value);
            }

            public string Name
            {
                get => _name;
                set => SetField(ref _name, value);
            }

            public bool IsDataPath
            {
                get => _isDataPath;
                set => SetField(ref _isDataPath, value);
            }

            public string OriginalPath
            {
                get => _originalPath;
                set => SetField(ref _originalPath, value);
            }

            public string DisplayName
            {
                get => _displayName;
                set => SetField(ref _displayName, value);
            }

            public string DataPath
            {
                get => _dataPath;
                set => SetField(ref _dataPath, value);
            }

            public bool IsReadOnly
            {
                get => _isReadOnly;
                set => SetField(ref _isReadOnly, value);
            }
        }
        
        private bool _isBestLicenseValid;
        private bool _localDataPathsOnly;
        private string _localDataPathsOnlyText;

        /// <summary>
        /// Starts as an empty list so the grid can bind before any rows are loaded. Adding or
        /// removing rows raises BindingList's ListChanged, while replacing the whole list raises
        /// DataPaths through SetField.
        /// </summary>
        private BindingList<DataPathModel> _dataPaths = new BindingList<DataPathModel>();

        public BindingList<DataPathModel> DataPaths
        {
            get => _dataPaths;
            set => SetField(ref _dataPaths, value);
        }

        public bool IsBestLicenseValid
        {
            get => _isBestLicenseValid;
            set => SetField(ref _isBestLicenseValid, value);
        }

        public bool LocalDataPathsOnly
        {
            get => _localDataPathsOnly;
            set => SetField(ref _localDataPathsOnly, value);
        }

        public string LocalDataPathsOnlyText
        {
            get => _localDataPathsOnlyText;
            set => SetField(ref _localDataPathsOnlyText, value);
        }

        // Not an actual DB server path model, used in the DataPaths grid.
        public DataPathModel CurrentFileServerPath => DataPaths?
            .FirstOrDefault(path => path.Name == "FileServerPath");

    }
}
