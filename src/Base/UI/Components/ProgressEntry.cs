/*
 * Pairs a message with a Status, and Result exposes that status as its integer value.
 */
namespace GalviDex.Base.UI.Components
{
	public class ProgressEntry
	{
		public string Msg { get; private set; }

        public int Result => (int) Status;

        public Status Status { get; private set; }

    public ProgressEntry(string msg, Status status)
		{
			Status = status;
			Msg = msg;
		}
	}
}
