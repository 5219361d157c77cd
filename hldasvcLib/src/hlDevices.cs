/*
 * The service's disks. Check asks the service for its current list; the list then answers Count,
 * an index, and foreach, each item an IhlDevice. It also carries the service's events.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    
    
    public enum HL_HEALTH_STATUS
    {
        HL_HS_NONE,
        HL_HS_GOOD,
        HL_HS_WARNING,
        HL_HS_BAD,
    }
    
    public interface IhlDevice
    {
        /// <summary>
        /// Degrees Celsius; 0 when the disk does not report it.
        /// </summary>
        byte Temperature { get; }
        
        string Model { get; }
        
        string Serial { get; }
        
        string Firmware { get; }
        
        HL_HEALTH_STATUS HealthStatus { get; }
    }
    
    public interface hlDevices : System.Collections.IEnumerable, _IhlEvents_Event
    {
        void Check(object vReserved);
        
        int Count { get; }
        
        /// <summary>
        /// The IhlDevice at that index.
        /// </summary>
        object this[int index] { get; }
    }
}

#pragma warning restore 1591
