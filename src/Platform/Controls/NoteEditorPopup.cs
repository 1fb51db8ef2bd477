/*
 * Note editor that wraps itself in a Popup tied to the given parent control.
 */
using System.Windows.Forms;

namespace GalviDex.Platform.Controls
{
    public class NoteEditorPopup : NoteEditorControl
    {
        public NoteEditorPopup(string InitNoteText,Control parent) : base(InitNoteText)
        {
            Popup = new Popup(this,parent);
        }
        public Popup Popup;
    }
}
