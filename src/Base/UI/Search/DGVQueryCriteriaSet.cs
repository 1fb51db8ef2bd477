/*
 * Inserts the base WHERE clause into QueryTemplate at placeholder {0}; string.Format throws while
 * QueryTemplate is null, so set it before reading Query.
 */
namespace GalviDex.Base.UI.Search
{
    public class DGVQueryCriteriaSet : DGVQueryBaseCriteriaSet
    {
        public DGVQueryCriteriaSet(bool CombineWithOr = false)
            : base(CombineWithOr)
        {
        }

        public override string Query
        {
            get
            {
                return string.Format(QueryTemplate, base.Query);
            }
        }
    }
}
