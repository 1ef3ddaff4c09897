/*
 * Links an article variant to a packing plan with a quantity, stored as one row per variant and
 * plan in vdapackplanzuordnung. The three public Load overloads only build a WHERE clause and
 * share the private Load(string). That method joins the variants table to fill article number and
 * description. Save replaces the row for the current VariantenID/PackplanID pair, and Delete
 * removes it. The Packplan property loads the plan lazily from PackplanID. Gesamtmenge and
 * Beschreibung both read it.
 */
using System.Collections.Generic;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Pakete;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
	/// <summary>
	/// Zuordnung eines Artikels zu einem Packplan.
	/// </summary>
	public class PackplanZuordnung : FolgeverarbeitungsObjekt
	{
		public int VariantenID = 0;
		public int PackplanID = 0;
		/// <summary>
		/// Zero or negative values are stored as 1, e.g. setting 0 or -3 yields 1, so a quantity is
		/// never below or equal to zero.
		/// </summary>
		public decimal Menge { 
			get { return menge; }
			set { 
				if(value <= 0)
					menge = 1;
				else 
					menge = value;
			} 
		}
		private decimal menge = 1;
		/// <summary>
		/// Gibt die Gesamtmenge der Position wieder. Welche sich aus den eigenen Inhalt
		/// sowie aus den mit ihm verknüpften Positionen zusammenrechnet.
		/// </summary>
		public decimal Gesamtmenge {
			get {
				// Multiplies the own quantity by every plan position that is not a packaging aid,
				// e.g. menge 2 with such positions of 3 and 4 gives 2*3*4 = 24.
				decimal menge = this.menge;
				foreach(PackplanPosition position in Packplan.Positionen) {
					if(!position.IstPackhilfsmittel)
						menge *= position.Menge;
				}
				return menge;
			}
		}
		public Artikel Artikel { get { return artikel; } }
		public string ArtikelBezeichnung = "";
		public string ArtikelNummer = "";

		/// <summary>
		/// Used only by Load(string); Artikel stays null on such objects unless Load(Artikel) sets
		/// it afterwards.
		/// </summary>
		private PackplanZuordnung() : base(null, FolgeverarbeitungsTyp.Packplan, 0) { }

        public PackplanZuordnung(Artikel artikel)
            : base(artikel, FolgeverarbeitungsTyp.Packplan, 0)
		{
			VariantenID = artikel.ID;
			ArtikelBezeichnung = artikel.Bezeichnung;
			ArtikelNummer = artikel.Artikelnummer;
		}

		public override void Save()
		{
			// Removing first keeps a single row for the pair when Save runs repeatedly or on an
			// already stored assignment.
			Delete();
            // Invariant culture writes a point as decimal separator regardless of the user's
            // locale, e.g. 1,5 becomes "1.5".
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO vdapackplanzuordnung (variantenid,vdapackplanid,fpmenge) VALUES (" + VariantenID + "," + PackplanID + ",'" + menge.ToString(CultureInfo.InvariantCulture) + "')");
		}

		public override void Delete()
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM vdapackplanzuordnung WHERE variantenid=" + VariantenID + " AND vdapackplanid=" + PackplanID);
		}

		/// <summary>
		/// Lädt aus der Datenbank die Angaben zur Artikel / Packplan Zuordnung.
		/// </summary>
		/// <param name="variantenID">Variantenen Artikel</param>
		/// <param name="packplanID">Packplan</param>
		/// <returns>Gefundene Artikel Packplan Zuordnung. NULL bei nichternolg.</returns>
		public static PackplanZuordnung Load(int variantenID, int packplanID)
		{
			string where = "p.vdapackplanid=" + packplanID + " AND p.variantenid=" + variantenID;
			List<PackplanZuordnung> ps = Load(where);
			// Only the first match is returned; null when none exists.
			return ps.Count == 0 ? null : ps[0];
		}
		
		/// <summary>
		/// Alle Artikel / Packpanzuordnung eines Bezugsobjektes laden.
		/// </summary>
		/// <param name="artikel">Bezugobjekt</param>
		/// <returns>Gefundene Zuordnungen</returns>
		public static List<PackplanZuordnung> Load(Artikel artikel)
		{
			string where = "p.variantenid=" + artikel.ID;
			List<PackplanZuordnung> ps = Load(where);
			foreach(PackplanZuordnung zo in ps) {
				// Only this overload attaches the article object; the other loads leave Artikel
				// null.
				zo.artikel = artikel;
			}
			return ps;
		}
		
		/// <summary>
		/// Lade alle Zuordnungen eines Packplans.
		/// </summary>
		/// <param name="packplan">Bezugsobjekt.</param>
		/// <returns>Gefundene Zuordnungen.</returns>
		public static List<PackplanZuordnung> Load(Packplan packplan)
		{
			string where = "p.vdapackplanid=" + packplan.ID;
			return Load(where);
		}
		
		private static List<PackplanZuordnung> Load(string where)
		{
			List<PackplanZuordnung> pzs = new List<PackplanZuordnung>();
			// The inner join drops assignments whose variant has no row in varianten.
			using(IDataReaderEx result = User.Current.Datenbankverbindung.getResultReaderEx("SELECT p.*,v.aartikelnummer,v.abez FROM vdapackplanzuordnung p JOIN varianten v ON v.variantenid=p.variantenID WHERE " + where)) {
				while(result.Read()) {
					PackplanZuordnung pz = new PackplanZuordnung();
					pz.ArtikelBezeichnung = result.GetString("abez");
					pz.ArtikelNummer = result.GetString("aartikelnummer");
					// Goes through the Menge setter, so a stored quantity of 0 reads back as 1.
					pz.Menge = result.GetDecimal("fpmenge");
					pz.VariantenID = result.GetInt32("variantenid");
					pz.PackplanID = result.GetInt32("vdapackplanid");
					pzs.Add(pz);
				}
			}
			return pzs;
		}
		
		public Packplan Packplan {
			get {
				// Reloads when the cached plan's ID no longer matches PackplanID, so assigning
				// PackplanID directly takes effect on the next read; with PackplanID 0 and no
				// cache the result is null.
				if((packplan == null && PackplanID > 0) || ((packplan != null) && (packplan.ID != PackplanID))) {
					packplan = new Packplan(PackplanID);
				}
				return packplan;
			}
			set {
				packplan = value;
				PackplanID = packplan == null ? 0 : packplan.ID;
			}
		}
		private Packplan packplan;
			
		public override string Beschreibung {
			get {
				// The property call loads the cached field before the field itself is read below.
				if(Packplan == null)
					return "";
				return packplan.Nummer + " - " + packplan.Bezeichnung;
			}
		}
	}
}
