/*
 * Sends one command string to the scanner and follows the reply byte by byte through a receive
 * event, exposing the outcome as a status code. Send resets the state, subscribes OnRxEvent and
 * writes the bytes. OnRxEvent buffers bytes, checks that the first three echo the tag, then waits
 * for ACK, NAK or ENQ followed by the storage character. Status values are 0 waiting, 1 tag
 * matched, 2 echo matched, 3 acknowledged, -1 refused and -2 timed out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using WindowsControlLibrary.Interfaces;

namespace BcdScanner
{
	public class MG1199i_Cmd : WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D_Cmd
	{
		/// <summary>
		/// Counts 50 ms polls, so a synchronous Send gives up after about five seconds.
		/// </summary>
		private readonly int Timeout = 100;
		private readonly MemoryStream ms = new MemoryStream();
		private           int         len;
		private           byte[]      ba;
		private           string      tag;
		private           string      data;
		private           string      subtag;
		private readonly  MG1100i     term;
		/// <summary>
		/// Volatile so the polling loop in Send sees the values OnRxEvent writes.
		/// </summary>
		private volatile  int         status;
		private           char        storage;
		private           byte        old_c;

		public void Init()
		{
			ms.SetLength(0);

			ba      = null;
			tag     = "";
			data    = "";
			subtag  = null;
			storage = (char)0;
			status  = 0;
			old_c   = 0;
			len     = 0;
		}

		internal MG1199i_Cmd(MG1100i bterm)
		{
			Init();
			term = bterm;
		}

		public int Send(string Cmd, string Data)
			{ return Send(Cmd, Data, '!', true); }

		public int Send(string Cmd, string Data, char Storage)
			{ return Send(Cmd, Data, Storage, true); }

		public void SendAsync(string Cmd, string Data)
			{       Send(Cmd, Data, '!', false); }

		public void SendAsync(string Cmd, string Data, char Storage)
			{       Send(Cmd, Data, Storage, false); }

		private int Send(string Cmd, string Data, char Storage, bool bSync)
		{
			// While an echo has matched but its reply hasn't ended, a new command is refused with
			// -100.
			if (status == 1 || status == 2)
			{
				return -100;
			}

			Init();

			storage = Storage;
			string cmd = Cmd;
			
			tag = cmd;
			if (String.IsNullOrEmpty(Data))
			{
				data = null;
			}
			else
			{
				data =  Data;
				cmd  += data;
			}
			
			byte[] ba = Encoding.Default.GetBytes(cmd);

			len = ba.Length;

			// Removing first keeps a single subscription however often Send runs.
			term.RxEventHandler -= OnRxEvent;
			term.RxEventHandler += OnRxEvent;
			
			term.Send(ba);

			if (bSync)
			{
				int timer = 0;
				while (status != 3 && status != -1)
				{
					Thread.Sleep(50);
					timer++;
					if (timer > Timeout)
					{
						term.RxEventHandler -= OnRxEvent;
						status              =  -2;
						break;
					}
				}

				return status;
			}

			// The async form returns at once, and the result is read later through Status.
			return 0;
		}
		
		public int Status { get { return status; } }
		
		private void OnRxEvent(byte c)
		{
			Trace.WriteLine(string.Format("{0}::OnRxEvent", this));
			ms.WriteByte(c);
			
			if (status < 2)
			{
				// A terminator pair seen before the echo matched drops the buffer, this byte
				// included, and restarts matching.
				if ((old_c == Ascii.ACK || old_c == Ascii.NAK || old_c == Ascii.ENQ) && (c == '!' || c == '.'))
				{
					ms.SetLength(0);
					status = 0;
				}
				else
				{
					long leng = ms.Position;
					if (leng == 3)
					{
						// For tag "C39", the received "c39" upper-cases to a match. Any mismatch
						// discards the three bytes.
						if (Encoding.Default.GetString(ms.ToArray()).ToUpper() != tag)
						{
							ms.SetLength(0);
							status = 0;
						}
						else
							status = subtag == null ? 2 : 1;
					}
					else if (subtag != null && leng == 6)
					{
						if (Encoding.Default.GetString(ms.ToArray()).Substring(3, 3).ToUpper() != subtag)
						{
							ms.SetLength(0);
							status = 0;
						}
						else
						{
							status = 2;
						}
					}
				}
			}
			else
			{
				if (old_c == Ascii.ACK || old_c == Ascii.NAK || old_c == Ascii.ENQ)
				{
					// With the default storage '!', ACK then '!' gives 3, and NAK or ENQ then '!'
					// gives -1. The handler then unsubscribes, so later bytes are ignored.
					if (c == storage)
					{
						term.RxEventHandler -= OnRxEvent;
						status              =  old_c == Ascii.ACK ? 3 : -1;

						Trace.WriteLine(string.Format("[{0}] - {1}", status, Encoding.Default.GetString(ms.ToArray())), "** SCAN1");
					}
				}
			}

			old_c = c;
		}
	}
}
