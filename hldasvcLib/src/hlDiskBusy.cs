/*
 * How busy the disks are: the service fills an HL_BUSY_VALUES for a disk, by its index, or for a
 * volume, by its drive letter.
 */
#pragma warning disable 1591

namespace hldasvcLib
{
    
    
    public struct HL_BUSY_VALUES
    {
        public byte btPercent_read;
        
        public byte btPercent_write;
        
        public byte btPercent_idle;
    }
    
    public interface hlDiskBusy
    {
        void GetDiskBusy(byte disk, ref HL_BUSY_VALUES values);
        
        void GetPartitionBusy(sbyte driveLetter, ref HL_BUSY_VALUES values);
    }
}

#pragma warning restore 1591
