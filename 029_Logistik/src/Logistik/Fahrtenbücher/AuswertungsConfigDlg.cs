/*
 * Collects the settings for a logbook or cost report: a period, trip-type, driver and text
 * filters, and output options, which the caller reads through read-only properties after the
 * dialog closes. The constructor sets the period to the current month and then adapts the controls
 * to the report type. For logbooks it fills the driver combo and stores the matching driver list
 * in the combo's Tag. On closing, the handler checks the driver choice and swaps that list for the
 * chosen entry. Buttons set year presets, and check boxes enable their inputs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Zusammenfassende Beschreibung für AuswertungsConfigDlg.
	/// </summary>
	public class AuswertungsConfigDlg : ZephirDialog
	{
		private System.Windows.Forms.GroupBox gbZeitraum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox gbOptionen;
		private System.Windows.Forms.CheckBox cbFahrernamen;
		private System.Windows.Forms.Button btnFAStd;
		private System.Windows.Forms.GroupBox gbFilter;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox tbTextFilter;
		private System.Windows.Forms.CheckBox cbTextFilter;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox cbWA;
		private System.Windows.Forms.CheckBox cbPrivat;
		private System.Windows.Forms.CheckBox cbGeschäft;
		private System.Windows.Forms.ComboBox cobFahrer;
		private System.Windows.Forms.CheckBox cbFahrer;
		private System.Windows.Forms.Button btnVJBis;
		private System.Windows.Forms.Button btnJahrAnfangBis;
		private System.Windows.Forms.Button btnVJVon;
		private System.Windows.Forms.Button btnJahrAnfangVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker pickVon;
		private System.Windows.Forms.RadioButton rbStartZiel;
		private System.Windows.Forms.RadioButton rbNutzung;
		private System.Windows.Forms.RadioButton rbInfo;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker pickBis;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Fills the period with the current month and prepares the controls for Typ;
		/// Steuerbetrachtung is rejected with an exception.
		/// </summary>
		public AuswertungsConfigDlg(int FahrzeugID, Logistik.Tools.Auswertungstyp Typ)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Without a current user the constructor stops here: pickers keep their designer
			// values and cobFahrer.Tag stays null, so the driver check on closing is skipped.
			User TestUser = User.Current;
			if(TestUser == null)return;

			// Reading the clock once keeps the year and month of both period bounds from the same
			// moment.
			DateTime Now     = DateTime.Now;
			// Start of the period is the first of the current month at midnight.
			pickVon.ZephirValue = new ZephirDate(new DateTime(Now.Year, Now.Month, 1, 0, 0, 0, 0));
			// Last day of the current month at 23:59:59: in April, 1 April 23:59:59 plus one month
			// is 1 May, minus one day is 30 April 23:59:59.
			DateTime bis     = new DateTime(Now.Year, Now.Month, 1, 23, 59, 59, 0 );
			bis              = bis.AddMonths(1);
			bis              = bis.Subtract(new TimeSpan(1,0,0,0,0));
			pickBis.ZephirValue = new ZephirDate(bis);

			// The placeholder is shown as combo text while SelectedIndex stays -1, which the
			// Closing handler treats as no driver chosen.
			cobFahrer.Text = Sprachtools.Translate("Bitte Fahrer wählen");

			switch(Typ)
			{
				case Logistik.Tools.Auswertungstyp.Fahrtenbuch:
					#region Fahrtenbuch
					System.Collections.Generic.List<Logistik.Tools.Fahrerdaten> testDaten = Logistik.Tools.FBToolkit.GetFahrernamen();
					// Tag holds the driver list in item order, so a combo index is also an index
					// into this list; the Closing handler relies on that.
					cobFahrer.Tag = testDaten;
					foreach(Logistik.Tools.Fahrerdaten D0 in testDaten)
						cobFahrer.Items.Add(D0.Name);
				break;
					#endregion
				case Logistik.Tools.Auswertungstyp.Kosten:
					#region Kosten
					// Cost reports need only the period, so the option and filter groups are
					// hidden and the height is cut to 120.
					gbOptionen.Visible = false;
					gbFilter.Visible = false;
					this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, 120);
					break;
					#endregion
				case Logistik.Tools.Auswertungstyp.Steuerbetrachtung:
					#region Steuern
					// Throwing here means the caller never receives a dialog object for this
					// report type.
					throw new System.ArgumentException(Sprachtools.Translate("Für die Auswertung Steuerbetrachtung bitte AuswertungSteuerDlg aufrufen."));
					#endregion
				// Any other type keeps every group visible and leaves Tag null, so closing skips
				// the driver check.
				default:
					return;
			}
		}

		/// <summary>
		/// End of the period as the picker holds it; the constructor and the Jahresende button
		/// store 23:59:59, while the VJ and tax-office buttons store midnight.
		/// </summary>
		public DateTime Bis
		{
			get
			{
				// An empty picker yields the current time instead of a date.
				if(pickBis.ZephirValue != null)
					return pickBis.ZephirValue.Date;
				else
					return DateTime.Now;
			}
		}

		/// <summary>
		/// Like Bis, this falls back to the current time when the picker is empty; every start date
		/// this class sets is at midnight.
		/// </summary>
		public DateTime Von
		{
			get
			{
				if(pickVon.ZephirValue != null)
					return pickVon.ZephirValue.Date;
				else
					return DateTime.Now;
			}
		}

		/// <summary>
		/// Valid only once the Closing handler has replaced the list in Tag with the chosen entry
		/// or with null; null also means no driver filter.
		/// </summary>
		public Logistik.Tools.Fahrerdaten Fahrer
		{
			get
			{
				if(cobFahrer.Tag != null)
					return (Logistik.Tools.Fahrerdaten)cobFahrer.Tag;
				else
					return null;
			}
		}

		/// <summary>
		/// The three Filter-In properties read radio buttons that share panel2, so WinForms keeps
		/// at most one of them checked; Start oder Zielort is checked by default.
		/// </summary>
		public bool FilterInBemerkung
		{
			get{return rbInfo.Checked;}
		}

		public bool FilterInNutzung
		{
			get{return rbNutzung.Checked;}
		}

		public bool FilterInStartZiel
		{
			get{return rbStartZiel.Checked;}
		}

		/// <summary>
		/// The text box is enabled only while this box is checked, but TextFilter returns its text
		/// either way.
		/// </summary>
		public bool IsTextFilter
		{
			get
			{
				return cbTextFilter.Checked;
			}// get
		}

		public bool ShowFahrernamen
		{
			get
			{
				return cbFahrernamen.Checked;
			}// get
		}

		public bool ShowGeschäftlich
		{
			get
			{
				return cbGeschäft.Checked;
			}// get
		}

		public bool ShowPrivat
		{
			get
			{
				return cbPrivat.Checked;
			}// get
		}

		public bool ShowWA
		{
			get
			{
				return cbWA.Checked;
			}// get
		}

		/// <summary>
		/// The designer preset is "*". The caller should consult IsTextFilter first, because this
		/// value is returned even when the filter is off.
		/// </summary>
		public string TextFilter
		{
			get
			{
				return tbTextFilter.Text;
			}// get
		}

		/// <summary>
		/// Runs on every close attempt, including the Cancel button; setting e.Cancel keeps the
		/// dialog open so the user can still pick a driver.
		/// </summary>
		private void AuswertungsConfigDlg_Closing(object sender, CancelEventArgs e)
		{
			// Tag is null when no user was present or for cost reports; then no driver check runs.
			if(this.cobFahrer.Tag != null && this.DialogResult != DialogResult.Cancel)
			{
				// Prüfung: keinen Fahrer gewählt, aber Filter 'nach Fahrer' gesetzt
				if(cobFahrer.SelectedIndex == -1 && cbFahrer.Checked)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte einen Fahrer wählen."));
					e.Cancel = true;
					return; // Abbruch
				}// if(...)
				else
				{
					// Resets the flag explicitly so that a close attempt that passes the check is
					// not blocked.
					e.Cancel = false;
				}
				// Replaces the list in Tag with the selected driver, or with null when the driver
				// filter is off.
				if(cbFahrer.Checked)
				{
					// Before this swap, Tag can only hold the list stored by the constructor, so
					// the cast matches.
					System.Collections.Generic.List<Logistik.Tools.Fahrerdaten> tmpDaten = (System.Collections.Generic.List<Logistik.Tools.Fahrerdaten>)cobFahrer.Tag;
					// The check above guarantees SelectedIndex is not -1 here. For example,
					// choosing the third name gives index 2 and stores tmpDaten[2].
					cobFahrer.Tag = tmpDaten[cobFahrer.SelectedIndex];
				}
				else
				{
					cobFahrer.Tag = null;
				}
			}// if(cobFahrer.Tag != null)
		}

		/// <summary>
		/// Tax-office default: all trip types, no driver or text filter, the whole current year.
		/// The end date is 31 December 00:00, unlike the Jahresende button's 23:59:59.
		/// </summary>
		private void btnFAStd_Click(object sender, System.EventArgs e)
		{
			cbTextFilter.Checked = false;
			cbFahrernamen.Checked = false;
			cbFahrer.Checked = false;
			cbGeschäft.Checked = true;
			cbPrivat.Checked = true;
			this.cbWA.Checked = true;
			pickVon.ZephirValue = new ZephirDate(new DateTime(DateTime.Now.Year, 1, 1));
			pickBis.ZephirValue = new ZephirDate(new DateTime(DateTime.Now.Year, 12, 31));
		}

		private void btnJahrAnfangBis_Click(object sender, EventArgs e)
		{
			// Sets the end picker to 31 December 23:59:59 of the current year, so the last day is
			// fully included.
			pickBis.ZephirValue = new DatabaseLibrary.ZephirDate(new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59, 0));
		}// private void btnJahrAnfangBis_Click(object sender, EventArgs e)

		private void btnJahrAnfangVon_Click(object sender, EventArgs e)
		{
			// Start picker becomes 1 January of the current year at midnight.
			pickVon.ZephirValue = new DatabaseLibrary.ZephirDate(new DateTime(DateTime.Now.Year, 1, 1));
		}// private void btnJahrAnfangVon_Click(object sender, EventArgs e)

		private void btnVJBis_Click(object sender, EventArgs e)
		{
			// Previous year's 31 December at 00:00.
			pickBis.ZephirValue = new DatabaseLibrary.ZephirDate(new DateTime(DateTime.Now.Year-1, 12, 31));
		}// private void btnVJBis_Click(object sender, EventArgs e)

		private void btnVJVon_Click(object sender, EventArgs e)
		{
			// Start picker becomes 1 January of the previous year; Convert.ToInt32(1.0) yields 1
			// for both month and day.
			pickVon.ZephirValue = new DatabaseLibrary.ZephirDate(new DateTime(DateTime.Now.Year-1, Convert.ToInt32(1.0), Convert.ToInt32(1.0)));
		}// private void btnVJVon_Click(object sender, EventArgs e)

		private void cbFahrer_CheckedChanged(object sender, System.EventArgs e)
		{
			// The combo starts disabled in the designer and is usable only while a single driver
			// is being filtered for.
			if(cbFahrer.Checked)
				this.cobFahrer.Enabled = true;
			else
				this.cobFahrer.Enabled = false;
		}

		private void cbTextFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			// The text box starts disabled with "*" and follows the check box the same way.
			if(cbTextFilter.Checked)
				this.tbTextFilter.Enabled = true;
			else
				this.tbTextFilter.Enabled = false;
		}


		/// <summary>
		/// Bereinigung der verwendeten Ressourcen
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class is
			// disposed in both cases.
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
			this.gbOptionen = new System.Windows.Forms.GroupBox();
			this.cbFahrernamen = new System.Windows.Forms.CheckBox();
			this.btnFAStd = new System.Windows.Forms.Button();
			this.gbFilter = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbInfo = new System.Windows.Forms.RadioButton();
			this.rbNutzung = new System.Windows.Forms.RadioButton();
			this.rbStartZiel = new System.Windows.Forms.RadioButton();
			this.tbTextFilter = new System.Windows.Forms.TextBox();
			this.cbTextFilter = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbWA = new System.Windows.Forms.CheckBox();
			this.cbPrivat = new System.Windows.Forms.CheckBox();
			this.cbGeschäft = new System.Windows.Forms.CheckBox();
			this.cobFahrer = new System.Windows.Forms.ComboBox();
			this.cbFahrer = new System.Windows.Forms.CheckBox();
			this.gbZeitraum = new System.Windows.Forms.GroupBox();
			this.btnVJBis = new System.Windows.Forms.Button();
			this.btnJahrAnfangBis = new System.Windows.Forms.Button();
			this.btnVJVon = new System.Windows.Forms.Button();
			this.btnJahrAnfangVon = new System.Windows.Forms.Button();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pickVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.pickBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.buttonPanel.SuspendLayout();
			this.gbOptionen.SuspendLayout();
			this.gbFilter.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbZeitraum.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(314, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(226, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 311);
			this.buttonPanel.Size = new System.Drawing.Size(400, 40);
			// 
			// gbOptionen
			// 
			this.gbOptionen.Controls.Add(this.cbFahrernamen);
			this.gbOptionen.Controls.Add(this.btnFAStd);
			this.gbOptionen.Location = new System.Drawing.Point(0, 264);
			this.gbOptionen.Name = "gbOptionen";
			this.gbOptionen.Size = new System.Drawing.Size(396, 48);
			this.gbOptionen.TabIndex = 1013;
			this.gbOptionen.TabStop = false;
			this.gbOptionen.Text = "Sonstige Optionen";
			// 
			// cbFahrernamen
			// 
			this.cbFahrernamen.Location = new System.Drawing.Point(8, 16);
			this.cbFahrernamen.Name = "cbFahrernamen";
			this.cbFahrernamen.Size = new System.Drawing.Size(160, 24);
			this.cbFahrernamen.TabIndex = 1010;
			this.cbFahrernamen.Text = "Fahrernamen ausgeben";
			// 
			// btnFAStd
			// 
			this.btnFAStd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFAStd.Location = new System.Drawing.Point(282, 16);
			this.btnFAStd.Name = "btnFAStd";
			this.btnFAStd.Size = new System.Drawing.Size(104, 24);
			this.btnFAStd.TabIndex = 1009;
			this.btnFAStd.Text = "Standard für FA";
			this.toolTip.SetToolTip(this.btnFAStd, "Standardeinstellung für das Finanzamt");
			this.btnFAStd.Click += new System.EventHandler(this.btnFAStd_Click);
			// 
			// gbFilter
			// 
			this.gbFilter.Controls.Add(this.panel2);
			this.gbFilter.Controls.Add(this.panel1);
			this.gbFilter.Location = new System.Drawing.Point(0, 80);
			this.gbFilter.Name = "gbFilter";
			this.gbFilter.Size = new System.Drawing.Size(396, 184);
			this.gbFilter.TabIndex = 1012;
			this.gbFilter.TabStop = false;
			this.gbFilter.Text = "Filter";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbInfo);
			this.panel2.Controls.Add(this.rbNutzung);
			this.panel2.Controls.Add(this.rbStartZiel);
			this.panel2.Controls.Add(this.tbTextFilter);
			this.panel2.Controls.Add(this.cbTextFilter);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(3, 103);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(390, 78);
			this.panel2.TabIndex = 1;
			// 
			// rbInfo
			// 
			this.rbInfo.Location = new System.Drawing.Point(240, 48);
			this.rbInfo.Name = "rbInfo";
			this.rbInfo.Size = new System.Drawing.Size(145, 24);
			this.rbInfo.TabIndex = 5;
			this.rbInfo.Text = "Info";
			// 
			// rbNutzung
			// 
			this.rbNutzung.Location = new System.Drawing.Point(240, 24);
			this.rbNutzung.Name = "rbNutzung";
			this.rbNutzung.Size = new System.Drawing.Size(145, 24);
			this.rbNutzung.TabIndex = 4;
			this.rbNutzung.Text = "Nutzung";
			// 
			// rbStartZiel
			// 
			this.rbStartZiel.Checked = true;
			this.rbStartZiel.Location = new System.Drawing.Point(240, 0);
			this.rbStartZiel.Name = "rbStartZiel";
			this.rbStartZiel.Size = new System.Drawing.Size(145, 24);
			this.rbStartZiel.TabIndex = 3;
			this.rbStartZiel.TabStop = true;
			this.rbStartZiel.Text = "Start oder Zielort";
			// 
			// tbTextFilter
			// 
			this.tbTextFilter.Enabled = false;
			this.tbTextFilter.Location = new System.Drawing.Point(5, 40);
			this.tbTextFilter.Name = "tbTextFilter";
			this.tbTextFilter.Size = new System.Drawing.Size(219, 21);
			this.tbTextFilter.TabIndex = 2;
			this.tbTextFilter.Text = "*";
			// 
			// cbTextFilter
			// 
			this.cbTextFilter.Location = new System.Drawing.Point(5, 8);
			this.cbTextFilter.Name = "cbTextFilter";
			this.cbTextFilter.Size = new System.Drawing.Size(216, 24);
			this.cbTextFilter.TabIndex = 1;
			this.cbTextFilter.Text = "Filter nach Textbestandteilen";
			this.cbTextFilter.CheckedChanged += new System.EventHandler(this.cbTextFilter_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cbWA);
			this.panel1.Controls.Add(this.cbPrivat);
			this.panel1.Controls.Add(this.cbGeschäft);
			this.panel1.Controls.Add(this.cobFahrer);
			this.panel1.Controls.Add(this.cbFahrer);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(3, 17);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(390, 81);
			this.panel1.TabIndex = 0;
			// 
			// cbWA
			// 
			this.cbWA.Checked = true;
			this.cbWA.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbWA.Location = new System.Drawing.Point(240, 56);
			this.cbWA.Name = "cbWA";
			this.cbWA.Size = new System.Drawing.Size(145, 24);
			this.cbWA.TabIndex = 4;
			this.cbWA.Text = "Fahrten W/A";
			// 
			// cbPrivat
			// 
			this.cbPrivat.Checked = true;
			this.cbPrivat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPrivat.Location = new System.Drawing.Point(240, 32);
			this.cbPrivat.Name = "cbPrivat";
			this.cbPrivat.Size = new System.Drawing.Size(145, 24);
			this.cbPrivat.TabIndex = 3;
			this.cbPrivat.Text = "Privatfahrten";
			// 
			// cbGeschäft
			// 
			this.cbGeschäft.Checked = true;
			this.cbGeschäft.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbGeschäft.Location = new System.Drawing.Point(240, 8);
			this.cbGeschäft.Name = "cbGeschäft";
			this.cbGeschäft.Size = new System.Drawing.Size(145, 24);
			this.cbGeschäft.TabIndex = 2;
			this.cbGeschäft.Text = "Geschäftsfahrten";
			// 
			// cobFahrer
			// 
			this.cobFahrer.Enabled = false;
			this.cobFahrer.Location = new System.Drawing.Point(5, 40);
			this.cobFahrer.Name = "cobFahrer";
			this.cobFahrer.Size = new System.Drawing.Size(219, 23);
			this.cobFahrer.TabIndex = 1;
			this.cobFahrer.Text = "Bitte Fahrer wählen";
			// 
			// cbFahrer
			// 
			this.cbFahrer.Location = new System.Drawing.Point(5, 8);
			this.cbFahrer.Name = "cbFahrer";
			this.cbFahrer.Size = new System.Drawing.Size(216, 24);
			this.cbFahrer.TabIndex = 0;
			this.cbFahrer.Text = "Fahrten eines bestimmten Fahrers";
			this.cbFahrer.CheckedChanged += new System.EventHandler(this.cbFahrer_CheckedChanged);
			// 
			// gbZeitraum
			// 
			this.gbZeitraum.Controls.Add(this.btnVJBis);
			this.gbZeitraum.Controls.Add(this.btnJahrAnfangBis);
			this.gbZeitraum.Controls.Add(this.btnVJVon);
			this.gbZeitraum.Controls.Add(this.btnJahrAnfangVon);
			this.gbZeitraum.Controls.Add(this.label2);
			this.gbZeitraum.Controls.Add(this.label1);
			this.gbZeitraum.Controls.Add(this.pickVon);
			this.gbZeitraum.Controls.Add(this.pickBis);
			this.gbZeitraum.Location = new System.Drawing.Point(0, 0);
			this.gbZeitraum.Name = "gbZeitraum";
			this.gbZeitraum.Size = new System.Drawing.Size(396, 80);
			this.gbZeitraum.TabIndex = 1011;
			this.gbZeitraum.TabStop = false;
			this.gbZeitraum.Text = "Zeitraum";
			// 
			// btnVJBis
			// 
			this.btnVJBis.Location = new System.Drawing.Point(258, 48);
			this.btnVJBis.Name = "btnVJBis";
			this.btnVJBis.Size = new System.Drawing.Size(37, 24);
			this.btnVJBis.TabIndex = 1009;
			this.btnVJBis.Text = "VJ";
			this.toolTip.SetToolTip(this.btnVJBis, "akutelles Jahr");
			this.btnVJBis.Click += new System.EventHandler(this.btnVJBis_Click);
			// 
			// btnJahrAnfangBis
			// 
			this.btnJahrAnfangBis.Location = new System.Drawing.Point(298, 48);
			this.btnJahrAnfangBis.Name = "btnJahrAnfangBis";
			this.btnJahrAnfangBis.Size = new System.Drawing.Size(88, 24);
			this.btnJahrAnfangBis.TabIndex = 1008;
			this.btnJahrAnfangBis.Text = "Jahresende";
			this.btnJahrAnfangBis.Click += new System.EventHandler(this.btnJahrAnfangBis_Click);
			// 
			// btnVJVon
			// 
			this.btnVJVon.Location = new System.Drawing.Point(8, 48);
			this.btnVJVon.Name = "btnVJVon";
			this.btnVJVon.Size = new System.Drawing.Size(37, 24);
			this.btnVJVon.TabIndex = 1007;
			this.btnVJVon.Text = "VJ";
			this.toolTip.SetToolTip(this.btnVJVon, "akutelles Jahr");
			this.btnVJVon.Click += new System.EventHandler(this.btnVJVon_Click);
			// 
			// btnJahrAnfangVon
			// 
			this.btnJahrAnfangVon.Location = new System.Drawing.Point(48, 48);
			this.btnJahrAnfangVon.Name = "btnJahrAnfangVon";
			this.btnJahrAnfangVon.Size = new System.Drawing.Size(88, 24);
			this.btnJahrAnfangVon.TabIndex = 1006;
			this.btnJahrAnfangVon.Text = "Jahresanfang";
			this.btnJahrAnfangVon.Click += new System.EventHandler(this.btnJahrAnfangVon_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(225, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 21);
			this.label2.TabIndex = 1004;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 21);
			this.label1.TabIndex = 1003;
			this.label1.Text = "von";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pickVon
			// 
			this.pickVon.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.pickVon.Format = System.Windows.Forms.DateTimePickerFormat.Long;
			this.pickVon.Location = new System.Drawing.Point(48, 24);
			this.pickVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickVon.Name = "pickVon";
			this.pickVon.Size = new System.Drawing.Size(88, 21);
			this.pickVon.TabIndex = 1001;
			this.pickVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.pickVon.Uhrzeitmöglich = false;
			// 
			// pickBis
			// 
			this.pickBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pickBis.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.pickBis.Location = new System.Drawing.Point(298, 25);
			this.pickBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickBis.Name = "pickBis";
			this.pickBis.Size = new System.Drawing.Size(88, 21);
			this.pickBis.TabIndex = 1002;
			this.pickBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.pickBis.Uhrzeitmöglich = false;
			// 
			// AuswertungsConfigDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(400, 351);
			this.Controls.Add(this.gbOptionen);
			this.Controls.Add(this.gbFilter);
			this.Controls.Add(this.gbZeitraum);
			this.Name = "AuswertungsConfigDlg";
			this.Text = "Bericht erstellen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AuswertungsConfigDlg_Closing);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbZeitraum, 0);
			this.Controls.SetChildIndex(this.gbFilter, 0);
			this.Controls.SetChildIndex(this.gbOptionen, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbOptionen.ResumeLayout(false);
			this.gbFilter.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.gbZeitraum.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
