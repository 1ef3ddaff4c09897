/*
 * Lets the user pick where the per-minute and fixed costs of a work step's resource come from: one
 * of the resources stored on the work step, the resource master record, or manual entry. The
 * constructor fills the list of the work step's resources and the read-only master fields, and
 * sets the starting mode. The radio buttons' handlers lock or unlock the list and the manual
 * fields to match the chosen mode. After the dialog closes with OK, the caller reads KostenTA,
 * KostenTS and KostenFix, each of which takes its value from the source of whichever radio button
 * is checked.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Diese Form dient zur Auswahl und Definition der Kosten, die für die nachfolgende Kalkulation herangezogen werden.
	/// </summary>
	public class Kostenquellenwahl : ZephirDialog
	{
		/// <summary>
		/// Container for all controls, docked to fill the form.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbRessourcenGleichenTyps;
		private System.Windows.Forms.RadioButton rbAusStamm;
		private System.Windows.Forms.RadioButton rbManuell;
		/// <summary>
		/// One row per resource of the work step; each row's Tag holds its EigenleistungRessourcen,
		/// which the cost properties read back from the marked row.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirRadioListView rlvRessourcen;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chKostenTA;
		private System.Windows.Forms.ColumnHeader chKostenTS;
		private System.Windows.Forms.ColumnHeader chKostenFix;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel lKostenTA;
		private WindowsControlLibrary.BaseControls.ZephirLabel lKostenTS;
		/// <summary>
		/// Editable fields used only in manual mode; Init sets their lower bound to zero.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFixManuell;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTAManuell;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTSManuell;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		// einige Objektrefferenzen
		private PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos;
		/// <summary>
		/// Read-only fields that show the master-record costs filled in by FillAusStamm.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFixStamm;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTAStamm;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTSStamm;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		/// <summary>
		/// Shows the work step and the resource as two lines of text, filled in by FillView.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirLabel labAGundRessource;
		// Ressourcenreferenz
		private PPS.Ressourcen.IRessourcenInterface iri;
		// interne Variablen;
		private string wkz = "€";

		#region Konstruktoren

		/// <summary>
		/// Standardkonstruktor.
		/// </summary>
		public Kostenquellenwahl(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos, PPS.Ressourcen.IRessourcenInterface iri)
		{
			// Must run first, because every step below writes to controls that this call creates.
			InitializeComponent();
			// Objektreferenzen setzen
			this.techPos = techPos;
			// Source of the master-record costs and of the human-versus-machine choice for the
			// master TS cost.
			this.iri = iri;
			// WKZ holen
			this.wkz = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;
			this.label10.Text = this.wkz;
			this.label8.Text = this.wkz;
			this.label7.Text = this.wkz;
			this.label6.Text = this.wkz;
			this.label5.Text = this.wkz;
			this.label4.Text = this.wkz;
            // wenn keine Ressourcen vorhanden sind, dann wird von Standardmodus ausgegangen
            if (this.techPos.Arbeitsgang.Eigenleistung.Ressourcen.Count == 0)
            {
                // With no stored resources the list is empty and nothing could be marked, so
                // master mode is forced and the first option is made unreachable; setting Checked
                // also runs rbAusStamm_CheckedChanged, which locks the manual fields.
                this.rbAusStamm.Checked = true;
                this.rbRessourcenGleichenTyps.Enabled = false;
                this.rlvRessourcen.Protected = true;
            }
            // init und füllen
			Init();
			// Needs iri and techPos already set, since it reads both for the header and the cost
			// fields.
			FillView();
		}

		#endregion

		#region öffentliche Properties

		/// <summary>
		/// gibt die Kosten für den TS zurück
		/// </summary>
		public decimal KostenTS
		{
			// For a stored resource the TS rate depends on its type: machine resources give
			// KostenTSminMasch, human ones give KostenTSminLohn. Any case not covered by the three
			// radio buttons throws.
			get
			{
				// RessourcenTyps
				if (this.rbRessourcenGleichenTyps.Checked)
				{
					// The marked row's Tag is the EigenleistungRessourcen stored by
					// FillRessourcenView.
					if (!(this.rlvRessourcen.GetMarkedItem().Tag as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen).Ressource.IsHumanRessource)
						return (this.rlvRessourcen.GetMarkedItem().Tag as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen).KostenTSminMasch;
					else
						return (this.rlvRessourcen.GetMarkedItem().Tag as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen).KostenTSminLohn;
				}
				// aus Stamm
				else if (this.rbAusStamm.Checked)
				{
					// Same human-versus-machine choice as the list, but applied to the master cost
					// object of iri.
					if (!this.iri.IsHumanRessource)
						return this.iri.Kostenobjekt.KostenTPMasch;
					else
						return this.iri.Kostenobjekt.KostenTPLohn;
				}
				// manuell
				else if (this.rbManuell.Checked)
				{
					// In manual mode the typed value is returned as entered, with zero as the
					// field's lower bound.
					return this.tbKostenTSManuell.Value;
				}
				// unbekannt
				else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Radiobutton gecheckt!"));
			}
		}

		/// <summary>
		/// gibt die Kosten für den TA zurück
		/// </summary>
		public decimal KostenTA
		{
			// Picks the TA cost from the same three sources as KostenTS, but with no
			// human-versus-machine branch.
			get
			{
				// RessourcenTyps
				if (this.rbRessourcenGleichenTyps.Checked)
				{
					return (this.rlvRessourcen.GetMarkedItem().Tag as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen).KostenTAmin;
				}
				// aus Stamm
				else if (this.rbAusStamm.Checked)
				{
					// Returns the same master field that FillAusStamm writes into tbKostenTAStamm,
					// so the value returned matches the one on screen.
					return this.iri.Kostenobjekt.KostenTS;
				}
				// manuell
				else if (this.rbManuell.Checked)
				{
					return this.tbKostenTAManuell.Value;
				}
				// unbekannt
				else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Radiobutton gecheckt!"));
			}
		}

		/// <summary>
		/// gibt die fixen Kosten zurück
		/// </summary>
		public decimal KostenFix
		{
			// Fixed costs come from the same three sources; none of them depends on the resource
			// type.
			get
			{
				// RessourcenTyps
				if (this.rbRessourcenGleichenTyps.Checked)
				{
					return (this.rlvRessourcen.GetMarkedItem().Tag as PPS.Planung.Arbeitsgänge.EigenleistungRessourcen).KostenFix;
				}
				// aus Stamm
				else if (this.rbAusStamm.Checked)
				{
					return this.iri.Kostenobjekt.KostenFix;
				}
				// manuell
				else if (this.rbManuell.Checked)
				{
					return this.tbKostenFixManuell.Value;
				}
				// unbekannt
				else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Radiobutton gecheckt!"));
			}
		}

		#endregion

		#region `private` Methoden

		/// <summary>
		/// Einige Kontrollelemente initialisieren
		/// </summary>
		private void Init()
		{
			// Formate der Eingabefelder
			this.tbKostenTAStamm.Format = "n4";
			// "n4" shows four decimal places with group separators, so 1.5 is shown as 1.5000
			// (separators follow the culture).
			this.tbKostenTSStamm.Format = "n4";
			this.tbKostenFixStamm.Format = "n4";
			this.tbKostenTAManuell.Format = "n4";
			this.tbKostenTSManuell.Format = "n4";
			this.tbKostenFixManuell.Format = "n4";
			// MinVals setzen
			this.tbKostenTAManuell.MinValue = new decimal(0,0,0,false,1);
			// The five-argument decimal constructor with all parts zero gives 0 with scale 1, so
			// the lower bound is zero and negative values are out of range.
			this.tbKostenTSManuell.MinValue = new decimal(0,0,0,false,1);
			this.tbKostenFixManuell.MinValue = new decimal(0,0,0,false,1);
		}

		/// <summary>
		/// FillView der View
		/// </summary>
		private void FillView()
		{
			// Anzeige des handeltnden Arbeitsganges
			this.labAGundRessource.Text = "";
			// Text is appended in two steps; the first line ends in \n, so the resource appears on
			// a second line under the work step.
			this.labAGundRessource.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgang: {0} - {1}\n",techPos.Arbeitsgang.Nummer, techPos.Arbeitsgang.Bezeichnung);
			this.labAGundRessource.Text += WindowsControlLibrary.Globalization.Sprachtools.Translate("Ressource: {0} - {1}",this.iri.Nummer, this.iri.Bezeichnung);
			// Fills the list first, then the master fields; the two do not depend on each other.
			FillRessourcenView();
			FillAusStamm();
		}

		/// <summary>
		/// liefert Kosten aus den Ressourcen des Arbeitsgangs
		/// </summary>
		private void FillRessourcenView()
		{
			// init
			bool btc = false;
			// Ressourcen durchgehen
			foreach(PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er in this.techPos.Arbeitsgang.Eigenleistung.Ressourcen)
			{
				// ListViewItem holen
				ListViewItem lvi = new ListViewItem(new string[this.rlvRessourcen.Columns.Count]);
				// Icon nach BTC
				if (!btc)
				{
					// Only the first resource in the list gets image 1; every later one gets image
					// 0.
					lvi.ImageIndex = 1;
					btc = true;
				}
				else lvi.ImageIndex = 0;
				// und eintragen
				lvi.SubItems[this.chNummer.Index].Text = er.Ressource.Nummer;
				// Cells are reached through each column header's Index, and the item was made with
				// one empty string per column, so every index used here already exists.
				lvi.SubItems[this.chBezeichnung.Index].Text = er.Ressource.Bezeichnung;
				lvi.SubItems[this.chTyp.Index].Text = er.Ressource.StrukturTyp.ToString();
				// The number of decimals comes from the EinzelpreiseNKS_PPS setting; with a value
				// of 2, a rate of 1.5 becomes "1.50" followed by the currency symbol.
				lvi.SubItems[this.chKostenTA.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}",er.KostenTAmin.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
				if (!er.Ressource.IsHumanRessource)
					lvi.SubItems[this.chKostenTS.Index].Text = er.KostenTSminMasch.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + this.wkz;
				else
					lvi.SubItems[this.chKostenTS.Index].Text = er.KostenTSminLohn.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + this.wkz;
				// The TS column above uses the same machine-or-labour choice as the KostenTS
				// property, so the list shows the value that will be returned.
				lvi.SubItems[this.chKostenFix.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}",er.KostenFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
				// Referenz auf Ressource ablegen
				lvi.Tag = er;
				// und eintragen
				this.rlvRessourcen.Items.Add(lvi);
			}
		}

		/// <summary>
		/// liefert Kosten aus dem Ressourcenstamm
		/// </summary>
		private void FillAusStamm()
		{
			// Fills the read-only master fields once at construction; later changes to the master
			// data are not picked up while the dialog is open.
			this.tbKostenTAStamm.Value = this.iri.Kostenobjekt.KostenTS;
			// Human resources show the labour rate and all others the machine rate, matching
			// KostenTS in master mode.
			this.tbKostenTSStamm.Value = this.iri.IsHumanRessource ? this.iri.Kostenobjekt.KostenTPLohn : this.iri.Kostenobjekt.KostenTPMasch;
			this.tbKostenFixStamm.Value = this.iri.Kostenobjekt.KostenFix;
		}

		#endregion

		#region private Events

		/// <summary>
		/// The three handlers act only for the button that became checked, since the one being
		/// unchecked fires too; together they keep only the active source editable.
		/// </summary>
		private void rbRessourcenGleichenTyps_CheckedChanged(object sender, System.EventArgs e)
		{
			// if checked, setze Protectedflags
			if ((sender as RadioButton).Checked)
			{
				// Locks the manual fields and unlocks the list, so a stored resource can be
				// marked.
				this.tbKostenTAManuell.Protected = true;
				this.tbKostenTSManuell.Protected = true;
				this.tbKostenFixManuell.Protected = true;
				this.rlvRessourcen.Protected = false;
			}
		}

		/// <summary>
		/// In master mode nothing is editable; the values come only from the read-only master
		/// fields.
		/// </summary>
		private void rbAusStamm_CheckedChanged(object sender, System.EventArgs e)
		{
			// if checked, setze Protectedflags
			if ((sender as RadioButton).Checked)
			{
				this.tbKostenTAManuell.Protected = true;
				this.tbKostenTSManuell.Protected = true;
				this.tbKostenFixManuell.Protected = true;
				this.rlvRessourcen.Protected = true;
			}
		}

		/// <summary>
		/// Only the manual fields stay editable; the list is locked, so the marked row no longer
		/// matters.
		/// </summary>
		private void rbManuell_CheckedChanged(object sender, System.EventArgs e)
		{
			// if checked, setze Protectedflags
			if ((sender as RadioButton).Checked)
			{
				this.tbKostenTAManuell.Protected = false;
				this.tbKostenTSManuell.Protected = false;
				this.tbKostenFixManuell.Protected = false;
				this.rlvRessourcen.Protected = true;
			}
		}

		/// <summary>
		/// Wired to Closing in InitializeComponent.
		/// </summary>
		private void KostenAuswahlDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close other than OK raises an ApplicationException from this handler, so
			// cancelling reaches the caller as an exception rather than as a DialogResult.
			if (this.DialogResult != DialogResult.OK) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Abbruch der Nachkalkulation!"));
		}

		#endregion

		#region Vom Windows Designer generierter Code
		/// <summary>
		/// Die bei der Objektschöpfung verwendeten Ressourcen freigeben.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Always runs, so the base form releases its own resources in both cases.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Die Designerunterstützung benötigte Methode - diese Methodeninhalt 
		/// mit dem Codeeditor ändern.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Kostenquellenwahl));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labAGundRessource = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenFixStamm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTAStamm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTSStamm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenFixManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lKostenTA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTAManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lKostenTS = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTSManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.rlvRessourcen = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chKostenTA = new System.Windows.Forms.ColumnHeader();
			this.chKostenTS = new System.Windows.Forms.ColumnHeader();
			this.chKostenFix = new System.Windows.Forms.ColumnHeader();
			this.rbManuell = new System.Windows.Forms.RadioButton();
			this.rbAusStamm = new System.Windows.Forms.RadioButton();
			this.rbRessourcenGleichenTyps = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.labAGundRessource);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.groupBox5);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbKostenFixStamm);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbKostenTAStamm);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbKostenTSStamm);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.tbKostenFixManuell);
			this.groupBox1.Controls.Add(this.lKostenTA);
			this.groupBox1.Controls.Add(this.tbKostenTAManuell);
			this.groupBox1.Controls.Add(this.lKostenTS);
			this.groupBox1.Controls.Add(this.tbKostenTSManuell);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.rlvRessourcen);
			this.groupBox1.Controls.Add(this.rbManuell);
			this.groupBox1.Controls.Add(this.rbAusStamm);
			this.groupBox1.Controls.Add(this.rbRessourcenGleichenTyps);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(458, 487);
			this.groupBox1.TabIndex = 1002;
			this.groupBox1.TabStop = false;
			//
			// labAGundRessource
			//
			this.labAGundRessource.Location = new System.Drawing.Point(8, 72);
			this.labAGundRessource.Name = "labAGundRessource";
			this.labAGundRessource.Size = new System.Drawing.Size(440, 40);
			this.labAGundRessource.TabIndex = 38;
			this.labAGundRessource.Text = "AG und Ressource";
			this.labAGundRessource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label11
			//
			this.label11.Location = new System.Drawing.Point(8, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(440, 48);
			this.label11.TabIndex = 37;
			this.label11.Text = resources.GetString("label11.Text");
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// groupBox5
			//
			this.groupBox5.Location = new System.Drawing.Point(9, 112);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(440, 8);
			this.groupBox5.TabIndex = 36;
			this.groupBox5.TabStop = false;
			//
			// label10
			//
			this.label10.Location = new System.Drawing.Point(424, 424);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(32, 25);
			this.label10.TabIndex = 35;
			this.label10.Text = "€";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label8
			//
			this.label8.Location = new System.Drawing.Point(224, 456);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 25);
			this.label8.TabIndex = 34;
			this.label8.Text = "€";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label7
			//
			this.label7.Location = new System.Drawing.Point(224, 424);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 25);
			this.label7.TabIndex = 33;
			this.label7.Text = "€";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(424, 304);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 25);
			this.label6.TabIndex = 32;
			this.label6.Text = "€";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(224, 336);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 25);
			this.label5.TabIndex = 31;
			this.label5.Text = "€";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(224, 304);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 25);
			this.label4.TabIndex = 30;
			this.label4.Text = "€";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(264, 304);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 25);
			this.label1.TabIndex = 29;
			this.label1.Text = "fixe Kosten";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKostenFixStamm
			//
			this.tbKostenFixStamm.BackColor = System.Drawing.Color.Beige;
			this.tbKostenFixStamm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenFixStamm.Format = "n4";
			this.tbKostenFixStamm.Location = new System.Drawing.Point(336, 304);
			this.tbKostenFixStamm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenFixStamm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenFixStamm.Name = "tbKostenFixStamm";
			this.tbKostenFixStamm.Protected = true;
			this.tbKostenFixStamm.ReadOnly = true;
			this.tbKostenFixStamm.Size = new System.Drawing.Size(88, 21);
			this.tbKostenFixStamm.TabIndex = 26;
			this.tbKostenFixStamm.TabStop = false;
			this.tbKostenFixStamm.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(25, 304);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 25);
			this.label2.TabIndex = 28;
			this.label2.Text = "Kosten TA / min";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKostenTAStamm
			//
			this.tbKostenTAStamm.BackColor = System.Drawing.Color.Beige;
			this.tbKostenTAStamm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTAStamm.Format = "n4";
			this.tbKostenTAStamm.Location = new System.Drawing.Point(137, 304);
			this.tbKostenTAStamm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenTAStamm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenTAStamm.Name = "tbKostenTAStamm";
			this.tbKostenTAStamm.Protected = true;
			this.tbKostenTAStamm.ReadOnly = true;
			this.tbKostenTAStamm.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTAStamm.TabIndex = 24;
			this.tbKostenTAStamm.TabStop = false;
			this.tbKostenTAStamm.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(25, 336);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 25);
			this.label3.TabIndex = 27;
			this.label3.Text = "Kosten TS / min";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKostenTSStamm
			//
			this.tbKostenTSStamm.BackColor = System.Drawing.Color.Beige;
			this.tbKostenTSStamm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTSStamm.Format = "n4";
			this.tbKostenTSStamm.Location = new System.Drawing.Point(137, 336);
			this.tbKostenTSStamm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenTSStamm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenTSStamm.Name = "tbKostenTSStamm";
			this.tbKostenTSStamm.Protected = true;
			this.tbKostenTSStamm.ReadOnly = true;
			this.tbKostenTSStamm.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTSStamm.TabIndex = 25;
			this.tbKostenTSStamm.TabStop = false;
			this.tbKostenTSStamm.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			//
			// label9
			//
			this.label9.Location = new System.Drawing.Point(264, 424);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 25);
			this.label9.TabIndex = 23;
			this.label9.Text = "fixe Kosten";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKostenFixManuell
			//
			this.tbKostenFixManuell.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenFixManuell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenFixManuell.Format = "n4";
			this.tbKostenFixManuell.Location = new System.Drawing.Point(336, 424);
			this.tbKostenFixManuell.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenFixManuell.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenFixManuell.Name = "tbKostenFixManuell";
			this.tbKostenFixManuell.Size = new System.Drawing.Size(88, 21);
			this.tbKostenFixManuell.TabIndex = 20;
			this.tbKostenFixManuell.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			//
			// lKostenTA
			//
			this.lKostenTA.Location = new System.Drawing.Point(24, 424);
			this.lKostenTA.Name = "lKostenTA";
			this.lKostenTA.Size = new System.Drawing.Size(96, 25);
			this.lKostenTA.TabIndex = 22;
			this.lKostenTA.Text = "Kosten TA / min";
			this.lKostenTA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKostenTAManuell
			//
			this.tbKostenTAManuell.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTAManuell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTAManuell.Format = "n4";
			this.tbKostenTAManuell.Location = new System.Drawing.Point(136, 424);
			this.tbKostenTAManuell.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenTAManuell.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenTAManuell.Name = "tbKostenTAManuell";
			this.tbKostenTAManuell.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTAManuell.TabIndex = 18;
			this.tbKostenTAManuell.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			//
			// lKostenTS
			//
			this.lKostenTS.Location = new System.Drawing.Point(24, 456);
			this.lKostenTS.Name = "lKostenTS";
			this.lKostenTS.Size = new System.Drawing.Size(96, 25);
			this.lKostenTS.TabIndex = 21;
			this.lKostenTS.Text = "Kosten TS / min";
			this.lKostenTS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKostenTSManuell
			//
			this.tbKostenTSManuell.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTSManuell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTSManuell.Format = "n4";
			this.tbKostenTSManuell.Location = new System.Drawing.Point(136, 456);
			this.tbKostenTSManuell.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenTSManuell.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenTSManuell.Name = "tbKostenTSManuell";
			this.tbKostenTSManuell.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTSManuell.TabIndex = 19;
			this.tbKostenTSManuell.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			//
			// groupBox3
			//
			this.groupBox3.Location = new System.Drawing.Point(8, 376);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(440, 8);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Location = new System.Drawing.Point(8, 256);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(440, 8);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			//
			// groupBox4
			//
			this.groupBox4.Location = new System.Drawing.Point(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(440, 8);
			this.groupBox4.TabIndex = 5;
			this.groupBox4.TabStop = false;
			//
			// rlvRessourcen
			//
			this.rlvRessourcen.AllowColumnReorder = true;
			this.rlvRessourcen.BackColor = System.Drawing.SystemColors.Window;
			this.rlvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chTyp,
            this.chKostenTA,
            this.chKostenTS,
            this.chKostenFix});
			this.rlvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvRessourcen.FullRowSelect = true;
			this.rlvRessourcen.GridLines = true;
			this.rlvRessourcen.HideSelection = false;
			this.rlvRessourcen.Location = new System.Drawing.Point(24, 152);
			this.rlvRessourcen.Name = "rlvRessourcen";
			this.rlvRessourcen.Protected = false;
			this.rlvRessourcen.Size = new System.Drawing.Size(424, 104);
			this.rlvRessourcen.TabIndex = 3;
			this.rlvRessourcen.UseCompatibleStateImageBehavior = false;
			this.rlvRessourcen.View = System.Windows.Forms.View.Details;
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
			this.chKostenTA.Text = "Kosten TA/min";
			//
			// chKostenTS
			//
			this.chKostenTS.Text = "Kosten TS/min";
			//
			// chKostenFix
			//
			this.chKostenFix.Text = "fixe Kosten";
			//
			// rbManuell
			//
			this.rbManuell.Location = new System.Drawing.Point(8, 392);
			this.rbManuell.Name = "rbManuell";
			this.rbManuell.Size = new System.Drawing.Size(136, 24);
			this.rbManuell.TabIndex = 2;
			this.rbManuell.Text = "manuelle Eingabe";
			this.rbManuell.CheckedChanged += new System.EventHandler(this.rbManuell_CheckedChanged);
			//
			// rbAusStamm
			//
			this.rbAusStamm.Location = new System.Drawing.Point(8, 272);
			this.rbAusStamm.Name = "rbAusStamm";
			this.rbAusStamm.Size = new System.Drawing.Size(432, 24);
			this.rbAusStamm.TabIndex = 1;
			this.rbAusStamm.Text = "Kosten aus Ressourcenstamm heranziehen";
			this.rbAusStamm.CheckedChanged += new System.EventHandler(this.rbAusStamm_CheckedChanged);
			//
			// rbRessourcenGleichenTyps
			//
			this.rbRessourcenGleichenTyps.Checked = true;
			this.rbRessourcenGleichenTyps.Location = new System.Drawing.Point(8, 120);
			this.rbRessourcenGleichenTyps.Name = "rbRessourcenGleichenTyps";
			this.rbRessourcenGleichenTyps.Size = new System.Drawing.Size(312, 24);
			this.rbRessourcenGleichenTyps.TabIndex = 0;
			this.rbRessourcenGleichenTyps.TabStop = true;
			this.rbRessourcenGleichenTyps.Text = "von Ressource aus Arbeitsgang übernehmen";
			this.rbRessourcenGleichenTyps.CheckedChanged += new System.EventHandler(this.rbRessourcenGleichenTyps_CheckedChanged);
			//
			// KostenAuswahlDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(458, 527);
			this.Controls.Add(this.groupBox1);
			this.Name = "Kostenquellenwahl";
			this.Text = "Kostenauswahldialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.KostenAuswahlDialog_Closing);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
