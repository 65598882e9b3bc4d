using System;
using System.Linq;
using System.IO.Ports;

namespace Telsadex.PridaVan {
    #region Public Structures
    /// <summary>
    /// Defines the results of <see cref="PridaVan.BelvalixMeter.Cal"/> and <see cref="PridaVan.BelvalixMeter.Range"/>.
    /// </summary>
    public struct PridaVanCalibrate {
        /// <summary>
        /// Deviation from the reference value.
        /// </summary>
        public double Deviation;

        /// <summary>
        /// Tolerance from the reference value.
        /// </summary>
        public double Tolerance;

        /// <summary>
        /// The detail response from the BELVALIX as per the Unigaz Host Interface Document.
        /// </summary>
        public int Detail;

        /// <summary>
        /// Validity of the struct (not the outcome).
        /// </summary>
        public bool IsValid;
    }

    /// <summary>
    /// Defines the results of <see cref="PridaVan.BelvalixMeter.Meas"/>, <see cref="PridaVan.BelvalixMeter.Meas1"/>, and <see cref="PridaVan.BelvalixMeter.Meas2"/>.
    /// </summary>
    public struct PridaVanMeasure {
        /// <summary>
        /// The data measured by the BELVALIX. The first reading is index 1, the second reading is index 2, etc.
        /// </summary>
        public double[] Data;

        /// <summary>
        /// The date and time stamp.
        /// </summary>
        public DateTime Date;

        /// <summary>
        /// The unit of measurement.
        /// </summary>
        public string Unit;

        /// <summary>
        /// Validity of the struct (not the outcome).
        /// </summary>
        public bool IsValid;
    }

    /// <summary>
    /// Defines the results of <see cref="PridaVan.BelvalixMeter.Select"/>.
    /// </summary>
    public struct PridaVanResult {
        /// <summary>
        /// The list of files read as a result of the select.
        /// </summary>
        public string[] Data;

        /// <summary>
        /// Validity of the struct (not the outcome).
        /// </summary>
        public bool IsValid;
    }

    /// <summary>
    /// Defines the user roles found in the BELVALIX.
    /// </summary>
    public enum PridaVanUserRole {
        /// <summary>
        /// Defines the role of a user.
        /// </summary>
        User,

        /// <summary>
        /// Defines the role of a user that can calibrate only.
        /// </summary>
        CalUser,

        /// <summary>
        /// Defines the role of a user that has the same rights at the admin but cannot change the title block.
        /// </summary>
        PowerUser,

        /// <summary>
        /// Defines the role of an admin.
        /// </summary>
        Admin
    };
    #endregion
}
