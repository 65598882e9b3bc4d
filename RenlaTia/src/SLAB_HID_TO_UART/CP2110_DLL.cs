/*
 * Binds the program to one of two native HID-to-UART libraries, and names the status codes, option
 * values and bitmasks that those libraries use. The abstract Overlay declares one int-returning
 * method per native entry point. OverlaySLABHID and OverlaySLABHIDXp implement it by forwarding
 * each call unchanged to a nested static class of DllImport declarations, and the two differ only
 * in the folder the DLL is loaded from. The static constructor asks PcHelper whether the OS
 * version is 5.1 or 6.0, creates the matching overlay once and stores it in Methods, the shared
 * entry point callers go through. A typical session counts devices, opens one to get an IntPtr
 * handle, configures, reads or writes through that handle, and closes it, checking each returned
 * status against the HID_UART_* codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SLAB_HID_TO_UART
{
    /// <summary>
    /// Holds only constants, nested types and the static Methods selector, with no instance state.
    /// Callers reach the native functions as CP2110_DLL.Methods.HidUart_* and the option values by
    /// constant name.
    /// </summary>
    public class CP2110_DLL
    {
        /// <summary>
        /// Status codes for the int that every Overlay method returns. A call succeeded only when
        /// the result equals HID_UART_SUCCESS (0), and any other value means it did not, so the
        /// usual check is a comparison against this constant right after each call.
        /// </summary>
        public const Byte HID_UART_SUCCESS = 0x00;			        /*   Function successful                    */
        public const Byte HID_UART_DEVICE_NOT_FOUND = 0x01;			/*   Device not found USB                   */
        /// <summary>
        /// Codes 0x01 to 0x05 report problems with the arguments or the device lookup, not with a
        /// transfer. Values 0x06 to 0x0F are not named here, so a switch over results needs a
        /// default branch.
        /// </summary>
        public const Byte HID_UART_INVALID_HANDLE = 0x02;            /*   Invalid handle to device               */
        public const Byte HID_UART_INVALID_DEVICE_OBJECT = 0x03;	/*   Invalid device object in DLL function  */
        public const Byte HID_UART_INVALID_PARAMETER = 0x04;		/*   At least one parameter is invalid.     */
        public const Byte HID_UART_INVALID_REQUEST_LENGTH = 0x05;	/*	An incorrect request length was passed */

        /// <summary>
        /// Codes from 0x10 upward concern the data transfer itself. Read and write failures are
        /// split from read and write timeouts, so a polling loop can tell "nothing arrived in time"
        /// (0x12) apart from a failed transfer (0x10).
        /// </summary>
        public const Byte HID_UART_READ_ERROR = 0x10;               /*   Read error from device                   */
        public const Byte HID_UART_WRITE_ERROR = 0x11;              /*   Write error to device                    */
        /// <summary>
        /// The timeout codes relate to the limits passed to HidUart_SetTimeouts. A loop that treats
        /// 0x12 as "try again" and 0x10 as fatal depends on this split.
        /// </summary>
        public const Byte HID_UART_READ_TIMED_OUT = 0x12;           /*   Read timed out   */
        public const Byte HID_UART_WRITE_TIMED_OUT = 0x13;          /*   Write timed out   */

        /// <summary>
        /// 0x14 is a general I/O failure, kept separate from the read- and write-specific codes
        /// above, so callers that log by code can see which layer failed.
        /// </summary>
        public const Byte HID_UART_DEVICE_IO_FAILED = 0x14;         /*   Communication with device failed, read or write data error   */
        /// <summary>
        /// 0X15 uses an uppercase X, which C# reads the same as 0x, so the value is decimal 21.
        /// </summary>
        public const Byte HID_UART_DEVICE_ACCESS_ERROR = 0X15;      /*   Device drivers are loaded, but a required file access failed   */
        public const Byte HID_UART_DEVICE_NOT_SUPPORTED = 0x16;     /*   This device is not supported by this library   */
        /// <summary>
        /// The Byte value 0xff widens to the int 255 when compared with a method result, not to -1.
        /// A check such as result == -1 therefore never matches this constant.
        /// </summary>
        public const Byte HID_UART_UNKNOWN_ERROR = 0xff;            /*   Function unsuccessful for unknown reason       */

        /** device string type */
        public const Byte HID_UART_GET_VID_STR = 0x01;					/* VID string type                  */
        /// <summary>
        /// Option codes for the options argument of HidUart_GetString and HidUart_GetOpenedString,
        /// numbered 1 to 6 with no zero entry. Each Byte widens to the UInt32 parameter, and it
        /// selects which descriptive string is written into the StringBuilder.
        /// </summary>
        public const Byte HID_UART_GET_PID_STR = 0x02;					/* PID string type                  */
        public const Byte HID_UART_GET_PATH_STR = 0x03;					/* path string type                 */
        public const Byte HID_UART_GET_SERIAL_STR = 0x04;				/* serial string type               */
        public const Byte HID_UART_GET_MANUFACTURER_STR = 0x05;			/* manufacturer string type         */
        public const Byte HID_UART_GET_PRODUCT_STR = 0x06;				/* product string type              */

        /** status and string type as enums, for callers that compare by name */
        public enum HidUartStatus { HID_UART_SUCCESS = CP2110_DLL.HID_UART_SUCCESS }
        /// <summary>
        /// HidUartStatus names only success (0), and HidStringOption names only the path option (3,
        /// taken from HID_UART_GET_PATH_STR). Both enums default to an int underlying type. Casting
        /// any failure result to HidUartStatus therefore gives an unnamed enum value and does not
        /// throw, so compare with HidUartStatus.HID_UART_SUCCESS rather than relying on
        /// Enum.IsDefined.
        /// </summary>
        public enum HidStringOption { HID_UART_OPENED_PATH_STR = HID_UART_GET_PATH_STR }

        /** string size (null-terminated unicode strings, 130 chars max) */
        public const UInt32 HID_UART_DEVICE_STRLEN = 260;			/* max unicode multibyte string len */

        /** uart status values info */
        public const Byte HID_UART_PARITY_ERROR = 0x01;		/* parity error status              */
        /// <summary>
        /// errorStatus from HidUart_GetUartStatus holds these as separate bits, parity in bit 0 and
        /// overrun in bit 1. A value of 0x03 reports both, 0x00 neither, and each is tested with a
        /// bitwise AND.
        /// </summary>
        public const Byte HID_UART_OVERRUN_ERROR = 0x02;	/* overrun error status             */

        /** uart line break status */
        public const Byte HID_UART_LINE_BREAK_INACTIVE = 0x00;		/* line break status not active     */
        /// <summary>
        /// lineBreakStatus is a plain 0 or 1, not a mask, so it is compared for equality with these
        /// two values.
        /// </summary>
        public const Byte HID_UART_LINE_BREAK_ACTIVE = 0x01;		/* line break status is active      */

        /** uart configuration values */
        public const Byte HID_UART_FIVE_DATA_BITS = 0x00;			/* 5 data bits      */
        /// <summary>
        /// Data-bit codes are the bit count minus five: 5 bits is 0x00 and 8 bits is 0x03. Passing
        /// the literal 8 as dataBits to HidUart_SetUartConfig does not name any of these settings.
        /// </summary>
        public const Byte HID_UART_SIX_DATA_BITS = 0x01;			/* 6 data bits      */
        public const Byte HID_UART_SEVEN_DATA_BITS = 0x02;			/* 7 data bits      */
        public const Byte HID_UART_EIGHT_DATA_BITS = 0x03;			/* 8 data bits      */

        /// <summary>
        /// Parity codes run from 0x00 to 0x04 for the parity byte of HidUart_SetUartConfig and
        /// HidUart_GetUartConfig. No value above 0x04 is named.
        /// </summary>
        public const Byte HID_UART_NO_PARITY = 0x00;		/* No parity        */
        public const Byte HID_UART_ODD_PARITY = 0x01;		/* Odd parity       */
        public const Byte HID_UART_EVEN_PARITY = 0x02;		/* Even parity      */
        public const Byte HID_UART_MARK_PARITY = 0x03;		/* Mark parity      */
        public const Byte HID_UART_SPACE_PARITY = 0x04;		/* Space parity     */

        /// <summary>
        /// Stop-bit codes are 0 or 1 and name short and long, not a count. A setup with 8 data
        /// bits, no parity, a short stop bit and no flow control passes 3, 0, 0 and 0 after the
        /// baud rate.
        /// </summary>
        public const Byte HID_UART_SHORT_STOP_BIT = 0x00;	/* short stop bit   */
        public const Byte HID_UART_LONG_STOP_BIT = 0x01;	/* long stop bit    */

        /// <summary>
        /// Flow control is either off or RTS/CTS. The pin names GPIO.1/RTS and GPIO.2/CTS below
        /// refer to the same two signals.
        /// </summary>
        public const Byte HID_UART_NO_FLOW_CONTROL = 0x00;			/* no flow control          */
        public const Byte HID_UART_RTS_CTS_FLOW_CONTROL = 0x01;		/* RTS CTS flow control     */

        /// <summary>
        /// Bounds for numBytesToRead in HidUart_Read: 1 to 32768 bytes per call. The buffer passed
        /// in must also be at least numBytesToRead long, because the native side writes directly
        /// into the pinned managed array.
        /// </summary>
        public const UInt32 HID_UART_MIN_READ_SIZE = 1;      /* min num bytes to read ex/-EmBED   */
        public const UInt32 HID_UART_MAX_READ_SIZE = 32768;  /* max num bytes to read ex/-EmBED   */

        public const UInt32 HID_UART_MIN_WRITE_SIZE = 1;     /* min num bytes to write ex/-EmBED  */
        /// <summary>
        /// Writes are capped lower than reads, at 1 to 4096 bytes per call. A 10000-byte payload
        /// therefore goes out as three calls of 4096, 4096 and 1808 bytes, with numBytesWritten
        /// checked after each.
        /// </summary>
        public const UInt32 HID_UART_MAX_WRITE_SIZE = 4096;  /* max num bytes to write ex/-EmBED  */

        /// <summary>
        /// Value expected in partNumber from HidUart_GetPartNumber; 0x0A is decimal 10.
        /// </summary>
        public const Byte HID_UART_PART_CP2110 = 0x0A;      /* PartNum = 10 */

        /* Lock byte bitmasks for GET_LOCK_BYTE command */
        public const UInt16 HID_UART_LOCK_PRODUCT_STR_1 = 0x0001;      /* product string 1 lock */
        /// <summary>
        /// Bit masks for the 16-bit word of HidUart_GetLock and HidUart_SetLock. Bits 0 to 3 cover
        /// strings and pin config, and bits 8 to 15 cover USB fields, while bits 4 to 7 (0x0010 to
        /// 0x0080) are not named. Masks combine with OR, so VID and PID together give 0x0100 |
        /// 0x0200 = 0x0300.
        /// </summary>
        public const UInt16 HID_UART_LOCK_PRODUCT_STR_2 = 0x0002;      /* product string 2 lock */
        public const UInt16 HID_UART_LOCK_SERIAL_STR = 0x0004;         /* serial string lock */
        public const UInt16 HID_UART_LOCK_PIN_CONFIG = 0x0008;         /* pin config lock */
        public const UInt16 HID_UART_LOCK_VID = 0x0100;                /* USB vendor ID lock */
        public const UInt16 HID_UART_LOCK_PID = 0x0200;                /* USB product ID lock */
        public const UInt16 HID_UART_LOCK_POWER = 0x0400;              /* USB power level lock */
        public const UInt16 HID_UART_LOCK_POWER_MODE = 0x0800;         /* USB power mode lock */
        public const UInt16 HID_UART_LOCK_RELEASE_VERSION = 0x1000;    /* USB chip release version lock */
        public const UInt16 HID_UART_LOCK_FLUSH_BUFFERS = 0x2000;      /* flush buffers on open/close lock */
        public const UInt16 HID_UART_LOCK_MFG_STR_1 = 0x4000;          /* USB manufacturer string 1 lock */
        public const UInt16 HID_UART_LOCK_MFG_STR_2 = 0x8000;          /* USB manufacturer string 2 lock */

        /* 'value' parameter indicates if byte is locked */
        public const Byte HID_UART_LOCK_UNLOCKED = 0x01;               /* byte is unlocked (writable) */
        /// <summary>
        /// With these values a bit reads 1 while its field is still writable and 0 once locked. So
        /// (lockValue &amp; HID_UART_LOCK_SERIAL_STR) == 0 means the serial string can no longer be
        /// written.
        /// </summary>
        public const Byte HID_UART_LOCK_LOCKED = 0x00;                 /* byte is locked (read only) */

        /* MCU power level constants */
        public const Byte HID_UART_BUS_POWER_MAX = 250;                /* maximum power level for USB config */
        /// <summary>
        /// HID_UART_BUS_POWER_MAX is 250 and fits the Byte power argument of HidUart_SetUsbConfig.
        /// The 0 and 1 values after it name bus or self powering, a separate setting from that
        /// level.
        /// </summary>
        public const Byte HID_UART_BUS_POWER = 0x00;                   /* bus-powered (default setting for USB device) */
        public const Byte HID_UART_SELF_POWER = 0x01;                  /* self-powered (default setting for OEM MCU) */

        /* Flush transfer bitmasks for SET_FLUSH_TRANSFER */
        public const Byte HID_UART_FLUSH_TX_OPEN = 0x01;               /* flush tx buffer when device opens */
        /// <summary>
        /// Flush options combine with OR into the flushBuffers byte of HidUart_SetUsbConfig and
        /// HidUart_GetUsbConfig. Flushing both directions on open is 0x01 | 0x04 = 0x05, and all
        /// four options give 0x0F.
        /// </summary>
        public const Byte HID_UART_FLUSH_TX_CLOSE = 0x02;              /* flush tx buffer when device closes */
        public const Byte HID_UART_FLUSH_RX_OPEN = 0x04;               /* flush rx buffer when device opens */
        public const Byte HID_UART_FLUSH_RX_CLOSE = 0x08;              /* flush rx buffer when device closes */

        /* Programmable values bitmasks for SET_USB_CONFIG */
        public const Byte HID_UART_SET_VID = 0x01;                     /* set the device VID value */
        /// <summary>
        /// Bits of the mask argument to HidUart_SetUsbConfig choose which of its fields get
        /// programmed. Programming only VID and PID uses 0x01 | 0x02 = 0x03, and the power,
        /// powerMode, releaseVersion and flushBuffers arguments are then still passed but ignored
        /// for that call.
        /// </summary>
        public const Byte HID_UART_SET_PID = 0x02;                     /* set the device PID value */
        public const Byte HID_UART_SET_POWER = 0x04;                   /* set the USB power level */
        public const Byte HID_UART_SET_POWER_MODE = 0x08;              /* set the USB power mode */
        public const Byte HID_UART_SET_RELEASE_VERSION = 0x10;         /* set the HID chip release version */
        public const Byte HID_UART_SET_FLUSH_BUFFERS = 0x20;           /* set the Flush Buffers options */

        /* USB configuration options */
        public const Byte HID_UART_SET_IGNORE = 0x00;              /* Ignore the setting for this field */
        /// <summary>
        /// Per-field choice matching a clear (0, ignore) or set (1, program) bit in the mask above.
        /// </summary>
        public const Byte HID_UART_SET_PROGRAM = 0x01;             /* Program this setting into the device OTP */

        /* String storage size (max # of characters per string) */
        public const Byte HID_UART_MFG_STRLEN = 62;                /* max # of characters in USB manufacturer string */
        /// <summary>
        /// Character limits for the strings set through HidUart_SetManufacturingString,
        /// HidUart_SetProductString and HidUart_SetSerialString. Each limit fits the byte strlen
        /// argument, so a 40-character product string passes strlen 40, within the limit of 62.
        /// </summary>
        public const Byte HID_UART_PRODUCT_STRLEN = 62;            /* max # of characters in USB product string */
        public const Byte HID_UART_SERIAL_STRLEN = 30;             /* max # of characters in USB serial string string */

        /* GPIO GETGPIOPIN / SETGPIOPIN pin index numbers */
        public const Byte HID_UART_INDEX_GPIO_0_CLK = 0;               /* GPIO.0/CLK pin index */
        /// <summary>
        /// Index positions in the pinConfig array of HidUart_SetPinConfig and HidUart_GetPinConfig;
        /// the highest index, 12, means that array needs at least 13 bytes. Index order is not the
        /// bit order of the HID_UART_MASK_* values below: GPIO.4 is index 4 but mask 0x0040 (bit
        /// 6), and TX is index 10 but mask 0x0010 (bit 4). A mask cannot be computed as 1 &lt;&lt;
        /// index.
        /// </summary>
        public const Byte HID_UART_INDEX_GPIO_1_RTS = 1;               /* GPIO.1/RTS pin index */
        public const Byte HID_UART_INDEX_GPIO_2_CTS = 2;               /* GPIO.2/CTS pin index */
        public const Byte HID_UART_INDEX_GPIO_3_RS485 = 3;             /* GPIO.3/RS485 pin index */
        public const Byte HID_UART_INDEX_GPIO_4_TX_TOGGLE = 4;         /* GPIO.4/TX Toggle pin index */
        public const Byte HID_UART_INDEX_GPIO_5_RX_TOGGLE = 5;         /* GPIO.5/RX Toggle pin index */
        public const Byte HID_UART_INDEX_GPIO_6 = 6;                   /* GPIO.6 pin index */
        public const Byte HID_UART_INDEX_GPIO_7 = 7;                   /* GPIO.7 pin index */
        public const Byte HID_UART_INDEX_GPIO_8 = 8;                   /* GPIO.8 pin index */
        public const Byte HID_UART_INDEX_GPIO_9 = 9;                   /* GPIO.9 pin index */
        public const Byte HID_UART_INDEX_TX = 10;                      /* txd pin index */
        public const Byte HID_UART_INDEX_SUSPEND = 11;                 /* suspend pin index */
        public const Byte HID_UART_INDEX_SUSPEND_BAR = 12;             /* suspend# pin index */

        /* Pin modes */
        public const Byte HID_UART_GPIO_MODE_INPUT = 0;                /* GPIO pin configured as input */
        /// <summary>
        /// Mode codes stored one per byte in the pinConfig array. Code 3 gives the pin its named
        /// function, such as RTS or TX toggle, instead of plain GPIO input or output.
        /// </summary>
        public const Byte HID_UART_GPIO_MODE_OUTPUT_OD = 1;            /* GPIO pin configured as open-drain output */
        public const Byte HID_UART_GPIO_MODE_OUTPUT_PP = 2;            /* GPIO pin configured as push-pull output */
        public const Byte HID_UART_GPIO_MODE_FUNCTION = 3;             /* Special function pin */

        /* GPIO GETGPIOPIN / SETGPIOPIN pin bitmasks */
        public const UInt16 HID_UART_MASK_GPIO_0_CLK = 0x0001;         /* GPIO.0/CLK pin bitmask */
        /// <summary>
        /// Bit masks for the 16-bit words of HidUart_ReadLatch and HidUart_WriteLatch. RX has a
        /// mask but no index above, and bits 9 (0x0200) and 15 (0x8000) are not named. To set
        /// GPIO.6 high and GPIO.7 low, pass latchValue 0x0400 with latchMask 0x0400 | 0x0800 =
        /// 0x0C00, so the mask names both pins being written.
        /// </summary>
        public const UInt16 HID_UART_MASK_GPIO_1_RTS = 0x0002;         /* GPIO.1/RTS pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_2_CTS = 0x0004;         /* GPIO.2/CTS pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_3_RS485 = 0x0008;       /* GPIO.3/RS485 pin bitmask */
        public const UInt16 HID_UART_MASK_TX = 0x0010;                 /* txd pin bitmask */
        public const UInt16 HID_UART_MASK_RX = 0x0020;                 /* rxd pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_4_TX_TOGGLE = 0x0040;   /* GPIO.4/TX toggle pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_5_RX_TOGGLE = 0x0080;   /* GPIO.5/RX toggle pin bitmask */
        public const UInt16 HID_UART_MASK_SUSPEND_BAR = 0x0100;        /* suspend# pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_6 = 0x0400;             /* GPIO.6 pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_7 = 0x0800;             /* GPIO.7 pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_8 = 0x1000;             /* GPIO.8 pin bitmask */
        public const UInt16 HID_UART_MASK_GPIO_9 = 0x2000;             /* GPIO.9 pin bitmask */
        public const UInt16 HID_UART_MASK_SUSPEND = 0x4000;            /* suspend pin bitmask */

        /* SUSPEND SUSPENDVAL pin values */
        public const Byte HID_UART_VALUE_SUSPEND_LO = 0;               /* suspend pin value is low */
        /// <summary>
        /// Level values for the suspend pin, given through the suspend value settings of
        /// HidUart_SetPinConfig.
        /// </summary>
        public const Byte HID_UART_VALUE_SUSPEND_HI = 1;               /* suspend pin value is high */

        /* SUSPEND SUSPENDMODE pin modes */
        public const Byte HID_UART_MODE_SUSPEND_OD = 0;                /* suspend pin in open-drain mode */
        /// <summary>
        /// Open-drain is 0 and push-pull is 1 for the suspend pin. This runs opposite to the
        /// HID_UART_GPIO_MODE_* codes, where open-drain output is 1 and push-pull output is 2, so
        /// the two sets cannot be used in place of each other.
        /// </summary>
        public const Byte HID_UART_MODE_SUSPEND_PP = 1;                /* suspend pin in push-pull mode */

        /* GPIO RS485LEVEL RS485 signal levels */
        public const Byte HID_UART_MODE_RS485_ACTIVE_LO = 0;           /* GPIO.3 is low when active */
        /// <summary>
        /// Values for the rs485Level argument of HidUart_SetPinConfig: 0 makes GPIO.3 active low
        /// and 1 makes it active high.
        /// </summary>
        public const Byte HID_UART_MODE_RS485_ACTIVE_HI = 1;           /* GPIO.3 is high when active */

        /* -------------------------------------------------------------------------------------
           This Overlay Class was introduced because Silicon Labs provides different CP2110
           hid to uart dlls for XP/Vista and Windows 7/8.
           These classes wrappes these differences.
           ------------------------------------------------------------------------------------ */

        public abstract class Overlay
        {
            // abstract methods
            public abstract int HidUart_GetNumDevices(ref UInt32 numDevices, UInt16 vid, UInt16 pid);
            /// <summary>
            /// Each Overlay method mirrors one native signature and returns its raw status int
            /// without interpreting it. ref parameters are outputs that the native code fills, and
            /// C# requires them to be assigned before the call. GetString finds a device by
            /// deviceNum within the devices matching vid and pid without opening it, then writes
            /// the string chosen by options into deviceString.
            /// </summary>
            public abstract int HidUart_GetString(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                             StringBuilder deviceString, UInt32 options);
            /// <summary>
            /// The Opened variants take the handle from HidUart_Open instead of deviceNum, vid and
            /// pid. They apply to a device between a successful open and HidUart_Close.
            /// </summary>
            public abstract int HidUart_GetOpenedString(IntPtr device, StringBuilder deviceString,
                                               UInt32 options);
            /// <summary>
            /// The indexed variants select the string by a numeric stringIndex instead of one of
            /// the HID_UART_GET_*_STR option codes.
            /// </summary>
            public abstract int HidUart_GetIndexedString(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                UInt32 stringIndex, StringBuilder deviceString);
            public abstract int HidUart_GetOpenedIndexedString(IntPtr device, UInt32 stringIndex, StringBuilder deviceString);


            /// <summary>
            /// vid and pid filter the devices and deviceNum picks one of the matches. The VID, PID
            /// and release number found come back through the three ref parameters, which are valid
            /// only when the result is HID_UART_SUCCESS.
            /// </summary>
            public abstract int HidUart_GetAttributes(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                             ref UInt16 deviceVid, ref UInt16 devicePid,
                                             ref UInt16 deviceReleaseNumber);
            public abstract int HidUart_GetOpenedAttributes(IntPtr device, ref UInt16 deviceVid,
                                               ref UInt16 devicePid, ref UInt16 deviceReleaseNumber);

            /// <summary>
            /// Open writes a new opaque handle into device through ref. Every later per-device
            /// method takes that handle, and HidUart_Close releases it, so the handle has meaning
            /// only after a result of HID_UART_SUCCESS and until Close.
            /// </summary>
            public abstract int HidUart_Open(ref IntPtr device, UInt32 deviceNum, UInt16 vid, UInt16 pid);
            public abstract int HidUart_Close(IntPtr device);
            /// <summary>
            /// opened and enable are ints used as true or false, nonzero meaning true, matching the
            /// native int rather than a managed bool.
            /// </summary>
            public abstract int HidUart_IsOpened(IntPtr device, ref int opened);

            public abstract int HidUart_SetUartEnable(IntPtr device, int enable);
            public abstract int HidUart_GetUartEnable(IntPtr device, ref int enable);

            /// <summary>
            /// Read and Write hand the byte[] to native code together with a requested count.
            /// numBytesRead and numBytesWritten report how many bytes actually moved, and callers
            /// check these counts rather than assuming the full request.
            /// </summary>
            public abstract int HidUart_Read(IntPtr device, byte[] buffer, UInt32 numBytesToRead, ref UInt32 numBytesRead);
            public abstract int HidUart_Write(IntPtr device, byte[] buffer, UInt32 numBytesToWrite, ref UInt32 numBytesWritten);
            /// <summary>
            /// flushTransmit and flushReceive are separate int flags, so one call can flush either
            /// direction or both.
            /// </summary>
            public abstract int HidUart_FlushBuffers(IntPtr device, int flushTransmit, int flushReceive);
            public abstract int HidUart_CancelIo(IntPtr device);
            /// <summary>
            /// Timeouts go in and out as UInt32 values for read and write separately. The timeout
            /// codes 0x12 and 0x13 are the results that report them being reached.
            /// </summary>
            public abstract int HidUart_SetTimeouts(IntPtr device, UInt32 readTimeout, UInt32 writeTimeout);
            public abstract int HidUart_GetTimeouts(IntPtr device, ref UInt32 readTimeout, ref UInt32 writeTimeout);

            /// <summary>
            /// Returns two UInt16 FIFO sizes plus errorStatus, decoded with the parity and overrun
            /// bits, and lineBreakStatus, compared with the line-break values.
            /// </summary>
            public abstract int HidUart_GetUartStatus(IntPtr device, ref UInt16 transmitFifoSize,
                                             ref UInt16 receiveFifoSize, ref byte errorStatus, ref byte lineBreakStatus);
            /// <summary>
            /// Except for baudRate, a plain number such as 9600 or 115200, every argument is one of
            /// the coded byte values defined above, not a raw count.
            /// </summary>
            public abstract int HidUart_SetUartConfig(IntPtr device, UInt32 baudRate, byte dataBits,
                                             byte parity, byte stopBits, byte flowControl);
            public abstract int HidUart_GetUartConfig(IntPtr device, ref UInt32 baudRate,
                                             ref byte dataBits, ref byte parity, ref byte stopBits,
                                             ref byte flowControl);
            /// <summary>
            /// The break duration is one byte, so 255 is the largest value it can carry. StopBreak
            /// and Reset take only the handle.
            /// </summary>
            public abstract int HidUart_StartBreak(IntPtr device, byte duration);
            public abstract int HidUart_StopBreak(IntPtr device);
            public abstract int HidUart_Reset(IntPtr device);

            /// <summary>
            /// latchValue and latchMask both use the HID_UART_MASK_* bit layout, not the index
            /// numbers.
            /// </summary>
            public abstract int HidUart_ReadLatch(IntPtr device, ref UInt16 latchValue);
            public abstract int HidUart_WriteLatch(IntPtr device, UInt16 latchValue, UInt16 latchMask);

            /// <summary>
            /// partNumber is compared with HID_UART_PART_CP2110 (10), and version comes back as a
            /// separate byte.
            /// </summary>
            public abstract int HidUart_GetPartNumber(IntPtr device, ref byte partNumber, ref byte version);

            /// <summary>
            /// The version queries take no handle, so they can run before any device is opened.
            /// major and minor are bytes, and release is an int.
            /// </summary>
            public abstract int HidUart_GetLibraryVersion(ref byte major, ref byte minor, ref int release);
            public abstract int HidUart_GetHidLibraryVersion(ref byte major, ref byte minor, ref int release);

            /// <summary>
            /// A managed System.Guid passed by ref is marshaled as a pointer to the 16-byte
            /// structure that the native call fills.
            /// </summary>
            public abstract int HidUart_GetHidGuid(ref Guid guid);

            /// <summary>
            /// The lock word is exchanged whole as 16 bits and read with the HID_UART_LOCK_* masks
            /// and the locked/unlocked bit values.
            /// </summary>
            public abstract int HidUart_SetLock(IntPtr device, UInt16 lockValue);
            public abstract int HidUart_GetLock(IntPtr device, ref UInt16 lockValue);

            /// <summary>
            /// Every field is passed on each call, but mask decides which of them take effect,
            /// built from the HID_UART_SET_* bits.
            /// </summary>
            public abstract int HidUart_SetUsbConfig(IntPtr device, UInt16 vid, UInt16 pid, byte power,
                                            byte powerMode, UInt16 releaseVersion, byte flushBuffers,
                                            byte mask);
            public abstract int HidUart_GetUsbConfig(IntPtr device, ref UInt16 vid, ref UInt16 pid,
                                            ref byte power, ref byte powerMode, ref UInt16 releaseVersion,
                                            ref byte flushBuffers);

            /// <summary>
            /// String setters take raw bytes plus a byte length rather than a string, so the caller
            /// chooses the byte encoding and strlen cannot exceed 255. The getters fill a
            /// StringBuilder and pass a length back through ref strlen.
            /// </summary>
            public abstract int HidUart_SetManufacturingString(IntPtr device, byte[] manufacturingString, byte strlen);
            public abstract int HidUart_GetManufacturingString(IntPtr device, StringBuilder manufacturingString,
                                                     ref byte strlen);

            public abstract int HidUart_SetProductString(IntPtr device, byte[] productString, byte strlen);
            public abstract int HidUart_GetProductString(IntPtr device, StringBuilder productString,
                                                ref byte strlen);
            public abstract int HidUart_SetSerialString(IntPtr device, byte[] serialString, byte strlen);
            public abstract int HidUart_GetSerialString(IntPtr device, StringBuilder serialString,
                                               ref byte strlen);

            /// <summary>
            /// pinConfig holds one HID_UART_GPIO_MODE_* byte per HID_UART_INDEX_* position.
            /// useSuspendValues is an int flag, and suspendValue and suspendMode are 16-bit words
            /// alongside the rs485Level and clkDiv bytes.
            /// </summary>
            public abstract int HidUart_SetPinConfig(IntPtr device, byte[] pinConfig,
                                            int useSuspendValues, UInt16 suspendValue,
                                            UInt16 suspendMode, byte rs485Level,
                                            byte clkDiv);
            /// <summary>
            /// GetPinConfig writes into the caller's pinConfig array, so the array must be
            /// allocated with room for every pin index before the call.
            /// </summary>
            public abstract int HidUart_GetPinConfig(IntPtr device, byte[] pinConfig,
                                            ref int useSuspendValues, ref UInt16 suspendValue,
                                            ref UInt16 suspendMode, ref byte rs485Level,
                                            ref byte clkDiv);
        }


        /// <summary>
        /// Binds to the library in the SLABHID folder, and the static constructor picks it on every
        /// OS version other than 5.1 and 6.0. Each override below passes its arguments unchanged to
        /// the declaration of the same name and returns the native result without checking it.
        /// </summary>
        public class OverlaySLABHID: Overlay
        {
            /// <summary>
            /// Holds the raw P/Invoke declarations, all naming the same relative DLL path. The
            /// library is loaded on the first call to any of them, not when the overlay is
            /// constructed. A missing file therefore shows up as DllNotFoundException at that first
            /// call, and a missing export as EntryPointNotFoundException.
            /// </summary>
            static class SLABHID
            {
                /// <summary>
                /// Counts the devices that match vid and pid, writing the count through ref; later
                /// deviceNum values select among these devices.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetNumDevices")]
                public static extern int HidUart_GetNumDevices(ref UInt32 numDevices,
                                                               UInt16 vid, UInt16 pid);

                
                /// <summary>
                /// No CharSet is given, so the C# DllImport default of ANSI applies. Each
                /// StringBuilder here is marshaled as a one-byte-per-character buffer sized from
                /// its Capacity and copied back into the builder after the call.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetString")]
                public static extern int HidUart_GetString
                                               (UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                StringBuilder deviceString,
                                                UInt32 options);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetOpenedString")]
                public static extern int HidUart_GetOpenedString
                                               (IntPtr device,
                                                StringBuilder deviceString,
                                                UInt32 options);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetIndexedString")]
                public static extern int HidUart_GetIndexedString
                                               (UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                UInt32 stringIndex,
                                                StringBuilder deviceString);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetOpenedIndexedString")]
                public static extern int HidUart_GetOpenedIndexedString
                (IntPtr device, UInt32 stringIndex, StringBuilder deviceString);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetAttributes")]
                public static extern int HidUart_GetAttributes
                                                (UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                ref UInt16 deviceVid, ref UInt16 devicePid,
                                                ref UInt16 deviceReleaseNumber);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetOpenedAttributes")]
                public static extern int HidUart_GetOpenedAttributes
                   (IntPtr device, ref UInt16 deviceVid,
                    ref UInt16 devicePid, ref UInt16 deviceReleaseNumber);


                /// <summary>
                /// device is declared ref, so the native side receives the address of the caller's
                /// variable and stores the new handle there.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Open")]
                public static extern int HidUart_Open(ref IntPtr device,
                                               UInt32 deviceNum, UInt16 vid, UInt16 pid);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Close")]
                public static extern int HidUart_Close(IntPtr device);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_IsOpened")]
                public static extern int HidUart_IsOpened(IntPtr device,
                   ref int opened);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetUartEnable")]
                public static extern int HidUart_SetUartEnable(IntPtr device,
                                                        int enable);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUartEnable")]
                public static extern int HidUart_GetUartEnable(IntPtr device,
                   ref int enable);


                /// <summary>
                /// byte[] holds blittable elements, so the marshaler pins the array for the
                /// duration of the call, and the native side reads or writes the managed memory
                /// directly without a copy.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Read")]
                public static extern int HidUart_Read
                    (IntPtr device, byte[] buffer, UInt32 numBytesToRead,
                     ref UInt32 numBytesRead);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Write")]
                public static extern int HidUart_Write
                    (IntPtr device, byte[] buffer, UInt32 numBytesToWrite,
                    ref UInt32 numBytesWritten);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_FlushBuffers")]
                public static extern int HidUart_FlushBuffers(IntPtr device,
                                                          int flushTransmit, int flushReceive);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_CancelIo")]
                public static extern int HidUart_CancelIo(IntPtr device);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetTimeouts")]
                public static extern int HidUart_SetTimeouts(IntPtr device,
                                                          UInt32 readTimeout,
                                                          UInt32 writeTimeout);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetTimeouts")]
                public static extern int HidUart_GetTimeouts(IntPtr device,
                                                          ref UInt32 readTimeout,
                                                          ref UInt32 writeTimeout);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUartStatus")]
                public static extern int HidUart_GetUartStatus(IntPtr device,
                   ref UInt16 transmitFifoSize, ref UInt16 receiveFifoSize,
                  ref byte errorStatus, ref byte lineBreakStatus);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetUartConfig")]
                public static extern int HidUart_SetUartConfig(IntPtr device,
                  UInt32 baudRate, byte dataBits, byte parity, byte stopBits,
                    byte flowControl);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUartConfig")]
                public static extern int HidUart_GetUartConfig(IntPtr device,
                    ref UInt32 baudRate, ref byte dataBits, ref byte parity,
                    ref byte stopBits, ref byte flowControl);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_StartBreak")]
                public static extern int HidUart_StartBreak(IntPtr device,
                                                            byte duration);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_StopBreak")]
                public static extern int HidUart_StopBreak(IntPtr device);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Reset")]
                public static extern int HidUart_Reset(IntPtr device);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_ReadLatch")]
                public static extern int HidUart_ReadLatch(IntPtr device,
                                                       ref UInt16 latchValue);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_WriteLatch")]
                public static extern int HidUart_WriteLatch(IntPtr device, UInt16 latchValue,
                           UInt16 latchMask);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetPartNumber")]
                public static extern int HidUart_GetPartNumber(IntPtr device,
                       ref byte partNumber, ref byte version);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetLibraryVersion")]
                public static extern int HidUart_GetLibraryVersion(ref byte major,
                                                            ref byte minor,
                                                            ref int release);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetHidLibraryVersion")]
                public static extern int HidUart_GetHidLibraryVersion(ref byte major,
                                                            ref byte minor,
                                                            ref int release);


                /// <summary>
                /// Guid passed by ref goes to the native side as a pointer to its 16 bytes.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetHidGuid")]
                public static extern int HidUart_GetHidGuid(ref Guid guid);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetLock")]
                public static extern int HidUart_SetLock(IntPtr device, UInt16 lockValue);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetLock")]
                public static extern int HidUart_GetLock(IntPtr device,
                                                     ref UInt16 lockValue);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetUsbConfig")]
                public static extern int HidUart_SetUsbConfig(IntPtr device,
                                                   UInt16 vid, UInt16 pid,
                                                   byte power, byte powerMode,
                                                   UInt16 releaseVersion,
                                                   byte flushBuffers, byte mask);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUsbConfig")]
                public static extern int HidUart_GetUsbConfig(IntPtr device,
                                             ref UInt16 vid, ref UInt16 pid,
                                             ref byte power, ref byte powerMode,
                                             ref UInt16 releaseVersion,
                                             ref byte flushBuffers);

                
                /// <summary>
                /// byte[] strings pass through as raw bytes, so no character conversion happens for
                /// the setters, unlike the ANSI-marshaled StringBuilder getters.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetManufacturingString")]
                public static extern int HidUart_SetManufacturingString
                (IntPtr device, byte[] manufacturingString, byte strlen);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetManufacturingString")]
                public static extern int HidUart_GetManufacturingString(IntPtr device,
                     StringBuilder manufacturingString, ref byte strlen);

                
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetProductString")]
                public static extern int HidUart_SetProductString
                   (IntPtr device, byte[] productString, byte strlen);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetProductString")]
                public static extern int HidUart_GetProductString(IntPtr device,
                              StringBuilder productString, ref byte strlen);


                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetSerialString")]
                public static extern int HidUart_SetSerialString(IntPtr device,
                       byte[] serialString, byte strlen);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetSerialString")]
                public static extern int HidUart_GetSerialString(IntPtr device,
                              StringBuilder serialString, ref byte strlen);


                /// <summary>
                /// pinConfig is a pinned byte array here as well, and the remaining arguments are
                /// plain values passed by copy.
                /// </summary>
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetPinConfig")]
                public static extern int HidUart_SetPinConfig(IntPtr device,
                    byte[] pinConfig, int useSuspendValues, UInt16 suspendValue,
                  UInt16 suspendMode, byte rs485Level, byte clkDiv);
                [DllImport("SLABHID\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetPinConfig")]
                public static extern int HidUart_GetPinConfig(IntPtr device,
                    byte[] pinConfig, ref int useSuspendValues,
                   ref UInt16 suspendValue, ref UInt16 suspendMode,
                    ref byte rs485Level, ref byte clkDiv);
            }


            public override int HidUart_GetNumDevices(ref UInt32 numDevices, UInt16 vid, UInt16 pid)
            {
                // Because numDevices is passed on by ref, the count written by the native call
                // reaches the caller's variable, not a local copy.
                return SLABHID.HidUart_GetNumDevices(ref numDevices, vid, pid);
            }


            public override int HidUart_GetString(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                             StringBuilder deviceString, UInt32 options)
            {
                // deviceString is the caller's own builder; its Capacity, set before the call,
                // bounds how much text comes back.
                return SLABHID.HidUart_GetString(deviceNum, vid, pid, deviceString, options);
            }


            public override int HidUart_GetOpenedString(IntPtr device, StringBuilder deviceString,
                                               UInt32 options)
            {
                return SLABHID.HidUart_GetOpenedString(device, deviceString, options);
            }


            public override int HidUart_GetIndexedString(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                UInt32 stringIndex, StringBuilder deviceString)
            {
                return SLABHID.HidUart_GetIndexedString(deviceNum, vid, pid, stringIndex, deviceString);
            }


            public override int HidUart_GetOpenedIndexedString(IntPtr device, UInt32 stringIndex, StringBuilder deviceString)
            {
                return SLABHID.HidUart_GetOpenedIndexedString(device, stringIndex, deviceString);
            }


            public override int HidUart_GetAttributes(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                             ref UInt16 deviceVid, ref UInt16 devicePid,
                                             ref UInt16 deviceReleaseNumber)
            {
                return SLABHID.HidUart_GetAttributes(deviceNum, vid, pid,
                        ref deviceVid, ref devicePid, ref deviceReleaseNumber);
            }

            public override int HidUart_GetOpenedAttributes(IntPtr device, ref UInt16 deviceVid,
                                               ref UInt16 devicePid, ref UInt16 deviceReleaseNumber)
            {
                return SLABHID.HidUart_GetOpenedAttributes(device, ref deviceVid,
                                                  ref devicePid, ref deviceReleaseNumber);
            }


            public override int HidUart_Open(ref IntPtr device, UInt32 deviceNum, UInt16 vid, UInt16 pid)
            {
                // device is ref in both this override and the import, so the handle written
                // natively lands in the caller's variable in one step.
                return SLABHID.HidUart_Open(ref device, deviceNum, vid, pid);
            }


            public override int HidUart_Close(IntPtr device)
            {
                // Close receives the handle by value, so the caller's IntPtr keeps its old value
                // afterwards and no longer identifies an open device.
                return SLABHID.HidUart_Close(device);
            }


            public override int HidUart_IsOpened(IntPtr device, ref int opened)
            {
                return SLABHID.HidUart_IsOpened(device, ref opened);
            }


            public override int HidUart_SetUartEnable(IntPtr device, int enable)
            {
                return SLABHID.HidUart_SetUartEnable(device, enable);
            }


            public override int HidUart_GetUartEnable(IntPtr device, ref int enable)
            {
                return SLABHID.HidUart_GetUartEnable(device, ref enable);
            }


            public override int HidUart_Read(IntPtr device, byte[] buffer, UInt32 numBytesToRead, ref UInt32 numBytesRead)
            {
                // numBytesToRead is forwarded as given, with no check against
                // HID_UART_MIN_READ_SIZE, HID_UART_MAX_READ_SIZE or buffer.Length. Keeping it
                // within those limits is up to the caller.
                return SLABHID.HidUart_Read(device, buffer, numBytesToRead, ref numBytesRead);
            }


            public override int HidUart_Write(IntPtr device, byte[] buffer, UInt32 numBytesToWrite, ref UInt32 numBytesWritten)
            {
                // numBytesToWrite is likewise forwarded unchecked. The caller keeps it within 1 to
                // 4096 and no larger than buffer.Length.
                return SLABHID.HidUart_Write(device, buffer, numBytesToWrite, ref numBytesWritten);
            }


            public override int HidUart_FlushBuffers(IntPtr device, int flushTransmit, int flushReceive)
            {
                return SLABHID.HidUart_FlushBuffers(device, flushTransmit, flushReceive);
            }


            public override int HidUart_CancelIo(IntPtr device)
            {
                return SLABHID.HidUart_CancelIo(device);
            }


            public override int HidUart_SetTimeouts(IntPtr device, UInt32 readTimeout, UInt32 writeTimeout)
            {
                return SLABHID.HidUart_SetTimeouts(device, readTimeout, writeTimeout);
            }


            public override int HidUart_GetTimeouts(IntPtr device, ref UInt32 readTimeout, ref UInt32 writeTimeout)
            {
                return SLABHID.HidUart_GetTimeouts(device, ref readTimeout, ref writeTimeout);
            }


            public override int HidUart_GetUartStatus(IntPtr device, ref UInt16 transmitFifoSize,
                                             ref UInt16 receiveFifoSize, ref byte errorStatus, ref byte lineBreakStatus)
            {
                return SLABHID.HidUart_GetUartStatus(device, ref transmitFifoSize,
                                                 ref receiveFifoSize, ref errorStatus, ref lineBreakStatus);
            }


            public override int HidUart_SetUartConfig(IntPtr device, UInt32 baudRate, byte dataBits,
                                             byte parity, byte stopBits, byte flowControl)
            {
                // The coded bytes pass through untranslated, so for example 8 data bits must
                // already be HID_UART_EIGHT_DATA_BITS (3) when it gets here.
                return SLABHID.HidUart_SetUartConfig(device, baudRate, dataBits, parity,
                                                stopBits, flowControl);
            }


            public override int HidUart_GetUartConfig(IntPtr device, ref UInt32 baudRate,
                                             ref byte dataBits, ref byte parity, ref byte stopBits,
                                             ref byte flowControl)
            {
                return SLABHID.HidUart_GetUartConfig(device, ref baudRate, ref dataBits, ref parity,
                                                ref stopBits, ref flowControl);
            }


            public override int HidUart_StartBreak(IntPtr device, byte duration)
            {
                return SLABHID.HidUart_StartBreak(device, duration);
            }


            public override int HidUart_StopBreak(IntPtr device)
            {
                return SLABHID.HidUart_StopBreak(device);
            }


            public override int HidUart_Reset(IntPtr device)
            {
                return SLABHID.HidUart_Reset(device);
            }


           public override int HidUart_ReadLatch(IntPtr device, ref UInt16 latchValue)
            {
                return SLABHID.HidUart_ReadLatch(device, ref latchValue);
            }


            public override int HidUart_WriteLatch(IntPtr device, UInt16 latchValue, UInt16 latchMask)
            {
                // Both 16-bit words pass through unchanged, so latchMask alone determines which
                // pins the native call is asked to write.
                return SLABHID.HidUart_WriteLatch(device, latchValue, latchMask);
            }


            public override int HidUart_GetPartNumber(IntPtr device, ref byte partNumber, ref byte version)
            {
                return SLABHID.HidUart_GetPartNumber(device, ref partNumber, ref version);
            }


            public override int HidUart_GetLibraryVersion(ref byte major, ref byte minor, ref int release)
            {
                return SLABHID.HidUart_GetLibraryVersion(ref major, ref minor, ref release);
            }


            public override int HidUart_GetHidLibraryVersion(ref byte major, ref byte minor, ref int release)
            {
                return SLABHID.HidUart_GetHidLibraryVersion(ref major, ref minor, ref release);
            }


            public override int HidUart_GetHidGuid(ref Guid guid)
            {
                return SLABHID.HidUart_GetHidGuid(ref guid);
            }


            public override int HidUart_SetLock(IntPtr device, UInt16 lockValue)
            {
                return SLABHID.HidUart_SetLock(device, lockValue);
            }


            public override int HidUart_GetLock(IntPtr device, ref UInt16 lockValue)
            {
                return SLABHID.HidUart_GetLock(device, ref lockValue);
            }


            public override int HidUart_SetUsbConfig(IntPtr device, UInt16 vid, UInt16 pid, byte power,
                                            byte powerMode, UInt16 releaseVersion, byte flushBuffers,
                                            byte mask)
            {
                // mask is forwarded untouched, and it determines which of the other six fields the
                // native call applies.
                return SLABHID.HidUart_SetUsbConfig(device, vid, pid, power, powerMode,
                                               releaseVersion, flushBuffers, mask);
            }


            public override int HidUart_GetUsbConfig(IntPtr device, ref UInt16 vid, ref UInt16 pid,
                                            ref byte power, ref byte powerMode, ref UInt16 releaseVersion,
                                            ref byte flushBuffers)
            {
                return SLABHID.HidUart_GetUsbConfig(device, ref vid, ref pid, ref power, ref powerMode,
                                               ref releaseVersion, ref flushBuffers);
            }


            public override int HidUart_SetManufacturingString(IntPtr device, byte[] manufacturingString, byte strlen)
            {
                return SLABHID.HidUart_SetManufacturingString(device, manufacturingString, strlen);
            }


            public override int HidUart_GetManufacturingString(IntPtr device, StringBuilder manufacturingString,
                                                     ref byte strlen)
            {
                return SLABHID.HidUart_GetManufacturingString(device, manufacturingString, ref strlen);
            }


            public override int HidUart_SetProductString(IntPtr device, byte[] productString, byte strlen)
            {
                return SLABHID.HidUart_SetProductString(device, productString, strlen);
            }


            public override int HidUart_GetProductString(IntPtr device, StringBuilder productString,
                                                ref byte strlen)
            {
                return SLABHID.HidUart_GetProductString(device, productString, ref strlen);
            }


            public override int HidUart_SetSerialString(IntPtr device, byte[] serialString, byte strlen)
            {
                return SLABHID.HidUart_SetSerialString(device, serialString, strlen);
            }


            public override int HidUart_GetSerialString(IntPtr device, StringBuilder serialString,
                                               ref byte strlen)
            {
                return SLABHID.HidUart_GetSerialString(device, serialString, ref strlen);
            }


            public override int HidUart_SetPinConfig(IntPtr device, byte[] pinConfig,
                                            int useSuspendValues, UInt16 suspendValue,
                                            UInt16 suspendMode, byte rs485Level,
                                            byte clkDiv)
            {
                // All seven arguments are forwarded in declaration order, and pinConfig is pinned
                // for this call only.
                return SLABHID.HidUart_SetPinConfig(device, pinConfig, useSuspendValues, suspendValue,
                                               suspendMode, rs485Level, clkDiv);
            }


            public override int HidUart_GetPinConfig(IntPtr device, byte[] pinConfig,
                                            ref int useSuspendValues, ref UInt16 suspendValue,
                                            ref UInt16 suspendMode, ref byte rs485Level,
                                            ref byte clkDiv)
            {
                return SLABHID.HidUart_GetPinConfig(device, pinConfig, ref useSuspendValues, ref suspendValue,
                                               ref suspendMode, ref rs485Level, ref clkDiv);
            }

        }


        /// <summary>
        /// Same method set as OverlaySLABHID, bound to the library in the SLABHIDXp folder, and
        /// chosen only when PcHelper reports version 5.1 or 6.0. The nested declarations have
        /// identical signatures, so callers working through Overlay behave the same whichever class
        /// is in Methods.
        /// </summary>
        public class OverlaySLABHIDXp : Overlay
        {
            /// <summary>
            /// These imports also resolve on first call, so when the other overlay is in Methods
            /// this folder's DLL is not loaded through it.
            /// </summary>
            static class SLABHIDXp
            {
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                "HidUart_GetNumDevices")]
                public static extern int HidUart_GetNumDevices(ref UInt32 numDevices, UInt16 vid, UInt16 pid);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetString")]
                public static extern int HidUart_GetString
                                               (UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                StringBuilder deviceString,
                                                UInt32 options);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetOpenedString")]
                public static extern int HidUart_GetOpenedString
                                               (IntPtr device,
                                                StringBuilder deviceString,
                                                UInt32 options);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetIndexedString")]
                public static extern int HidUart_GetIndexedString
                                               (UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                UInt32 stringIndex,
                                                StringBuilder deviceString);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetOpenedIndexedString")]
                public static extern int HidUart_GetOpenedIndexedString
                (IntPtr device, UInt32 stringIndex, StringBuilder deviceString);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetAttributes")]
                public static extern int HidUart_GetAttributes
                                                (UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                ref UInt16 deviceVid, ref UInt16 devicePid,
                                                ref UInt16 deviceReleaseNumber);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetOpenedAttributes")]
                public static extern int HidUart_GetOpenedAttributes
                   (IntPtr device, ref UInt16 deviceVid,
                    ref UInt16 devicePid, ref UInt16 deviceReleaseNumber);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Open")]
                public static extern int HidUart_Open(ref IntPtr device,
                                               UInt32 deviceNum, UInt16 vid, UInt16 pid);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Close")]
                public static extern int HidUart_Close(IntPtr device);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_IsOpened")]
                public static extern int HidUart_IsOpened(IntPtr device,
                   ref int opened);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetUartEnable")]
                public static extern int HidUart_SetUartEnable(IntPtr device,
                                                        int enable);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUartEnable")]
                public static extern int HidUart_GetUartEnable(IntPtr device,
                   ref int enable);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Read")]
                public static extern int HidUart_Read
                    (IntPtr device, byte[] buffer, UInt32 numBytesToRead,
                     ref UInt32 numBytesRead);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Write")]
                public static extern int HidUart_Write
                    (IntPtr device, byte[] buffer, UInt32 numBytesToWrite,
                    ref UInt32 numBytesWritten);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_FlushBuffers")]
                public static extern int HidUart_FlushBuffers(IntPtr device,
                                                          int flushTransmit, int flushReceive);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_CancelIo")]
                public static extern int HidUart_CancelIo(IntPtr device);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetTimeouts")]
                public static extern int HidUart_SetTimeouts(IntPtr device,
                                                          UInt32 readTimeout,
                                                          UInt32 writeTimeout);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetTimeouts")]
                public static extern int HidUart_GetTimeouts(IntPtr device,
                                                          ref UInt32 readTimeout,
                                                          ref UInt32 writeTimeout);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUartStatus")]
                public static extern int HidUart_GetUartStatus(IntPtr device,
                   ref UInt16 transmitFifoSize, ref UInt16 receiveFifoSize,
                  ref byte errorStatus, ref byte lineBreakStatus);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetUartConfig")]
                public static extern int HidUart_SetUartConfig(IntPtr device,
                  UInt32 baudRate, byte dataBits, byte parity, byte stopBits,
                    byte flowControl);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUartConfig")]
                public static extern int HidUart_GetUartConfig(IntPtr device,
                    ref UInt32 baudRate, ref byte dataBits, ref byte parity,
                    ref byte stopBits, ref byte flowControl);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_StartBreak")]
                public static extern int HidUart_StartBreak(IntPtr device,
                                                            byte duration);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_StopBreak")]
                public static extern int HidUart_StopBreak(IntPtr device);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_Reset")]
                public static extern int HidUart_Reset(IntPtr device);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_ReadLatch")]
                public static extern int HidUart_ReadLatch(IntPtr device,
                                                       ref UInt16 latchValue);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_WriteLatch")]
                public static extern int HidUart_WriteLatch(IntPtr device, UInt16 latchValue,
                           UInt16 latchMask);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetPartNumber")]
                public static extern int HidUart_GetPartNumber(IntPtr device,
                       ref byte partNumber, ref byte version);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetLibraryVersion")]
                public static extern int HidUart_GetLibraryVersion
                            (ref byte major, ref byte minor, ref int release);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetHidLibraryVersion")]
                public static extern int HidUart_GetHidLibraryVersion
                            (ref byte major, ref byte minor, ref int release);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetHidGuid")]
                    public static extern int HidUart_GetHidGuid(ref Guid guid);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetLock")]
                public static extern int HidUart_SetLock(IntPtr device, UInt16 lockValue);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetLock")]
                public static extern int HidUart_GetLock(IntPtr device,
                                                     ref UInt16 lockValue);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetUsbConfig")]
                public static extern int HidUart_SetUsbConfig(IntPtr device,
                                                   UInt16 vid, UInt16 pid,
                                                   byte power, byte powerMode,
                                                   UInt16 releaseVersion,
                                                   byte flushBuffers, byte mask);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetUsbConfig")]
                public static extern int HidUart_GetUsbConfig(IntPtr device,
                                             ref UInt16 vid, ref UInt16 pid,
                                             ref byte power, ref byte powerMode,
                                             ref UInt16 releaseVersion,
                                             ref byte flushBuffers);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetManufacturingString")]
                public static extern int HidUart_SetManufacturingString
                (IntPtr device, byte[] manufacturingString, byte strlen);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetManufacturingString")]
                public static extern int HidUart_GetManufacturingString(IntPtr device,
                     StringBuilder manufacturingString, ref byte strlen);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetProductString")]
                public static extern int HidUart_SetProductString
                   (IntPtr device, byte[] productString, byte strlen);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetProductString")]
                public static extern int HidUart_GetProductString(IntPtr device,
                              StringBuilder productString, ref byte strlen);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetSerialString")]
                public static extern int HidUart_SetSerialString(IntPtr device,
                       byte[] serialString, byte strlen);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetSerialString")]
                public static extern int HidUart_GetSerialString(IntPtr device,
                              StringBuilder serialString, ref byte strlen);


                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_SetPinConfig")]
                public static extern int HidUart_SetPinConfig(IntPtr device,
                    byte[] pinConfig, int useSuspendValues, UInt16 suspendValue,
                     UInt16 suspendMode, byte rs485Level, byte clkDiv);
                [DllImport("SLABHIDXp\\SLABHIDtoUART.dll", EntryPoint =
                    "HidUart_GetPinConfig")]
                public static extern int HidUart_GetPinConfig(IntPtr device,
                    byte[] pinConfig, ref int useSuspendValues,
                   ref UInt16 suspendValue, ref UInt16 suspendMode,
                    ref byte rs485Level, ref byte clkDiv);
            }


            public override int HidUart_GetNumDevices(ref UInt32 numDevices, UInt16 vid, UInt16 pid)
            {
                // Each override here differs from its OverlaySLABHID counterpart only in calling
                // SLABHIDXp, so a change to one class's signatures has to be made in both to keep
                // them interchangeable.
                return SLABHIDXp.HidUart_GetNumDevices(ref numDevices, vid, pid);
            }


            public override int HidUart_GetString(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                             StringBuilder deviceString, UInt32 options)
            {
                return SLABHIDXp.HidUart_GetString(deviceNum, vid, pid, deviceString, options);
            }


            public override int HidUart_GetOpenedString(IntPtr device, StringBuilder deviceString,
                                               UInt32 options)
            {
                return SLABHIDXp.HidUart_GetOpenedString(device, deviceString, options);
            }


            public override int HidUart_GetIndexedString(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                                UInt32 stringIndex, StringBuilder deviceString)
            {
                return SLABHIDXp.HidUart_GetIndexedString(deviceNum, vid, pid, stringIndex,
                                                          deviceString);
            }


            public override int HidUart_GetOpenedIndexedString(IntPtr device, UInt32 stringIndex, StringBuilder deviceString)
            {
                return SLABHIDXp.HidUart_GetOpenedIndexedString(device, stringIndex, deviceString);
            }


            public override int HidUart_GetAttributes(UInt32 deviceNum, UInt16 vid, UInt16 pid,
                                             ref UInt16 deviceVid, ref UInt16 devicePid,
                                             ref UInt16 deviceReleaseNumber)
            {
                return SLABHIDXp.HidUart_GetAttributes(deviceNum, vid, pid,
                        ref deviceVid, ref devicePid, ref deviceReleaseNumber);
            }


            public override int HidUart_GetOpenedAttributes(IntPtr device, ref UInt16 deviceVid,
                                               ref UInt16 devicePid, ref UInt16 deviceReleaseNumber)
            {
                return SLABHIDXp.HidUart_GetOpenedAttributes(device, ref deviceVid,
                                                  ref devicePid, ref deviceReleaseNumber);
            }


            public override int HidUart_Open(ref IntPtr device, UInt32 deviceNum, UInt16 vid, UInt16 pid)
            {
                // The handle written through ref here is valid only for this library's calls, and
                // it is passed back to the same overlay for every later per-device call and for
                // Close.
                return SLABHIDXp.HidUart_Open(ref device, deviceNum, vid, pid);
            }


            public override int HidUart_Close(IntPtr device)
            {
                return SLABHIDXp.HidUart_Close(device);
            }


            public override int HidUart_IsOpened(IntPtr device, ref int opened)
            {
                return SLABHIDXp.HidUart_IsOpened(device, ref opened);
            }


            public override int HidUart_SetUartEnable(IntPtr device, int enable)
            {
                return SLABHIDXp.HidUart_SetUartEnable(device, enable);
            }


            public override int HidUart_GetUartEnable(IntPtr device, ref int enable)
            {
                return SLABHIDXp.HidUart_GetUartEnable(device, ref enable);
            }


            public override int HidUart_Read(IntPtr device, byte[] buffer, UInt32 numBytesToRead, ref UInt32 numBytesRead)
            {
                // Same pinning and count rules as the other overlay: the buffer must hold
                // numBytesToRead bytes, and numBytesRead reports the real count.
                return SLABHIDXp.HidUart_Read(device, buffer, numBytesToRead, ref numBytesRead);
            }


            public override int HidUart_Write(IntPtr device, byte[] buffer, UInt32 numBytesToWrite, ref UInt32 numBytesWritten)
            {
                return SLABHIDXp.HidUart_Write(device, buffer, numBytesToWrite, ref numBytesWritten);
            }


            public override int HidUart_FlushBuffers(IntPtr device, int flushTransmit, int flushReceive)
            {
                return SLABHIDXp.HidUart_FlushBuffers(device, flushTransmit, flushReceive);
            }


            public override int HidUart_CancelIo(IntPtr device)
            {
                return SLABHIDXp.HidUart_CancelIo(device);
            }


            public override int HidUart_SetTimeouts(IntPtr device, UInt32 readTimeout, UInt32 writeTimeout)
            {
                return SLABHIDXp.HidUart_SetTimeouts(device, readTimeout, writeTimeout);
            }


            public override int HidUart_GetTimeouts(IntPtr device, ref UInt32 readTimeout,
                                                     ref UInt32 writeTimeout)
            {
                return SLABHIDXp.HidUart_GetTimeouts(device, ref readTimeout, ref writeTimeout);
            }


            public override int HidUart_GetUartStatus(IntPtr device, ref UInt16 transmitFifoSize,
                                             ref UInt16 receiveFifoSize, ref byte errorStatus, ref byte lineBreakStatus)
            {
                return SLABHIDXp.HidUart_GetUartStatus(device, ref transmitFifoSize,
                                                 ref receiveFifoSize, ref errorStatus, ref lineBreakStatus);
            }


            public override int HidUart_SetUartConfig(IntPtr device, UInt32 baudRate, byte dataBits,
                                             byte parity, byte stopBits, byte flowControl)
            {
                return SLABHIDXp.HidUart_SetUartConfig(device, baudRate, dataBits, parity,
                                                stopBits, flowControl);
            }


            public override int HidUart_GetUartConfig(IntPtr device, ref UInt32 baudRate,
                                             ref byte dataBits, ref byte parity, ref byte stopBits,
                                             ref byte flowControl)
            {
                return SLABHIDXp.HidUart_GetUartConfig(device, ref baudRate, ref dataBits, ref parity,
                                                ref stopBits, ref flowControl);
            }


            public override int HidUart_StartBreak(IntPtr device, byte duration)
            {
                return SLABHIDXp.HidUart_StartBreak(device, duration);
            }


            public override int HidUart_StopBreak(IntPtr device)
            {
                return SLABHIDXp.HidUart_StopBreak(device);
            }


            public override int HidUart_Reset(IntPtr device)
            {
                return SLABHIDXp.HidUart_Reset(device);
            }


            public override int HidUart_ReadLatch(IntPtr device, ref UInt16 latchValue)
            {
                return SLABHIDXp.HidUart_ReadLatch(device, ref latchValue);
            }


            public override int HidUart_WriteLatch(IntPtr device, UInt16 latchValue, UInt16 latchMask)
            {
                return SLABHIDXp.HidUart_WriteLatch(device, latchValue, latchMask);
            }


            public override int HidUart_GetPartNumber(IntPtr device, ref byte partNumber, ref byte version)
            {
                return SLABHIDXp.HidUart_GetPartNumber(device, ref partNumber, ref version);
            }


            public override int HidUart_GetLibraryVersion(ref byte major, ref byte minor, ref int release)
            {
                return SLABHIDXp.HidUart_GetLibraryVersion(ref major, ref minor, ref release);
            }


            public override int HidUart_GetHidLibraryVersion(ref byte major, ref byte minor, ref int release)
            {
                return SLABHIDXp.HidUart_GetHidLibraryVersion(ref major, ref minor, ref release);
            }


            public override int HidUart_GetHidGuid(ref Guid guid)
            {
                return SLABHIDXp.HidUart_GetHidGuid(ref guid);
            }


            public override int HidUart_SetLock(IntPtr device, UInt16 lockValue)
            {
                return SLABHIDXp.HidUart_SetLock(device, lockValue);
            }


            public override int HidUart_GetLock(IntPtr device, ref UInt16 lockValue)
            {
                return SLABHIDXp.HidUart_GetLock(device, ref lockValue);
            }


            public override int HidUart_SetUsbConfig(IntPtr device, UInt16 vid, UInt16 pid, byte power,
                                            byte powerMode, UInt16 releaseVersion, byte flushBuffers,
                                            byte mask)
            {
                return SLABHIDXp.HidUart_SetUsbConfig(device, vid, pid, power, powerMode,
                                               releaseVersion, flushBuffers, mask);
            }


            public override int HidUart_GetUsbConfig(IntPtr device, ref UInt16 vid, ref UInt16 pid,
                                            ref byte power, ref byte powerMode, ref UInt16 releaseVersion,
                                            ref byte flushBuffers)
            {
                return SLABHIDXp.HidUart_GetUsbConfig(device, ref vid, ref pid, ref power, ref powerMode,
                                               ref releaseVersion, ref flushBuffers);
            }


            public override int HidUart_SetManufacturingString(IntPtr device, byte[] manufacturingString, byte strlen)
            {
                return SLABHIDXp.HidUart_SetManufacturingString(device, manufacturingString, strlen);
            }


            public override int HidUart_GetManufacturingString(IntPtr device, StringBuilder manufacturingString,
                                                     ref byte strlen)
            {
                return SLABHIDXp.HidUart_GetManufacturingString(device, manufacturingString, ref strlen);
            }


            public override int HidUart_SetProductString(IntPtr device, byte[] productString, byte strlen)
            {
                return SLABHIDXp.HidUart_SetProductString(device, productString, strlen);
            }


            public override int HidUart_GetProductString(IntPtr device, StringBuilder productString,
                                                ref byte strlen)
            {
                return SLABHIDXp.HidUart_GetProductString(device, productString, ref strlen);
            }


            public override int HidUart_SetSerialString(IntPtr device, byte[] serialString, byte strlen)
            {
                return SLABHIDXp.HidUart_SetSerialString(device, serialString, strlen);
            }


            public override int HidUart_GetSerialString(IntPtr device, StringBuilder serialString,
                                               ref byte strlen)
            {
                return SLABHIDXp.HidUart_GetSerialString(device, serialString, ref strlen);
            }


            public override int HidUart_SetPinConfig(IntPtr device, byte[] pinConfig,
                                            int useSuspendValues, UInt16 suspendValue,
                                            UInt16 suspendMode, byte rs485Level,
                                            byte clkDiv)
            {
                return SLABHIDXp.HidUart_SetPinConfig(device, pinConfig, useSuspendValues, suspendValue,
                                               suspendMode, rs485Level, clkDiv);
            }


            public override int HidUart_GetPinConfig(IntPtr device, byte[] pinConfig,
                                            ref int useSuspendValues, ref UInt16 suspendValue,
                                            ref UInt16 suspendMode, ref byte rs485Level,
                                            ref byte clkDiv)
            {
                return SLABHIDXp.HidUart_GetPinConfig(device, pinConfig, ref useSuspendValues, ref suspendValue,
                                               ref suspendMode, ref rs485Level, ref clkDiv);
            }
        }

        /* ------------------------------------------------------------------------- */

        public static Overlay Methods { get; private set; }

        /// <summary>
        /// Runs once, before the first access to Methods. Reading a const such as HID_UART_SUCCESS
        /// does not trigger it, because constants are inlined at compile time. If it throws, later
        /// uses of the type's static members raise TypeInitializationException.
        /// </summary>
        static CP2110_DLL()
        {
            // PcHelper computes IsXpVista inside its own constructor, so the value is ready here
            // without any further call.
            var pcHelper = new PcHelper();

            Overlay methods;

            // On OS version 6.0 or 5.1 this branch is taken, while 6.1, 6.2 or 10.0 go to the else
            // branch.
            if (pcHelper.IsXpVista)
            {
                methods = new OverlaySLABHIDXp();
            }
            else
            {
                methods = new OverlaySLABHID();
            }

            // Methods is assigned only here, and its private setter leaves it fixed after this
            // constructor finishes.
            Methods = methods;
        }
        /* ------------------------------------------------------------------------ */

        internal class PcHelper
        {
            /// <summary>
            /// Set once, by the constructor through SetIsXpVista, and not changed afterwards.
            /// </summary>
            public bool IsXpVista { get; private set; }

            public PcHelper()
            {
                SetIsXpVista();
            }

            private void SetIsXpVista()
            {
                // Environment.OSVersion reports the Windows version that the runtime sees. Only
                // Major and Minor take part in the decision below.
                Int32 major = Environment.OSVersion.Version.Major;
                Int32 minor = Environment.OSVersion.Version.Minor;
                Int32 build = Environment.OSVersion.Version.Build;

                // Major and minor must both match exactly: 5.1 counts but 5.2 does not, and 6.0
                // counts but 6.1 does not.
                bool xp = ((major == 5) && (minor == 1));
                bool vista = ((major == 6) && (minor == 0));

                // True for either match, and this flag alone decides which overlay the static
                // constructor creates.
                IsXpVista = (xp || vista);
            }
        }
    }
}
