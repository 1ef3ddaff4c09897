using System;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Suche der Mitarbeiter (Tabelle personal) im PersonalFormular: Suchtext über Nummer, Name,
	/// Vorname und Matchcode; aktive oder nur ausgeschiedene Mitarbeiter, Mitarbeiter oder nur
	/// Bewerber. Die Zeilen tragen die PersID im Tag.
	/// </summary>
	public class PersonalSuchPanel : SuchPanel
	{
		public ZephirTextBox tbSuchText;
		public ZephirCheckBox cbNurAusgeschiedeneAnzeigen;
		public ZephirCheckBox cbBewerber;
		public FocusableGroupBox PersonalGroupBox;
		private ZephirLabel laSuche;
		private ZephirLabel laErgebnis;
		private ZephirListView lvPersonal;
		private ColumnHeader chNummer;
		private ColumnHeader chName;
		private ColumnHeader chVorname;
		private ColumnHeader chEintritt;
		private bool suche;

		public PersonalSuchPanel()
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			lvPersonal.SetColumnTypes(ZephirColumnTypes.Text, ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.String);
		}

		/// <summary>Die Liste der gefundenen Mitarbeiter.</summary>
		public ZephirListView PersonalListView
		{
			get { return lvPersonal; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvPersonal; }
		}

		/// <summary>Nur Bewerber suchen (Bewerberformular).</summary>
		public bool NurBewerber
		{
			get { return cbBewerber.Checked; }
			set { cbBewerber.Checked = value; }
		}

		/// <summary>Das Formular dient der Auswahl eines Mitarbeiters.</summary>
		public bool Suche
		{
			get { return suche; }
			set { suche = value; }
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>Sucht den Mitarbeiter mit der Nummer (leer: alle).</summary>
		public void VorauswahlSetzen(string nummer)
		{
			tbSuchText.Text = string.IsNullOrEmpty(nummer) ? Sprachtools.Translate("*") : nummer;
			SucheBeginnen();
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				return;
			string where = " WHERE p.bMitarbeiternochaktiv=" + (cbNurAusgeschiedeneAnzeigen.Checked ? "0" : "1")
				+ " AND p.bBewerber=" + (cbBewerber.Checked ? "1" : "0") + " AND ";
			where += SucheToolkit.GetSuchString(new string[] { "p.Nummer", "p.aName", "p.aVName", "p.Matchcode" }, tbSuchText.Text);
			ArrayList zeilen = new ArrayList();
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT p.PersID, p.Nummer, p.aName, p.aVName, p.dateEintritt FROM personal p" + where + " ORDER BY p.Nummer"))
			{
				while (rd.Read())
				{
					ListViewItem lvi = new ListViewItem(new string[lvPersonal.Columns.Count]);
					lvi.SubItems[chNummer.Index].Text = rd.GetString("Nummer");
					lvi.SubItems[chName.Index].Text = rd.GetString("aName");
					lvi.SubItems[chVorname.Index].Text = rd.GetString("aVName");
					lvi.SubItems[chEintritt.Index].Text = rd.GetZephirDate("dateEintritt") != null ? rd.GetZephirDate("dateEintritt").Date.ToShortDateString() : "";
					lvi.Tag = rd.GetInt32("PersID");
					zeilen.Add(lvi);
				}
			}
			lvPersonal.BeginUpdate();
			lvPersonal.Items.Clear();
			lvPersonal.Items.AddRange((ListViewItem[])zeilen.ToArray(typeof(ListViewItem)));
			lvPersonal.EndUpdate();
			DisplayResultStatus(laErgebnis, zeilen.Count);
		}

		private void InitializeComponent()
		{
			this.PersonalGroupBox = new FocusableGroupBox();
			this.laSuche = new ZephirLabel();
			this.tbSuchText = new ZephirTextBox();
			this.cbNurAusgeschiedeneAnzeigen = new ZephirCheckBox();
			this.cbBewerber = new ZephirCheckBox();
			this.laErgebnis = new ZephirLabel();
			this.lvPersonal = new ZephirListView();
			this.chNummer = new ColumnHeader();
			this.chName = new ColumnHeader();
			this.chVorname = new ColumnHeader();
			this.chEintritt = new ColumnHeader();
			this.PersonalGroupBox.SuspendLayout();
			this.SuspendLayout();

			this.laSuche.Location = new System.Drawing.Point(8, 20);
			this.laSuche.Size = new System.Drawing.Size(60, 20);
			this.laSuche.Text = Sprachtools.Translate("Suche");
			this.tbSuchText.Location = new System.Drawing.Point(70, 18);
			this.tbSuchText.Size = new System.Drawing.Size(180, 20);
			this.tbSuchText.TextChanged += new EventHandler(this.OnBenutzereingabe);
			this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(8, 44);
			this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(200, 20);
			this.cbNurAusgeschiedeneAnzeigen.Text = Sprachtools.Translate("nur ausgeschiedene anzeigen");
			this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new EventHandler(this.OnBenutzereingabe);
			this.cbBewerber.Location = new System.Drawing.Point(8, 66);
			this.cbBewerber.Size = new System.Drawing.Size(200, 20);
			this.cbBewerber.Text = Sprachtools.Translate("Bewerber");
			this.cbBewerber.Visible = false;
			this.laErgebnis.Location = new System.Drawing.Point(8, 88);
			this.laErgebnis.Size = new System.Drawing.Size(240, 18);

			this.chNummer.Text = Sprachtools.Translate("Pers.-Nr.");
			this.chName.Text = Sprachtools.Translate("Name");
			this.chVorname.Text = Sprachtools.Translate("Vorname");
			this.chEintritt.Text = Sprachtools.Translate("beschäftigt seit");
			this.lvPersonal.Columns.AddRange(new ColumnHeader[] { this.chNummer, this.chName, this.chVorname, this.chEintritt });
			this.lvPersonal.Dock = DockStyle.Fill;
			this.lvPersonal.FullRowSelect = true;
			this.lvPersonal.HideSelection = false;
			this.lvPersonal.MultiSelect = false;
			this.lvPersonal.View = View.Details;

			this.PersonalGroupBox.Controls.Add(this.lvPersonal);
			this.PersonalGroupBox.Dock = DockStyle.Fill;
			this.PersonalGroupBox.Text = Sprachtools.Translate("Mitarbeiter");

			Panel kopf = new Panel();
			kopf.Dock = DockStyle.Top;
			kopf.Height = 110;
			kopf.Controls.AddRange(new Control[] { this.laSuche, this.tbSuchText, this.cbNurAusgeschiedeneAnzeigen, this.cbBewerber, this.laErgebnis });

			this.Controls.Add(this.PersonalGroupBox);
			this.Controls.Add(kopf);
			this.Size = new System.Drawing.Size(260, 480);
			this.PersonalGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
