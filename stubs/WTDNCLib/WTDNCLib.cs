// Stand-in for the COM interop assembly of the DNC server (WTDNC.ocx, library WTDNCLib), which cannot be
// had here: the event interface, its delegates and the sink helper that the event provider
// (src/WTDNCLib/_IWTDNCEvents_EventProvider.cs) advises on the server's connection point, and for the
// server itself (the device host): WTDNCServer keeps the advised sinks and raises the events on them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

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
    /// The source interface of the server's events, as the server calls them on each advised sink.
    /// </summary>
    [Guid("aef238aa-8e25-4c29-8b66-961cfcca4e77")]
    public interface _IWTDNCEvents
    {
        void OnAbort();
        void OnError();
        void OnTimer();
        void OnDone();
        void OnEditor();
    }

    /// <summary>
    /// One advised sink: the cookie of its Advise and the one delegate it was created for, which
    /// the matching event method calls.
    /// </summary>
    public sealed class _IWTDNCEvents_SinkHelper : _IWTDNCEvents
    {
        public void OnAbort() => m_OnAbortDelegate?.Invoke();
        public void OnError() => m_OnErrorDelegate?.Invoke();
        public void OnTimer() => m_OnTimerDelegate?.Invoke();
        public void OnDone() => m_OnDoneDelegate?.Invoke();
        public void OnEditor() => m_OnEditorDelegate?.Invoke();

        public int m_dwCookie;
        public _IWTDNCEvents_OnAbortEventHandler m_OnAbortDelegate;
        public _IWTDNCEvents_OnErrorEventHandler m_OnErrorDelegate;
        public _IWTDNCEvents_OnTimerEventHandler m_OnTimerDelegate;
        public _IWTDNCEvents_OnDoneEventHandler m_OnDoneDelegate;
        public _IWTDNCEvents_OnEditorEventHandler m_OnEditorDelegate;
    }

    /// <summary>
    /// The DNC server: its one connection point serves the _IWTDNCEvents interface; Raise calls an
    /// event on every sink advised at that moment.
    /// </summary>
    public class WTDNCServer : IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, _IWTDNCEvents> sinks = new Dictionary<int, _IWTDNCEvents>();
        private int lastCookie;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = riid == typeof(_IWTDNCEvents).GUID ? this : null;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, (_IWTDNCEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!sinks.Remove(dwCookie))
                throw new ArgumentException("Not an advised cookie: " + dwCookie);
        }

        public void Raise(Action<_IWTDNCEvents> serverEvent)
        {
            foreach (var sink in new List<_IWTDNCEvents>(sinks.Values))
                serverEvent(sink);
        }

        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(_IWTDNCEvents).GUID;
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
    }
}
