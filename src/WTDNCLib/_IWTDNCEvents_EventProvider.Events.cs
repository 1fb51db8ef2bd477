using System;
using System.Runtime.InteropServices;

namespace WTDNCLib
{
    internal sealed partial class _IWTDNCEvents_EventProvider
    {
        // The interface events map onto the add_/remove_ methods of the provider.
        event _IWTDNCEvents_OnAbortEventHandler _IWTDNCEvents_Event.OnAbort { add { add_OnAbort(value); } remove { remove_OnAbort(value); } }
        event _IWTDNCEvents_OnErrorEventHandler _IWTDNCEvents_Event.OnError { add { add_OnError(value); } remove { remove_OnError(value); } }
        event _IWTDNCEvents_OnTimerEventHandler _IWTDNCEvents_Event.OnTimer { add { add_OnTimer(value); } remove { remove_OnTimer(value); } }
        event _IWTDNCEvents_OnDoneEventHandler _IWTDNCEvents_Event.OnDone { add { add_OnDone(value); } remove { remove_OnDone(value); } }
        event _IWTDNCEvents_OnEditorEventHandler _IWTDNCEvents_Event.OnEditor { add { add_OnEditor(value); } remove { remove_OnEditor(value); } }

        ~_IWTDNCEvents_EventProvider()
        {
            this.Release();
        }

        /// <summary>
        /// Unadvises every sink still in the list and releases the connection point. Failures are
        /// swallowed: this also runs on the finalizer thread.
        /// </summary>
        private void Release()
        {
            lock (this)
            {
                try
                {
                    if (this.m_ConnectionPoint != null)
                    {
                        foreach (_IWTDNCEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        {
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }

                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
