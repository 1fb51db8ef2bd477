/*
 * Stores per-machine editor settings for one object type as a binary blob. A row is identified by
 * the compound key of NCMachineNr and NCObjectTypeNr, so each machine and object type pair has at
 * most one settings blob.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", TableName = "NCMachineEditors", KeyName = "NCMachineNr, NCObjectTypeNr")]
    public class NCMachineEditors : WTDataBoundWithCompoundKey
    {
        private int _NCMachineNr;
        [DBFieldInt] public int NCMachineNr { get => _NCMachineNr; set => SetField(ref _NCMachineNr, value, nameof(NCMachineNr)); }

        private int _NCObjectTypeNr;
        [DBFieldInt] public int NCObjectTypeNr { get => _NCObjectTypeNr; set => SetField(ref _NCObjectTypeNr, value, nameof(NCObjectTypeNr)); }

        private byte[] _EditorSettings;
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] EditorSettings { get => _EditorSettings; set => SetField(ref _EditorSettings, value, nameof(EditorSettings)); }

        /// <summary>
        /// The constructor sets only the two key fields. EditorSettings starts null until it is
        /// filled or assigned.
        /// </summary>
        public NCMachineEditors(WTDataProvider wtdp, int ncMachineNr, int ncObjectTypeNr) : base(wtdp)
        {
            NCMachineNr = ncMachineNr;
            NCObjectTypeNr = ncObjectTypeNr;
        }
    }
}
