using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BaseControls
{
	public partial class ZephirDBComboBox
	{
		/// <summary>
		/// Runs Query on the client's database and shows its rows (texts stored as language JSON decoded, translated
		/// with SprachModus.Ja).
		/// </summary>
		public void Fill()
		{
			DB_Connection conn = User.Current != null ? User.Current.Datenbankverbindung : null;
			if (conn == null || string.IsNullOrEmpty(this.Query))
				return;
			DataTable tabelle = new DataTable();
			using (DataReaderEx reader = conn.getResultReaderEx(this.Query))
			{
				for (int i = 0; i < reader.FieldCount; i++)
					tabelle.Columns.Add(reader.GetName(i), typeof(object));
				while (reader.Read())
				{
					object[] werte = new object[reader.FieldCount];
					for (int i = 0; i < werte.Length; i++)
						werte[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
					// IDs come back as the server's integer type; the masks read them as int
					if (werte[0] is long || werte[0] is uint || werte[0] is ulong || werte[0] is short || werte[0] is ushort || werte[0] is byte || werte[0] is sbyte)
					{
						decimal d = Convert.ToDecimal(werte[0]);
						if (d >= int.MinValue && d <= int.MaxValue)
							werte[0] = (int)d;
					}
					// a text stored as language JSON ({"ger":"Krank"}) shows its text in the user's language, as the other lists do
					if (werte.Length > 1 && werte[1] is string)
						werte[1] = new ZJson(User.Current.ISO639_2B, (string)werte[1]).GetString();
					// SprachModus.Ja: the texts shown are translated into the user's language
					if (this.SprachModus == SprachModus.Ja && werte.Length > 1 && werte[1] is string)
						werte[1] = Globalization.Sprachtools.TranslateVar((string)werte[1]);
					tabelle.Rows.Add(werte);
				}
			}
			if (tabelle.Columns.Count == 0)
				return;
			this.Anzeigen(tabelle);
		}
	}
}
