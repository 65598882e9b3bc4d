using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Convenience class to load and save an Xml file consisting of <see cref="BelvalixHeadBaseItem"/>.
    /// </summary>
    /// <remarks>
    /// Previous Xml format (deprecated):
    /// <Device>
    ///   <Bezeichnung>Line fit Exponent</Bezeichnung>
    ///   <Wert>0</Wert>
    ///   <ID>1</ID>
    /// </Device>
    /// - 
    /// <A1>
    ///   <Bezeichnung>Meaure Temperature</Bezeichnung>
    ///   <Wert>1</Wert>
    ///   <ID>1</ID>
    /// </A1>
    /// -
    /// <A2>
    ///   <Bezeichnung>_ 20 _ _x0020_Head Correction</Bezeichnung>
    ///   <Wert>0</Wert>
    ///   <ID>1</ID>
    /// </A2>
    /// - 
    /// <A3>
    ///   <Bezeichnung>_ 20 _ _x0020_Cur Temperature Offset</Bezeichnung>
    ///   <Wert>-127,2</Wert>
    ///   <ID>1</ID>
    /// </A3>
    /// </remarks>
    internal class HeadXmlHelper
    {
        /// <summary>
        /// version="1.0"
        /// </summary>
        private const string c1DotZero = "1.0";
        /// <summary>
        /// encoding="utf-8"
        /// </summary>
        private const string cUtf8 = "utf-8";
        /// <summary>
        /// standalone="yes"
        /// </summary>
        private const string cYes = "yes";
        /// <summary>
        /// "&lt;?xml version="1.0" standalone="yes"?&gt;"
        /// </summary>
        private const string cLine1 = "<?xml version=\"1.0\" standalone=\"yes\"?>";
        /// <summary>
        /// "&lt;Head xmlns="http://tempuri.org/HeadFlashDefaults.xsd"&gt;"
        /// </summary>
        private const string cLine2 = "<Head xmlns=\"http://tempuri.org/HeadFlashDefaults.xsd\">";
        /// <summary>
        /// "Device"
        /// </summary>
        private const string cDevice = "Device";
        /// <summary>
        /// "Head"
        /// </summary>
        private const string cHead = "Head";
        /// <summary>
        /// "Bezeichnung"
        /// </summary>
        private const string cBezeichnung = "Bezeichnung";
        /// <summary>
        /// "_x0020_{0}_x0020_Bezeichnung"
        /// </summary>
        private const string cBezeichnungAx = "_x0020_{0}_x0020_Bezeichnung";
        /// <summary>
        /// "Wert"
        /// </summary>
        private const string cWert = "Wert";
        /// <summary>
        /// "SW"
        /// </summary>
        private const string cSw = "SW";
        /// <summary>
        /// "MeasuringHead"
        /// </summary>
        private const string cMeasuringHead = "MeasuringHead";
        /// <summary>
        /// "ID"
        /// </summary>
        private const string cId = "ID";
        /// <summary>
        /// "1"
        /// </summary>
        private const string cIdValue = "1";
        /// <summary>
        /// "-"
        /// </summary>
        private const string cHyphen = "-";
        /// <summary>
        /// "LineFitInterpoly"
        /// </summary>
        private const string cLineFitInterpoly = "LineFitInterpoly";
        /// <summary>
        /// "LineFitIntepoly"
        /// </summary>
        private const string cLineFitIntepoly = "LineFitIntepoly";
        /// <summary>
        /// "TempOffset"
        /// </summary>
        private const string cTempOffset = "TempOffset";
        /// <summary>
        /// "CalTemp"
        /// </summary>
        private const string cCalTemp = "CalTemp";
        /// <summary>
        /// "CalFactTemp"
        /// </summary>
        private const string cCalFactTemp = "CalFactTemp";

        #region Constructor

        public HeadXmlHelper() { }

        #endregion
        #region Methods Load 

        /// <summary>
        /// Loads the items of a Head.xml file of a certain serial number.
        /// </summary>
        /// <param name="path">Path of the Head.xml file.</param>
        /// <param name="sn">Serial number of device to be assigned to Head.xml file.</param>
        /// <param name="codeAssign">Device assign code of the protocol.</param>
        /// <exception cref="Exception">When parsing file to items fails.</exception> 
        public BelvalixHeadBaseItem[] LoadXml(string path, string sn, int codeAssign)
        {
            // Empty array rather than null, so callers get no items when the file is missing,
            // unreadable or has no Head root.
            BelvalixHeadBaseItem[] oHbizs = new BelvalixHeadBaseItem[0];
            // Null here means the path was not a valid file path, the load threw, or no root
            // element is named Head.
            XElement[] oXelems = GetDataItems(path);

            if (oXelems != null)
            {
                oHbizs = GetBelvalixHeadBaseItems(oXelems, codeAssign);
                // The serial number is appended as its own device-level item (angle -1) under
                // variable code 500, the same code the serial number request uses.
                BelvalixHeadBaseItem eHbizSn = BelvalixHeadBaseItem.Create(
                    ProtocolHelperBelvalix.Instance.GetDeviceAssignVarCode(500),
                    -1);
                // The leading space matches the form the serial number takes in protocol commands,
                // as in the default " 44414853".
                eHbizSn.Value = " " + sn;
                oHbizs = oHbizs.Concat(new[] { eHbizSn }).ToArray();
            }

            return oHbizs;
        }

        private XElement[] GetDataItems(string path)
        {
            XElement[] oXelems = null;

            // Any exception from loading or parsing is swallowed, so a corrupt file reads the same
            // as a missing one.
            if (path.IsValidFilePath())
            {
                try
                {
                    var xdoc = XDocument.Load(path);
                    // Matched by local name only, so the root is found whatever namespace the file
                    // declares.
                    var xroot = xdoc.Nodes().OfType<XElement>().FirstOrDefault(x => x.Name.LocalName == cHead);

                    if (xroot != null)
                    {
                        oXelems = xroot.Elements().ToArray();
                    }
                }
                catch { }
            }

            return oXelems;
        }

        private BelvalixHeadBaseItem[] GetBelvalixHeadBaseItems(XElement[] xelems, int codeAssign)
        {
            // Elements the conversion rejects (unknown group or unknown variable name) are dropped
            // without error.
            return xelems.Select(q => new { q, a = GetBelvalixHeadBaseItem(q, codeAssign) }).Where(a => a.a != null).Select(a => a.a).ToArray();
        }

        private BelvalixHeadBaseItem GetBelvalixHeadBaseItem(XElement xelem, int codeAssign)
        {
            BelvalixHeadBaseItem oHbiz = null;

            if (xelem != null)
            {
                // int.MinValue marks an element name that is not Device, A1, A2 or A3; such
                // elements yield null.
                int nAngle = int.MinValue;

                switch (xelem.Name.LocalName)
                {
                    case cDevice: nAngle = -1; break;
                    case "A1": nAngle = 0; break;
                    case "A2": nAngle = 1; break;
                    case "A3": nAngle = 2; break;
                }

                if (nAngle >= -1)
                {
                    var oXelems = xelem.Elements().ToArray();
                    // First throws when an accepted group has no element ending in Bezeichnung,
                    // and the caller treats that as a failed load. EndsWith also matches the
                    // prefixed form "_x0020_A1_x0020_Bezeichnung" that SaveXml writes.
                    string sName = oXelems.First(x => x.Name.LocalName.EndsWith(cBezeichnung)).Value;
                    var oXelemVal = oXelems.FirstOrDefault(x => x.Name.LocalName.EndsWith(cWert));
                    string sValue = oXelemVal != null ? oXelemVal.Value : null; //because "A1_ Bezeichnung" has no "Wert" element

                    #region headxml to flash

                    // The block converts file conventions to flash conventions. GetXElement does
                    // the reverse when saving, so the two must be changed together.
                    if (nAngle >= 0)
                    {
                        // Angle names carry a two-character component id in front, e.g.
                        // "A1LineFitIntepoly" becomes "LineFitIntepoly". Names shorter than two
                        // characters throw here.
                        sName = sName.Remove(0, 2);// remove component id

                        // True only when codeAssign is 0 or 1, which here means the BELVALIX1120 code.
                        // The BELVALIX1110 (2) and BELVALIX1130 (4) codes skip these rewrites.
                        if ((codeAssign & 1) == codeAssign)
                        {
                            // The file spells it "Intepoly" and the flash variable "Interpoly".
                            // Saving turns it back.
                            if (sName.Contains(cLineFitIntepoly))
                            {
                                sName = sName.Replace(cLineFitIntepoly, cLineFitInterpoly);
                            }
                            else
                            {
                                if (sName.EndsWith(cCalFactTemp))
                                {
                                    //String CalFactTemp has one character too many, remove (back compatibility)
                                    if (sValue.ContainsItems())//due to universal flash
                                    {
                                        // Strips the one trailing character that saving appends
                                        // ("0"), e.g. "1230" loads as "123". ContainsItems guards
                                        // against a null value from an element with no Wert.
                                        sValue = sValue.Remove(sValue.Length - 1);
                                    }
                                }
                                else if (sName.EndsWith(cCalTemp))
                                {
                                    if (sValue.ContainsItems())
                                    {
                                        sValue = sValue.Remove(sValue.Length - 1);
                                    }
                                }
                            }
                        }
                    }
                    else if ((codeAssign & 1) == codeAssign && sName.EndsWith(cTempOffset))
                    {
                        if (sValue.ContainsItems())
                        {
                            sValue = sValue.Remove(sValue.Length - 1);
                        }
                    }

                    #endregion

                    // Names with no variable code for this codeAssign produce no item.
                    var dvar = ProtocolHelperBelvalix.Instance.GetDeviceAssignVarCode(sName, codeAssign);

                    if (dvar != null)
                    {
                        var hbiz = BelvalixHeadBaseItem.Create(dvar, nAngle);
                        hbiz.Value = sValue;
                        oHbiz = hbiz;
                    }
                }
            }

            return oHbiz;
        }

        #endregion

        #region Methods Save

        /// <summary>
        /// Save stato items to a Head200 file.
        /// </summary>
        /// <param name="path">Path of the Head.xml file.</param>
        /// <param name="hbizs">Array of <see cref="BelvalixHeadBaseItem" />.</param>
        /// <param name="swinfo">Include software infos into file.</param>
        /// <param name="codeAssign">Device assign code of the protocol.</param>
        /// <exception cref="Exception">When file creation went wrong.</exception> 
        public bool SaveXml(string path, BelvalixHeadBaseItem[] hbizs, bool swinfo, int codeAssign)
        {
            bool bRet = false;

            // Returns false without writing when the target directory does not exist. Any
            // exception in writing also gives false, despite the documented exception.
            if (path.IsDirectoryOfTheFileExisting())
            {
                try
                {
                    // Items whose group cannot be determined (angle code other than 1, 2 or 4) are
                    // left out of the file.
                    var oXelems = hbizs.Select(q => new { q, a = GetGroup(q) }).Where(a => a.a != null).Select(a => GetXElement(a.q, a.a, codeAssign)).ToArray();

                    if (swinfo)
                    {
                        // The SW entries always carry "-" as value. MeasuringHead has only an ID.
                        var xelemSw = new[] {
                      new XElement(cSw, new object[] { new XElement(cBezeichnung, "GlossTools Version"), new XElement(cWert, "-"), new XElement(cId, cIdValue) }),
                      new XElement(cSw, new object[] { new XElement(cBezeichnung, "DallaLio Assembly"), new XElement(cWert, "-"), new XElement(cId, cIdValue) }),
                      new XElement(cSw, new object[] { new XElement(cBezeichnung, "RaldaZa Assembly"), new XElement(cWert, "-"), new XElement(cId, cIdValue) }),
                      new XElement(cSw, new object[] { new XElement(cBezeichnung, "DordaVik Assembly"), new XElement(cWert, "-"), new XElement(cId, cIdValue) }),
                      new XElement(cMeasuringHead, new XElement(cId, cIdValue)) };

                        oXelems = oXelems.Concat(xelemSw).ToArray();
                    }

                    var xroot = new XElement(cHead, oXelems);
                    // XDocument.Save cannot write the root with the fixed tempuri namespace, so
                    // the file is saved to a temp file first and then copied with the first two
                    // lines replaced.
                    var xdoc = new XDocument(new XDeclaration(c1DotZero, cUtf8, cYes), new[] { xroot });

                    //Get path for temp file
                    string tmpFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(path));

                    //Save temoporary Xml Document
                    xdoc.Save(tmpFile);

                    //Write file which contains the head tag which is not allowed by XDocument.Save
                    using (TextWriter tw = File.CreateText(path))
                    using (TextReader tr = File.OpenText(tmpFile))
                    {
                        // The generated declaration line is read and discarded in favour of
                        // cLine1, which has no encoding attribute.
                        string input = tr.ReadLine();

                        //Line1
                        tw.Write(cLine1);

                        //Line2
                        input = tr.ReadLine();
                        // Lines are joined with a leading newline so that the file does not end
                        // with a trailing newline.
                        tw.WriteLine();
                        // Replaces the plain <Head> line with cLine2 to add the namespace. This
                        // relies on the Head start tag sitting alone on the second line of the
                        // temp file.
                        tw.Write(cLine2);

                        //Lines left
                        while ((input = tr.ReadLine()) != null)
                        {
                            tw.WriteLine();
                            tw.Write(input);
                        }

                        //Flush and dispose writer
                        tw.Flush();
                    }

                    //Delete tmporary file
                    if (File.Exists(tmpFile))
                    {
                        File.Delete(tmpFile);
                    }

                    bRet = true;
                }
                catch (Exception) { }
            }

            return bRet;
        }

        private XElement GetXElement(BelvalixHeadBaseItem hbiz, string group, int codeAssign)
        {
            XElement xele = null;
            string sNbz = cBezeichnung;
            string sNbzas = hbiz.Name;
            var sVal = hbiz.Value;

            // Angle items get a group-specific name element, e.g. group "A2" gives
            // "_x0020_A2_x0020_Bezeichnung".
            if (hbiz.GetAngle() > -1)
            {
                sNbz = string.Format(cBezeichnungAx, group);

                if ((codeAssign & 1) == codeAssign)
                {
                    if (sNbzas.Contains(cLineFitInterpoly))
                    {
                        sNbzas = sNbzas.Replace(cLineFitInterpoly, cLineFitIntepoly);
                    }
                    else
                    {
                        if (sNbzas.EndsWith(cCalFactTemp))
                        {
                            // The appended "0" is the trailing character LoadXml strips again,
                            // e.g. value "123" is written as "1230".
                            sVal += "0";
                        }
                        else if (sNbzas.EndsWith(cCalTemp))
                        {
                            sVal += "0";
                        }
                    }
                }
            }
            else if ((codeAssign & 1) == codeAssign && sNbzas.EndsWith(cTempOffset))
            {
                sVal += "0";
            }

            // Items without a valid value, or marked as ignorable, are written without a Wert
            // element. On load they then get a null value.
            if (hbiz.ExistsValidValue() && !hbiz.CanIgnored())
            {
                xele = new XElement(
                    group,
                    new XElement(sNbz, sNbzas),
                    new XElement(cWert, sVal),
                    new XElement(cId, cIdValue));
            }
            else
            {
                xele = new XElement(
                    group,
                    new XElement(sNbz, sNbzas),
                    new XElement(cId, cIdValue));
            }

            return xele;
        }

        private string GetGroup(BelvalixHeadBaseItem hbiz)
        {
            string group = null;

            // The bin code maps 1, 2 and 4 to A1, A2 and A3. Any other code returns null and the
            // item is skipped.
            if (hbiz.GetDeviceAssignVarCode().IsAngle)
            {
                switch (hbiz.GetAngleAsBinCode())
                {
                    case 1: group = "A1"; break;
                    case 2: group = "A2"; break;
                    case 4: group = "A3"; break;
                }
            }
            else
            {
                group = cDevice;
            }

            return group;
        }
        #endregion
    }
}
