using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
	/// <summary>
	/// Das Bild eines Ansprechpartners (Tabelle ansp_bilder, eine Zeile je Ansprechpartner). Das Bild
	/// wird beim ersten Zugriff gelesen; <see cref="Save"/> schreibt ein geändertes Bild (null löscht die
	/// Zeile).
	/// </summary>
	public class AnsprechpartnerImage
	{
		private readonly int anspID;
		private byte[] imageData;
		private bool gelesen;
		private bool geändert;

		public AnsprechpartnerImage(int AnspID)
		{
			anspID = AnspID;
		}

		public int AnspID => anspID;

		/// <summary>Das Bild (null: keins); liest es beim ersten Zugriff.</summary>
		public byte[] ImageData
		{
			get
			{
				if (!gelesen)
				{
					if (anspID > 0)
					{
						object bild = User.Current.Datenbankverbindung.getScalar(
							"SELECT blobBild FROM ansp_bilder WHERE AnspID=@id", new Parameter("id", anspID));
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
			if (!geändert || anspID <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			if (imageData == null || imageData.Length == 0)
			{
				db.nonquery("DELETE FROM ansp_bilder WHERE AnspID=@id", new Parameter("id", anspID));
			}
			else
			{
				object vorhanden = db.getScalar("SELECT COUNT(*) FROM ansp_bilder WHERE AnspID=@id", new Parameter("id", anspID));
				if (Convert.ToInt32(vorhanden) > 0)
					db.nonquery("UPDATE ansp_bilder SET blobBild=@bild WHERE AnspID=@id",
						new Parameter("bild", imageData), new Parameter("id", anspID));
				else
					db.InsertValues("ansp_bilder", new Parameter("AnspID", anspID), new Parameter("blobBild", imageData));
			}
			geändert = false;
		}
	}
}
