namespace GalviDex.Base.UI.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images of the forms and controls.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class cmono {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal cmono() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GalviDex.Base.UI.Properties.cmono", typeof(cmono).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap ArrowLeft_32x32 => (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowLeft_32x32", resourceCulture);
        
        internal static System.Drawing.Bitmap ArrowRight_32x32 => (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowRight_32x32", resourceCulture);
        
        internal static System.Drawing.Bitmap BackToSearch_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("BackToSearch_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap BowlArrowOut_32x32 => (System.Drawing.Bitmap)ResourceManager.GetObject("BowlArrowOut_32x32", resourceCulture);
        
        internal static System.Drawing.Bitmap ButtonArrowADown_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ButtonArrowADown_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap ButtonArrowAUp_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ButtonArrowAUp_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap Diskette_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("Diskette_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap DocumentEmpty_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("DocumentEmpty_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap FolderAOpen_16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("FolderAOpen_16x16", resourceCulture);
        
        internal static System.Drawing.Bitmap Lock_48x48 => (System.Drawing.Bitmap)ResourceManager.GetObject("Lock_48x48", resourceCulture);
        
        internal static System.Drawing.Bitmap Printer_16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("Printer_16x16", resourceCulture);
        
        internal static System.Drawing.Bitmap Printer_16x16_I => (System.Drawing.Bitmap)ResourceManager.GetObject("Printer_16x16_I", resourceCulture);
        
        internal static System.Drawing.Bitmap Printer_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("Printer_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap Printer_32x32 => (System.Drawing.Bitmap)ResourceManager.GetObject("Printer_32x32", resourceCulture);
        
        internal static System.Drawing.Bitmap QuestionButton_16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("QuestionButton_16x16", resourceCulture);
        
        internal static System.Drawing.Bitmap QuestionButton_16x16_I => (System.Drawing.Bitmap)ResourceManager.GetObject("QuestionButton_16x16_I", resourceCulture);
        
        internal static System.Drawing.Bitmap Trashcan_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("Trashcan_24x24", resourceCulture);
        
        internal static System.Drawing.Bitmap TwoDocuments_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("TwoDocuments_24x24", resourceCulture);
    }
}
