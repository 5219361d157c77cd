/*
 * The service's volumes. Check asks the service for its current list; the list then answers Count,
 * an index or a volume path, and foreach, each item an IhlVolume.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    
    
    public interface IhlVolume
    {
        string VolumePath { get; }
        
        string Label { get; }
        
        /// <summary>
        /// Bytes.
        /// </summary>
        ulong FreeSpace { get; }
        
        /// <summary>
        /// Bytes.
        /// </summary>
        ulong TotalSpace { get; }
        
        /// <summary>
        /// The IhlDevice of the volume's n-th disk.
        /// </summary>
        object get_Disk(int index);
    }
    
    public interface hlVolumes : System.Collections.IEnumerable
    {
        void Check(object vReserved);
        
        int Count { get; }
        
        /// <summary>
        /// The IhlVolume at that index.
        /// </summary>
        object get_Item(int index);
        
        /// <summary>
        /// The IhlVolume with that path, such as C:\.
        /// </summary>
        object get_ItemByPath(string path);
    }
}

#pragma warning restore 1591
