/*
 * Contract for showing help for a context id relative to a parent control.
 */
using System.Windows.Forms;

namespace GalviDex.Base
{
    public interface IHelp
    {
        void Show(Control parentControl, int helpContextId);
    }
}
