using System;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Datei > Stammdaten > Einheiten: die Maßeinheiten des Mandanten (EinheitenTabelle, Tabelle ppseinheit) in
	/// einer Liste; die gewählte Einheit wird in den Feldern bearbeitet, "Neu" legt eine an, "Speichern" schreibt
	/// sie mit Einheit.Save. Lizenz und Rolle wie die Stammdatenmasken Sprachen und Länder: Neu und das Speichern einer
	/// neuen Einheit mit dem Recht New, einer gespeicherten mit Edit; ohne das Recht sind die Knöpfe grau.
	/// </summary>
	public class EinheitenEditDialog : Form
	{
		private readonly ListView lvEinheiten = new ListView();
		private readonly TextBox tbBezeichnung = new TextBox();
		private readonly TextBox tbMehrzahl = new TextBox();
		private readonly TextBox tbZeichen = new TextBox();
		private readonly TextBox tbFaktor = new TextBox();
		private readonly ComboBox cobKategorie = new ComboBox();
		private readonly CheckBox cbGesperrt = new CheckBox();
		private readonly Button buNeu = new Button();
		private readonly Button buSpeichern = new Button();
		private Einheit einheit;
		private Benutzerverwaltung.DatensatzPermSet dsPermSet;

		public EinheitenEditDialog()
		{
			dsPermSet = new Benutzerverwaltung.DatensatzPermSet("4C", CallaTia.LizenzTyp.Standard, false, this);
			Text = Sprachtools.Translate("Einheiten");
			Width = 640;
			Height = 420;
			lvEinheiten.View = View.Details;
			lvEinheiten.FullRowSelect = true;
			lvEinheiten.MultiSelect = false;
			lvEinheiten.HideSelection = false;
			lvEinheiten.Dock = DockStyle.Left;
			lvEinheiten.Width = 330;
			lvEinheiten.Columns.Add(Sprachtools.Translate("Bezeichnung"), 130);
			lvEinheiten.Columns.Add(Sprachtools.Translate("Zeichen"), 60);
			lvEinheiten.Columns.Add(Sprachtools.Translate("Kategorie"), 110);
			lvEinheiten.SelectedIndexChanged += delegate
			{
				if (lvEinheiten.SelectedItems.Count == 1)
					Anzeigen((Einheit)lvEinheiten.SelectedItems[0].Tag);
			};
			cobKategorie.DropDownStyle = ComboBoxStyle.DropDownList;
			cobKategorie.Items.AddRange(EinheitKategorie.GetValues());
			cbGesperrt.Text = Sprachtools.Translate("Gesperrt");
			buNeu.Text = Sprachtools.Translate("Neu");
			buNeu.Click += delegate { Neu(); };
			buNeu.Enabled = dsPermSet.New;
			buSpeichern.Text = Sprachtools.Translate("Speichern");
			buSpeichern.Click += delegate { Speichern(); };

			int y = 10;
			foreach (Control[] zeile in new Control[][]
			{
				new Control[] { Beschriftung("Bezeichnung"), tbBezeichnung },
				new Control[] { Beschriftung("Mehrzahl"), tbMehrzahl },
				new Control[] { Beschriftung("Zeichen"), tbZeichen },
				new Control[] { Beschriftung("Faktor"), tbFaktor },
				new Control[] { Beschriftung("Kategorie"), cobKategorie },
				new Control[] { cbGesperrt },
				new Control[] { buNeu, buSpeichern },
			})
			{
				int x = 340;
				foreach (Control c in zeile)
				{
					c.Location = new System.Drawing.Point(x, y);
					c.Width = c is Button ? 100 : c is Label ? 125 : 140;
					Controls.Add(c);
					x += 130;
				}
				y += 30;
			}
			Controls.Add(lvEinheiten);
			Laden();
			Neu();
		}

		private static Label Beschriftung(string text)
		{
			return new Label { Text = Sprachtools.Translate(text) };
		}

		public ListView EinheitenListView => lvEinheiten;

		/// <summary>Die Einheit in den Feldern.</summary>
		public Einheit Einheit => einheit;

		private void Laden()
		{
			lvEinheiten.Items.Clear();
			foreach (Einheit e in EinheitenTabelle.GetAllEinheiten())
			{
				ListViewItem item = new ListViewItem(new string[] { e.Bezeichnung, e.Einheitenzeichen, e.Kategorie.ToString() });
				item.Tag = e;
				lvEinheiten.Items.Add(item);
			}
		}

		private void Anzeigen(Einheit e)
		{
			einheit = e;
			tbBezeichnung.Text = e.Bezeichnung;
			tbMehrzahl.Text = e.BezeichnungMZ;
			tbZeichen.Text = e.Einheitenzeichen;
			tbFaktor.Text = e.Faktor.ToString(CultureInfo.CurrentCulture);
			cobKategorie.SelectedItem = e.Kategorie;
			cbGesperrt.Checked = e.Gesperrt;
			// Einheiten, die das Programm fest anspricht, bleiben wie sie sind
			buSpeichern.Enabled = !e.IsSystem && (e.ID == 0 ? dsPermSet.New : dsPermSet.Edit);
		}

		/// <summary>Leert die Felder für eine neue Einheit.</summary>
		public void Neu()
		{
			Anzeigen(new Einheit(EinheitenTabelle.GetEinheiten()) { Faktor = 1m });
			lvEinheiten.SelectedItems.Clear();
			tbBezeichnung.Focus();
		}

		/// <summary>Übernimmt die Felder in die Einheit und speichert sie.</summary>
		public void Speichern()
		{
			decimal faktor;
			if (!(einheit.ID == 0 ? dsPermSet.New : dsPermSet.Edit))
				return;
			if (tbBezeichnung.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."));
			if (!decimal.TryParse(tbFaktor.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out faktor) || faktor <= 0m)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Faktor muss eine Zahl größer als 0 sein."));
			einheit.Bezeichnung = tbBezeichnung.Text.Trim();
			einheit.BezeichnungMZ = tbMehrzahl.Text.Trim();
			einheit.Einheitenzeichen = tbZeichen.Text.Trim();
			einheit.Faktor = faktor;
			einheit.Kategorie = cobKategorie.SelectedItem as EinheitKategorie;
			einheit.Gesperrt = cbGesperrt.Checked;
			einheit.Save();
			Einheit gespeichert = einheit;
			Laden();
			foreach (ListViewItem item in lvEinheiten.Items)
				if (item.Tag == gespeichert)
					item.Selected = true;
		}
	}
}
