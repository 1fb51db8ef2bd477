/*
 * Connects .NET event handlers for OnAbort, OnError, OnTimer, OnDone and OnEditor to a COM
 * connection point. Each add_ method looks up the connection point on the constructor's container
 * if none is held, wraps the delegate in a new _IWTDNCEvents_SinkHelper, advises it, and keeps the
 * helper with its cookie in one list shared by these events. Each remove_ method finds the first
 * helper holding an equal delegate for its event, unadvises it by cookie and drops it. When that
 * empties the shared list, the connection point is let go, so a later add_ starts over. These
 * methods lock on the instance.
 */
using System;
using System.Runtime.InteropServices;

namespace WTDNCLib
{
    internal sealed partial class _IWTDNCEvents_EventProvider : _IWTDNCEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor; it is the source of the connection point that Init looks
        /// up.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One helper per add_ call across all the events here, each holding its cookie and one
        /// delegate. It is null before the first add_ and after the last remove_.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected: add_ methods call Init when they find it null, and the last
        /// remove_ nulls it again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Asks the container for the connection point of the event interface whose IID the bytes
        /// below give, and starts an empty helper list.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint iConnectionPoint = null;
            Guid rriid = new Guid(new byte[]
            {
                170,
                56,
                242,
                174,
                37,
                142,
                41,
                76,
                139,
                102,
                150,
                28,
                252,
                202,
                78,
                119
            });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref rriid, out iConnectionPoint);
            this.m_ConnectionPoint = iConnectionPoint;
            // Replacing the list does no harm here, because Init runs only when m_ConnectionPoint
            // is null: before any add_, or after the last remove_ has nulled the list too.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_OnAbort(_IWTDNCEvents_OnAbortEventHandler sinkDelegate)
        {
            // Locking on the instance serializes the add_ and remove_ methods, so two first
            // subscribers cannot both run Init or change the list at the same time.
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }

                // Create a new sink
                var sinkHelper = new _IWTDNCEvents_SinkHelper();
                int cookie = 0;

                // Each call advises a new sink and gets its own cookie, so adding the same
                // delegate twice creates two sinks and needs two remove_ calls to undo.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is kept on the helper because Unadvise needs it to detach exactly
                // this sink.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAbortDelegate = sinkDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnAbort(_IWTDNCEvents_OnAbortEventHandler sinkDelegate)
        {
            lock (this)
            {
                // Null when nothing is subscribed, so a remove_ then does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Count is read before RemoveAt. The loop breaks right after removing, so it
                    // never indexes the shrunk list, and count keeps the size before removal for
                    // the check below.
                    var count = this.m_aEventSinkHelpers.Count;
                    for (var i = 0; i < count; i++)
                    {
                        var aesh = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        var helper2 = aesh;
                        // Matches by delegate equality in this event's slot only; helpers created
                        // for other events have this slot null and are skipped, and only the first
                        // match is removed. An unknown delegate leaves everything unchanged.
                        if ((helper2.m_OnAbortDelegate != null)
                            && helper2.m_OnAbortDelegate.Equals(sinkDelegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise with the stored cookie tells the source to stop calling
                            // this helper.
                            this.m_ConnectionPoint.Unadvise(aesh.m_dwCookie);
                            // With the last sink gone, the connection point is released (a COM object;
                            // a managed server is not) and both fields are nulled, so the next add_
                            // calls Init again.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint))
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_OnAbort, storing the delegate in the OnError slot of the new helper.
        /// </summary>
        public void add_OnError(_IWTDNCEvents_OnErrorEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }

                // Create a new sink
                var sinkHelper = new _IWTDNCEvents_SinkHelper();
                int cookie = 0;

                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnErrorDelegate = sinkDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnError(_IWTDNCEvents_OnErrorEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // As in remove_OnAbort, count is the size before removal, so count <= 1 means
                    // the shared list is now empty across every event, not just OnError.
                    var count = this.m_aEventSinkHelpers.Count;
                    for (var i = 0; i < count; i++)
                    {
                        var aesh = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        var helper2 = aesh;
                        if ((helper2.m_OnErrorDelegate != null)
                            && helper2.m_OnErrorDelegate.Equals(sinkDelegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(aesh.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint))
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_OnAbort for the OnTimer slot.
        /// </summary>
        public void add_OnTimer(_IWTDNCEvents_OnTimerEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }

                // Create a new sink
                var sinkHelper = new _IWTDNCEvents_SinkHelper();
                int cookie = 0;

                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnTimerDelegate = sinkDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnTimer(_IWTDNCEvents_OnTimerEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    var count = this.m_aEventSinkHelpers.Count;
                    for (var i = 0; i < count; i++)
                    {
                        var aesh = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        var helper2 = aesh;
                        // Matches only helpers whose OnTimer slot holds an equal delegate.
                        if ((helper2.m_OnTimerDelegate != null)
                            && helper2.m_OnTimerDelegate.Equals(sinkDelegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(aesh.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint))
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        public void add_OnDone(_IWTDNCEvents_OnDoneEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }

                // Create a new sink
                var sinkHelper = new _IWTDNCEvents_SinkHelper();
                int cookie = 0;

                // If Advise fails it throws before the helper reaches the list, so no entry exists
                // without a cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnDoneDelegate = sinkDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnDone(_IWTDNCEvents_OnDoneEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    var count = this.m_aEventSinkHelpers.Count;
                    for (var i = 0; i < count; i++)
                    {
                        var aesh = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        var helper2 = aesh;
                        if ((helper2.m_OnDoneDelegate != null)
                            && helper2.m_OnDoneDelegate.Equals(sinkDelegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(aesh.m_dwCookie);
                            // The connection point is released only when this removal emptied the
                            // list; sinks for other events keep it alive.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint))
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_OnAbort for the OnEditor slot.
        /// </summary>
        public void add_OnEditor(_IWTDNCEvents_OnEditorEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }

                // Create a new sink
                var sinkHelper = new _IWTDNCEvents_SinkHelper();
                int cookie = 0;

                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnEditorDelegate = sinkDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Same search and teardown as remove_OnAbort, matching on the OnEditor slot.
        /// </summary>
        public void remove_OnEditor(_IWTDNCEvents_OnEditorEventHandler sinkDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    var count = this.m_aEventSinkHelpers.Count;
                    for (var i = 0; i < count; i++)
                    {
                        var aesh = (_IWTDNCEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        var helper2 = aesh;
                        if ((helper2.m_OnEditorDelegate != null)
                            && helper2.m_OnEditorDelegate.Equals(sinkDelegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(aesh.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint))
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container; no COM call is made until the first add_. The cast throws
        /// InvalidCastException if the object does not expose IConnectionPointContainer.
        /// </summary>
        public _IWTDNCEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            // Calls Release first, then GC.SuppressFinalize so the runtime does not run a
            // finalizer for this object.
            this.Release();
            GC.SuppressFinalize(this);
        }
    }
}
