using System;

namespace Telsadex.PridaVan
{
    /// <summary>
    /// Argument for notifying new measurement receptions
    /// </summary>
    public class PridaVanMeasureEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PridaVanMeasureEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PridaVanMeasureEventArgs(PridaVanMeasure data)
        {
            // The measure is passed through as given; it is not copied.
            Data = data;
        }
        #endregion

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public PridaVanMeasure Data { get; private set; }
    }

    /// <summary>
    /// Argument for notifying new standard receptions
    /// </summary>
    public class PridaVanStandardEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PridaVanStandardEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PridaVanStandardEventArgs(bool data)
        {
            // true means the device reported that it is on a standard.
            Data = data;
        }
        #endregion

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public bool Data { get; private set; }
    }
}
