/*
 * Declares static P/Invoke entry points into the native tm98 library, together with four default
 * data file names. All members are static, so callers reach them through the class name, and the
 * abstract modifier only stops the class itself from being instantiated. Every string argument is
 * marshaled by reference as a VB-style buffer, so the native code can write into the caller's
 * string and the change is copied back. For that reason, strings used as return buffers have to be
 * given enough length before the call. The code here does not enforce any order of calls, so
 * whatever sequence the library needs is left to the callers.
 */
using System.Runtime.InteropServices;

namespace PeriodenAbschluss
{
    /// <summary>
    /// The only state this type holds is the four file-name fields, and that state is shared by
    /// every user of the class.
    /// </summary>
    public abstract class TeleModul
    {
        /// <summary>
        /// These fields are public static and not readonly, so any code can reassign them and every
        /// later reader sees the new value. They hold bare file names with no directory part.
        /// </summary>
        public static string Key_FILE_NAME = "Key.dat";
        public static string UST_FILE_NAME = "Stduev_UVV.dat";
        public static string USTE_FILE_NAME = "Stduev_UVE.dat";
        public static string USTE_ERR_FILE_NAME = "Stduev_UVE_Error.dat";

        /// <summary>
        /// The constructor does nothing. Because the class is abstract, it can only run as part of
        /// constructing a derived class.
        /// </summary>
        public TeleModul()
        {
        }

        /// <summary>
        /// ExactSpelling makes the runtime look up exactly this entry name, without trying an A or
        /// W suffix. CharSet.Ansi converts strings to the ANSI code page, so characters outside it
        /// may not survive the round trip. SetLastError lets the caller read
        /// Marshal.GetLastWin32Error right after the call.
        /// </summary>
        [DllImport("tm98.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterFinanzamtNo(int ArtDerDatenuebergabe, [MarshalAs(UnmanagedType.VBByRefStr)]ref string LaenderOderOrte, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ElsterReturncode);
        /// <summary>
        /// Generierung der Elster-Stammdaten-Steuernummer
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterMakeElsterStnr([MarshalAs(UnmanagedType.VBByRefStr)] ref string SteuernBescheid, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Landesnr, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Bundesfinanzamtsnt, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ElsterSteuernr, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer);
        /// <summary>
        /// This is the only import that takes no arguments. Its result is a 16-bit short, unlike
        /// the int results of most other imports.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern short ElsterSetInitDefaults();
        /// <summary>
        /// The native side receives only the BufferSize number, so the caller has to keep it
        /// consistent with the length of the string passed as ReturnBuffer.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterGetPropertyDataHome([MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer, int BufferSize);
        /// <summary>
        /// The bool result is marshaled as a 4-byte Win32 BOOL by default, so any nonzero native
        /// value becomes true. Name and Value are by-ref buffers even though they look like inputs,
        /// so the native code is able to alter them.
        /// </summary>
        [DllImport("Tm98.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ElsterSetProperty([MarshalAs(UnmanagedType.VBByRefStr)] ref string Name, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Value);
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ElsterSetPropertyDataHome([MarshalAs(UnmanagedType.VBByRefStr)] ref string Value);
        /// <summary>
        /// Setzt den StammPfad fuer den Ausleseort der EricLibrary.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ElsterSetPropertyEricHome([MarshalAs(UnmanagedType.VBByRefStr)] ref string Value);
        /// <summary>
        /// This is another single-argument path setter, with the same by-ref string and bool result
        /// as the other SetProperty imports.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ElsterSetPropertyIniHome([MarshalAs(UnmanagedType.VBByRefStr)] ref string Value);
        /// <summary>
        /// Setzt den StammPfad für das Logverzeichnis.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ElsterSetPropertyLogHome([MarshalAs(UnmanagedType.VBByRefStr)] ref string Value);
        /// <summary>
        /// Setzt den StammPfad für das Temporaerverzeichnis
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ElsterSetPropertyTempHome([MarshalAs(UnmanagedType.VBByRefStr)] ref string Value);
        /// <summary>
        /// Key is a short, so an int value has to be narrowed before it is passed.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterInit(short Key, [MarshalAs(UnmanagedType.VBByRefStr)]ref string Value);
        /// <summary>
        /// Both strings are output buffers and must already be long enough to hold what the native
        /// side writes.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterGetHighestVersions([MarshalAs(UnmanagedType.VBByRefStr)] ref string Produktversion, [MarshalAs(UnmanagedType.VBByRefStr)]ref string Fileversion);
        /// <summary>
        /// Prüfung einer xml Datei nach den festgelegten Schema
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterCheckA([MarshalAs(UnmanagedType.VBByRefStr)]ref string edsV, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Path, [MarshalAs(UnmanagedType.VBByRefStr)]ref string ReturnValue);
        /// <summary>
        /// Prüfung einer xml-Datei nach den festgelegten Schema
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterCheck99(short DataAccess, [MarshalAs(UnmanagedType.VBByRefStr)] ref string edsV, [MarshalAs(UnmanagedType.VBByRefStr)] ref string edsD, [MarshalAs(UnmanagedType.VBByRefStr)]ref string ReturnValue);
        /// <summary>
        /// Kommunikation
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterComA99(short SendAndPrintOrPreview, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer, short Way);
        /// <summary>
        /// Kommunikation
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterSend99(short SendAndPrintOrPreview, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer, int Way);
        /// <summary>
        /// Unlike ElsterSend99 and ElsterComA99, this import takes no Way argument. Its first
        /// parameter has the same short type as theirs.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterPrint99(short SendAndPrintOrPreview, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer);
        /// <summary>
        /// All six strings are passed by reference, so each one goes through the same ANSI
        /// conversion and copy-back.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterCreateKey([MarshalAs(UnmanagedType.VBByRefStr)] ref string Pin, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Path, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Name, [MarshalAs(UnmanagedType.VBByRefStr)] ref string PlzOrt, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Adresse, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer);
        /// <summary>
        /// The four string arguments are passed positionally in the order declared, and every one
        /// of them can be written back by the native side.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterGetPublicKey([MarshalAs(UnmanagedType.VBByRefStr)] ref string Path, [MarshalAs(UnmanagedType.VBByRefStr)] ref string PublicPath, [MarshalAs(UnmanagedType.VBByRefStr)] ref string PublicKey, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer);
        /// <summary>
        /// The mix of short and int parameters has to match the native signature exactly. A wrong
        /// width would misplace every argument that follows it.
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterGetBescheid([MarshalAs(UnmanagedType.VBByRefStr)] ref string Pin, [MarshalAs(UnmanagedType.VBByRefStr)] ref string FaNr, [MarshalAs(UnmanagedType.VBByRefStr)] ref string PathKeyPrivate, [MarshalAs(UnmanagedType.VBByRefStr)] ref string PathBescheidDirectory, [MarshalAs(UnmanagedType.VBByRefStr)] ref string PeriodOfAssessment, [MarshalAs(UnmanagedType.VBByRefStr)] ref string KindOfTax, short Way, int State, int Transmission, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Date1, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Date2, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Id, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProducerPassword, [MarshalAs(UnmanagedType.VBByRefStr)] ref string VersionExtern, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ReturnBuffer);
        /// <summary>
        /// Fehlernummer und Fehlerbeschreibung ermitteln
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterErrorMessage(short ErrorCode, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ErrorMessage);
        /// <summary>
        /// Establish connection via PROXY-Server
        /// </summary>
        [DllImport("TM98.DLL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ElsterInitProxy([MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyIP, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyPort1, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyPort2, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyPort3, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyPort4, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyPort5, [MarshalAs(UnmanagedType.VBByRefStr)] ref string ProxyPort6);
        /// <summary>
        /// This is a managed method, not an import, so it calls no native code.
        /// </summary>
        public static short ElsterResetDB()
        {
            // It always returns the constant 0, so any caller that tests the result sees the same
            // value every time.
            return 0;
        }
    }
}
