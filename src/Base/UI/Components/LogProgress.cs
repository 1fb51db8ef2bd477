using System;

namespace GalviDex.Base.UI.Components
{
    /// <summary>
    /// Encapsulate IProgress<string/>, that provides loggins of reported progress, 
    /// e.g. to give user some progress information about lengthy task while it is going on.
    /// Contructor require information of type initiated the progress to be used for logger's name.
    /// Progress reports may be resulting in displaying several messages.
    /// </summary>
    public class LogProgress : IProgress<string>
    {
        private readonly Logger log;
        private readonly NLogLevel LogLevel;
        private readonly string MsgTemplate;

        /// <summary>
        /// Constructor require information of type initiated the progress to be used for logger's name.
        /// </summary>
        /// <param name="reportingType"></param>
        /// <param name="msgTemplate"></param>
        /// <param name="logLevel"></param>
        public LogProgress(Type reportingType, NLogLevel logLevel = NLogLevel.Debug, String msgTemplate = "    {0}")
        {
            // The logger is named after reportingType, so the NLog rules for that type's name
            // decide whether reports are written.
            log = LogManager.GetLogger(reportingType);
            LogLevel = logLevel;
            MsgTemplate = msgTemplate;
        }

        public void Report(string value)
        {
            // Each report becomes one log entry at the configured level. The default template
            // indents it, e.g. "Copying" is logged as "    Copying".
            log.Log(LogLevel, MsgTemplate, value);
        }
    }
}
