/*
 * Keeps purchase-factor records from table einkauffaktor, each holding a purchase quantity, a
 * factor, a direction flag and a unit ID. Instances are cached in two static dictionaries, one
 * keyed by database ID and one keyed by a text key built from the four values. Lookup by values
 * rounds the factor and checks the key cache, then the table, and inserts a new row when none
 * matches. Lookup by ID reads the row and fills both caches. Reset empties the caches so later
 * lookups read from the database again.
 */
namespace WaWi.Artikel.Artikelstamm
{
	using System;
	using System.Collections.Generic;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.SpecialControls.Einheiten;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;

	public class EinkaufsFaktor
    {
        /// <summary>
        /// Created lazily on first access through the value lookup, so a matching row is found or
        /// inserted in the table.
        /// </summary>
        public static EinkaufsFaktor Leer_EinkaufsFaktor => emptyEKF ?? (emptyEKF = GetEinkaufsFaktor(1M, 1M, WaWiEinheit.LeereEinheit.Einheit.ID, false));
        public static EinkaufsFaktor StandardEinkaufsFaktor => stdEKF ?? (stdEKF = GetEinkaufsFaktor(1M, 1M, WaWiEinheit.StandardEinheit.Einheit.ID, false));
        public static int Leer_EinkaufsFaktorID => Leer_EinkaufsFaktor.id;
        public static int StandardEinkaufsFaktorID => StandardEinkaufsFaktor.id;
        static EinkaufsFaktor emptyEKF = null;
        static EinkaufsFaktor stdEKF = null;
        /// <summary>
        /// Filled only by the two loaders; dictID holds each loaded ID once, and dictHash maps each
        /// value key to the first instance that produced it.
        /// </summary>
        static Dictionary<int, EinkaufsFaktor> dictID = new Dictionary<int, EinkaufsFaktor>(100);
        static Dictionary<string, EinkaufsFaktor> dictHash = new Dictionary<string, EinkaufsFaktor>(100);
		/// <summary>
		/// Decimal places kept for the factor before lookup, so 0.333333333333 becomes 0.33333333
		/// in both the cache key and the database query.
		/// </summary>
		public static readonly int EkZuLager_NKS = 8;

		private WindowsControlLibrary.SpecialControls.Einheiten.Einheit einheit;
        private bool reziprok = false;      // es muss jetzt invertiert werden
		private decimal ekMenge = 1;
		private decimal faktorEkZuLager = 1;
		private int einheitID = 0;

		private int id = 0;
		private string hashCode;

		private EinkaufsFaktor() { }


		public WindowsControlLibrary.SpecialControls.Einheiten.Einheit EkEinheit => einheit;
        public bool bFaktorLagerZuEk => reziprok;
        public decimal EKMenge => ekMenge;
        public decimal FaktorEkZuLagerZurAnzeige => faktorEkZuLager;
        /// <summary>
        /// Example: a factor of 4 with the flag set gives 0.25 for calculation, while the display
        /// value stays 4.
        /// </summary>
        public decimal FaktorEkZuLagerZurBerechnung =>
            bFaktorLagerZuEk ? 1M / faktorEkZuLager : faktorEkZuLager;
        public int EkEinheitID => einheitID;
        public int ID => id;



        /// <summary>
        /// Keeps the base Equals; value comparison happens only through == and !=.
        /// </summary>
        public override bool Equals(object Obj)
		{
			return base.Equals (Obj);
		}


		/// <summary>
		/// Two nulls are equal and one null is unequal; otherwise the four values are compared and
		/// the ID is ignored.
		/// </summary>
		public static bool operator ==(EinkaufsFaktor A, EinkaufsFaktor B)
		{
            if (((object)B) == null) return (object)A == null;
			if (((object)A) == null) return false;
			return (A.ekMenge == B.ekMenge) && (A.reziprok == B.reziprok) && (A.einheitID == B.einheitID) && (A.faktorEkZuLager == B.faktorEkZuLager);
		}


		public static bool operator !=(EinkaufsFaktor A, EinkaufsFaktor B)
		{
			return !(A == B);
		}


		/// <summary>
		/// On a cache miss the row is read, and a missing ID throws ArgumentException; a stored 0
		/// for quantity or factor is replaced by 1.
		/// </summary>
		public static EinkaufsFaktor GetEinkaufsFaktor(int ID)
		{
			EinkaufsFaktor EKFak;
			if (dictID.TryGetValue(ID, out EKFak)) return EKFak;
			var db = User.Current.Datenbankverbindung;
			using (var reader = db.getResultReaderEx("SELECT " + db.Functions.SQL_Cache.ExpressionString +
				" * FROM einkauffaktor WHERE EKFaktorID=" + ID.ToString()))
			{
				if (reader.Read())
				{
					EKFak = new EinkaufsFaktor();
					EKFak.id = ID;
					EKFak.einheitID = reader.GetInt32("EkEinheitID");
					EKFak.einheit = EinheitenTabelle.GetEinheitByID(EKFak.einheitID);
					// Column fpFaktorEkZuVk feeds faktorEkZuLager, and bFaktorVkZuEk feeds
					// reziprok.
					var PPSFaktor = reader.GetDecimal("fpFaktorEkZuVk");
					EKFak.faktorEkZuLager = PPSFaktor == 0 ? 1 : PPSFaktor;       // keine Division durch 0
					EKFak.reziprok = reader.GetBoolean("bFaktorVkZuEk");
					var PPSMenge = reader.GetDecimal("fpEKMenge");
					EKFak.ekMenge = PPSMenge == 0 ? 1 : PPSMenge;       // keine Division durch 0
                    EKFak.hashCode = EKFak.GetString4HashCode();
					dictID.Add(ID, EKFak);
					if (!dictHash.ContainsKey(EKFak.hashCode)) dictHash.Add(EKFak.hashCode, EKFak);
				}
				else throw new ArgumentException();
			}
			return EKFak;
		}


		/// <summary>
		/// Takes its values from the base article rather than the article passed in.
		/// </summary>
		public static EinkaufsFaktor GetEinkaufsFaktor(Artikel Artikel)
		{
            var BasisArtikel = Artikel.BasisArtikel;
			return GetEinkaufsFaktor(BasisArtikel.EKMenge, BasisArtikel.FaktorEkZuLagerZurAnzeige, BasisArtikel.EkEinheitID, BasisArtikel.bFaktorLagerZuEk);
		}


		public static EinkaufsFaktor GetEinkaufsFaktor(decimal EKMenge, decimal FaktorEkZuLager, int PPSEinheitID, bool FaktorLagerZuEk)
		{
			// Quantity, factor and unit ID must all be positive.
			if (EKMenge <= 0) throw new ArgumentException("EkMenge zu klein");
            if (FaktorEkZuLager <= 0) throw new ArgumentException("FaktorEkZuLager zu klein");
			if (PPSEinheitID <= 0) throw new ArgumentException("PPSEinheitID");
			// Rounding happens before the key is built, so the cache key, the query and any
			// inserted row all use the rounded factor.
			FaktorEkZuLager = Math.Round(FaktorEkZuLager, EkZuLager_NKS);
			string HashCode = GetString4HashCode(EKMenge, FaktorEkZuLager, PPSEinheitID, FaktorLagerZuEk);
            if (dictHash.TryGetValue(HashCode, out var PF)) return PF;
            var paramsPPS = new Parameter[] {
				new Parameter("fpEKMenge", EKMenge), new Parameter("fpFaktorEkZuVk", FaktorEkZuLager),
				new Parameter("bFaktorVkZuEk", FaktorLagerZuEk), new Parameter("EkEinheitID", PPSEinheitID) };
			var db = User.Current.Datenbankverbindung;
			// LIMIT 1 takes a single ID when several rows hold the same four values.
			object obj = db.getScalar(
				"SELECT " + db.Functions.SQL_Cache.ExpressionString + " EKFaktorID FROM einkauffaktor WHERE fpEKMenge=? AND fpFaktorEkZuVk=? " +
				"AND bFaktorVkZuEk=? AND EKEinheitID=? LIMIT 1", paramsPPS);
			if (obj == null)
			{
				// The new object is built from the parameters without reading the row back.
				int EKFakID = db.InsertValues_ID("einkauffaktor", paramsPPS);
				PF = new EinkaufsFaktor();
				PF.id = EKFakID;
				PF.ekMenge = EKMenge;
				PF.faktorEkZuLager = FaktorEkZuLager;
				PF.reziprok = FaktorLagerZuEk;
				PF.einheitID = PPSEinheitID;
				PF.einheit = EinheitenTabelle.GetEinheitByID(PPSEinheitID);
				PF.hashCode = HashCode;
				dictID.Add(EKFakID, PF);
				if (!dictHash.ContainsKey(HashCode)) dictHash.Add(HashCode, PF);
				return PF;
			}
			else return GetEinkaufsFaktor(Convert.ToInt32(obj));

		}


		/// <summary>
		/// A different quantity goes through the value lookup, keeping factor, unit and flag; an
		/// equal quantity returns the record for the same ID.
		/// </summary>
		public static EinkaufsFaktor GetEinkaufsFaktor_new_EkMenge(EinkaufsFaktor EKF, decimal EkMenge)
		{
			if (EKF.ekMenge != EkMenge)
				return GetEinkaufsFaktor(EkMenge, EKF.faktorEkZuLager, EKF.einheitID, EKF.bFaktorLagerZuEk);
			else return GetEinkaufsFaktor(EKF.ID);
		}


		public static EinkaufsFaktor GetEinkaufsFaktor_new_Einheit(EinkaufsFaktor EKF, int EinheitID)
		{
			if (EKF.einheitID != EinheitID)
				return GetEinkaufsFaktor(EKF.ekMenge, EKF.faktorEkZuLager, EinheitID, EKF.bFaktorLagerZuEk);
			else return GetEinkaufsFaktor(EKF.ID);
		}


		/// <summary>
		/// Hashes the same value key that == compares, so instances that are equal under == hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return GetString4HashCode().GetHashCode();
		}


		static int GetHashCode(EinkaufsFaktor EKF)
		{
			return EKF.GetString4HashCode().GetHashCode();
		}


		/// <summary>
		/// Example: quantity 1, factor 12, flag false and unit 5 give "1_12_1_5"; a set flag is
		/// written as '0' and a cleared flag as '1'.
		/// </summary>
		private string GetString4HashCode()
		{
			return
				ekMenge.ToString("G0") + "_" + faktorEkZuLager.ToString("G0") + "_" +
					(reziprok ? '0' : '1') + "_" + einheitID.ToString();
		}


		private static string GetString4HashCode(decimal EKMenge, decimal FaktorEkZuLager, int EkEinheitID, bool BFaktorLagerZuEk)
		{
			return
				EKMenge.ToString("G0") + "_" + FaktorEkZuLager.ToString("G0") + "_" +
					(BFaktorLagerZuEk ? '0' : '1') + "_" + EkEinheitID.ToString();
		}


		/// <summary>
		/// Clears the static caches and asks the server to flush its query cache; any error from
		/// that flush is swallowed.
		/// </summary>
		public static void Reset()
		{
			stdEKF = null;
			dictID.Clear();
			dictHash.Clear();
			try
			{
				var Connection = User.Current.Datenbankverbindung;
				Connection.EnableExceptions();
				Connection.nonquery("RESET QUERY CACHE");
			}
			catch { }   // Meldung an den Entwickler ist hier nicht nötig. Vermutlich handelt es sich um einen ODBC-Treiber der QC nicht unterstützt.
		}

	}
}
