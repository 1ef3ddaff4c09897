/*
 * Collects inventory stock bookings (InventurLagerbuchung) into one transfer document and groups
 * them into list positions. The constructor copies the source and target location, area and place
 * and the outgoing date from its booking, then adds that booking. AddArtikelBuchung appends
 * further bookings and keeps a running total of their transfer quantity. ErmittleArtikelpositionen
 * rebuilds the position list from all stored bookings. For each booking it picks a grouping rule
 * from aufzählart and, in the serial, batch and drawing modes, from the variant's numbering
 * settings. aufzählart is a plain public field, so it has to be set before
 * ErmittleArtikelpositionen is called.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WObjects;
using ProjektModul;
using WObjects.Artikel.Stammdaten;
using WObjects.Artikel.Gemeinsam;
using WindowsControlLibrary.Globalization;
using FormularModul.Report;
using WObjects.Logistik.LagerOrt;
using WObjects.Logistik.LagerOrtBereich;
using WObjects.Logistik.LagerOrtPlatz;
using LogistikLibrary;
using WindowsControlLibrary;

namespace WaWi.Artikel.Inventur
{
	public class UmlagerungsBeleg
	{
		#region Member
		User user;
		DB_Connection dbConn;

        public DateTime Ausgangsdatum;
		public AufzählungsArt aufzählart;

        /// <summary>
        /// Bookings in the order they were added, the constructor's booking first; Artikel returns
        /// this same list instance.
        /// </summary>
        List<InventurLagerbuchung> artikelbuchungen = new List<InventurLagerbuchung>();
        /// <summary>
        /// Filled only by ErmittleArtikelpositionen and not updated when bookings are added later,
        /// so that method has to run again after AddArtikelBuchung.
        /// </summary>
        List<UmlagerungsListeTag> artikelpositionen = new List<UmlagerungsListeTag>();

		#region Properties
        public List<InventurLagerbuchung> Artikel
        {
            get { return artikelbuchungen; }
        }

        public List<UmlagerungsListeTag> Artikelpositionen
        {
            get { return artikelpositionen; }
        }

		/// <summary>
		/// Sum of Umlagerungsmenge over every booking passed to AddArtikelBuchung, including the
		/// constructor's. Example: bookings of 3 and 2.5 give 5.5. Items added straight to the list
		/// returned by Artikel are not counted.
		/// </summary>
		decimal umlagerungsmenge = 0;
		public decimal Umlagerungsmenge {get{return umlagerungsmenge;} }

        public int BelegID;
        public int AusgangslagerID;
        public int AusgangslagerbereichID;
        public int AusgangslagerplatzID;
        public int ZiellagerbereichID;
        public int ZiellagerID;
        public int ZiellagerplatzID;

		#endregion Properties
		#endregion Member
		#region Konstruktor
        /// <summary>
        /// The location fields and Ausgangsdatum come only from this booking. AddArtikelBuchung
        /// does not compare later bookings against them, so keeping a document's bookings on the
        /// same locations is left to the caller.
        /// </summary>
        public UmlagerungsBeleg(User User, InventurLagerbuchung Il)
        {
            user = User;
            dbConn = user.Datenbankverbindung;

            AusgangslagerID = Il.AusgangsLagerOrtID;
            AusgangslagerbereichID = Il.AusgangsLOBereichID;
            AusgangslagerplatzID = Il.AusgangsLOPlatzID;
            ZiellagerID = Il.ZielLagerOrtID;
            ZiellagerbereichID = Il.ZielLOBereichID;
            ZiellagerplatzID = Il.ZielLOPlatzID;
            Ausgangsdatum = Il.DateAusgang;

            // Going through AddArtikelBuchung counts the first booking in Umlagerungsmenge too.
            AddArtikelBuchung(Il);
        }

		#endregion Konstruktor

        public void AddArtikelBuchung(InventurLagerbuchung Il)
        {
            artikelbuchungen.Add(Il);
            umlagerungsmenge += Il.Umlagerungsmenge;
        }

        public void ErmittleArtikelpositionen()
        {
            // Clearing first makes repeated calls rebuild the positions instead of appending
            // duplicates.
            artikelpositionen.Clear();

            foreach (InventurLagerbuchung Il in artikelbuchungen)
            {
                switch (aufzählart)
                {
                    // Groups by SelbeLagerVariante. The inner loop does not stop at the first
                    // match: every matching position receives the booking, and a new position is
                    // created only when none matched. Example: A starts a position, B matching it
                    // joins, and an unmatched C opens a second one.
                    case AufzählungsArt.Keine:
                        bool ec = false;
                        foreach (UmlagerungsListeTag Ult in artikelpositionen)
                        {
                            if (Ult.SelbeLagerVariante(Il))
                            {
                                Ult.AddIvLb(Il);
                                ec = true;
                            }
                        }
                        if (!ec)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        break;
                    // Groups by SelbeCharge for every booking, whatever the variant's batch
                    // numbering setting is.
                    case AufzählungsArt.Chargen:
                        bool ch = false;
                        foreach (UmlagerungsListeTag Ult in artikelpositionen)
                        {
                            if (Ult.SelbeCharge(Il))
                            {
                                Ult.AddIvLb(Il);
                                ch = true;
                            }
                        }
                        if (!ch)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        break;
                    // Same pattern as above, with SelbeZeichnung deciding whether a booking joins
                    // an existing position.
                    case AufzählungsArt.Zeichnung:
                        bool z = false;
                        foreach (UmlagerungsListeTag Ult in artikelpositionen)
                        {
                            if (Ult.SelbeZeichnung(Il))
                            {
                                Ult.AddIvLb(Il);
                                z = true;
                            }
                        }
                        if (!z)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        break;

                    case AufzählungsArt.Serien:
                        // If the variant's serial numbering is LagerPlusVerkauf, every booking
                        // gets its own position and is never merged. Example: three bookings of
                        // such a variant yield three positions. Other variants are grouped by
                        // SelbeLagerVariante as in Keine.
                        if (InventurVariante.SerienNrVerw(user, Il.VariantenID) == Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        else
                        {
                            bool se = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeLagerVariante(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    se = true;
                                }
                            }
                            if (!se)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        break;
                    case AufzählungsArt.SerieCharge:
                        // Serial-numbered variants again get one position per booking; the others
                        // are grouped by SelbeCharge.
                        if (InventurVariante.SerienNrVerw(user, Il.VariantenID) == Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        else
                        {
                            bool sch = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeCharge(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    sch = true;
                                }
                            }
                            if (!sch)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        break;
                    case AufzählungsArt.SerieZeichnung:
                        // Serial-numbered variants stay separate; the others are merged by
                        // SelbeZeichnung.
                        if (InventurVariante.SerienNrVerw(user, Il.VariantenID) == Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        else
                        {
                            bool sz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeZeichnung(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    sz = true;
                                }
                            }
                            if (!sz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        break;
                    case AufzählungsArt.ChargeZeichnung:
                        // No serial check in this mode. The batch setting is tested first, so a
                        // variant with both batch and drawing set to LagerPlusVerkauf is grouped
                        // by batch only. The drawing setting applies only when batch is not set,
                        // and variants with neither fall back to SelbeLagerVariante.
                        if (InventurVariante.ChargenNrVerw(user, Il.VariantenID) == Artikelstamm.ChargenNrVerw.LagerPlusVerkauf)
                        {
                            bool cz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeCharge(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    cz = true;
                                }
                            }
                            if (!cz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        else if (InventurVariante.ZeichnungsNrVerw(user, Il.VariantenID) == Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf)
                        {
                            bool cz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeZeichnung(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    cz = true;
                                }
                            }
                            if (!cz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        else
                        {
                            // Fallback for variants with neither batch nor drawing set to
                            // LagerPlusVerkauf.
                            bool cz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeLagerVariante(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    cz = true;
                                }
                            }
                            if (!cz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        break;
                    case AufzählungsArt.SerieChargeZeichnung:
                        // The settings are checked in this order: serial first (one position per
                        // booking), then batch and drawing together, batch alone, drawing alone,
                        // and finally SelbeLagerVariante. The first true condition decides, and up
                        // to five numbering lookups can run per booking.
                        if (InventurVariante.SerienNrVerw(user, Il.VariantenID) == Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        else if((InventurVariante.ChargenNrVerw(user, Il.VariantenID) == Artikelstamm.ChargenNrVerw.LagerPlusVerkauf) && (InventurVariante.ZeichnungsNrVerw(user, Il.VariantenID) == Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf))
                        {
                            // With both settings active, a position takes the booking only if
                            // SelbeCharge and SelbeZeichnung both hold for it.
                            bool scz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeCharge(Il) && Ult.SelbeZeichnung(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    scz = true;
                                }
                            }
                            if (!scz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        else if( InventurVariante.ChargenNrVerw(user, Il.VariantenID) == Artikelstamm.ChargenNrVerw.LagerPlusVerkauf)
                        {
                            // Only batch is set, so batch equality alone decides.
                            bool scz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeCharge(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    scz = true;
                                }
                            }
                            if (!scz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        else if (InventurVariante.ZeichnungsNrVerw(user, Il.VariantenID) == Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf)
                        {
                            // Only the drawing setting is LagerPlusVerkauf, so SelbeZeichnung
                            // alone decides.
                            bool scz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeZeichnung(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    scz = true;
                                }
                            }
                            if (!scz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        else
                        {
                            // None of the three settings is LagerPlusVerkauf, so grouping falls
                            // back to SelbeLagerVariante.
                            bool scz = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeLagerVariante(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    scz = true;
                                }
                            }
                            if (!scz)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        break;
                }
            }
        }
	}
}
