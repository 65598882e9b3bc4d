/*
 * Carries the result of one HID read: a status plus the bytes read. The status-only constructor
 * sets Data to an empty array, so a failed read gives an empty array, not null.
 */
namespace RenlaTia
{
    public class HidDeviceData
    {
        public enum ReadStatus
        {
            Success,
            WaitTimedOut,
            WaitFail,
            NoDataRead,
            ReadError,
            NotConnected
        }

        public HidDeviceData(ReadStatus status)
        {
            Data = new byte[0];
            Status = status;
        }

        public HidDeviceData(byte[] data, ReadStatus status)
        {
            Data = data;
            Status = status;
        }

        public byte[] Data { get; private set; }

        public ReadStatus Status { get; private set; }
    }
}
