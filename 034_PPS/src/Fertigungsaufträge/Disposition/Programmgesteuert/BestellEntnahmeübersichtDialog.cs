/*
 * A read-only dialog that shows one production order's operations on the left and the stock
 * reservations of the selected operation on the right. The constructor rejects orders that are
 * only created or scheduled, builds the quantity format and then fills the operations list.
 * Filling that list selects its first row, whose selection handler stores that row's routing
 * position in aktTechPos and refills the reservation list. Each reservation row is built by
 * loading the position's withdrawal proposals, then the reservation, article and storage place
 * behind each proposal. Because of this chain, the format string and the order must both be set
 * before the first fill.
 */
using System;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Arbeitsgänge;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Artikelstamm;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	/// <summary>
	/// Read-only overview: the left list shows the order's operations, the right one the reserved
	/// materials of the selected operation.
	/// </summary>
	public class BestellEntnahmeübersichtDialog : ZephirDialog
	{
		private System.Windows.Forms.ColumnHeader chZeitraumanfang;
		private System.Windows.Forms.GroupBox gbEntnahme;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvEntnahme;
		private System.Windows.Forms.ColumnHeader chArtNrEntnahme;
		private System.Windows.Forms.ColumnHeader chLagerBereichEntnahme;
		private System.Windows.Forms.ColumnHeader chBezEntnahme;
		private System.Windows.Forms.ColumnHeader chMengeEntnahme;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.ColumnHeader chZeitraumende;
		private System.Windows.Forms.GroupBox gbArbeitsgang;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArbeitsgang;
		private System.Windows.Forms.ColumnHeader chArtBezeichnungEntnahme;
		private ColumnHeader chArbeitsgangNummer;
		/// <summary>
		/// Routing position of the selected operation row; null when no row is selected, which
		/// leaves the reservation list empty.
		/// </summary>
		private TechnologiePosition aktTechPos = null;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays empty until the order constructor sets it, so it must be ready before any
		/// reservation row is formatted.
		/// </summary>
		private string einheitenFormat = "";

		/// <summary>
		/// Builds only the controls; no order is set and neither list is filled.
		/// </summary>
		public BestellEntnahmeübersichtDialog():base()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		private Fertigungsauftrag auftrag;
		/// <summary>
		/// Proposals of the current position, replaced on every selection change.
		/// </summary>
		private EntnahmevorschlagCollection aktEvc;

		public BestellEntnahmeübersichtDialog(Fertigungsauftrag fa):base()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Orders that are only created or scheduled have no planning data yet, so the dialog
			// refuses to open for them.
			if (fa.Status == FertigungsauftragStatus.Erstellt ||
				fa.Status == FertigungsauftragStatus.Terminiert)
			{
				throw new ApplicationException(Sprachtools.Translate("Es existieren keine Dispositionsdaten!"));
			}
	

			// Builds a numeric format string with the decimal places set up for quantities, e.g. 3
			// places give "n3".
			einheitenFormat = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();

		    // The order is assigned after the format string and before the fill, because the fill
		    // reads the order and its first-row selection formats quantities at once.
		    auftrag = fa;
			FillListViewArbeitsgang();
		}

		private void FillListViewArbeitsgang()
		{
			// Simulated orders list their resource bookings with planned start and end; others
			// list the routing positions with no times.
			if (auftrag.Simuliert)
			{
				foreach (Ressourcenbelegung ressourcenbelegung in auftrag.RessourcenbelegungenLaden())
				{
					// Each booking is matched to the order's routing by position ID; a booking
					// without a match throws and stops the dialog from opening.
					TechnologiePosition techPos = FindTechPosByID(ressourcenbelegung.TechPosID);
					Arbeitsgang arg = techPos.Arbeitsgang;

					// Creates one empty sub-item per column so each text can be set through its
					// column's index whatever the column order.
					ListViewItem item = new ListViewItem(new string[lvArbeitsgang.Columns.Count]);
					item.SubItems[chArbeitsgang.Index].Text = arg.Bezeichnung;
					item.SubItems[chArbeitsgangNummer.Index].Text = arg.Nummer;
					// The format writes day, month and two-digit year separated by colons,
					// followed by hours and minutes.
					item.SubItems[chZeitraumanfang.Index].Text = ressourcenbelegung.DateVon.ToString("dd:MM:yy HH:mm");
					item.SubItems[chZeitraumende.Index].Text = ressourcenbelegung.DateBis.ToString("dd:MM:yy HH:mm");
					// The selection handler reads this routing position back from the tag.
					item.Tag = techPos;
					lvArbeitsgang.Items.Add(item);
				}
			}
			else
			{
				foreach (TechnologiePosition techPos in auftrag.Technologie.Positioncollection)
				{
					Arbeitsgang arg = techPos.Arbeitsgang;

					ListViewItem item = new ListViewItem(new string[lvArbeitsgang.Columns.Count]);
					item.SubItems[chArbeitsgang.Index].Text = arg.Bezeichnung;
					item.SubItems[chArbeitsgangNummer.Index].Text = arg.Nummer;
					// Non-simulated orders have no planned times here, so a dash fills both time
					// columns.
					item.SubItems[chZeitraumanfang.Index].Text = "-";
					item.SubItems[chZeitraumende.Index].Text = "-";
					item.Tag = techPos;
					lvArbeitsgang.Items.Add(item);
				}
			}
			// Selecting the first row fires the selection handler, which fills the reservation
			// list at once.
			if (lvArbeitsgang.Items.Count > 0)
			{
				lvArbeitsgang.Items[0].Focused = true;
				lvArbeitsgang.Items[0].Selected = true;
			}
		}			

		/// <summary>
		/// Linear search over the order's routing that returns the first position whose PosID
		/// matches.
		/// </summary>
		private TechnologiePosition FindTechPosByID(int techPosID)
		{
			foreach(TechnologiePosition pos in auftrag.Technologie.Positioncollection)
				if (pos.PosID == techPosID)
					return pos;
			// A resource booking whose routing position is missing from the order's routing
			// throws.
			throw new ApplicationException(Sprachtools.Translate("Es herrscht ein ID - Missmatch!"));
		}

		private void FillListViewEntnahme()
		{
			lvEntnahme.Items.Clear();
			if (aktTechPos == null)
				return;			

			// Reloaded from storage on each call, so the list reflects the current reservations
			// rather than a cached set.
			aktEvc = EntnahmevorschlagCollection.Load(aktTechPos);
			
			foreach(Entnahmevorschlag ev in aktEvc)
			{
				// Only proposals with a reservation are shown, and reservations whose quantity has
				// dropped to zero are skipped.
				if (ev.ReservID != 0)
				{
					// The quantity shown comes from the reservation itself, not from the
					// proposal's quantity.
					Lagerplanung lp = Lagerplanung.Load(ev.ReservID);

					if (lp.Menge == 0)
						continue;

					// The article is loaded by the proposal's variant ID, so the number and name
					// shown are those of the variant.
					Artikel ar = Artikel.Load(ev.VarID);
					LagerPlatz lager = LagerManager.GetLagerPlatz(ev.LagerPlatzID);
					ListViewItem item = new ListViewItem(new string[lvEntnahme.Columns.Count]);					

					// Shows the reserved quantity in the proposal's unit.
					WertEinheit menge = 
						new WertEinheit(lp.Menge, ev.Menge.AktEinheit);

					item.SubItems[chArtNrEntnahme.Index].Text = ar.Artikelnummer;
					item.SubItems[chArtBezeichnungEntnahme.Index].Text = ar.Bezeichnung;
					item.SubItems[chLagerBereichEntnahme.Index].Text = lager.Nummer.ToString();
					item.SubItems[chMengeEntnahme.Index].Text = menge.ToString(einheitenFormat);
					item.SubItems[chBezEntnahme.Index].Text = lager.FullName;
					item.Tag = ev;
					lvEntnahme.Items.Add(item);
				}
			}			
		}

		/// <summary>
		/// WinForms raises this event on deselection as well as on selection, so switching rows can
		/// run it twice, first with nothing selected, which briefly clears the list.
		/// </summary>
		private void lvArbeitsgang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With several rows selected, only the first selected one drives the reservation list;
			// none selected clears it.
			if (lvArbeitsgang.SelectedIndices.Count != 0)
				aktTechPos = (TechnologiePosition)lvArbeitsgang.SelectedItems[0].Tag;
			else
				aktTechPos = null;
			FillListViewEntnahme();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal; the base form is disposed on both
			// paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BestellEntnahmeübersichtDialog));
            this.chZeitraumanfang = new System.Windows.Forms.ColumnHeader();
            this.gbEntnahme = new System.Windows.Forms.GroupBox();
            this.lvEntnahme = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtBezeichnungEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chArtNrEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chBezEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chLagerBereichEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chMengeEntnahme = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chZeitraumende = new System.Windows.Forms.ColumnHeader();
            this.gbArbeitsgang = new System.Windows.Forms.GroupBox();
            this.lvArbeitsgang = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArbeitsgangNummer = new System.Windows.Forms.ColumnHeader();
            this.gbEntnahme.SuspendLayout();
            this.gbArbeitsgang.SuspendLayout();
            this.SuspendLayout();
            // 
            // chZeitraumanfang
            // 
            this.chZeitraumanfang.Text = "geplanter Start";
            this.chZeitraumanfang.Width = 105;
            // 
            // gbEntnahme
            // 
            this.gbEntnahme.Controls.Add(this.lvEntnahme);
            this.gbEntnahme.Location = new System.Drawing.Point(408, 0);
            this.gbEntnahme.Name = "gbEntnahme";
            this.gbEntnahme.Size = new System.Drawing.Size(552, 400);
            this.gbEntnahme.TabIndex = 11;
            this.gbEntnahme.TabStop = false;
            this.gbEntnahme.Text = "reservierte Materialien und Baugruppen";
            // 
            // lvEntnahme
            // 
            this.lvEntnahme.AllowColumnReorder = true;
            this.lvEntnahme.BackColor = System.Drawing.SystemColors.Window;
            this.lvEntnahme.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtBezeichnungEntnahme,
            this.chArtNrEntnahme,
            this.chBezEntnahme,
            this.chLagerBereichEntnahme,
            this.chMengeEntnahme});
            this.lvEntnahme.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEntnahme.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEntnahme.FullRowSelect = true;
            this.lvEntnahme.GridLines = true;
            this.lvEntnahme.HideSelection = false;
            this.lvEntnahme.Location = new System.Drawing.Point(3, 17);
            this.lvEntnahme.MultiSelect = true;
            this.lvEntnahme.Name = "lvEntnahme";
            this.lvEntnahme.Protected = false;
            this.lvEntnahme.Size = new System.Drawing.Size(546, 380);
            this.lvEntnahme.TabIndex = 4;
            this.lvEntnahme.UseCompatibleStateImageBehavior = false;
            this.lvEntnahme.View = System.Windows.Forms.View.Details;
            // 
            // chArtBezeichnungEntnahme
            // 
            this.chArtBezeichnungEntnahme.Text = "Bezeichnung";
            this.chArtBezeichnungEntnahme.Width = 87;
            // 
            // chArtNrEntnahme
            // 
            this.chArtNrEntnahme.Text = "Nummer";
            this.chArtNrEntnahme.Width = 71;
            // 
            // chBezEntnahme
            // 
            this.chBezEntnahme.Text = "Lagerplatzbezeichnung";
            this.chBezEntnahme.Width = 145;
            // 
            // chLagerBereichEntnahme
            // 
            this.chLagerBereichEntnahme.Text = "Lagerplatznummer";
            this.chLagerBereichEntnahme.Width = 118;
            // 
            // chMengeEntnahme
            // 
            this.chMengeEntnahme.Text = "reservierte Menge";
            this.chMengeEntnahme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeEntnahme.Width = 120;
            // 
            // chArbeitsgang
            // 
            this.chArbeitsgang.Text = "Bezeichnung";
            this.chArbeitsgang.Width = 100;
            // 
            // chZeitraumende
            // 
            this.chZeitraumende.Text = "geplantes Ende";
            this.chZeitraumende.Width = 105;
            // 
            // gbArbeitsgang
            // 
            this.gbArbeitsgang.Controls.Add(this.lvArbeitsgang);
            this.gbArbeitsgang.Location = new System.Drawing.Point(0, 0);
            this.gbArbeitsgang.Name = "gbArbeitsgang";
            this.gbArbeitsgang.Size = new System.Drawing.Size(408, 400);
            this.gbArbeitsgang.TabIndex = 8;
            this.gbArbeitsgang.TabStop = false;
            this.gbArbeitsgang.Text = "disponierte Arbeitsgänge";
            // 
            // lvArbeitsgang
            // 
            this.lvArbeitsgang.AllowColumnReorder = true;
            this.lvArbeitsgang.BackColor = System.Drawing.SystemColors.Window;
            this.lvArbeitsgang.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArbeitsgang,
            this.chArbeitsgangNummer,
            this.chZeitraumanfang,
            this.chZeitraumende});
            this.lvArbeitsgang.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArbeitsgang.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitsgang.FullRowSelect = true;
            this.lvArbeitsgang.GridLines = true;
            this.lvArbeitsgang.HideSelection = false;
            this.lvArbeitsgang.Location = new System.Drawing.Point(3, 17);
            this.lvArbeitsgang.MultiSelect = true;
            this.lvArbeitsgang.Name = "lvArbeitsgang";
            this.lvArbeitsgang.Protected = false;
            this.lvArbeitsgang.Size = new System.Drawing.Size(402, 380);
            this.lvArbeitsgang.TabIndex = 0;
            this.lvArbeitsgang.UseCompatibleStateImageBehavior = false;
            this.lvArbeitsgang.View = System.Windows.Forms.View.Details;
            this.lvArbeitsgang.SelectedIndexChanged += new System.EventHandler(this.lvArbeitsgang_SelectedIndexChanged);
            // 
            // chArbeitsgangNummer
            // 
            this.chArbeitsgangNummer.Text = "Nummer";
            this.chArbeitsgangNummer.Width = 80;
            // 
            // BestellEntnahmeübersichtDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(960, 439);
            this.Controls.Add(this.gbEntnahme);
            this.Controls.Add(this.gbArbeitsgang);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BestellEntnahmeübersichtDialog";
            this.Text = "Dispositionsübersicht";
            this.Controls.SetChildIndex(this.gbArbeitsgang, 0);
            this.Controls.SetChildIndex(this.gbEntnahme, 0);
            this.gbEntnahme.ResumeLayout(false);
            this.gbArbeitsgang.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
