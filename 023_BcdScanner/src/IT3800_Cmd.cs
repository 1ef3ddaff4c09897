using System;
using System.IO;
using System.Text;
using System.Threading;

using static WindowsControlLibrary.Globalization.Sprachtools;
using WindowsControlLibrary.Interfaces;

namespace BcdScanner
{
    /// <summary>
    /// One command exchange with the IT3800. Status 0 means waiting for the echo, 1 means the
    /// three-character tag was echoed, and 2 means the full echo was seen. 3 is ACK, -1 is NAK or
    /// ENQ, -2 is a timeout, and -100 means another exchange is still running.
    /// </summary>
    public class IT3800_Cmd : ICodeScanner_1D_2D_Cmd
    {
        private int len;
        private byte[] ba;
        private string tag;
        private string data;
        private string subtag;
        private readonly IT3800 term;
        private readonly int Timeout = 100;
        private volatile int status;
        private readonly MemoryStream ms = new MemoryStream();
        private char storage = '\0';
        private byte old_c = 0;

        /// <summary>
        /// Resets all state. Send calls it, so one object can run several commands one after
        /// another.
        /// </summary>
        public void Init()
        {
            ms.SetLength(0);
            ba = null;
            tag = "";
            data = "";
            subtag = "";
            storage = '\0';
            status = 0;
            old_c = 0;
            len = 0;
        }

        /// <summary>
        /// Creates a command for the given scanner
        /// </summary>
        /// <param name="bterm"> scanner </param>
        internal IT3800_Cmd(IT3800 bterm)
        {
            ((ICodeScanner_1D_2D_Cmd)this).Init();
            term = bterm;
        }

        /// <summary>
        /// Sends a command and waits for the reply
        /// </summary>
        /// <param name="Cmd"> command </param>
        /// <param name="Data"> additional data </param>
        /// <returns> status of the operation </returns>
        public int Send(String Cmd, String Data)
        {
            return this.Send(Cmd, Data, '!', true);
        }

        /// <summary>
        /// Sends a command with the given storage and waits for the reply
        /// </summary>
        /// <param name="Cmd"> command </param>
        /// <param name="Data"> additional data </param>
        /// <param name="Storage"> storage ('.' or '!') </param>
        /// <returns> status of the operation </returns>
        public int Send(String Cmd, String Data, char Storage)
        {
            return Send(Cmd, Data, Storage, true);
        }

        /// <summary>
        /// Sends a command without waiting for the reply
        /// </summary>
        /// <param name="Cmd"> command </param>
        /// <param name="Data"> additional data </param>
        public void SendAsync(String Cmd, String Data)
        {
            this.Send(Cmd, Data, '!', false);
        }

        /// <summary>
        /// Sends a command with the given storage without waiting for the reply
        /// </summary>
        /// <param name="Cmd"> command </param>
        /// <param name="Data"> additional data </param>
        /// <param name="Storage"> storage ('.' or '!') </param>
        public void SendAsync(String Cmd, String Data, char Storage)
        {
            this.Send(Cmd, Data, Storage, false);
        }

        private int Send(string Cmd, string Data, char Storage, bool bSync)
        {
            // Status 1 or 2 means an echo is still being matched, so nothing is sent.
            if ((status == 1) || (status == 2))
                return -100;

            ((ICodeScanner_1D_2D_Cmd)this).Init();

            String tag = Cmd.ToUpper();
            // A three-character command is sent as a bare tag. A six-character one is split into
            // tag and subtag, e.g. "BEPLVL" into "BEP" and "LVL".
            if (tag.Length == 3)
            {
                this.tag = tag;
                subtag = null;
            }
            else if (tag.Length == 6)
            {
                this.tag = tag.Substring(0, 3);
                subtag = tag.Substring(3, 3);
            }
            else throw new Exception(Translate("Das Kommando '{0}' hat eine falsche Länge.", Cmd));

            if (string.IsNullOrEmpty(Data) == true)
                data = null;
            else
            {
                data = Data;
                tag += data;
            }

            // The reply must end with this storage character, so anything other than '.' or '!' is
            // replaced by '!'.
            if (Storage != '.' && Storage != '!')
                Storage = '!';

            storage = Storage;
            tag += storage.ToString();

            byte[] ar = Encoding.Default.GetBytes(tag);

            len = ar.Length;
            // Example: Send("BEPLVL", "0") frames SYN, 'M', CR and "BEPLVL0!", 11 bytes in all.
            ba = new byte[len + 3];
            ba[0] = 0x16;
            ba[1] = 0x4D;
            ba[2] = 0x0D;
            Array.Copy(ar, 0, ba, 3, len);

            // The handler is subscribed before sending so that no reply byte passes unseen. It is
            // removed again on completion or timeout.
            term.RxEventHandler -= new RxEvent(OnRxEvent);
            term.RxEventHandler += new RxEvent(OnRxEvent);
            term.Send(ba);

            if (bSync == true)
            {
                int t = 0;
                // 100 polls of 50 ms give about 5 seconds before -2.
                while ((this.status != 3) && (this.status != -1))
                {
                    Thread.Sleep(50);
                    if (++t > Timeout)
                    {
                        term.RxEventHandler -= new RxEvent(OnRxEvent);
                        this.status = -2;
                        break;
                    }
                }
                return this.status;
            }
            else
                return 0;
        }

        /// <summary>
        /// Status of the command
        /// </summary>
        public int Status
        {
            get { return status; }
        }

        /// <summary>
        /// Evaluates a received character
        /// </summary>
        /// <param name="c"> received character </param>
        private void OnRxEvent(byte c)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0}::OnRxEvent", this));
            ms.WriteByte(c);

            if (status < 2)
            {

                // The end of an earlier reply clears the buffer, so the echo is matched from its
                // first byte.
                if ((old_c == 0x06 || old_c == 0x15 || old_c == 0x05) && (c == 0x21 || c == 0x2e))  // ACK, NAK oder ENQ gefolgt von '!' oder '.'
                {
                    ms.SetLength(0);
                    status = 0;
                }
                else
                {

                    // Prüfe, ob der Empfangspuffer das gesendete Kommando enthält
                    long ms_size = ms.Position;


                    // The buffer is reset on every mismatch, so the three- and six-byte checks
                    // look at the start of a candidate echo.
                    if (ms_size == 3)
                    {
                        string rx_tag = Encoding.Default.GetString(ms.ToArray());
                        if (rx_tag.ToUpper() != tag)
                        {
                            ms.SetLength(0);
                            status = 0;
                        }
                        else status = subtag == null ? 2 : 1;
                    }
                    else if (subtag != null && ms_size == 6)
                    {
                        // Prüfe den Subtag
                        string rx_str = Encoding.Default.GetString(ms.ToArray());
                        if (rx_str.Substring(3, 3).ToUpper() != subtag)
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
                // ACK, NAK oder ENQ gefolgt vom Speicherzeichen beendet das Kommando
                if (old_c == 0x06 || old_c == 0x15 || old_c == 0x05)
                {
                    // Only the storage character sent with the command ends it. ACK gives 3; NAK
                    // or ENQ give -1.
                    if (c == storage)
                    {
                        term.RxEventHandler -= new RxEvent(OnRxEvent);
                        this.status = old_c == 0x06 ? 3 : -1;
                        System.Diagnostics.Trace.WriteLine(string.Format("[{0}] - {1}", this.status, Encoding.Default.GetString(ms.ToArray())), "** SCAN1");
                    }
                }
            }

            old_c = c;
        }
    }
}
