using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// Datei > Administration > Dokumentenpfade: die Ablageverzeichnisse der Dokumente je Bereich (die eine Zeile der
	/// Tabelle dokumentenpfade, die DocPfad liest), je Bereich ein Feld; "Speichern" schreibt sie.
	/// </summary>
	public class DocPathFormular : Form
	{
		private readonly DB_Connection dbConn;
		private readonly Dictionary<string, TextBox> felder = new Dictionary<string, TextBox>();
		private int id;

		public DocPathFormular(User user)
		{
			dbConn = user.Datenbankverbindung;
			Text = Sprachtools.Translate("Dokumentenpfade");
			Size = new Size(620, 560);
			Panel pnFelder = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
			Button buSpeichern = new Button { Text = Sprachtools.Translate("Speichern"), Dock = DockStyle.Bottom };
			buSpeichern.Click += delegate { Speichern(); };
			int y = 8;
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM dokumentenpfade ORDER BY ID LIMIT 1"))
			{
				bool zeile = dr.Read();
				for (int i = 0; i < dr.FieldCount; i++)
				{
					string name = dr.GetName(i);
					if (name == "ID")
					{
						id = zeile ? Convert.ToInt32(dr.GetValue(i)) : 0;
						continue;
					}
					pnFelder.Controls.Add(new Label { Text = Sprachtools.Translate(name.Replace('_', ' ')), Location = new Point(8, y + 3), Width = 140 });
					TextBox tb = new TextBox { Location = new Point(150, y), Width = 420, Text = zeile && !dr.IsDBNull(i) ? Convert.ToString(dr.GetValue(i)) : "" };
					pnFelder.Controls.Add(tb);
					felder[name] = tb;
					y += 26;
				}
			}
			Controls.Add(pnFelder);
			Controls.Add(buSpeichern);
		}

		public void Speichern()
		{
			List<Parameter> werte = new List<Parameter>();
			foreach (KeyValuePair<string, TextBox> feld in felder)
				werte.Add(new Parameter(feld.Key, feld.Value.Text.Trim()));
			if (id == 0)
				id = dbConn.InsertValues_ID("dokumentenpfade", werte.ToArray());
			else
				dbConn.UpdateValues("dokumentenpfade", "ID=" + id, werte.ToArray());
		}
	}
}
