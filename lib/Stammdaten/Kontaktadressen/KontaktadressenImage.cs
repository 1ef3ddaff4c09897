using System;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Stammdaten.Kontaktadressen
{
	/// <summary>
	/// Das Passbild einer Kontaktadresse (Tabelle kontaktadressenbild, eine Zeile je KontakteID). Das Bild wird beim
	/// ersten Zugriff gelesen; <see cref="Save"/> schreibt ein geändertes Bild (null löscht die Zeile).
	/// </summary>
	public class KontaktadressenImage
	{
		private readonly KontaktadressenbildTable kaB = Tables.Kontaktadressenbild;
		private int id;
		private byte[] imageData;
		private bool gelesen;
		private bool geändert;

		public KontaktadressenImage(int KontakteID)
		{
			id = KontakteID;
		}

		/// <summary>Die Kontaktadresse, zu der das Bild gehört (bei einer neuen Adresse erst beim Speichern bekannt).</summary>
		public void SetID(int KontakteID)
		{
			id = KontakteID;
		}

		public byte[] ImageData
		{
			get
			{
				if (!gelesen)
				{
					if (id > 0)
						imageData = User.Current.Datenbankverbindung.getScalar("SELECT " + kaB.Passbild.ColumnName + " FROM " + kaB.TableName
							+ " WHERE " + kaB.KontakteID.ColumnName + "=@id", new Parameter("id", id)) as byte[];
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

		public void Save()
		{
			if (!geändert || id <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			db.nonquery("DELETE FROM " + kaB.TableName + " WHERE " + kaB.KontakteID.ColumnName + "=@id", new Parameter("id", id));
			if (imageData != null && imageData.Length > 0)
				db.InsertValues(kaB.TableName, new Parameter(kaB.KontakteID.ColumnName, id), new Parameter(kaB.Passbild.ColumnName, imageData));
			geändert = false;
		}
	}
}
