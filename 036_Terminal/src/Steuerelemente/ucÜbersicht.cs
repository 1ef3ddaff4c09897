/*
 * A touch-screen panel for shop-floor data capture: the user picks a production order, one of its
 * operations, a worker and optionally a machine, through pickers, an on-screen keypad or the
 * scanner entry points. Selection handlers cascade. An order change clears the panel and hands the
 * order to the operation picker. An operation change loads the allowed workers and machines from
 * the operation's child positions. A resource change keeps the report-for lists in line through
 * ErfassenFür. Most of these paths end in UpdateCheckBoxes, which finds or creates the time record
 * in zeit and enables three toggles for setup, labour and machine time; starting a toggle first
 * checks for clashes with other running records and with the predecessor operation, and a
 * half-second timer refreshes the displays.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PPS;
using PPS.Ressourcen;
using PPS.Stammdaten;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Globalization;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.BDE;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Enum;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;

namespace Terminal.Steuerelemente 
{
	using Zeiterfassung = PPS.Fertigungsaufträge.BDE.Zeiterfassung;
	/// <summary>
	/// Builds on BaseForm.TerminalDialog and uses its OkButton, AbbrechenButton and Notification
	/// for confirming, discarding and showing status text.
	/// </summary>
	public class ucÜbersicht : BaseForm.TerminalDialog
	{
		/// <summary>
		/// Raised with this as sender when an operation becomes selected, and with a null sender
		/// when the selection is lost or an order is rejected, so listeners can tell the two cases
		/// apart by the sender.
		/// </summary>
		public event EventHandler WerteVorhanden;
		/// <summary>
		/// Raised by Bereinigung, by the cancel button and when the order picker is cleared.
		/// </summary>
		public event EventHandler VerwerfenClick;
		/// <summary>
		/// Raised only by the OK button; the selection itself is read afterwards through Erfassen
		/// and the Arbeitskraft and Maschine properties.
		/// </summary>
		public event EventHandler ErfassenClick;
		/// <summary>
		/// Values for the restype argument of RessourcenLaden. Because it tests "!= MASCHINE" and
		/// "!= MITARBEITER", ALLES rebuilds both the worker and the machine lists.
		/// </summary>
		public const int MITARBEITER = 1;
		public const int MASCHINE = 2;
		public const int ALLES= 3;
		
		private WindowsControlLibrary.BaseControls.ZephirLabel laArbeitsgang;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuftrag;
		WindowsControlLibrary.BaseControls.ZephirLabel label1;
		WindowsControlLibrary.BaseControls.ZephirLabel label2;
		Terminal.Steuerelemente.TerminalFertigungsauftragPicker ucAuftrag;
		private System.ComponentModel.IContainer components;
		private Terminal.Steuerelemente.WertButton buWertEntf;
		private Terminal.Steuerelemente.WertButton buWert9;
		private Terminal.Steuerelemente.WertButton buWert8;
		private Terminal.Steuerelemente.WertButton buWert7;
		private Terminal.Steuerelemente.WertButton buWert6;
		private Terminal.Steuerelemente.WertButton buWert5;
		private Terminal.Steuerelemente.WertButton buWert4;
		private Terminal.Steuerelemente.WertButton buWert3;
		private Terminal.Steuerelemente.WertButton buWertPunkt;
		private Terminal.Steuerelemente.WertButton buWert0;
		private Terminal.Steuerelemente.WertButton buWert2;
		private Terminal.Steuerelemente.WertButton buWert1;
		 /// <summary>
		 /// Report-for lists: they receive the same candidates as cbMaschine and cbMitarbeiter, and
		 /// their Protected flag is switched by ErfassenFür and by their SelectedIndexChanged
		 /// handlers.
		 /// </summary>
		 WindowsControlLibrary.BaseControls.ZephirComboBox cbMeldenfürMaschine;
		 WindowsControlLibrary.BaseControls.ZephirComboBox cbMeldenfürMitarbeiter;
 		private WindowsControlLibrary.BaseControls.ZephirLabel lbMeldenfürMaschine;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMeldenfürMitarbeiter;
		private TerminalRessourcenPicker ucMaschine;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMaschine;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMitarbeiter;
		private System.Windows.Forms.GroupBox gbFertigungsauftrag;
		private System.Windows.Forms.GroupBox gbMitarbeiter;
		private System.Windows.Forms.GroupBox gbMaschine;
		private Terminal.Steuerelemente.WertButton buTabZurück;
		private Terminal.Steuerelemente.WertButton buTabVor;
		/// <summary>
		/// Toggle buttons for setup time (TA), labour time (TSL) and machine time (TSM); they stay
		/// disabled until UpdateCheckBoxes has a time record.
		/// </summary>
		private System.Windows.Forms.CheckBox cbTA;
		private System.Windows.Forms.CheckBox cbTSL;
		private System.Windows.Forms.CheckBox cbTSM;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeitTA;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeitTSL;
		/// <summary>
		/// Dropdowns of the workers and machines allowed for the current position; the constructor
		/// links each one to its picker through cbExtern.
		/// </summary>
		private System.Windows.Forms.ComboBox cbMitarbeiter;
		private System.Windows.Forms.ComboBox cbMaschine;

		/// <summary>
		/// The timer is created in the constructor outside components, so it is stopped and
		/// disposed here separately.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
				if(timer != null)
				{
					timer.Stop();
					timer.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.laArbeitsgang = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAuftrag = new Terminal.Steuerelemente.TerminalFertigungsauftragPicker();
			this.buWertEntf = new Terminal.Steuerelemente.WertButton();
			this.buWert9 = new Terminal.Steuerelemente.WertButton();
			this.buWert8 = new Terminal.Steuerelemente.WertButton();
			this.buWert7 = new Terminal.Steuerelemente.WertButton();
			this.buWert6 = new Terminal.Steuerelemente.WertButton();
			this.buWert5 = new Terminal.Steuerelemente.WertButton();
			this.buWert4 = new Terminal.Steuerelemente.WertButton();
			this.buWert3 = new Terminal.Steuerelemente.WertButton();
			this.buWertPunkt = new Terminal.Steuerelemente.WertButton();
			this.buWert0 = new Terminal.Steuerelemente.WertButton();
			this.buWert2 = new Terminal.Steuerelemente.WertButton();
			this.buWert1 = new Terminal.Steuerelemente.WertButton();
			this.cbMeldenfürMaschine = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbMeldenfürMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMeldenfürMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMaschine = new Terminal.Steuerelemente.TerminalRessourcenPicker();
			this.laMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbFertigungsauftrag = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbMitarbeiter = new System.Windows.Forms.GroupBox();
			this.cbMitarbeiter = new System.Windows.Forms.ComboBox();
			this.ucMitarbeiter = new TerminalRessourcenPicker();
			this.gbMaschine = new System.Windows.Forms.GroupBox();
			this.cbMaschine = new System.Windows.Forms.ComboBox();
			this.buTabZurück = new Terminal.Steuerelemente.WertButton();
			this.buTabVor = new Terminal.Steuerelemente.WertButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ucArbeitsgang = new TerminalArbeitsgangPicker();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitTA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.laZeitTSM = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitTSL = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbTSM = new System.Windows.Forms.CheckBox();
			this.cbTSL = new System.Windows.Forms.CheckBox();
			this.cbTA = new System.Windows.Forms.CheckBox();
			this.gbFertigungsauftrag.SuspendLayout();
			this.gbMitarbeiter.SuspendLayout();
			this.gbMaschine.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// laArbeitsgang
			// 
			this.laArbeitsgang.Location = new System.Drawing.Point(-116, 12);
			this.laArbeitsgang.Name = "laArbeitsgang";
			this.laArbeitsgang.Size = new System.Drawing.Size(116, 23);
			this.laArbeitsgang.TabIndex = 12;
			this.laArbeitsgang.Text = "Arbeitsgang";
			this.laArbeitsgang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAuftrag
			// 
			this.laAuftrag.Location = new System.Drawing.Point(-116, -60);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(104, 27);
			this.laAuftrag.TabIndex = 11;
			this.laAuftrag.Text = "Auftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 32);
			this.label1.TabIndex = 17;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 16;
			this.label2.Text = "Auftrag";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(136, 32);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Nummer = "";
			this.ucAuftrag.Protected = false;
			this.ucAuftrag.Size = new System.Drawing.Size(416, 32);
			this.ucAuftrag.TabIndex = 90;
			this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
			this.ucAuftrag.Leave += new System.EventHandler(this.Control_Leave);
			// 
			// buWertEntf
			// 
			this.buWertEntf.Location = new System.Drawing.Point(200, 312);
			this.buWertEntf.Name = "buWertEntf";
			this.buWertEntf.Size = new System.Drawing.Size(80, 80);
			this.buWertEntf.TabIndex = 165;
			this.buWertEntf.TabStop = false;
			this.buWertEntf.Wert = null;
			this.buWertEntf.Click += new System.EventHandler(this.buWertEntf_Click);
			// 
			// buWert9
			// 
			this.buWert9.Location = new System.Drawing.Point(200, 24);
			this.buWert9.Name = "buWert9";
			this.buWert9.Size = new System.Drawing.Size(80, 80);
			this.buWert9.TabIndex = 164;
			this.buWert9.TabStop = false;
			this.buWert9.Wert = null;
			this.buWert9.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert8
			// 
			this.buWert8.Location = new System.Drawing.Point(104, 24);
			this.buWert8.Name = "buWert8";
			this.buWert8.Size = new System.Drawing.Size(80, 80);
			this.buWert8.TabIndex = 163;
			this.buWert8.TabStop = false;
			this.buWert8.Wert = null;
			this.buWert8.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert7
			// 
			this.buWert7.Location = new System.Drawing.Point(8, 24);
			this.buWert7.Name = "buWert7";
			this.buWert7.Size = new System.Drawing.Size(80, 80);
			this.buWert7.TabIndex = 162;
			this.buWert7.TabStop = false;
			this.buWert7.Wert = null;
			this.buWert7.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert6
			// 
			this.buWert6.Location = new System.Drawing.Point(200, 120);
			this.buWert6.Name = "buWert6";
			this.buWert6.Size = new System.Drawing.Size(80, 80);
			this.buWert6.TabIndex = 161;
			this.buWert6.TabStop = false;
			this.buWert6.Wert = null;
			this.buWert6.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert5
			// 
			this.buWert5.Location = new System.Drawing.Point(104, 120);
			this.buWert5.Name = "buWert5";
			this.buWert5.Size = new System.Drawing.Size(80, 80);
			this.buWert5.TabIndex = 160;
			this.buWert5.TabStop = false;
			this.buWert5.Wert = null;
			this.buWert5.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert4
			// 
			this.buWert4.Location = new System.Drawing.Point(8, 120);
			this.buWert4.Name = "buWert4";
			this.buWert4.Size = new System.Drawing.Size(80, 80);
			this.buWert4.TabIndex = 159;
			this.buWert4.TabStop = false;
			this.buWert4.Wert = null;
			this.buWert4.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert3
			// 
			this.buWert3.Location = new System.Drawing.Point(200, 216);
			this.buWert3.Name = "buWert3";
			this.buWert3.Size = new System.Drawing.Size(80, 80);
			this.buWert3.TabIndex = 158;
			this.buWert3.TabStop = false;
			this.buWert3.Wert = null;
			this.buWert3.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWertPunkt
			// 
			this.buWertPunkt.Location = new System.Drawing.Point(104, 312);
			this.buWertPunkt.Name = "buWertPunkt";
			this.buWertPunkt.Size = new System.Drawing.Size(80, 80);
			this.buWertPunkt.TabIndex = 157;
			this.buWertPunkt.TabStop = false;
			this.buWertPunkt.Wert = null;
			this.buWertPunkt.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert0
			// 
			this.buWert0.Location = new System.Drawing.Point(8, 312);
			this.buWert0.Name = "buWert0";
			this.buWert0.Size = new System.Drawing.Size(80, 80);
			this.buWert0.TabIndex = 156;
			this.buWert0.TabStop = false;
			this.buWert0.Wert = null;
			this.buWert0.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert2
			// 
			this.buWert2.Location = new System.Drawing.Point(104, 216);
			this.buWert2.Name = "buWert2";
			this.buWert2.Size = new System.Drawing.Size(80, 80);
			this.buWert2.TabIndex = 155;
			this.buWert2.TabStop = false;
			this.buWert2.Wert = null;
			this.buWert2.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// buWert1
			// 
			this.buWert1.Location = new System.Drawing.Point(8, 216);
			this.buWert1.Name = "buWert1";
			this.buWert1.Size = new System.Drawing.Size(80, 80);
			this.buWert1.TabIndex = 154;
			this.buWert1.TabStop = false;
			this.buWert1.Wert = null;
			this.buWert1.Click += new System.EventHandler(this.buWert2_Click);
			// 
			// cbMeldenfürMaschine
			// 
			this.cbMeldenfürMaschine.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbMeldenfürMaschine.Location = new System.Drawing.Point(136, 80);
			this.cbMeldenfürMaschine.Name = "cbMeldenfürMaschine";
			this.cbMeldenfürMaschine.Size = new System.Drawing.Size(416, 30);
			this.cbMeldenfürMaschine.TabIndex = 50;
			this.cbMeldenfürMaschine.Leave += new System.EventHandler(this.Control_Leave);
			this.cbMeldenfürMaschine.SelectedIndexChanged += new System.EventHandler(this.cbMeldenfürMaschine_SelectedIndexChanged);
			// 
			// cbMeldenfürMitarbeiter
			// 
			this.cbMeldenfürMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMitarbeiter.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbMeldenfürMitarbeiter.Location = new System.Drawing.Point(136, 80);
			this.cbMeldenfürMitarbeiter.Name = "cbMeldenfürMitarbeiter";
			this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(416, 30);
			this.cbMeldenfürMitarbeiter.TabIndex = 30;
			this.cbMeldenfürMitarbeiter.Leave += new System.EventHandler(this.Control_Leave);
			this.cbMeldenfürMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMeldenfürMitarbeiter_SelectedIndexChanged);
			// 
			// lbMeldenfürMaschine
			// 
			this.lbMeldenfürMaschine.Location = new System.Drawing.Point(8, 80);
			this.lbMeldenfürMaschine.Name = "lbMeldenfürMaschine";
			this.lbMeldenfürMaschine.Size = new System.Drawing.Size(104, 32);
			this.lbMeldenfürMaschine.TabIndex = 172;
			this.lbMeldenfürMaschine.Text = "Melden für";
			this.lbMeldenfürMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMeldenfürMitarbeiter
			// 
			this.lbMeldenfürMitarbeiter.Location = new System.Drawing.Point(8, 80);
			this.lbMeldenfürMitarbeiter.Name = "lbMeldenfürMitarbeiter";
			this.lbMeldenfürMitarbeiter.Size = new System.Drawing.Size(112, 32);
			this.lbMeldenfürMitarbeiter.TabIndex = 171;
			this.lbMeldenfürMitarbeiter.Text = "Melden für";
			this.lbMeldenfürMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMaschine
			// 
			this.ucMaschine.Location = new System.Drawing.Point(136, 32);
			this.ucMaschine.Name = "ucMaschine";
			this.ucMaschine.Ressource = null;
			this.ucMaschine.RessourcenNummer = "";
			this.ucMaschine.Size = new System.Drawing.Size(224, 32);
			this.ucMaschine.TabIndex = 40;
			this.ucMaschine.TextBoxBezeichnungVisible = true;
			this.ucMaschine.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Ressource;
			this.ucMaschine.Enter += new System.EventHandler(this.ucMaschine_Enter);
			this.ucMaschine.AuswahlGeändert += new System.EventHandler(this.ucMaschine_AuswahlGeändert);
			this.ucMaschine.Leave += new System.EventHandler(this.Control_Leave);
			// 
			// laMaschine
			// 
			this.laMaschine.Location = new System.Drawing.Point(8, 32);
			this.laMaschine.Name = "laMaschine";
			this.laMaschine.Size = new System.Drawing.Size(96, 32);
			this.laMaschine.TabIndex = 168;
			this.laMaschine.Text = "Maschine";
			this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMitarbeiter
			// 
			this.laMitarbeiter.Location = new System.Drawing.Point(8, 32);
			this.laMitarbeiter.Name = "laMitarbeiter";
			this.laMitarbeiter.Size = new System.Drawing.Size(104, 32);
			this.laMitarbeiter.TabIndex = 167;
			this.laMitarbeiter.Text = "Mitarbeiter";
			this.laMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbFertigungsauftrag
			// 
			this.gbFertigungsauftrag.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.label2,
																							   this.ucAuftrag});
			this.gbFertigungsauftrag.Location = new System.Drawing.Point(8, 48);
			this.gbFertigungsauftrag.Name = "gbFertigungsauftrag";
			this.gbFertigungsauftrag.Size = new System.Drawing.Size(560, 80);
			this.gbFertigungsauftrag.TabIndex = 0;
			this.gbFertigungsauftrag.TabStop = false;
			this.gbFertigungsauftrag.Text = "Fertigungsauftrag";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 32);
			this.label3.TabIndex = 19;
			this.label3.Text = "Bezeichnung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbMitarbeiter
			// 
			this.gbMitarbeiter.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.cbMitarbeiter,
																						this.ucMitarbeiter,
																						this.laMitarbeiter,
																						this.lbMeldenfürMitarbeiter,
																						this.cbMeldenfürMitarbeiter});
			this.gbMitarbeiter.Location = new System.Drawing.Point(8, 256);
			this.gbMitarbeiter.Name = "gbMitarbeiter";
			this.gbMitarbeiter.Size = new System.Drawing.Size(560, 128);
			this.gbMitarbeiter.TabIndex = 19;
			this.gbMitarbeiter.TabStop = false;
			this.gbMitarbeiter.Text = "Mitarbeiter";
			// 
			// cbMitarbeiter
			// 
			this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMitarbeiter.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbMitarbeiter.Location = new System.Drawing.Point(308, 32);
			this.cbMitarbeiter.Name = "cbMitarbeiter";
			this.cbMitarbeiter.Size = new System.Drawing.Size(244, 30);
			this.cbMitarbeiter.TabIndex = 21;
			this.cbMitarbeiter.Leave += new System.EventHandler(this.Control_Leave);
			this.cbMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMitarbeiter_SelectedIndexChanged);
			this.cbMitarbeiter.Click += new System.EventHandler(this.cbMitarbeiter_Click);
			// 
			// ucMitarbeiter
			// 
			this.ucMitarbeiter.Location = new System.Drawing.Point(136, 32);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(224, 32);
			this.ucMitarbeiter.TabIndex = 20;
			this.ucMitarbeiter.TextBoxBezeichnungVisible = true;
			this.ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Ressource;
			this.ucMitarbeiter.Enter += new System.EventHandler(this.ucMitarbeiter_Enter);
			this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
			this.ucMitarbeiter.Leave += new System.EventHandler(this.Control_Leave);
			// 
			// gbMaschine
			// 
			this.gbMaschine.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.cbMaschine,
																					 this.ucMaschine,
																					 this.laMaschine,
																					 this.cbMeldenfürMaschine,
																					 this.lbMeldenfürMaschine});
			this.gbMaschine.Location = new System.Drawing.Point(8, 384);
			this.gbMaschine.Name = "gbMaschine";
			this.gbMaschine.Size = new System.Drawing.Size(560, 128);
			this.gbMaschine.TabIndex = 39;
			this.gbMaschine.TabStop = false;
			this.gbMaschine.Text = "Maschine";
			// 
			// cbMaschine
			// 
			this.cbMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMaschine.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbMaschine.Location = new System.Drawing.Point(308, 32);
			this.cbMaschine.Name = "cbMaschine";
			this.cbMaschine.Size = new System.Drawing.Size(244, 30);
			this.cbMaschine.TabIndex = 41;
			this.cbMaschine.Leave += new System.EventHandler(this.Control_Leave);
			this.cbMaschine.SelectedIndexChanged += new System.EventHandler(this.cbMaschine_SelectedIndexChanged);
			this.cbMaschine.Click += new System.EventHandler(this.cbMaschine_Click);
			// 
			// buTabZurück
			// 
			this.buTabZurück.Location = new System.Drawing.Point(8, 400);
			this.buTabZurück.Name = "buTabZurück";
			this.buTabZurück.Size = new System.Drawing.Size(128, 56);
			this.buTabZurück.TabIndex = 178;
			this.buTabZurück.TabStop = false;
			this.buTabZurück.Wert = null;
			this.buTabZurück.Click += new System.EventHandler(this.buTabZurück_Click);
			// 
			// buTabVor
			// 
			this.buTabVor.Location = new System.Drawing.Point(152, 400);
			this.buTabVor.Name = "buTabVor";
			this.buTabVor.Size = new System.Drawing.Size(128, 56);
			this.buTabVor.TabIndex = 179;
			this.buTabVor.TabStop = false;
			this.buTabVor.Wert = null;
			this.buTabVor.Click += new System.EventHandler(this.buTabVor_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.buWert8,
																					this.buWert7,
																					this.buWert6,
																					this.buWert5,
																					this.buWert4,
																					this.buWert3,
																					this.buWertPunkt,
																					this.buWert0,
																					this.buTabZurück,
																					this.buTabVor,
																					this.buWert2,
																					this.buWert1,
																					this.buWertEntf,
																					this.buWert9});
			this.groupBox2.Location = new System.Drawing.Point(576, 48);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(288, 464);
			this.groupBox2.TabIndex = 203;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Eingabe";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.ucArbeitsgang,
																					this.label3,
																					this.label1});
			this.groupBox3.Location = new System.Drawing.Point(8, 128);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(560, 128);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Arbeitsgang";
			// 
			// ucArbeitsgang
			// 
			this.ucArbeitsgang.FertAuftr = null;
			this.ucArbeitsgang.FertAuftrPos = null;
			this.ucArbeitsgang.Location = new System.Drawing.Point(136, 32);
			this.ucArbeitsgang.Name = "ucArbeitsgang";
			this.ucArbeitsgang.Nummer = "";
			this.ucArbeitsgang.Protected = false;
			this.ucArbeitsgang.Size = new System.Drawing.Size(416, 80);
			this.ucArbeitsgang.TabIndex = 10;
			this.ucArbeitsgang.Leave += new System.EventHandler(this.Control_Leave);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label4});
			this.groupBox4.Location = new System.Drawing.Point(8, -8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(856, 56);
			this.groupBox4.TabIndex = 205;
			this.groupBox4.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(840, 32);
			this.label4.TabIndex = 0;
			this.label4.Text = "Betriebsdatenerfassungsterminal";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laZeitTA
			// 
			this.laZeitTA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.laZeitTA.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laZeitTA.ForeColor = System.Drawing.Color.Green;
			this.laZeitTA.Location = new System.Drawing.Point(8, 104);
			this.laZeitTA.Name = "laZeitTA";
			this.laZeitTA.Size = new System.Drawing.Size(160, 56);
			this.laZeitTA.TabIndex = 173;
			this.laZeitTA.Text = "00:00:00";
			this.laZeitTA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.laZeitTSM,
																					this.laZeitTSL,
																					this.cbTSM,
																					this.cbTSL,
																					this.cbTA,
																					this.laZeitTA});
			this.groupBox5.Location = new System.Drawing.Point(8, 512);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(560, 168);
			this.groupBox5.TabIndex = 59;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Zeiterfassung";
			// 
			// laZeitTSM
			// 
			this.laZeitTSM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.laZeitTSM.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laZeitTSM.ForeColor = System.Drawing.Color.Green;
			this.laZeitTSM.Location = new System.Drawing.Point(384, 104);
			this.laZeitTSM.Name = "laZeitTSM";
			this.laZeitTSM.Size = new System.Drawing.Size(168, 56);
			this.laZeitTSM.TabIndex = 214;
			this.laZeitTSM.Text = "00:00:00";
			this.laZeitTSM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// laZeitTSL
			// 
			this.laZeitTSL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.laZeitTSL.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laZeitTSL.ForeColor = System.Drawing.Color.Green;
			this.laZeitTSL.Location = new System.Drawing.Point(196, 104);
			this.laZeitTSL.Name = "laZeitTSL";
			this.laZeitTSL.Size = new System.Drawing.Size(160, 56);
			this.laZeitTSL.TabIndex = 213;
			this.laZeitTSL.Text = "00:00:00";
			this.laZeitTSL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cbTSM
			// 
			this.cbTSM.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbTSM.Enabled = false;
			this.cbTSM.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTSM.Location = new System.Drawing.Point(384, 32);
			this.cbTSM.Name = "cbTSM";
			this.cbTSM.Size = new System.Drawing.Size(168, 56);
			this.cbTSM.TabIndex = 80;
			this.cbTSM.Text = "TS Maschine";
			this.cbTSM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbTSM.CheckedChanged += new System.EventHandler(this.cbTSM_CheckedChanged);
			// 
			// cbTSL
			// 
			this.cbTSL.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbTSL.Enabled = false;
			this.cbTSL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTSL.Location = new System.Drawing.Point(196, 32);
			this.cbTSL.Name = "cbTSL";
			this.cbTSL.Size = new System.Drawing.Size(160, 56);
			this.cbTSL.TabIndex = 70;
			this.cbTSL.Text = "TS Lohn";
			this.cbTSL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbTSL.CheckedChanged += new System.EventHandler(this.cbTSL_CheckedChanged);
			// 
			// cbTA
			// 
			this.cbTA.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbTA.Enabled = false;
			this.cbTA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTA.Location = new System.Drawing.Point(8, 32);
			this.cbTA.Name = "cbTA";
			this.cbTA.Size = new System.Drawing.Size(160, 56);
			this.cbTA.TabIndex = 60;
			this.cbTA.Text = "TA";
			this.cbTA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbTA.CheckedChanged += new System.EventHandler(this.cbTA_CheckedChanged);
			// 
			// ucÜbersicht
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox5,
																		  this.groupBox4,
																		  this.groupBox3,
																		  this.groupBox2,
																		  this.gbMaschine,
																		  this.gbMitarbeiter,
																		  this.gbFertigungsauftrag,
																		  this.laArbeitsgang,
																		  this.laAuftrag});
			this.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ucÜbersicht";
			this.Size = new System.Drawing.Size(872, 688);
			this.VisibleChanged += new System.EventHandler(this.ucÜbersicht_VisibleChanged);
			this.Controls.SetChildIndex(this.laAuftrag, 0);
			this.Controls.SetChildIndex(this.laArbeitsgang, 0);
			this.Controls.SetChildIndex(this.gbFertigungsauftrag, 0);
			this.Controls.SetChildIndex(this.gbMitarbeiter, 0);
			this.Controls.SetChildIndex(this.gbMaschine, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.Controls.SetChildIndex(this.groupBox4, 0);
			this.Controls.SetChildIndex(this.groupBox5, 0);
			this.gbFertigungsauftrag.ResumeLayout(false);
			this.gbMitarbeiter.ResumeLayout(false);
			this.gbMaschine.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		Fenvito.Dal.Schema.FertigungsauftragspositionsrueckmeldungTable fapr = Tables.Fertigungsauftragspositionsrueckmeldung;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private System.Windows.Forms.GroupBox groupBox5;
		private TerminalRessourcenPicker ucMitarbeiter;
		private Benutzerverwaltung.User user;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;	
		private DatabaseLibrary.DB_Connection dbConn;
		private Timer timer;
		/// <summary>
		/// Time record for the current operation, worker and machine. Only UpdateCheckBoxes sets
		/// it, and it is null while no operation or no worker is chosen.
		/// </summary>
		PPS.Fertigungsaufträge.BDE.Zeiterfassung zeit;
		/// <summary>
		/// Remaining targets, set by UpdateCheckBoxes and compared by timer_Tick with the running
		/// counters.
		/// </summary>
		private WertEinheit taSoll;
		private WertEinheit tslSoll;
		private WertEinheit tsmSoll;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeitTSM;
		System.Collections.ArrayList typen;
		/// <summary>
		/// Last order taken by ucAuftrag_AuswahlGeändert, compared by ID so that picking the same
		/// order again is ignored.
		/// </summary>
		PPS.Fertigungsaufträge.Fertigungsauftrag fa;
		private TerminalArbeitsgangPicker ucArbeitsgang;
		/// <summary>
		/// Currently selected operation position, set by the operation picker or by
		/// SetScannerDatenAG.
		/// </summary>
		PPS.Fertigungsaufträge.FertigungsauftragPosition fap;
		/// <summary>
		/// Position used in the last full RessourcenLaden; it lets that method skip repeated loads
		/// and tells the Click handlers whether to refocus.
		/// </summary>
		PPS.Fertigungsaufträge.FertigungsauftragPosition fapold;
		/// <summary>
		/// Set when a picker changes its resource and cleared when a report-for entry gets a
		/// selection; ErfassenFür unlocks a list only while its flag is set.
		/// </summary>
		bool auswahlgeändertMaschine;
		bool auswahlgeändertArbeitskraft;
		/// <summary>
		/// Last control that raised Leave; OnSuchen reads it to decide which search to run.
		/// </summary>
		System.Windows.Forms.Control lastControl;

		/// <summary>
		/// Builds the designer layout, then links each picker to its dropdown, wires OK and cancel,
		/// gives the keypad buttons their values and sets the picker types. ErfassenFür runs while
		/// no resource is chosen, so both report-for lists start locked with no selection.
		/// </summary>
		public ucÜbersicht()
		{
			InitializeComponent();
			ucMaschine.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			ucMitarbeiter.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

			// Overrides the designer value for both pickers.
			ucMaschine.TextBoxBezeichnungVisible = false;
			ucMitarbeiter.TextBoxBezeichnungVisible = false;

			ucMaschine.cbExtern = cbMaschine;
			ucMitarbeiter.cbExtern = cbMitarbeiter;

			user = Benutzerverwaltung.User.Current;
			// Without a current user the constructor stops here, leaving the OK/Cancel handlers,
			// keypad values and timer unset.
			if (user != null) dbConn = user.Datenbankverbindung;
			else return;

			typen = new System.Collections.ArrayList();
			typen.Add(PositionsTyp.Arbeitsgang);
			this.OkButton.Click += new System.EventHandler(this.buOk_Click);
			this.AbbrechenButton.Click += new System.EventHandler(this.buAbbrechen_Click);
			// In this class only SetScannerDatenAG turns OK on; the other reset paths turn it off
			// again.
			OkButton.Enabled = false;
			AbbrechenButton.Enabled = true;

			// Each Wert is the text a key contributes. The digits and the comma all share
			// buWert2_Click, while Entf and the two tab keys have their own handlers.
			buWertEntf.Wert = "Entf";
			buWertPunkt.Wert = ",";
			buWert0.Wert = "0";
			buWert1.Wert = "1";
			buWert2.Wert = "2";
			buWert3.Wert = "3";
			buWert4.Wert = "4";
			buWert5.Wert = "5";
			buWert6.Wert = "6";
			buWert7.Wert = "7";
			buWert8.Wert = "8";
			buWert9.Wert = "9";
			buTabVor.Wert = ">>";
			buTabZurück.Wert = "<<";

			// Error text from the order picker and the worker picker goes to Fehler, which shows
			// it in Notification.
			ucAuftrag.FAFehler +=new Terminal.Steuerelemente.TerminalFertigungsauftragPicker.FAFehlerEH(Fehler);
			ucMitarbeiter.TRPFehler += new Terminal.Steuerelemente.TerminalRessourcenPicker.TRPFehlerEH(Fehler);

			//Arbeitsgangpicker
			ucArbeitsgang.AuswahlGeändert +=new EventHandler(ucArbeitsgang_AuswahlGeändert);

			//TerminalRessourcenPicker
			ucMaschine.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Maschine;
			// Replaces the generic Ressource type from the designer, so each picker works on its
			// own resource kind.
			ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft;
			cbMeldenfürMitarbeiter.DropDownStyle = ComboBoxStyle.DropDownList;
			cbMeldenfürMaschine.DropDownStyle = ComboBoxStyle.DropDownList;

			ErfassenFür();

			this.ActiveControl =ucAuftrag;

			// Ticks every half second to refresh the running times. It is started only by a
			// running or newly started timer.
			timer = new Timer();
			// Half a second between display refreshes.
			timer.Interval = 500;
			timer.Stop();
			timer.Tick += new EventHandler( timer_Tick );
		}

		/// <summary>
		/// These four properties expose the report-for lists and the pickers to the hosting form.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ZephirComboBox CobMeldenFürAK
		{
			get {return cbMeldenfürMitarbeiter;}
		}
		public WindowsControlLibrary.BaseControls.ZephirComboBox CobMeldenFürMasch
		{
			get {return cbMeldenfürMaschine;}
		}

		public TerminalRessourcenPicker UcMitarbeiter
		{
			get {return ucMitarbeiter; }
		}
		public TerminalRessourcenPicker UcMaschine
		{
			get {return ucMaschine; }
		}
		/// <summary>
		/// Zeitmessung läuft gerade
		/// </summary>
		public bool IsZeitmessung
		{
			// True as soon as any of the three counts of the current record runs; false without a
			// record.
			get
			{
				if(zeit == null) return false;
				if(zeit.TARunning || zeit.TSLohnRunning ||zeit.TSMaschineRunning) return true;
				return false;
			}
		}
		public Zeiterfassung ZeitObjekt
		{
			get
			{
				return zeit;
			}
		}
		public decimal ZeitTAMin
		{
			get
			{
				// Turns the seconds counter into minutes, for example 150 s gives 2.5. With no
				// record the value is 0.
				if(zeit != null)
					return (decimal)zeit.TAAktuellint/60;
				else return 0;
			}
		}
		/// <summary>
		/// Same seconds-to-minutes conversion for the labour counter; for example, 90 s gives 1.5.
		/// </summary>
		public decimal ZeitTSLohnMin
		{
			get
			{
				if(zeit != null)
					return (decimal)zeit.TSLohnAktuellint/60;
				else return 0;
			}
		}
		public decimal ZeitTSMaschineMin
		{
			get
			{
				if(zeit != null)
					return (decimal)zeit.TSMaschineAktuellint/60;
				else return 0; 
			}
		}
		/// <summary>
		/// Same value OnSuchen uses to pick its target.
		/// </summary>
		public Control LastAktiveControl
		{
			get { return lastControl; }
		}

		/// <summary>
		/// Aktualisiert den Zustand der Checkboxen beim Wechsel
		/// Arbeitsgang -> Zeiterfassung fortsetzen/starten,
		/// Maschinenbezeichnung -> Zeiterfassung wechseln
		/// </summary>
		void UpdateCheckBoxes()
		{
			// With no operation or no worker there is no time record. All three toggles are reset
			// and disabled, the timer stops and the displays go back to green zero.
			if (fap == null || ucArbeitsgang.FertAuftrPos == null || ucMitarbeiter.Ressource == null) 
			{
				timer.Stop();
				// zeit is set to null before the toggles are unticked. The CheckedChanged handlers
				// then find no record and stop nothing, so counts that are still running in a
				// stored record keep running when the selection changes.
				zeit = null;
				cbTA.Checked = false;
				cbTSL.Checked = false;
				cbTSM.Checked = false;        
				cbTA.Enabled = false;
				cbTSL.Enabled = false;
				cbTSM.Enabled = false;
				laZeitTA.Text = Sprachtools.Translate("00:00:00");
				laZeitTSL.Text = Sprachtools.Translate("00:00:00");
				laZeitTSM.Text = Sprachtools.Translate("00:00:00");
				laZeitTA.ForeColor = Color.Green;
				laZeitTSL.ForeColor = Color.Green;
				laZeitTSM.ForeColor = Color.Green;
			}
			else
			{
				// Looks up an existing time record for this operation, worker and machine; a
				// machine ID of 0 stands for no machine. Only a found record starts the timer,
				// because a freshly created one has nothing running yet.
				int zeitid = Zeiterfassung.GetID(fap.ID, (ucMitarbeiter.Ressource).ID, ucMaschine.Ressource == null ? 0 : ucMaschine.Ressource.ID );
				if(zeitid != 0)
				{
					zeit = new Zeiterfassung(zeitid);
					timer.Start();
				}
				else
				{
					// New record for the position, the worker ID (cast to int) and the machine ID,
					// or 0 without a machine.
					zeit = new Zeiterfassung(fap, (int)(ucMitarbeiter.Ressource).ID, 
						ucMaschine.Ressource == null ? 0 : ucMaschine.Ressource.ID );
				}
				// Setting Checked fires the CheckedChanged handlers, but the value matches the
				// record: a ticked toggle is already running and an unticked one is not. So
				// nothing starts or stops here.
				cbTA.Checked = zeit.TARunning;
				cbTSL.Checked = zeit.TSLohnRunning;
				cbTSM.Checked = zeit.TSMaschineRunning;              
				cbTA.Enabled = true;
				cbTSL.Enabled = true;
				cbTSM.Enabled = true;
				// Displays start at zero; the next tick of a running timer fills in the real
				// counters.
				laZeitTA.Text = Sprachtools.Translate("00:00:00");
				laZeitTSL.Text = Sprachtools.Translate("00:00:00");
				laZeitTSM.Text = Sprachtools.Translate("00:00:00");
				laZeitTA.ForeColor = Color.Green;
				laZeitTSL.ForeColor = Color.Green;
				laZeitTSM.ForeColor = Color.Green;
 
				// The targets are what is left of the plan: target minus already booked actual.
				// For example, 60 min setup target with 45 min booked leaves 15 min, so the setup
				// display turns red after 15 min on this run.
				this.taSoll = this.fap.RüstzeitSoll - this.fap.RüstzeitIst;
				this.tslSoll = this.fap.SollZeit - this.fap.IstZeit;
				this.tsmSoll = this.fap.SollZeitMaschine - this.fap.IstZeitMaschine;
			}
		}

		/// <summary>
		/// Returns true only when the user chose Cancel, after unticking the given toggle. Without
		/// an operation or a predecessor it returns false at once and nothing is asked.
		/// </summary>
		private bool VorgängerArbeitsgangKonfliktAbbruch(bool rüsten, CheckBox checkbox)
		{
			if(this.ucArbeitsgang.FertAuftrPos == null) return false;
			FertigungsauftragPosition fapVorgänger = this.ucArbeitsgang.FertAuftrPos.VorgängerArbeitsgangFAP;
			if(fapVorgänger == null) return false;

			// Fetches the predecessor's time records with 0 for the worker and machine arguments,
			// the same pattern the clash check uses to select by one value.
			ArrayList ofvorgänger = Zeiterfassung.GetZeiterfassungen(fapVorgänger.ID, 0, 0);
			
			bool vorhanden = false;
			foreach(Zeiterfassung zeitvoränger in ofvorgänger)
			{
				if(zeitvoränger.TARunning || zeitvoränger.TSLohnRunning || zeitvoränger.TSMaschineRunning)
				{
					// The user is asked once per predecessor. After No, vorhanden is set, so the
					// remaining running records are stopped without another prompt.
					if(!vorhanden)
					{
						LightweightArbeitsgang lavorgänger = LightweightArbeitsgang.GetByFAP(fapVorgänger.ID);
						string nachricht = "Für den Vorgängerarbeitsgang {0}\r\n"+
							"läuft noch mindestens eine Zeiterfassung.\r\n"+
							"Soll(en) diese Zeiterfassung(en) weiterlaufen?\r\n" +
							"\r\nWählen Sie 'Nein', um die laufende(n) Zeiterfassung(en) zu stoppen,"+
							"\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.";
						// The message names the predecessor by order kind abbreviation plus order
						// number, and by position number with operation number and name.
						string arbeitsgang = Sprachtools.Translate(nachricht,
							lavorgänger.FAArt.Kürzel+ lavorgänger.FANummer,
							lavorgänger.FAPNummer + " '" + lavorgänger.AGNummer +" " + lavorgänger.AGBezeichung
							+ "'" );
						ZephirNichtMehrAnzeigenDlg vorgängerKonflikt = 
							new ZephirNichtMehrAnzeigenDlg(
								true, arbeitsgang, 
								Sprachtools.Translate(rüsten ? "Rüstzeiterfassung" : "Zeiterfassung"), 
								MessageBoxButtons.YesNoCancel);
						vorgängerKonflikt.CheckBoxVisible = false;
						DialogResult result = vorgängerKonflikt.ShowDialog();
						// Yes returns at once and leaves every predecessor timer running.
						if(result == DialogResult.Yes) return false;
						if(result == DialogResult.Cancel) 
						{
							// Unticking re-enters the CheckedChanged handler, but this record's
							// count has not been started yet, so that call stops nothing.
							checkbox.Checked = false;
							return true;
						}
					}
					vorhanden = true;
					// After No, every count of each running predecessor record is stopped, not
					// only the kind being started.
					zeitvoränger.StoppeTA();
					zeitvoränger.StoppeTSLohn();
					zeitvoränger.StoppeTSMaschine();
				}
			}
			return false;        
		}

		/// <summary>
		/// Prüft, ob für den Mitarbeiter bzw. die Maschine bereits andere Zeiterfassungen laufen.
		/// Wenn ja, wird eine Nachfrage gestartet, ob diese fortgesetzt werden sollen 
		/// </summary>
		private bool ZeiterfassungKollisionAbbruch(bool rüsten, bool arbeitskraft)
		{
			// A machine check without a chosen machine has nothing to compare, so it reports no
			// clash.
			if(!arbeitskraft && ucMaschine.Ressource == null) return false;
			// In the worker case ucMitarbeiter.Ressource is read directly. UpdateCheckBoxes
			// creates zeit only while a worker is chosen, and the handlers that call this method
			// require zeit.
			ArrayList arbeitsgänge = (arbeitskraft ? 
				Zeiterfassung.GetZeiterfassungen(0, ucMitarbeiter.Ressource.ID, 0) :
				Zeiterfassung.GetZeiterfassungen(0, 0, ucMaschine.Ressource.ID) );
			for(int i = 0; i < arbeitsgänge.Count; i++)
			{
				Zeiterfassung zeiterfassung = (Zeiterfassung)arbeitsgänge[i];
				bool running;
				bool ta = true;
				CheckBox cb;
				if(arbeitskraft)
				{
					// For a worker, setup or labour time counts as running. ta is true only when
					// labour time runs, and it picks which text and start time the message shows.
					running = (zeiterfassung.TSLohnRunning || zeiterfassung.TARunning);
					ta = zeiterfassung.TSLohnRunning;
					// cb is the toggle to untick on Cancel: the setup toggle for a setup start,
					// otherwise the worker's or machine's own toggle.
					cb = rüsten ? cbTA : cbTSL;
				}
				else
				{
					running = (zeiterfassung.TSMaschineRunning || zeiterfassung.TARunning);
					ta = zeiterfassung.TSMaschineRunning;
					cb = rüsten ? cbTA : cbTSM;
				}
				// Only records other than the current one count as clashes. zeit must not be null
				// here; the CheckedChanged handlers only call this when zeit is set.
				if(zeiterfassung.ID != zeit.ID 
					&& running)
				{
					LightweightArbeitsgang conflictAG = LightweightArbeitsgang.GetByFAP(zeiterfassung.FertigungsAuftragPosition);
					// A clash whose operation can no longer be resolved is skipped without asking.
					if(conflictAG == null) continue;

					string nachricht;
					if(arbeitskraft)
					{
						Maschine conflictMaschine = null;
						string soMessage = "";
						// The clashing record's machine is named only if it can be loaded; a
						// failed load just leaves that line out of the message.
						if(zeiterfassung.MaschinenID != 0)
						{
							try{
								conflictMaschine = new Maschine(zeiterfassung.MaschinenID);
							}catch{}
						}
						if(conflictMaschine != null)
							soMessage = 
								Sprachtools.Translate(
								"Maschine: {0} {1}\r\n", conflictMaschine.Nummer, conflictMaschine.Bezeichnung);
						// The start time shown is the labour start when labour time runs, and
						// otherwise the setup start.
						nachricht = Sprachtools.Translate(
							"Durch {0} wurde bereits eine " 
							+ (ta ? "Zeiterfassung" : "Rüstzeiterfassung")
							+ " angemeldet.\r\nSoll diese weiterlaufen?\r\n\r\n{1}, Arbeitsgang {2}\r\n{3}Beginn: \t{4}"
							+ "\r\n\r\nWählen Sie 'Nein', um die laufende Zeiterfassung zu stoppen,"
							+ "\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.", 
							ucMitarbeiter.Ressource.Bezeichnung,
							conflictAG.FAArt.Kürzel+conflictAG.FANummer,
							conflictAG.FAPNummer + " '" + conflictAG.AGNummer + " " + conflictAG.AGBezeichung
							+ "'",
							soMessage,
							ta ? zeiterfassung.StartTSLohn.ToString() : zeiterfassung.StartTA.ToString() );
					}
					else
					{
						Arbeitskraft conflictAk = null;
						try{
							// A clash whose worker cannot be loaded is skipped without a prompt,
							// the same as an operation that cannot be resolved.
							conflictAk = new Arbeitskraft(zeiterfassung.MitarbeiterID);
						}catch{continue;}
						nachricht = Sprachtools.Translate(
							"Für Maschine {0} {1} läuft bereits eine " 
							+ (ta ? "Zeiterfassung" : "Rüstzeiterfassung")
							+ ".\r\nSoll diese weiterlaufen?\r\n\r\n{2}, Arbeitsgang {3}\r\ngemeldet von {4}.\r\nBeginn: \t{5}"
							+ "\r\n\r\nWählen Sie 'Nein', um die laufende Zeiterfassung zu stoppen,"
							+ "\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.",
							ucMaschine.Ressource.Nummer, ucMaschine.Ressource.Bezeichnung,
							conflictAG.FAArt.Kürzel+conflictAG.FANummer,
							conflictAG.FAPNummer + " '" + conflictAG.AGNummer + " " + conflictAG.AGBezeichung
							+ "'",
							conflictAk.Bezeichnung,
							ta ? zeiterfassung.StartTSMasch.ToString() : zeiterfassung.StartTA.ToString() );
					}
					ZephirNichtMehrAnzeigenDlg nachdialog = 
						new ZephirNichtMehrAnzeigenDlg(
							true, nachricht, 
							Sprachtools.Translate(rüsten ? "Rüstzeiterfassung" : "Zeiterfassung"), 
							MessageBoxButtons.YesNoCancel);
					nachdialog.CheckBoxVisible = false;
					DialogResult result = nachdialog.ShowDialog();
					// Cancel unticks the toggle that was just pressed and stops the whole start.
					// No stops every timer of the clashing record. Yes leaves it running and the
					// loop goes on to the next clash.
					if(result == DialogResult.Cancel) 
					{
						cb.Checked = false;
						return true;
					}
					if(result == DialogResult.No) 
					{
						// No stops all three counts of the clashing record, including any that did
						// not cause the clash.
						zeiterfassung.StoppeTA();
						zeiterfassung.StoppeTSLohn();
						zeiterfassung.StoppeTSMaschine();
					}
				}
			}
			return false;
		}

		#region Checkboxen für Zeiterfassung

		/// <summary>
		/// Keeps the setup count of zeit in line with the toggle. Unticking stops the count, and
		/// the timer stops only when labour and machine time are idle too.
		/// </summary>
		private void cbTA_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbTA.Checked && zeit!=null)
			{
				if(!zeit.TARunning)
				{
					// Setup time checks for clashes on both the worker and the machine, while
					// labour and machine time check only their own resource. Any check may return
					// true after the user chooses Cancel, and then nothing is started.
					if(this.ZeiterfassungKollisionAbbruch(true, true) || this.ZeiterfassungKollisionAbbruch(true, false)
						|| this.VorgängerArbeitsgangKonfliktAbbruch(true, cbTA)) return;
					zeit.StarteTA();
					// The timer may already be running; starting it again leaves it going.
					timer.Start();
				}
			}
			else if(zeit != null && zeit.TARunning)
			{
				zeit.StoppeTA();
				if(!zeit.TSLohnRunning && !zeit.TSMaschineRunning) timer.Stop();
			}
		}

		/// <summary>
		/// Labour time checks only the worker for clashes, then the predecessor. The stop branch
		/// keeps the timer running while setup or machine time still counts.
		/// </summary>
		private void cbTSL_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbTSL.Checked && zeit!=null)
			{
				if(!zeit.TSLohnRunning)
				{
					if(this.ZeiterfassungKollisionAbbruch(false, true) || this.VorgängerArbeitsgangKonfliktAbbruch(false, cbTSL)) return;
					zeit.StarteTSLohn();
					timer.Start();
				}
			}
			else if(zeit != null && zeit.TSLohnRunning)
			{
				zeit.StoppeTSLohn();
				if(!zeit.TARunning && !zeit.TSMaschineRunning) timer.Stop();
			}
		}

		/// <summary>
		/// Machine time checks only the machine for clashes. With no machine chosen that check
		/// returns false, and the start goes ahead.
		/// </summary>
		private void cbTSM_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbTSM.Checked && zeit!=null)
			{
				if(!zeit.TSMaschineRunning)
				{
					if(this.ZeiterfassungKollisionAbbruch(false, false) || this.VorgängerArbeitsgangKonfliktAbbruch(false, cbTSM)) return;
					zeit.StarteTSMaschine();
					timer.Start();
				}
			}
			else if(zeit != null && zeit.TSMaschineRunning)
			{
				zeit.StoppeTSMaschine();
				if(!zeit.TARunning && !zeit.TSLohnRunning) timer.Stop();
			}
		}
		private void timer_Tick(object sender, System.EventArgs e)
		{
			// The displays are refreshed only while the record still exists; a deleted record
			// freezes them until UpdateCheckBoxes runs.
			if(zeit != null && !zeit.Deleted)
			{   
				laZeitTA.Text = zeit.TAAktuell.ToString("T");
				laZeitTSL.Text = zeit.TSLohnAktuell.ToString("T");
				laZeitTSM.Text = zeit.TSMaschineAktuell.ToString("T");
				// Converts the remaining target into unit 11 and compares it with the running
				// value in whole units. Red means the current run has gone past the remaining
				// target.
				if( Convert.ToInt32(taSoll.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert) < zeit.TAAktuellint)
				{
					laZeitTA.ForeColor = Color.Red;
				}else laZeitTA.ForeColor = Color.Green;
				// Same comparison for labour time against tslSoll.
				if( Convert.ToInt32(tslSoll.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert) < zeit.TSLohnAktuellint)
				{
					laZeitTSL.ForeColor = Color.Red;
				}else laZeitTSL.ForeColor = Color.Green;
				// Same comparison for machine time against tsmSoll.
				if( Convert.ToInt32(tsmSoll.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert) < zeit.TSMaschineAktuellint)
				{
					laZeitTSM.ForeColor = Color.Red;
				}else laZeitTSM.ForeColor = Color.Green;
			}  
		}
		#endregion

		/// <summary>
		/// Public reset for the host. It runs the same steps as the cancel button: it clears the
		/// panel and the order, leaves cancel enabled, disables OK, raises VerwerfenClick and
		/// finally resets the toggles.
		/// </summary>
		public void Bereinigung()
		{
			ÜbersichtLeeren();
			ucAuftrag.Fertigungsauftrag = null;
			this.fap = null;
			this.AbbrechenButton.Enabled = true;
			this.OkButton.Enabled = false;
			// Listeners are told the entry was discarded, and then the time toggles are reset
			// because fap is now null.
			if(VerwerfenClick != null) VerwerfenClick(this, null);
			UpdateCheckBoxes();
		}

		private void ÜbersichtLeeren()
		{
			// Clears the operation picker, both resource pickers and all four lists. The order, fa
			// and fap are left for the caller to handle.
			ucArbeitsgang.FertAuftrPos = null;
			this.ucMaschine.Ressource = null;
			cbMeldenfürMaschine.Items.Clear();
			cbMeldenfürMaschine.SelectedIndex = -1;
			cbMaschine.Items.Clear();
			cbMaschine.SelectedIndex = -1;
			ucMitarbeiter.Ressource = null;
			cbMeldenfürMitarbeiter.Items.Clear();
			cbMeldenfürMitarbeiter.SelectedIndex = -1;
			cbMitarbeiter.Items.Clear();
			cbMitarbeiter.SelectedIndex = -1;
			laZeitTA.Text = Sprachtools.Translate("00:00:00");
			laZeitTSL.Text = Sprachtools.Translate("00:00:00");
			laZeitTSM.Text = Sprachtools.Translate("00:00:00");
			// Clears the lists and resets the displays, but leaves zeit and the toggles as they
			// are; callers run UpdateCheckBoxes afterwards.
			this.Notification = "";
			// Stops the refresh; a later UpdateCheckBoxes restarts it when it finds an existing
			// record.
			timer.Stop();
		}

		/// <summary>
		/// Target of the picker error events; it shows the given text in the status field.
		/// </summary>
		private void Fehler(string text)
		{
			Notification = text;
		}

		private void ucÜbersicht_VisibleChanged(object sender, System.EventArgs e)
		{
			// When the panel is shown again and its record has been deleted meanwhile, the record
			// is rebuilt.
			if(this.Visible && zeit != null && zeit.Deleted) UpdateCheckBoxes();
		}

		/// <summary>
		/// Handles an order change from the picker, from OnSuchen or from the scanner. It ends in
		/// UpdateCheckBoxes on every path except the early return for the same order.
		/// </summary>
		private void ucAuftrag_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// A blank number with an order still attached is treated as clearing the order.
			if(ucAuftrag.Nummer != null && ucAuftrag.Nummer.Trim() == "" && ucAuftrag.Fertigungsauftrag != null) 
				ucAuftrag.Fertigungsauftrag = null;
			// Reselecting the same order does nothing, so the operation and resources already
			// entered stay in place.
			if(fa != null && ucAuftrag.Fertigungsauftrag != null && fa.ID == ucAuftrag.Fertigungsauftrag.ID)
				return;
			
			// fa is taken before the status check, so it also holds an order that is then
			// rejected.
			fa = ucAuftrag.Fertigungsauftrag;
			if(ucAuftrag.Fertigungsauftrag != null)
			{
				// Data may only be captured for orders with the released status; any other order
				// is rejected and focus goes back to the order field.
				if(ucAuftrag.Fertigungsauftrag.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert)
				{
					Notification = "Für diesen Auftrag können keine Daten erfasst werden, da er noch nicht eingesteuert wurde.";
					ucAuftrag.Fertigungsauftrag = null;
					if(this.WerteVorhanden != null) this.WerteVorhanden(null,null);
					ucAuftrag.Select();
					ucAuftrag.Focus();
				}
				else
				{
					// Clears the operation and resource state of the previous order before handing
					// the new order to the operation picker.
					ÜbersichtLeeren();                 
					ucArbeitsgang.FertAuftr = ucAuftrag.Fertigungsauftrag;
					Notification = "";
					// The prefilled position, worker and machine from the picker are applied only
					// when the event comes from the picker itself. They are then reset so a later
					// change does not apply them again.
					if(sender == ucAuftrag)
					{
						if(ucAuftrag.FAPnummer != "") 
						{
							ucArbeitsgang.SelectPosition(ucAuftrag.FAPnummer);
							ucArbeitsgang.Validate();
							this.ucArbeitsgang.Focus();
						}
						if(ucAuftrag.ArbeitskraftID != 0) 
						{
							try{
								ucMitarbeiter.Validate();
								ucMitarbeiter.Focus();
								Arbeitskraft ak = new Arbeitskraft(ucAuftrag.ArbeitskraftID);
								ucMitarbeiter.Ressource = ak;
							}
							catch{}
						}
						if(ucAuftrag.MaschineID != 0) 
						{
							try{
								ucMaschine.Validate();
								ucMaschine.Focus();
								Maschine ms = new Maschine(ucAuftrag.MaschineID);
								ucMaschine.Ressource = ms;
							} catch{}
						}
						ucAuftrag.FAPnummer = "";
						ucAuftrag.ArbeitskraftID = 0;
						ucAuftrag.MaschineID = 0;
					}
				}
			}
			else
			{
				// Without an order, cancel and OK are both disabled and listeners are told the
				// entry was discarded.
				ÜbersichtLeeren();
				fap = null;
				ucArbeitsgang.FertAuftr = null;
				AbbrechenButton.Enabled = false;
				OkButton.Enabled = false;
				if(this.VerwerfenClick != null) this.VerwerfenClick(this,null);
			}
			UpdateCheckBoxes();
		}

		/// <summary>
		/// An operation change loads all resources for the new position and raises WerteVorhanden.
		/// Passing clear=false lets RessourcenLaden skip a reload when the same position is picked
		/// again.
		/// </summary>
		private void ucArbeitsgang_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(ucArbeitsgang.FertAuftrPos != null)
			{
				fap = ucArbeitsgang.FertAuftrPos;
				RessourcenLaden(fap, ALLES, false);
				Notification = "";
				if(this.WerteVorhanden != null) this.WerteVorhanden(this,null);
			}
			else
			{
				fap = null;
				if(this.WerteVorhanden != null) this.WerteVorhanden(null,null);
			}
			UpdateCheckBoxes();
		}

		/// <summary>
		/// The flag is set before ErfassenFür, so a worker missing from the report-for list unlocks
		/// that list.
		/// </summary>
		private void ucMitarbeiter_AuswahlGeändert(object sender, System.EventArgs e)
		{
			auswahlgeändertArbeitskraft = true;
			if(ucMitarbeiter.Ressource != null) 
			{
				this.Notification = "";
				this.AbbrechenButton.Enabled = true;
			}
			// Runs before the machine is taken from the worker, so the machine picker change below
			// runs its own handler.
			ErfassenFür();
			// The chosen worker may carry a machine ID, which then fills the machine picker too.
			// Failed loads are ignored.
			if(ucMitarbeiter.Ressource != null && ucMitarbeiter.MaschineID != 0)
			{
				try{
					ucMaschine.Validate();
					ucMaschine.Focus();
					Maschine ms = new Maschine(ucMitarbeiter.MaschineID);
					ucMaschine.Ressource = ms;
				} catch{}
			}
			UpdateCheckBoxes();
		}

		/// <summary>
		/// Mirrors the worker handler for the machine side.
		/// </summary>
		private void ucMaschine_AuswahlGeändert(object sender, System.EventArgs e)
		{
			auswahlgeändertMaschine = true;
			if(ucMaschine.Ressource != null) 
			{
				this.Notification = "";
				this.AbbrechenButton.Enabled = true;
			}
			ErfassenFür();
			// The reverse of the worker case: a chosen machine may bring its worker along.
			if(ucMaschine.Ressource != null && ucMaschine.ArbeitskraftID != 0)
			{
				try{
					ucMitarbeiter.Validate();
					ucMitarbeiter.Focus();
					Arbeitskraft ak = new Arbeitskraft(ucMaschine.ArbeitskraftID);
					ucMitarbeiter.Ressource = ak;
				} catch{}
			}
			UpdateCheckBoxes();
		}

		/// <summary>
		/// Same steps as Bereinigung, run from the cancel button.
		/// </summary>
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			ÜbersichtLeeren();
			ucAuftrag.Fertigungsauftrag = null;
			fap = null;
			this.AbbrechenButton.Enabled = true;
			this.OkButton.Enabled = false;
			if(VerwerfenClick != null) VerwerfenClick(this, null);
			UpdateCheckBoxes();
		}


		/// <summary>
		/// Only forwards the click; the selection is read by whoever handles ErfassenClick.
		/// </summary>
		private void buOk_Click(object sender, System.EventArgs e)
		{
			if(ErfassenClick != null) ErfassenClick(this, null);
		}

		/// <summary>
		/// Wired to the Leave event of the pickers and dropdowns in the designer.
		/// </summary>
		private void Control_Leave(object sender, System.EventArgs e)
		{
			if(sender is Control)
				lastControl = (Control)sender;
		}

		/// <summary>
		/// The scanned text is read as an order ID. A parse error or a failed load both end in the
		/// not-found message. Nothing happens while the panel is hidden.
		/// </summary>
		public void SetScannerDatenFA(string s)
		{
			if(Visible)
			{
				try
				{
					ucAuftrag.Focus();
					ucAuftrag.Fertigungsauftrag = new Fertigungsauftrag(Convert.ToInt32(s));
				}
				catch
				{
					Notification = "Der Fertigungsauftrag konnte nicht gefunden werden!";
				}
			}
		}

		public void SetScannerDatenAG(string s)
		{
			if(Visible && ucAuftrag.Fertigungsauftrag != null) 
			{
				try
				{
					// The scanned code is matched against TechPosID, the technology position, not
					// against the order position ID. A code that cannot be parsed is reported
					// in the status field by the catch.
					int agid = Convert.ToInt32(s);
					ucArbeitsgang.Focus();
					ArrayList types =  new System.Collections.ArrayList();
					types.Add(PositionsTyp.Arbeitsgang);
					// Lists only the order's positions of type Arbeitsgang, the same filter the
					// constructor stores in typen.
					ArrayList stempelligste = ucAuftrag.Fertigungsauftrag.GetAllePositionen(types);
					foreach (FertigungsauftragPosition f in stempelligste)
					{
						if(f.TechPosID == agid)
						{
							// A match sets fap and the picker directly, loads all resources and
							// enables OK, which the operation picker path does not do.
							this.fap = f;
							ucArbeitsgang.FertAuftrPos = this.fap;
							this.RessourcenLaden(this.fap, ALLES, false);
							this.OkButton.Enabled = true;
							if(this.WerteVorhanden != null) this.WerteVorhanden(this,null);

							return;
						}
						
					}
					// No match clears the panel and tells listeners that no operation is selected.
					fap = null;
					ÜbersichtLeeren();
					Notification = "Die Position gehört nicht zum Fertigungsauftrag!";
					if(WerteVorhanden != null) WerteVorhanden(null, null);
				}
				catch 
				{
					Notification = "Die Position konnte nicht gefunden werden!";
				}
			}else 
				if(ucAuftrag.Fertigungsauftrag == null) 
				{
					// This branch is also reached when the panel is hidden. The message is set
					// only when no order is chosen, so a hidden panel with an order ignores the
					// scan.
					Notification = "Bitte wählen Sie zuerst einen Fertigungsauftrag aus.";
					ucArbeitsgang.FertAuftr = null;
				}
		}

		/// <summary>
		/// Scanned text is read as a machine ID; any failure, including one in Convert.ToInt32,
		/// shows the message.
		/// </summary>
		public void SetScannenMaschine(string s)
		{
			if(Visible)
			{
				try
				{
					ucMaschine.Focus();
					ucMaschine.Ressource = new Maschine(Convert.ToInt32(s));
				}
				catch
				{
					Notification = "Maschine konnte nicht gefunden werden!";
				}
			}
		}

		/// <summary>
		/// Same scanner pattern for a worker ID.
		/// </summary>
		public void SetScannenArbeitskraft(string s)
		{
			if(Visible)
			{
				try
				{
					ucMitarbeiter.Focus();
					ucMitarbeiter.Ressource = new Arbeitskraft(Convert.ToInt32(s));
				}
				catch
				{
					Notification = "Der Mitarbeiter ist keine Arbeitskraft oder nicht im System vorhanden!";
				}
			}
		}
		#region Ziffernblock
		/// <summary>
		/// Shared handler for the ten digit keys and the comma; it passes the key's Wert to Trace.
		/// </summary>
		private void buWert2_Click(object sender, System.EventArgs e)
		{
			Trace(((WertButton)sender).Wert);
		}
		/// <summary>
		/// Delete acts on the field that has focus. In the order and operation fields it clears the
		/// typed number, and an empty number is left alone.
		/// </summary>
		private void buWertEntf_Click(object sender, System.EventArgs e)
		{
			// Delete on a resource field clears the typed number and reloads only that resource
			// list from the current position.
			if(ucMitarbeiter.getFocus || cbMitarbeiter.Focused)
			{
				ucMitarbeiter.Nummer = "";
				cbMitarbeiter.Items.Clear();
				// clear=true forces the reload even for the same position and leaves fapold
				// unchanged.
				RessourcenLaden(fap, MITARBEITER, true);
				cbMitarbeiter.SelectedIndex = -1;
			}
			else if(ucMaschine.getFocus || cbMaschine.Focused)
			{
				ucMaschine.Nummer = "";
				cbMaschine.Items.Clear();
				RessourcenLaden(fap, MASCHINE, true);
				cbMaschine.SelectedIndex = -1;
			}
			else if(ucAuftrag.getFocus)
			{ 
				if(ucAuftrag.Nummer == "") return;
				else ucAuftrag.Nummer = "";
			}
			else if(ucArbeitsgang.getFocus)
			{
				if(ucArbeitsgang.Nummer == "") return;
				else ucArbeitsgang.Nummer = "";
			}

		}
		/// <summary>
		/// Appends the key text to the focused field's number, for example "12" plus "3" gives
		/// "123". The worker picker is checked first, then the machine, order and operation
		/// pickers.
		/// </summary>
		private void Trace(string zahl)
		{
			if(ucMitarbeiter.getFocus)
			{
				ucMitarbeiter.Nummer += zahl;
			}else if(ucMaschine.getFocus)
			{  
				ucMaschine.Nummer += zahl;
			}else if(ucAuftrag.getFocus)
			{
				ucAuftrag.Nummer += zahl;
			}else if(ucArbeitsgang.getFocus)
			{
				// The operation picker takes key presses rather than a Nummer string, so the digit
				// is sent as keyboard input.
				SendKeys.Send(zahl);
			}
			
		}
		/// <summary>
		/// Both tab keys hand focus movement over to Toolkit, with this panel as the container.
		/// </summary>
		private void buTabVor_Click(object sender, System.EventArgs e)
		{
			Toolkit.Next(this);
		}

		private void buTabZurück_Click(object sender, System.EventArgs e)
		{
			Toolkit.Prev(this);
		}
		#endregion

		/// <summary>
		/// Once the user picks a report-for worker, the list is locked and the change flag cleared.
		/// The machine flag is cleared too if the machine list already has a selection.
		/// </summary>
		private void cbMeldenfürMitarbeiter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Soll nur diese Selektion geladen werden?
			if(((ZephirComboBox)sender).SelectedIndex != -1) cbMeldenfürMitarbeiter.Protected = true;
			auswahlgeändertArbeitskraft = false;
			if(cbMeldenfürMaschine.SelectedIndex != -1) auswahlgeändertMaschine = false;
		}		

		/// <summary>
		/// Mirror of the worker handler for the report-for machine list.
		/// </summary>
		private void cbMeldenfürMaschine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Soll nur diese Selektion geladen werden?
			if(((ZephirComboBox)sender).SelectedIndex != -1) cbMeldenfürMaschine.Protected = true;
			auswahlgeändertMaschine = false;
			if(cbMeldenfürMitarbeiter.SelectedIndex != -1) auswahlgeändertArbeitskraft = false;
		}

		/// <summary>
		/// Matches each report-for list to its picker. The chosen resource is selected and the list
		/// locked; a resource missing after a user change clears and unlocks a non-empty list; no
		/// resource locks the list with no selection. Setting SelectedItem fires the
		/// SelectedIndexChanged handler, which clears the change flag.
		/// </summary>
		private void ErfassenFür()
		{
			if(ucMaschine.Ressource != null)
			{
				cbMeldenfürMaschine.Protected = true;
				bool found = false;
				// Looks through the report-for list for the chosen resource. If it is missing
				// after a user change, the list is cleared and unlocked so another entry can be
				// picked.
				for(int i = 0; i < cbMeldenfürMaschine.Items.Count; i++)
				{
					// The loop does not stop at the first hit, so with duplicate entries from
					// pools the last matching entry ends up selected.
					if(((Maschine)ucMaschine.Ressource).ID == ((Maschine)cbMeldenfürMaschine.Items[i]).ID)
					{
						cbMeldenfürMaschine.SelectedItem = cbMeldenfürMaschine.Items[i];
						found = true;
					}
				}
				if(!found && auswahlgeändertMaschine && cbMeldenfürMaschine.Items.Count != 0) 
				{
					cbMeldenfürMaschine.SelectedIndex = -1;
					cbMeldenfürMaschine.Protected = false;
				}
			}
			else
			{
				cbMeldenfürMaschine.Protected = true;
				cbMeldenfürMaschine.SelectedIndex = -1;
			}

			if(ucMitarbeiter.Ressource != null)
			{
				cbMeldenfürMitarbeiter.Protected = true;
				bool found = false;
				for(int i = 0; i < cbMeldenfürMitarbeiter.Items.Count; i++)
				{
					if(((Arbeitskraft)ucMitarbeiter.Ressource).ID == ((Arbeitskraft)cbMeldenfürMitarbeiter.Items[i]).ID)
					{
						cbMeldenfürMitarbeiter.SelectedItem = cbMeldenfürMitarbeiter.Items[i];
						found = true;
					}
				}
				if(!found && auswahlgeändertArbeitskraft && cbMeldenfürMitarbeiter.Items.Count != 0) 
				{
					cbMeldenfürMitarbeiter.SelectedIndex = -1;
					cbMeldenfürMitarbeiter.Protected = false;
					// This early return only skips the end of the method and has no further
					// effect.
					return;
				}
			}
			else
			{
				cbMeldenfürMitarbeiter.Protected = true;
				cbMeldenfürMitarbeiter.SelectedIndex = -1;
			}
		}
		
		
		/// <summary>
		/// Rebuilds the candidate lists for a position from its child positions. restype limits
		/// which side is cleared and filled, and clear=true forces a reload of the same position.
		/// </summary>
		private void RessourcenLaden(FertigungsauftragPosition fap, int restype, bool clear)
		{
			
			// Skips reloading when the same position is passed again, unless clear forces it.
			// fapold is updated only on a full load, so the clear reloads done by the delete key
			// never change it.
			if(fap != null && fapold == fap && !clear) return;
			if(!clear) fapold = fap;
			
			// restype picks which lists are rebuilt: MITARBEITER only touches the worker lists,
			// MASCHINE only the machine lists, and ALLES touches both.
			if(restype != MASCHINE)
			{
				// Clearing includes the picker's resource, so a full load also drops the worker
				// chosen before.
				cbMeldenfürMitarbeiter.Items.Clear();
				cbMeldenfürMitarbeiter.SelectedIndex = -1;
				cbMitarbeiter.Items.Clear();
				cbMitarbeiter.SelectedIndex = -1;
				ucMitarbeiter.Ressource = null;
			}
			if(restype != MITARBEITER)
			{
				cbMaschine.Items.Clear();
				cbMaschine.SelectedIndex = -1;
				cbMeldenfürMaschine.Items.Clear();
				cbMeldenfürMaschine.SelectedIndex = -1;
				ucMaschine.Ressource = null;
			}
			// Without a position the lists are left empty after clearing.
			if(fap == null) return;
			// Child positions supply the allowed resources: single workers and machines directly,
			// pools and worker groups expanded into their members. Duplicates are not filtered
			// out.
			foreach(FertigungsauftragPosition FAP in fap.UnterPositionen)
			{
				if(FAP.Typ == PositionsTyp.Mitarbeiter && restype != MASCHINE)
				{
					// The same object goes into both lists, so the two lists share their entries.
					Arbeitskraft stelleAK = new Arbeitskraft(FAP.KomponentenID);
					cbMitarbeiter.Items.Add(stelleAK);
					cbMeldenfürMitarbeiter.Items.Add(stelleAK);
				}
				else if(FAP.Typ == PositionsTyp.Maschine && restype != MITARBEITER)
				{
					Maschine ms = new Maschine(FAP.KomponentenID);
					cbMeldenfürMaschine.Items.Add(ms);
					cbMaschine.Items.Add(ms);
				}
				else if(FAP.Typ == PositionsTyp.LohnPool && restype != MASCHINE)
				{
					Lohnpool l = new Lohnpool(FAP.KomponentenID);
					foreach(Arbeitskraft ak in l.MemberList)
					{
						cbMeldenfürMitarbeiter.Items.Add(ak);
						cbMitarbeiter.Items.Add(ak);
					}
				}
				else if(FAP.Typ == PositionsTyp.MaschPool && restype != MITARBEITER)
				{
					Maschinenpool l = new Maschinenpool(FAP.KomponentenID);
					foreach(Maschine ms in l.MemberList)
					{
						cbMeldenfürMaschine.Items.Add(ms);
						cbMaschine.Items.Add(ms);
					}
				}
				else if(FAP.Typ == PositionsTyp.Arbeitskraftgruppe && restype != MASCHINE)
				{
					ArbeitskraftGruppe akg = new ArbeitskraftGruppe(FAP.KomponentenID);
					foreach(Arbeitskraft ak in akg.ArbeitskraftListe)
					{
						cbMeldenfürMitarbeiter.Items.Add(ak);
						cbMitarbeiter.Items.Add(ak);
					}
				}
			}

			// If exactly one candidate is allowed it is preselected, and its SelectedIndexChanged
			// handler fills the picker.
			if(restype != MASCHINE && cbMitarbeiter.Items.Count == 1) cbMitarbeiter.SelectedIndex = 0;
			if(restype != MITARBEITER && cbMaschine.Items.Count == 1) cbMaschine.SelectedIndex = 0;
			// Aligns the report-for lists with whatever the pickers hold after the load, including
			// a single candidate that was preselected above.
			ErfassenFür();
		}

		#region IModal Members

		/// <summary>
		/// Runs the picker search for the worker or machine side when one of its controls was left
		/// last; otherwise it searches for an order.
		/// </summary>
		public void OnSuchen()
		{
			if(lastControl == this.ucMitarbeiter || lastControl == this.cbMitarbeiter) 
				ucMitarbeiter.RessourcenSuchen();
			else if(lastControl == this.ucMaschine || lastControl == this.cbMaschine)
				ucMaschine.RessourcenSuchen();
			else
			{
				ucAuftrag.Suchen();
				// Search is applied to the last field the user left, and the order picker is the
				// default. The order change is fired by hand after the search.
				this.ucAuftrag_AuswahlGeändert(this.ucAuftrag, null);
			}
		}

		/// <summary>
		/// Returns the worker for the host; cast from the picker's resource.
		/// </summary>
		public Arbeitskraft Arbeitskraft
		{
			get{ 
				// An empty number counts as no worker, even if a Ressource object is still
				// attached.
				if(ucMitarbeiter.Nummer == "") return null;
				else return (Arbeitskraft)ucMitarbeiter.Ressource;}
		}

		/// <summary>
		/// Same rule as Arbeitskraft: an empty number gives null.
		/// </summary>
		public Maschine Maschine
		{
			get{
				if(ucMaschine.Nummer == "") return null;
				else return (Maschine)ucMaschine.Ressource;}
		}
		/// <summary>
		/// Stellt die erfassten Daten bereit und zeigt ggf. eine Meldung ins StatusFeld
		/// </summary>
		/// <returns>die gewählte Fertigungsauftragsposition</returns>
		public FertigungsauftragPosition Erfassen()
		{
			try
			{
				// Returns the selected operation position, or null when none is chosen.
				return fap;
			}
			catch(ApplicationException e)
			{
				Notification = e.Message;
				return this.fap;
			}
		}

		#endregion

		private void cbMitarbeiter_Click(object sender, System.EventArgs e)
		{
			// Nur wenn ein neuer Vorgang ausgewählt wurde ist ein "erneutes" Click möglich!
			if(this.fapold != this.fap || this.fapold == null)
			{
				// Moving focus to the operation picker and back to the dropdown happens only when
				// no load has taken place or the lists were loaded for another position than fap.
				this.ucArbeitsgang.Focus();
				this.cbMitarbeiter.Focus();
			}
		}
		private void ucMitarbeiter_Enter(object sender, System.EventArgs e)
		{
			// Entering the picker runs the same refocus rule as clicking its dropdown, then puts
			// focus back on the picker.
			this.cbMitarbeiter_Click(sender, e);
			// The handler is detached during Focus so that focusing the same control does not call
			// this handler again.
			ucMitarbeiter.Enter -= new EventHandler(ucMitarbeiter_Enter);
			ucMitarbeiter.Focus();
			ucMitarbeiter.Enter += new EventHandler(ucMitarbeiter_Enter);
		}

		/// <summary>
		/// Carries a dropdown choice into the worker picker. No selection or a null item clears the
		/// typed number instead.
		/// </summary>
		private void cbMitarbeiter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbMitarbeiter.SelectedIndex == -1) 
			{
				ucMitarbeiter.Nummer = "";
				return;
			}
			Arbeitskraft ak = (Arbeitskraft)cbMitarbeiter.SelectedItem;
			if(ak == null) 
			{
				ucMitarbeiter.Nummer = "";
				return;
			}

			Arbeitskraft orig = (Arbeitskraft)ucMitarbeiter.Ressource;
			// Choosing the worker the picker already holds is ignored, so the picker is not
			// assigned the same worker again.
			if(orig != null && orig.ID == ak.ID) return;
			ucMitarbeiter.Ressource = ak;
		}

		/// <summary>
		/// Same refocus rule as cbMitarbeiter_Click for the machine dropdown.
		/// </summary>
		private void cbMaschine_Click(object sender, System.EventArgs e)
		{
			// Nur wenn ein neuer Vorgang ausgewählt wurde ist ein "erneutes" Click möglich!
			if(this.fapold != this.fap || this.fapold == null)
			{
				this.ucArbeitsgang.Focus();
				this.cbMaschine.Focus();
			}
		}

		/// <summary>
		/// Same detach, focus and reattach pattern as ucMitarbeiter_Enter.
		/// </summary>
		private void ucMaschine_Enter(object sender, System.EventArgs e)
		{
			cbMaschine_Click(sender, e);
			ucMaschine.Enter -= new EventHandler(ucMaschine_Enter);
			ucMaschine.Focus();
			ucMaschine.Enter += new EventHandler(ucMaschine_Enter);
		}

		/// <summary>
		/// Carries a dropdown choice into the machine picker, with the same empty and same-ID rules
		/// as the worker dropdown.
		/// </summary>
		private void cbMaschine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbMaschine.SelectedIndex == -1) 
			{
				ucMaschine.Nummer = "";
				return;
			}
			Maschine m = (Maschine)cbMaschine.SelectedItem;
			if(m == null) 
			{
				ucMaschine.Nummer = "";
				return;
			}

			Maschine orig = (Maschine)ucMaschine.Ressource;
			if(orig != null && orig.ID == m.ID) return;
			ucMaschine.Ressource = m;
		}
	}
}
