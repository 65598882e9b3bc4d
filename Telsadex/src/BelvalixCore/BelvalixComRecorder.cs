/*
 * Sorts command results into five lists, valid, unknown, null value, error and timeout, with one
 * recorder keyed by pairs of variable code and set op code and one keyed by op code. Both Set
 * methods test for an error first, then for a timeout, and count any other invalid result as
 * unknown; an error meaning the device lacks the code counts as valid. The outer class sums the
 * lists of both recorders.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixComRecorder
    {
        public class BelvalixComRecorderBase<T>
        {
            /// <summary>
            /// No member removes or clears entries, and the same code can be added more than once.
            /// </summary>
            protected List<T> mValids;
            protected List<T> mUnknowns;
            protected List<T> mNullValues;
            protected List<T> mErrors;
            protected List<T> mTimeouts;

            public BelvalixComRecorderBase()
            {
                mValids = new List<T>();
                mUnknowns = new List<T>();
                mNullValues = new List<T>();
                mErrors = new List<T>();
                mTimeouts = new List<T>();
            }
            /// <summary>
            /// Each getter returns a new array copy, so callers cannot change the lists and every
            /// read allocates.
            /// </summary>
            public T[] Valids
            {
                get { return mValids.ToArray(); }
            }
            public T[] Unknowns
            {
                get { return mUnknowns.ToArray(); }
            }
            public T[] NullValues
            {
                get { return mNullValues.ToArray(); }
            }
            public T[] Errors
            {
                get { return mErrors.ToArray(); }
            }
            public T[] Timeouts
            {
                get { return mTimeouts.ToArray(); }
            }

        }

        /// <summary>
        /// Each key is a variable code and each value the op code used to set it.
        /// </summary>
        public class BelvalixComRecorderVarCode : BelvalixComRecorderBase<KeyValuePair<int, int>>
        {
            public BelvalixComRecorderVarCode() : base() { }

            /// <summary>
            /// Example: a result with the VarCodeNotFound error goes into Valids, so a variable the
            /// device does not send is not counted as an error.
            /// </summary>
            public void SetVarCode(int varCode, int opCodeSet, BelvalixComResult result)
            {
                if (result.IsValid == false)
                {
                    // Invalid results with no data are timeouts; other non-error ones count as
                    // unknown rather than error.
                    if (BelvalixComResultChecker.IsError(result))
                    {
                        // Special case : the BELVALIX does not send the requested VarCode
                        if (BelvalixComResultChecker.IsError(result, ErrorCode1130.VarCodeNotFound.ToString()))
                            mValids.Add(new KeyValuePair<int, int>(varCode, opCodeSet));
                        else
                            mErrors.Add(new KeyValuePair<int, int>(varCode, opCodeSet));
                    }
                    else if (BelvalixComResultChecker.IsTimeout(result))
                        mTimeouts.Add(new KeyValuePair<int, int>(varCode, opCodeSet));
                    else
                        mUnknowns.Add(new KeyValuePair<int, int>(varCode, opCodeSet));
                }
                else
                    mValids.Add(new KeyValuePair<int, int>(varCode, opCodeSet));
            }
            /// <summary>
            /// Null values are recorded only through this call; SetVarCode never adds to this list.
            /// </summary>
            public void SetNullValue(int varCode, int opCodeSet)
            {
                mNullValues.Add(new KeyValuePair<int, int>(varCode, opCodeSet));
            }
        }
        
        public class BelvalixComRecorderOpCode : BelvalixComRecorderBase<int>
        {
            public BelvalixComRecorderOpCode() : base() { }

            /// <summary>
            /// Same classification as SetVarCode, with OpCodeNotFound as the error that counts as
            /// valid.
            /// </summary>
            public void SetOpCode(int opCode, BelvalixComResult result)
            {
                if (result.IsValid == false)
                {
                    if (BelvalixComResultChecker.IsError(result))
                    {
                        // Special case: the BELVALIX does not know the requested OpCode
                        if (BelvalixComResultChecker.IsError(result, ErrorCode1130.OpCodeNotFound.ToString()))
                            mValids.Add(opCode);
                        else
                            mErrors.Add(opCode);
                    }
                    else if (BelvalixComResultChecker.IsTimeout(result))
                        mTimeouts.Add(opCode);
                    else
                        mUnknowns.Add(opCode);
                }
                else
                    mValids.Add(opCode);
            }
            public void SetNullValue(int opCode)
            {
                mNullValues.Add(opCode);
            }
        }

        private BelvalixComRecorderVarCode mBelvalixComRecorderVarCode;
        private BelvalixComRecorderOpCode mBelvalixComRecorderOpCode;
        public BelvalixComRecorder()
        {
            mBelvalixComRecorderVarCode = new BelvalixComRecorderVarCode();
            mBelvalixComRecorderOpCode = new BelvalixComRecorderOpCode();
        }
        public BelvalixComRecorderVarCode VarCodes { get { return mBelvalixComRecorderVarCode; } }
        public BelvalixComRecorderOpCode OpCodes { get { return mBelvalixComRecorderOpCode; } }

        /// <summary>
        /// Each total adds the two recorders' counts and copies both arrays on every read; e.g. 2
        /// var-code and 3 op-code valids give 5.
        /// </summary>
        public int Valids { get { return mBelvalixComRecorderVarCode.Valids.Length + mBelvalixComRecorderOpCode.Valids.Length; } }
        public int Unknowns { get { return mBelvalixComRecorderVarCode.Unknowns.Length + mBelvalixComRecorderOpCode.Unknowns.Length; } }
        public int NullValues { get { return mBelvalixComRecorderVarCode.NullValues.Length + mBelvalixComRecorderOpCode.NullValues.Length; } }
        public int Errors { get { return mBelvalixComRecorderVarCode.Errors.Length + mBelvalixComRecorderOpCode.Errors.Length; } }
        public int Timeouts { get { return mBelvalixComRecorderVarCode.Timeouts.Length + mBelvalixComRecorderOpCode.Timeouts.Length; } }
        /// <summary>
        /// True when a variable-code or operation-code command timed out.
        /// </summary>
        public bool IsTimeout()
        {
            return mBelvalixComRecorderVarCode.Timeouts.Length != 0 || mBelvalixComRecorderOpCode.Timeouts.Length != 0 ? true : false;
        }
    }
}
