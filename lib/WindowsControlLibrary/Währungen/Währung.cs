using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

// The currency class itself stands in 035_Stammdaten/src/WährungsModul/Währung.cs (namespace WährungsModul).
// Callers that named it WindowsControlLibrary.Währungen.Währung name WährungsModul.Währung, a partial class.
// This piece adds the members those callers use beyond it.
namespace WährungsModul
{
	public partial class Währung
	{
		/// <summary>
		/// Der Kurs dieser Währung gegenüber der Mandantenwährung (Einheiten dieser Währung je Einheit der
		/// Mandantenwährung); ein nicht gepflegter Kurs (0) gilt als 1.
		/// </summary>
		public decimal FremdwährungsKurs
		{
			get { return Kurs == decimal.Zero ? 1m : Kurs; }
		}

		/// <summary>
		/// Der Kurs andersherum: Einheiten der Mandantenwährung je Einheit dieser Währung (1 / <see cref="FremdwährungsKurs"/>).
		/// </summary>
		public decimal KursmandantenWährung
		{
			get { return 1m / FremdwährungsKurs; }
		}

		/// <summary>
		/// Ein Kurs, den ein Aufrufer zu dieser Währung mitführt (z.B. die Kalkulation den Kurs zur Zeit der
		/// Kalkulation, neben dem aktuellen <see cref="Kurs"/>); wird nicht gespeichert.
		/// </summary>
		public decimal Tag { get; set; }

		/// <summary>
		/// Das Datum, zu dem der Kurs gilt (waehrung.dateAktDatum, wie <see cref="Stand"/>).
		/// </summary>
		public DateTime Referenzdatum
		{
			get { return Stand; }
		}

		/// <summary>
		/// Wie <see cref="GetByID"/>, gibt aber für eine ID 0 oder eine nicht (mehr) vorhandene Währung die
		/// Mandantenwährung zurück statt einen Fehler zu werfen; null nur, wenn es gar keine Währung gibt.
		/// </summary>
		public static Währung GetByIDnullSafe(int währungID)
		{
			if (währungID > 0) {
				object id = User.Current.Datenbankverbindung.getScalar("SELECT WaehrungID FROM waehrung WHERE WaehrungID=@id",
					new Parameter("id", währungID));
				if (id != null && !(id is DBNull))
					return GetByID(währungID);
			}
			return Mandantenwährung();
		}

		/// <summary>
		/// Die Währung mit dem Kürzel (oder Namen) <paramref name="kurzbez"/>. Gibt es sie nicht, wird sie mit
		/// <paramref name="anlegen"/> neu angelegt (Kürzel und Name = <paramref name="kurzbez"/>, Kurs 1), sonst null.
		/// </summary>
		public static Währung LoadByKurzbez(string kurzbez, bool anlegen)
		{
			if (string.IsNullOrEmpty(kurzbez))
				return null;
			Währung w = GetByTag(kurzbez);
			if (w != null || !anlegen)
				return w;
			w = new Währung(User.Current.Datenbankverbindung);
			w.Kurzbez = kurzbez;
			w.Bezeichnung = kurzbez;
			w.WKZ = kurzbez;
			w.Kurs = 1m;
			w.Nachkommastellen = 2;
			w.Save();
			return w;
		}

		/// <summary>Die Währung des Mandanten: die mit dem Kurs 1, bei mehreren die mit der kleinsten ID.</summary>
		private static Währung Mandantenwährung()
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			object id = dbConn.getScalar("SELECT WaehrungID FROM waehrung WHERE fpKurs=1 ORDER BY WaehrungID LIMIT 1");
			if (id == null || id is DBNull)
				id = dbConn.getScalar("SELECT WaehrungID FROM waehrung ORDER BY WaehrungID LIMIT 1");
			return id == null || id is DBNull ? null : GetByID(Convert.ToInt32(id));
		}
	}
}
