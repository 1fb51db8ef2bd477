/*
 * Maps one row of the RCStates table, keyed by ID, to a numeric ID and a display Name on a
 * read-only entity base.
 */
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Compatibility;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("RCStates", "ID")]
    public class RCState : WTReadOnlyEntity
    {
        private int _Id;
        private string _Name;

        #region Fields
        [DBFieldInt]
        public int ID { 
            get { return _Id;} 
            // Unlike Name, ID is assigned directly rather than through SetField.
            set { _Id = value;}
        }
        
        [DBFieldString]
        public string Name { 
            get { return _Name; }
            set { SetField(ref _Name, value, "Name"); }
        }
        #endregion //fields

        public RCState()
            : base()
        {
        }
        /// <summary>
        /// Builds a state known only by its ID, passing null and 0 to the base constructor.
        /// </summary>
        public RCState(int id)
            : base(null, 0)
        {
            ID = id;
        }

        public override string ToString()
        {
            return string.Format("{0}({1})='{2}'",
                this.GetType().Name, ID, Name);
        }
    }
}
