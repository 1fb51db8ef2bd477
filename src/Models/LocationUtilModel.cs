/*
 * Backs a location utility view. The nested row type shows one tool duplo together with its
 * location, section and place as a single flat record, and the outer model holds a list of those
 * rows and the selected location. Row properties read and write straight through to four private
 * data models. Only JobCount and the two outer properties go through SetField.
 */
using System.ComponentModel;
using System.Windows.Forms;
using GalviDex.Chat;
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class LocationUtilModel : BaseModel
    {
        /// <summary>
        /// One bindable row. Each DisplayName attribute supplies the short name that property
        /// descriptors, and so bound grid columns, show in place of the property name.
        /// </summary>
        public class LocationToolDuploModel : BaseModel
        {

            private ToolDuploDataModel _toolDuplo = new ToolDuploDataModel();
            private LocationDataModel _location = new LocationDataModel();
            /// <summary>
            /// Section and location are separate LocationDataModel instances, so SectionID and
            /// SectionName never touch _location.
            /// </summary>
            private LocationDataModel _section = new LocationDataModel();
            private LocationPlacesDataModel _locationPlaces = new LocationPlacesDataModel();

            /// <summary>
            /// The nullable ID setters store a written null as 0, so writing null and reading back
            /// yields 0. For example, LocationID = null leaves _location.ID at 0.
            /// </summary>
            [DisplayName("Lid")]
            public int? LocationID
            {
                get { return _location.ID; }
                set { _location.ID = value ?? 0; }
            }

            [DisplayName("SId")]
            public int? SectionID
            {
                get { return _section.ID; }
                set { _section.ID = value ?? 0; }
            }

            [DisplayName("PlaceId")]
            public int? PlaceID
            {
                get { return _locationPlaces.ID; }
                set { _locationPlaces.ID = value ?? 0; }
            }

            [DisplayName("DId")]
            public int? ToolDuploID
            {
                get { return _toolDuplo.ID; }
                set { _toolDuplo.ID = value ?? 0; }
            }

            [DisplayName("LName")]
            public string LocationName
            {
                get { return _location.Name; }
                set { _location.Name = value; }
            }

            [DisplayName("SName")]
            public string SectionName
            {
                get { return _section.Name; }
                set { _section.Name = value; }
            }

            [DisplayName("D1")]
            public int D1
            {
                get { return _locationPlaces.Dim1; }
                set { _locationPlaces.Dim1 = value; }
            }

            [DisplayName("D2")]
            public int D2
            {
                get { return _locationPlaces.Dim2; }
                set { _locationPlaces.Dim2 = value; }
            }

            [DisplayName("D3")]
            public int D3
            {
                get { return _locationPlaces.Dim3; }
                set { _locationPlaces.Dim3 = value; }
            }

            [DisplayName("PName")]
            public string PlaceName
            {
                get { return _locationPlaces.Name; }
                set { _locationPlaces.Name = value; }
            }

            /// <summary>
            /// Tool and Duplo are reached through _toolDuplo, so these two properties change the
            /// IDs on those objects in place.
            /// </summary>
            [DisplayName("DTNr")]
            public int? DuploToolID
            {
                get { return _toolDuplo.Tool.ID; }
                set { _toolDuplo.Tool.ID = value ?? 0; }
            }

            [DisplayName("DDNr")]
            public int? DuploID
            {
                get { return _toolDuplo.Duplo.ID; }
                set { _toolDuplo.Duplo.ID = value ?? 0; }
            }

            /// <summary>
            /// Unlike the ID properties, T is passed through unchanged, so a null written here
            /// stays null.
            /// </summary>
            [DisplayName("DT")]
            public int? DuploT
            {
                get { return _toolDuplo.T; }
                set { _toolDuplo.T = value; }
            }

            /// <summary>
            /// The only row value held by the row itself rather than by one of the data models.
            /// </summary>
            private int _jobCount;

            [DisplayName("JobCount")]
            public int JobCount { get => _jobCount; set => SetField(ref _jobCount, value); }

        }//LocationToolDuploModel
        /// <summary>
        /// This property has no initializer, so it stays null until a list is assigned.
        /// </summary>
        public BindingList<LocationToolDuploModel> LocationToolDuplos
        {
            get { return _locationToolDuplos; }
            set { SetField(ref _locationToolDuplos, value); }
        }
        private BindingList<LocationToolDuploModel> _locationToolDuplos;

        public LocationDataModel SelectedLocation
        {
            get { return _selectedLocation; }
            set { SetField(ref _selectedLocation, value); }
        }
        /// <summary>
        /// Starts as an empty LocationDataModel rather than null, so it can be read before any
        /// selection is made.
        /// </summary>
        private LocationDataModel _selectedLocation = new LocationDataModel();

    }//LocationUtilModel
}//Namespace
