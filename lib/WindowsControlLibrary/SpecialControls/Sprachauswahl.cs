using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Dialog "Sprache wählen" der Sprachvarianten-Masken: listet die Sprachen (Tabelle sprache);
	/// nach OK stehen SprachID (glSprachID) und Sprache (aSprache) der gewählten. Mit
	/// basisspracheBlockieren fehlt die Sprache des Mandanten in der Liste.
	/// </summary>
	public class Sprachauswahl : Form
	{
		private readonly ListBox lbSprachen;
		private readonly Button buOK;
		private readonly Button buAbbrechen;
		private readonly List<KeyValuePair<int, string>> sprachen = new List<KeyValuePair<int, string>>();
		private int sprachID;
		private string sprache = "";

		public Sprachauswahl(DB_Connection dbConn, bool basisspracheBlockieren)
		{
			Text = Sprachtools.Translate("Sprache wählen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(260, 300);

			lbSprachen = new ListBox();
			lbSprachen.Location = new System.Drawing.Point(8, 8);
			lbSprachen.Size = new System.Drawing.Size(244, 250);
			lbSprachen.DoubleClick += (s, e) => { if (lbSprachen.SelectedIndex >= 0) { DialogResult = DialogResult.OK; } };

			buOK = new Button();
			buOK.Text = Sprachtools.Translate("OK");
			buOK.Location = new System.Drawing.Point(96, 266);
			buOK.DialogResult = DialogResult.OK;

			buAbbrechen = new Button();
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.Location = new System.Drawing.Point(177, 266);
			buAbbrechen.DialogResult = DialogResult.Cancel;

			Controls.Add(lbSprachen);
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;

			int basisSprachID = 0;
			if (basisspracheBlockieren)
			{
				object id = dbConn.getScalar("SELECT SprachID FROM mandant LIMIT 1");
				if (id != null && !(id is DBNull))
					basisSprachID = Convert.ToInt32(id);
			}
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT glSprachID, aSprache FROM sprache ORDER BY aSprache"))
			{
				while (dr.Read())
				{
					int id = dr.GetInt32("glSprachID");
					if (id == basisSprachID)
						continue;
					sprachen.Add(new KeyValuePair<int, string>(id, dr.GetString("aSprache")));
					lbSprachen.Items.Add(dr.GetString("aSprache"));
				}
			}
		}

		/// <summary>
		/// Die gewählte Sprache (glSprachID); 0 ohne Wahl.
		/// </summary>
		public int SprachID
		{
			get { return sprachID; }
		}

		/// <summary>
		/// Die Bezeichnung der gewählten Sprache.
		/// </summary>
		public string Sprache
		{
			get { return sprache; }
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (lbSprachen.SelectedIndex < 0)
				{
					// OK without a selected language keeps the dialog open.
					e.Cancel = true;
					return;
				}
				sprachID = sprachen[lbSprachen.SelectedIndex].Key;
				sprache = sprachen[lbSprachen.SelectedIndex].Value;
			}
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Alle Sprachen: Bezeichnung (aSprache) → glSprachID.
		/// </summary>
		public static SortedList<string, int> LadeSprachIDs()
		{
			SortedList<string, int> liste = new SortedList<string, int>();
			using (IDataReaderEx dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT glSprachID, aSprache FROM sprache"))
			{
				while (dr.Read())
				{
					string name = dr.GetString("aSprache");
					if (!liste.ContainsKey(name))
						liste.Add(name, dr.GetInt32("glSprachID"));
				}
			}
			return liste;
		}
	}
}
