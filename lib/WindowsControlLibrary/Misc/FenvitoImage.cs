using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Das Bild eines Datensatzes in seiner Bildertabelle (eine Zeile je Datensatz: Schlüsselspalte und blobBild).
	/// Das Bild wird beim ersten Zugriff gelesen; <see cref="Save"/> schreibt ein geändertes Bild (null löscht
	/// die Zeile). Die Bilder der Geschäftspartner, Ansprechpartner, Basisartikel … leiten davon ab.
	/// </summary>
	public class FenvitoImage
	{
		private readonly string tabelle;
		private readonly string schlüsselspalte;
		private int id;
		private byte[] imageData;
		private bool gelesen;
		private bool geändert;

		protected FenvitoImage(string Tabelle, string Schlüsselspalte, int ID)
		{
			tabelle = Tabelle;
			schlüsselspalte = Schlüsselspalte;
			id = ID;
		}

		/// <summary>Die ID des Datensatzes, zu dem das Bild gehört.</summary>
		protected int DatensatzID => id;

		/// <summary>Bindet das Bild an den Datensatz, sobald dieser seine ID hat (vor <see cref="Save"/>).</summary>
		public void SetID(int ID)
		{
			id = ID;
		}

		/// <summary>Das Bild (null: keins); liest es beim ersten Zugriff.</summary>
		public byte[] ImageData
		{
			get
			{
				if (!gelesen)
				{
					if (id > 0)
					{
						object bild = User.Current.Datenbankverbindung.getScalar(
							"SELECT blobBild FROM " + tabelle + " WHERE " + schlüsselspalte + "=@id", new Parameter("id", id));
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
			if (!geändert || id <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			if (imageData == null || imageData.Length == 0)
			{
				db.nonquery("DELETE FROM " + tabelle + " WHERE " + schlüsselspalte + "=@id", new Parameter("id", id));
			}
			else
			{
				object vorhanden = db.getScalar("SELECT COUNT(*) FROM " + tabelle + " WHERE " + schlüsselspalte + "=@id", new Parameter("id", id));
				if (Convert.ToInt32(vorhanden) > 0)
					db.nonquery("UPDATE " + tabelle + " SET blobBild=@bild WHERE " + schlüsselspalte + "=@id",
						new Parameter("bild", imageData), new Parameter("id", id));
				else
					db.InsertValues(tabelle, new Parameter(schlüsselspalte, id), new Parameter("blobBild", imageData));
			}
			geändert = false;
		}
	}
}
