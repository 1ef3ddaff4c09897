/*
 * Holds one requirement record for an article: partner, article, quantity, two deadlines and a
 * document reference. The constructor fixes these values. Bezeichnung, BelegID, Geschäftspartner
 * and Beleg each call DatenLaden first. Once LagerplanungID is set and no valid partner ID is
 * known, DatenLaden looks up the purchase documents tied to that planning entry and fills the
 * partner ID, document ID and label. Partner, article and document objects are then loaded on
 * first read and cached in their fields.
 */
using System.Text;
using ArtikelModul;
using BelegeModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Geschäftspartner;
using WaWi.Belege.Interfaces;
namespace PPS.Fertigungsaufträge
{
    public class ArtikelBestandsbedingung
    {
        /// <summary>
        /// Cache for Geschäftspartner, filled on first read from gpID and never reset.
        /// </summary>
        private Geschäftspartner gp;
        public int GeschäftspartnerNummer;
        public string GeschäftspartnerToString;

        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        private decimal menge;

        private WertEinheit mengeProd;
        private WertEinheit restmenge;

        private IBeleg beleg;
        private ZephirDate lieferfrist, lieferfrist2;
        /// <summary>
        /// BelegID z.B. bei Einkaufsartikeln. Ist z.B. leer bei Fertigungsaufträgen.
        /// </summary>
        private int belegID;
        /// <summary>
        /// Belegnummer z.B. bei Einkaufsartikeln. Ist z.B. leer bei Fertigungsaufträgen.
        /// </summary>
        public long BelegNummer;
        public BelegTyp BelegTyp;
        /// <summary>
        /// Partner ID from the constructor or from a single-row DatenLaden result; a valid value
        /// here stops DatenLaden from querying at all.
        /// </summary>
        private int gpID;
        private int artikelID;
        private int bestellungArtikelPositionenID;
        private string bezeichnung;
        private int chance;
        public bool Abrufauftrag;

        /// <summary>
        /// Null unless DatenLaden has set it, because the constructor never fills bezeichnung; for
        /// example, with a valid gpID from the constructor no query runs and this stays null.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                DatenLaden();
                return bezeichnung;
            }
        }
        public int Chance
        {
            get { return chance; }
            set { chance = value; }
        }

		/// <summary>
		/// Must be set after construction for the lookup in DatenLaden to run; while it is invalid,
		/// the getters that call DatenLaden use only the constructor values.
		/// </summary>
		public int LagerplanungID;

        /// <summary>
        /// Queries only while LagerplanungID is valid and gpID is not, so a partner ID from the
        /// constructor or an earlier single-row result ends all further queries; with several rows
        /// or none, gpID stays invalid and each later call queries again and rewrites bezeichnung.
        /// </summary>
        public void DatenLaden()
        {
			if(DatensatzToolkit.IsValidID(LagerplanungID) && !DatensatzToolkit.IsValidID(gpID))
			{
				DB_Connection con = User.Current.Datenbankverbindung;
				// Four UNION branches find purchase documents reaching this planning entry: a
				// purchase position carrying it directly, a position whose parts list holds a
				// normal article with it, a position whose parts list holds a nested parts list
				// with such an article, and a document assigned to a production order whose
				// unarchived, undeleted position has a withdrawal proposal reserved under it;
				// UNION drops identical rows, so a document found by two branches counts once.
				using(IDataReaderEx ido = con.getResultReaderEx(
					@"(select BelegID, GeschaeftspartnerID, aLieferantenBez
				from einkaufbeleg b,bestellungartikelpositionen bap
				where bap.BestellungID=b.BelegID and bap.lagerplanungID=" + LagerplanungID + @")union(

				select BelegID, GeschaeftspartnerID, aLieferantenBez
				from einkaufbeleg b,bestellungartikelpositionen bap,stklst_positionen spos
				where spos.StuecklistenID=bap.StuecklisteID and bap.BestellungID=b.BelegID 
				and spos.art=" + (int)WindowsControlLibrary.Belege.PositionsTyp.NormalerArtikel + " and spos.lagerplanungID=" + LagerplanungID + @")union(

				select BelegID, GeschaeftspartnerID, aLieferantenBez
				from (einkaufbeleg b, bestellungartikelpositionen bap)	
				join stklst_positionen sp1 on sp1.StuecklistenID=bap.StuecklisteID and sp1.art=" + (int)WindowsControlLibrary.Belege.PositionsTyp.Stückliste + @" 
				join stklst_positionen sp2 on sp2.StuecklistenID=sp1.artikelID and sp2.art=" + (int)WindowsControlLibrary.Belege.PositionsTyp.NormalerArtikel + @" 
				where bap.BestellungID=b.BelegID and sp2.lagerplanungID=" + LagerplanungID + @")union(

				select BelegID, GeschaeftspartnerID, aLieferantenBez from 
				einkaufbeleg b
				left join FeAuftragBelegZuordnung fabz on b.belegID=fabz.wawiBelegID
				join fertigungsauftrag feau on feau.auftragID=fabz.feAuftragID
				join fertigungsauftragsposition fap on fap.barchiv=0 AND fap.AuftragID=feau.AuftragID and fap.fapgeloeschtid IS NULL
				join Entnahmevorschlag ev on ev.fapID=fap.PositionID and reservID = " + LagerplanungID + ")"))
				{
					// Two differing rows, for example two purchase documents, yield this fixed
					// label and leave gpID and belegID as they were.
					if(ido.Rows > 1)
					{
						bezeichnung = "Mehrere Kunden";
					}
					else if(ido.Read())
					{
						// Exactly one row: its partner and document IDs become the source for
						// Geschäftspartner and Beleg, and the supplier label becomes Bezeichnung.
						gpID = ido.GetInt32("GeschaeftspartnerID");
						belegID = ido.GetInt32("BelegID");
						bezeichnung = ido.GetString("aLieferantenBez");
					}
					else
					{
						// No matching row yields this label; gpID stays invalid, so the query
						// repeats on later calls.
						bezeichnung = "Lagerauftrag";
					}
				}
			}
        }

        /// <summary>
        /// The quantity fills Menge, the production quantity and the rest quantity, so all start
        /// equal.
        /// </summary>
        public ArtikelBestandsbedingung(int gpID, int gpNummer, string gpBez, int artikelID, WertEinheit menge,
                                        ZephirDate lieferfrist, ZephirDate lieferfrist2, int belegID, long belegNummer,
                                        BelegTyp belegTyp, int bestellungArtikelPositionenID)
        {
            this.gpID = gpID;
            this.GeschäftspartnerNummer = gpNummer;
            this.GeschäftspartnerToString = gpBez;
            this.artikelID = artikelID;
            // Menge keeps only this number; later assignments to ProduktionMenge or Restmenge
            // leave it unchanged.
            this.menge = menge.Wert;
            this.mengeProd = menge;
            this.lieferfrist = lieferfrist;
            this.lieferfrist2 = lieferfrist2;
            this.belegID = belegID;
            this.BelegNummer = belegNummer;
            this.BelegTyp = belegTyp;
            this.restmenge = menge;
            this.bestellungArtikelPositionenID = bestellungArtikelPositionenID;
        }

        public int BestellungArtikelPositionenID
        {
            get { return bestellungArtikelPositionenID; }
        }

        public int BelegID
        {
            get
            {
                DatenLaden();
                return belegID;
            }
        }

        public Geschäftspartner Geschäftspartner
        {
            get
            {
                DatenLaden();
                // If gpID is still invalid after DatenLaden, null is returned and a later read
                // tries again.
                if (DatensatzToolkit.IsValidID(gpID) && gp == null)
                    gp = Geschäftspartner.GeschäftspartnerLaden(gpID);
                return gp;
            }
        }

        public WaWi.Artikel.Artikelstamm.Artikel Artikel
        {
            get
            {
                // Does not call DatenLaden, since artikelID comes only from the constructor.
                if (artikel == null && DatensatzToolkit.IsValidID(artikelID))
                    artikel = Artikel.Load(artikelID);
                return artikel;
            }
        }

        public int ArtikelID
        {
            get { return artikelID; }
        }

        /// <summary>
        /// The quantity given to the constructor, as a plain number.
        /// </summary>
        public decimal Menge
        {
            get { return menge; }
        }

        public WertEinheit ProduktionMenge
        {
            get { return mengeProd; }
            set { mengeProd = value; }
        }

        public WertEinheit Restmenge
        {
            get { return restmenge; }
            set { restmenge = value; }
        }

        public IBeleg Beleg
        {
            get
            {
                DatenLaden();
                // An object given to the setter is returned as is, even when belegID names another
                // document.
                if (beleg != null)
                    return beleg;
                // Zero means no document, for example after DatenLaden found several rows or none;
                // this check compares against zero rather than using IsValidID.
                if (belegID != 0)
                    return beleg = WaWi.Belege.Base.BelegController.BelegLaden(belegID);
                return null;
            }
            set
            {
                beleg = value;
            }
        }

        public ZephirDate Lieferfrist
        {
            get { return lieferfrist; }
        }

        public ZephirDate Lieferfrist2
        {
            get { return lieferfrist2; }
        }
    }
}
