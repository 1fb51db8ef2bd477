using System;

namespace GalviDex.Platform
{
    /// <summary>
    /// Whether MaterialForm only returns a selection or also offers the Preview buttons.
    /// </summary>
    public enum MaterialFormPreviewMode
    {
        SelectOnly,
        SelectAndPreview
    }

    /// <summary>
    /// What MaterialForm hands to its caller through DataCommitted.
    /// </summary>
    public class MaterialFormResult : EventArgs
    {
        public MaterialFormResult(int? matNr, int? classNr, bool hideForm)
        {
            MatNr = matNr;
            ClassNr = classNr;
            HideForm = hideForm;
        }

        /// <summary>The chosen material; null when only a class was chosen.</summary>
        public int? MatNr { get; }

        /// <summary>The chosen material class; null for a preview request.</summary>
        public int? ClassNr { get; }

        /// <summary>False while the form stays open to preview the material.</summary>
        public bool HideForm { get; }
    }
}
