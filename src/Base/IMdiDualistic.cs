/*
 * Contract for a form that shows itself under an MDI parent and requests a change of MDI mode.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public interface IMdiDualistic
    {
        void DisplayThis(Form mdiParent);
        event EventHandler MdiModeSwitchRequested;
    }
}
