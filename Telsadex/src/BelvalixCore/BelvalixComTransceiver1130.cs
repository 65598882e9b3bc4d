/*
 * Sends text commands to a HID-attached device and sorts incoming frames into replies to the
 * waiting command or unsolicited events. ExecuteCommand clears the listen queue, writes the
 * command and blocks on the queue. It waits until event_DataRead, running on the reader's
 * callback, adds a reply or the timeout passes. Replies to opcode 90 arrive in several chunks, so
 * a PendingCmd collector is installed before the write and gathers chunks until the expected count
 * is reached; only then is one combined array queued. mPendingCmd is the state shared by the
 * writing and reading threads, and it is cleared after each write attempt.
 */
using System;
using System.Linq;
using System.Text;
using Telsadex.BelvalixCore.Extensions;
using Telsadex.CommonLib;
using System.Windows.Forms;
using System.Threading;

namespace Telsadex.BelvalixCore
{
    internal class BelvalixComTransceiver1130 : BelvalixComTransceiver
    {
        #region >> Variables

        /// <summary>
        /// Collector for a multi-chunk reply; it is set only for opcode 90 and cleared by
        /// ResetInternal once the wait ends.
        /// </summary>
        private PendingCmd mPendingCmd;
        /// <summary>
        /// Counts frames handled by the normal parsing path, whether they were queued or raised as
        /// events; collector chunks are not counted.
        /// </summary>
        private int mReceiveCnt;
        /// <summary>
        /// Hands reply arrays from the reader callback to the thread blocked in ExecuteCommand.
        /// </summary>
        private QueueWait<string[]> mListenQueue;
        /// <summary>
        /// Subscribers for unsolicited frames, meaning those whose third field is all digits.
        /// </summary>
        private DelBelvalixComResult mDelBelvalixComResult;

        #endregion

        #region >> Constructor

        public BelvalixComTransceiver1130(BelvalixCom belvalixCom, BelvalixDeviceType deviceType, int codeAssign)
            : base(belvalixCom, deviceType, codeAssign, Encoding.UTF8)
        {
            mListenQueue = new QueueWait<string[]>();
            // From here on, every frame the port reads is routed through event_DataRead.
            mBelvalixCom.EventDataRead += new Action<object, string>(event_DataRead);
        }
        #endregion
        #region >> Methods

        public override void AddDelBelvalixComResult(DelBelvalixComResult del)
        {
            mDelBelvalixComResult += del;
        }

        public override BelvalixComResult MeasureValue(ushort anglesBin)
        {
            return ExecuteCommand(2, new string[] { anglesBin.ToString() });
        }

        public override BelvalixComResult CalibrateAccept(int anglesBin, bool accept)
        {
            // The accept flag goes out as the text "1" or "0" after the bin number.
            return ExecuteCommand(78, new String[] { anglesBin.ToString(), (accept ? "1" : "0") });
        }

        public override BelvalixComResult GetEvent()
        {
            // No request is sent for this device type; callers get a default result.
            return new BelvalixComResult();
        }

        public override BelvalixComResult ExecuteCommand(int opCode, string[] parameters, int timeout)
        {
            BelvalixComResult res = new BelvalixComResult();
            // A null command string means nothing is sent and the default result is returned.
            string text = CreateCmdString(opCode, parameters);
            if (text != null)
            {
                // The collector must exist before the write, or the first chunk of an opcode 90
                // reply would take the normal path. The last parameter is taken as the count of
                // sample groups.
                if (opCode == 90)
                    mPendingCmd = new PendingCmdGetVLEDDebugData(parameters.LastOrDefault(), timeout);
                res = ExecuteCommand(text, timeout);
            }
            return res;
        }

        private BelvalixComResult ExecuteCommand(string text, int timeout)
        {
            bool isOk = false;
            string[] resData = null;

            // Clearing first drops stale frames, so a late reply to an earlier command cannot be
            // taken as the answer to this one.
            mListenQueue.Clear();
            if ((mBelvalixCom as BelvalixComHid).WriteOnly(text))
            {
                // Returns null when the timeout elapses without a queued reply; that case is
                // counted on the monitor item.
                resData = mListenQueue.GetNextItemWait(timeout);
                if (resData != null)
                    isOk = true;
                else
                    mMonitorItem.IncrementTimeout();
            }

            // This must be read before ResetInternal clears the field. It is true only when the
            // collector gathered all its samples.
            bool collected = mPendingCmd != null && mPendingCmd.Completed;
            ResetInternal();

            // A failed write and a timeout both yield a default result.
            if (!isOk) return new BelvalixComResult();

            // Ordinary replies go through GetComResult; a collected array is returned as is,
            // already marked valid.
            if (!collected)
                return GetComResult(resData, text);

            return new BelvalixComResult()
            {
                Data = resData,
                IsValid = true,
            };
        }

        private bool IsOnlyNumbers(string tid)
        {
            // The text counts as all digits when the digit count reaches the length: "0042" gives
            // 4 >= 4. An empty string also passes (0 >= 0), and null fails.
            return tid != null ? tid.Count(x => "0123456789".Contains(x)) >= tid.Length : false;
        }

        private void ResetInternal()
        {
            mPendingCmd = null;
        }

        private string[] GetData(string read)
        {
            string[] data = null;
            if (!string.IsNullOrWhiteSpace(read))
            {
                // Strips NUL padding at both ends and splits on '|', so "\0a|b|12\0" becomes
                // ["a","b","12"]; null, empty or whitespace input gives null.
                data = read.TrimStart((char)0)
                            .TrimEnd((char)0)
                            .Split('|');
            }
            return data;
        }

        /// <summary>
        /// Runs on the reader's callback. Outside an active collector, frames with fewer than three
        /// fields are ignored and not counted.
        /// </summary>
        private void event_DataRead(object sender, string res)
        {
            // Copied once, so a concurrent ResetInternal on the sending thread cannot null it
            // between the checks and the call.
            PendingCmd pending = mPendingCmd;
            if (pending != null && !pending.Completed && res != null)
            {
                string[] output = null;
                bool last = false;
                // True means the chunk belongs to the collector, either by matching opcode or by
                // having no parseable header. It is consumed here, and only the final chunk
                // releases the waiter. False falls through to normal parsing.
                if (pending.ReadData(Encoding.UTF8.GetBytes(res), ref output, ref last) == true)
                {
                    if (last)
                        mListenQueue.Add(output);
                    return;
                }
            }

            string[] data = GetData(res);
            if (data != null && data.Length > 2)
            {
                // A third field made only of digits marks an unsolicited frame, which goes to the
                // subscribers instead of the waiting command; anything else is queued as the
                // reply.
                string tid = data[2];
                if (IsOnlyNumbers(tid))
                {
                    BelvalixComResult d = new BelvalixComResult() { Data = data, IsValid = true };
                    if (mDelBelvalixComResult != null)
                        mDelBelvalixComResult(d);
                }
                else
                {
                    mListenQueue.Add(data);
                }
                mReceiveCnt++;
            }
        }
        #endregion

        #region >> Internal classes

        #region >> PendingCmd

        /// <summary>
        /// Base for collectors of replies that arrive in several frames. A header is recognised by
        /// its bytes: a leading NUL, an all-digit opcode field, '|', a space, a field holding nine
        /// digits, then '|' with at least two bytes after it inside the scanned window.
        /// </summary>
        private abstract class PendingCmd
        {
            public enum ReceiveType
            {
                None,
                SynchronSingle,
                SynchronMultiple,
                AsynchronSingle,
                AsynchronMultiple,
            }

            private const int cSnLen = 10;
            private const int cPipeMinLen = 2;
            private const int cCmdMinLen = 1;
            private const int cCmdMaxLen = 10;
            private const int cStartNull = 1;

            /// <summary>
            /// The smallest frame that can hold a header is 1 + 1 + 10 + 2 * 2 = 16 bytes. The max,
            /// 1 + 10 + 10 + 4 = 25, bounds how far header scanning looks.
            /// </summary>
            private const int cDefaultMinLen = cStartNull + cCmdMinLen + cSnLen + 2 * cPipeMinLen;
            private const int cDefaultMaxLen = cStartNull + cCmdMaxLen + cSnLen + 2 * cPipeMinLen;

            private const byte cPipeVal = (byte)'|';
            private const byte cSpace = (byte)' ';
            private const byte cNull = 0;

            private const byte cAscii0 = (byte)'0';
            private const byte cAscii9 = (byte)'9';

            /// <summary>
            /// Slots at the start of a collector's output array that are left free before the first
            /// stored field.
            /// </summary>
            protected const int cHeaderOffset = 3;

            #region >> Properties

            public abstract int OpCode { get; }
            public abstract ReceiveType RecType { get; }
            public abstract bool Completed { get; protected set; }
            protected abstract bool ReadData(byte[] input, ref string[] output);
            public int Timeout { get; protected set; }

            #endregion

            /// <summary>
            /// Returns false only for a frame whose parsed header names a different opcode. On true
            /// the chunk is stored, and last is set when storing succeeded and the collector is now
            /// complete. The result is never null, because the check returns a plain bool.
            /// </summary>
            public bool? ReadData(byte[] input, ref string[] output, ref bool last)
            {
                var res = PossibleExpectedCmd(input);

                if ((bool?)res == true)
                    last = ReadData(input, ref output) && Completed;

                return res;
            }

            private bool PossibleExpectedCmd(byte[] input)
            {
                string opCode = GetOpCode(input);
                // A frame with no recognisable header counts as a possible match, so continuation
                // chunks of the reply are accepted.
                return opCode != null ? opCode == OpCode.ToString() : true;
            }

            /// <summary>
            /// Example: NUL, '0','9','0', '|', ' ', nine digits, '|', then four more bytes (20 in
            /// all). The first scan stops at the pipe at index 4 with cmdCnt 3, and 3 + 1 == 4
            /// shows the field is all digits; the next byte is a space. The second scan finds a
            /// pipe at 15 with sn2Cnt 9, and 20 - (15 + 1) = 4 &gt;= 2. Bytes 1..3 give "090",
            /// trimmed to "90". A failed check returns null.
            /// </summary>
            private string GetOpCode(byte[] input)
            {
                string res = null;
                int l = input.Length;
                if (l >= cDefaultMinLen)
                {
                    if (input[0] == cNull)
                    {
                        int pipeInd = -1, cmdCnt = 0;
                        // Scanning never passes 25 bytes, so a pipe beyond that leaves pipeInd at
                        // -1 and no opcode is found.
                        int max = Math.Min(l, cDefaultMaxLen);
                        for (int i = cStartNull; i < max; i++)
                        {
                            byte b = input[i];
                            if (b == cPipeVal)
                            {
                                pipeInd = i;
                                break;
                            }
                            else if (b >= cAscii0 && b <= cAscii9)
                                cmdCnt++;
                        }

                        if (pipeInd > 0)
                        {
                            if ((cmdCnt + cStartNull) == pipeInd && (pipeInd + 1) < max && input[pipeInd + 1] == cSpace)
                            {
                                int sn1Ind = pipeInd, sn2Cnt = 0;
                                for (int j = pipeInd + 1; j < max; j++)
                                {
                                    byte b = input[j];
                                    if (b == cPipeVal)
                                    {
                                        sn1Ind = j;
                                        break;
                                    }
                                    else if (b >= cAscii0 && b <= cAscii9)
                                        sn2Cnt++;
                                }

                                if ((sn2Cnt + 1) == cSnLen && (max - (sn1Ind + cStartNull)) >= cPipeMinLen)
                                    res = Encoding.UTF8.GetString(input, cStartNull, cmdCnt).TrimStart('0');
                            }
                        }
                    }
                }
                return res;
            }
        }
        #endregion

        #region >> PendingCmdGetVLEDDebugData

        /// <summary>
        /// Collects the multi-frame reply to opcode 90, expecting three fields per requested count.
        /// Every non-blank '|' field of each accepted chunk, including the header chunk, fills the
        /// output array from index 3 on. The collector completes once that many fields have
        /// arrived.
        /// </summary>
        private class PendingCmdGetVLEDDebugData : PendingCmd
        {
            private const int cSamplesPerCount = 3;

            #region >> Variables

            private string mLastParam;
            private int mSamples;
            private int mActualCnt;
            private string[] mOutput;

            #endregion

            #region >> Constructor

            public PendingCmdGetVLEDDebugData(string lastparam, int timeout)
            {
                SetParam(lastparam, timeout);
            }

            #endregion

            #region >> Properties

            public override int OpCode
            {
                get { return 90; }
            }

            public override ReceiveType RecType
            {
                get { return ReceiveType.SynchronMultiple; }
            }

            public override bool Completed { get; protected set; }

            #endregion

            #region >> Methods

            protected override bool ReadData(byte[] input, ref string[] output)
            {
                bool res = false;
                if (input != null)
                {
                    string[] adcs = Encoding
                                  .UTF8.GetString(input)
                                  .TrimStart((char)0)
                                  .TrimEnd((char)0)
                                  .Split('|');
                    foreach (string a in adcs)
                    {
                        if (!string.IsNullOrWhiteSpace(a))
                        {
                            mOutput[cHeaderOffset + mActualCnt] = a;
                            mActualCnt++;
                        }
                    }

                    // The array is handed over only when the expected number of fields is reached;
                    // before that the caller gets no output.
                    if (mActualCnt >= mSamples)
                    {
                        output = mOutput;
                        Completed = true;
                    }

                    // Any non-null chunk counts as taken, so the caller's last flag equals
                    // Completed.
                    res = true;                
                }
                return res;
            }

            private void SetParam(string param, int timeout)
            {
                int c = 0;
                if (int.TryParse(param, out c))
                {
                    // Example: param "4" gives 12 samples and a 15-slot array, with indices 0..2
                    // left null. A non-numeric param leaves the sample count at 0 and creates no
                    // array.
                    mSamples = c * cSamplesPerCount;
                    mOutput = new string[mSamples + cHeaderOffset];
                }
                mLastParam = param;
                Timeout = timeout;
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
