/*
 * The service's event interface. The service calls one method of _IhlEvents for each event it
 * raises; .NET callers subscribe through _IhlEvents_Event instead, with one delegate type an event.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid is the one that _IhlEvents_EventProvider.Init builds from its 16 bytes.
    /// </summary>
    [Guid("5045C5CE-9F29-4C0D-A5ED-B81E32E927B3")]
    public interface _IhlEvents
    {
        void UninstallApplications();
        
        void RegisterApplications();
        
        void UnregisterApplications();
        
        void SvcStopped();
    }
    
    public delegate void _IhlEvents_UninstallApplicationsEventHandler();
    
    public delegate void _IhlEvents_RegisterApplicationsEventHandler();
    
    public delegate void _IhlEvents_UnregisterApplicationsEventHandler();
    
    public delegate void _IhlEvents_SvcStoppedEventHandler();
    
    [ComVisible(false)]
    public interface _IhlEvents_Event
    {
        event _IhlEvents_UninstallApplicationsEventHandler UninstallApplications;
        
        event _IhlEvents_RegisterApplicationsEventHandler RegisterApplications;
        
        event _IhlEvents_UnregisterApplicationsEventHandler UnregisterApplications;
        
        event _IhlEvents_SvcStoppedEventHandler SvcStopped;
    }
}

#pragma warning restore 1591
