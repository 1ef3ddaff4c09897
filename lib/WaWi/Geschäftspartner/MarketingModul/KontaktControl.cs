using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace WaWi.Geschäftspartner.MarketingModul
{
	/// <summary>
	/// Die Kontakte (Tabelle kontakte) eines Teilnehmers (TeilnehmerTyp, TeilnehmerID) als Liste; NeuerKontakt,
	/// EditKontakt und DeleteKontakt legen an, ändern und löschen über die Datenklasse Kontakt.
	/// </summary>
	public class KontaktControl : FenvitoUserControl, IKontaktControl, IProtectableControl
	{
		public ZephirListView KontaktControlListView = new ZephirListView();
		private int teilnehmerID;
		private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
		private bool isProtected;

		public KontaktControl()
		{
			KontaktControlListView.Dock = DockStyle.Fill;
			KontaktControlListView.View = View.Details;
			KontaktControlListView.FullRowSelect = true;
			foreach (string spalte in new[] { "Datum", "Kontaktart", "Betreff", "Ansprechpartner", "Bemerkungen" })
				KontaktControlListView.Columns.Add(Sprachtools.Translate(spalte), 120);
			KontaktControlListView.ItemActivate += (s, e) => EditKontakt(!Protected);
			Controls.Add(KontaktControlListView);
		}

		public int TeilnehmerID
		{
			get { return teilnehmerID; }
			set { teilnehmerID = value; Laden(); }
		}

		public TeilnehmerTyp TeilnehmerTyp
		{
			get { return teilnehmerTyp; }
			set { teilnehmerTyp = value ?? TeilnehmerTyp.Kein; Laden(); }
		}

		public KontaktArt KontaktArt { get; set; }

		/// <summary>Der Ansprechpartner, den ein neuer Kontakt erhält.</summary>
		public Ansprechpartner.Ansprechpartner VoreingestellterAnsp { get; set; }

		public bool Protected
		{
			get { return isProtected; }
			set { isProtected = value; }
		}

		/// <summary>Liest die Kontakte des Teilnehmers neu, die jüngsten zuerst.</summary>
		public void Laden()
		{
			KontaktControlListView.Items.Clear();
			if (User.Current == null || teilnehmerID <= 0)
				return;
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KontaktID FROM kontakte WHERE eTeilnehmerTyp=? AND TeilnehmerID=? ORDER BY dateDatum DESC",
				new Parameter("eTeilnehmerTyp", teilnehmerTyp.ID), new Parameter("TeilnehmerID", teilnehmerID)))
			{
				while (dr.Read())
				{
					Kontakt k = new Kontakt(User.Current, dr.GetInt32("KontaktID"));
					ListViewItem lvi = new ListViewItem(new[] { k.Date == null ? "" : k.Date.ToString(), k.Kontaktart, k.Betreff, k.AnsprechpartnerName, k.Bemerkungen });
					lvi.Tag = k;
					KontaktControlListView.Items.Add(lvi);
				}
			}
		}

		/// <summary>Legt einen Kontakt des Teilnehmers an (nach Eingabe im Dialog).</summary>
		public void NeuerKontakt()
		{
			Kontakt k = new Kontakt(User.Current);
			k.TeilnehmerTyp = teilnehmerTyp;
			k.TeilnehmerID = teilnehmerID;
			k.Date = DateTime.Today;
			if (VoreingestellterAnsp != null)
				k.AnspID = VoreingestellterAnsp.ID;
			if (Bearbeiten(k, true))
				Laden();
		}

		/// <summary>Zeigt den ausgewählten Kontakt; mit Edit lässt er sich ändern.</summary>
		public void EditKontakt(bool Edit)
		{
			if (KontaktControlListView.SelectedItems.Count == 1 && Bearbeiten((Kontakt)KontaktControlListView.SelectedItems[0].Tag, Edit))
				Laden();
		}

		/// <summary>Löscht die ausgewählten Kontakte nach Rückfrage.</summary>
		public void DeleteKontakt()
		{
			if (Protected || KontaktControlListView.SelectedItems.Count == 0
				|| MessageBox.Show(this, Sprachtools.Translate("Ausgewählte Kontakte löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			foreach (ListViewItem lvi in KontaktControlListView.SelectedItems)
				((Kontakt)lvi.Tag).Delete();
			Laden();
		}

		private bool Bearbeiten(Kontakt k, bool Edit)
		{
			using (ZephirBaseDialog dlg = new ZephirBaseDialog())
			{
				dlg.Text = Sprachtools.Translate("Kontakt");
				WinFormsDateTimePicker datum = new WinFormsDateTimePicker { Format = DateTimePickerFormat.Short, Enabled = Edit };
				if (k.Date != null && !k.Date.IsNull)
					datum.Value = k.Date.Date;
				TextBox art = new TextBox { Text = k.Kontaktart, ReadOnly = !Edit, Width = 300 };
				TextBox betreff = new TextBox { Text = k.Betreff, ReadOnly = !Edit, Width = 300 };
				TextBox bemerkungen = new TextBox { Text = k.Bemerkungen, ReadOnly = !Edit, Multiline = true, Width = 300, Height = 120 };
				FlowLayoutPanel fluss = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
				fluss.Controls.AddRange(new Control[] { new Label { Text = Sprachtools.Translate("Datum") }, datum, new Label { Text = Sprachtools.Translate("Kontaktart") }, art,
					new Label { Text = Sprachtools.Translate("Betreff") }, betreff, new Label { Text = Sprachtools.Translate("Bemerkungen") }, bemerkungen });
				dlg.Controls.Add(fluss);
				fluss.BringToFront();
				dlg.ClientSize = new System.Drawing.Size(340, 360);
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK || !Edit)
					return false;
				k.Date = datum.Value.Date;
				k.Kontaktart = art.Text;
				k.Betreff = betreff.Text;
				k.Bemerkungen = bemerkungen.Text;
				k.Save();
				return true;
			}
		}
	}
}
