using System;
using DordaVik;
using ZenviNex;
using RenlaTia;
using System.Security;

namespace ZEGTInterface
{
    /// <summary>
    /// Entry point for client applications. It builds the shared base logic and the device wrapper,
    /// and forwards USB attach and detach changes to callers.
    /// </summary>
    public class cZEGTInterface
    {

        #region EventHandler

        /// <summary>
        /// EventHandler for the DeviceChanged Event
        /// </summary>
        /// <param name="CurrentDeviceHasChanged">TRUE if the device has changed</param>
        /// <param name="HeadAttached">FALSE if the device was detached</param>
        public delegate void DeviceChangedEventHandler(bool CurrentDeviceHasChanged, bool HeadAttached);

        #endregion

        #region Events

        /// <summary>
        /// Event when a device is attached or detached
        /// </summary>
        public event DeviceChangedEventHandler DeviceChangedEvent;

        #endregion

        #region private Fields

        // private instance of the device ZEHead
        private lorsaTecInterfaceDevice mobjDevice;

        // private instance of lorsaTecBase object
        private lorsaTecBase mobjBase;

        // private instance of lorsaTecCommunication object
        private lorsaTecCommunication mobjUSBComm;

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor of the class, defines the basic settings and events to be handled
        /// </summary>
        public cZEGTInterface()
        {
            // init basic instances
            Initialize();
            
            // set basic settings
            int intRet = mobjBase.CheckAssemblyLoaded();
            // CheckAssemblyLoaded returns 0 when the API can be loaded. Any other value marks it
            // unusable, and OpenDevice then refuses with 1 until a later GetDevices call finds it
            // loadable.
            if (intRet != 0)
            {
                Device.APILoadable = false;
            }
            else
            {
                Device.APILoadable = true;
            }
            // Polling starts off, so MeasurementCompletedEvent is not raised until a caller sets
            // EnablePolling.
            Device.EnablePolling = false;
        }

        /// <summary>
        /// Sets up the basic instances needed in this class
        /// </summary>
        private void Initialize()
        {
            mobjBase = new lorsaTecBase();
            // init the logic instances
            mobjBase.Init();

            // init the device instance
            mobjDevice = new lorsaTecInterfaceDevice();
            // The device must share this base instance: GetDevices fills the head list through it,
            // and OpenDevice selects the active head from that same list.
            mobjDevice.Base = mobjBase;

            // get global communication info
            mobjUSBComm = ZEUtility.GlobalCommunication;

            // attach events
            mobjBase.HeadsCollectionChanged += new lorsaTecBase.HeadsCollectionChangedHandler(mobjBase_HeadsCollectionChanged);
            // Callers get only the two flags from this event; the USB device object is dropped
            // when it is forwarded.
            mobjUSBComm.DeviceChanged += new lorsaTecCommunication.DeviceChangedHandler(mobjUSBComm_DeviceChanged);
        }

        /// <summary>
        /// Looks for ZEGT devices and returns a string array of serial numbers of the connected ZE-Heads (empty if no device was found),
        /// string array of {-1} if no API was loadable and null if an open device could not be closed
        /// </summary>
        /// <returns></returns>
        public string[] GetDevices()
        {
            // This method has three outcomes: {"-1"} when the API is not loadable, null when an
            // open device cannot be closed, and otherwise the serial numbers, which can be an
            // empty array.
            int intRet = mobjBase.CheckAssemblyLoaded();
            if (intRet != 0)
            {
                // no API loaded!
                string[] strAPILoadable = new string[1];
                strAPILoadable[0] = "-1";
                Device.APILoadable = false;
                return strAPILoadable;
            }

            Device.APILoadable = true;
            string[] strReturn = null;

            // close device - if one is already open
            if (Device.IsOpen)
            {
                // An open device is closed before rescanning, so the head list is rebuilt with no
                // device held open.
                int intResult = Device.CloseDevice();
                if (intResult != 0)
                {
                    return strReturn;
                }
            }
            
            // look for USB heads
            mobjBase.CheckDevices();
            //update the head states
            mobjBase.SetHeadsState();

            //get the device collection
            cZEDevices objDevices = mobjBase.Devices;
            //get the items count (devices)
            int len = objDevices.Count;

            //resize the string array for the values you want to return
            strReturn = new string[len];

            //iterate the devices collection
            for (int i = 0; i < len; i++)
            {
                //fill return variable with the serial numbers
                strReturn[i] =objDevices.get_ItemByCount(i).SerialNo;
            }

            // The order of serial numbers follows the collection index, so position i matches
            // get_ItemByCount(i).
            return strReturn;
        }
                
        #endregion

        #region private Methods

        /// <summary>
        /// Is raised if something has changed in HID-Devices collection
        /// </summary>
        /// <param name="HeadAttached"></param>
        private void mobjBase_HeadsCollectionChanged(bool HeadAttached)
        {

        }

        /// <summary>
        /// Is raised if the device is changed
        /// </summary>
        /// <param name="CurrentDeviceHasChanged"></param>
        /// <param name="IsAttached"></param>
        /// <param name="USBDevice"></param>
        private void mobjUSBComm_DeviceChanged(bool CurrentDeviceHasChanged, bool IsAttached, cZEDevice USBDevice)
        {
            // call external event for communicating the change to outer events
            // the change includes boardcast if a device was detached or attached
            DeviceChangedEventHandler handler = DeviceChangedEvent;
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot raise a null reference.
            if (handler != null)
            {
                handler(CurrentDeviceHasChanged, IsAttached);
            }
        }


        #endregion

        /// <summary>
        /// Gets ut sets the device, which has been selected to communicate with
        /// </summary>
        public lorsaTecInterfaceDevice Device
        {
            get
            {
                return mobjDevice;
            }
            set
            {
                mobjDevice = value;
            }
        }
    }
}
