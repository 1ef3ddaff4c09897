/*
 * Lets a user edit the planning board's display settings in a two-tab dialog and stores them when
 * the dialog closes with OK. The constructor builds the controls and loads two
 * LeitstandNutzereinstellungen records, one for the current user's ID and one for ID 0. It then
 * copies their fields into the controls. OnClosing does the reverse, but only for DialogResult.OK:
 * it copies each control back into the same field, then calls Save on the user record and
 * afterwards on the ID 0 record. The controls inside groupBox2 on the general tab edit the ID 0
 * record, and the rest of the loaded controls edit the user record. SetTabAllgemein and
 * SetTabAnsicht let a caller choose the starting tab before the dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung {
	/// <summary> 
	/// Summary description for NutzerEinstellungDialog.
	/// </summary>
	public class FLSNutzerEinstellungDialog : WindowsControlLibrary.Base.ZephirDialog {

		/// <summary>
		/// userSettings belongs to the current user and readonlySettings to ID 0. Both are filled
		/// in the constructor and saved in OnClosing.
		/// </summary>
		bool isLoading;
        /// <summary>
        /// The record behind gbGlobal, groupBox5 and every group on the view tab. It is loaded once
        /// per dialog instance, so a reopened instance shows the stored state and not edits that
        /// were cancelled.
        /// </summary>
        LeitstandNutzereinstellungen userSettings;
        /// <summary>
        /// The record behind groupBox2 ("Einstellungen Nur-Lese-Modus") only. The controls with
        /// suffix 2 repeat five of the user flags and the colour choice field for field, and the
        /// message check boxes exist only here.
        /// </summary>
        LeitstandNutzereinstellungen readonlySettings;

		private System.ComponentModel.IContainer components = null;
		#region " designer specific "
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
        private System.Windows.Forms.TabPage tabAllgemein;
        private GroupBox gbGlobal;
        private Label label1;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMTermineVerspätet1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMTermineLieferdatum1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMInfo;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMWarnung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMKritisch;
        private GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllPfeil2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllKommentar2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllArtikel2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllBearbTyp2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllPosNum2;
        private GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKollisionAG;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKollisionAufträge;
        /// <summary>
        /// The combo box has no items from the designer. The constructor fills it, so SelectedIndex
        /// doubles as the stored speed value.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobScrollSpeed;
        private Label label3;
        private GroupBox groupBox5;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllPfeil1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllKommentar1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllArtikel1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllBearbTyp1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllPosNum1;
        private Label label2;
        /// <summary>
        /// The label beside it shows "min". The constructor writes the interval as text, and
        /// OnClosing reads it back through Value, not Text.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbTimer;
        private System.Windows.Forms.TabPage tabAnsicht;
        private GroupBox groupBox7;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbSchichtmodelle;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAbwesenheit;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbZeiterfassung;
        private GroupBox gbPlantafel;
        private CheckBox cbFilterWz;
        private CheckBox cbFilterMa;
        private CheckBox cbFilterAK;
        private GroupBox groupBox6;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNummer;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbWerkbereich;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAllFarbeAG1;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAllFarbeFA1;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAllFarbeAG2;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAllFarbeFA2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbFertigungsauftragsbezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbFANummer;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArtikelnummer;
        private GroupBox groupBox8;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSuchStart;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAutomatischSuch;
        #endregion

		/// <summary>
		/// Every field that is copied into a control here has a matching assignment in OnClosing. A
		/// new setting needs both lines, or it would be shown but never stored, or stored from a
		/// default the user never saw.
		/// </summary>
		public FLSNutzerEinstellungDialog() {
			//
			// Required for Windows Form Designer support
			//
            isLoading = true;

			// This has to run before any line below, because it creates the controls. Before it,
			// every control field is still null.
			InitializeComponent();

            // The position of each entry is the value saved as ScrollSpeed, so the order matters.
            // Inserting or reordering entries changes the meaning of speeds that are already
            // stored.
            cobScrollSpeed.Items.Add(Sprachtools.Translate("sehr langsam"));
            cobScrollSpeed.Items.Add(Sprachtools.Translate("langsam"));
            cobScrollSpeed.Items.Add(Sprachtools.Translate("mittel"));
            cobScrollSpeed.Items.Add(Sprachtools.Translate("schnell"));
            cobScrollSpeed.Items.Add(Sprachtools.Translate("sehr schnell"));

            // These are the settings of the user running the dialog. They are loaded once and
            // written back on OK.
            userSettings = LeitstandNutzereinstellungen.GetNutzereinstellungen(WindowsControlLibrary.Benutzerverwaltung.User.Current.ID);
            // Settings for ID 0 serve as the shared defaults for read-only viewers. They are
            // edited here next to the current user's own settings.
            readonlySettings = LeitstandNutzereinstellungen.GetNutzereinstellungen(0);

            // The combo box holds exactly five speeds (indexes 0 to 4), so the stored value is
            // clamped into that range before it is selected. A stored 7 selects index 4 and a
            // stored -1 selects index 0. This has to come after the Items.Add calls above, because
            // setting SelectedIndex beyond the item count throws.
            cobScrollSpeed.SelectedIndex = Math.Min(4, Math.Max(0, userSettings.ScrollSpeed));
            // From here on, each assignment replaces the Checked default set in
            // InitializeComponent. So for these controls the designer values never reach the
            // screen.
            cbKollisionAufträge.Checked = userSettings.KollisionInFertigungsauftrag;
            cbKollisionAG.Checked = userSettings.KollisionInArbeitsgang;
            cbAllPosNum1.Checked = userSettings.PositionAnzeigen;
            cbAllBearbTyp1.Checked = userSettings.BearbeitungstypAnzeigen;
            cbAllArtikel1.Checked = userSettings.ArtikelBezeichnungAnzeigen;
            cbAllKommentar1.Checked = userSettings.KommentarInRessourcenÜbersicht;
            cbAllPfeil1.Checked = userSettings.PfeileAnzeigen;
            // An interval of 15, for example, appears as the text "15".
            tbTimer.Text = userSettings.TimerInterval.ToString();
            // These three radio buttons share one group box, and each assignment replaces the
            // designer default. If the stored flags are all false, none stays checked. If more
            // than one is true, the last assignment wins. Either way, saving writes back exactly
            // what is shown.
            rbSchichtmodelle.Checked = userSettings.SchichtmodellAnzeigen;
            rbAbwesenheit.Checked = userSettings.AbwesenheitAnzeigen;
            rbZeiterfassung.Checked = userSettings.ZeiterfassungAnzeigen;
            // The same rule applies to the sorting group. The designer checks none of these, so a
            // user with no sorting flag set sees none selected and saves none.
            rbBezeichnung.Checked = userSettings.SortierungBezeichnung;
            rbNummer.Checked = userSettings.SortierungNummer;
            rbWerkbereich.Checked = userSettings.SortierungWerkbereich;
            cbFertigungsauftragsbezeichnung.Checked = userSettings.FertigungsauftragsbezeichnungAnzeigen;
            cbFANummer.Checked = userSettings.FertigungsauftragsnummerAnzeigen;
            cbArtikelnummer.Checked = userSettings.ArtikelnummerAnzeigen;

            cbFilterAK.Checked = userSettings.AnzeigeArbeitskraft;
            cbFilterMa.Checked = userSettings.AnzeigeMaschinen;
            
            cbSuchStart.Checked = userSettings.SucheBeimStart;
            cbAutomatischSuch.Checked = userSettings.AutomatischeSuche;
            
            // There is one stored flag for two radio buttons in the same group box. Checking one
            // unchecks the other, so false means colouring by work step.
            if (userSettings.FarbeNachFA)
            rbAllFarbeFA1.Checked = true;
            else
            rbAllFarbeAG1.Checked = true;

            // These controls are filled from the ID 0 record, not from the user's own record, even
            // though their labels match the user block above.
            cbAllPosNum2.Checked = readonlySettings.PositionAnzeigen;
            cbAllBearbTyp2.Checked = readonlySettings.BearbeitungstypAnzeigen;
            cbAllArtikel2.Checked = readonlySettings.ArtikelBezeichnungAnzeigen;
            cbAllKommentar2.Checked = readonlySettings.KommentarInRessourcenÜbersicht;
            cbAllPfeil2.Checked = readonlySettings.PfeileAnzeigen;
            // This follows the same single-flag rule for the read-only defaults, and it uses the
            // second pair of radio buttons.
            if (readonlySettings.FarbeNachFA)
                rbAllFarbeFA2.Checked = true;
            else
                rbAllFarbeAG2.Checked = true;
            // Despite the suffix 1 in two of their names, these five message boxes read and write
            // only the ID 0 record. The user record has no message flags in this dialog.
            cbMTermineLieferdatum1.Checked = readonlySettings.MeldungTerminDeadline;
            cbMTermineVerspätet1.Checked = readonlySettings.MeldungTerminVerspätet;
            cbMInfo.Checked = readonlySettings.MeldungInformation;
            cbMWarnung.Checked = readonlySettings.MeldungWarnung;
            cbMKritisch.Checked = readonlySettings.MeldungKritisch;

            // The handbook type is assigned only when it differs from extern2, so the base setter
            // is not called needlessly.
            if (base.HandBuchTyp != WindowsControlLibrary.Base.Helper.HandBuchTyp.extern2)
                base.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.extern2;
        }

		/// <summary>
		/// Callers use this after construction to open the dialog on the general tab.
		/// </summary>
		public void SetTabAllgemein() {
			// The designer starts on index 0, which is already this page. The call matters only
			// after the tab has been changed.
			tabControl.SelectedTab = tabAllgemein;
		}

        /// <summary>
        /// Callers use this to open the dialog directly on the view tab.
        /// </summary>
        public void SetTabAnsicht()
        {
            tabControl.SelectedTab = tabAnsicht;
        }

		/// <summary>
		/// Settings are written only when the dialog closes with OK. Cancel or the close box
		/// discards every change, because both objects are only modified inside this branch.
		/// </summary>
		protected override void OnClosing (CancelEventArgs e) {
            // Each assignment in this branch mirrors one line of the constructor, in the opposite
            // direction.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Nutzereinstellungen
                userSettings.KollisionInFertigungsauftrag = cbKollisionAufträge.Checked;
                userSettings.KollisionInArbeitsgang = cbKollisionAG.Checked;
                userSettings.PositionAnzeigen = cbAllPosNum1.Checked;
                userSettings.BearbeitungstypAnzeigen = cbAllBearbTyp1.Checked;
                userSettings.ArtikelBezeichnungAnzeigen = cbAllArtikel1.Checked;
                userSettings.KommentarInRessourcenÜbersicht = cbAllKommentar1.Checked;
                userSettings.PfeileAnzeigen = cbAllPfeil1.Checked;
                // When the work-step option is chosen, this stores false. On the next open, the
                // constructor's else branch turns false back into that same option, so the choice
                // survives a round trip.
                userSettings.FarbeNachFA = rbAllFarbeFA1.Checked;
                // Whatever Value yields is stored here without any further range check.
                userSettings.TimerInterval = tbTimer.Value;
                userSettings.SchichtmodellAnzeigen = rbSchichtmodelle.Checked;
                userSettings.AbwesenheitAnzeigen = rbAbwesenheit.Checked;
                userSettings.ZeiterfassungAnzeigen = rbZeiterfassung.Checked;
                userSettings.SortierungBezeichnung = rbBezeichnung.Checked;
                userSettings.SortierungNummer = rbNummer.Checked;
                userSettings.SortierungWerkbereich = rbWerkbereich.Checked;

                // The plain WinForms check boxes for workers and machines are stored in the user
                // record, like the other controls.
                userSettings.AnzeigeMaschinen = this.cbFilterMa.Checked;
                userSettings.AnzeigeArbeitskraft = this.cbFilterAK.Checked;
                
                userSettings.SucheBeimStart = cbSuchStart.Checked;
                userSettings.AutomatischeSuche = cbAutomatischSuch.Checked;
                
                userSettings.FertigungsauftragsbezeichnungAnzeigen = cbFertigungsauftragsbezeichnung.Checked;
                userSettings.FertigungsauftragsnummerAnzeigen = cbFANummer.Checked;
                userSettings.ArtikelnummerAnzeigen = cbArtikelnummer.Checked;

                // An index of -1 means nothing is selected. In that case the previously stored
                // speed is kept rather than overwritten.
                if (cobScrollSpeed.SelectedIndex > -1)
                    userSettings.ScrollSpeed = cobScrollSpeed.SelectedIndex;
                // save user settings
                userSettings.Save();

                // Einstellungen nur lesender User
                readonlySettings.PositionAnzeigen = cbAllPosNum2.Checked;
                readonlySettings.BearbeitungstypAnzeigen = cbAllBearbTyp2.Checked;
                readonlySettings.ArtikelBezeichnungAnzeigen = cbAllArtikel2.Checked;
                readonlySettings.KommentarInRessourcenÜbersicht = cbAllKommentar2.Checked;
                readonlySettings.PfeileAnzeigen = cbAllPfeil2.Checked;
                // The same round-trip rule as for the user's colour option applies, using the
                // second radio pair in groupBox3.
                readonlySettings.FarbeNachFA = rbAllFarbeFA2.Checked;
                readonlySettings.MeldungTerminDeadline = cbMTermineLieferdatum1.Checked;
                readonlySettings.MeldungTerminVerspätet = cbMTermineVerspätet1.Checked;
                readonlySettings.MeldungInformation = cbMInfo.Checked;
                readonlySettings.MeldungWarnung = cbMWarnung.Checked;
                readonlySettings.MeldungKritisch = cbMKritisch.Checked;
                // Both records are saved on every OK, even when only one side was touched, because
                // nothing tracks which controls changed. The user record is always written first.
                readonlySettings.Save();
            }
		}

		#region Component Designer generated code
		/// <summary>
		/// This releases designer components before the base dialog disposes its own resources.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// When disposing is true, Dispose() was called directly and managed components may be
			// released. When it is false, only the base class runs.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			// The base dialog is disposed in both cases, whatever the value of disposing.
			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds both tab pages and their group boxes and places them above buttonPanel. buOK,
		/// buAbbrechen, buttonPanel and toolTip come from the base dialog and are only positioned
		/// or used here. A radio button's group is the container it sits in. That is why each
		/// colour pair, the view options and the sorting options each live in their own group box.
		/// </summary>
		private void InitializeComponent() {
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbMTermineVerspätet1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMTermineLieferdatum1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMInfo = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMWarnung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMKritisch = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbAllFarbeAG2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAllFarbeFA2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbAllPfeil2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllKommentar2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllArtikel2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllBearbTyp2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllPosNum2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKollisionAG = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbFertigungsauftragsbezeichnung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKollisionAufträge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbFANummer = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.rbAllFarbeAG1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAllFarbeFA1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbAllPfeil1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllKommentar1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllArtikel1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllBearbTyp1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllPosNum1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbGlobal = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTimer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.cobScrollSpeed = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabAnsicht = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbSuchStart = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAutomatischSuch = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbNummer = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbWerkbereich = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gbPlantafel = new System.Windows.Forms.GroupBox();
            this.cbFilterWz = new System.Windows.Forms.CheckBox();
            this.cbFilterMa = new System.Windows.Forms.CheckBox();
            this.cbFilterAK = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rbSchichtmodelle = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAbwesenheit = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbZeiterfassung = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.buttonPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gbGlobal.SuspendLayout();
            this.tabAnsicht.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.gbPlantafel.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(662, 4);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(574, 4);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 472);
            this.buttonPanel.Size = new System.Drawing.Size(748, 36);
            // 
            // tabControl
            // 
            this.tabControl.ControlGuid = new System.Guid("1918f879-a886-447e-916d-65fbbcb4e39a");
            this.tabControl.Controls.Add(this.tabAllgemein);
            this.tabControl.Controls.Add(this.tabAnsicht);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(746, 471);
            this.tabControl.TabIndex = 1001;
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.BackColor = System.Drawing.SystemColors.Control;
            this.tabAllgemein.Controls.Add(this.groupBox2);
            this.tabAllgemein.Controls.Add(this.groupBox1);
            this.tabAllgemein.Controls.Add(this.gbGlobal);
            this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.Padding = new System.Windows.Forms.Padding(3);
            this.tabAllgemein.Size = new System.Drawing.Size(738, 443);
            this.tabAllgemein.TabIndex = 0;
            this.tabAllgemein.Text = "Allgemein";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Location = new System.Drawing.Point(3, 252);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(732, 187);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Einstellungen Nur-Lese-Modus";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbMTermineVerspätet1);
            this.groupBox4.Controls.Add(this.cbMTermineLieferdatum1);
            this.groupBox4.Controls.Add(this.cbMInfo);
            this.groupBox4.Controls.Add(this.cbMWarnung);
            this.groupBox4.Controls.Add(this.cbMKritisch);
            this.groupBox4.Location = new System.Drawing.Point(414, 20);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(315, 158);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Meldungen";
            // 
            // cbMTermineVerspätet1
            // 
            this.cbMTermineVerspätet1.AutoSize = true;
            this.cbMTermineVerspätet1.Checked = true;
            this.cbMTermineVerspätet1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMTermineVerspätet1.Location = new System.Drawing.Point(6, 111);
            this.cbMTermineVerspätet1.Name = "cbMTermineVerspätet1";
            this.cbMTermineVerspätet1.Size = new System.Drawing.Size(95, 19);
            this.cbMTermineVerspätet1.TabIndex = 4;
            this.cbMTermineVerspätet1.Text = "AG verspätet";
            this.cbMTermineVerspätet1.UseVisualStyleBackColor = true;
            // 
            // cbMTermineLieferdatum1
            // 
            this.cbMTermineLieferdatum1.AutoSize = true;
            this.cbMTermineLieferdatum1.Checked = true;
            this.cbMTermineLieferdatum1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMTermineLieferdatum1.Location = new System.Drawing.Point(6, 130);
            this.cbMTermineLieferdatum1.Name = "cbMTermineLieferdatum1";
            this.cbMTermineLieferdatum1.Size = new System.Drawing.Size(145, 19);
            this.cbMTermineLieferdatum1.TabIndex = 3;
            this.cbMTermineLieferdatum1.Text = "Lieferdatum in Gefahr";
            this.cbMTermineLieferdatum1.UseVisualStyleBackColor = true;
            // 
            // cbMInfo
            // 
            this.cbMInfo.AutoSize = true;
            this.cbMInfo.Checked = true;
            this.cbMInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMInfo.Location = new System.Drawing.Point(6, 58);
            this.cbMInfo.Name = "cbMInfo";
            this.cbMInfo.Size = new System.Drawing.Size(88, 19);
            this.cbMInfo.TabIndex = 2;
            this.cbMInfo.Text = "Information";
            this.cbMInfo.UseVisualStyleBackColor = true;
            // 
            // cbMWarnung
            // 
            this.cbMWarnung.AutoSize = true;
            this.cbMWarnung.Checked = true;
            this.cbMWarnung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMWarnung.Location = new System.Drawing.Point(6, 39);
            this.cbMWarnung.Name = "cbMWarnung";
            this.cbMWarnung.Size = new System.Drawing.Size(76, 19);
            this.cbMWarnung.TabIndex = 1;
            this.cbMWarnung.Text = "Warnung";
            this.cbMWarnung.UseVisualStyleBackColor = true;
            // 
            // cbMKritisch
            // 
            this.cbMKritisch.AutoSize = true;
            this.cbMKritisch.Checked = true;
            this.cbMKritisch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMKritisch.Location = new System.Drawing.Point(6, 20);
            this.cbMKritisch.Name = "cbMKritisch";
            this.cbMKritisch.Size = new System.Drawing.Size(129, 19);
            this.cbMKritisch.TabIndex = 0;
            this.cbMKritisch.Text = "kritisches Problem";
            this.cbMKritisch.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbAllFarbeAG2);
            this.groupBox3.Controls.Add(this.rbAllFarbeFA2);
            this.groupBox3.Controls.Add(this.cbAllPfeil2);
            this.groupBox3.Controls.Add(this.cbAllKommentar2);
            this.groupBox3.Controls.Add(this.cbAllArtikel2);
            this.groupBox3.Controls.Add(this.cbAllBearbTyp2);
            this.groupBox3.Controls.Add(this.cbAllPosNum2);
            this.groupBox3.Location = new System.Drawing.Point(5, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(406, 158);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zuordungen (Balkenobjekte)";
            // 
            // rbAllFarbeAG2
            // 
            this.rbAllFarbeAG2.AutoSize = true;
            this.rbAllFarbeAG2.Location = new System.Drawing.Point(198, 129);
            this.rbAllFarbeAG2.Name = "rbAllFarbeAG2";
            this.rbAllFarbeAG2.Size = new System.Drawing.Size(196, 19);
            this.rbAllFarbeAG2.TabIndex = 112;
            this.rbAllFarbeAG2.Text = "Farbe nach Stammarbeitsgang";
            this.rbAllFarbeAG2.UseVisualStyleBackColor = true;
            // 
            // rbAllFarbeFA2
            // 
            this.rbAllFarbeFA2.AutoSize = true;
            this.rbAllFarbeFA2.Checked = true;
            this.rbAllFarbeFA2.Location = new System.Drawing.Point(5, 129);
            this.rbAllFarbeFA2.Name = "rbAllFarbeFA2";
            this.rbAllFarbeFA2.Size = new System.Drawing.Size(187, 19);
            this.rbAllFarbeFA2.TabIndex = 111;
            this.rbAllFarbeFA2.TabStop = true;
            this.rbAllFarbeFA2.Text = "Farbe nach Fertigungsauftrag";
            this.rbAllFarbeFA2.UseVisualStyleBackColor = true;
            // 
            // cbAllPfeil2
            // 
            this.cbAllPfeil2.AutoSize = true;
            this.cbAllPfeil2.Checked = true;
            this.cbAllPfeil2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPfeil2.Location = new System.Drawing.Point(6, 96);
            this.cbAllPfeil2.Name = "cbAllPfeil2";
            this.cbAllPfeil2.Size = new System.Drawing.Size(273, 19);
            this.cbAllPfeil2.TabIndex = 4;
            this.cbAllPfeil2.Text = "Pfeile zur ausgewählten Zuordnung anzeigen";
            this.cbAllPfeil2.UseVisualStyleBackColor = true;
            // 
            // cbAllKommentar2
            // 
            this.cbAllKommentar2.AutoSize = true;
            this.cbAllKommentar2.Location = new System.Drawing.Point(6, 77);
            this.cbAllKommentar2.Name = "cbAllKommentar2";
            this.cbAllKommentar2.Size = new System.Drawing.Size(271, 19);
            this.cbAllKommentar2.TabIndex = 3;
            this.cbAllKommentar2.Text = "Kommentar in Maschinenübersicht anzeigen";
            this.cbAllKommentar2.UseVisualStyleBackColor = true;
            // 
            // cbAllArtikel2
            // 
            this.cbAllArtikel2.AutoSize = true;
            this.cbAllArtikel2.Checked = true;
            this.cbAllArtikel2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllArtikel2.Location = new System.Drawing.Point(6, 58);
            this.cbAllArtikel2.Name = "cbAllArtikel2";
            this.cbAllArtikel2.Size = new System.Drawing.Size(182, 19);
            this.cbAllArtikel2.TabIndex = 2;
            this.cbAllArtikel2.Text = "Artikelbezeichnung anzeigen";
            this.cbAllArtikel2.UseVisualStyleBackColor = true;
            // 
            // cbAllBearbTyp2
            // 
            this.cbAllBearbTyp2.AutoSize = true;
            this.cbAllBearbTyp2.Checked = true;
            this.cbAllBearbTyp2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllBearbTyp2.Location = new System.Drawing.Point(6, 39);
            this.cbAllBearbTyp2.Name = "cbAllBearbTyp2";
            this.cbAllBearbTyp2.Size = new System.Drawing.Size(168, 19);
            this.cbAllBearbTyp2.TabIndex = 1;
            this.cbAllBearbTyp2.Text = "Bearbeitungstyp anzeigen";
            this.cbAllBearbTyp2.UseVisualStyleBackColor = true;
            // 
            // cbAllPosNum2
            // 
            this.cbAllPosNum2.AutoSize = true;
            this.cbAllPosNum2.Checked = true;
            this.cbAllPosNum2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPosNum2.Location = new System.Drawing.Point(6, 20);
            this.cbAllPosNum2.Name = "cbAllPosNum2";
            this.cbAllPosNum2.Size = new System.Drawing.Size(291, 19);
            this.cbAllPosNum2.TabIndex = 0;
            this.cbAllPosNum2.Text = "Positionsnummer in Fertigungsauftrag anzeigen";
            this.cbAllPosNum2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Location = new System.Drawing.Point(3, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(732, 174);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Nutzereinstellungen";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbArtikelnummer);
            this.groupBox5.Controls.Add(this.cbKollisionAG);
            this.groupBox5.Controls.Add(this.cbFertigungsauftragsbezeichnung);
            this.groupBox5.Controls.Add(this.cbKollisionAufträge);
            this.groupBox5.Controls.Add(this.cbFANummer);
            this.groupBox5.Controls.Add(this.rbAllFarbeAG1);
            this.groupBox5.Controls.Add(this.rbAllFarbeFA1);
            this.groupBox5.Controls.Add(this.cbAllPfeil1);
            this.groupBox5.Controls.Add(this.cbAllKommentar1);
            this.groupBox5.Controls.Add(this.cbAllArtikel1);
            this.groupBox5.Controls.Add(this.cbAllBearbTyp1);
            this.groupBox5.Controls.Add(this.cbAllPosNum1);
            this.groupBox5.Location = new System.Drawing.Point(5, 20);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(721, 147);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Zuordungen (Balkenobjekte)";
            // 
            // cbArtikelnummer
            // 
            this.cbArtikelnummer.AutoSize = true;
            this.cbArtikelnummer.Checked = true;
            this.cbArtikelnummer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbArtikelnummer.Location = new System.Drawing.Point(12, 39);
            this.cbArtikelnummer.Name = "cbArtikelnummer";
            this.cbArtikelnummer.Size = new System.Drawing.Size(159, 19);
            this.cbArtikelnummer.TabIndex = 113;
            this.cbArtikelnummer.Text = "Artikelnummer anzeigen";
            this.cbArtikelnummer.UseVisualStyleBackColor = true;
            // 
            // cbKollisionAG
            // 
            this.cbKollisionAG.AutoSize = true;
            this.cbKollisionAG.Checked = true;
            this.cbKollisionAG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKollisionAG.Location = new System.Drawing.Point(426, 39);
            this.cbKollisionAG.Name = "cbKollisionAG";
            this.cbKollisionAG.Size = new System.Drawing.Size(281, 19);
            this.cbKollisionAG.TabIndex = 5;
            this.cbKollisionAG.Text = "Überschneidung in Arbeitsgängen schraffieren";
            this.toolTip.SetToolTip(this.cbKollisionAG, "schraffiert Zuordnungen, wenn ein Arbeitsgang an mehreren Orten gleichzeitig verpl" +
        "ant ist");
            this.cbKollisionAG.UseVisualStyleBackColor = true;
            // 
            // cbFertigungsauftragsbezeichnung
            // 
            this.cbFertigungsauftragsbezeichnung.AutoSize = true;
            this.cbFertigungsauftragsbezeichnung.Checked = true;
            this.cbFertigungsauftragsbezeichnung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFertigungsauftragsbezeichnung.Location = new System.Drawing.Point(12, 77);
            this.cbFertigungsauftragsbezeichnung.Name = "cbFertigungsauftragsbezeichnung";
            this.cbFertigungsauftragsbezeichnung.Size = new System.Drawing.Size(200, 19);
            this.cbFertigungsauftragsbezeichnung.TabIndex = 112;
            this.cbFertigungsauftragsbezeichnung.Text = "Fertigungsauftragsbezeichnung";
            this.cbFertigungsauftragsbezeichnung.UseVisualStyleBackColor = true;
            // 
            // cbKollisionAufträge
            // 
            this.cbKollisionAufträge.AutoSize = true;
            this.cbKollisionAufträge.Checked = true;
            this.cbKollisionAufträge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKollisionAufträge.Location = new System.Drawing.Point(426, 20);
            this.cbKollisionAufträge.Name = "cbKollisionAufträge";
            this.cbKollisionAufträge.Size = new System.Drawing.Size(253, 19);
            this.cbKollisionAufträge.TabIndex = 4;
            this.cbKollisionAufträge.Text = "Überschneidung in Aufträgen schraffieren";
            this.toolTip.SetToolTip(this.cbKollisionAufträge, "schraffiert Zuordnungen, wenn Auftrag oder Angebot an mehreren Orten gleichzeitig" +
        " verplant ist");
            this.cbKollisionAufträge.UseVisualStyleBackColor = true;
            // 
            // cbFANummer
            // 
            this.cbFANummer.AutoSize = true;
            this.cbFANummer.Checked = true;
            this.cbFANummer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFANummer.Location = new System.Drawing.Point(12, 96);
            this.cbFANummer.Name = "cbFANummer";
            this.cbFANummer.Size = new System.Drawing.Size(229, 19);
            this.cbFANummer.TabIndex = 111;
            this.cbFANummer.Text = "Fertigungsauftrag-Nummer anzeigen";
            this.cbFANummer.UseVisualStyleBackColor = true;
            // 
            // rbAllFarbeAG1
            // 
            this.rbAllFarbeAG1.AutoSize = true;
            this.rbAllFarbeAG1.Location = new System.Drawing.Point(240, 121);
            this.rbAllFarbeAG1.Name = "rbAllFarbeAG1";
            this.rbAllFarbeAG1.Size = new System.Drawing.Size(196, 19);
            this.rbAllFarbeAG1.TabIndex = 110;
            this.rbAllFarbeAG1.Text = "Farbe nach Stammarbeitsgang";
            this.rbAllFarbeAG1.UseVisualStyleBackColor = true;
            // 
            // rbAllFarbeFA1
            // 
            this.rbAllFarbeFA1.AutoSize = true;
            this.rbAllFarbeFA1.Checked = true;
            this.rbAllFarbeFA1.Location = new System.Drawing.Point(12, 121);
            this.rbAllFarbeFA1.Name = "rbAllFarbeFA1";
            this.rbAllFarbeFA1.Size = new System.Drawing.Size(187, 19);
            this.rbAllFarbeFA1.TabIndex = 109;
            this.rbAllFarbeFA1.TabStop = true;
            this.rbAllFarbeFA1.Text = "Farbe nach Fertigungsauftrag";
            this.rbAllFarbeFA1.UseVisualStyleBackColor = true;
            // 
            // cbAllPfeil1
            // 
            this.cbAllPfeil1.AutoSize = true;
            this.cbAllPfeil1.Checked = true;
            this.cbAllPfeil1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPfeil1.Location = new System.Drawing.Point(426, 77);
            this.cbAllPfeil1.Name = "cbAllPfeil1";
            this.cbAllPfeil1.Size = new System.Drawing.Size(273, 19);
            this.cbAllPfeil1.TabIndex = 4;
            this.cbAllPfeil1.Text = "Pfeile zur ausgewählten Zuordnung anzeigen";
            this.cbAllPfeil1.UseVisualStyleBackColor = true;
            // 
            // cbAllKommentar1
            // 
            this.cbAllKommentar1.AutoSize = true;
            this.cbAllKommentar1.Checked = true;
            this.cbAllKommentar1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllKommentar1.Location = new System.Drawing.Point(426, 58);
            this.cbAllKommentar1.Name = "cbAllKommentar1";
            this.cbAllKommentar1.Size = new System.Drawing.Size(271, 19);
            this.cbAllKommentar1.TabIndex = 3;
            this.cbAllKommentar1.Text = "Kommentar in Maschinenübersicht anzeigen";
            this.cbAllKommentar1.UseVisualStyleBackColor = true;
            // 
            // cbAllArtikel1
            // 
            this.cbAllArtikel1.AutoSize = true;
            this.cbAllArtikel1.Checked = true;
            this.cbAllArtikel1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllArtikel1.Location = new System.Drawing.Point(12, 58);
            this.cbAllArtikel1.Name = "cbAllArtikel1";
            this.cbAllArtikel1.Size = new System.Drawing.Size(182, 19);
            this.cbAllArtikel1.TabIndex = 2;
            this.cbAllArtikel1.Text = "Artikelbezeichnung anzeigen";
            this.cbAllArtikel1.UseVisualStyleBackColor = true;
            // 
            // cbAllBearbTyp1
            // 
            this.cbAllBearbTyp1.AutoSize = true;
            this.cbAllBearbTyp1.Checked = true;
            this.cbAllBearbTyp1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllBearbTyp1.Location = new System.Drawing.Point(426, 96);
            this.cbAllBearbTyp1.Name = "cbAllBearbTyp1";
            this.cbAllBearbTyp1.Size = new System.Drawing.Size(168, 19);
            this.cbAllBearbTyp1.TabIndex = 1;
            this.cbAllBearbTyp1.Text = "Bearbeitungstyp anzeigen";
            this.cbAllBearbTyp1.UseVisualStyleBackColor = true;
            // 
            // cbAllPosNum1
            // 
            this.cbAllPosNum1.AutoSize = true;
            this.cbAllPosNum1.Checked = true;
            this.cbAllPosNum1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPosNum1.Location = new System.Drawing.Point(12, 20);
            this.cbAllPosNum1.Name = "cbAllPosNum1";
            this.cbAllPosNum1.Size = new System.Drawing.Size(291, 19);
            this.cbAllPosNum1.TabIndex = 0;
            this.cbAllPosNum1.Text = "Positionsnummer in Fertigungsauftrag anzeigen";
            this.cbAllPosNum1.UseVisualStyleBackColor = true;
            // 
            // gbGlobal
            // 
            this.gbGlobal.Controls.Add(this.label2);
            this.gbGlobal.Controls.Add(this.tbTimer);
            this.gbGlobal.Controls.Add(this.cobScrollSpeed);
            this.gbGlobal.Controls.Add(this.label1);
            this.gbGlobal.Controls.Add(this.label3);
            this.gbGlobal.Location = new System.Drawing.Point(3, 3);
            this.gbGlobal.Name = "gbGlobal";
            this.gbGlobal.Size = new System.Drawing.Size(732, 54);
            this.gbGlobal.TabIndex = 0;
            this.gbGlobal.TabStop = false;
            this.gbGlobal.Text = "Globale Einstellungen";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(200, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "min";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbTimer
            // 
            this.tbTimer.Location = new System.Drawing.Point(156, 25);
            this.tbTimer.MaxLength = 32767;
            this.tbTimer.Name = "tbTimer";
            this.tbTimer.Size = new System.Drawing.Size(38, 21);
            this.tbTimer.TabIndex = 1;
            // 
            // cobScrollSpeed
            // 
            this.cobScrollSpeed.FormattingEnabled = true;
            this.cobScrollSpeed.Location = new System.Drawing.Point(483, 25);
            this.cobScrollSpeed.Name = "cobScrollSpeed";
            this.cobScrollSpeed.SelectedID = 0;
            this.cobScrollSpeed.Size = new System.Drawing.Size(121, 23);
            this.cobScrollSpeed.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Zeitintervall Timer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(281, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(196, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Scrollgeschwindigkeit";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabAnsicht
            // 
            this.tabAnsicht.BackColor = System.Drawing.SystemColors.Control;
            this.tabAnsicht.Controls.Add(this.groupBox8);
            this.tabAnsicht.Controls.Add(this.groupBox6);
            this.tabAnsicht.Controls.Add(this.gbPlantafel);
            this.tabAnsicht.Controls.Add(this.groupBox7);
            this.tabAnsicht.Location = new System.Drawing.Point(4, 24);
            this.tabAnsicht.Name = "tabAnsicht";
            this.tabAnsicht.Padding = new System.Windows.Forms.Padding(3);
            this.tabAnsicht.Size = new System.Drawing.Size(738, 443);
            this.tabAnsicht.TabIndex = 1;
            this.tabAnsicht.Text = "Ansicht";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.cbSuchStart);
            this.groupBox8.Controls.Add(this.cbAutomatischSuch);
            this.groupBox8.Location = new System.Drawing.Point(351, 124);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(381, 99);
            this.groupBox8.TabIndex = 29;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Erweiterte Sucheinstellungen";
            // 
            // cbSuchStart
            // 
            this.cbSuchStart.AutoSize = true;
            this.cbSuchStart.Location = new System.Drawing.Point(16, 48);
            this.cbSuchStart.Name = "cbSuchStart";
            this.cbSuchStart.Size = new System.Drawing.Size(120, 19);
            this.cbSuchStart.TabIndex = 1;
            this.cbSuchStart.Text = "Suche beim Start";
            this.cbSuchStart.UseVisualStyleBackColor = true;
            // 
            // cbAutomatischSuch
            // 
            this.cbAutomatischSuch.AutoSize = true;
            this.cbAutomatischSuch.Location = new System.Drawing.Point(16, 24);
            this.cbAutomatischSuch.Name = "cbAutomatischSuch";
            this.cbAutomatischSuch.Size = new System.Drawing.Size(139, 19);
            this.cbAutomatischSuch.TabIndex = 0;
            this.cbAutomatischSuch.Text = "automatische Suche";
            this.cbAutomatischSuch.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.rbBezeichnung);
            this.groupBox6.Controls.Add(this.rbNummer);
            this.groupBox6.Controls.Add(this.rbWerkbereich);
            this.groupBox6.Location = new System.Drawing.Point(8, 124);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(340, 99);
            this.groupBox6.TabIndex = 28;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Ressourcensortierung";
            // 
            // rbBezeichnung
            // 
            this.rbBezeichnung.AutoSize = true;
            this.rbBezeichnung.Location = new System.Drawing.Point(16, 48);
            this.rbBezeichnung.Name = "rbBezeichnung";
            this.rbBezeichnung.Size = new System.Drawing.Size(96, 19);
            this.rbBezeichnung.TabIndex = 2;
            this.rbBezeichnung.TabStop = true;
            this.rbBezeichnung.Text = "Bezeichnung";
            this.rbBezeichnung.UseVisualStyleBackColor = true;
            // 
            // rbNummer
            // 
            this.rbNummer.AutoSize = true;
            this.rbNummer.Location = new System.Drawing.Point(16, 72);
            this.rbNummer.Name = "rbNummer";
            this.rbNummer.Size = new System.Drawing.Size(74, 19);
            this.rbNummer.TabIndex = 1;
            this.rbNummer.TabStop = true;
            this.rbNummer.Text = "Nummer";
            this.rbNummer.UseVisualStyleBackColor = true;
            // 
            // rbWerkbereich
            // 
            this.rbWerkbereich.AutoSize = true;
            this.rbWerkbereich.Location = new System.Drawing.Point(16, 24);
            this.rbWerkbereich.Name = "rbWerkbereich";
            this.rbWerkbereich.Size = new System.Drawing.Size(94, 19);
            this.rbWerkbereich.TabIndex = 0;
            this.rbWerkbereich.TabStop = true;
            this.rbWerkbereich.Text = "Werkbereich";
            this.rbWerkbereich.UseVisualStyleBackColor = true;
            // 
            // gbPlantafel
            // 
            this.gbPlantafel.Controls.Add(this.cbFilterWz);
            this.gbPlantafel.Controls.Add(this.cbFilterMa);
            this.gbPlantafel.Controls.Add(this.cbFilterAK);
            this.gbPlantafel.Location = new System.Drawing.Point(8, 6);
            this.gbPlantafel.Name = "gbPlantafel";
            this.gbPlantafel.Size = new System.Drawing.Size(340, 112);
            this.gbPlantafel.TabIndex = 27;
            this.gbPlantafel.TabStop = false;
            this.gbPlantafel.Text = "standardmäßig angezeigte Ressourcentypen";
            // 
            // cbFilterWz
            // 
            this.cbFilterWz.AutoSize = true;
            this.cbFilterWz.Checked = true;
            this.cbFilterWz.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterWz.Location = new System.Drawing.Point(16, 72);
            this.cbFilterWz.Name = "cbFilterWz";
            this.cbFilterWz.Size = new System.Drawing.Size(87, 19);
            this.cbFilterWz.TabIndex = 62;
            this.cbFilterWz.Text = "Werkzeuge";
            this.cbFilterWz.UseVisualStyleBackColor = true;
            this.cbFilterWz.Visible = false;
            // 
            // cbFilterMa
            // 
            this.cbFilterMa.AutoSize = true;
            this.cbFilterMa.Checked = true;
            this.cbFilterMa.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterMa.Location = new System.Drawing.Point(16, 48);
            this.cbFilterMa.Name = "cbFilterMa";
            this.cbFilterMa.Size = new System.Drawing.Size(86, 19);
            this.cbFilterMa.TabIndex = 61;
            this.cbFilterMa.Text = "Maschinen";
            this.cbFilterMa.UseVisualStyleBackColor = true;
            // 
            // cbFilterAK
            // 
            this.cbFilterAK.AutoSize = true;
            this.cbFilterAK.Checked = true;
            this.cbFilterAK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterAK.Location = new System.Drawing.Point(16, 24);
            this.cbFilterAK.Name = "cbFilterAK";
            this.cbFilterAK.Size = new System.Drawing.Size(94, 19);
            this.cbFilterAK.TabIndex = 60;
            this.cbFilterAK.Text = "Arbeitskräfte";
            this.cbFilterAK.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rbSchichtmodelle);
            this.groupBox7.Controls.Add(this.rbAbwesenheit);
            this.groupBox7.Controls.Add(this.rbZeiterfassung);
            this.groupBox7.Location = new System.Drawing.Point(351, 6);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(384, 112);
            this.groupBox7.TabIndex = 26;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Ansichtsoptionen";
            // 
            // rbSchichtmodelle
            // 
            this.rbSchichtmodelle.AutoSize = true;
            this.rbSchichtmodelle.Location = new System.Drawing.Point(16, 24);
            this.rbSchichtmodelle.Name = "rbSchichtmodelle";
            this.rbSchichtmodelle.Size = new System.Drawing.Size(163, 19);
            this.rbSchichtmodelle.TabIndex = 68;
            this.rbSchichtmodelle.TabStop = true;
            this.rbSchichtmodelle.Text = "Schichtmodelle anzeigen";
            this.rbSchichtmodelle.UseVisualStyleBackColor = true;
            // 
            // rbAbwesenheit
            // 
            this.rbAbwesenheit.AutoSize = true;
            this.rbAbwesenheit.Location = new System.Drawing.Point(16, 48);
            this.rbAbwesenheit.Name = "rbAbwesenheit";
            this.rbAbwesenheit.Size = new System.Drawing.Size(163, 19);
            this.rbAbwesenheit.TabIndex = 65;
            this.rbAbwesenheit.Text = "Abwesenheiten anzeigen";
            this.rbAbwesenheit.UseVisualStyleBackColor = true;
            // 
            // rbZeiterfassung
            // 
            this.rbZeiterfassung.AutoSize = true;
            this.rbZeiterfassung.Checked = true;
            this.rbZeiterfassung.Location = new System.Drawing.Point(16, 72);
            this.rbZeiterfassung.Name = "rbZeiterfassung";
            this.rbZeiterfassung.Size = new System.Drawing.Size(154, 19);
            this.rbZeiterfassung.TabIndex = 64;
            this.rbZeiterfassung.TabStop = true;
            this.rbZeiterfassung.Text = "Zeiterfassung anzeigen";
            this.rbZeiterfassung.UseVisualStyleBackColor = true;
            // 
            // FLSNutzerEinstellungDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 508);
            this.Controls.Add(this.tabControl);
            this.Name = "FLSNutzerEinstellungDialog";
            this.Text = "Einstellungen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.buttonPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.gbGlobal.ResumeLayout(false);
            this.gbGlobal.PerformLayout();
            this.tabAnsicht.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.gbPlantafel.ResumeLayout(false);
            this.gbPlantafel.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
