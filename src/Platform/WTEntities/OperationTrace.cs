/*
 * Collects trace lines as text. Each Add formats its arguments with string.Format, with a null
 * pattern giving an empty line, and Text returns everything added so far.
 */
using System.Text;

using GalviDex.Base;
using GalviDex.Platform.Miniframework;

using static GalviDex.Platform.Miniframework.GeneralMessageDispatcher;

namespace GalviDex.Platform.WTEntities
{
    public class OperationTrace : ITraceble
    {
        private readonly StringBuilder sb;

        public OperationTrace()
        {
            sb = new StringBuilder();
        }

        public void Add(string trace, params object[] args)
        {
            sb.AppendLine(string.Format(trace ?? "", args));
        }

        public string Text => sb.ToString();
    }
}
