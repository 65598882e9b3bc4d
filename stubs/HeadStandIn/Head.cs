// Stand-in for the measuring head itself (models 1110, 1120, 1130): its flash variables, its
// readings and the answers it gives to the text protocol "op| SERIAL|TID|args..." that the suite
// sends (DordaVik's lorsaTecCommunication, Telsadex' BelvalixComTransceiver*). No real head can be attached here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace HeadStandIn
{
	public class Head
	{
		public const string PlaceholderSerial = "44414853";
		private const int ErrorOp = 56;
		private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		// 1130 role needed per op (0 user, 1 calibration user, 2 power user, 3 admin), as the
		// 1130 enforces it; the other models check no roles.
		private static readonly int[] CalUserOps = { 64, 71, 73, 74, 75, 76, 77, 79, 83, 88, 91, 102 };
		private static readonly int[] PowerUserOps = { 8 };
		private static readonly int[] AdminOps = { 86, 89, 90, 93, 94, 95, 96, 98, 100 };
		// the 1130 names its roles
		private static readonly string[] RoleNames = { "User", "CalUser", "FactAdmin", "Admin" };

		private readonly object mLock = new object();
		private readonly Dictionary<int, string> mFlash = new Dictionary<int, string>();
		private readonly Dictionary<int, string> mRolePasswords = new Dictionary<int, string>();
		private readonly Random mRandom = new Random();
		// measurements stored on the head: group, sequence, time, sample name, A1..A3 (-1 = not measured)
		private readonly List<object[]> mStored = new List<object[]>();
		private byte[] mPendingFile;
		// FRAM: 2048 bytes, then the 1110's seven language blocks of 6144 bytes
		private const int LanguageStart = 2048;
		private const int LanguageBlockSize = 6144;
		private readonly byte[] mFram = new byte[LanguageStart + 7 * LanguageBlockSize];
		private int mIncomingStart;
		private int mIncomingLength;
		// the LED setting / gain of each angle as the head left the factory
		private readonly int[] mFactoryTuning = new int[3];

		public Head(string model, string serial)
		{
			Model = model;
			Set(400, "Telsadex");
			Set(401, "Customer");
			Set(402, "BELVALIX " + model);
			Set(403, "1.0");
			Set(405, "Head" + model);
			Set(406, "2099-12-31");
			Set(407, " 10.0.0.0");
			Set(410, "FW 2.05");
			Set(417, "30");
			Set(500, serial ?? " " + model + "00017");
			Set(503, "7");
			Set(504, "0");
			Set(602, "0");
			// each angle as it leaves the factory (range factor, tolerance, working standard, LED
			// setting / gain, ...): the flash defaults beside the exe, at base + DordaVik's angle codes
			var defaults = new DataSet();
			defaults.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppDataDefaults", "Tables",
				model == "1110" ? "HeadFlashDefaults_1110.xml" : "HeadFlashDefaults.xml"));
			for (int n = 1; n <= 3; n++)
			{
				foreach (DataRow row in defaults.Tables["A" + n].Rows)
				{
					object code = typeof(DordaVik.Codes.AngleVarCode).GetField("Ax" + row["Name"].ToString().Substring(2)).GetValue(null);
					Set(n * 100 + (int)code, row["Value"].ToString());
				}
			}
			for (int i = 0; i < 3; i++)
			{
				int.TryParse(Get(TuningVar(i)), NumberStyles.Integer, Inv, out mFactoryTuning[i]);
			}
			if (model == "1130")
			{
				// auto-send cluster: enable, angles, temperature ("071": off, A1-A3, with temperature)
				Set(507, "071");
			}
			Values = new double[] { 93.2, 88.5, 71.4 };
			Overflow = new bool[3];
			Temperature = 23.5;
			DateTime start = DateTime.Now;
			Store("Group1", "Seq1", "Panel 1", start.AddMinutes(-2));
			Store("Group1", "Seq1", "Panel 2", start.AddMinutes(-1));
			Store("Group2", "Seq1", "Sample", start);
		}

		public string Model { get; private set; }
		public bool Is1130 { get { return Model == "1130"; } }
		public double[] Values { get; private set; }
		public bool[] Overflow { get; private set; }
		public double Temperature { get; set; }
		public bool MeasureRequested { get; set; }
		public int Role { get; set; }
		public bool Unplugged { get; set; }
		public string Serial { get { return Get(500); } }
		public bool OnStandard
		{
			get { return Get(602) == "1"; }
			set { Set(602, value ? "1" : "0"); }
		}

		/// <summary>Raised with a frame the 1130 sends by itself.</summary>
		public event Action<string> Push;

		public string Get(int var)
		{
			lock (mLock)
			{
				string v;
				return mFlash.TryGetValue(var, out v) ? v : "0";
			}
		}

		public void Set(int var, string value)
		{
			lock (mLock)
			{
				mFlash[var] = value;
			}
		}

		private int AngleBits
		{
			get
			{
				int bits;
				return int.TryParse(Get(503), out bits) ? bits : 0;
			}
		}

		/// <summary>The angles the 1130 sends by itself: the auto-send cluster (507, op 6), e.g. "061" = off, A2 and A3, with temperature.</summary>
		private int AutoSendAngles
		{
			get
			{
				string cluster = Get(507);
				int bits;
				return cluster.Length >= 3 && int.TryParse(cluster.Substring(1, cluster.Length - 2), NumberStyles.Integer, Inv, out bits) ? bits : AngleBits;
			}
		}

		// ---------------------------------------------------------------------------------------
		// Control lines (command line state file, stdin)
		// ---------------------------------------------------------------------------------------
		public string Control(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				return "ok";
			}
			switch (w[0].ToLowerInvariant())
			{
				case "value":
					{
						int a = AngleIndex(w[1]);
						Values[a] = double.Parse(w[2], Inv);
						Overflow[a] = false;
						return "ok";
					}
				case "overflow":
					Overflow[AngleIndex(w[1])] = w.Length < 3 || w[2] != "0";
					return "ok";
				case "temp":
					Temperature = double.Parse(w[1], Inv);
					return "ok";
				case "standard":
					{
						bool on = w[1] == "1";
						bool changed = on != OnStandard;
						OnStandard = on;
						if (Is1130 && changed)
						{
							RaisePush("28|" + Serial + "|" + PushTid() + "|" + (on ? "1" : "0"));
						}
						return "ok";
					}
				case "press":
					if (Is1130)
					{
						RaisePush(MeasureFrame(2, Serial, PushTid(), AutoSendAngles));
					}
					else
					{
						MeasureRequested = true;
					}
					return "ok";
				case "scan":
					RaisePush("3|" + Serial + "|" + PushTid());
					RaisePush("5|" + Serial + "|" + PushTid());
					return "ok";
				case "unplug":
					Unplugged = true;
					return "ok";
				case "plug":
					Unplugged = false;
					return "ok";
				case "role":
					Role = RoleIndex(w[1]);
					return "ok";
				case "rolepass":
					// rolepass ROLE PASSWORD: the password the head takes for a role login (op 105)
					mRolePasswords[RoleIndex(w[1])] = w.Length > 2 ? w[2] : "";
					return "ok";
				case "set":
					Set(int.Parse(w[1], Inv), line.Trim().Substring(line.Trim().IndexOf(w[1], 3) + w[1].Length + 1));
					return "ok";
				case "get":
					return "ok " + Get(int.Parse(w[1], Inv));
				case "store":
					// store GROUP SEQUENCE [SAMPLE NAME]: keeps a measurement of the current values
					Store(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : "Sample", DateTime.Now);
					return "ok";
				case "clearstore":
					mStored.Clear();
					return "ok";
				default:
					return "error unknown control line: " + line;
			}
		}

		private void Store(string group, string sequence, string name, DateTime time)
		{
			var values = new double[3];
			for (int i = 0; i < 3; i++)
			{
				values[i] = (AngleBits & (1 << i)) != 0 && !Overflow[i] ? Values[i] : -1;
			}
			mStored.Add(new object[] { group, sequence, time, name, values });
		}

		/// <summary>
		/// The files the head holds: \MEAS\INDEX.TXT lists "Group\Sequence.TXT", one per line;
		/// \MEAS\Group\Sequence.TXT holds "Date;Time;SampleName;A1;A2;A3" lines. Null when there is
		/// no such file.
		/// </summary>
		public byte[] FileFor(string path)
		{
			string p = path.Replace('/', '\\').Trim().ToUpperInvariant();
			var sb = new StringBuilder();
			if (p == "\\MEAS\\INDEX.TXT")
			{
				foreach (string seq in mStored.Select(r => r[0] + "\\" + r[1] + ".TXT").Distinct())
				{
					sb.Append(seq).Append("\r\n");
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
			foreach (object[] r in mStored)
			{
				if (p == ("\\MEAS\\" + r[0] + "\\" + r[1] + ".TXT").ToUpperInvariant())
				{
					var t = (DateTime)r[2];
					var v = (double[])r[4];
					sb.Append(t.ToString("dd.MM.yyyy", Inv)).Append(';').Append(t.ToString("HH:mm:ss", Inv)).Append(';').Append(r[3]);
					foreach (double x in v)
					{
						sb.Append(';').Append(x < 0 ? "-1" : x.ToString("0.0", Inv));
					}
					sb.Append("\r\n");
				}
			}
			return sb.Length > 0 ? Encoding.UTF8.GetBytes(sb.ToString()) : null;
		}

		/// <summary>Length of the raw data a language upload (op 76) announced, handed out once (0: none).</summary>
		public int TakeIncomingLength()
		{
			int n = mIncomingLength;
			mIncomingLength = 0;
			return n;
		}

		/// <summary>The announced raw data, stored where op 76 said.</summary>
		public void Receive(byte[] data)
		{
			Array.Copy(data, 0, mFram, mIncomingStart, Math.Min(data.Length, mFram.Length - mIncomingStart));
		}

		/// <summary>The file a file-transfer request (op 92) asked for, handed out once.</summary>
		public byte[] TakePendingFile()
		{
			byte[] f = mPendingFile;
			mPendingFile = null;
			return f;
		}

		private static int RoleIndex(string role)
		{
			int i = Array.IndexOf(RoleNames, role);
			return i >= 0 ? i : int.Parse(role, Inv);
		}

		private static int AngleIndex(string name)
		{
			// A1/A2/A3 or 1/2/3
			return int.Parse(name.TrimStart('A', 'a'), Inv) - 1;
		}

		private void RaisePush(string frame)
		{
			if (Push != null && !Unplugged)
			{
				Push(frame);
			}
		}

		/// <summary>The 1130 marks frames it sends by itself with a TID of digits only.</summary>
		private string PushTid()
		{
			return mRandom.Next(10, 100).ToString(Inv);
		}

		// ---------------------------------------------------------------------------------------
		// Requests
		// ---------------------------------------------------------------------------------------

		/// <summary>
		/// Answers one request text (framing already removed). Returns null when the head stays
		/// silent: unplugged, not a request, or another head's serial.
		/// </summary>
		public string Answer(string request)
		{
			if (Unplugged || string.IsNullOrEmpty(request))
			{
				return null;
			}
			string[] f = request.Split('|');
			int op;
			if (f.Length < 3 || !int.TryParse(f[0], NumberStyles.None, Inv, out op))
			{
				return null;
			}
			string sn = f[1];
			string tid = f[2];
			string[] a = f.Skip(3).ToArray();
			bool placeholder = sn.Trim() == PlaceholderSerial;
			if (!placeholder && sn.Trim() != Serial.Trim())
			{
				return null;
			}
			string head = op.ToString(Inv) + "|" + sn + "|" + tid;

			if (Is1130 && !HasRights(op))
			{
				return Error(sn, tid, "402", "0");
			}

			switch (op)
			{
				case 12: // GetFlash |var   (1130 angle variables: |bin|var)
					{
						int var = ParseVar(a);
						if (var < 0)
						{
							return Error(sn, tid, "1", "0");
						}
						return head + "|" + Get(var);
					}
				case 8: // SetFlash |var|val
					{
						int var = ParseVar(a);
						if (var < 0)
						{
							return Error(sn, tid, "1", "0");
						}
						// The first serial number is written only under the placeholder serial.
						if (var == 500 && !placeholder)
						{
							return Error(sn, tid, "402", "0");
						}
						Set(var, a[a.Length - 1]);
						return head + "|" + Get(var);
					}
				case 1: // Measure |mask|count|isTemp
					return MeasureFrame(1, sn, tid, ParseInt(a, 0, AngleBits));
				case 2: // Measure (1130) |mask
					return MeasureFrame(2, sn, tid, ParseInt(a, 0, AngleBits));
				case 4: // ADC |mask|count|isTemp
					return Adc(head, ParseInt(a, 0, AngleBits));
				case 36: // temperature
					return head + "|" + Tenths(Temperature);
				case 60: // GetEvent -> measure requested, on standard
					{
						string r = head + "|" + (MeasureRequested ? "1" : "0") + "|" + (OnStandard ? "1" : "0");
						MeasureRequested = false;
						return r;
					}
				case 28: // on standard
					return head + "|" + (OnStandard ? "1" : "0");
				case 72: // calibrate 1110/1120 |mask|is2nd|target(tenths of GU)
				case 70: // calibrate 1130 |mask|is2nd|target(GU)
					return Calibrate(op, head, sn, tid, a);
				case 78: // accept calibration (1130) |mask|accept
					Set(504, "0");
					return head + "|" + ParseInt(a, 1, 0).ToString(Inv);
				case 80: // set date/time |yy|mm|dd|hh|mi|ss
					mClockOffset = DateTime.Now - new DateTime(2000 + ParseInt(a, 0, 0), ParseInt(a, 1, 1), ParseInt(a, 2, 1),
						ParseInt(a, 3, 0), ParseInt(a, 4, 0), ParseInt(a, 5, 0));
					return head;
				case 84: // get date/time
					{
						DateTime t = DateTime.Now - mClockOffset;
						return head + "|" + (t.Year % 100) + "|" + t.Month + "|" + t.Day + "|" + t.Hour + "|" + t.Minute + "|" + t.Second;
					}
				case 105: // role login (1130) |role|password
					{
						int role = Array.IndexOf(RoleNames, a.Length > 0 ? a[0] : "");
						string psw;
						if (role == 0 || (role > 0 && mRolePasswords.TryGetValue(role, out psw) && a.Length > 1 && a[1] == psw))
						{
							Role = role;
							return head + "|" + RoleNames[role];
						}
						return Error(sn, tid, "402", "0");
					}
				case 6: // auto-send (1130) |enable+mask+temp
					Set(507, a.Length > 0 ? a[0] : "0");
					return head + "|" + Get(507);
				case 31: // measure mode (1130)
					return head + "|" + Get(509);
				case 92: // file transfer |path  (then the file in 64-byte packets), or calibration data |bin|var
					if (a.Length == 1)
					{
						byte[] file = FileFor(a[0]);
						if (file == null || file.Length == 0)
						{
							return head + "|-3";
						}
						mPendingFile = file;
						return head + "|" + file.Length.ToString(Inv);
					}
					goto case 97;
				case 97: // geometry data |bin|var
					{
						int key = AngleArrayKey(op, a);
						return key < 0 ? Error(sn, tid, "1", "0") : head + "|" + Get(key);
					}
				case 91: // set calibration data |bin|var|val
				case 98: // set geometry data |bin|var|val
					{
						int key = AngleArrayKey(op, a);
						if (key < 0 || a.Length < 3)
						{
							return Error(sn, tid, "1", "0");
						}
						Set(key, a[2]);
						return head + "|" + a[2];
					}
				case 88: // fill FRAM |start|count|char
					{
						int start = int.Parse(a[0], Inv), count = int.Parse(a[1], Inv);
						byte fill = a.Length > 2 && a[2].Length > 0 ? (byte)a[2][0] : (byte)0;
						for (int i = start; i < start + count && i < mFram.Length; i++)
						{
							mFram[i] = fill;
						}
						return head + "|" + a[0];
					}
				case 76: // language block |start|length, the data follows raw in 64-byte packets
					mIncomingStart = int.Parse(a[0], Inv);
					mIncomingLength = int.Parse(a[1], Inv);
					return head + "|" + a[0];
				case 96: // language essentials of a block |block: its first three strings (name, id, version)
					{
						int start = LanguageStart + int.Parse(a[0], Inv) * LanguageBlockSize;
						string[] strings = Encoding.UTF8.GetString(mFram, start, LanguageBlockSize).Split('\0');
						return head + "|" + strings[0] + "|" + (strings.Length > 1 ? strings[1] : "") + "|" + (strings.Length > 2 ? strings[2] : "");
					}
				case 111: // user role (1130)
					return head + "|" + RoleNames[Role];
				case 112: // reset user role (1130)
					Role = 0;
					return head + "|0";
				default: // LEDs (40/44/48/52), counters (32), DAC reset (68)
					return head + (a.Length > 0 ? "|" + a[0] : "");
			}
		}

		private TimeSpan mClockOffset = TimeSpan.Zero;

		private bool HasRights(int op)
		{
			int need = AdminOps.Contains(op) ? 3 : PowerUserOps.Contains(op) ? 2 : CalUserOps.Contains(op) ? 1 : 0;
			return Role >= need;
		}

		private static int ParseVar(string[] a)
		{
			int v;
			return (a.Length > 0 && int.TryParse(a[0], NumberStyles.Integer, Inv, out v)) ? v : -1;
		}

		/// <summary>
		/// The 1130 keeps calibration data (read 92, written 91) and geometry data (read 97,
		/// written 98) per angle: |bin|var.
		/// </summary>
		private int AngleArrayKey(int op, string[] a)
		{
			int bit = ParseInt(a, 0, 0);
			int var = ParseInt(a, 1, -1);
			if (var < 0 || (bit & AngleBits) == 0)
			{
				return -1;
			}
			int group = (op == 91 || op == 92) ? 92 : 97;
			return group * 1000000 + bit * 10000 + var;
		}

		/// <summary>Angle data lives at base + k, bases 100/200/300 for the bits 1/2/4.</summary>
		private static int AngleVar(int bit, int var)
		{
			int k = var % 100;
			int b = bit == 1 ? 100 : bit == 2 ? 200 : 300;
			return var < 400 ? b + k : var;
		}

		private static int ParseInt(string[] a, int i, int dflt)
		{
			int v;
			return (a.Length > i && int.TryParse(a[i], NumberStyles.Integer, Inv, out v)) ? v : dflt;
		}

		private static string Tenths(double v)
		{
			return ((int)Math.Round(v * 10)).ToString(Inv);
		}

		/// <summary>
		/// Op 1: [3],[5],[7] values in tenths of GU (-1 not measured), [4],[6],[8] status (-2 overflow), [9] count,
		/// [10] temperature x10. Op 2 (1130): [3] mask, then value and unit for each set bit.
		/// </summary>
		private string MeasureFrame(int op, string sn, string tid, int mask)
		{
			var sb = new StringBuilder();
			sb.Append(op).Append('|').Append(sn).Append('|').Append(tid);
			mask &= AngleBits;
			if (op == 1)
			{
				for (int i = 0; i < 3; i++)
				{
					bool on = (mask & (1 << i)) != 0;
					bool over = on && Overflow[i];
					// value -1: angle not measured; -2 (value and status): overflow
					sb.Append('|').Append(over ? "-2" : on ? Tenths(Values[i] * Tuning(i)) : "-1");
					sb.Append('|').Append(over ? "-2" : "0");
				}
				sb.Append("|1|").Append(Tenths(Temperature));
			}
			else
			{
				sb.Append('|').Append(mask.ToString(Inv));
				for (int i = 0; i < 3; i++)
				{
					if ((mask & (1 << i)) != 0)
					{
						sb.Append('|').Append(Overflow[i] ? "-2" : Values[i].ToString("F1", Inv)).Append("|GU");
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Factory calibration tunes the 1120's reading by its LED setting (base + 33) and the
		/// 1110's by its amplifier gain (base + 40): the reading scales with it against the setting
		/// the head left the factory with (at that setting, or unset, as is).
		/// </summary>
		private double Tuning(int i)
		{
			int s;
			int.TryParse(Get(TuningVar(i)), NumberStyles.Integer, Inv, out s);
			return s > 0 && mFactoryTuning[i] > 0 ? (double)s / mFactoryTuning[i] : 1;
		}

		private int TuningVar(int i)
		{
			return (i + 1) * 100 + (Model == "1110" ? 40 : 33);
		}

		private string Adc(string head, int mask)
		{
			var sb = new StringBuilder(head);
			for (int i = 0; i < 3; i++)
			{
				bool on = (mask & AngleBits & (1 << i)) != 0;
				// raw counts grow with the reading
				sb.Append('|').Append(on ? ((int)(Values[i] * 300 + 1000)).ToString(Inv) : "0");
			}
			sb.Append('|').Append(Tenths(Temperature));
			return sb.ToString();
		}

		/// <summary>
		/// The head compares its current reading with the target and answers the deviation x10000
		/// in [3]; afterwards it reads the target. Off the standard it refuses with 1900|10.
		/// </summary>
		private string Calibrate(int op, string head, string sn, string tid, string[] a)
		{
			if (!OnStandard)
			{
				return Error(sn, tid, "1900", "10");
			}
			int mask = ParseInt(a, 0, 0) & AngleBits;
			int i = mask == 2 ? 1 : mask == 4 ? 2 : 0;
			// Both calibrations send the standard's value; the 1130 sends 0 for its own standard,
			// then the head keeps its reading.
			double t;
			double.TryParse(a.Length > 2 ? a[2] : "0", NumberStyles.Float, Inv, out t);
			double target = t > 0 ? (op == 72 ? t / 10 : t) : Values[i];
			double deviation = Values[i] - target;
			int b = AngleVar(1 << i, 100);
			int count;
			int.TryParse(Get(b + 24), out count);
			Set(b + 24, (count + 1).ToString(Inv));
			Set(b + 23, ((long)Math.Round(target > 0 && Values[i] > 0 ? 10000 * target / Values[i] : 10000)).ToString(Inv));
			Set(b + 7, Tenths(Temperature));
			Values[i] = target;
			Set(504, op == 70 ? "1" : "0");
			return head + "|" + ((long)Math.Round(deviation * 10000)).ToString(Inv);
		}

		private static string Error(string sn, string tid, string code, string detail)
		{
			return ErrorOp + "|" + sn + "|" + tid + "|" + code + "|" + detail;
		}
	}
}
