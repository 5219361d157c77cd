/*
 * The rest of _IhlEvents_EventProvider: the _IhlEvents_Event events, each forwarding to its add_
 * or remove_ method, and the Finalize that Dispose calls to detach every sink still advised.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    using System.Runtime.InteropServices;
    
    
    internal sealed partial class _IhlEvents_EventProvider
    {
        
        event _IhlEvents_UninstallApplicationsEventHandler _IhlEvents_Event.UninstallApplications
        {
            add { this.add_UninstallApplications(value); }
            remove { this.remove_UninstallApplications(value); }
        }
        
        event _IhlEvents_RegisterApplicationsEventHandler _IhlEvents_Event.RegisterApplications
        {
            add { this.add_RegisterApplications(value); }
            remove { this.remove_RegisterApplications(value); }
        }
        
        event _IhlEvents_UnregisterApplicationsEventHandler _IhlEvents_Event.UnregisterApplications
        {
            add { this.add_UnregisterApplications(value); }
            remove { this.remove_UnregisterApplications(value); }
        }
        
        event _IhlEvents_SvcStoppedEventHandler _IhlEvents_Event.SvcStopped
        {
            add { this.add_SvcStopped(value); }
            remove { this.remove_SvcStopped(value); }
        }
        
        /// <summary>
        /// A plain method, not a destructor, so Dispose can call it. Under the same lock as the
        /// add and remove methods, it unadvises every helper left and releases the connection
        /// point; the next add runs Init again.
        /// </summary>
        private void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint != null))
                {
                    foreach (_IhlEvents_SinkHelper _SinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}

#pragma warning restore 1591
