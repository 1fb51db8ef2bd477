/*
 * Contract for rendering an object as a plain-text string and as an HTML string.
 */
using System.Windows.Forms;

namespace GalviDex.Base
{
    public interface IClipboardable
    {
        string SelfToString();
        string SelfToHtml();
    }
}
