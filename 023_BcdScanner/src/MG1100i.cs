/*
 * Drives a second kind of serial barcode scanner with the same single-instance and receive pattern
 * as IT3800. Init opens the port at 9600 baud, 8 data bits, no parity and one stop bit, then sends
 * one start command. Customize and EnableCode only return fixed values and send nothing. Each
 * received byte is raised through RxEventHandler into a frame assembler, which collects bytes
 * until CR LF or ETX EOT arrives. It then strips a leading marker character, or Codabar start and
 * stop characters behind a '%', before passing the text to the parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using WindowsControlLibrary.Benutzerverwaltung;

using static WindowsControlLibrary.Globalization.Sprachtools;
using WindowsControlLibrary.Interfaces;

namespace BcdScanner
{
    public class MG1100i : CommBase, ICodeScanner_1D_2D
    {
        /// <summary>
        /// Holds the live scanner; while it is set, the constructor refuses a second object.
        /// </summary>
        private static MG1100i instance = null;
        private readonly string port;
        internal static CommBaseSettings settings = new CommBaseSettings();
        private readonly MemoryStream ms = new MemoryStream();
        private byte old_c = 0;
        public event RxEvent RxEventHandler;

        private readonly ICodeScanner_1D_2D parent;
        /// <summary>
        /// Codabar start/stop characters in lower case; the frame assembler compares against a
        /// lowered copy, so 'A' to 'D' match too.
        /// </summary>
        private static readonly List<char> codabarStartStopCodes = new List<char>() { 'a', 'b', 'c', 'd' };
        public event RxDataEvent RxDataEventHandler;

        /// <summary>Constructor MG1100i
        /// Only one instance may exist
        /// </summary>
        /// <param name="Port"> name of the COM port </param>
        public MG1100i(string Port, ICodeScanner_1D_2D Parent)
        {
            System.Diagnostics.Trace.WriteLine("ctor", "MG1100i");
            if (instance != null)
            {
                throw new Exception(Translate("Es existiert bereits ein Scannerobjekt."));
            }
            port = Port;
            parent = Parent;
            instance = this;
            // Connects each received byte to the frame assembler.
            this.RxEventHandler += new RxEvent(this.BaseTerm2_RxEventHandler);
        }

        // Destruktor: schließt die Schnittstelle
        ~MG1100i()
        {
            System.Diagnostics.Trace.WriteLine("dtor", "MG1100i");
            try { Close(); }
            catch { }
        }

        /// <summary> Opens and configures the COM port
        /// </summary>
        /// <returns>1 - success, 0 - failure</returns>
        public int Init()
        {
            try
            {
                CommBaseSettings s = settings;
                s.baudRate = 9600;
                // 8 data bits and no parity, unlike the 7E1 used by IT3800.
                s.dataBits = 8;
                s.parity = Parity.none;
                s.stopBits = StopBits.one;
                s.port = @"\\.\" + this.port;
                settings = s;
                if (Open() == false)
                {
                    System.Diagnostics.Trace.WriteLine("Fehler beim Öffnen der COM-Schnittstelle", "MG1100i");
                    return 0;
                }

                string parity = s.parity.ToString().Substring(0, 1).ToUpper();
                string stop = ((int)s.stopBits + 1).ToString();
                System.Diagnostics.Trace.WriteLine(string.Format("Init Done ({0}, {1}, {2}{3}{4})",
                    s.port, s.baudRate, s.dataBits, parity, stop), "MG1100i");

                // Sends "E" with no data through an MG1199i_Cmd and ignores the result. If
                // NewCommand returned null, the exception is caught and Init returns 0.
                this.NewCommand().Send("E", null);

                return 1;
            }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine(e.Message, "MG1100i"); }
            return 0;
        }


        /// <summary>
        /// Always succeeds without sending anything to the scanner.
        /// </summary>
        public int Customize()
        {
            // Nothing to do here
            return 1;
        }

        /// <summary>Overrides CommSettings
        /// </summary>
        /// <returns>The static CommBaseSettings</returns>
        protected override CommBase.CommBaseSettings CommSettings()
        {
            return settings;
        }

        /// <summary>
        /// Creates a new command object
        /// </summary>
        /// <returns>null if the port is not online</returns>
        public ICodeScanner_1D_2D_Cmd NewCommand()
        {
            if (Online == false)
                return null;
            else
                return new MG1199i_Cmd(this);
        }


        /// <summary>
        /// Enabling or disabling a symbology is not supported by this scanner
        /// </summary>
        /// <param name="Symbol"> symbology tag </param>
        /// <param name="Enabled"> true to enable, false to disable </param>
        /// <returns> always 0 </returns>
        public int EnableCode(string Symbol, bool Enabled)
        {
            // Always 0 for any input, which differs from the 3 that IT3800 returns on success.
            return 0;
        }

        /// <summary>
        /// Handles a received character and passes it to RxEventHandler
        /// </summary>
        /// <param name="c"> received character </param>
        protected override void OnRxChar(byte c)
        {
            string s = Convert.ToString(c);
            if (c > 32)
            {
                s += string.Format(" '{0}'", Convert.ToChar(c));
                System.Diagnostics.Trace.WriteLine(s, string.Format("{0}::OnRxChar", this));
            }
            else
            {
                System.Diagnostics.Trace.WriteLine(string.Format("0x{0:X2}", c),
                string.Format("{0}::OnRxChar", this));
            }

            if (RxEventHandler != null) RxEventHandler(c);
        }

        private void BaseTerm2_RxEventHandler(byte c)
        {
            ms.WriteByte(c);

            // Only these two terminator pairs end a frame; until one arrives, every byte,
            // including any command reply, stays in the buffer.
            if (old_c == 0x0D && c == 0x0A  // CR LF
             || old_c == 0x03 && c == 0x04) // ETX EOT
            {
                // Removes the two terminator bytes, whichever pair ended the frame.
                ms.SetLength(ms.Position - 2);

                string reply = Encoding.Default.GetString(ms.ToArray());
                // One leading '*', '&' or '#' is stripped, e.g. "*ABC" gives "ABC".
                if (reply.StartsWith("*") || reply.StartsWith("&") || reply.StartsWith("#"))
                    reply = reply.Substring(1, reply.Length - 1);
                else if (reply.StartsWith("%") && reply.Length > 3)
                {
                    // The check runs on a lowered copy, but the reply keeps its original case;
                    // e.g. "%A123B" has length 6, start 'a' and end 'b', so Substring(2, 3) gives
                    // "123". Without matching characters the '%' stays.
                    string lower = reply.ToLower();
                    char start = lower[1];
                    char end = lower[lower.Length - 1];
                    if (codabarStartStopCodes.Contains(start) && codabarStartStopCodes.Contains(end))
                        reply = reply.Substring(2, reply.Length - 1 - 2);
                }

                // Each finished frame goes to the parent, not through RxDataEventHandler.
                parent.OnRxDataEvent(reply);
                System.Diagnostics.Trace.WriteLine(reply, "<<BINGO>>");

                // Resets length and position so the next frame starts empty.
                ms.SetLength(0);
            }//End If

            old_c = c;
        }

        /// <summary>
        /// Left empty because scans are forwarded to parent instead.
        /// </summary>
        void ICodeScanner_1D_2D.OnRxDataEvent(string S)
        {
        }
    }
}
