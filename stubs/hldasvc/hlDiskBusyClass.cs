/*
 * Stand-in for the service's busy figures: each call reads the data file (see ServiceData.cs) and
 * answers the read, write and idle percents of a disk, by index, or of the volume whose path starts
 * with the drive letter. An unknown disk or letter throws, as the service fails.
 */
namespace hldasvcLib
{
    using System;
    
    
    public class hlDiskBusyClass : hlDiskBusy
    {
        
        public void GetDiskBusy(byte disk, ref HL_BUSY_VALUES values)
        {
            values = ((hlDeviceClass)(ServiceData.Read().Disks[disk])).Busy;
        }
        
        public void GetPartitionBusy(sbyte driveLetter, ref HL_BUSY_VALUES values)
        {
            foreach (hlVolumeClass volume in ServiceData.Read().Volumes)
            {
                if (volume.VolumePath.StartsWith(((char)(driveLetter)).ToString(), StringComparison.Ordinal))
                {
                    values = volume.Busy;
                    return;
                }
            }
            throw new ArgumentException("The service has no volume " + ((char)(driveLetter)));
        }
    }
}
