/*
 * Loads all RCState rows once, on first use, into a dictionary keyed by ID and serves them as a
 * name map or a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Compatibility;

namespace GalviDex.Platform.WTEntities
{
    public class RCStates : WTDataBoundList<RCState>
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the loader once even under concurrent first
        /// access; a duplicate ID would make ToDictionary throw.
        /// </summary>
        private static readonly Lazy<Dictionary<int, RCState>> LazyRCStates = new Lazy<Dictionary<int, RCState>>(() => new RCStates().LoadData().ToDictionary(state => state.ID, state => state));

        public RCStates() : base(null)
        {
        }

        public static Dictionary<int, string> RCStateNames
        {
            // Builds a new dictionary on each read, so callers can change it without touching the
            // cache.
            get { return LazyRCStates.Value.Values.ToDictionary(rcState => rcState.ID, rcState => rcState.Name); }
        }

        public static List<RCState> AllRCStates
        {
            get { return LazyRCStates.Value.Values.ToList(); }
        }
    }
}
