/*
 * Stand-in for the service's volume list: Check reads the data file (see ServiceData.cs) and the
 * list answers from what it read. An unknown index or path throws, as the service fails.
 */
namespace hldasvcLib
{
    using System;
    using System.Collections;
    
    
    public class hlVolumesClass : hlVolumes
    {
        
        /// <summary>
        /// Null until the first Check.
        /// </summary>
        private ServiceData m_Data;
        
        public void Check(object vReserved)
        {
            m_Data = ServiceData.Read();
        }
        
        public int Count
        {
            get { return m_Data.Volumes.Count; }
        }
        
        public object get_Item(int index)
        {
            return m_Data.Volumes[index];
        }
        
        public object get_ItemByPath(string path)
        {
            foreach (IhlVolume volume in m_Data.Volumes)
            {
                if ((volume.VolumePath == path))
                {
                    return volume;
                }
            }
            throw new ArgumentException("The service has no volume " + path);
        }
        
        public IEnumerator GetEnumerator()
        {
            return m_Data.Volumes.GetEnumerator();
        }
    }
}
