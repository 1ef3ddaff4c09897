using DatabaseLibrary;

namespace FiBuModul.Sachkonto
{
	public partial class SachKonto
	{
		/// <summary>
		/// Die Position der Umsatzsteuererklärung (UStID der Tabelle ustpositionen, Spalte UStEID der Kontenzeile),
		/// der das Konto zugeordnet ist; 0: keine. Wie die übrigen Zuordnungen des Umsatzsteueraufbaus wird sie beim
		/// Setzen sofort in die Kontenzeile geschrieben.
		/// </summary>
		public int UStEID
		{
			get { return Spalte("UStEID"); }
			set { SpalteSetzen("UStEID", value); }
		}

		/// <summary>Die Position der Anlage UN (Spalte AnlageUN); 0: keine.</summary>
		public int AnlageUN
		{
			get { return Spalte("AnlageUN"); }
			set { SpalteSetzen("AnlageUN", value); }
		}

		/// <summary>Die Position der Anlage UR (Spalte AnlageUR); 0: keine.</summary>
		public int AnlageUR
		{
			get { return Spalte("AnlageUR"); }
			set { SpalteSetzen("AnlageUR", value); }
		}

		/// <summary>Die Zeile der Umsatzsteuervoranmeldung (Spalte UStZeile); 0: keine.</summary>
		public int UStZeile
		{
			get { return Spalte("UStZeile"); }
			set { SpalteSetzen("UStZeile", value); }
		}

		/// <summary>Die Spalte der Umsatzsteuervoranmeldung (Spalte UStSpalte); 0: keine.</summary>
		public int UStSpalte
		{
			get { return Spalte("UStSpalte"); }
			set { SpalteSetzen("UStSpalte", value); }
		}

		private int Spalte(string Name)
		{
			object wert = dbConn.getScalar("SELECT " + Name + " FROM sachkonto WHERE SachKontoID=@id", new Parameter("@id", ID));
			return wert == null || wert is System.DBNull ? 0 : System.Convert.ToInt32(wert);
		}

		private void SpalteSetzen(string Name, int Wert)
		{
			dbConn.nonquery("UPDATE sachkonto SET " + Name + "=@wert WHERE SachKontoID=@id", new Parameter("@wert", Wert), new Parameter("@id", ID));
		}
	}
}
