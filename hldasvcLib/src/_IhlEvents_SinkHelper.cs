/*
 * The sink that _IhlEvents_EventProvider advises, one for each subscribed handler. Only the
 * delegate field of the handler's own event is set; each method calls its delegate when it is set,
 * so the helper answers just that one event.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    using System.Runtime.InteropServices;
    
    
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IhlEvents_SinkHelper : _IhlEvents
    {
        
        /// <summary>
        /// The cookie that Advise returned; the provider unadvises it when the handler is removed.
        /// </summary>
        public int m_dwCookie;
        
        public _IhlEvents_UninstallApplicationsEventHandler m_UninstallApplicationsDelegate;
        
        public _IhlEvents_RegisterApplicationsEventHandler m_RegisterApplicationsDelegate;
        
        public _IhlEvents_UnregisterApplicationsEventHandler m_UnregisterApplicationsDelegate;
        
        public _IhlEvents_SvcStoppedEventHandler m_SvcStoppedDelegate;
        
        public void UninstallApplications()
        {
            if ((m_UninstallApplicationsDelegate != null))
            {
                m_UninstallApplicationsDelegate();
            }
        }
        
        public void RegisterApplications()
        {
            if ((m_RegisterApplicationsDelegate != null))
            {
                m_RegisterApplicationsDelegate();
            }
        }
        
        public void UnregisterApplications()
        {
            if ((m_UnregisterApplicationsDelegate != null))
            {
                m_UnregisterApplicationsDelegate();
            }
        }
        
        public void SvcStopped()
        {
            if ((m_SvcStoppedDelegate != null))
            {
                m_SvcStoppedDelegate();
            }
        }
    }
}

#pragma warning restore 1591
