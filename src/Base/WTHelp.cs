/*
 * Opens the HTML help page for a control, choosing the page by a numeric help context id. When the
 * caller gives no id, the id comes from the language entry that matches the parent WTForm's name.
 * Every id below 10000 is raised to 10000.
 */
using System;
using NLog;
using GalviDex.Base.UI.Forms;

namespace GalviDex.Base
{
    /// <summary>
    /// Shows the html help page of a control, using the HelpContextId of its form taken from the language table.
    /// </summary>
    public class WTHelp : IHelp
    {
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Marks a parent that is not a WTForm, so that such a parent is told apart from a form
        /// whose lookup returned 0.
        /// </summary>
        private const int UndefinedHelpContextIdForParentControl = Int32.MinValue;
        /// <summary>
        /// A single shared instance; Show overwrites ParentControl and CurrentHelpContextId on each
        /// call.
        /// </summary>
        private static readonly Lazy<WTHelp> lazyInstance = new Lazy<WTHelp>(() => { return new WTHelp(); });

        public static IHelp Instance => lazyInstance.Value;

        private int CurrentHelpContextId = UndefinedHelpContextIdForParentControl;

        private WTHelp() { }

        public System.Windows.Forms.Control ParentControl { get; set; }
        
        private IHelp ForParent(System.Windows.Forms.Control helpParentControl)
        {
            ParentControl = helpParentControl;
            // Only a WTForm parent gets a looked-up id.
            CurrentHelpContextId = (helpParentControl as WTForm is WTForm wtf) ? GetHelpContextId(wtf) : UndefinedHelpContextIdForParentControl;
            return this;
        }

        public void Show(System.Windows.Forms.Control parentControl, int helpContextId = 0)
        {
            ForParent(parentControl);

            log.Info($"Requested help for {parentControl.Name} using HelpContextId: {helpContextId}");

            // An explicit non-zero id wins; for example, 0 with a form id of 12345 gives 12345,
            // and 0 with a form id of 0 gives 10000.
            if (helpContextId == 0 && CurrentHelpContextId != UndefinedHelpContextIdForParentControl)
                helpContextId = CurrentHelpContextId;
            if (helpContextId < 10000)
                helpContextId = 10000;
            
            log.Info($"    ...actual value {helpContextId} will be used");

            // The page path is resolved inside DrabeRel.HelpFile, with one page per context
            // id.
            System.Windows.Forms.Help.ShowHelp(ParentControl, DrabeRel.HelpFile, $@"html\{helpContextId}.htm");
        }

        /// <param name="wtForm">The form.</param>
        /// <returns></returns>
        public static int GetHelpContextId(WTForm wtForm) => GetHelpContextId(wtForm.WTLang, wtForm.Name);
        
        /// <param name="wtFormL10Name">The  name of the form.</param>
        /// <returns></returns>
        public static int GetHelpContextId(WTLanguage wtLang, string wtFormL10Name)
        {
            log.Info($"Requested HelpContextId for {wtLang.AppName}/{wtFormL10Name}/{wtFormL10Name}");
            // The form name is used as both lookup keys.
            IWTLangEntryData LangEntry = wtLang.GetEntry(null, wtFormL10Name, wtFormL10Name);
            // A missing entry yields 0.
            int helpContextId = LangEntry.Found ? LangEntry.HelpContextId : 0;
            log.Info($"    ...got HelpContextId={helpContextId}");
            return helpContextId;
        }
    }
}
