using BuchungModul;
using ReWeModul.Buchung.Data;
using ReWeModul.Sitzung;
using WindowsControlLibrary.Base.Helper;
using WaWi.Belege.Interfaces;

namespace ReWeModul.Kassenbuch
{
    #region Interfaces

    public interface IBelegBuchung
    {
        /// <summary>
        /// Es wird VorschlagBuchenSpeichern und BuchenSpeichern abgearbeitet, d.h. Buchung gültig gegen OP, Valuta und Aufteilung
        /// </summary>
        /// <param name="AktBeleg">zu prüfender Beleg, dessen Buchungen geprüft werden sollen</param>
        void VerbuchenEinzelbeleg(IBeleg AktBeleg, Token Token);

        /// <summary>
        /// The working session in which VerbuchenEinzelbeleg posts the document.
        /// </summary>
        ReWeModul.Sitzung.Sitzung AktSitzung { get; set; }

        /// <summary>
        /// Read-only; callers read the current open item but cannot replace it.
        /// </summary>
        OffenePosten AktOffenerPosten { get; }

    }



    #endregion

    #region Enums

    /// <summary>
    /// Unbekannt is the default value 0, so an unset field reads as unknown, not as Gutschrift or
    /// Zahlung.
    /// </summary>
    public enum OP_G_Z { Unbekannt, Gutschrift, Zahlung }
   
  

    #endregion

}
