/*
 * Shows a dispatched production order in two lists: its work steps on the left and, on the right,
 * the materials and assemblies reserved for the step selected on the left. The order constructor
 * rejects orders still in status Erstellt or Terminiert, stores the order and fills the step list.
 * Each change of step selection sets aktTechPos and reloads the reservation list from it. For a
 * simulated order the step rows come from its resource bookings with planned start and end;
 * otherwise they come from the technology positions, without dates.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using WindowsControlLibrary;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Arbeitsgänge;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	/// <summary>
	/// Zusammenfassung für EntnahmeübersichtDialog.
	/// </summary>
	public class EntnahmeübersichtDialog : WindowsControlLibrary.Base.ZephirDialog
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

		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.ColumnHeader chArbeitsgangNummer;

		/// <summary>
		/// Position whose reservations are shown; null when no step row is selected, which leaves
		/// the reservation list empty.
		/// </summary>
		private TechnologiePosition aktTechPos;
		private Fertigungsauftrag auftrag;
		/// <summary>
		/// Proposals last loaded for aktTechPos; replaced on every selection change.
		/// </summary>
		private EntnahmevorschlagCollection aktEvc;
		/// <summary>
		/// Number format for quantities, built in the constructor from the configured number of
		/// decimal places, e.g. 3 places give "n3", so 12.5 is shown with three decimals; it stays
		/// empty with the parameterless constructor.
		/// </summary>
		private string einheitenFormat = "";

		/// <summary>
		/// Builds only the controls; auftrag stays null here, so the list-filling methods have no
		/// order to read on this instance.
		/// </summary>
		public EntnahmeübersichtDialog()
		{
			InitializeComponent();
		}

		public EntnahmeübersichtDialog(Fertigungsauftrag fa)
		{
			InitializeComponent();

			// Orders in these two states have no dispatch data yet; the exception stops
			// construction before any list is filled.
			if (fa.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt || 
				fa.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert)
				throw new ApplicationException(Sprachtools.Translate("Es existieren keine Dispositionsdaten!"));

			einheitenFormat = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			// Must be set before FillListViewArbeitsgang, which reads the order's bookings and
			// technology.
			this.auftrag = fa;

			this.FillListViewArbeitsgang();
		}

		private void FillListViewArbeitsgang()
		{
			// A simulated order has resource bookings, so one row is added per booking with its
			// planned period; several bookings on the same position would each get their own row.
			if (auftrag.Simuliert)
			{
				// alle Ressourcenbelegungen des Auftrags laden 
				ArrayList alResBel = auftrag.RessourcenbelegungenLaden();

				// AG holen, der zur TechPos. gehört 
				foreach (PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung resbel in alResBel)
				{
					// Throws if the booking refers to a position that is not in the order's
					// technology.
					TechnologiePosition techPos = this.FindTechPosByID(resbel.TechPosID);

					PPS.Planung.Arbeitsgänge.Arbeitsgang ag = techPos.Arbeitsgang;

					// One empty string per column, so every SubItems index taken from a column
					// header exists before its text is set.
					ListViewItem lvi = new ListViewItem(new string[this.lvArbeitsgang.Columns.Count]);

					lvi.SubItems[this.chArbeitsgang.Index].Text = ag.Bezeichnung;
					lvi.SubItems[this.chArbeitsgangNummer.Index].Text = ag.Nummer;
					lvi.SubItems[this.chZeitraumanfang.Index].Text = resbel.DateVon.ToString("dd.MM.yy HH:mm");
					lvi.SubItems[this.chZeitraumende.Index].Text = resbel.DateBis.ToString("dd.MM.yy HH:mm");

					// The Tag carries the position that the selection handler passes on to the
					// reservation list.
					lvi.Tag = techPos;

					this.lvArbeitsgang.Items.Add(lvi);
				}
			}
			else
			{
				// Without simulation there are no bookings, so each technology position becomes a
				// row and the period columns get a placeholder.
				foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tp in this.auftrag.Technologie.Positioncollection)
				{
					PPS.Planung.Arbeitsgänge.Arbeitsgang ag = tp.Arbeitsgang;
					ListViewItem lvi = new ListViewItem(new string[this.lvArbeitsgang.Columns.Count]);

					lvi.SubItems[this.chArbeitsgang.Index].Text = ag.Bezeichnung;
					lvi.SubItems[this.chArbeitsgangNummer.Index].Text = ag.Nummer;
					lvi.SubItems[this.chZeitraumanfang.Index].Text = Sprachtools.Translate("-");
					lvi.SubItems[this.chZeitraumende.Index].Text = Sprachtools.Translate("-");

					lvi.Tag = tp;

					this.lvArbeitsgang.Items.Add(lvi);
				}
			}

			// Preselects the first row; with no rows nothing is selected.
			if (this.lvArbeitsgang.Items.Count > 0)
			{
				this.lvArbeitsgang.Items[0].Focused = true;
				this.lvArbeitsgang.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Linear search by PosID over the order's technology positions; returns the first match.
		/// </summary>
		private TechnologiePosition FindTechPosByID(int techPosID)
		{
			foreach (TechnologiePosition tp in auftrag.Technologie.Positioncollection)
			{
				if (tp.PosID == techPosID)
					return tp;
			}
			throw new ApplicationException(Sprachtools.Translate("Es herrscht ein ID - Missmatch!"));
		}

		private void FillListViewEntnahme()
		{
			// Cleared first so a new selection replaces the previous rows instead of adding to
			// them; with no position the list stays empty.
			this.lvEntnahme.Items.Clear();
			
			if (aktTechPos == null)
				return;

			// Each loaded proposal then gets one row, with its article and storage place loaded
			// separately per proposal.
			aktEvc = EntnahmevorschlagCollection.Load(aktTechPos);

			foreach(Entnahmevorschlag evs in aktEvc)
			{
				ListViewItem lvi = new ListViewItem(new string[this.lvEntnahme.Columns.Count]);

				WaWi.Artikel.Artikelstamm.Artikel art = WaWi.Artikel.Artikelstamm.Artikel.Load(evs.VarID);
				lvi.SubItems[this.chArtNrEntnahme.Index].Text = art.Artikelnummer;
				lvi.SubItems[this.chArtBezeichnungEntnahme.Index].Text = art.Bezeichnung;

				LagerModul.LagerPlatz lp = LagerModul.LagerManager.GetLagerPlatz(evs.LagerPlatzID);
				lvi.SubItems[this.chLagerBereichEntnahme.Index].Text = lp.Nummer.ToString();
				// Joins store, storage area and place name into one text, e.g. "Hauptlager / Regal
				// A / Fach 3".
				lvi.SubItems[this.chBezEntnahme.Index].Text = Sprachtools.Translate("{0} / {1} / {2}", new object[] {lp.LagerBereich.Lager.Bezeichnung, lp.LagerBereich.Bezeichnung, lp.Bezeichnung});

				lvi.SubItems[this.chMengeEntnahme.Index].Text = evs.Menge.ToString(einheitenFormat);

				lvi.Tag = evs;

				this.lvEntnahme.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Multiple selection is allowed, but only the first selected row decides the position;
		/// clearing the selection sets it to null and empties the reservation list.
		/// </summary>
		private void lvArbeitsgang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvArbeitsgang.SelectedIndices.Count > 0)
				aktTechPos = (TechnologiePosition)this.lvArbeitsgang.SelectedItems[0].Tag;
			else
				aktTechPos = null;

			this.FillListViewEntnahme();
			
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the component container only on an explicit Dispose, then lets the base
			// dialog clean up.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EntnahmeübersichtDialog));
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
			this.gbEntnahme.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.lvEntnahme});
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
			this.gbArbeitsgang.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.lvArbeitsgang});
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
			this.lvArbeitsgang.View = System.Windows.Forms.View.Details;
			this.lvArbeitsgang.SelectedIndexChanged += new System.EventHandler(this.lvArbeitsgang_SelectedIndexChanged);
			// 
			// chArbeitsgangNummer
			// 
			this.chArbeitsgangNummer.Text = "Nummer";
			this.chArbeitsgangNummer.Width = 80;
			// 
			// EntnahmeübersichtDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(960, 439);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbEntnahme,
																		  this.gbArbeitsgang});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EntnahmeübersichtDialog";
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
