/*
 * Event arguments that carry a detected HID device's string, set once at construction.
 */
using System;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixCoreHidDetectedEventArgs : EventArgs
    {
        public BelvalixCoreHidDetectedEventArgs(string data)
        {
            Data = data;
        }
        public string Data { get; private set; }
    }
}
