/*
 * Holds the stock bookings of one inventory and groups them into list positions. The constructor
 * that takes an InventurID immediately loads each booking whose row in the inventurlagerbuchung
 * table carries that ID. AddPosition appends single bookings and counts them.
 * ErmittleArtikelpositionen rebuilds Artikelpositionen from all held bookings. For each booking it
 * picks a grouping rule from aufzählart and, in the serial, batch and drawing modes, from the
 * variant's numbering settings. aufzählart has to be set before that call.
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
using WindowsControlLibrary;
using WObjects.Logistik.LagerOrt;
using WObjects.Logistik.LagerOrtBereich;
using WObjects.Logistik.LagerOrtPlatz;
using LogistikLibrary;

namespace WaWi.Artikel.Inventur
{
	public class Umlagerungsliste
	{
		#region Member
		User user;
		DB_Connection dbConn;

        public AufzählungsArt aufzählart;
        public bool modified;

        /// <summary>
        /// Stays 0 when the single-argument constructor is used; only Auflisten reads it.
        /// </summary>
        private int InventurID;

        /// <summary>
        /// Counts only AddPosition calls, not bookings loaded by Auflisten. Example: 4 loaded plus
        /// 2 added gives Positionen 2, while the list holds 6.
        /// </summary>
        private int positionen = 0;

        /// <summary>
        /// Input for ErmittleArtikelpositionen; the InventurLagerbuchung property returns this same
        /// instance.
        /// </summary>
        private List<InventurLagerbuchung> inventurlagerbuchung = new List<InventurLagerbuchung>();
        List<UmlagerungsListeTag> artikelpositionen = new List<UmlagerungsListeTag>();

		#region Properties
        public List<InventurLagerbuchung> InventurLagerbuchung
        {
            get { return inventurlagerbuchung; }
        }

        public List<UmlagerungsListeTag> Artikelpositionen
        {
            get { return artikelpositionen; }
        }

        public int Positionen
        {
            get { return positionen; }
        }
        #endregion Properties
		#endregion Member
		#region Konstruktor

        public Umlagerungsliste(User User)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Chains to the first constructor so that user and dbConn are set before Auflisten runs
		/// its query.
		/// </summary>
		public Umlagerungsliste(User User, int InventurID):this(User)
		{
			this.InventurID = InventurID;
			Auflisten();
		}
		#endregion Konstruktor

		/// <summary>
		/// Appends without checking for duplicates; ErmittleArtikelpositionen has to run again for
		/// the new booking to appear in a position.
		/// </summary>
		public void AddPosition(InventurLagerbuchung Il)
		{
            inventurlagerbuchung.Add(Il);
            positionen++;
        }

        private void Auflisten()
		{
			// Each returned ID value is converted with Convert.ToInt32 and passed with the user to
			// the InventurLagerbuchung constructor. If no rows match, the list stays empty.
			foreach(object o in dbConn.getSingleColumn_Raw("SELECT InventurLagerbuchungID FROM inventurlagerbuchung WHERE InventurID=" + InventurID.ToString()))
			{
                InventurLagerbuchung il = new InventurLagerbuchung(user, Convert.ToInt32(o));
                inventurlagerbuchung.Add(il);
            }
		}
        
        public void ErmittleArtikelpositionen()
        {
            // The positions are rebuilt from scratch on every call, so calling again after
            // AddPosition gives a consistent result.
            artikelpositionen.Clear();

            foreach (InventurLagerbuchung Il in inventurlagerbuchung)
            {
                switch (aufzählart)
                {
                    // SelbeLagerVariante decides. Every existing position that matches receives
                    // the booking, because the loop does not break; the booking opens a new
                    // position only if nothing matched.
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
                    // SelbeCharge is applied to every variant in this mode, without looking at its
                    // batch numbering setting.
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
                    // As above, but SelbeZeichnung decides whether a booking joins an existing
                    // position.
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
                        // If the variant's serial numbering is LagerPlusVerkauf, each booking
                        // stays a position of its own. Example: two such bookings of one variant
                        // give two positions. Otherwise they are grouped by SelbeLagerVariante.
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
                        // A serial-numbered variant gives one position per booking; any other
                        // variant is merged by SelbeCharge.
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
                        // Serial-numbered variants stay separate; the others join positions for
                        // which SelbeZeichnung holds.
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
                        // Serial numbering is not checked here. Batch takes precedence over
                        // drawing, so a variant with both settings active is grouped by
                        // SelbeCharge alone. Drawing grouping applies only when batch is not set.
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
                            // Neither batch nor drawing numbering is LagerPlusVerkauf, so the
                            // booking is grouped by SelbeLagerVariante.
                            bool czk = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeLagerVariante(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    czk = true;
                                }
                            }
                            if (!czk)
                            {
                                artikelpositionen.Add(new UmlagerungsListeTag(Il));
                            }
                        }
                        break;
                    case AufzählungsArt.SerieChargeZeichnung:
                        // Conditions are evaluated in this order: serial, batch and drawing
                        // together, batch, drawing, fallback. A serial-numbered variant therefore
                        // never reaches the batch or drawing checks.
                        if (InventurVariante.SerienNrVerw(user, Il.VariantenID) == Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                        {
                            artikelpositionen.Add(new UmlagerungsListeTag(Il));
                        }
                        else if((InventurVariante.ChargenNrVerw(user, Il.VariantenID) == Artikelstamm.ChargenNrVerw.LagerPlusVerkauf) && (InventurVariante.ZeichnungsNrVerw(user, Il.VariantenID) == Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf))
                        {
                            // When both batch and drawing apply, a booking joins only a position
                            // that matches it on both.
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
                            // Only batch numbering is active, so SelbeCharge alone groups the
                            // booking.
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
                            // Only drawing numbering is active, so SelbeZeichnung alone groups the
                            // booking.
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
                            // No numbering setting applies, so grouping ends with
                            // SelbeLagerVariante as in Keine.
                            bool sczk = false;
                            foreach (UmlagerungsListeTag Ult in artikelpositionen)
                            {
                                if (Ult.SelbeLagerVariante(Il))
                                {
                                    Ult.AddIvLb(Il);
                                    sczk = true;
                                }
                            }
                            if (!sczk)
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
