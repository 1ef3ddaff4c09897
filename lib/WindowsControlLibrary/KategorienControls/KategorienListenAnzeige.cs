using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Strukturen;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>
	/// Zeigt die Kategorien eines Objekts (<see cref="KategorienListe"/>) und, wenn gesetzt, seine Strukturknoten
	/// (<see cref="StrukturenListe"/>); mit "Hinzufügen"/"Entfernen" wird die Zuordnung geändert.
	/// </summary>
	public class KategorienListenAnzeige : UserControl, IProtectableControl
	{
		private readonly ListBox lbKategorien = new ListBox();
		private readonly Button buHinzufügen = new Button();
		private readonly Button buEntfernen = new Button();
		private KategorienListe kategorienListe;
		private StrukturenListe strukturListe;
		private bool geschützt;

		public KategorienListenAnzeige()
		{
			SuspendLayout();
			lbKategorien.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lbKategorien.IntegralHeight = false;
			lbKategorien.Location = new Point(0, 0);
			lbKategorien.Name = "lbKategorien";
			lbKategorien.Size = new Size(200, 120);
			buHinzufügen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buHinzufügen.Name = "buHinzufügen";
			buHinzufügen.Text = "Hinzufügen";
			buHinzufügen.Size = new Size(96, 23);
			buHinzufügen.Location = new Point(0, 124);
			buHinzufügen.Click += new EventHandler(buHinzufügen_Click);
			buEntfernen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buEntfernen.Name = "buEntfernen";
			buEntfernen.Text = "Entfernen";
			buEntfernen.Size = new Size(96, 23);
			buEntfernen.Location = new Point(100, 124);
			buEntfernen.Click += new EventHandler(buEntfernen_Click);
			Controls.Add(lbKategorien);
			Controls.Add(buHinzufügen);
			Controls.Add(buEntfernen);
			Name = "KategorienListenAnzeige";
			Size = new Size(200, 148);
			ResumeLayout(false);
		}

		/// <summary>Die angezeigte Kategorienliste.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KategorienListe KategorienListe
		{
			get { return kategorienListe; }
			set
			{
				kategorienListe = value;
				Anzeigen();
			}
		}

		/// <summary>Die Strukturknoten, die mit angezeigt werden (nur lesend).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StrukturenListe StrukturListe
		{
			get { return strukturListe; }
			set
			{
				strukturListe = value;
				Anzeigen();
			}
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				buHinzufügen.Enabled = buEntfernen.Enabled = !value;
			}
		}

		private void Anzeigen()
		{
			lbKategorien.BeginUpdate();
			lbKategorien.Items.Clear();
			if (kategorienListe != null)
				foreach (Kategorie k in kategorienListe.Items)
					lbKategorien.Items.Add(k);
			if (strukturListe != null)
				foreach (Struktur s in strukturListe.Items)
					lbKategorien.Items.Add(s);
			lbKategorien.EndUpdate();
		}

		private void buHinzufügen_Click(object sender, EventArgs e)
		{
			if (geschützt || kategorienListe == null)
				return;
			using (KategorienAuswahlDialog dlg = new KategorienAuswahlDialog(Benutzerverwaltung.User.Current, kategorienListe.KategorienTyp, -1, 0)) {
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK && dlg.Kategorie != null && !dlg.Kategorie.IsRoot) {
					kategorienListe.Add(dlg.Kategorie.KategorienID, dlg.Kategorie.Bezeichnung);
					Anzeigen();
				}
			}
		}

		private void buEntfernen_Click(object sender, EventArgs e)
		{
			if (geschützt || lbKategorien.SelectedItem == null)
				return;
			Kategorie k = lbKategorien.SelectedItem as Kategorie;
			if (k != null && kategorienListe != null)
				kategorienListe.Remove(k.KategorienID);
			Struktur s = lbKategorien.SelectedItem as Struktur;
			if (s != null && strukturListe != null)
				strukturListe.Remove(s.StrukturID);
			Anzeigen();
		}
	}
}
