/*
 * Forwards .NET event subscriptions to a COM connection point on the object passed to the
 * constructor. Each add_ method calls Init on first use to find the connection point, then advises
 * a new sink helper that holds only the handler being added, and stores that helper with its
 * cookie in a shared list. Each remove_ method finds the first helper whose matching handler
 * equals the one given and unadvises its cookie. When that helper was the only one left, it
 * releases the connection point and drops the list, so the next add runs Init again. All add and
 * remove calls lock on this instance, so the list and the connection point always change together.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    internal sealed partial class _IhlEvents_EventProvider : _IhlEvents_Event, IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and never cleared, so Init can be run again after the
        /// connection point has been released.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per subscribed handler, across all four events. Init creates it,
        /// and it is set to null whenever the connection point is released.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null both before the first subscription and after the last handler is removed; the add
        /// methods treat null as the signal to call Init.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;
        
        private void Init()
        {
            UCOMIConnectionPoint pCP;
            // The interface ID of the event interface, built from its 16 raw bytes.
            // FindConnectionPoint uses it to choose which of the container's connection points to
            // attach to.
            System.Guid eventsGuid = new System.Guid(new byte[] { 206, 197, 69, 80, 41, 159, 13, 76, 165, 237, 184, 30, 50, 233, 39, 179 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out pCP);
            this.m_ConnectionPoint = pCP;
            // Starts with an empty list each time, because a release in a remove method discards
            // the previous one.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each handler gets its own sink and its own Advise call, so three subscribed handlers
        /// mean three live connections, each with a separate cookie.
        /// </summary>
        public void add_UninstallApplications(_IhlEvents_UninstallApplicationsEventHandler value)
        {
            // The lock covers the lazy Init as well, so two threads adding at once cannot both
            // find the connection point.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IhlEvents_SinkHelper _SinkHelper = new _IhlEvents_SinkHelper();
                int dwCookie = 0;
                // Advise returns the cookie that identifies this sink. Only that cookie can later
                // detach this one sink.
                m_ConnectionPoint.Advise(_SinkHelper, out dwCookie);
                // The cookie is stored on the helper because the remove method finds the helper by
                // its handler and then needs the cookie to unadvise.
                _SinkHelper.m_dwCookie = dwCookie;
                // Only this handler field is set, so the helper answers just this one event and
                // the other remove methods skip it through their null checks.
                _SinkHelper.m_UninstallApplicationsDelegate = value;
                m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes at most one subscription per call. If the same handler was added twice, one
        /// remove detaches only the first matching helper. If no helper matches, nothing changes.
        /// </summary>
        public void remove_UninstallApplications(_IhlEvents_UninstallApplicationsEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Count is read before anything is removed, so it still equals 1 when the list
                // held only the helper being removed. A null list, before the first add or after
                // the last remove, counts as empty.
                int Count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < Count))
                {
                    do
                    {
                        _IhlEvents_SinkHelper _SinkHelper = ((_IhlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Helpers created for the other three events leave this field null, so
                        // they are skipped here.
                        if ((_SinkHelper.m_UninstallApplicationsDelegate != null))
                        {
                            // Delegate equality compares target and method, so a new delegate made
                            // from the same method on the same object still matches.
                            if (_SinkHelper.m_UninstallApplicationsDelegate.Equals(value))
                            {
                                // Removing the item before the break is safe, because the loop
                                // stops at once and never reads the shifted indexes.
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                                // Example: with 3 helpers, removing one leaves 2 and keeps the
                                // connection point. With exactly 1 helper, the list is now empty,
                                // so the COM connection point is released and both fields are
                                // reset to null.
                                if ((Count == 1))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops after the first match, which keeps the removal to a single
                                // subscription.
                                break;
                            }
                        }
                        index = (index + 1);
                    }
                    while ((index < Count));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same pattern as the uninstall add, but this stores the handler in the register field.
        /// </summary>
        public void add_RegisterApplications(_IhlEvents_RegisterApplicationsEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IhlEvents_SinkHelper _SinkHelper = new _IhlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(_SinkHelper, out dwCookie);
                _SinkHelper.m_dwCookie = dwCookie;
                _SinkHelper.m_RegisterApplicationsDelegate = value;
                m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same scan as the uninstall remove, but this matches only helpers whose register field is
        /// set.
        /// </summary>
        public void remove_RegisterApplications(_IhlEvents_RegisterApplicationsEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int Count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < Count))
                {
                    do
                    {
                        _IhlEvents_SinkHelper _SinkHelper = ((_IhlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if ((_SinkHelper.m_RegisterApplicationsDelegate != null))
                        {
                            if (_SinkHelper.m_RegisterApplicationsDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                                if ((Count == 1))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                        index = (index + 1);
                    }
                    while ((index < Count));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same pattern as the other add methods, but this stores the handler in the unregister
        /// field.
        /// </summary>
        public void add_UnregisterApplications(_IhlEvents_UnregisterApplicationsEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IhlEvents_SinkHelper _SinkHelper = new _IhlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(_SinkHelper, out dwCookie);
                _SinkHelper.m_dwCookie = dwCookie;
                _SinkHelper.m_UnregisterApplicationsDelegate = value;
                m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same scan as the other remove methods, but this matches only helpers whose unregister
        /// field is set.
        /// </summary>
        public void remove_UnregisterApplications(_IhlEvents_UnregisterApplicationsEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int Count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < Count))
                {
                    do
                    {
                        _IhlEvents_SinkHelper _SinkHelper = ((_IhlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if ((_SinkHelper.m_UnregisterApplicationsDelegate != null))
                        {
                            if (_SinkHelper.m_UnregisterApplicationsDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                                if ((Count == 1))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                        index = (index + 1);
                    }
                    while ((index < Count));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same pattern as the other add methods, but this stores the handler in the
        /// service-stopped field.
        /// </summary>
        public void add_SvcStopped(_IhlEvents_SvcStoppedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IhlEvents_SinkHelper _SinkHelper = new _IhlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(_SinkHelper, out dwCookie);
                _SinkHelper.m_dwCookie = dwCookie;
                _SinkHelper.m_SvcStoppedDelegate = value;
                m_aEventSinkHelpers.Add(_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same scan as the other remove methods, but this matches only helpers whose
        /// service-stopped field is set.
        /// </summary>
        public void remove_SvcStopped(_IhlEvents_SvcStoppedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int Count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
                int index = 0;
                if ((0 < Count))
                {
                    do
                    {
                        _IhlEvents_SinkHelper _SinkHelper = ((_IhlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if ((_SinkHelper.m_SvcStoppedDelegate != null))
                        {
                            if (_SinkHelper.m_SvcStoppedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                                if ((Count == 1))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                        index = (index + 1);
                    }
                    while ((index < Count));
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The cast throws an InvalidCastException if the object is not a connection point
        /// container. No COM calls are made until the first handler is added.
        /// </summary>
        public _IhlEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((UCOMIConnectionPointContainer)(container));
        }
        
        public void Dispose()
        {
            // Runs Finalize directly, then tells the garbage collector not to run it again for
            // this object.
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
