/*
 * NCPort maps one row of the NCPorts table to an entity. Every persisted property writes through
 * SetField. CommHandling is an enum view over CommHandlingAsShort, so both properties read and
 * write the same stored CommHandling column. NCPortsByWksMachineObjectType loads the ports that
 * match a workstation, machine and object-type triple, and its DefaultSort orders them by caption.
 */
using System.Data.Common;

using GalviDex.Base;

namespace GalviDex.Platform.WTEntities // package name must be passed with the tool's argument "namespace"
{
    [DBTable("NCPorts", "ID", 
             KeyName="Nr")]
    public class NCPort : WTAutoNrEntity
    {
        #region DBFields
        private int _WorkstationId;
        
        [DBFieldInt]
        public int WorkstationId
        {
            get { return _WorkstationId; }
            set { SetField(ref _WorkstationId, value, nameof(WorkstationId)); }
        }
        
        private int _NCMachineNr;

        [DBFieldInt]
        public int NCMachineNr
        {
            get { return _NCMachineNr; }
            set { SetField(ref _NCMachineNr, value, nameof(NCMachineNr)); }
        }
        
        private int _NCObjectTypeNr;

        [DBFieldInt]
        public int NCObjectTypeNr
        {
            get { return _NCObjectTypeNr; }
            set { SetField(ref _NCObjectTypeNr, value, nameof(NCObjectTypeNr)); }
        }
        
        private string _Caption;
        
        [DBFieldString]
        public string Caption
        {
            get { return _Caption; }
            set { SetField(ref _Caption, value, nameof(Caption)); }
        }
        
        private string _Descript;
        
        [DBFieldString]
        public string Descript
        {
            get { return _Descript; }
            set { SetField(ref _Descript, value, nameof(Descript)); }
        }

        private byte[] _CommSettings;

        [DBFieldBLOB]
        public byte[] CommSettings
        {
            get { return _CommSettings; }
            set { SetField(ref _CommSettings, value, nameof(CommSettings)); }
        }

        /// <summary>
        /// Backing value for the only member mapped to the CommHandling column; the enum property
        /// below has no DB attribute and is not persisted on its own.
        /// </summary>
        private short _CommHandlingAsShort;

        /// <summary>
        /// Stored as a short in the table field CommHandling.
        /// </summary>
        [DBFieldShort(DBFieldName="CommHandling")]
        public short CommHandlingAsShort
        {
            get { return _CommHandlingAsShort; }
            set { SetField(ref _CommHandlingAsShort, value, nameof(CommHandlingAsShort)); }
        }

        /// <summary>
        /// Facility to get/set the DBField as an <see cref="COMM_HANDLING"/> enum rather than a short (int16) type.
        /// </summary>
        public COMM_HANDLING CommHandling
        {
            // Casting a short to an enum does not check that a matching member exists. A stored
            // number with no defined name comes back as that raw numeric value.
            get { return (COMM_HANDLING)CommHandlingAsShort;  }
            // Writing through CommHandlingAsShort, and not the field, routes the change through
            // SetField like every other persisted property.
            set { CommHandlingAsShort = (short)value; }
        }
        
        private bool _UseCmdLineIn;

        [DBFieldBool]
        public bool UseCmdLineIn
        {
            get { return _UseCmdLineIn; }
            set { SetField(ref _UseCmdLineIn, value, nameof(UseCmdLineIn)); }
        }
        
        private bool _UseCmdLineOut;

        [DBFieldBool]
        public bool UseCmdLineOut
        {
            get { return _UseCmdLineOut; }
            set { SetField(ref _UseCmdLineOut, value, nameof(UseCmdLineOut)); }
        }
        
        private string _CommandExeIn;

        [DBFieldString]
        public string CommandExeIn
        {
            get { return _CommandExeIn; }
            set { SetField(ref _CommandExeIn, value, nameof(CommandExeIn)); }
        }
        
        private string _CommandParamsIn;

        [DBFieldString]
        public string CommandParamsIn
        {
            get { return _CommandParamsIn; }
            set { SetField(ref _CommandParamsIn, value, nameof(CommandParamsIn)); }
        }
        
        private string _CommandExeOut;

        [DBFieldString]
        public string CommandExeOut
        {
            get { return _CommandExeOut; }
            set { SetField(ref _CommandExeOut, value, nameof(CommandExeOut)); }
        }

        private string _CommandParamsOut;

        [DBFieldString]
        public string CommandParamsOut
        {
            get { return _CommandParamsOut; }
            set { SetField(ref _CommandParamsOut, value, nameof(CommandParamsOut)); }
        }
        #endregion
        
        /// <summary>
        /// activeNr is forwarded to the WTAutoNrEntity base. A call with no arguments binds to the
        /// parameterless constructor, because C# prefers the overload that needs no optional
        /// parameters, and that constructor also ends in base(null, 0).
        /// </summary>
        public NCPort(WTDataProvider _wtdp = null, long activeNr = 0)
            : base(_wtdp, activeNr)
        {
        }

        #region Specific members

        /// <summary>
        /// Basic constructor without any data context.
        /// </summary>
        public NCPort() : base(null, 0) { } 

        #endregion
    }

    public class NCPortsByWksMachineObjectType : Foreign3XEntitiesList<NCPort>
    {
        /// <summary>
        /// The three ids become ParentId, ParentId2 and ParentId3 in that order, and GetQuery
        /// relies on this order.
        /// </summary>
        public NCPortsByWksMachineObjectType(WTDataProvider wtdp, int WorkstationId, int NCMachineNr, int NCObjectTypeNr) 
            : base(wtdp, WorkstationId, NCMachineNr, NCObjectTypeNr) {}
    
        protected override string GetQuery() 
        {
            WTEntity tmpobj = GetItemInstance();
            // The ids are formatted as numbers directly into the SQL. For example, (3, 12, 7)
            // yields WHERE WorkstationId = 3 AND NCMachineNr = 12 AND NCObjectTypeNr = 7. Nr is
            // selected explicitly ahead of the generated field list. There is no ORDER BY, so the
            // order comes from DefaultSort.
            string query = string.Format("SELECT Nr, {0} FROM {1} WHERE WorkstationId = {2} AND NCMachineNr = {3} "
                                       + "AND NCObjectTypeNr = {4}",
                                         tmpobj.DBMeta.GetFieldsAsString(null,false,false,false,false),
                                         tmpobj.TableName,
                                         ParentId,
                                         ParentId2,
                                         ParentId3);
            return query;
        }

        public override void DefaultSort() 
        {
            // string.CompareTo compares culture-sensitively. Every port needs a non-null Caption
            // here, because a null on the left-hand element throws NullReferenceException.
            Sort((e1, e2) => e1.Caption.CompareTo(e2.Caption));
        }
    }
}
