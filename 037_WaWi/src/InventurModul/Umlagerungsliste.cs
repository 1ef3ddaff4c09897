/*
 * Collects the stock bookings of an inventory and groups them into positions for a transfer list.
 * Bookings come from the database when the object is constructed with an inventory ID, or from
 * AddPosition. ErmittleArtikelpositionen then rebuilds Artikelpositionen from them, merging
 * bookings according to the mode in aufzählart, which must be set before that call. Both lists are
 * returned directly, so callers see and change the same instances.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PersonalModul;

    using Inventur = WaWi.Artikel.Inventur.Inventur;
using InventurLagerbuchung = WaWi.Artikel.Inventur.InventurLagerbuchung;
namespace InventurModul
{
    public class Umlagerungsliste

    {
        Benutzerverwaltung.User user;
        DB_Connection dbConn;
        int InventurID;
        int positionen;
        public AufzählungsArt aufzählart;
        public Boolean modified;

        /// <summary>
        /// Raw bookings in load order; artikelpositionen holds the UmlagerungsListeTag groups
        /// derived from them.
        /// </summary>
        IList inventurlagerbuchung = new ArrayList();
        IList artikelpositionen = new ArrayList();


        /// <summary>
        /// Takes the database connection from the user; this overload loads no bookings.
        /// </summary>
        public Umlagerungsliste(Benutzerverwaltung.User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
        }

        public Umlagerungsliste(Benutzerverwaltung.User user, int inventurID)
            :this(user)
        {
            InventurID = inventurID;
            Auflisten();
        }

        /// <summary>
        /// Only bookings added here are counted in Positionen; those loaded by Auflisten are not.
        /// </summary>
        public void AddPosition(InventurLagerbuchung il)
        {   
            inventurlagerbuchung.Add(il);
            positionen++;
        }

        public void ErmittleArtikelpositionen()
        {            
            // Positions are rebuilt from scratch, so repeated calls do not duplicate groups.
            artikelpositionen.Clear();

            foreach (InventurLagerbuchung il in inventurlagerbuchung)
            {
                switch (aufzählart)
                {
                    case AufzählungsArt.Serien:
                        // Variants whose serial management is LagerPlusVerkauf get one position
                        // per booking; other variants are merged by SelbeLagerVariante as in the
                        // default case.
                        if (InventurVariante.SerienNrVerw(user, il.VariantenID) == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                        {
                            UmlagerungsListeTag ult = new UmlagerungsListeTag(il);
                            artikelpositionen.Add(ult);
                        }
                        else
                        {
                            Boolean vorhanden = false;
                            // The scan does not stop at the first match, so a booking is added to
                            // every matching position; a new position is started only when none
                            // matches.
                            foreach (UmlagerungsListeTag ult in artikelpositionen)
                            {
                                if (ult.SelbeLagerVariante(il))
                                {
                                    ult.AddIvLb(il);
                                    vorhanden = true;
                                }
                            }
                            if (!vorhanden)
                            {
                                UmlagerungsListeTag ult = new UmlagerungsListeTag(il);
                                artikelpositionen.Add(ult);
                            }
                        }
                        break;
                    // Bookings for which SelbeCharge holds are merged, e.g. bookings A, B and C,
                    // where B matches A and C matches neither, give two positions: A with B, and
                    // C.
                    case AufzählungsArt.Chargen:
                        Boolean vorhanden1 = false;
                        foreach (UmlagerungsListeTag ult in artikelpositionen)
                        {
                            if (ult.SelbeCharge(il))
                            {
                                ult.AddIvLb(il);
                                vorhanden1 = true;
                            }
                        }
                        if (!vorhanden1)
                        {
                            UmlagerungsListeTag ult = new UmlagerungsListeTag(il);
                            artikelpositionen.Add(ult);
                        }
                        break;
                    // Same pattern, keyed on SelbeZeichnung.
                    case AufzählungsArt.Zeichnung:
                        Boolean vorhanden2 = false;
                        foreach (UmlagerungsListeTag ult in artikelpositionen)
                        {
                            if (ult.SelbeZeichnung(il))
                            {
                                ult.AddIvLb(il);
                                vorhanden2 = true;
                            }
                        }
                        if (!vorhanden2)
                        {
                            UmlagerungsListeTag ult = new UmlagerungsListeTag(il);
                            artikelpositionen.Add(ult);
                        }
                        break;
                    // Without any enumeration mode, and in the combined modes, bookings are merged
                    // by stock location and variant, as for variants without full serial tracking.
                    case AufzählungsArt.Keine:
                    default:
                        Boolean vorhanden3 = false;
                        foreach (UmlagerungsListeTag ult in artikelpositionen)
                        {
                            if (ult.SelbeLagerVariante(il))
                            {
                                ult.AddIvLb(il);
                                vorhanden3 = true;
                            }
                        }
                        if (!vorhanden3)
                        {
                            UmlagerungsListeTag ult = new UmlagerungsListeTag(il);
                            artikelpositionen.Add(ult);
                        }                        
                        break;
                }
            }
        }

        void Auflisten()
        {
            // Reads the booking IDs of this inventory and builds an InventurLagerbuchung from the
            // first column of each row, parsed as an integer.
            IList pliste = dbConn.getmore("SELECT InventurLagerbuchungID FROM InventurLagerbuchung WHERE InventurID=" + InventurID);
            foreach (IList tl in pliste)
            {
                InventurLagerbuchung il = new InventurLagerbuchung(user, Int32.Parse(tl[0].ToString()));
                inventurlagerbuchung.Add(il);
            }
        }

        public int Positionen
        {
            get { return positionen; }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public IList InventurLagerbuchung
        {
            get { return inventurlagerbuchung;  }
        }

        public IList Artikelpositionen
        {
            get { return artikelpositionen; }
        }
    }
}
