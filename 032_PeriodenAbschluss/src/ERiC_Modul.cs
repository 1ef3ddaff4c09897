/*
 * Declares platform-invoke entry points into the native ericapi.dll and one managed helper that
 * turns a status code into readable text. Every ref string parameter uses VBByRefStr marshaling,
 * so the caller must pass a string already long enough for what the native side writes, and the
 * changed contents are copied back into the caller's variable. Each call returns an int status
 * code from the native function. EricErrorMessage shows the expected pattern: allocate a buffer,
 * pass its size, call the native function, then strip trailing NUL characters.
 */
using System;

namespace PeriodenAbschluss
{
    /// <summary>
    /// The class holds only static and const members, so it is used purely as a container and is
    /// never instantiated.
    /// </summary>
    public abstract class ERiC_Modul
    {
        /// <summary>
        /// The DllImport attributes below spell the library name as a literal, so changing this
        /// constant does not change which library they load.
        /// </summary>
        public const string DLL_NAME = "ericapi.dll";

        /// <summary>
        /// EricErrorMessage uses this as both the buffer length it allocates and the size it
        /// reports to EricHoleFehlerText.
        /// </summary>
        const int ERIC_KLARTEXT_FEHLER_MAX_GROESSE = 512;


        /// <summary>
        /// These names are public and not readonly, so any code can reassign them at runtime; they
        /// hold bare file names with no directory part.
        /// </summary>
        public static string Key_FILE_NAME = "Key.dat";
        public static string UST_FILE_NAME = "Stduev_UVV.dat";
        public static string USTE_FILE_NAME = "Stduev_UVE.dat";
        public static string USTE_ERR_FILE_NAME = "Stduev_UVE_Error.dat";




        /// <summary>
        /// Calls to this import are flagged as obsolete at build time. Both ref strings must be
        /// preallocated because the native side writes into them in place.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "ElsterFinanzamtNo_", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        [System.Obsolete]
        public static extern int ElsterFinanzamtNo_(int ArtDerDatenuebergabe, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string LaenderOderOrte, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string ElsterReturncode);

        /// <summary>
        /// The three inputs go out as read-only ANSI pointers (LPStr), while ElsterSteuernr and
        /// ReturnBuffer are filled by the native side. SetLastError lets a caller read the OS error
        /// with Marshal.GetLastWin32Error directly after the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricMakeElsterStnr", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricMakeElsterStnr([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
      string SteuernBescheid, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
      string Landesnr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
      string Bundesfinanzamtsnt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ElsterSteuernr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnBuffer);

        /// <summary>
        /// It takes no arguments, so the returned status code is the only sign of whether the reset
        /// succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricEinstellungAlleZuruecksetzen", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricEinstellungAlleZuruecksetzen();

        /// <summary>
        /// Name and Value are both read-only inputs here, unlike EricEinstellungLesen, where Value
        /// is written back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricEinstellungSetzen", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricEinstellungSetzen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
      string Name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
      string Value);

        /// <summary>
        /// Value must be sized before the call, since the setting is written into the existing
        /// string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricEinstellungLesen", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricEinstellungLesen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
      string Name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Value);

        /// <summary>
        /// Both parameters are outputs only, and each must be preallocated to hold the version text
        /// it receives.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricGetHighestVersions", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricGetHighestVersions([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Produktversion, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Fileversion);

        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricCheckA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricCheckA([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string edsV, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnValue);

        /// <summary>
        /// DataAccess is passed by value as a 16-bit short, while the two data strings and
        /// ReturnValue are marshaled as writable buffers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricCheck99", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricCheck99(short DataAccess, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string edsV, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string edsD, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnValue);

        /// <summary>
        /// Way is declared as a short here, while EricSend99 declares it as an int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricComA99", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricComA99(short SendAndPrintOrPreview, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnBuffer, short Way);

        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricSend99", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricSend99(short SendAndPrintOrPreview, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnBuffer, int Way);

        /// <summary>
        /// This import has the same first two parameters as EricSend99 but takes no Way argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricPrint99", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricPrint99(short SendAndPrintOrPreview, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnBuffer);

        /// <summary>
        /// Every parameter, including inputs such as Pin and Name, uses VBByRefStr, so anything the
        /// native side writes to them also reaches the caller's variables.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricCreateKey", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricCreateKey([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Pin, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string PlzOrt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Adresse, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnBuffer);

        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricGetPublicKey", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricGetPublicKey([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string Path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string PublicPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string PublicKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ReturnBuffer);

        /// <summary>
        /// BufferSize goes by reference as a 32-bit int. The caller states the capacity of
        /// ErrorMessage in it, and the native side can overwrite it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ericapi.dll", EntryPoint = "EricHoleFehlerText", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int EricHoleFehlerText(int ErrorCode, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
      ref string ErrorMessage, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
      ref int BufferSize);

        /// <summary>
        /// Replaces any previous content of ErrorMessage with a fresh buffer, fills it with the
        /// text for ErrorCode, and returns EricHoleFehlerText's status unchanged.
        /// </summary>
        public static int EricErrorMessage(int ErrorCode, ref string ErrorMessage)
        {
            // A local copy is passed by reference, so the native call can change the size without
            // touching the constant.
            int iSize = ERIC_KLARTEXT_FEHLER_MAX_GROESSE;
            ErrorMessage = ElsterFormular.Buffer(iSize);

            int ret = EricHoleFehlerText(ErrorCode, ref ErrorMessage, ref iSize);

            // Trailing NULs left in the fixed-size buffer are removed. If 40 characters of text
            // came back padded with NULs up to 512, only the 40 remain. The trim runs even when
            // ret reports failure.
            ErrorMessage = ErrorMessage.TrimEnd(new char[] { '\0' });

            return ret;
        }

    }
}
