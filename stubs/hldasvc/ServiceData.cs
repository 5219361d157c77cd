/*
 * Stand-in for the disk-monitoring Windows service, which reads the disks' SMART data and can't
 * run here. The stand-in classes of this folder read a plain text data file instead: the file that
 * the environment variable HLDASVC_DATA names, else hldasvc.txt beside this assembly. One disk or
 * volume a line, its fields split by '|'; blank lines and lines that start with # are skipped:
 *   disk|model|serial|firmware|temperature (Celsius)|health|read %|write %|idle %
 *   volume|path|label|free bytes|total bytes|indexes of its disks, split by ','|read %|write %|idle %
 * health is NONE, GOOD, WARNING or BAD. A disk index counts the disk lines from 0.
 * The file is read anew on every call, and a missing file or a bad line throws, as the service fails.
 */
namespace hldasvcLib
{
    using System;
    using System.Collections;
    using System.IO;
    
    
    internal sealed class ServiceData
    {
        
        /// <summary>
        /// The hlDeviceClass of each disk line, in the file's order.
        /// </summary>
        public readonly ArrayList Disks = new ArrayList();
        
        /// <summary>
        /// The hlVolumeClass of each volume line, in the file's order.
        /// </summary>
        public readonly ArrayList Volumes = new ArrayList();
        
        public static ServiceData Read()
        {
            string path = Environment.GetEnvironmentVariable("HLDASVC_DATA");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(ServiceData).Assembly.Location), "hldasvc.txt");
            }
            ServiceData data = new ServiceData();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Trim().Split('|');
                if ((fields[0] == "disk"))
                {
                    data.Disks.Add(new hlDeviceClass(fields));
                }
                else if ((fields[0] == "volume"))
                {
                    data.Volumes.Add(new hlVolumeClass(fields, data.Disks));
                }
                else if ((fields[0].Length != 0 && !fields[0].StartsWith("#")))
                {
                    throw new InvalidDataException("Not a disk or volume line in " + path + ": " + line);
                }
            }
            return data;
        }
        
        /// <summary>
        /// The read, write and idle percents in the three fields from the one given.
        /// </summary>
        public static HL_BUSY_VALUES ReadBusy(string[] fields, int first)
        {
            HL_BUSY_VALUES values = new HL_BUSY_VALUES();
            values.btPercent_read = byte.Parse(fields[first]);
            values.btPercent_write = byte.Parse(fields[first + 1]);
            values.btPercent_idle = byte.Parse(fields[first + 2]);
            return values;
        }
    }
    
    /// <summary>
    /// One disk line of the data file.
    /// </summary>
    internal sealed class hlDeviceClass : IhlDevice
    {
        
        public hlDeviceClass(string[] fields)
        {
            Model = fields[1];
            Serial = fields[2];
            Firmware = fields[3];
            Temperature = byte.Parse(fields[4]);
            HealthStatus = ((HL_HEALTH_STATUS)(Enum.Parse(typeof(HL_HEALTH_STATUS), "HL_HS_" + fields[5])));
            Busy = ServiceData.ReadBusy(fields, 6);
        }
        
        public string Model { get; private set; }
        
        public string Serial { get; private set; }
        
        public string Firmware { get; private set; }
        
        public byte Temperature { get; private set; }
        
        public HL_HEALTH_STATUS HealthStatus { get; private set; }
        
        public HL_BUSY_VALUES Busy { get; private set; }
    }
    
    /// <summary>
    /// One volume line of the data file.
    /// </summary>
    internal sealed class hlVolumeClass : IhlVolume
    {
        
        /// <summary>
        /// All disks of the file; the volume's own are found by index only when asked, so a bad
        /// index throws then.
        /// </summary>
        private readonly ArrayList m_Disks;
        
        private readonly string[] m_DiskIndexes;
        
        public hlVolumeClass(string[] fields, ArrayList disks)
        {
            VolumePath = fields[1];
            Label = fields[2];
            FreeSpace = ulong.Parse(fields[3]);
            TotalSpace = ulong.Parse(fields[4]);
            m_DiskIndexes = fields[5].Split(',');
            m_Disks = disks;
            Busy = ServiceData.ReadBusy(fields, 6);
        }
        
        public string VolumePath { get; private set; }
        
        public string Label { get; private set; }
        
        public ulong FreeSpace { get; private set; }
        
        public ulong TotalSpace { get; private set; }
        
        public HL_BUSY_VALUES Busy { get; private set; }
        
        public object get_Disk(int index)
        {
            return m_Disks[int.Parse(m_DiskIndexes[index])];
        }
    }
}
