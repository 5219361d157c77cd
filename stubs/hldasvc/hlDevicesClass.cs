/*
 * Stand-in for the service's disk list and its events. Check reads the data file (see
 * ServiceData.cs) and the list answers from what it read. Its events go through one
 * _IhlEvents_EventProvider, and it is the connection point container that the provider attaches
 * to; RaiseEvent plays the service raising an event, and Dispose plays releasing the service object.
 */
namespace hldasvcLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    
    
    public class hlDevicesClass : hlDevices, UCOMIConnectionPointContainer, IDisposable
    {
        
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        
        /// <summary>
        /// Null until the first Check.
        /// </summary>
        private ServiceData m_Data;
        
        /// <summary>
        /// Made by the first FindConnectionPoint, so that a list used without events makes none.
        /// </summary>
        private hlConnectionPoint m_ConnectionPoint;
        
        private readonly _IhlEvents_EventProvider m_EventProvider;
        
        public hlDevicesClass()
        {
            m_EventProvider = new _IhlEvents_EventProvider(this);
        }
        
        public void Check(object vReserved)
        {
            m_Data = ServiceData.Read();
        }
        
        public int Count
        {
            get { return m_Data.Disks.Count; }
        }
        
        public object this[int index]
        {
            get { return m_Data.Disks[index]; }
        }
        
        public IEnumerator GetEnumerator()
        {
            return m_Data.Disks.GetEnumerator();
        }
        
        public event _IhlEvents_UninstallApplicationsEventHandler UninstallApplications
        {
            add { m_EventProvider.add_UninstallApplications(value); }
            remove { m_EventProvider.remove_UninstallApplications(value); }
        }
        
        public event _IhlEvents_RegisterApplicationsEventHandler RegisterApplications
        {
            add { m_EventProvider.add_RegisterApplications(value); }
            remove { m_EventProvider.remove_RegisterApplications(value); }
        }
        
        public event _IhlEvents_UnregisterApplicationsEventHandler UnregisterApplications
        {
            add { m_EventProvider.add_UnregisterApplications(value); }
            remove { m_EventProvider.remove_UnregisterApplications(value); }
        }
        
        public event _IhlEvents_SvcStoppedEventHandler SvcStopped
        {
            add { m_EventProvider.add_SvcStopped(value); }
            remove { m_EventProvider.remove_SvcStopped(value); }
        }
        
        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if ((riid != typeof(_IhlEvents).GUID))
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            if ((m_ConnectionPoint == null))
            {
                m_ConnectionPoint = new hlConnectionPoint();
            }
            ppCP = m_ConnectionPoint.GetObject();
        }
        
        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Raises the _IhlEvents event of that name, such as SvcStopped, to every advised sink.
        /// </summary>
        public void RaiseEvent(string eventName)
        {
            if ((m_ConnectionPoint != null))
            {
                m_ConnectionPoint.Raise(eventName);
            }
        }
        
        public void Dispose()
        {
            m_EventProvider.Dispose();
        }
    }
}
