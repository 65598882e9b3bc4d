/*
 * Presents a HID device through IComInfo by reading every property from an Input struct supplied
 * at construction. Because Input is a struct, the constructor stores a copy, so later changes to
 * the caller's variable do not show here. The nested types describe the device kind and the serial
 * line settings.
 */
using System;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixComInfoHid : IComInfo
    {
        private Input mInput;
        public BelvalixComInfoHid(Input input)
        {
            mInput = input;
        }

        public BelvalixComType ComType { get { return BelvalixComType.Hid; } }
        public string ProductString { get { return mInput.ProductString; } }
        public string SerialNumberString { get { return mInput.SerialNumberString; } }
        public string DevicePath { get { return mInput.DevicePath; } }
        public ushort Vid { get { return mInput.Vid; } }
        public ushort Pid { get { return mInput.Pid; } }
        public ushort Version { get { return mInput.Version; } }
        public DeviceType DevType { get { return mInput.DeviceType; } }
        public SerialControl LineControl { get { return mInput.LineControl; } }
        /// <summary>
        /// The uint is cast to int; in the default unchecked context a value above int.MaxValue
        /// comes out negative.
        /// </summary>
        public int TimeoutRead { get { return (int)mInput.TimeoutRead; } }

        /// <summary>
        /// None is 0, so a default Input has DeviceType None.
        /// </summary>
        public enum DeviceType
        {
            None = 0,
            Native = 1,
            Cp2110 = 2
        }
        public struct Input
        {
            public string ProductString;
            public string SerialNumberString;
            public string DevicePath;

            public ushort Vid;
            public ushort Pid;
            public ushort Version;

            public DeviceType DeviceType;
            public SerialControl LineControl;
            public uint TimeoutRead;
        }
        public struct SerialControl
        {
            public uint BaudRate;
            public byte DataBits;
            public byte Parity;
            public byte StopBits;
            public byte FlowControl;
        }
    }
}
