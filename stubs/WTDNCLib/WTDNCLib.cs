// Stand-in for the COM interop assembly of the DNC server (WTDNC.ocx, library WTDNCLib), which cannot be
// had here: the event interface, its delegates and the sink helper that the event provider
// (src/WTDNCLib/_IWTDNCEvents_EventProvider.cs) advises on the server's connection point.
namespace WTDNCLib
{
    public delegate void _IWTDNCEvents_OnAbortEventHandler();
    public delegate void _IWTDNCEvents_OnErrorEventHandler();
    public delegate void _IWTDNCEvents_OnTimerEventHandler();
    public delegate void _IWTDNCEvents_OnDoneEventHandler();
    public delegate void _IWTDNCEvents_OnEditorEventHandler();

    /// <summary>
    /// The events of the DNC server as .NET events.
    /// </summary>
    public interface _IWTDNCEvents_Event
    {
        event _IWTDNCEvents_OnAbortEventHandler OnAbort;
        event _IWTDNCEvents_OnErrorEventHandler OnError;
        event _IWTDNCEvents_OnTimerEventHandler OnTimer;
        event _IWTDNCEvents_OnDoneEventHandler OnDone;
        event _IWTDNCEvents_OnEditorEventHandler OnEditor;
    }

    /// <summary>
    /// One advised sink: the cookie of its Advise and the one delegate it was created for.
    /// </summary>
    public sealed class _IWTDNCEvents_SinkHelper
    {
        public int m_dwCookie;
        public _IWTDNCEvents_OnAbortEventHandler m_OnAbortDelegate;
        public _IWTDNCEvents_OnErrorEventHandler m_OnErrorDelegate;
        public _IWTDNCEvents_OnTimerEventHandler m_OnTimerDelegate;
        public _IWTDNCEvents_OnDoneEventHandler m_OnDoneDelegate;
        public _IWTDNCEvents_OnEditorEventHandler m_OnEditorDelegate;
    }
}
