using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	/// <summary>
	/// Auswahl eines Formulars (Tabelle formulare) über seinen Matchcode; die Bezeichnung steht daneben. Mit
	/// FormularFilter (eine FormularID mit Variante 0) stehen nur die Formulare dieses Moduls und dieser Maske zur
	/// Wahl, mit VariantenLaden auch deren Varianten (sonst nur Variante 0); die Suche listet sie.
	/// </summary>
	public class FormularPicker : BasePicker
	{
		private const int FormularMaske = 0x7FFFFC00;
		private int formularID;
		private int formularFilter;
		private bool variantenLaden;

		public FormularPicker() : base(true)
		{
		}

		/// <summary>Das Bezeichnungsfeld (die Masken sperren es).</summary>
		public new ZephirTextBox tbBezeichnung
		{
			get { return base.tbBezeichnung; }
		}

		/// <summary>Die ID des gewählten Formulars (0: keines); Setzen zeigt Matchcode und Bezeichnung.</summary>
		[DefaultValue(0)]
		public int FormularID
		{
			get { return formularID; }
			set
			{
				formularID = 0;
				string matchcode = "", name = "";
				if (value != 0)
					foreach (IList z in Verbindung().getmore("SELECT FormularID,aMatchcode,aName FROM formulare WHERE FormularID=@id", new Parameter("id", value)))
					{
						formularID = Convert.ToInt32(z[0]);
						matchcode = "" + z[1];
						name = "" + z[2];
					}
				Nummer = matchcode;
				Bezeichnung = name;
				OnAuswahlGeändert();
			}
		}

		/// <summary>Modul und Maske der wählbaren Formulare als FormularID mit Variante 0 (0: alle).</summary>
		[DefaultValue(0)]
		public int FormularFilter
		{
			get { return formularFilter; }
			set { formularFilter = value; }
		}

		/// <summary>Auch die Varianten der gefilterten Formulare stehen zur Wahl.</summary>
		[DefaultValue(false)]
		public bool VariantenLaden
		{
			get { return variantenLaden; }
			set { variantenLaden = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return formularID; }
			set { FormularID = value; }
		}

		private DB_Connection Verbindung()
		{
			return User.Datenbankverbindung;
		}

		/// <summary>Die wählbaren Formulare: je Zeile FormularID, Matchcode, Bezeichnung.</summary>
		public IList Formulare(string Matchcode)
		{
			string sql = "SELECT FormularID,aMatchcode,aName FROM formulare WHERE aMatchcode LIKE @such";
			if (formularFilter != 0)
				sql += variantenLaden ? " AND (FormularID & " + FormularMaske + ")=@filter" : " AND FormularID=@filter";
			return Verbindung().getmore(sql + " ORDER BY aMatchcode,FormularID",
				new Parameter("such", (Matchcode ?? "").Replace("%", "\\%").Replace("_", "\\_") + "%"),
				new Parameter("filter", formularFilter & FormularMaske));
		}

		protected override bool Suchen()
		{
			using (Form dlg = new Form())
			{
				ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
				lv.Columns.Add(Sprachtools.Translate("Matchcode"), 140);
				lv.Columns.Add(Sprachtools.Translate("Bezeichnung"), 260);
				foreach (IList z in Formulare(""))
					lv.Items.Add(new ListViewItem(new string[] { "" + z[1], "" + z[2] }) { Tag = Convert.ToInt32(z[0]) });
				lv.DoubleClick += delegate
				{
					if (lv.SelectedItems.Count == 1)
						dlg.DialogResult = DialogResult.OK;
				};
				dlg.Text = Sprachtools.Translate("Formular auswählen");
				dlg.Size = new Size(440, 360);
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.Controls.Add(lv);
				if (dlg.ShowDialog(this) != DialogResult.OK || lv.SelectedItems.Count != 1)
					return false;
				FormularID = (int)lv.SelectedItems[0].Tag;
				return true;
			}
		}

		protected override void PickerValidating()
		{
			if (Nummer == "")
			{
				FormularID = 0;
				return;
			}
			foreach (IList z in Formulare(Nummer))
				if (string.Equals("" + z[1], Nummer, StringComparison.OrdinalIgnoreCase))
				{
					FormularID = Convert.ToInt32(z[0]);
					return;
				}
			formularID = 0;
			throw new ApplicationException(Sprachtools.Translate("Das Formular {0} ist nicht vorhanden.", Nummer));
		}
	}
}
