#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Einrichtung;
using PPS.Stammdaten;

#endregion

namespace PPS.Fertigungsaufträge.BDE
{
	public partial class BDEKorrekturDialog
	{
		/// <summary>
		/// Creates the dialog's controls (the fields BDEKorrekturDialog.cs declares) and lays them out plainly: the order,
		/// the list of its BDE reports, the edit box of the chosen report, the set-up/worker/machine times and the quantities
		/// in grids (a row each, columns target, actual, current); wires the handlers the other pieces write.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cobArbeitsgang = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.labelArbeitsgang = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBearbeiter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.labelBearbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labelMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobMaschine = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.labelArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAuftrag = new FertigungsauftragPicker();
			this.labelFA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvMeldungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosition = new ColumnHeader();
			this.chArbeitsgang = new ColumnHeader();
			this.chMitarbeiter = new ColumnHeader();
			this.chMaschine = new ColumnHeader();
			this.chArt = new ColumnHeader();
			this.chMenge = new ColumnHeader();
			this.chDatum = new ColumnHeader();
			this.chBDE = new ColumnHeader();
			this.laAusbring = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAktMaschine = new EinheitenControl();
			this.ucAktArbeiter = new EinheitenControl();
			this.laNacharbeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAkt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laIst = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laSoll = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laArbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laRüst = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAktRüst = new EinheitenControl();
			this.ucIstRüst = new EinheitenControl();
			this.ucIstArbeiter = new EinheitenControl();
			this.ucIstMaschine = new EinheitenControl();
			this.gpEdit = new GroupBox();
			this.ucSollRüst = new EinheitenControl();
			this.ucSollArbeiter = new EinheitenControl();
			this.ucSollMaschine = new EinheitenControl();
			this.groupBox1 = new GroupBox();
			this.labelBeschreibung = new Label();
			this.laEinzulagern = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucEingelagert = new EinheitenControl();
			this.ucEinzulagern = new EinheitenControl();
			this.laEingelagert = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucIstAusbring = new EinheitenControl();
			this.ucAktAusbring = new EinheitenControl();
			this.ucIstNacharbeit = new EinheitenControl();
			this.ucIstAusschuss = new EinheitenControl();
			this.ucIstGutmenge = new EinheitenControl();
			this.ucSollGutmenge = new EinheitenControl();
			this.ucAktNacharbeit = new EinheitenControl();
			this.ucAktAusschuss = new EinheitenControl();
			this.groupBox2 = new GroupBox();
			this.laKommentar1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAktGutmenge = new EinheitenControl();
			this.ucSollNacharbeit = new EinheitenControl();
			this.ucSollAusschuss = new EinheitenControl();
			this.ucSollAusbring = new EinheitenControl();
			this.laIstmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMehrmenge = new EinheitenControl();
			this.laMehrmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucIstmenge = new EinheitenControl();
			this.laAusschussFAP = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucNacharbeit = new EinheitenControl();
			this.laNacharbeitFAP = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAusschuss = new EinheitenControl();
			this.laKommentar2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.laGutmengeFAP = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucGutmengeFAP = new EinheitenControl();
			this.buKorrektur = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.laWiderspruch = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buVergleich = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buSollIst = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.laEingesteuert = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.chAGCode = new ColumnHeader();
			this.chAGSprachVarBez = new ColumnHeader();
			this.laAGCode = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laAGaendern = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAGaktuell = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			this.lvMeldungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chPosition, this.chArbeitsgang, this.chAGCode, this.chAGSprachVarBez, this.chMitarbeiter, this.chMaschine, this.chArt, this.chMenge, this.chDatum, this.chBDE });
			this.chPosition.Text = "Position";
			this.chPosition.Width = 90;
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 90;
			this.chAGCode.Text = "Code";
			this.chAGCode.Width = 90;
			this.chAGSprachVarBez.Text = "Ausschussgrund";
			this.chAGSprachVarBez.Width = 90;
			this.chMitarbeiter.Text = "Mitarbeiter";
			this.chMitarbeiter.Width = 90;
			this.chMaschine.Text = "Maschine";
			this.chMaschine.Width = 90;
			this.chArt.Text = "Art";
			this.chArt.Width = 90;
			this.chMenge.Text = "Menge";
			this.chMenge.Width = 90;
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 90;
			this.chBDE.Text = "BDE";
			this.chBDE.Width = 90;
			this.lvMeldungen.View = System.Windows.Forms.View.Details;
			this.lvMeldungen.FullRowSelect = true;
			this.lvMeldungen.Size = new System.Drawing.Size(880, 200);
			this.labelArbeitsgang.Text = "Arbeitsgang";
			this.labelArbeitsgang.AutoSize = true;
			this.labelBearbeiter.Text = "Bearbeiter";
			this.labelBearbeiter.AutoSize = true;
			this.labelMaschine.Text = "Maschine";
			this.labelMaschine.AutoSize = true;
			this.labelArt.Text = "Art";
			this.labelArt.AutoSize = true;
			this.labelFA.Text = "Fertigungsauftrag";
			this.labelFA.AutoSize = true;
			this.laAusbring.Text = "Ausbringung";
			this.laAusbring.AutoSize = true;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.AutoSize = true;
			this.laAusschuss.Text = "Ausschuss";
			this.laAusschuss.AutoSize = true;
			this.laGutmenge.Text = "Gutmenge";
			this.laGutmenge.AutoSize = true;
			this.laAkt.Text = "Aktuell";
			this.laAkt.AutoSize = true;
			this.laIst.Text = "Ist";
			this.laIst.AutoSize = true;
			this.laSoll.Text = "Soll";
			this.laSoll.AutoSize = true;
			this.laArbeiter.Text = "Arbeiter";
			this.laArbeiter.AutoSize = true;
			this.laMaschine.Text = "Maschine";
			this.laMaschine.AutoSize = true;
			this.laRüst.Text = "Rüsten";
			this.laRüst.AutoSize = true;
			this.laEinzulagern.Text = "Einzulagern";
			this.laEinzulagern.AutoSize = true;
			this.laEingelagert.Text = "Eingelagert";
			this.laEingelagert.AutoSize = true;
			this.laKommentar1.Text = "";
			this.laKommentar1.AutoSize = true;
			this.laIstmenge.Text = "Istmenge";
			this.laIstmenge.AutoSize = true;
			this.laMehrmenge.Text = "Mehrmenge";
			this.laMehrmenge.AutoSize = true;
			this.laAusschussFAP.Text = "Ausschuss";
			this.laAusschussFAP.AutoSize = true;
			this.laNacharbeitFAP.Text = "Nacharbeit";
			this.laNacharbeitFAP.AutoSize = true;
			this.laKommentar2.Text = "";
			this.laKommentar2.AutoSize = true;
			this.laGutmengeFAP.Text = "Gutmenge";
			this.laGutmengeFAP.AutoSize = true;
			this.laWiderspruch.Text = "";
			this.laWiderspruch.AutoSize = true;
			this.laEingesteuert.Text = "";
			this.laEingesteuert.AutoSize = true;
			this.laAGCode.Text = "Ausschussgrund";
			this.laAGCode.AutoSize = true;
			this.laAGaendern.Text = "Ausschussgrund ändern";
			this.laAGaendern.AutoSize = true;
			this.laAGaktuell.Text = "";
			this.laAGaktuell.AutoSize = true;
			this.buLöschen.Text = "Löschen";
			this.buNeu.Text = "Neu";
			this.buKorrektur.Text = "Korrektur";
			this.buVergleich.Text = "Vergleich";
			this.buSollIst.Text = "Soll/Ist";
			System.Windows.Forms.FlowLayoutPanel flGpEdit = new System.Windows.Forms.FlowLayoutPanel();
			flGpEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			flGpEdit.Controls.AddRange(WindowsControlLibrary.Base.FeldZeilen.Bilden(this.labelArbeitsgang, this.cobArbeitsgang, this.labelBearbeiter, this.cobBearbeiter, this.labelMaschine, this.cobMaschine, this.labelArt, this.cobArt, this.laIstmenge, this.ucIstmenge, this.laMehrmenge, this.ucMehrmenge, this.laNacharbeitFAP, this.ucNacharbeit, this.laAusschussFAP, this.ucAusschuss, this.laGutmengeFAP, this.ucGutmengeFAP, this.laAGCode, this.cbAusschussgrund, this.laAGaendern, this.tbAusschussgrund, this.laAGaktuell, this.laKommentar2, this.buNeu, this.buLöschen));
			this.gpEdit.Controls.Add(flGpEdit);
			this.gpEdit.Size = new System.Drawing.Size(880, 160);
			// the times and quantities in a grid: the columns' captions Soll, Ist, Aktuell above, each row's caption left of its values
			System.Windows.Forms.TableLayoutPanel tlGroupBox1 = Raster(this.laSoll, this.laIst, this.laAkt,
				this.laRüst, this.ucSollRüst, this.ucIstRüst, this.ucAktRüst,
				this.laArbeiter, this.ucSollArbeiter, this.ucIstArbeiter, this.ucAktArbeiter,
				this.laMaschine, this.ucSollMaschine, this.ucIstMaschine, this.ucAktMaschine,
				this.labelBeschreibung);
			this.labelBeschreibung.Size = new System.Drawing.Size(850, 80);
			this.groupBox1.Controls.Add(tlGroupBox1);
			this.groupBox1.Size = new System.Drawing.Size(880, 210);
			System.Windows.Forms.TableLayoutPanel tlGroupBox2 = Raster(new WindowsControlLibrary.BaseControls.ZephirLabel { Text = "Soll", AutoSize = true },
				new WindowsControlLibrary.BaseControls.ZephirLabel { Text = "Ist", AutoSize = true }, new WindowsControlLibrary.BaseControls.ZephirLabel { Text = "Aktuell", AutoSize = true },
				this.laGutmenge, this.ucSollGutmenge, this.ucIstGutmenge, this.ucAktGutmenge,
				this.laAusbring, this.ucSollAusbring, this.ucIstAusbring, this.ucAktAusbring,
				this.laNacharbeit, this.ucSollNacharbeit, this.ucIstNacharbeit, this.ucAktNacharbeit,
				this.laAusschuss, this.ucSollAusschuss, this.ucIstAusschuss, this.ucAktAusschuss,
				this.laEinzulagern, this.ucEinzulagern, null, null,
				this.laEingelagert, this.ucEingelagert, null, null,
				this.laKommentar1);
			this.groupBox2.Controls.Add(tlGroupBox2);
			this.groupBox2.Size = new System.Drawing.Size(880, 240);
			this.gpEdit.Text = "Meldung";
			this.groupBox1.Text = "Zeiten";
			this.groupBox2.Text = "Mengen";
			System.Windows.Forms.FlowLayoutPanel flInhalt = new System.Windows.Forms.FlowLayoutPanel();
			flInhalt.Dock = System.Windows.Forms.DockStyle.Fill;
			flInhalt.AutoScroll = true;
			flInhalt.Controls.AddRange(WindowsControlLibrary.Base.FeldZeilen.Bilden(this.labelFA, this.ucAuftrag, this.laEingesteuert, this.lvMeldungen, this.gpEdit, this.groupBox1, this.groupBox2, this.laWiderspruch, this.buKorrektur, this.buVergleich, this.buSollIst));
			this.buKorrektur.Click += new System.EventHandler(this.buKorrektur_Click);
			this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
			this.buNeu.Click += new System.EventHandler(this.buNeu_Click);
			this.buSollIst.Click += new System.EventHandler(this.buSollIst_Click);
			this.buVergleich.Click += new System.EventHandler(this.buVergleich_Click);
			this.cobArbeitsgang.SelectedIndexChanged += new System.EventHandler(this.cobArbeitsgang_SelectedIndexChanged);
			this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged);
			this.cobBearbeiter.SelectedIndexChanged += new System.EventHandler(this.cobBearbeiter_SelectedIndexChanged);
			this.cobMaschine.SelectedIndexChanged += new System.EventHandler(this.cobMaschine_SelectedIndexChanged);
			this.lvMeldungen.SelectedIndexChanged += new System.EventHandler(this.lvMeldungen_SelectedIndexChanged);
			this.ucAktArbeiter.Leave += new System.EventHandler(this.ucAktArbeiter_Leave);
			this.ucAktAusbring.Leave += new System.EventHandler(this.ucAktAusbring_Leave);
			this.ucAktAusschuss.Leave += new System.EventHandler(this.ucAktAusschuss_Leave);
			this.ucAktMaschine.Leave += new System.EventHandler(this.ucAktMaschine_Leave);
			this.ucAktNacharbeit.Leave += new System.EventHandler(this.ucAktNacharbeit_Leave);
			this.ucAktRüst.Leave += new System.EventHandler(this.ucAktRüst_Leave);
			this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
			this.ucAusschuss.Leave += new System.EventHandler(this.ucAusschuss_Leave);
			this.ucIstmenge.Leave += new System.EventHandler(this.ucIstmenge_Leave);
			this.ucMehrmenge.Leave += new System.EventHandler(this.ucMehrmenge_Leave);
			this.ucNacharbeit.Leave += new System.EventHandler(this.ucNacharbeit_Leave);
			this.ClientSize = new System.Drawing.Size(920, 760);
			this.Controls.Add(flInhalt);
			flInhalt.BringToFront();
			this.Name = "BDEKorrekturDialog";
			this.Text = "BDE-Korrektur";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A grid of four columns: an empty cell, then the given controls row by row (null leaves a cell empty); the last one
		/// (a text) spans the row. Labels stand in the middle of their row.
		/// </summary>
		private static System.Windows.Forms.TableLayoutPanel Raster(params System.Windows.Forms.Control[] Zellen)
		{
			System.Windows.Forms.TableLayoutPanel raster = new System.Windows.Forms.TableLayoutPanel();
			raster.Dock = System.Windows.Forms.DockStyle.Fill;
			raster.ColumnCount = 4;
			raster.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130));
			raster.RowCount = Zellen.Length / 4 + 1;
			for (int i = 0; i < Zellen.Length; i++)
			{
				if (Zellen[i] == null)
					continue;
				if (Zellen[i] is System.Windows.Forms.Label)
					Zellen[i].Anchor = System.Windows.Forms.AnchorStyles.Left;
				raster.Controls.Add(Zellen[i], (i + 1) % 4, (i + 1) / 4);
			}
			raster.SetColumnSpan(Zellen[Zellen.Length - 1], 4);
			return raster;
		}
	}
}
