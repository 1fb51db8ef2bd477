/*
 * Check box that unchecks itself whenever its data bindings become empty, unless
 * ResetIfDataBindingsEmpty is turned off.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalviDex.Base.UI.Controls
{
    public class WTCheckBox : CheckBox
    {
        public WTCheckBox()
            : base()
        {
            this.ResetIfDataBindingsEmpty = true;

            DataBindings.CollectionChanged += DataBindingsOnCollectionChanged;
        }

        [DefaultValue(true)]
        public Boolean ResetIfDataBindingsEmpty { get; set; }

        private void DataBindingsOnCollectionChanged(object sender, CollectionChangeEventArgs collectionChangeEventArgs)
        {
            // Runs on any change to the bindings, including additions, but acts only when the
            // collection is empty.
            if (ResetIfDataBindingsEmpty && (this.DataBindings.Count < 1))
            {
                this.Checked = false;
            }
        }
    }
}
