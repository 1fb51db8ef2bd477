/*
 * Applies language-table captions, tooltips and help keywords to a WinForms container and its
 * descendants. Every Translate overload ends in the five-argument Translate, which walks the
 * control tree using the container's name as the lookup object and each element's name as the key.
 * Grid columns and tool-strip items are visited one level deep instead of child controls.
 * DoTranslate fetches the entry from the WTLanguage and passes it to ApplyWTLangEntry for the
 * element's type. All instances share one trace listener writing WTLang.log in the temp folder,
 * created on the first construction.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NLog;

namespace GalviDex.Base
{
    public class FormTranslator : IFormTranslator, ITranslator
    {
        /// <summary>
        /// May be null when the two-argument constructor is used; it is handed to ApplyWTLangEntry
        /// for every translated element.
        /// </summary>
        public ToolTip _tooltip;
        
        /// <summary>
        /// Static, so the log listener is registered with Trace only once per process rather than
        /// per form.
        /// </summary>
        private static TextWriterTraceListener FormTranslatorTWTL;

        public ContainerControl _containerControl { get; set; }
        private readonly WTLanguage WTLang;
        
        public FormTranslator(WTLanguage _WTLang, ContainerControl containerControl) : this(_WTLang, containerControl, null) { }

        public FormTranslator(WTLanguage _WTLang, ContainerControl containerControl, ToolTip myToolTip) //Constructor
        {
            WTLang = _WTLang;
            _containerControl = containerControl;
            this._tooltip = myToolTip;

            if (FormTranslatorTWTL == null)
            {
                FormTranslatorTWTL = new TextWriterTraceListener(Path.GetTempPath() + "WTLang.log");
                Trace.Listeners.Add(FormTranslatorTWTL);
            }
        }

        static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Languages translation

        /// <summary>
        /// Includes all children and translates only elements whose Tag contains /T.
        /// </summary>
        public void Translate()
        {
            //Translates the current ContainerObject control
            Translate((Control)_containerControl, _containerControl.Name, _containerControl.Name, true, true);
        }

        /// <summary>
        /// The lookup object stays the container's name, so a nested control is keyed under the
        /// form, not under its direct parent.
        /// </summary>
        public void Translate(Control ctrl, bool translateChildren, bool useTSwitch)
        {
            Translate(ctrl, _containerControl.Name, ctrl.Name, translateChildren, useTSwitch);
        }

        /// <summary>
        /// Lets the caller supply the lookup key instead of ctrl.Name.
        /// </summary>
        public void Translate(Control ctrl, string name, bool translateChildren, bool useTSwitch)
        {
            Translate(ctrl, _containerControl.Name, name, translateChildren, useTSwitch);
        }

        public void Translate(Control ctrl, string obj, string name, bool translateChildren, bool useTSwitch)
        {
            // With useTSwitch the Tag text must contain /T in any letter case, e.g. a Tag of "x
            // /t" qualifies; without it every element is translated. Children are visited in both
            // cases.
            if ((useTSwitch && (ctrl.Tag != null && ctrl.Tag.ToString().ToUpper().Contains("/T"))) || !useTSwitch)
            {
                DoTranslate(ctrl, obj, name);
            }
            // At this point we call the translate item for the children
            // controls and let it translate using the TSwitch
            if (translateChildren)
            {
                // Translates grid columns and strip items with the same /T filter, keyed by their
                // own Name; their sub-items are not visited. dynamic lets one helper read Tag and
                // Name from both kinds.
                void TransChild(dynamic ctrlObj)
                {
                    bool doIt = !useTSwitch || (ctrlObj.Tag != null && ctrlObj.Tag.ToString().ToUpper().Contains("/T"));
                    if (doIt)
                    {
                        DoTranslate(ctrlObj, obj, ctrlObj.Name);
                    }
                }

                // These types expose their parts as columns or items, not as Controls, so they get
                // a single pass over those parts instead of recursion.
                if (ctrl is DataGridView)
                {
                    foreach (DataGridViewColumn cc in ((DataGridView)ctrl).Columns)
                    {
                        TransChild(cc);
                    }
                }
                else if (ctrl is ToolStrip)
                {
                    foreach (ToolStripItem mi in ((ToolStrip)ctrl).Items)
                    {
                        TransChild(mi);
                    }
                }
                else if (ctrl is StatusStrip)
                {
                    foreach (ToolStripItem si in ((StatusStrip)ctrl).Items)
                    {
                        TransChild(si);
                    }
                }
                else if (ctrl is ContextMenuStrip)
                {
                    foreach (ToolStripItem mi in ((ContextMenuStrip)ctrl).Items)
                    {
                        TransChild(mi);
                    }
                }
                else
                {
                    foreach (Control cc in ctrl.Controls)
                    {
                        // Passes the same object name down, so every descendant is looked up as
                        // container name plus its own name.
                        Translate(cc, obj, cc.Name, translateChildren, useTSwitch);
                    }
                }
            }
        }

        /// <summary>
        /// A missing entry is logged and leaves the element unchanged; exceptions are caught here,
        /// so one failing element does not stop the tree walk.
        /// </summary>
        private void DoTranslate(object ctrl, string obj, string name)
        {
            try
            {
                if (WTLang == null)
                {
                    log.Debug($"Warning! DoTranslate is called from '{Reflection.GetCallerProcName(15)}' trying to translate '{obj + name}' when WTLang is not initialized yet");
                }
                IWTLangEntryData wTLangEntryData = this.WTLang.GetEntry(this.WTLang.AppName, obj, name);
                if (!wTLangEntryData.Found)
                {
                    log.Debug($"Key not found: {this.WTLang.AppName} {obj} {name} = {string.Empty}");
                    return;
                }
                string caption = wTLangEntryData.Caption;
                string toolTip = wTLangEntryData.ToolTip;
                // The help context id gets an /H prefix, e.g. id 42 becomes "/H42".
                string helpKeyword = "/H" + wTLangEntryData.HelpContextId.ToString();
                
                // Objects matching none of these types are skipped.
                switch (ctrl)
                {
                    case DataGridViewColumn dataGridViewColumn:
                        dataGridViewColumn.ApplyWTLangEntry(caption, helpKeyword, toolTip, _tooltip);
                        break;
                    case ToolStripItem toolStripItem:
                        toolStripItem.ApplyWTLangEntry(caption, helpKeyword, toolTip, _tooltip);
                        break;
                    case Control control:
                        // A WTChildForm with an empty caption gets a single space; other controls
                        // receive the caption as is, empty included.
                        control.ApplyWTLangEntry(ctrl is WTChildForm ? (string.IsNullOrEmpty(caption)? " " : caption) : caption, helpKeyword, toolTip, _tooltip);
                        break;
                }
            }
            catch (WTRecordNotFoundException ex)
            {
                // Missing-record errors go to the shared WTLang.log and are flushed at once; any
                // other error goes to the NLog debug log.
                Trace.WriteLine(ex.Message);
                Trace.Flush();
            }
            catch (Exception ex2)
            {
                log.Debug(WTDebug.Exception2String(ex2));
            }
        }

        #endregion Languages translation
    }
}
