/*
 * Maps rows of the ToolDuplos table to an entity whose autonumbered ID column is kept in the base
 * class's _Nr field.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    #region Tool Duplo
    [EntityContext(EntityContext.ToolDuplo)]
    [DBTable("ToolDuplos", "ID")]
    public class SimplestToolDuplo : WTEntity
    {
        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get { return _Nr; }
            set { SetField(ref _Nr, value); }
        }

        /// <summary>
        /// The setter writes _Nr directly instead of going through SetField as ID does.
        /// </summary>
        public int IDAsInt
        {
            get { return NrAsInt; }
            set { _Nr = value; }
        }

        public SimplestToolDuplo() : base(null, 0) { }

        public SimplestToolDuplo(WTDataProvider _wtdp = null, long duploId = 0) : base(_wtdp, duploId)
        {
        }

        public override string ToString() { return string.Format("{0}: Id={1}", GetType().Name, ID); }
    }
    #endregion
}
