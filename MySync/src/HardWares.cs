namespace MySync
{
    /// <summary>
    /// The six hardware identifiers that ScanInfor reads.
    /// </summary>
    public class HardWares
    {
        public string processorId;
        public string mediaSerialNo;
        public string systemBuildNo;
        public string USBDeviceID;
        public string CDROMSerialNo;
        public string BaseBordSerialNo;
    }
}
