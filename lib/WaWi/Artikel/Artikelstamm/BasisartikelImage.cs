using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Das Bild eines Basisartikels (Tabelle basisartikel_bilder, eine Zeile je Basisartikel). Das Bild
	/// wird beim ersten Zugriff gelesen; <see cref="Save"/> schreibt ein geändertes Bild (null löscht die
	/// Zeile).
	/// </summary>
	public class BasisartikelImage
	{
		private readonly int basisartikelID;
		private byte[] imageData;
		private bool gelesen;
		private bool geändert;

		public BasisartikelImage(int BasisartikelID)
		{
			basisartikelID = BasisartikelID;
		}

		public int BasisartikelID => basisartikelID;

		/// <summary>Das Bild (null: keins); liest es beim ersten Zugriff.</summary>
		public byte[] ImageData
		{
			get
			{
				if (!gelesen)
				{
					if (basisartikelID > 0)
					{
						object bild = User.Current.Datenbankverbindung.getScalar(
							"SELECT BLOBBILD FROM basisartikel_bilder WHERE BasisArtikelID=@id", new Parameter("id", basisartikelID));
						imageData = bild as byte[];
					}
					gelesen = true;
				}
				return imageData;
			}
			set
			{
				imageData = value;
				gelesen = true;
				geändert = true;
			}
		}

		/// <summary>Das Bild, soweit schon gelesen oder gesetzt, ohne die Datenbank zu fragen.</summary>
		public byte[] ImageDataReadNoDB => imageData;

		public bool Modified => geändert;

		public void Save()
		{
			if (!geändert || basisartikelID <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			if (imageData == null || imageData.Length == 0)
			{
				db.nonquery("DELETE FROM basisartikel_bilder WHERE BasisArtikelID=@id", new Parameter("id", basisartikelID));
			}
			else
			{
				object vorhanden = db.getScalar("SELECT COUNT(*) FROM basisartikel_bilder WHERE BasisArtikelID=@id", new Parameter("id", basisartikelID));
				if (Convert.ToInt32(vorhanden) > 0)
					db.nonquery("UPDATE basisartikel_bilder SET BLOBBILD=@bild WHERE BasisArtikelID=@id",
						new Parameter("bild", imageData), new Parameter("id", basisartikelID));
				else
					db.InsertValues("basisartikel_bilder", new Parameter("BasisArtikelID", basisartikelID), new Parameter("BLOBBILD", imageData));
			}
			geändert = false;
		}
	}
}
