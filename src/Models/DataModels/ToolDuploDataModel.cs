/*
 * Bindable model of one ToolDuplos row that embeds a Tool and a Duplo model and carries location,
 * D, H, date and user columns. Every setter writes its field through SetField, so replacing the
 * embedded Tool or Duplo takes the same change path as a plain value. Previous and current
 * location and place are four independent fields; setting a current value never copies the old one
 * into the previous pair. The class also implements ITimestamp alongside BaseDataModel.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class ToolDuploDataModel : BaseDataModel, ITimestamp
    {

        #region Table

        public override string TableName
        {
            get { return "ToolDuplos"; }
        }

        public override Message TableNameMessage => null;

        #endregion // Table

        #region Fields

        /// <summary>
        /// Created eagerly, so Tool is non-null until a caller assigns null, and bindings to its
        /// properties have a fresh instance to work on.
        /// </summary>
        private ToolDataModel _tool = new ToolDataModel();
        
        public ToolDataModel Tool
        {
            get => _tool;
            set => SetField(ref _tool, value);
        }

        /// <summary>
        /// Like _tool, starts as a fresh DuploDataModel so nested bindings have a target before any
        /// load.
        /// </summary>
        private DuploDataModel _duplo = new DuploDataModel();
        
        public DuploDataModel Duplo
        {
            get => _duplo;
            set => SetField(ref _duplo, value);
        }


        /// <summary>
        /// Setting CurrentLocation leaves PreviousLocation untouched; a caller that tracks moves
        /// must copy the old value first.
        /// </summary>
        private int _previousLocation;

        public int PreviousLocation
        {
            get => _previousLocation;
            set => SetField(ref _previousLocation, value);
        }

        private int _previousPlace;

        public int PreviousPlace
        {
            get => _previousPlace;
            set => SetField(ref _previousPlace, value);
        }

        private int _currentLocation;

        public int CurrentLocation
        {
            get => _currentLocation;
            set => SetField(ref _currentLocation, value);
        }

        private int _currentPlace;

        public int CurrentPlace
        {
            get => _currentPlace;
            set => SetField(ref _currentPlace, value);
        }

        private int _station;

        public int Station
        {
            get => _station;
            set => SetField(ref _station, value);
        }

        /// <summary>
        /// T is int?, so it stays null when unset, unlike Station and the location fields, which
        /// read 0.
        /// </summary>
        private int? _t;

        public int? T
        {
            get => _t;
            set => SetField(ref _t, value);
        }

        private float _toolLife;

        public float ToolLife
        {
            get => _toolLife;
            set => SetField(ref _toolLife, value);
        }

        /// <summary>
        /// D1 to D3 and H1 to H3 are ints, each paired with a float Value property; no setter keeps
        /// a pair in step, so each side must be assigned on its own.
        /// </summary>
        private int _d1;

        public int D1
        {
            get => _d1;
            set => SetField(ref _d1, value);
        }

        private int _d2;

        public int D2
        {
            get => _d2;
            set => SetField(ref _d2, value);
        }

        private int _d3;

        public int D3
        {
            get => _d3;
            set => SetField(ref _d3, value);
        }

        private float _d1Value;

        public float D1Value
        {
            get => _d1Value;
            set => SetField(ref _d1Value, value);
        }

        private float _d2Value;

        public float D2Value
        {
            get => _d2Value;
            set => SetField(ref _d2Value, value);
        }

        private float _d3Value;

        public float D3Value
        {
            get => _d3Value;
            set => SetField(ref _d3Value, value);
        }

        private int _h1;

        public int H1
        {
            get => _h1;
            set => SetField(ref _h1, value);
        }

        private int _h2;

        public int H2
        {
            get => _h2;
            set => SetField(ref _h2, value);
        }

        private int _h3;

        public int H3
        {
            get => _h3;
            set => SetField(ref _h3, value);
        }

        private float _h1Value;

        public float H1Value
        {
            get => _h1Value;
            set => SetField(ref _h1Value, value);
        }

        private float _h2Value;

        public float H2Value
        {
            get => _h2Value;
            set => SetField(ref _h2Value, value);
        }

        private float _h3Value;

        public float H3Value
        {
            get => _h3Value;
            set => SetField(ref _h3Value, value);
        }

        /// <summary>
        /// Measured and LastUsed are non-nullable, so an unset value reads default(DateTime), the
        /// earliest DateTime, rather than null.
        /// </summary>
        private DateTime _measured;

        public DateTime Measured
        {
            get => _measured;
            set => SetField(ref _measured, value);
        }

        private DateTime _lastUsed;

        public DateTime LastUsed
        {
            get => _lastUsed;
            set => SetField(ref _lastUsed, value);
        }

        /// <summary>
        /// Locked is a stored flag only; no setter here checks it before accepting changes.
        /// </summary>
        private bool _locked;

        public bool Locked
        {
            get => _locked;
            set => SetField(ref _locked, value);
        }

        /// <summary>
        /// GDate and MDate are DateTime? and stay null until assigned, each paired with a user
        /// string; nothing here fills them automatically.
        /// </summary>
        private DateTime? _gDate;

        public DateTime? GDate
        {
            get => _gDate;
            set => SetField(ref _gDate, value);
        }

        private string _gUser;

        public string GUser
        {
            get => _gUser;
            set => SetField(ref _gUser, value);
        }

        private DateTime? _mDate;

        public DateTime? MDate
        {
            get => _mDate;
            set => SetField(ref _mDate, value);
        }

        private string _mUser;

        public string MUser
        {
            get => _mUser;
            set => SetField(ref _mUser, value);
        }

        /// <summary>
        /// OriginId, OriginState and How are plain stored values with no link to the other fields.
        /// </summary>
        private int _originId;

        public int OriginId
        {
            get => _originId;
            set => SetField(ref _originId, value);
        }

        private int _originState;

        public int OriginState
        {
            get => _originState;
            set => SetField(ref _originState, value);
        }

        private string _how;

        public string How
        {
            get => _how;
            set => SetField(ref _how, value);
        }

        #endregion // Fields
    }
}
