/*
 * Reads which carrier (follow-up) article positions are assigned to one document position, by
 * joining the assignment table to the carrier definitions. Only the static loaders create
 * instances because the constructor is private, and every property is read-only, so each result is
 * a snapshot of the database rows. GetGebindeträgerPositionen first collects rows keyed by carrier
 * position ID, then matches them against the positions already loaded in the same document.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Belege.Base;
using DatabaseLibrary.Base;
using WaWi.Belege.Interfaces;

namespace WaWi.Artikel.Gebindeverwaltung
{
	public class FolgeartikelBelegzuordnung
	{
		#region Konstruktor

        private FolgeartikelBelegzuordnung()
		{
		
		}

		#endregion

		#region Attribute

		/// <summary>
		/// Set during the second pass of GetGebindeträgerPositionen; every instance that method
		/// returns has it set.
		/// </summary>
		BasisArtikelPosition belegposition;
		int artikelID;
		int belegpositionID;
		bool listenpreis;
		bool fix;
		decimal menge;
				
		#endregion 
		
		#region Properties

		public int ArtikelID
		{
			get { return artikelID; }
		}

		public BasisArtikelPosition Belegposition
		{
			get { return belegposition; }
		}

		public bool Fix
		{
			get { return fix; }
		}

		public bool Listenpreis
		{
			get { return listenpreis; }
		}

		public decimal Menge
		{
			get { return menge; }
		}
				
		#endregion

        /// <summary>
        /// With nurAktive, only assignment rows whose eParam is 1 are read. The result follows the
        /// order of basisartikelposition.Beleg.ArtikelPositionen, not the query's ORDER BY. Rows
        /// are dropped when their carrier position is not among the document's loaded positions or
        /// is not a BasisArtikelPosition. An empty list means no match.
        /// </summary>
        public static List<FolgeartikelBelegzuordnung> GetGebindeträgerPositionen(BasisArtikelPosition basisartikelposition, bool nurAktive)
        {
            SortedList<int, FolgeartikelBelegzuordnung> sortliste = new SortedList<int, FolgeartikelBelegzuordnung>();
            List<FolgeartikelBelegzuordnung> liste = new List<FolgeartikelBelegzuordnung>();

            FolgeartikelBelegzuordnung fbz;
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT z.FolgeartikelPosID,f.Folgeartikel,f.FolgeartikelID,f.fpMenge,f.bMengeFixiert,f.bListenpreis " +
                                                                                         "FROM folgeartikelbelegzuordnung z " +
                                                                                         "JOIN folgeartikel f ON f.Folgeartikel=z.FolgeartikelID " +
                                                                                         "WHERE z.BestellposID=" + basisartikelposition.ID.ToString() +
                                                                                         (nurAktive ? " AND z.eParam=1" : "") +
                                                                                         " ORDER BY f.folgeartikel"))
            {
                while (rd.Read())
                {
                    fbz = new FolgeartikelBelegzuordnung();
                    fbz.belegpositionID = rd.GetInt32("FolgeartikelposID");
                    fbz.artikelID = rd.GetInt32("FolgeartikelID");
                    fbz.menge = rd.GetDecimal("fpMenge");
                    // bMengeFixiert is read as a 16-bit number and counts as fixed only when it is
                    // exactly 1, whereas bListenpreis is read as a boolean.
                    fbz.fix = (rd.GetInt16("bMengeFixiert") == 1);
                    fbz.listenpreis = rd.GetBoolean("bListenpreis");
                    // Only the first row is kept if the same carrier position ID comes back twice, for example
                    // from two carrier definitions.
                    if (!sortliste.ContainsKey(fbz.belegpositionID))
                        sortliste.Add(fbz.belegpositionID, fbz);
                }
            }

            // Second pass: matching on position ID attaches this document's live position object
            // to each row read.
            foreach (IArtikelPosition artpos in basisartikelposition.Beleg.ArtikelPositionen)
            {
                if ((artpos is BasisArtikelPosition) && (sortliste.TryGetValue(artpos.ID, out fbz)))
                {
                    fbz.belegposition = artpos as BasisArtikelPosition;
                    liste.Add(fbz);
                }
            }

            return liste;
        }

        /// <summary>
        /// Returns the FolgeartikelID from the first row read, or 0 when no row exists. If several
        /// distinct carrier articles are attached, the query has no ORDER BY, so this code does not
        /// fix which one is returned.
        /// </summary>
        public static int LoadVariantenIDinGebindeträger(BasisArtikelPosition pos)
        {
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT f.FolgeartikelID " +
                                                                                         "FROM folgeartikelbelegzuordnung z " +
                                                                                         "JOIN folgeartikel f ON f.Folgeartikel=z.FolgeartikelID " +
                                                                                         "WHERE z.BestellposID=" + pos.ID))
            {
                if (rd.Read())
                {
                    return rd.GetInt32("FolgeartikelID");
                }
            }
            //Fehler! eigener Defaultwert
            return 0;
        }

	}
}
