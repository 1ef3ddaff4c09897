/*
 * Shows, for each position of a technology that allows own work, every resource of its operation
 * in a checkable list. Each row pairs the stored cost rates with the current rates of the
 * resource's cost object. Rows with differing rates are marked yellow, and rows with an inactive
 * worker are marked red. When the dialog closes with OK, every checked row gets the current rates
 * copied in and saved, and any failures are listed in a log window. Checked rows whose worker is
 * inactive are also grouped per position into wrappers, which callers read through
 * TechPosResWrappers after the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections;

namespace PPS.Planung.Technologien
{
	public class KostenSynchronisationDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		/// <summary>
		/// Source of the listed positions; set once in the constructor and read only by FillView.
		/// </summary>
		private Technologie		technologie;
		/// <summary>
		/// Stays empty unless the dialog closes with OK; it then holds one wrapper per position ID,
		/// each carrying the checked resources of inactive workers.
		/// </summary>
		private List<TechnologiePositionRessourcenWrapper>	techPosResWrappers = new List<TechnologiePositionRessourcenWrapper>();
		private System.ComponentModel.IContainer		components;
		private System.Windows.Forms.GroupBox			groupBox1;
		private CheckedListView							clvRessourcenKosten;
		private System.Windows.Forms.ColumnHeader		chNummer;
		private System.Windows.Forms.ColumnHeader		chBezeichnung;
		private System.Windows.Forms.ColumnHeader		chTyp;
		private System.Windows.Forms.ColumnHeader		chKostenTA;
		private System.Windows.Forms.ColumnHeader		chKostenTS;
		private System.Windows.Forms.ColumnHeader		chKostenFix;
		private System.Windows.Forms.ColumnHeader		chPosition;
		private System.Windows.Forms.ColumnHeader		chArbeitsgang;
		private System.IO.Ports.SerialPort serialPort1;

		public KostenSynchronisationDialog(Technologie technologie)
		{
			// Must run before FillView, which indexes cells through the column headers created
			// here.
			InitializeComponent();

			Text = Sprachtools.Translate("Kostensynchronisation");
			this.technologie = technologie;
			clvRessourcenKosten.Font = Font;
			clvRessourcenKosten.EnableAlleMarkieren = true;
			clvRessourcenKosten.EnableAlleDemarkieren = true;

			FillView();
		}

		private void FillView()
		{
			foreach (TechnologiePosition tp in technologie.Positioncollection)
				if (tp.CanEigenleistung)
					foreach (EigenleistungRessourcen elr in tp.Arbeitsgang.Eigenleistung.Ressourcen)
					{
						// The array length equals the column count, so every SubItems index used
						// below exists; cells are addressed by each header's Index in the Columns
						// collection, so reordering columns on screen does not shift them.
						ListViewItem item = new ListViewItem(new string[clvRessourcenKosten.Columns.Count]);
						item.SubItems[chPosition.Index].Text = tp.PositionsNummer.ToString();
						item.SubItems[chArbeitsgang.Index].Text = Sprachtools.Translate("{0} - {1}", tp.Arbeitsgang.Nummer, tp.Arbeitsgang.Bezeichnung);
						item.SubItems[chNummer.Index].Text = elr.Ressource.Nummer;
						item.SubItems[chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;
						item.SubItems[chTyp.Index].Text = elr.Ressource.StrukturTyp.ToString();
						// Each cost cell reads "stored --> current", formatted with
						// EinzelpreiseNKS_PPS decimals; a setting of 2 gives format "n2", so
						// 1234.5 appears as 1,234.50 under an English culture.
						item.SubItems[chKostenTA.Index].Text = Sprachtools.Translate("{0} --> {1}",
							elr.KostenTAmin.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),
							elr.Ressource.Kostenobjekt.KostenTS.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()));
						if (elr.KostenTAmin != elr.Ressource.Kostenobjekt.KostenTS)
							item.BackColor = System.Drawing.Color.Yellow;
						// The second cost column compares the wage rate for human resources and
						// the machine rate for all others, matching which rate the closing handler
						// overwrites.
						if (elr.Ressource.IsHumanRessource)
						{
							item.SubItems[chKostenTS.Index].Text = Sprachtools.Translate("{0} --> {1}",
								elr.KostenTSminLohn.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),
								elr.Ressource.Kostenobjekt.KostenTPLohn.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()));
							if (elr.KostenTSminLohn != elr.Ressource.Kostenobjekt.KostenTPLohn)
								item.BackColor = System.Drawing.Color.Yellow;
						}
						else if (!elr.Ressource.IsHumanRessource)
						{
							item.SubItems[chKostenTS.Index].Text = Sprachtools.Translate("{0} --> {1}",
								elr.KostenTSminMasch.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),
								elr.Ressource.Kostenobjekt.KostenTPMasch.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()));
							if (elr.KostenTSminMasch != elr.Ressource.Kostenobjekt.KostenTPMasch)
								item.BackColor = System.Drawing.Color.Yellow;
						}
						item.SubItems[chKostenFix.Index].Text = Sprachtools.Translate("{0} --> {1}",
							elr.KostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),
							elr.Ressource.Kostenobjekt.KostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()));
						if (elr.KostenFix != elr.Ressource.Kostenobjekt.KostenFix)
							item.BackColor = System.Drawing.Color.Yellow;
						// Checked after all cost comparisons, so red for an inactive worker
						// replaces any yellow marking.
						if (elr.Ressource is PPS.Ressourcen.Mitarbeiter.Arbeitskraft)
						{
							PPS.Ressourcen.Mitarbeiter.Arbeitskraft ak = (PPS.Ressourcen.Mitarbeiter.Arbeitskraft)elr.Ressource;
							if (!ak.AktivLautDatum || !ak.NochAktiv)
								item.BackColor = System.Drawing.Color.Red;
						}

						// The closing handler reads the resource record from the row Tag and the
						// position from the first cell's Tag, so both must be set here.
						item.Tag = elr;
						item.SubItems[0].Tag = tp;
						item.ImageIndex = 1;
						clvRessourcenKosten.Items.Add(item);
					}
		}

		/// <summary>
		/// Searches the wrappers linearly by position ID and appends to the first match; if none
		/// matches, it starts a new wrapper for this position.
		/// </summary>
		private void AddToTechnologiePositionRessourcenWrapper (TechnologiePosition tp, EigenleistungRessourcen elr)
		{
			bool done = false;
			foreach (TechnologiePositionRessourcenWrapper techPosRes in techPosResWrappers)
			{
				if (techPosRes.TechPosition.ID == tp.ID)
				{
					techPosRes.AddEigenleistungRessource(elr);
					done = true;
					break;
				}
			}
			if (!done)
			{
				techPosResWrappers.Add(new TechnologiePositionRessourcenWrapper(elr, tp));
			}
		}

		public List<TechnologiePositionRessourcenWrapper> TechPosResWrappers
		{
			get
			{
				return techPosResWrappers;
			}
		}

		/// <summary>
		/// Acts only when DialogResult is OK and never sets e.Cancel, so the dialog closes even
		/// when saves fail.
		/// </summary>
		private void KostenSynchronisationDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string missedPositions = "";

			if (DialogResult == DialogResult.OK)
			{
				// Ausgewählte Kosten übernehmen.
				foreach (ListViewItem item in clvRessourcenKosten.GetCheckedItems())
				{
					PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr = (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)item.Tag;

					if (elr.Ressource is PPS.Ressourcen.Mitarbeiter.Arbeitskraft)
					{
						PPS.Ressourcen.Mitarbeiter.Arbeitskraft ak = (PPS.Ressourcen.Mitarbeiter.Arbeitskraft)elr.Ressource;
						// The resource is recorded in a wrapper before the save is tried, so it
						// stays recorded even if the save below throws; the save still runs for
						// it.
						if (!ak.AktivLautDatum || !ak.NochAktiv)
							AddToTechnologiePositionRessourcenWrapper((TechnologiePosition)item.SubItems[0].Tag, elr);
					}

					try
					{
						// Only the wage or the machine rate is overwritten, depending on
						// IsHumanRessource, as shown in the second cost column.
						elr.KostenTAmin = elr.Ressource.Kostenobjekt.KostenTS;
						if (elr.Ressource.IsHumanRessource)
							elr.KostenTSminLohn = elr.Ressource.Kostenobjekt.KostenTPLohn;
						else
							elr.KostenTSminMasch= elr.Ressource.Kostenobjekt.KostenTPMasch;
						elr.KostenFix = elr.Ressource.Kostenobjekt.KostenFix;
						elr.Save();
					}
					catch
					{
						// Any exception is caught; the message is built from the row's displayed
						// position and operation texts.
						missedPositions +=
							Sprachtools.Translate("AG-Pos.: '{0}', Arbeitsgang: '{1}', Ressource: '{2}'\r\n", item.SubItems[chPosition.Index].Text, item.SubItems[chArbeitsgang.Index].Text, elr.Ressource.Bezeichnung);
					}
				}

				if (missedPositions != "")
				{
					// Shown modally over this dialog while it is still closing, so the user sees
					// the failures before it disappears.
					using (WindowsControlLibrary.Misc.EventLogWindow elw = 
							   new WindowsControlLibrary.Misc.EventLogWindow(
									Sprachtools.Translate("Folgende Positionen konnten nicht synchronisiert werden:\r\n") + missedPositions))
						elw.ShowDialog(this);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.clvRessourcenKosten = new CheckedListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chKostenTA = new System.Windows.Forms.ColumnHeader();
			this.chKostenTS = new System.Windows.Forms.ColumnHeader();
			this.chKostenFix = new System.Windows.Forms.ColumnHeader();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.clvRessourcenKosten);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(578, 367);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			// 
			// clvRessourcenKosten
			// 
			this.clvRessourcenKosten.AllowColumnReorder = true;
			this.clvRessourcenKosten.BackColor = System.Drawing.SystemColors.Window;
			this.clvRessourcenKosten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chTyp,
            this.chKostenTA,
            this.chKostenTS,
            this.chKostenFix,
            this.chPosition,
            this.chArbeitsgang});
			this.clvRessourcenKosten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clvRessourcenKosten.EnableAlleDemarkieren = false;
			this.clvRessourcenKosten.EnableAlleMarkieren = false;
			this.clvRessourcenKosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.clvRessourcenKosten.FullRowSelect = true;
			this.clvRessourcenKosten.GridLines = true;
			this.clvRessourcenKosten.HideSelection = false;
			this.clvRessourcenKosten.Location = new System.Drawing.Point(3, 17);
			this.clvRessourcenKosten.Name = "clvRessourcenKosten";
			this.clvRessourcenKosten.Protected = false;
			this.clvRessourcenKosten.Size = new System.Drawing.Size(572, 347);
			this.clvRessourcenKosten.TabIndex = 0;
			this.clvRessourcenKosten.UseCompatibleStateImageBehavior = false;
			this.clvRessourcenKosten.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chKostenTA
			// 
			this.chKostenTA.Text = "Kosten TS / min";
			// 
			// chKostenTS
			// 
			this.chKostenTS.Text = "Kosten TP / min";
			// 
			// chKostenFix
			// 
			this.chKostenFix.Text = "fixe Kosten";
			// 
			// chPosition
			// 
			this.chPosition.Text = "AG-Pos.";
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 94;
			// 
			// KostenSynchronisationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(578, 407);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximumSize = new System.Drawing.Size(1000, 750);
			this.MinimumSize = new System.Drawing.Size(480, 240);
			this.Name = "KostenSynchronisationDialog";
			this.Text = "KostenSynchronisationDialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.KostenSynchronisationDialog_Closing);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
