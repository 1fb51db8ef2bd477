/*
 * Holds an ordered list of filter criteria, relays their change events, and joins the filter
 * strings of the criteria that have a value into one expression using AND or OR. Criteria added
 * through AddCriterion report edits as FilterChanged and, optionally, as a filtering request.
 * FilterString and HasValue are recomputed from the list on every read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base.UI.Search
{
    public class DGVSelectionCriteriaSet : FilterCriteriaSet, IEnumerable<ICriterion>
    {
        readonly List<ICriterion> Criteria;

        public bool combineWithOr;

        /// <summary>
        /// Returns null when the criterion is not a Criterion; passing false stops edits from
        /// raising FilteringRequested but still raises FilterChanged.
        /// </summary>
        public Criterion AddCriterion(ICriterion criterion, bool fireFilteringRequestedEvent = true)
        {
            Criteria.Add(criterion);
            criterion.FilterChanged += criterion_FilterChanged;
            if (fireFilteringRequestedEvent) criterion.FilterChanged += criterion_FilteringRequested;
            return criterion as Criterion;
        }

        public ICriterion this[string name]
        {
            get
            {
                // Throws when no criterion has this name; with duplicate names the first one added
                // is returned.
                return Criteria.First(e => e.Name == name);
            }
            set
            {
                // Appends value whatever name is used and, unlike AddCriterion, attaches no change
                // handlers.
                Criteria.Add(value);
            }
        }

        protected bool Contains(string criterionName)
        {
            return Criteria.Any(e => e.Name == criterionName);
        }

        public bool IsEmpty
        {
            get
            {
                return Criteria.Count == 0;
            }
        }

        public override bool HasValue
        {
            get
            {
                return Criteria.Any(cri => cri.HasValue);
            }
        }

        void criterion_FilterChanged(object sender, System.EventArgs e)
        {
            OnFilterChanged(new ValueEventArgs<ICriterion>(sender as ICriterion));
        }

        void criterion_FilteringRequested(object sender, System.EventArgs e)
        {
            OnFilteringRequested(e);
        }

        public override string FilterString
        {
            get
            {
                var combinedCriteria = string.Join(combineWithOr ? " OR " : " AND ",
                                                    Criteria
                                                    .Where(iCri => iCri.HasValue)
                                                    .Select(iCri => iCri.FilterString)
                                                    .ToArray());
                // A=1 and B=2 give "(A=1 OR B=2)" with OR and "A=1 AND B=2" with AND; the
                // parentheses keep the OR group together if the result is later joined with AND.
                // With no valued criteria the result is "".
                var res = combineWithOr && combinedCriteria.Length > 0 ? "(" + combinedCriteria + ")" : combinedCriteria;
                return res;
            }
        }

        public DGVSelectionCriteriaSet(bool CombineWithOr = false)
            : base()
        {
            Criteria = new List<ICriterion>();
            this.combineWithOr = CombineWithOr;
        }

        public IEnumerator<ICriterion> GetEnumerator()
        {
            return Criteria.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Criteria.GetEnumerator();
        }
    }
}
