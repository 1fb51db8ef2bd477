/*
 * Builds a WHERE clause from the inherited filter string and exposes it as Query, which ToString
 * also reports along with the type, name and HasValue.
 */
namespace GalviDex.Base.UI.Search
{
    public class DGVQueryBaseCriteriaSet : DGVSelectionCriteriaSet
    {
        public string QueryTemplate;

        public DGVQueryBaseCriteriaSet(bool CombineWithOr = false)
            : base(CombineWithOr)
        {
        }

        public virtual string Query
        {
            get
            {
                // FilterString "A=1" gives " WHERE A=1", and an empty filter gives "" so no bare
                // WHERE is produced.
                return FilterString.Length > 0 ? " WHERE " + FilterString : "";
            }
        }

        public override string ToString()
        {
            return string.Format("{0}('{1}':\"{2}\"), HasValue={3}", GetType().Name, Name, Query, HasValue);
        }
    }
}
