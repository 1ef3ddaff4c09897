/*
 * Drives a serial barcode scanner on a named COM port. The constructor allows only one live object
 * at a time and hooks the class's own byte-level receive event to a frame assembler. Init opens
 * the port at 9600 baud, 7 data bits, even parity and one stop bit. Customize then pushes beeper,
 * trigger, suffix and symbology settings read from the current user's registry, so Init has to
 * succeed first: NewCommand returns null while the port is offline. Each setting goes through an
 * IT3800_Cmd, which subscribes to the same RxEventHandler and waits for the acknowledgement, so
 * every received byte reaches both the pending command and the frame assembler. The assembler
 * drops buffered text that ends a command acknowledgement and hands everything before a CR LF to
 * the parent as one scanned string.
 */
using System;
using System.IO;
using System.Text;

using WindowsControlLibrary.Benutzerverwaltung;

using static WindowsControlLibrary.Globalization.Sprachtools;
using WindowsControlLibrary.Interfaces;

namespace BcdScanner
{
    public class IT3800 : CommBase, ICodeScanner_1D_2D
    {
        /// <summary>
        /// Holds the live scanner; while it is set, the constructor refuses to build a second
        /// object.
        /// </summary>
        private static IT3800 instance = null;
        private readonly string port;
        /// <summary>
        /// Static, so every IT3800 shares these port settings; Init fills them and the CommSettings
        /// override returns them.
        /// </summary>
        internal static CommBaseSettings settings = new CommBaseSettings();
        private readonly MemoryStream ms = new MemoryStream();
        /// <summary>
        /// Previous received byte, kept so two-byte markers such as CR LF can be recognised.
        /// </summary>
        private byte old_c = 0;
        public event RxEvent RxEventHandler;
        /// <summary>
        /// Set only after Customize has had every setting acknowledged, so a failed run repeats the
        /// whole sequence on the next call.
        /// </summary>
        private bool customized = false;
        private readonly ICodeScanner_1D_2D parent;
        
        public event RxDataEvent RxDataEventHandler;

        /// <summary>Constructor IT3800
        /// Only one instance may exist
        /// </summary>
        /// <param name="Port"> name of the COM port </param>
        public IT3800(string Port, ICodeScanner_1D_2D Parent)
        {
            System.Diagnostics.Trace.WriteLine("ctor", "IT3800");
            if (instance != null)
            {
                throw new Exception(Translate("Es existiert bereits ein Scannerobjekt."));
            }
            port = Port;
            parent = Parent;
            instance = this;
            // Routes each byte raised by OnRxChar into the frame assembler; command objects add
            // their own handlers to the same event.
            this.RxEventHandler += new RxEvent(this.BaseTerm2_RxEventHandler);
        }

        // Destruktor: schließt die Schnittstelle
        ~IT3800()
        {
            System.Diagnostics.Trace.WriteLine("dtor", "IT3800");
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
                s.dataBits = 7;
                s.parity = Parity.even;
                s.stopBits = StopBits.one;
                // The \\.\ prefix names the port in the Win32 device namespace, e.g. "COM3"
                // becomes \\.\COM3.
                s.port = @"\\.\" + this.port;
                settings = s;
                if (Open() == false)
                {
                    System.Diagnostics.Trace.WriteLine("Fehler beim Öffnen der COM-Schnittstelle", "IT3800");
                    return 0;
                }

                // Builds the short trace form of the settings; Parity.even gives "E", so the trace
                // shows 7E followed by the stop-bit digit.
                string parity = s.parity.ToString().Substring(0, 1).ToUpper();
                string stop = ((int)s.stopBits + 1).ToString();
                System.Diagnostics.Trace.WriteLine(string.Format("Init Done ({0}, {1}, {2}{3}{4})",
                    s.port, s.baudRate, s.dataBits, parity, stop), "IT3800");
                // The replies are not checked; Init reports success once the port is open.
                ICodeScanner_1D_2D_Cmd Cmd = NewCommand();
                Cmd.Send("BEPLVL", "0");
                Cmd.Send("BEPLVL", "0");
                return 1;
            }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine(e.Message, "IT3800"); };
            return 0;
        }


        public int Customize()
        {
            if (customized) return 1;
            ICodeScanner_1D_2D_Cmd scanCmd = NewCommand();
            bool manual = false;
            string beeper = "";
            // CreateSubKey opens the key or creates it, so the reads also work when the key does
            // not exist yet.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(User.Current.RegistryBasePath + "\\Barcode Scanner"))
            {
                try
                {
                    beeper = key.GetValue("Beeper", "S1").ToString();
                    manual = key.GetValue("Manual", "0").ToString() == "1";
                    // A missing Beeper value reads as "S1", but a stored value shorter than two
                    // characters is replaced by "N3" and written back, because the code below
                    // indexes two characters.
                    if (beeper.Length < 2)   // Default
                    {
                        beeper = "N3";
                        key.SetValue("Beeper", beeper);
                    }
                }
                catch
                {
                    beeper = "N3"; manual = false;
                }
            }

            // The first character selects BEPBIP: 'S' sends 1, anything else sends 0. Each Send
            // must return 3, the acknowledged status, or Customize stops with 0.
            if (beeper[0] == 'S')
            {
                if (scanCmd.Send("BEPBIP", "1") != 3) return 0;
            }
            else
            {
                if (scanCmd.Send("BEPBIP", "0") != 3) return 0;
            }

            // The second character is the BEPLVL level, forced to '3' outside '0'..'3'; e.g. "S1"
            // gives BEPBIP 1 and level 1, while "Sx" gives level 3.
            char c = beeper[1];
            if (c < '0' || c > '3') c = '3';
            if (scanCmd.Send("BEPLVL", c.ToString()) != 3) return 0;

            // Manual=1 sends TRGMOD 0, anything else sends TRGMOD 1.
            if (manual)
            { if (scanCmd.Send("TRGMOD", "0") != 3) return 0; }
            else
            { if (scanCmd.Send("TRGMOD", "1") != 3) return 0; }

            // Empty data means only the tag and storage character are sent.
            if (scanCmd.Send("PRECA2", "") != 3) return 0;
            if (scanCmd.Send("SUFCA2", "") != 3) return 0;
            if (scanCmd.Send("SUFBK2", "990D0A") != 3) return 0;  // CR LF

            // Everything is disabled first, so only the three symbologies enabled next stay
            // active.
            if (this.EnableCode("ALL", false) != 3) return 0;  // Alle Symbole disable
            if (this.EnableCode("C39", true) != 3) return 0;  // C39 enable
            if (this.EnableCode("128", true) != 3) return 0;  // Code 128 enable
            if (this.EnableCode("CBR", true) != 3) return 0;  // Codabar enable

            customized = true;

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
            // Returns null while offline, so callers that use the result directly need a
            // successful Init first.
            if (Online == false)
                return null;
            else
                return new IT3800_Cmd(this);
        }


        /// <summary>
        /// Enables or disables a symbology
        /// </summary>
        /// <param name="Symbol"> symbology tag </param>
        /// <param name="Enabled"> true to enable, false to disable </param>
        /// <returns>3 - success, -1 - rejected, -2 - timeout</returns>
        public int EnableCode(string Symbol, bool Enabled)
        {
            IT3800_Cmd scanCmd = new IT3800_Cmd(this);
            string tag = "";
            // Three-letter names get ENA appended, e.g. "C39" becomes "C39ENA"; six-character tags
            // pass unchanged. IT3800_Cmd accepts only 3- or 6-character commands and throws for
            // any other length.
            if (Symbol.Length != 6)
                tag = Symbol + "ENA";
            else
                tag = Symbol;
            return scanCmd.Send(tag, Enabled ? "1" : "0");
        }

        /// <summary>
        /// Handles a received character and passes it to RxEventHandler
        /// </summary>
        /// <param name="c"> received character </param>
        protected override void OnRxChar(byte c)
        {
            string s = Convert.ToString(c);
            // Printable bytes are traced as decimal plus character; control bytes and space are
            // traced as hex.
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

            // Raising the event feeds the frame assembler and any IT3800_Cmd waiting for its
            // reply.
            if (RxEventHandler != null) RxEventHandler(c);
        }

        private void BaseTerm2_RxEventHandler(byte c)
        {
            ms.WriteByte(c);

            // This pair ends a command acknowledgement, so the buffer held reply text rather than
            // a scan and is discarded.
            if ((old_c == 0x06 || old_c == 0x15 || old_c == 0x05) && (c == 0x21 || c == 0x2e))  // ACK, NAK oder ENQ gefolgt von '!' oder '.'
                ms.SetLength(0);
            else if (old_c == 0x0D && c == 0x0A)
            {
                // Cuts the trailing CR LF; e.g. "1234" CR LF leaves four bytes and the reply
                // "1234". A bare CR LF yields an empty string.
                ms.SetLength(ms.Position - 2);

                String reply = Encoding.Default.GetString(ms.ToArray());

                // Scans go straight to the parent object, not through RxDataEventHandler.
                parent.OnRxDataEvent(reply);
                System.Diagnostics.Trace.WriteLine(reply, "<<BINGO>>");

                // Clearing also rewinds the position to 0, which the next frame's trimming relies
                // on.
                ms.SetLength(0);
            }

            old_c = c;
        }

        /// <summary>
        /// Left empty because this object forwards its scans to parent instead of receiving them.
        /// </summary>
        void ICodeScanner_1D_2D.OnRxDataEvent(string S)
        {
        }
    }
}
