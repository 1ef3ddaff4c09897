using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Bedarfsliste
{
	/// <summary>
	/// Vor dem Erzeugen eines Belegs aus der Bedarfsliste: die offenen Belege dieser Art des Lieferanten (die
	/// Belegsuche strSuche) zur Wahl. "Hinzufügen" (Yes) fügt die Vorschläge dem markierten Beleg an
	/// (<see cref="AusgewählterBeleg"/>), "Neuer Beleg" (No) legt einen neuen an, "Überspringen" (Cancel) lässt
	/// den Lieferanten aus.
	/// </summary>
	public class BestellungsListeDlg : ZephirDialog
	{
		private readonly Lieferant lieferant;
		private readonly BelegTyp belegTyp;
		private ListView lvBelege;
		private ZephirButton buNeu;
		private Label laText;

		public BestellungsListeDlg(Lieferant Lieferant, BelegTyp BelegTyp, string strSuche)
		{
			this.lieferant = Lieferant;
			this.belegTyp = BelegTyp;
			InitializeComponent();
			if (User.Current == null)
				return;
			laText.Text = Sprachtools.Translate("Für den Lieferanten '{0}' gibt es offene Belege. Sollen die Vorschläge einem davon hinzugefügt werden?", Lieferant.FirmBez1);
			using (DatabaseLibrary.IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(strSuche))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd.GetString("BelegNummer"), rd.GetDateTime("dateAusgang") == DateTime.MinValue ? "" : rd.GetDateTime("dateAusgang").ToShortDateString() });
					item.Tag = rd.GetInt32("BelegID");
					lvBelege.Items.Add(item);
				}
			}
			if (lvBelege.Items.Count > 0)
				lvBelege.Items[0].Selected = true;
		}

		/// <summary>Der markierte Beleg (geladen), null ohne Markierung.</summary>
		public BelegBase AusgewählterBeleg
		{
			get
			{
				if (lvBelege.SelectedItems.Count == 0)
					return null;
				return BelegController.BelegLaden((int)lvBelege.SelectedItems[0].Tag);
			}
		}

		private void InitializeComponent()
		{
			this.laText = new Label();
			this.lvBelege = new ListView();
			this.buNeu = new ZephirButton();
			this.SuspendLayout();
			this.laText.Dock = DockStyle.Top;
			this.laText.Height = 40;
			this.lvBelege.Dock = DockStyle.Fill;
			this.lvBelege.View = View.Details;
			this.lvBelege.FullRowSelect = true;
			this.lvBelege.MultiSelect = false;
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Columns.Add(Sprachtools.Translate("Belegnummer"), 150);
			this.lvBelege.Columns.Add(Sprachtools.Translate("Datum"), 100);
			this.OkButton.Text = Sprachtools.Translate("Hinzufügen");
			this.OkButton.DialogResult = DialogResult.Yes;
			this.AbbrechenButton.Text = Sprachtools.Translate("Überspringen");
			this.buNeu.Text = Sprachtools.Translate("Neuer Beleg");
			this.buNeu.DialogResult = DialogResult.No;
			this.buNeu.Location = new Point(10, 8);
			this.buNeu.Size = new Size(110, 26);
			this.buttonPanel.Controls.Add(this.buNeu);
			this.Controls.Add(this.lvBelege);
			this.Controls.Add(this.laText);
			this.ClientSize = new Size(420, 300);
			this.Name = "BestellungsListeDlg";
			this.Text = Sprachtools.Translate("Offene Belege");
			this.ResumeLayout(false);
		}
	}
}
