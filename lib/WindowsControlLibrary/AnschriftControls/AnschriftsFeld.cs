using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.AnschriftControls
{
	/// <summary>
	/// Eingabefelder einer <see cref="Anschrift"/>: Straße, Postfach, PLZ, Ort, Land und Bundesland. Nach der
	/// Eingabe einer PLZ werden Ort, Bundesland und Vorwahl aus der Tabelle ort vorgeschlagen (<see cref="PopUp"/>).
	/// Eine Eingabe des Benutzers in den Feldern meldet es der Maske mit ContentChanged.
	/// </summary>
	public class AnschriftsFeld : UserControl, IProtectableControl, IValidatableControl, IContentchangeableControl
	{
		/// <summary>Was zur eingegebenen PLZ in der Tabelle ort gefunden wurde.</summary>
		public class AnschriftsPopUp
		{
			/// <summary>Die Telefonvorwahl des gefundenen Orts.</summary>
			public readonly TextBox Vorwahl = new TextBox();
			private readonly List<Control> vorwahlFelder = new List<Control>();

			public AnschriftsPopUp()
			{
				Vorwahl.TextChanged += delegate
				{
					foreach (Control feld in vorwahlFelder)
						feld.Text = Vorwahl.Text;
				};
			}

			/// <summary>Meldet ein Vorwahlfeld an: es folgt der vorgeschlagenen Vorwahl.</summary>
			public void AddVorwahlField(Control Feld)
			{
				vorwahlFelder.Add(Feld);
			}
		}

		public TextBox tbStraße;
		public TextBox tbPostfach;
		public TextBox tbPLZ;
		public TextBox tbOrt;
		public ZephirComboBox cobLand;
		public ZephirComboBox cobBundesland;
		private readonly Label laStraße = new Label();
		private readonly Label laPostfach = new Label();
		private readonly Label laPLZOrt = new Label();
		private readonly Label laLand = new Label();
		private readonly Label laBundesland = new Label();
		private readonly AnschriftsPopUp popUp = new AnschriftsPopUp();
		private Anschrift anschrift;
		private User user;
		private bool geschützt;
		private int margin = 80;
		private bool lädt;

		private class Eintrag
		{
			public int ID { get; set; }
			public string Text { get; set; }
			public override string ToString() { return Text; }
		}

		public AnschriftsFeld()
		{
			tbStraße = new TextBox();
			tbPostfach = new TextBox();
			tbPLZ = new TextBox();
			tbOrt = new TextBox();
			cobLand = new ZephirComboBox();
			cobBundesland = new ZephirComboBox();
			SuspendLayout();
			laStraße.Text = "Straße";
			laPostfach.Text = "Postfach";
			laPLZOrt.Text = "PLZ / Ort";
			laLand.Text = "Land";
			laBundesland.Text = "Bundesland";
			tbStraße.Name = "tbStraße";
			tbPostfach.Name = "tbPostfach";
			tbPLZ.Name = "tbPLZ";
			tbOrt.Name = "tbOrt";
			cobLand.Name = "cobLand";
			cobBundesland.Name = "cobBundesland";
			cobLand.DropDownStyle = ComboBoxStyle.DropDownList;
			cobBundesland.DropDownStyle = ComboBoxStyle.DropDownList;
			tbPLZ.Leave += new EventHandler(tbPLZ_Leave);
			cobLand.SelectedIndexChanged += new EventHandler(cobLand_SelectedIndexChanged);
			foreach (Control feld in new Control[] { tbStraße, tbPostfach, tbPLZ, tbOrt })
				feld.TextChanged += new EventHandler(Feld_Changed);
			cobLand.SelectedIndexChanged += new EventHandler(Feld_Changed);
			cobBundesland.SelectedIndexChanged += new EventHandler(Feld_Changed);
			Controls.AddRange(new Control[] { laStraße, tbStraße, laPostfach, tbPostfach, laPLZOrt, tbPLZ, tbOrt, laLand, cobLand, laBundesland, cobBundesland });
			Name = "AnschriftsFeld";
			Size = new Size(320, 130);
			ResumeLayout(false);
			Anordnen();
		}

		/// <summary>
		/// Five rows where the control is high enough for them; the masks mostly give it the height of four rows
		/// (about 88 px), then Land and Bundesland share the last row.
		/// </summary>
		private void Anordnen()
		{
			bool fünfZeilen = Height >= 5 * 22;
			int zeile = fünfZeilen ? Math.Min(26, Height / 5) : 22;
			int breite = Math.Max(60, Width - margin);
			Label[] labels = { laStraße, laPostfach, laPLZOrt, laLand, laBundesland };
			for (int i = 0; i < labels.Length; i++) {
				labels[i].Location = new Point(0, 3 + i * zeile);
				labels[i].Size = new Size(margin - 4, 20);
			}
			tbStraße.SetBounds(margin, 0, breite, 20);
			tbPostfach.SetBounds(margin, zeile, breite, 20);
			tbPLZ.SetBounds(margin, 2 * zeile, 60, 20);
			tbOrt.SetBounds(margin + 64, 2 * zeile, Math.Max(20, breite - 64), 20);
			if (fünfZeilen) {
				cobLand.SetBounds(margin, 3 * zeile, breite, 21);
				cobBundesland.SetBounds(margin, 4 * zeile, breite, 21);
				return;
			}
			int hälfte = (breite - 4) / 2;
			cobLand.SetBounds(margin, 3 * zeile, hälfte, 21);
			laBundesland.Location = new Point(margin + hälfte + 4, 3 + 3 * zeile);
			cobBundesland.SetBounds(margin + hälfte + margin, 3 * zeile, Math.Max(20, hälfte - margin + 4), 21);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (tbStraße != null)
				Anordnen();
		}

		/// <summary>Die Breite der Beschriftungen links der Eingabefelder.</summary>
		[DefaultValue(80)]
		public int MarginLabelsTextboxen
		{
			get { return margin; }
			set
			{
				margin = value;
				Anordnen();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}

		[Browsable(false)]
		public AnschriftsPopUp PopUp
		{
			get { return popUp; }
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				tbStraße.ReadOnly = tbPostfach.ReadOnly = tbPLZ.ReadOnly = tbOrt.ReadOnly = value;
				cobLand.Enabled = cobBundesland.Enabled = !value;
			}
		}

		/// <summary>Die angezeigte Anschrift; beim Lesen stehen die Eingaben schon darin.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Anschrift Anschrift
		{
			get
			{
				ValidateAndAcceptChanges();
				return anschrift;
			}
			set
			{
				anschrift = value;
				Anzeigen();
			}
		}

		private void Anzeigen()
		{
			lädt = true;
			try {
				if (cobLand.Items.Count == 0)
					LänderLaden();
				tbStraße.Text = anschrift == null ? "" : anschrift.Straße;
				tbPostfach.Text = anschrift == null ? "" : anschrift.Postfach;
				tbPLZ.Text = anschrift == null ? "" : anschrift.Plz;
				tbOrt.Text = anschrift == null ? "" : anschrift.Ort;
				cobLand.SelectedID = anschrift == null ? 0 : anschrift.LandID;
				BundesländerLaden();
				Wählen(cobBundesland, anschrift == null ? 0 : anschrift.BundID);
			}
			finally {
				lädt = false;
			}
		}

		/// <summary>Schreibt die Eingaben in die Anschrift (nicht in die Datenbank); die Felder sind immer gültig.</summary>
		public bool ValidateAndAcceptChanges()
		{
			if (anschrift == null || geschützt)
				return true;
			anschrift.Straße = tbStraße.Text.Trim();
			anschrift.Postfach = tbPostfach.Text.Trim();
			anschrift.Plz = tbPLZ.Text.Trim();
			anschrift.Ort = tbOrt.Text.Trim();
			anschrift.LandID = cobLand.SelectedID;
			Eintrag bund = cobBundesland.SelectedItem as Eintrag;
			anschrift.BundID = bund == null ? 0 : bund.ID;
			return true;
		}

		private bool modified;

		/// <summary>Ob die Felder seit dem letzten Zurücksetzen (false) geändert wurden.</summary>
		[Browsable(false)]
		public bool Modified
		{
			get { return modified || tbStraße.Modified || tbPostfach.Modified || tbPLZ.Modified || tbOrt.Modified; }
			set { modified = tbStraße.Modified = tbPostfach.Modified = tbPLZ.Modified = tbOrt.Modified = value; }
		}

		/// <summary>Zeigt die Anschrift auf einer Karte im Browser.</summary>
		public void buKarte_Click(object sender, EventArgs e)
		{
			string adresse = string.Join(" ", tbStraße.Text.Trim(), tbPLZ.Text.Trim(), tbOrt.Text.Trim(), cobLand.Text.Trim()).Trim();
			if (adresse.Length > 0)
				System.Diagnostics.Process.Start("https://www.openstreetmap.org/search?query=" + Uri.EscapeDataString(adresse));
		}

		private void LänderLaden()
		{
			if (DesignMode || User == null)
				return;
			cobLand.Items.Clear();
			cobLand.Items.Add(new ZephirComboBox.Eintrag(0, ""));
			using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx("SELECT LandID, aLandname FROM land ORDER BY aLandname")) {
				while (dr.Read())
					cobLand.Items.Add(new ZephirComboBox.Eintrag(dr.GetInt32("LandID"), dr.GetNullsafeString("aLandname")));
			}
		}

		private void BundesländerLaden()
		{
			cobBundesland.Items.Clear();
			cobBundesland.Items.Add(new Eintrag { ID = 0, Text = "" });
			int landID = cobLand.SelectedID;
			if (landID == 0 || DesignMode || User == null)
				return;
			using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx("SELECT BundID, aBundname FROM bundesland WHERE LandID=@land ORDER BY aBundname",
				new Parameter("land", landID))) {
				while (dr.Read())
					cobBundesland.Items.Add(new Eintrag { ID = dr.GetInt32("BundID"), Text = dr.GetNullsafeString("aBundname") });
			}
		}

		private static void Wählen(ComboBox cob, int id)
		{
			foreach (Eintrag e in cob.Items)
				if (e.ID == id) {
					cob.SelectedItem = e;
					return;
				}
			cob.SelectedIndex = cob.Items.Count > 0 ? 0 : -1;
		}

		/// <summary>Der Benutzer hat ein Feld geändert (nicht das Anzeigen einer Anschrift, nicht die Maske, die die Felder leert).</summary>
		public event EventHandler ContentChanged;

		private void Feld_Changed(object sender, EventArgs e)
		{
			if (!lädt && ContainsFocus && ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		private void cobLand_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!lädt) {
				modified = true;
				BundesländerLaden();
			}
		}

		/// <summary>Sucht die PLZ in der Tabelle ort und schlägt Ort, Bundesland und Vorwahl vor.</summary>
		private void tbPLZ_Leave(object sender, EventArgs e)
		{
			if (geschützt || tbPLZ.Text.Trim().Length == 0 || DesignMode || User == null)
				return;
			int gewählt = cobLand.SelectedID;
			string sql = "SELECT aOrt, BundID, LandID, aVorwahl FROM ort WHERE aPLZ=@plz";
			List<Parameter> p = new List<Parameter>();
			p.Add(new Parameter("plz", tbPLZ.Text.Trim()));
			if (gewählt > 0) {
				sql += " AND LandID=@land";
				p.Add(new Parameter("land", gewählt));
			}
			int landID, bundID;
			using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx(sql + " LIMIT 1", p.ToArray())) {
				if (!dr.Read())
					return;
				if (tbOrt.Text.Trim().Length == 0)
					tbOrt.Text = dr.GetNullsafeString("aOrt");
				popUp.Vorwahl.Text = dr.GetNullsafeString("aVorwahl");
				landID = dr.GetNullsafeInt("LandID");
				bundID = dr.GetNullsafeInt("BundID");
			}
			if (gewählt == 0)
				cobLand.SelectedID = landID;
			Wählen(cobBundesland, bundID);
		}
	}
}
