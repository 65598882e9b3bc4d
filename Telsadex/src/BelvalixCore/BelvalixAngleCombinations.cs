/*
 * A fixed lookup table maps combination ids to ordered lists of single-angle ids, and these public
 * methods answer counts, names and positions for one combination id. Every query goes through
 * GetAngles, which falls back to an empty array for an unknown id, so callers get 0, -1 or null
 * instead of an exception. Angle names come from the nested Angles table, which is a separate
 * lazily built singleton. The outer singleton builds its combination table once in its
 * constructor, and Reset drops it so that the next Instance access rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// Angle-Name-mapping:
    ///Angle 1 - "20°";
    ///Angle 2 - "20°T";
    ///Angle 3 - "20°E";
    ///Angle 4 - "45°";
    ///Angle 5 - "45°D";
    ///Angle 6 - "60°";
    ///Angle 7 - "60°E";
    ///Angle 33- "75°";
    ///Angle 8 - "75°T";
    ///Angle 9 - "75°D";
    ///Angle 10 - "85°";
    ///Angle id="11" - "GH"
    /// </summary>
    internal sealed class BelvalixAngleCombinations
    {
        #region Singleton
        /// <summary>
        /// Shared lock object for the double-checked creation in Instance. It is static, so every
        /// thread locks the same object.
        /// </summary>
        private static object mLock = new object();
        /// <summary>
        /// Marked volatile so a thread that reads a non-null value outside the lock sees the fully
        /// constructed instance, with its table already filled.
        /// </summary>
        private static volatile BelvalixAngleCombinations mInstance;

        /// <summary>
        /// Für Thread-Sicherheit (Multi-Threading)
        /// </summary>
        public static BelvalixAngleCombinations Instance
        {
            get
            {
                // This first check lets every access after creation skip the lock.
                if (mInstance == null)
                {
                    // Monitor.Enter with Exit in the finally block behaves like a lock statement,
                    // so the lock is released even if the constructor throws.
                    Monitor.Enter(mLock);
                    try
                    {
                        // The check is repeated inside the lock because two threads can both pass
                        // the outer check. Without it, the second thread would build and publish a
                        // second instance.
                        if (mInstance == null)
                            mInstance = new BelvalixAngleCombinations();
                    }
                    finally
                    {
                        // If the constructor threw, mInstance is still null here, and the next
                        // Instance access tries the construction again.
                        Monitor.Exit(mLock);
                    }
                }

                return mInstance;
            }
        }

        private BelvalixAngleCombinations()
        {
            // The combination table is filled before the constructor returns, so
            // mAngleCombinationsItems is non-null for every instance handed out by Instance.
            CreateAngleCombinations();
        }

        #endregion
        #region Nested Types

        /// <summary>
        /// Holds the name table for single angle ids. The first Angles.Instance access creates it,
        /// through the first name-based query on the outer class, and not when the outer instance
        /// is constructed. Reset on the outer class does not clear it.
        /// </summary>
        private sealed class Angles
        {
            #region Singleton
            private static object mLock = new object();
            private static volatile Angles mInstance;

            /// <summary>
            /// Filled once by CreateAngles in the constructor and only read afterwards.
            /// </summary>
            private AnglesItem[] mAnglesItems;

            /// <summary>
            /// Für Thread-Sicherheit (Multi-Threading)
            /// </summary>
            public static Angles Instance
            {
                get
                {
                    if (mInstance == null)
                    {
                        Monitor.Enter(mLock);
                        try
                        {
                            if (mInstance == null)
                                mInstance = new Angles();
                        }
                        finally
                        {
                            Monitor.Exit(mLock);
                        }
                    }

                    return mInstance;
                }
            }

            private Angles()
            {
                CreateAngles();
            }
            #endregion

            public string GetName(int id)
            {
                // Linear search by Id, so an entry's position in the array does not matter. Ids
                // are unique in the table, so FirstOrDefault finds the only match.
                var anglesItem = mAnglesItems.FirstOrDefault(x => x.Id == id);
                // An id not in the table yields null instead of throwing. For example, GetName(32)
                // returns null.
                if (anglesItem == null) return null;

                return anglesItem.Name;
            }

            private void CreateAngles()
            {
                // Angle 33 sits between 7 and 8 here, but lookups match on Id, so this order only
                // affects search time. Every angle id used in the combination table (1 to 13 and
                // 33) has an entry, so name lookups from combinations do not return null.
                mAnglesItems = new[]
                                   {
                                       new AnglesItem {Id = 1, Name = "20°", Min = 0, Max = 2037.5},
                                       new AnglesItem {Id = 2, Name = "20°T", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 3, Name = "20°E", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 4, Name = "45°", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 5, Name = "45°D", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 6, Name = "60°", Min = 0, Max = 999.4},
                                       new AnglesItem {Id = 7, Name = "60°E", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 33, Name = "75°", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 8, Name = "75°T", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 9, Name = "75°D", Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 10, Name = "85°", Min = 0, Max = 161.3},
                                       new AnglesItem {Id = BelvalixAngleCombinations.cIdGH, Name = "GH", Min = 0, Max = 2037.5},
                                       new AnglesItem {Id = 12, Name = "45/0°" , Min = 0, Max = double.MaxValue},
                                       new AnglesItem {Id = 13, Name = "Ch" , Min = 0, Max = double.MaxValue}
                                    };
            }

            /// <summary>
            /// In the table, Min is 0 for every entry, and Max is double.MaxValue except for ids 1,
            /// 6, 10 and 11.
            /// </summary>
            public class AnglesItem
            {
                public int Id;
                public string Name;
                public double Min;
                public double Max;
            }
        }

        /// <summary>
        /// One combination: Id is the key used by every public query, and Angle lists the member
        /// angle ids in the order that the index-based methods expose.
        /// </summary>
        public class AngleCombinationsItem
        {
            public int Id;
            /// <summary>
            /// In the table, the values 1, 3, 7 and 15 go with one, two, three and four angles in
            /// Angle. No method shown here reads it.
            /// </summary>
            public int AngleBinary;
            public int[] Angle;
        }
        #endregion Nested Types

        #region Konstanten
        /// <summary>
        /// Id of "GH" in both tables. The "Real" methods leave it out of counts and names.
        /// </summary>
        public const int cIdGH = 11;
        #endregion Konstanten

        #region Member
        /// <summary>
        /// The combination table. Ids are unique across all entries, so a lookup by Id has at most
        /// one match.
        /// </summary>
        private AngleCombinationsItem[] mAngleCombinationsItems;
        #endregion Member

        #region Iteratoren

        #region IEnumerable members

        /// <summary>
        /// Counts the angles while leaving out GH. No combination contains GH more than once, so
        /// subtracting one is enough. Example: id 37 = {1,6,10,11} has length 4 and contains 11,
        /// giving 3. Id 11 = {11} gives 0, and an unknown id gives 0.
        /// </summary>
        public int GetAnglesReal(int id)
        {
            int[] angles = GetAngles(id);
            int length = angles.Length;
            if ((length > 0) && (angles.Contains(cIdGH)))
            {
                length -= 1;
            }
            return length;
        }

        /// <summary>
        /// Counts all angles including GH. An unknown id gives 0 because GetAngles returns an empty
        /// array.
        /// </summary>
        public int GetAnglesCount(int id)
        {
            return GetAngles(id).Length;
        }

        public string[] GetNames(int id)
        {
            // Each angle id is turned into its name through Angles.Instance, and the intermediate
            // anonymous object only carries the name through. Example: id 15 = {1,6} gives
            // {"20°","60°"}.
            return GetAngles(id).Select(q => new { q, MyName = BelvalixAngleCombinations.Angles.Instance.GetName(q) })
                                .Select(a => a.MyName).ToArray();
        }

        public string[] GetNamesReal(int id)
        {
            // GH is filtered out before the names are looked up, so id 19 = {1,11} gives {"20°"},
            // and id 11 gives an empty array.
            return GetAngles(id).Where(q => q != cIdGH)
                                .Select(q => new { q, MyName = BelvalixAngleCombinations.Angles.Instance.GetName(q) })
                                .Select(a => a.MyName).ToArray();
        }

        public string GetName(int id, int index)
        {
            //ein nicht existierender Winkel (index < 0 oder ausserhalb) ergibt null
            var anglrs = index >= 0 ? GetAngles(id) : null;
            // When index is negative, anglrs stays null and the lookup is skipped. An unknown id
            // gives an empty array, so any index is out of range. Example: GetName(30, 2) on
            // {1,6,10} returns "85°", and GetName(30, 3) returns null.
            return anglrs == null || index >= anglrs.Length ? null : BelvalixAngleCombinations.Angles.Instance.GetName(anglrs[index]);
        }

        public int GetIndex(int id, string geo)
        {
            int[] angles = GetAngles(id);
            // The length is read once into counter before the loop runs.
            for (int i = 0, counter = angles.Length; i < counter; i++)
            {
                // Compares display names with ordinal, case-sensitive string equality, and the
                // first match wins. Example: GetIndex(30, "60°") returns 1. A null or unmatched
                // geo runs to the end of the loop.
                if (BelvalixAngleCombinations.Angles.Instance.GetName(angles[i]) == geo)
                    return i;
            }
            // Also the result for an unknown id, because its empty array skips the loop.
            return -1;
        }

        public int GetLastIndex(int id)
        {
            int[] angles = GetAngles(id);
            // GetAngles never returns null. An unknown id still ends up at -1, through 0 - 1 on
            // its empty array.
            if (angles == null) return -1;
            // Example: id 37 has four angles, so the last index is 3.
            return angles.Length - 1;
        }

        #endregion IEnumerable members

        /// <summary>
        /// Single entry point for every public query. The stored array itself is returned, so each
        /// public method reads the shared table directly.
        /// </summary>
        private int[] GetAngles(int id)
        {
            AngleCombinationsItem item = mAngleCombinationsItems.FirstOrDefault(x => x.Id == id);
            // A missing item, or an item whose array fails ContainsItems, yields a new empty
            // array. This lets callers use Length without a null check.
            return item == null || !item.Angle.ContainsItems() ? new int[0] : item.Angle;
        }
        #endregion Iteratoren

       

        #region Private

        /// <summary>
        /// Called only from the constructor. Calling it again would replace the table with an
        /// identical new array.
        /// </summary>
        private void CreateAngleCombinations()
        {
            // The single-angle combinations reuse the angle's own id as their combination id (1 to
            // 13 and 33). The order inside each Angle array decides the positions returned by
            // GetName, GetIndex and GetLastIndex, so reordering members changes those results.
            mAngleCombinationsItems = new[]
                                          {
                                              new AngleCombinationsItem { Id = 1, AngleBinary = 1, Angle = new[] {1}},
                                              new AngleCombinationsItem { Id = 2, AngleBinary = 1, Angle = new[] {2}},
                                              new AngleCombinationsItem { Id = 3, AngleBinary = 1, Angle = new[] {3}},
                                              new AngleCombinationsItem { Id = 4, AngleBinary = 1, Angle = new[] {4}},
                                              new AngleCombinationsItem { Id = 5, AngleBinary = 1, Angle = new[] {5}},
                                              new AngleCombinationsItem { Id = 6, AngleBinary = 1, Angle = new[] {6}},
                                              new AngleCombinationsItem { Id = 7, AngleBinary = 1, Angle = new[] {7}},
                                              new AngleCombinationsItem { Id = 33, AngleBinary = 1, Angle = new[] {33}},
                                              new AngleCombinationsItem { Id = 8, AngleBinary = 1, Angle = new[] {8}},
                                              new AngleCombinationsItem { Id = 9, AngleBinary = 1, Angle = new[] {9}},
                                              new AngleCombinationsItem { Id = 10, AngleBinary = 1, Angle = new[] {10}},
                                              new AngleCombinationsItem { Id = BelvalixAngleCombinations.cIdGH, AngleBinary = 1,Angle = new[] {BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 12, AngleBinary = 1,Angle = new[] {12}},
                                              new AngleCombinationsItem { Id = 13, AngleBinary = 1,Angle = new[] {13}},
                                              new AngleCombinationsItem { Id = 14, AngleBinary = 3, Angle = new[] {1,4}},
                                              new AngleCombinationsItem { Id = 101, AngleBinary = 3, Angle = new[] {1,5}},
                                              new AngleCombinationsItem { Id = 102, AngleBinary = 3, Angle = new[] {2,4}},
                                              new AngleCombinationsItem { Id = 103, AngleBinary = 3, Angle = new[] {2,5}},
                                              new AngleCombinationsItem { Id = 15, AngleBinary = 3, Angle = new[] {1,6}},
                                              new AngleCombinationsItem { Id = 104, AngleBinary = 3, Angle = new[] {2,6}},
                                              new AngleCombinationsItem { Id = 16, AngleBinary = 3, Angle = new[] {3,7}},
                                              new AngleCombinationsItem { Id = 105, AngleBinary = 3, Angle = new[] {1,33}},
                                              new AngleCombinationsItem { Id = 17, AngleBinary = 3, Angle = new[] {1,8}},
                                              new AngleCombinationsItem { Id = 106, AngleBinary = 3, Angle = new[] {1,9}},
                                              new AngleCombinationsItem { Id = 107, AngleBinary = 3, Angle = new[] {2,33}},
                                              new AngleCombinationsItem { Id = 34, AngleBinary = 3, Angle = new[] {2,8}},
                                              new AngleCombinationsItem { Id = 108, AngleBinary = 3, Angle = new[] {2,9}},
                                              new AngleCombinationsItem { Id = 18, AngleBinary = 3, Angle = new[] {1,10}},
                                              new AngleCombinationsItem { Id = 109, AngleBinary = 3, Angle = new[] {2,10}},
                                              new AngleCombinationsItem { Id = 19, AngleBinary = 3, Angle = new[] {1,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 110, AngleBinary = 3, Angle = new[] {2,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 20, AngleBinary = 3, Angle = new[] {4,6}},
                                              new AngleCombinationsItem { Id = 111, AngleBinary = 3, Angle = new[] {5,6}},
                                              new AngleCombinationsItem { Id = 112, AngleBinary = 3, Angle = new[] {4,33}},
                                              new AngleCombinationsItem { Id = 21, AngleBinary = 3, Angle = new[] {4,8}},
                                              new AngleCombinationsItem { Id = 113, AngleBinary = 3, Angle = new[] {4,9}},
                                              new AngleCombinationsItem { Id = 114, AngleBinary = 3, Angle = new[] {5,33}},
                                              new AngleCombinationsItem { Id = 115, AngleBinary = 3, Angle = new[] {5,8}},
                                              new AngleCombinationsItem { Id = 35, AngleBinary = 3, Angle = new[] {5,9}},
                                              new AngleCombinationsItem { Id = 22, AngleBinary = 3, Angle = new[] {4,10}},
                                              new AngleCombinationsItem { Id = 116, AngleBinary = 3, Angle = new[] {5,10}},
                                              new AngleCombinationsItem { Id = 23, AngleBinary = 3, Angle = new[] {4,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 117, AngleBinary = 3, Angle = new[] {5,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 118, AngleBinary = 3, Angle = new[] {6,33}},
                                              new AngleCombinationsItem { Id = 24, AngleBinary = 3, Angle = new[] {6,8}},
                                              new AngleCombinationsItem { Id = 119, AngleBinary = 3, Angle = new[] {6,9}},
                                              new AngleCombinationsItem { Id = 25, AngleBinary = 3, Angle = new[] {6,10}},
                                              new AngleCombinationsItem { Id = 26, AngleBinary = 3, Angle = new[] {6,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 120, AngleBinary = 3, Angle = new[] {33,10}},
                                              new AngleCombinationsItem { Id = 27, AngleBinary = 3, Angle = new[] {8,10}},
                                              new AngleCombinationsItem { Id = 121, AngleBinary = 3, Angle = new[] {9,10}},
                                              new AngleCombinationsItem { Id = 122, AngleBinary = 3, Angle = new[] {33,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 28, AngleBinary = 3, Angle = new[] {8,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 123, AngleBinary = 3, Angle = new[] {9,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 29, AngleBinary = 3, Angle = new[] {10,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 124, AngleBinary = 7,Angle = new[] {1,4,33}},
                                              new AngleCombinationsItem { Id = 125, AngleBinary = 7,Angle = new[] {1,4,9}},
                                              new AngleCombinationsItem { Id = 126, AngleBinary = 7,Angle = new[] {1,4,8}},
                                              new AngleCombinationsItem { Id = 127, AngleBinary = 7,Angle = new[] {1,5,33}},
                                              new AngleCombinationsItem { Id = 128, AngleBinary = 7,Angle = new[] {1,5,9}},
                                              new AngleCombinationsItem { Id = 129, AngleBinary = 7,Angle = new[] {1,5,8}},
                                              new AngleCombinationsItem { Id = 130, AngleBinary = 7,Angle = new[] {2,4,33}},
                                              new AngleCombinationsItem { Id = 131, AngleBinary = 7,Angle = new[] {2,4,9}},
                                              new AngleCombinationsItem { Id = 132, AngleBinary = 7,Angle = new[] {2,4,8}},
                                              new AngleCombinationsItem { Id = 133, AngleBinary = 7,Angle = new[] {2,5,33}},
                                              new AngleCombinationsItem { Id = 134, AngleBinary = 7,Angle = new[] {2,5,9}},
                                              new AngleCombinationsItem { Id = 135, AngleBinary = 7,Angle = new[] {2,5,8}},
                                              new AngleCombinationsItem { Id = 30, AngleBinary = 7,Angle = new[] {1,6,10}},
                                              new AngleCombinationsItem { Id = 136, AngleBinary = 7,Angle = new[] {2,6,10}},
                                              new AngleCombinationsItem { Id = 137, AngleBinary = 7,Angle = new[] {1,6,33}},
                                              new AngleCombinationsItem { Id = 31, AngleBinary = 7,Angle = new[] {1,6,8}},
                                              new AngleCombinationsItem { Id = 138, AngleBinary = 7,Angle = new[] {1,6,9}},
                                              new AngleCombinationsItem { Id = 139, AngleBinary = 7,Angle = new[] {2,6,33}},
                                              new AngleCombinationsItem { Id = 140, AngleBinary = 7,Angle = new[] {2,6,8}},
                                              new AngleCombinationsItem { Id = 141, AngleBinary = 7,Angle = new[] {2,8,9}},
                                              new AngleCombinationsItem { Id = 36, AngleBinary = 7,Angle = new[] {1,6,BelvalixAngleCombinations.cIdGH}},
                                              new AngleCombinationsItem { Id = 37, AngleBinary = 15,Angle = new[] {1,6,10,BelvalixAngleCombinations.cIdGH}}
                                          };

        }
        #endregion

        #region Public

        /// <summary>
        /// Clears only the outer singleton. The nested Angles instance and its names stay as they
        /// are.
        /// </summary>
        public static void Reset()
        {
            // Set without taking mLock. References already obtained keep the old instance, and the
            // next Instance access constructs a new one with a freshly built table.
            mInstance = null;
        }
        #endregion
    }
}
