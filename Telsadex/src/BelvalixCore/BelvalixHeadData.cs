/*
 * Keeps the parameter items of one device type in a single list, each found by var code, op-code
 * set and angle index. The constructor fills the list with the non-angle items that
 * ProtocolHelperBelvalix reports for the device. UpdateAngles then appends one set of angle items
 * per geometry, but only once var code 417 holds a value, so SetValues for 417 must come first.
 * Geometry count and names are derived from 417 through BelvalixAngleCombinations. SaveXml copies,
 * filters and reorders the items per device type before passing them to HeadXmlHelper, while the
 * two Write parsers read an op-code step and a var code out of a "step|...|varCode:" string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixHeadData
    {
        public BelvalixHeadData(int codeAssign)
        {
            this.Reset(codeAssign);
        }

        /// <summary>
        /// Set only by Reset; every ProtocolHelperBelvalix lookup in this class passes it, and
        /// SaveXml compares it with BelvalixDeviceType values cast to int.
        /// </summary>
        public int CodeAssign { get; private set; }
        /// <summary>
        /// These properties recompute from the current item values on every read, so they change as
        /// soon as SetValues updates var code 417 or 503.
        /// </summary>
        public int GeoCount { get { return this.GetGeoCount(); } }
        public string[] Geos { get { return this.GetGeos(); } }
        public string[] GeosReal { get { return this.GetGeosReal(); } }
        public int ActiveGeos { get { return this.GetActiveGeos(); } }

        /// <summary>
        /// Matches only items whose op-code set is 8 and angle is -1, the angle that
        /// CreateListNoneAngle and Create(varCode) give; items added by UpdateAngles carry angles
        /// from 0 upward and are not found here.
        /// </summary>
        public BelvalixHeadBaseItem GetHeadBaseItemBelvalix(int varCode)
        {
            return this.GetHeadBaseItemBelvalix(varCode, 8, -1);
        }

        /// <summary>
        /// Linear search that returns the first item matching all three keys, or null.
        /// </summary>
        public BelvalixHeadBaseItem GetHeadBaseItemBelvalix(int varCode, int opCodeSet, int angleIndex)
        {
            return this.mList.FirstOrDefault(x => x.GetVarCode() == varCode && x.GetOpCodeSet() == opCodeSet && x.GetAngle() == angleIndex);
        }

        /// <summary>
        /// Runs only while mSetGeos is not positive. With a geometry count of 2, every angle var
        /// code of the device is added twice, with angle indexes 0 and 1, and mSetGeos becomes 2 so
        /// later calls do nothing. If 417 is unset the count is 0, nothing is added and mSetGeos
        /// stays 0, so a later call after SetValues can still add the items.
        /// </summary>
        public void UpdateAngles()
        {
            if (this.mSetGeos <= 0)
            {
                var dvcs = ProtocolHelperBelvalix.Instance.GetDeviceAssignVarCodesAngles(this.CodeAssign);
                var count = this.GetGeoCount();
                if (count >= mSetGeos)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // ToArray runs the lambda inside this iteration, so each item receives the
                        // current value of i.
                        var items = dvcs.Select(x => BelvalixHeadBaseItem.Create(x, i)).ToArray();
                        this.mList.AddRange(items);
                    }
                    this.mSetGeos = count;
                }
            }
        }

        public BelvalixHeadBaseItem[] GetExistingHeadBaseItemZgms()
        {
            return mList.ToArray();
        }

        /// <summary>
        /// The result keeps the order of varCodes, drops codes with no match, repeats an item for a
        /// repeated code and is empty for null; only items with op-code set 8 and angle -1 can
        /// match.
        /// </summary>
        public BelvalixHeadBaseItem[] GetExistingHeadBaseItemZgms(int[] varCodes)
        {
            return (varCodes ?? new int[] { }).Select(q => new { VarCode = q, HBI = this.GetHeadBaseItemBelvalix(q) })
                .Where(a => a.HBI != null).Select(a => a.HBI).ToArray();
        }

        /// <summary>
        /// Returns every item whose var code is not in varCodes, in list order; null excludes
        /// nothing.
        /// </summary>
        BelvalixHeadBaseItem[] GetExistingHeadBaseItemZgmsFiltered(int[] varCodes)
        {
            var vcs = varCodes ?? new int[] { };
            return this.mList.Where(x => !vcs.Contains(x.GetVarCode())).ToArray();
        }

        public BelvalixHeadBaseItem[] GetExistingHeadBaseItemZgmsNonAngle()
        {
            return mList.Where(x => x.GetDeviceAssignVarCode().IsAngle == false).ToArray();
        }

        public BelvalixHeadBaseItem[] GetExistingHeadBaseItemZgmsAngle(int index)
        {
            return mList.Where(x => x.GetDeviceAssignVarCode().IsAngle && x.GetAngle() == index).ToArray();
        }

        /// <summary>
        /// Takes the text after the last '|' and strips colons when it ends with one, so "3|417:"
        /// gives 417. With null input, no '|', a trailing '|' or a non-numeric tail, the parse
        /// fails and null is returned. The match is on var code alone, so the first item of any
        /// angle or op-code set wins.
        /// </summary>
        public BelvalixHeadBaseItem GetExistingHeadBaseItemFromWrite(string write)
        {
            string strNum = null;
            var vc = -1;
            if (write != null)
            {
                var iFound = write.LastIndexOf("|") + 1;
                if (iFound > 0 && iFound < write.Length)
                {
                    strNum = write.Substring(iFound);
                    if (strNum.EndsWith(":")) strNum = strNum.Replace(":", string.Empty);
                }
            }
            var tryG = int.TryParse(strNum, out vc);
            if (!tryG) return null;
            return mList.FirstOrDefault(x => x.GetVarCode() == vc);
        }

        /// <summary>
        /// Parses the text before the first '|' as the op-code step, so "3|417:" gives 3; write
        /// must be non-null and contain '|'. The step indexes the per-device op-code table, which
        /// yields null outside its range.
        /// </summary>
        public DeviceAssignOpCode GetOpCodeStepFromWrite(string write)
        {
            var iFound = write.IndexOf("|");
            var strNum = write.Substring(0, iFound);
            var opStep = -1;
            var tryG = int.TryParse(strNum, out opStep);
            if (!tryG) return null;
            return ProtocolHelperBelvalix.Instance.GetDeviceAssignOpCode(this.CodeAssign, opStep);
        }

        /// <summary>
        /// Copies Value onto the stored item with the same var code, op-code set and angle; items
        /// with no stored match, and a null array, are ignored.
        /// </summary>
        public void SetValues(BelvalixHeadBaseItem[] hdizs)
        {
            if (hdizs != null)
            {
                foreach (var item in hdizs)
                {
                    var hbi = GetHeadBaseItemBelvalix(item.GetVarCode(), item.GetOpCodeSet(), item.GetAngle());
                    if (hbi != null) hbi.Value = item.Value;
                }
            }
        }

        public string GetValueAsString(int varCode)
        {
            var hbi = this.GetHeadBaseItemBelvalix(varCode);
            if (hbi == null) return null;
            return hbi.Value;
        }

        public object GetValueAsObject(int varCode)
        {
            var hbi = this.GetHeadBaseItemBelvalix(varCode);
            if (hbi == null) return null;
            return hbi.GetValue();
        }

        /// <summary>
        /// Once an item with an angle above -1 exists, the list already holds the angle items and
        /// its size is the answer. Otherwise the count of angle var codes is added once to the
        /// current size; with an empty list the helper counts non-angle codes plus cMaxGeos times
        /// the angle codes.
        /// </summary>
        public int GetMaxNumberVarCodes()
        {
            int num = 0;
            if (this.mList.Count > 0)
            {
                var hbi = mList.FirstOrDefault(x => x.GetAngle() > -1);
                if (hbi != null) num = mList.Count;
                else num = mList.Count + ProtocolHelperBelvalix.Instance.GetMaxNumberVarCodesAngles(this.CodeAssign, cMaxGeos);
            }
            else
            {
                num = ProtocolHelperBelvalix.Instance.GetMaxNumberVarCodes(this.CodeAssign, cMaxGeos);
            }
            return num;
        }

        /// <summary>
        /// Returns the loaded items without putting them into this list; SetValues applies their
        /// values.
        /// </summary>
        public BelvalixHeadBaseItem[] LoadXmlItems(string path, string sn)
        {
            var loader = new HeadXmlHelper();
            return loader.LoadXml(path, sn, this.CodeAssign);
        }

        /// <summary>
        /// Works on a copy for device types 1120, 1110 and 1130; any other codeAssign writes
        /// nothing and returns false.
        /// </summary>
        public bool SaveXml(string path)
        {
            var b = false;
            var codeAssign = this.CodeAssign;
            if ((int)BelvalixDeviceType.BELVALIX1120 == codeAssign)
            {
                // These fixed codes and each geometry's base code are left out, so with two
                // geometries 100 and 200 are dropped too.
                var vcs = new List<int>() { 500, 0, 715, 719 };
                var geos = this.GetGeoCount();
                for (int i = 0; i < geos; i++)
                {
                    vcs.Add(cAngleMin * (i + 1));
                }
                var list = new List<BelvalixHeadBaseItem>(this.GetExistingHeadBaseItemZgmsFiltered(vcs.ToArray()));
                // Each call moves the second code next to the first, and every code named must
                // exist or First throws. The angle calls repeat this inside each geometry, e.g.
                // 122 after 101, then 123 after 122.
                this.SortNonAngle(ref list, 405, 600, 1);
                this.SortNonAngle(ref list, 600, 601, 1);
                this.SortNonAngle(ref list, 601, 501, 1);
                this.SortNonAngle(ref list, 501, 502, 1);
                this.SortNonAngle(ref list, 503, 602, 1);
                this.SortAngles(ref list, geos, 1, 21, 0);
                this.SortAngles(ref list, geos, 1, 22, 1);
                this.SortAngles(ref list, geos, 22, 23, 1);
                this.SortAngles(ref list, geos, 23, 24, 1);
                this.SortAngles(ref list, geos, 24, 25, 1);
                this.SortAngles(ref list, geos, 2, 26, 1);
                this.SortAngles(ref list, geos, 3, 31, 1);
                this.SortAngles(ref list, geos, 6, 27, 1);
                this.SortAngles(ref list, geos, 11, 28, 1);

                var loader = new HeadXmlHelper();
                b = loader.SaveXml(path, list.ToArray(), true, codeAssign);
            }
            else if ((int)BelvalixDeviceType.BELVALIX1110 == codeAssign)
            {
                // Leaves out these fixed codes and, per geometry, the base code and base+8, e.g.
                // 100 and 108.
                var vcs = new List<int>() { 500, 507, 0 };
                var geos = this.GetGeoCount();
                for (int i = 0; i < geos; i++)
                {
                    vcs.Add(cAngleMin * (i + 1));
                    vcs.Add(cAngleMin * (i + 1) + 8);
                }
                var list = new List<BelvalixHeadBaseItem>(this.GetExistingHeadBaseItemZgmsFiltered(vcs.ToArray()));

                // Items 600 and 601 are created with values "0" and "1" and inserted directly
                // after 405, in place of the first two moves of the 1120 branch. Code 405 must
                // exist, and Create returns null if 600 or 601 is not defined.
                var index405 = list.IndexOf(list.First(x => x.GetVarCode() == 405)) + 1;
                var hbi600 = Create(600);
                hbi600.Value = "0";
                list.Insert(index405++, hbi600);
                var hbi601 = Create(601);
                hbi601.Value = "1";
                list.Insert(index405++, hbi601);

                this.SortNonAngle(ref list, 601, 501, 1);                
                this.SortNonAngle(ref list, 501, 502, 1);
                this.SortNonAngle(ref list, 503, 602, 1);
                this.SortAngles(ref list, geos, 1, 21, 0);
                this.SortAngles(ref list, geos, 1, 22, 1);
                this.SortAngles(ref list, geos, 22, 23, 1);
                this.SortAngles(ref list, geos, 23, 24, 1);
                this.SortAngles(ref list, geos, 24, 25, 1);
                this.SortAngles(ref list, geos, 2, 26, 1);
                this.SortAngles(ref list, geos, 3, 31, 1);
                this.SortAngles(ref list, geos, 6, 27, 1);
                this.SortAngles(ref list, geos, 11, 28, 1);

                // For each geometry the item with code base+2, e.g. 102, is swapped for a new item
                // of the same definition and angle with a null Value, so it stays in the output
                // without its stored value; the item in mList keeps its value.
                for (int i = 0; i < geos; i++)
                {
                    var index = list.IndexOf(list.First(x => x.GetVarCode() == (cAngleMin * (i + 1) + 2)));
                    var copy = BelvalixHeadBaseItem.Create(list[index].GetDeviceAssignVarCode(), list[index].GetAngle());
                    copy.Value = null;
                    list[index] = copy;
                }

                var loader = new HeadXmlHelper();
                b = loader.SaveXml(path, list.ToArray(), true, codeAssign);
            }
            else if ((int)BelvalixDeviceType.BELVALIX1130 == codeAssign)
            {
                // Saves every item in list order without filtering or sorting, passing false where
                // the other branches pass true.
                var list = new List<BelvalixHeadBaseItem>(this.mList);
                var loader = new HeadXmlHelper();
                b = loader.SaveXml(path, list.ToArray(), false, codeAssign);
            }
            return b;
        }

        /// <summary>
        /// Angle var codes are built as (i + 1) * 100 plus an offset for geometry index i, so
        /// offset 22 at index 1 gives 222.
        /// </summary>
        public const int cAngleMin = 100;
        const int cAngleMedium = 200, cAngleMax = 300, cAngleMaxEnd = 400, cAngleDefault = 0;
        /// <summary>
        /// Geometry count GetMaxNumberVarCodes uses before any angle items exist.
        /// </summary>
        const int cMaxGeos = 3;

        /// <summary>
        /// The target index is taken before the item is removed, so the moved item lands directly
        /// after varCodeIndex only when it starts behind it; if it starts in front, the removal
        /// shifts the list and it lands one place further on.
        /// </summary>
        void SortNonAngle(ref List<BelvalixHeadBaseItem> list, int varCodeIndex, int varCodeSort, int offset)
        {
            var index = list.IndexOf(list.First(x => x.GetVarCode() == varCodeIndex)) + offset;
            var ss = list.First(x => x.GetVarCode() == varCodeSort);
            list.Remove(ss);
            list.Insert(index, ss);
        }

        /// <summary>
        /// Same move as SortNonAngle, done per geometry on codes (i + 1) * 100 plus the two
        /// offsets; offset 0 places the item at the anchor's index instead of after it.
        /// </summary>
        void SortAngles(ref List<BelvalixHeadBaseItem> list, int geoCount, int varCodeIndex, int varCodeSort, int offset)
        {
            for (int i = 0; i < geoCount; i++)
            {
                var vc = cAngleMin * (i + 1) + varCodeIndex;
                var index = list.IndexOf(list.First(x => x.GetVarCode() == vc)) + offset;
                vc = cAngleMin * (i + 1) + varCodeSort;
                var ss = list.First(x => x.GetVarCode() == vc);
                list.Remove(ss);
                list.Insert(index, ss);
            }
        }

        /// <summary>
        /// Items get angle -1, the angle the short lookup overloads search for.
        /// </summary>
        List<BelvalixHeadBaseItem> CreateListNoneAngle()
        {
            var list = ProtocolHelperBelvalix.Instance.GetDeviceAssignVarCodesNonAngles(this.CodeAssign)
                .Select(x => BelvalixHeadBaseItem.Create(x, -1)).ToList();
            return list;
        }

        /// <summary>
        /// Returns null when the var code is not in the protocol tables; the item gets angle -1.
        /// </summary>
        public BelvalixHeadBaseItem Create(int varCode)
        {
            var dvc = ProtocolHelperBelvalix.Instance.GetDeviceAssignVarCode(varCode);
            if (dvc == null) return null;
            var z = BelvalixHeadBaseItem.Create(dvc, -1);
            return z;
        }

        public BelvalixHeadBaseItem Create(int varCode, int angleIndex)
        {
            var dvc = ProtocolHelperBelvalix.Instance.GetDeviceAssignVarCode(varCode);
            if (dvc == null) return null;
            var z = BelvalixHeadBaseItem.Create(dvc, angleIndex);
            return z;
        }

        /// <summary>
        /// Var code 417 holds a combination code that BelvalixAngleCombinations maps to the real
        /// geometry count. An unset value gives 0.
        /// </summary>
        int GetGeoCount()
        {
            var hbiGeoBin = this.GetHeadBaseItemBelvalix(417);
            if (hbiGeoBin == null || !hbiGeoBin.ExistsValidValue()) return 0;
            // The as-cast needs item 417 to be a BelvalixHeadItem<UInt16>; any other type makes
            // this line throw a NullReferenceException.
            var geoCount = Convert.ToInt32((hbiGeoBin as BelvalixHeadItem<UInt16>).GetValue());
            var geoCountReal = BelvalixAngleCombinations.Instance.GetAnglesReal(geoCount);
            return geoCountReal;
        }

        /// <summary>
        /// Reads the same raw 417 value as GetGeoCount but maps it to names; an unset value gives
        /// an empty array.
        /// </summary>
        string[] GetGeos()
        {
            var hbiGeoBin = GetHeadBaseItemBelvalix(417);
            if (hbiGeoBin == null || !hbiGeoBin.ExistsValidValue()) return new string[] { };
            var geoCount = Convert.ToInt32((hbiGeoBin as BelvalixHeadItem<UInt16>).GetValue());
            var strs = BelvalixAngleCombinations.Instance.GetNames(geoCount);
            return strs;
        }

        string[] GetGeosReal()
        {
            var hbiGeoBin = GetHeadBaseItemBelvalix(417);
            if (hbiGeoBin == null || !hbiGeoBin.ExistsValidValue()) return new string[] { };
            var geoCount = Convert.ToInt32((hbiGeoBin as BelvalixHeadItem<UInt16>).GetValue());
            var strs = BelvalixAngleCombinations.Instance.GetNamesReal(geoCount);
            return strs;
        }

        int GetActiveGeos()
        {
            // The value of var code 503 is returned as stored, without the combination mapping
            // applied to 417.
            var hbiGeoActive = this.GetHeadBaseItemBelvalix(503);
            if (hbiGeoActive == null || !hbiGeoActive.ExistsValidValue()) return 0;
            var geoActive = Convert.ToInt32((hbiGeoActive as BelvalixHeadItem<UInt16>).GetValue());
            return geoActive;
        }

        /// <summary>
        /// CodeAssign must be set before CreateListNoneAngle, which reads it; zeroing mSetGeos lets
        /// UpdateAngles add angle items to the new list.
        /// </summary>
        void Reset(int codeAssign)
        {
            this.CodeAssign = codeAssign;
            this.mList = this.CreateListNoneAngle();
            this.mSetGeos = 0;
        }

        /// <summary>
        /// Holds both non-angle and angle items; every lookup and geometry property reads from it.
        /// </summary>
        List<BelvalixHeadBaseItem> mList = null;
        /// <summary>
        /// Number of geometries whose angle items have been appended; 0 means none yet.
        /// </summary>
        int mSetGeos;
    }
}
