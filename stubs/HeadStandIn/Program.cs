// Stand-in for a measuring head attached over RS232, a CP2110 or CP210x bridge, or USB HID: it
// plays one head on a pty (made with socat) with the framing of the transport in use.
//
//   mono HeadStandIn.exe MODEL TRANSPORT PTY [STATEFILE] [--serial " 112000017"] [--hold APP_PTY] [--links l1,l2]
//
// MODEL 1110|1120|1130, TRANSPORT rs232|cp2110|cp210x|hid. STATEFILE holds control lines applied at
// start; the same lines are read from stdin while running (see Head.Control), each answered with
// "ok" on stdout. --hold keeps the program's end of the pty pair open so that socat stays up
// when the program closes and reopens its port; --links names symlinks that "unplug" removes and
// "plug" puts back. "ready" is printed once the pty is open. With HEAD_LOG set in the environment
// every request, answer and pushed frame is written to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace HeadStandIn
{
	public static class Program
	{
		private const int O_RDWR = 2;
		private const int O_NOCTTY = 0x100;

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr read(int fd, byte[] buf, IntPtr count);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr write(int fd, byte[] buf, IntPtr count);

		[DllImport("libc", SetLastError = true)]
		private static extern int symlink(string target, string linkpath);

		[DllImport("libc", SetLastError = true)]
		private static extern int readlink(string path, byte[] buf, IntPtr size);

		private static int mFd;
		private static string mTransport;
		private static Head mHead;
		private static byte[] mFile;
		private static int mFileOffset;
		private static int mIncoming;
		private static readonly object mWriteLock = new object();
		private static readonly Dictionary<string, string> mLinks = new Dictionary<string, string>();

		public static int Main(string[] args)
		{
			var pos = new List<string>();
			string serial = null, hold = null, links = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--serial") serial = args[++i];
				else if (args[i] == "--hold") hold = args[++i];
				else if (args[i] == "--links") links = args[++i];
				else pos.Add(args[i]);
			}
			if (pos.Count < 3 || Array.IndexOf(new[] { "1110", "1120", "1130" }, pos[0]) < 0
				|| Array.IndexOf(new[] { "rs232", "cp2110", "cp210x", "hid" }, pos[1]) < 0)
			{
				Console.Error.WriteLine("usage: HeadStandIn.exe 1110|1120|1130 rs232|cp2110|cp210x|hid PTY [STATEFILE] [--serial S] [--hold APP_PTY] [--links l1,l2]");
				return 2;
			}
			mHead = new Head(pos[0], serial);
			mTransport = pos[1];
			if (pos.Count > 3)
			{
				foreach (string line in File.ReadAllLines(pos[3]))
				{
					mHead.Control(line);
				}
			}
			if (links != null)
			{
				foreach (string l in links.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					mLinks[l] = ReadLink(l);
				}
			}
			mFd = open(pos[2], O_RDWR | O_NOCTTY);
			if (mFd < 0)
			{
				Console.Error.WriteLine("cannot open " + pos[2] + ": errno " + Marshal.GetLastWin32Error());
				return 1;
			}
			if (hold != null && open(hold, O_RDWR | O_NOCTTY) < 0)
			{
				Console.Error.WriteLine("cannot open " + hold + ": errno " + Marshal.GetLastWin32Error());
			}
			mHead.Push += frame => { Log("push " + frame); WriteReply(frame); };

			var io = new Thread(Serve) { IsBackground = true };
			io.Start();
			Console.WriteLine("ready");
			Console.Out.Flush();

			string ctl;
			while ((ctl = Console.In.ReadLine()) != null)
			{
				if (ctl.Trim() == "quit")
				{
					break;
				}
				string answer;
				try
				{
					answer = mHead.Control(ctl);
					if (ctl.Trim() == "unplug") Unlink();
					else if (ctl.Trim() == "plug") Relink();
				}
				catch (Exception e)
				{
					answer = "error " + e.Message;
				}
				Console.WriteLine(answer);
				Console.Out.Flush();
			}
			Relink();
			return 0;
		}

		private static void Log(string text)
		{
			if (Environment.GetEnvironmentVariable("HEAD_LOG") != null)
			{
				Console.Error.WriteLine("head: " + text);
			}
		}

		/// <summary>Reads requests with the transport's framing and answers each.</summary>
		private static void Serve()
		{
			var frame = new List<byte>();
			byte[] buf = new byte[256];
			while (true)
			{
				long n = (long)read(mFd, buf, (IntPtr)buf.Length);
				if (n <= 0)
				{
					// EIO while nobody holds the other end; wait for the program to open it
					Thread.Sleep(50);
					continue;
				}
				for (int i = 0; i < n; i++)
				{
					frame.Add(buf[i]);
					if (mIncoming > 0)
					{
						// language upload (op 76): the data comes raw, padded to 64-byte packets
						if (frame.Count == (mIncoming + 63) / 64 * 64)
						{
							mHead.Receive(frame.GetRange(0, mIncoming).ToArray());
							Log("received " + mIncoming + " bytes");
							mIncoming = 0;
							frame.Clear();
						}
						continue;
					}
					if (mFile != null)
					{
						// during a file transfer the program answers each packet with 2 bytes:
						// byte 0 = 0 more, 1 last
						if (frame.Count == 2)
						{
							bool more = frame[0] == 0 && mFileOffset < mFile.Length;
							frame.Clear();
							if (more)
							{
								SendFilePacket();
							}
							else
							{
								mFile = null;
							}
						}
						continue;
					}
					string request = null;
					if (mTransport == "rs232" || mTransport == "cp2110")
					{
						// the request ends with ':'
						if (buf[i] == (byte)':')
						{
							request = Text(frame, 0, frame.Count - 1);
							frame.Clear();
						}
					}
					else
					{
						// cp210x: 64 bytes NUL-padded; hid: 65-byte report, byte 0 = report id
						int size = mTransport == "hid" ? 65 : 64;
						if (frame.Count == size)
						{
							request = Text(frame, mTransport == "hid" ? 1 : 0, size - (mTransport == "hid" ? 1 : 0));
							frame.Clear();
						}
					}
					if (request != null)
					{
						string reply = mHead.Answer(request);
						Log(request + " -> " + (reply ?? "(silent)"));
						if (reply != null)
						{
							WriteReply(reply);
							mIncoming = mHead.TakeIncomingLength();
							mFile = mHead.TakePendingFile();
							mFileOffset = 0;
							if (mFile != null)
							{
								SendFilePacket();
							}
						}
					}
				}
			}
		}

		/// <summary>The next 64 bytes of the file being transferred, the last packet NUL-padded.</summary>
		private static void SendFilePacket()
		{
			byte[] packet = new byte[64];
			Array.Copy(mFile, mFileOffset, packet, 0, Math.Min(64, mFile.Length - mFileOffset));
			mFileOffset += 64;
			Log("file packet " + mFileOffset / 64);
			WriteRaw(packet);
		}

		private static string Text(List<byte> frame, int start, int count)
		{
			// NULs framing the text (the HID start/end marker, padding) are not part of it
			byte[] b = frame.GetRange(start, count).ToArray();
			Encoding enc = mHead.Is1130 ? Encoding.UTF8 : Encoding.ASCII;
			return enc.GetString(b).Trim('\0');
		}

		/// <summary>Every reply is 64 bytes NUL-padded; on HID a report id 0 goes in front.</summary>
		private static void WriteReply(string reply)
		{
			Encoding enc = mHead.Is1130 ? Encoding.UTF8 : Encoding.ASCII;
			byte[] text = enc.GetBytes(reply);
			int offset = mTransport == "hid" ? 1 : 0;
			byte[] frame = new byte[64 + offset];
			Array.Copy(text, 0, frame, offset, Math.Min(text.Length, 64));
			WriteRaw(frame);
		}

		private static void WriteRaw(byte[] frame)
		{
			lock (mWriteLock)
			{
				int done = 0;
				while (done < frame.Length)
				{
					byte[] rest = new byte[frame.Length - done];
					Array.Copy(frame, done, rest, 0, rest.Length);
					long w = (long)write(mFd, rest, (IntPtr)rest.Length);
					if (w <= 0)
					{
						return;
					}
					done += (int)w;
				}
			}
		}

		private static string ReadLink(string path)
		{
			byte[] b = new byte[4096];
			int n = readlink(path, b, (IntPtr)b.Length);
			return n > 0 ? Encoding.UTF8.GetString(b, 0, n) : null;
		}

		private static void Unlink()
		{
			foreach (string l in mLinks.Keys)
			{
				File.Delete(l);
			}
		}

		private static void Relink()
		{
			foreach (var l in mLinks)
			{
				if (l.Value != null && ReadLink(l.Key) == null)
				{
					symlink(l.Value, l.Key);
				}
			}
		}
	}
}
