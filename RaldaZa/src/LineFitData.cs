/*
 * Holds line-fit calibration data as geos, each with an enable flag, an activated count and
 * reference/measured item pairs, and moves it to and from XML. Save, load and Clone all use
 * XmlSerializer, so only the public fields survive. The XmlIgnore properties are views over those
 * fields. The private angle and number are not written, and after loading they must be set again
 * with SetAngle and SetNumber.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace RaldaZa
{
    public class LineFitData
    {
        public LineFitGeo[] LineFitGeos;

        /// <summary>
        /// FileMode.Create overwrites any existing file. Returns true only after serialization
        /// finished and the stream closed, and false if any exception was thrown.
        /// </summary>
        public bool Serialize(string path)
        {
            bool bSave = false;
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(LineFitData));
                    serializer.Serialize(fs, this);
                }
                bSave = true;
            }
            catch { }
            return bSave;
        }

        /// <summary>
        /// Reads a new object from the file and leaves this instance untouched; returns null if the
        /// file cannot be opened or the XML does not match.
        /// </summary>
        public LineFitData GetDeserialized(string path)
        {
            LineFitData data = null;

            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    XmlSerializer serial = new XmlSerializer(typeof(LineFitData));
                    data = (LineFitData)serial.Deserialize(fs);
                }
            }
            catch { }
            return data;
        }

        /// <summary>
        /// The array is copied into a new list, so rows added or removed through the binding list
        /// do not change LineFitGeos, while field edits do, because the rows are the same objects.
        /// </summary>
        public BindingList<LineFitGeo> GetBindingListEnable()
        {
            return new BindingList<LineFitGeo>(LineFitGeos != null ? LineFitGeos.ToList() : new List<LineFitGeo>());
        }

        /// <summary>
        /// Deep copy by XML round trip: the stream is rewound before reading, and null is returned
        /// on any failure.
        /// </summary>
        public LineFitData Clone()
        {
            LineFitData data = null;
            try
            {
                var formatter = new XmlSerializer(typeof(LineFitData));
                using (var stream = new MemoryStream())
                {
                    formatter.Serialize(stream, this);
                    stream.Seek(0, SeekOrigin.Begin);
                    data = (LineFitData)formatter.Deserialize(stream);
                }
            }
            catch { }
            return data;
        }

        public class LineFitGeo
        {
            public const int cEnableOn = 1;
            public const int cEnableOff = 0;

            /// <summary>
            /// Upper bound for Length; values outside 0..16 are stored as 0, so 17 gives 0.
            /// </summary>
            private const int cMaxActivated = 16;

            private string mAngle;
            
            public bool IsEnabled;
            public int Activated;
            
            public LineFitItem[] Items;

            [XmlIgnore]
            public string Angle { get { return mAngle; } }

            [XmlIgnore]
            public int Enabled 
            {
                get { return IsEnabled ? cEnableOn : cEnableOff; }
                // Any positive value enables and zero or negative disables; the getter reads back
                // 1 or 0.
                set { IsEnabled = value > 0; }
            }
            
            [XmlIgnore]
            public int Length 
            {
                get { return Activated; }
                set { Activated = (value >= 0 && value <= cMaxActivated) ? value : 0; }
            }

            public BindingList<LineFitItem> GetBindingListItems()
            {
                return new BindingList<LineFitItem>(Items != null ? Items.ToList() : new List<LineFitItem>());
            }

            public void SetAngle(string angle)
            {
                mAngle = angle;
            }
        }

        public class LineFitItem
        {
            /// <summary>
            /// Not serialized; set through SetNumber.
            /// </summary>
            private int mNumber;
            
            public double Ref;
            public double Value;
            
            [XmlIgnore]
            public int Number { get { return mNumber; } }

            [XmlIgnore]
            public double Reference
            {
                get { return Math.Round(Ref, 1); }
                // Rounded to one decimal on write as well as on read, so 25.46 is stored as 25.5.
                set { Ref = Math.Round(value, 1); }
            }

            [XmlIgnore]
            public double MeasuredValue
            {
                get { return Math.Round(Value, 1); }
                set { Value = Math.Round(value, 1); }
            }

            [XmlIgnore]
            public string Deviation
            {
                // Reference minus measured, with one decimal: Ref 25.4 and Value 25.0 give "0.4".
                get { return Math.Round(Ref - Value, 1).ToString("F1"); }
            }

            /// <summary>
            /// Returns Value in tenths, Example 25.4 -> 254
            /// </summary>
            public int GetMeasuredValueInDGu()
            {
                // Convert.ToInt32 rounds to nearest instead of truncating, so a product slightly
                // below 254 still gives 254.
                return Convert.ToInt32(Value * 10);
            }

            /// <summary>
            /// Returns Deviation in tenths, Example 25.4 -> 254
            /// </summary>
            public int GetDeviationInDGu()
            {
                // The sign follows Ref - Value: Ref 25.0 and Value 25.4 give -4.
                return Convert.ToInt32((Ref - Value) * 10);
            }

            public void SetNumber(int number)
            {
                mNumber = number;
            }
        }
    }
}
