/*
 * Declares the delegate types the program uses for callbacks and event handlers, such as splitter
 * resizing, button codes and UI refreshes.
 */
using System;
using System.Windows.Forms;

namespace DallaLio
{
    public delegate void GeneralCallback();
    public delegate void ResizeEventHandler(object sender, SplitterEventArgs e);
    public delegate void SplitterEventCallback(object sender,SplitterEventArgs e);
    public delegate void UpdateUIValuesCallback();

    public delegate void VisBtnEventHandler(object sender, System.EventArgs e);
    /// <summary>
    /// Callers receive a single byte button code, not sender and event arguments.
    /// </summary>
    public delegate void VisButtonCallback(byte ButtonCode);

    public delegate void GeneralEventCallback(object sender, System.EventArgs e);

}
