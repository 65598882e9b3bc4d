namespace RenlaTia
{
    /// <summary>
    /// The values cZEDevice.CommMode takes: which transport a device is reached over.
    /// </summary>
    public enum ZEDeviceCommMode
    {
        eUSB = 0,
        eRS232 = 1,
        eUSBCP210x = 2
    }
}
