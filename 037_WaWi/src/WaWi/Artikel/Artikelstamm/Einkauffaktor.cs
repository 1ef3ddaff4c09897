namespace WaWi.Artikel.Artikelstamm {
	
	/// <summary>
	/// Immutable view of a purchase factor record; values come from the database cache, an article
	/// or the caller.
	/// </summary>
	public class EinkaufFaktor {
		private EKFaktorStruct eks;
		public static readonly int EKzuVK_NKS = 8;
		/// <summary>
		/// Process-wide cache by EKFaktorID, filled on load and on insert and never cleared.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int,EKFaktorStruct> dict = new System.Collections.Generic.Dictionary<int,EKFaktorStruct>(64);
		
		#region Konstruktoren
		public EinkaufFaktor(int ID){
			// A cached ID skips the database, so later changes to that row are not seen.
			if (dict.TryGetValue(ID, out eks)) {
				return;
			}
			// Any failure here, including a read on an empty result, is reported as record not
			// found.
			try {

				DatabaseLibrary.DB_Connection dbc=WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
				using (DatabaseLibrary.IDataReaderEx rdr=dbc.getResultReaderEx("SELECT " + dbc.Functions.SQL_Cache.ExpressionString + " fpEKMenge,fpFaktorEkZuVk,aEKEinheit,bFaktorVkZuEk FROM einkauffaktor WHERE EKFaktorID="+ID, new DatabaseLibrary.Parameter[0])) {
					rdr.Read();

					eks=new EKFaktorStruct();
					eks.Menge=rdr.GetDecimal("fpEKMenge");
					eks.Einheit=rdr.GetString("aEKEinheit");
					eks.faktorEkzVk=rdr.GetDecimal("fpFaktorEkZuVk");					
					eks.bfaktorVkZuEk=rdr.GetBoolean("bFaktorVkZuEk");
					dict.Add(ID,eks);
				}

			} catch {
				throw new DatabaseLibrary.Base.ZephirRecordNotFoundException("Es wurde kein Einkauffaktor mit der ID "+ID+" gefunden!");
			}
		}

		public EinkaufFaktor(Artikel artikel){
			BasisArtikel basisArtikel=artikel.BasisArtikel;
			eks.Menge=basisArtikel.EKMenge;
			eks.Einheit=basisArtikel.EKEinheit;
			eks.bfaktorVkZuEk=basisArtikel.bFaktorVkZuEk;
			// Takes the display factor, so a stored 0 arrives here as 1.
			eks.faktorEkzVk=basisArtikel.FaktorEkZuVKZurAnzeige;
		}

		public EinkaufFaktor(decimal ekMenge, decimal faktorEkzuVk, string ekEinheit, bool bFaktorVkZuEk){
			eks.Menge=ekMenge;
			eks.Einheit=ekEinheit;
			eks.bfaktorVkZuEk=bFaktorVkZuEk;
			// Rounded to 8 decimals like GetEinkaufFaktorID, so both build the same stored value.
			eks.faktorEkzVk=System.Math.Round(faktorEkzuVk,EKzuVK_NKS);
		}
		#endregion

		
		#region Eigenschaften
		public decimal EKMenge {
			get{
				return eks.Menge;
			}
		}

		///<summary>der angezeigte FaktorEKzuVk (unabhängig von bFaktorEKzuVk) soll immer mindestens 1 sein, damit im Programm auf <> 0 geprüft werden kann!</summary>
		public decimal FaktorEKzuVKZurAnzeige {
			get {
				// A stored 0 means no factor; 1 keeps callers able to divide or test against 0.
				if(eks.faktorEkzVk==0) return 1;
				return eks.faktorEkzVk;
			}
		}

		/// <summary>wenn bFaktorVkZuEk==true, dann wird der FaktorEkZuVk umgekehrt, damit immer die Formel EK*FaktorEkZuVK = VK angewendet wird.</summary>
		public decimal FaktorEkZuVkZurBerechnung {
			get {
				//wenn in der DB Null, dann 1 zurückgeben, sonst bei bFaktorVkZuEk den umgekehrten Faktor zurückgeben
				if(eks.faktorEkzVk==0) return 1;
				// Inverted so callers always compute EK * factor = VK; a factor of 4 becomes 0.25.
				if (eks.bfaktorVkZuEk)
					return 1/eks.faktorEkzVk;
				return eks.faktorEkzVk;
			}
		}

		public string EKEinheit {
			get{
				return eks.Einheit;
			}
		}

		public bool bFaktorVkZuEk {
			get {
				return eks.bfaktorVkZuEk;
			}
		}
		#endregion
		


		#region Methoden
		public static bool operator == (EinkaufFaktor ekf1,EinkaufFaktor ekf2){
			//2 x null
			if(object.ReferenceEquals(ekf1,null) && object.ReferenceEquals(ekf2,null)) return true;
			//1 x null
			if(object.ReferenceEquals(ekf1,null) || object.ReferenceEquals(ekf2,null)) return false;
				
			//werte vergleichen
			if(ekf1.EKMenge!=ekf2.EKMenge) return false;
			if(ekf1.EKEinheit!=ekf2.EKEinheit) return false;
			// Compares the display factor, so a stored 0 and a stored 1 count as equal.
			if(ekf1.FaktorEKzuVKZurAnzeige!=ekf2.FaktorEKzuVKZurAnzeige) return false;
			if(ekf1.bFaktorVkZuEk!=ekf2.bFaktorVkZuEk) return false;
			return true;
		}

		public static bool operator != (EinkaufFaktor ekf1,EinkaufFaktor ekf2){
			return !(ekf1==ekf2);
		}

		/// <summary>
		/// gibts eine Kombination von ekMenge + ... + bFaktorVkZuEk schon in DB -> liefere den PK zurück, ansonsten lege einen neuen ein und gib anschließend den PK zurück.
		/// </summary>
		/// <param name="ekMenge"></param>
		/// <param name="faktorEkzuVk">wird hier auf EKzuVK_NKS Nachkommastellen gerundet!!!</param>
		/// <param name="ekEinheit"></param>
		/// <param name="bFaktorVkZuEk">wenn true, dann wird faktorEkzuVk intern umgekehrt, damit immer die Formel: EK * FaktorEkZuVk = VK angewendet wird!!! VK / FaktorEkZuVk = EK geht also nicht mehr</param>
		/// <returns></returns>
		public static int GetEinkaufFaktorID(decimal ekMenge, decimal faktorEkzuVk, string ekEinheit, bool bFaktorVkZuEk){
			// Rounds before the lookup so the equality match hits rows saved with the same
			// rounding.
			faktorEkzuVk=System.Math.Round(faktorEkzuVk,EKzuVK_NKS);
			DatabaseLibrary.DB_Connection dbc=WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			object ret;
			DatabaseLibrary.Parameter[] parameter=new DatabaseLibrary.Parameter[]{
																					 new DatabaseLibrary.Parameter("fpEKMenge",ekMenge),
																					 new DatabaseLibrary.Parameter("fpFaktorEkZuVk",faktorEkzuVk),
																					 new DatabaseLibrary.Parameter("aEKEinheit",ekEinheit),
																					 new DatabaseLibrary.Parameter("bFaktorVkZuEk",bFaktorVkZuEk)
																				 };

			ret=dbc.getScalar("SELECT " + dbc.Functions.SQL_Cache.ExpressionString + " EKFaktorID FROM einkauffaktor WHERE fpEKMenge=? AND fpFaktorEkZuVk=? AND aEKEinheit=? AND bFaktorVkZuEk=? LIMIT 1",parameter);
			
			//existiert noch kein solcher Eintrag -> neu einfügen und ID holen
			if (ret==null) {
				// The lookup and the insert are separate steps, so two concurrent callers can both
				// insert the same combination.
				int id=dbc.InsertValues_ID("einkauffaktor",parameter);
				EKFaktorStruct eks=new EKFaktorStruct();
				eks.Menge=ekMenge;
				eks.Einheit=ekEinheit;
				eks.faktorEkzVk=faktorEkzuVk;
				eks.bfaktorVkZuEk=bFaktorVkZuEk;
				// Add throws if the new ID is already cached.
				dict.Add(id,eks);

				return id;
			}
			return System.Convert.ToInt32(ret);
		}

		/// <summary>
		/// Uses reference identity, unlike operator ==, which compares values.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override bool Equals(object obj) {
			return base.Equals(obj);
		}

		#endregion
		
		}
}
