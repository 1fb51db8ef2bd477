/*
 * Loads the add-ons of one parent row, sorted by position.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class AddOnsList<T> : ForeignEntitiesList<T> where T : AddOn, IKey, new()
    {
        protected AddOnsList(GalviDex.Base.WTDataProvider wtdp = null, int parentId = 0, string refKeyName = null) : base(wtdp: wtdp, parentId: parentId, refKeyName: refKeyName)
        {
            // This check runs after the base constructor; every derived list must name its parent
            // key column.
            if (refKeyName == null) throw new System.ArgumentNullException(nameof(refKeyName));
        }

        protected override string GetQuery()
        {
            // With refKeyName ToolNr and parent 42, the filter reads WHERE ToolNr=42 ORDER BY Pos
            // ASC.
            return $"SELECT {ItemKeyName}, {ItemDBMeta.GetFieldsAsString(null, false, true)} " +
                $"FROM {ItemTableName} WHERE {RefKeyName}={ParentId} ORDER BY {nameof(AddOn.Pos)} ASC;";
        }
    }
}
