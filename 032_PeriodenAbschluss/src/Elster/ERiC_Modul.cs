using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PeriodenAbschluss.Elster
{
    /// <summary>
    /// Holds the file-name prefixes and the P/Invoke declarations of the native filing library; it
    /// is abstract and has no instance members, so it is only used through its static members.
    /// </summary>
    public abstract class ERiC_Modul
    {
        #region Konstante ERiC-Dateinamen
        /// <summary>
        /// These file-name fields are public static and not readonly, so any caller can reassign
        /// them and every later user in the process sees the new value; they differ from DLL_NAME,
        /// which is const because the DllImport attributes need a compile-time constant.
        /// </summary>
        public static string UST_FILE_NAME = "UStVA";
        public static string USTE_FILE_NAME = "UStE";
        public static string USTEBescheidAbholung_FILE_NAME = "UStE_Bescheidabholung_anfrage";
        public static string USTEBescheidAnfrage_FILE_NAME = "UStE_Bescheidanfrage";
        public static string USTEBescheidBestätigung_FILE_NAME = "UStE_Bescheidbestätigung";
        public static string ZMDO_FILE_NAME = "ZMDO";
        #endregion

        #region Konstante DLL_NAME
        /// <summary>
        /// Every DllImport below refers to this name, so the library is looked up under this file
        /// name through the normal Windows DLL search when the first function is called; changing
        /// it retargets all imports at once.
        /// </summary>
        public const string DLL_NAME = "ericapi.dll";
        #endregion

        #region Importierte DLL Funktionen
        /************************************************************
		 *
		 * Import der im Lieferumfang von ERiC enthaltenen Bibliothek, gemäß den Vorgaben
		 * des .NET Frameworks importieren:
		 *
		 ************************************************************/

        /// <summary>
        /// Datenpuffer bearbeiten (lokal prüfen und senden)
        /// </summary>
        /// <param name="Datenpuffer">Datenpuffer im ERiC-XML-Format</param>
        /// <param name="DatenartVersion">Protokoll und Versionsnummer als Zeichenkette</param>
        /// <param name="BearbeitungsFlags">Aktionskategorien als Array von Kombinationsbits</param>
        /// <param name="DruckParameter">Druckparameter der PDF-Ausgabe</param>
        /// <param name="CryptoParameter">Zertifikatsparameter, oder Null, falls kein Krypto-Interface verwendet wird</param>
        /// <param name="TransferHandle">Rückgabe der einem akzeptierten Verarbeitungsauftrag zugewiesenen Transferticket-Nummer</param>
        /// <param name="RueckgabeXmlPuffer">Rückgabepuffer der Antwort im XML-Format, oder Null, falls keine XML-Antwort benötigt wird</param>
        /// <param name="ServerAntwortXmlPuffer">Rückgabepuffer der Antwort im XML-Format des Servers, oder Null, falls keine XML-Antwort benötigt wird</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall wird ein negativer Wert als Rückgabe verwendet.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricBearbeiteVorgang([MarshalAs(UnmanagedType.LPStr)] String Datenpuffer,
                                                      [MarshalAs(UnmanagedType.LPStr)] String DatenartVersion,
                                                      [MarshalAs(UnmanagedType.U4)] int BearbeitungsFlags,
                                                      [MarshalAs(UnmanagedType.Struct)] ref druck_parameter DruckParameter,
                                                      [MarshalAs(UnmanagedType.Struct)] ref crypto_parameter CryptoParameter,
                                                      [MarshalAs(UnmanagedType.U4)] ref int TransferHandle,
                                                      IntPtr RueckgabeXmlPuffer,
                                                      IntPtr ServerAntwortXmlPuffer);
        /// <summary>
        /// This overload exists so that IntPtr.Zero can be passed for the crypto parameters, which
        /// a ref struct parameter cannot express; choose this one when no certificate is used and
        /// the other when a crypto_parameter value must be handed over.
        /// </summary>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricBearbeiteVorgang([MarshalAs(UnmanagedType.LPStr)] String Datenpuffer,
                                                      [MarshalAs(UnmanagedType.LPStr)] String DatenartVersion,
                                                      [MarshalAs(UnmanagedType.U4)] int BearbeitungsFlags,
                                                      [MarshalAs(UnmanagedType.Struct)] ref druck_parameter DruckParameter,
                                                      [MarshalAs(UnmanagedType.SysInt)] IntPtr CryptoParameter,
                                                      [MarshalAs(UnmanagedType.U4)] ref int TransferHandle,
                                                      IntPtr RueckgabeXmlPuffer,
                                                      IntPtr ServerAntwortXmlPuffer);

        /// <summary>
        /// ERiC beenden
        /// </summary>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricBeende();

        /// <summary>
        /// Das Passwort für den Zertifikatsspeicher (PSE-File) wird geändert.
        /// </summary>
        /// <param name="PSEPath">Pfad des Zertifikatsspeichers (PSE-File)</param>
        /// <param name="OldPin">Bisher gültiges Passwort</param>
        /// <param name="NewPin">Neues Passwort</param>
        /// <param name="FehlertextPuffer">Rückgabe einer Fehlermeldung, falls ein Fehler auftritt, oder Null, falls kein Fehlertext benötigt wird</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricChangePassword([MarshalAs(UnmanagedType.LPStr)] String PSEPath, [MarshalAs(UnmanagedType.LPStr)] String OldPin, [MarshalAs(UnmanagedType.LPStr)] String NewPin, IntPtr FehlertextPuffer);

        /// <summary>
        /// Prüft den Datenpuffer auf Konformität mit dem XML-Schema
        /// </summary>
        /// <param name="XNL">Datenpuffer im ERiC-XML-Format</param>
        /// <param name="DatenartVersion">Protokoll und Versionsnummer als Zeichenkette</param>
        /// <param name="FehlertextPuffer">Rückgabe einer Fehlermeldung, falls ein Fehler auftritt, oder Null, falls kein Fehlertext benötigt wird</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricCheckXML([MarshalAs(UnmanagedType.LPStr)] String XNL, [MarshalAs(UnmanagedType.LPStr)] String DatenartVersion, IntPtr FehlertextPuffer);

        /// <summary>
        /// Bei Auftreten eines Fehlers oder am Ende des Programms, sollte der Zertifikatshandle geschlossen werden.
        /// </summary>
        /// <param name="HToken">Zertifikatshandle</param>
        /// <returns>Die Rückgabe ist 0, wenn kein Fehler aufgetreten ist. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricCloseHandleToCertificate([MarshalAs(UnmanagedType.I4)] uint HToken);

        /// <summary>
        /// Ein neues Zertifikat wird erzeugt, muss aber noch wie unter BEARBEITUNGSHINWEISE beschrieben, zur Kommunikation mit ELSTER vorbereitet werden. 
        /// Die Funktion kann blockieren, solange der Benutzer interagiert.
        /// </summary>
        /// <param name="Pin">Passwort. Dieses PIN wird benötigt, um den Privaten Schlüssel zu schützen.</param>
        /// <param name="Pfad">Dateiname inkl. Pfadangabe, unter dem der Zertifikatsspeicher gespeichert werden soll. Wenn die Datei nicht existiert, wird sie erzeugt.</param>
        /// <param name="ZertifikatInfo">Anzuzeigende Zertifikatsinformation. Die in dieser Struktur eintragbaren Felder gehören zum optionalen Teil des Issuers. Der restliche, nicht änderbare DN-Teil ergibt sich automatisch.</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricCreateKey([MarshalAs(UnmanagedType.LPStr)] String Pin, [MarshalAs(UnmanagedType.LPStr)] String Pfad, [MarshalAs(UnmanagedType.Struct)] ref zertifikat_parameter ZertifikatInfo);

        /// <summary>
        /// Unlike the other imports this one has no ExactSpelling and no SetLastError, and it
        /// enables best-fit mapping with ThrowOnUnmappableChar off. Characters of publicKey that
        /// have no ANSI equivalent are therefore replaced silently rather than raising an
        /// exception. The other text arguments are raw pointers, so the caller must marshal and
        /// free them.
        /// </summary>
        [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = true, ThrowOnUnmappableChar = false)]
        public static extern int EricCreateTH(IntPtr xml, IntPtr verfahren, IntPtr datenart, IntPtr vorgang, IntPtr testmerker, IntPtr herstellerId, IntPtr datenLieferant, IntPtr versionClient, [MarshalAs(UnmanagedType.LPStr)] String publicKey, IntPtr rueckgabeXmlPuffer);

        /// <summary>
        /// Dekodiert die Antwort der Bescheiddatenabholung
        /// </summary>
        /// <param name="CryptoParameter">Zertifikatsparameter</param>
        /// <param name="Eingabe">CMSBescheiddaten</param>
        /// <param name="Verfahren">Reserviertes Feld, muss mit dem Wert "CMSBescheiddaten" versorgt werden</param>
        /// <param name="RueckgabePuffer">Rückgabepuffer mit dem ERiC-XML-Puffer der Daten im Klartext (ca. 4 kB).</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricDekodiere_VB([MarshalAs(UnmanagedType.Struct)] ref crypto_parameter CryptoParameter, [MarshalAs(UnmanagedType.LPStr)] String Eingabe, [MarshalAs(UnmanagedType.LPStr)] String Verfahren, IntPtr RueckgabePuffer);

        /// <summary>
        /// Besondere Einstellungen setzen
        /// </summary>
        /// <param name="Name">Einstellung</param>
        /// <param name="Value">Wert</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall wird ein negativer Wert als Rückgabe verwendet.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricEinstellungSetzen([MarshalAs(UnmanagedType.LPStr)] String Name, [MarshalAs(UnmanagedType.LPStr)] String Value);

        /// <summary>
        /// Der Handle zum Zertifikat wird ausgehend vom Parameter HToken gesetzt. Ist der Wert gesetzt, wird kein neues Zertifikatshandle erzeugt.
        ///	Die Funktion kann blockieren, solange der Benutzer interagiert.
        /// </summary>
        /// <param name="HToken">Der Zertifikatshandle</param>
        /// <param name="IInfo_Pin_Support">An die Anwendung weitergereichter Parameter vom FinanzOnlineDienst.</param>
        /// <param name="Path_to_keystore">Pfad zum Zertifikatsspeicher.</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricGetHandleToCertificate([MarshalAs(UnmanagedType.I4)] ref uint HToken, [MarshalAs(UnmanagedType.I4)] ref int IInfo_Pin_Support, [MarshalAs(UnmanagedType.LPStr)] String Path_to_keystore);

        /// <summary>
        /// Der Status zum Zertifikat wird ausgehend vom Parameter HToken für eine Verschlüsselung gesetzt (je nach Schlüsselverwendung)
        /// </summary>
        /// <param name="HToken">Zertifikatshandle</param>
        /// <param name="PinStatus">Der Status zum Zertifikat wird durch diese Funktion in Abhängigkeit vom Rückgabewert von EricGetHandleToCertificate und EricCreateKey gesetzt.</param>
        /// <param name="Keytype">Werte:0 = PIN nicht in Ordnung, 1 = PIN in Ordmung, 2 = PIN neu zu setzen, 3 = PUK <> PIN -> nur Anzeige (Application muss trotzdem abbrechen), 4 = PUK abgelaufen/gesperrt</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricGetPinStatus([MarshalAs(UnmanagedType.I4)] uint HToken, [MarshalAs(UnmanagedType.I4)] ref int PinStatus, [MarshalAs(UnmanagedType.I4)] int Keytype);

        /// <summary>
        /// This is the only import without CharSet, so the default ANSI setting applies; it has no
        /// string parameters, so only the struct marshalling depends on it. The public key is
        /// written into a return buffer that must first come from EricRueckgabepufferErzeugen.
        /// </summary>
        [DllImport(DLL_NAME, ExactSpelling = true, SetLastError = true)]
        public static extern int EricGetPublicKey([MarshalAs(UnmanagedType.Struct)] ref crypto_parameter Cryptparameter, IntPtr RueckgabePuffer);

        /// <summary>
        /// Liefert den im Handle versteckten Fehlertext.
        /// </summary>
        /// <param name="Fehlerkode">Fehlerkode aus einem anderen Funktionsaufruf</param>
        /// <param name="RueckgabePuffer">Rückgabepuffer der Antwort, im UTF-8-Format.</param>
        /// <returns>Die Rückgabe ist die Anzahl der an den bereitgestellten Puffer übergebenen Zeichen, inklusive dem Endezeichen Null. Wenn der Parameter ZielPuffer Null ist, wird durch die Funktion die Länge des benötigten Puffers zurückgegeben. Wenn ein übergebener Puffer nicht ausreichend ist, wird der Fehler ERIC_RUECKGABE_BUFFER_ZU_KLEIN (-1) geliefert.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricHoleFehlerText(int Fehlerkode, IntPtr RueckgabePuffer);

        /// <summary>
        /// Diese Funktion dient dazu, bei Einsatz des Kryptomoduls Zertifikatsinformationen zu erhalten (Fingerprint).
        /// </summary>
        /// <param name="CryptoParameter">Verschlüsselungsparameter</param>
        /// <param name="FingerabdruckPuffer">Rückgabepuffer des Fingerabdrucks</param>
        /// <param name="SignaturPuffer">Rückgabepuffer der Signatur, oder Null, falls keine Signatur benötigt wird</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricHoleZertifikatFingerabdruck([MarshalAs(UnmanagedType.Struct)] ref crypto_parameter CryptoParameter, IntPtr FingerabdruckPuffer, IntPtr SignaturPuffer);

        /// <summary>
        /// Initialisierung des ERiC-Bibliothek vor der ersten Verwendung.
        /// </summary>
        /// <param name="PluginPfad">Pfad zu den ERiC-Plugins mit variabler Namensgebung</param>
        /// <param name="LogPfad">Pfad und Dateiname der Logdatei</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricInitialisiere([MarshalAs(UnmanagedType.LPStr)] String PluginPfad, [MarshalAs(UnmanagedType.LPStr)] String LogPfad);

        /// <summary>
        /// STEUERNUMMER-BERECHNUNG.
        /// </summary>
        /// <param name="SteuernBescheid">Eingabezeichenkette, wie sie im Steuerbescheid dargestellt wird (48 Zeichen, Bindestriche mit angegeben).</param>
        /// <param name="Landesnr">Eingabe der Landesfinanzamtsnummer (4 Zeichen).</param>
        /// <param name="Bundesfinanzamtsnt">Eingabe der Bundesfinanzamtsnummer (4 Zeichen).</param>
        /// <param name="SteuernrPuffer">Rückgabepuffer der Steuernummer, Pufferlänge 14, 13 Zeichen für das ELSTER Format</param>
        /// <returns>Die Rückgabe ist 0, wenn die Verarbeitung fehlerfrei abgeschlossen wurde. Im Fehlerfall ist der Rückgabewert negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricMakeElsterStnr([MarshalAs(UnmanagedType.LPStr)] String SteuernBescheid, [MarshalAs(UnmanagedType.LPStr)] String Landesnr, [MarshalAs(UnmanagedType.LPStr)] String Bundesfinanzamtsnt, IntPtr SteuernrPuffer);

        /// <summary>
        /// Erzeuge einen Puffer zur Rückgabe von Nachrichten.
        /// </summary>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr EricRueckgabepufferErzeugen();

        /// <summary>
        /// Löschen eines Pufferns.
        /// </summary>
        /// <param name="Handle">Handle des Rückgabepuffers</param>
        /// <returns>Die Rückgabe ist 0, falls kein Fehler auftritt. Ansonsten ist die Rückgabe negativ.</returns>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricRueckgabepufferFreigeben(IntPtr Handle);

        /// <summary>
        /// Gibt die Speicheradresse des Puffers zurück.
        /// </summary>
        /// <param name="Handle">Handle des Rückgabepuffers, um den Inhalt auszulesen, oder NULL bei Fehler</param>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr EricRueckgabepufferInhalt(IntPtr Handle);

        /// <summary>
        /// Gibt die Länge des Pufferinhalts zurück.
        /// </summary>
        /// <param name="Handle">Handle des Rückgabepuffers</param>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricRueckgabepufferLaenge(IntPtr Handle);

        /// <summary>
        /// Rückgabe der Versionsdaten der Bibliothek.
        /// </summary>
        /// <param name="RueckgabeXmlPuffer">Rückgabepuffer der Antwort im XML-Format</param>
        [DllImport(DLL_NAME, ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EricVersion(IntPtr RueckgabeXmlPuffer);
        #endregion
    }
}
