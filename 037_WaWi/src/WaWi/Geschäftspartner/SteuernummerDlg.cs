/*
 * Validates a tax number against a chosen tax office through the native ericapi.dll library when
 * the dialog is closed with OK. The constructor fills the office combo box from the Finanzaemter
 * table and keeps the entered number with a trailing NUL. FormClosing then starts a library
 * session, builds the library's combined number from the office key and the entered number, checks
 * it in two steps and shows either the success text or the library's error text in a message box.
 * EricPuffer wraps one native return buffer; it is read through Inhalt and released with Dispose
 * before EricBeende ends the session.
 */
using System;
using System.Runtime.InteropServices; // Für das .NET-Interop-Feature
using System.Windows.Forms;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
    public partial class SteuernummerDlg : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Every DllImport below takes its entry point from this library with Ansi marshalling and
        /// returns an int status or a native pointer.
        /// </summary>
        private const String DLL_NAME = "ericapi.dll";

        private String steuernummer;

        public SteuernummerDlg(String Steuernummer)
        {
            InitializeComponent();

            // Without a logged-in user there is no database connection, so the combo box stays
            // unfilled and steuernummer stays null; FormClosing only validates when an office is
            // selected.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            // Each entry shows the office name joined with its supplement and is keyed by BUFA_Nr,
            // the key FormClosing later reads through GetSelectedValueDBKey.
            cobFinanzamt.SetContent("Finanzaemter", User.Current.Datenbankverbindung, "Finanzaemter",
                                    "BUFA_Nr", "concat(finanzamtsname,' ',Ergaenzung_FAName)",
                                    "where   concat(finanzamtsname,', ',Ergaenzung_FAName) is not null");
            // Restricts the choice to an existing office, with no empty entry, no editing and no
            // adding.
            cobFinanzamt.AllowEmpty = false;
            cobFinanzamt.BearbeitenErlauben = false;
            cobFinanzamt.HinzufügenErlauben = false;

            // The appended terminator is removed again with TrimEnd before the number appears in
            // the success message.
            steuernummer = Steuernummer + "\0";
        }

        private void SteuernummerDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs only for OK with a selected office; e.Cancel is never set, so the dialog closes
            // whatever the check reports.
            if (DialogResult.OK == DialogResult && cobFinanzamt.SelectedIndex != -1)
            {
                String ExePfad = Application.StartupPath;
                String LogPfad = User.AppDataPath + "ELSTER" + @"\";
                // Must come before every other library call; the application folder is passed as
                // the plugin path and logs go to an ELSTER subfolder of the user's data path.
                EricInitialisiere(ExePfad, LogPfad);

                EricPuffer pufferStNr = new EricPuffer(); // Puffer für die Elstersteuernummer

                EricPuffer Fehlerpuffer = new EricPuffer(); // Puffer für Rückgabe von EricHoleFehlerText

                String bufaNr = cobFinanzamt.GetSelectedValueDBKey().ToString() + "\0";
                // The state number is the first two characters of the office key, e.g. key 1234
                // gives "12" plus terminator; the key needs at least two characters or Substring
                // throws.
                String landesNr = bufaNr.Substring(0, 2) + "\0";

                // Writes the combined number into the native buffer behind pufferStNr; any nonzero
                // result is an error code that EricHoleFehlerText turns into text.
                int returnValue1 = EricMakeElsterStnr(steuernummer, landesNr, bufaNr, pufferStNr.Handle);

                if (returnValue1 == 0) // EricMakeElsterStnr ok
                {
                    // Each check runs only if the one before it returned 0, and each reads the
                    // combined number fresh from the buffer through Inhalt.
                    int returnValue2 = EricPruefeBuFaNummer(pufferStNr.Inhalt);

                    if (returnValue2 == 0) // EricPruefeBuFaNummer ok
                    {
                        int returnValue3 = EricPruefeSteuernummer(pufferStNr.Inhalt);

                        if (returnValue3 == 0) // EricPruefeSteuernummer ok
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Die Elstersteuernummer: {0},\ndie Bundesfinanzamtnummer: {1}\nund die Steuernummer: {2}\nsind korrekt.", pufferStNr.Inhalt.TrimEnd(new char[] { '\0' }),
                                                                                        bufaNr.TrimEnd(new char[] { '\0' }),
                                                                                        steuernummer.TrimEnd(new char[] { '\0' })), Sprachtools.Translate("Steuernummervalidierung korrekt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // The error text is written into Fehlerpuffer's native buffer and then
                            // decoded as UTF-8 for display.
                            EricHoleFehlerText(returnValue3, Fehlerpuffer.Handle);
                            MessageBox.Show(this, Sprachtools.Translate("Fehlercode: {0}, {1}", returnValue3.ToString(), EricPuffer.DekodiereUTF8(Fehlerpuffer.Inhalt)), Sprachtools.Translate("Fehler bei der Validierung der BuFa-Nummer."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        EricHoleFehlerText(returnValue2, Fehlerpuffer.Handle);
                        MessageBox.Show(this, Sprachtools.Translate("Fehlercode: {0}, {1}", returnValue2.ToString(), EricPuffer.DekodiereUTF8(Fehlerpuffer.Inhalt)), Sprachtools.Translate("Fehler bei der Validierung der BuFa-Nummer."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    EricHoleFehlerText(returnValue1, Fehlerpuffer.Handle);
                    MessageBox.Show(this, Sprachtools.Translate("Fehlercode: {0}, {1}", returnValue1.ToString(), EricPuffer.DekodiereUTF8(Fehlerpuffer.Inhalt)), Sprachtools.Translate("Fehler bei der Steuernummerprüfung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Both buffers are released after their last read and before EricBeende, which
                // closes the session opened by EricInitialisiere.
                pufferStNr.Dispose();
                Fehlerpuffer.Dispose();

                try
                {
                    // A failure while ending the session is shown as a notification instead of
                    // escaping from FormClosing.
                    EricBeende();
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex.Message);
                }
            }
        }

        [DllImport(DLL_NAME, EntryPoint = "EricBeende", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int EricBeende();

        [DllImport(DLL_NAME, EntryPoint = "EricPruefeBuFaNummer", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricPruefeBuFaNummer([MarshalAs(UnmanagedType.LPStr)]String Steuernummer);

        /// <summary>
        /// Gibt den dekodierten Fehlertext
        /// zur Verfügung. Als Puffer wird der
        /// Handle zum Puffer erwartet.
        /// </summary>
        [DllImport(DLL_NAME, EntryPoint = "EricHoleFehlerText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricHoleFehlerText(int Fehlerkode, IntPtr RueckgabePuffer);

        [DllImport(DLL_NAME, EntryPoint = "EricInitialisiere", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int EricInitialisiere([MarshalAs(UnmanagedType.LPStr)] String PluginPfad,
                                                    [MarshalAs(UnmanagedType.LPStr)] String LogPfad);

        [DllImport(DLL_NAME, EntryPoint = "EricMakeElsterStnr", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricMakeElsterStnr([MarshalAs(UnmanagedType.LPStr)]String SteuernBescheid,
                                                    [MarshalAs(UnmanagedType.LPStr)]String Landesnr,
                                                    [MarshalAs(UnmanagedType.LPStr)]String Bundesfinanzamtsnt,
                                                    IntPtr SteuernrPuffer);

        [DllImport(DLL_NAME, EntryPoint = "EricPruefeSteuernummer", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricPruefeSteuernummer([MarshalAs(UnmanagedType.LPStr)]String Steuernummer);

        [DllImport(DLL_NAME, EntryPoint = "EricRueckgabepufferErzeugen", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr EricRueckgabepufferErzeugen();

        [DllImport(DLL_NAME, EntryPoint = "EricRueckgabepufferFreigeben", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricRueckgabepufferFreigeben(IntPtr Handle);

        [DllImport(DLL_NAME, EntryPoint = "EricRueckgabepufferInhalt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr EricRueckgabepufferInhalt(IntPtr Handle);

        [DllImport(DLL_NAME, EntryPoint = "EricRueckgabepufferLaenge", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricRueckgabepufferLaenge(IntPtr Handle);
    }

    /// <summary>
    /// Pairs one native return buffer with its handle: the constructor creates it, library calls
    /// fill it through Handle, Inhalt reads it and Dispose releases it.
    /// </summary>
    internal class EricPuffer
    {
        private String inhalt;

        /// <summary>
        /// Holds the status that EricRueckgabepufferFreigeben returned in Dispose.
        /// </summary>
        public int Fehler;

        public EricPuffer()
        {
            Handle = SteuernummerDlg.EricRueckgabepufferErzeugen();
        }

        public IntPtr Handle
        {
            get;
            set;
        }

        public String Inhalt
        {
            get
            {
                // Reads the native content anew on every get, so it reflects the last library call
                // that wrote to the buffer; the setter changes only the cached field, not the
                // native buffer.
                inhalt = Marshal.PtrToStringAnsi(SteuernummerDlg.EricRueckgabepufferInhalt(Handle));
                return inhalt;
            }
            set
            {
                inhalt = value;
            }
        }

        /// <summary>
        /// Not tied to IDisposable, so callers must call it explicitly once they have finished
        /// reading the buffer.
        /// </summary>
        public void Dispose()
        {
            Fehler = SteuernummerDlg.EricRueckgabepufferFreigeben(Handle);
        }

        /// <summary>
        /// PtrToStringAnsi decoded the native bytes with the ANSI code page; encoding with
        /// Encoding.Default recovers those bytes only when it uses that same code page, and they
        /// are then read as UTF-8.
        /// </summary>
        public static String DekodiereUTF8(String Zeichenkette)
        {
            Byte[] encodedBytes = Encoding.Default.GetBytes(Zeichenkette);
            Zeichenkette = Encoding.UTF8.GetString(encodedBytes);
            return Zeichenkette;
        }
    }
}
