/*
 * Thread helpers: run a delegate on a new thread, optionally blocking until it ends, and sleep the
 * calling thread.
 */
using System.Threading;

namespace GalviDex.Base
{
	public static class WTThreading
	{
		public delegate void ThreadedProc();

		static Thread RunInAnotherThreadAndWait(ThreadedProc target)
		{
			Thread thread = new Thread(target.Invoke);
			thread.Start();
			// Join blocks the caller until the thread finishes, so the returned thread has already
			// ended.
			thread.Join();
			return thread;
		}

		static Thread RunInAnotherThread(ThreadedProc target)
		{
			Thread thread = new Thread(target.Invoke);
			thread.Start();
			return thread;
		}

		public static void Sleep(int ms)
		{
			Thread.Sleep(ms);
		}
	}
}
