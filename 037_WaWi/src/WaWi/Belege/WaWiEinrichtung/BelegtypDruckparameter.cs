/*
 * Holds print defaults as public fields that callers set directly: print settings stay unchanged,
 * both item views show the global device quantity, and the texts start empty.
 */
using System;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.WaWiEinrichtung
{
    /// <summary>
    /// Klasse zur Datenhaltung aller beleggekoppelten Einstellungsmöglichkeiten zum Druck
    /// </summary>
    public class BelegtypDruckparameter
    {
        public BelegDruckeinstellungen BelegDruckeinstellungen = BelegDruckeinstellungen.NichtsÄndern;
        public ArtikelDruckAnsicht ArtikelDruckAnsicht = ArtikelDruckAnsicht.MengeDesGlobalgerätes;
        /// <summary>
        /// Set separately from ArtikelDruckAnsicht, so the preceding document can use another item
        /// view.
        /// </summary>
        public ArtikelDruckAnsicht ArtikelDruckAnsichtVorbeleg = ArtikelDruckAnsicht.MengeDesGlobalgerätes;

        public string AbsenderEMail = "";
        public string AbsenderName = "";

        public string Belegdruckbezeichnung = "";
        public string BelegfussRtf = Converter.EmptyRtf;
        /// <summary>
        /// Has no initializer, so it starts at 0.
        /// </summary>
        public int BelegfussTextID;
    }
}
