using System;
using WindowsControlLibrary;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Technologien;
using System.Data.SqlClient;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary.Base;
using Logistik;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel;
using System.Security.Cryptography;
using System.Runtime.Remoting.Lifetime;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Reprsentiert einen Eintrag in der Fertigungsauftragsliste
    /// </summary>
    public class FeAuftragAnzeige
    {
        /// <summary>
        /// Die Sollmenge
        /// </summary>
        public WertEinheit Sollmenge;

        /// <summary>
        /// Zusätzliche Menge. Mehrarbeit o. ä.
        /// </summary>
        public WertEinheit ZusatzMenge;

        /// <summary>
        /// Die Wuschlieferfrist
        /// </summary>
        public ZephirDate Lieferfrist;

        /// <summary>
        /// Die Art des Fertigungsaufrages
        /// <seealso cref="WindowsControlLibrary.Interfaces.FertigungsauftragArt"/>
        /// </summary>
        public FertigungsauftragArt Art;

        /// <summary>
        /// Die ID des Fertigungsauftrages
        /// </summary>
        public int AuftragID;

        /// <summary>
        /// Die Fertigungsauftragsnummer
        /// </summary>
        public String AuftragNr;

        /// <summary>
        /// Die Belegnummer
        /// </summary>
        public String BelegNr;

        /// <summary>
        /// Der Auftraggeber
        /// </summary>
        public String Kunde;
    }

}
