using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Das Bild eines Geschäftspartners (Tabelle kunden_bilder, eine Zeile je Kunde/Lieferant). Das Bild
	/// wird beim ersten Zugriff gelesen; <see cref="Save"/> schreibt ein geändertes Bild (null löscht die
	/// Zeile).
	/// </summary>
	public class GeschäftspartnerImage
	{
		private readonly int kundenID;
		private byte[] imageData;
		private bool gelesen;
		private bool geändert;

		public GeschäftspartnerImage(int KundenID)
		{
			kundenID = KundenID;
		}

		public int KundenID => kundenID;

		/// <summary>Das Bild (null: keins); liest es beim ersten Zugriff.</summary>
		public byte[] ImageData
		{
			get
			{
				if (!gelesen)
				{
					if (kundenID > 0)
					{
						object bild = User.Current.Datenbankverbindung.getScalar(
							"SELECT blobBild FROM kunden_bilder WHERE KundenID=@id", new Parameter("id", kundenID));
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

		public bool Modified => geändert;

		public void Save()
		{
			if (!geändert || kundenID <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			if (imageData == null || imageData.Length == 0)
			{
				db.nonquery("DELETE FROM kunden_bilder WHERE KundenID=@id", new Parameter("id", kundenID));
			}
			else
			{
				object vorhanden = db.getScalar("SELECT COUNT(*) FROM kunden_bilder WHERE KundenID=@id", new Parameter("id", kundenID));
				if (Convert.ToInt32(vorhanden) > 0)
					db.nonquery("UPDATE kunden_bilder SET blobBild=@bild WHERE KundenID=@id",
						new Parameter("bild", imageData), new Parameter("id", kundenID));
				else
					db.InsertValues("kunden_bilder", new Parameter("KundenID", kundenID), new Parameter("blobBild", imageData));
			}
			geändert = false;
		}
	}
}
