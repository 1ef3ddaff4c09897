/*
 * Shows a searchable list of external staff (Leiharbeiter) and fills it from the database. The
 * text box, field combo box, "only departed" check box and date picker each start a search through
 * SucheBeginnen. Text input is delayed by a timer, and the other controls search at once.
 * SucheBeginnen builds one shared FROM/WHERE clause and uses it twice: once for the row count
 * shown in the result label, and once to read the rows into the ListView. SpaltenAusblenden,
 * SpaltenEinblenden and SpaltenOhneRechtAusblenden then hide or show columns, the last according
 * to the current user's roles.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using CallaTia;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für SuchPanel.
	/// </summary>
    public class LeiharbeiterSuchPanel : SuchPanel
    {
        #region Konstanten
        /// <summary>
        /// These strings serve both as the combo box entries and as the case labels in
        /// SucheBeginnen, which switches on cobSuchFelder.Text, so an entry and its case stay
        /// matched through the constant. Abteilung displays "Bereich" and Lieferant displays
        /// "Arbeitgeber".
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string LeihArbNr = "Fremdpers.-Nr.";
        private const string Vorname = "Vorname";
        private const string Nachname = "Nachname";
        private const string Abteilung = "Bereich";
        private const string Funktion = "Funktion";
        private const string Matchcode = "Matchcode";
        private const string Lieferant = "Arbeitgeber";
        #endregion

        #region Felder
        /// <summary>
        /// Holds components created with a container, here the delay timer, so that Dispose can
        /// release them.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Steuerelemente

        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public ZephirCheckBox cbNurAusgeschiedeneAnzeigen;
        private ColumnHeader chFunktion;
        private ColumnHeader chPN;
        private ColumnHeader chName;
        private ColumnHeader chVorname;
        private ColumnHeader chAbteilung;
        /// <summary>
        /// The result list; each item's Tag holds the LeihArbID and each subitem is placed by its
        /// column's Index.
        /// </summary>
        private ZephirListView lvPrimary;
        public FocusableGroupBox PersonalGroupBox;
        private ColumnHeader chBeschäftigtSeit;
        private ColumnHeader chEmailPrivat;
        private ColumnHeader chTelefonPrivat;
        private ColumnHeader chWohnort;
        private ColumnHeader chStraße;
        private ColumnHeader chMobil;
        private Panel panel1;
        public GroupBox groupBox1;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
        public Button buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVerfügbar;
        private ColumnHeader chBeschäftigtBis;
        private ColumnHeader chLieferant;
        private ColumnHeader chStatus;
        /// <summary>
        /// Debounces typing in tbSuchText: the first keystroke arms it, and its tick runs a single
        /// search.
        /// </summary>
        private Timer suchVerzögerungsTimer;
        #endregion
        #endregion

        #region Methoden

        #region Dispose()

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PersonalGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrimary = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPN = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chVorname = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chAbteilung = new System.Windows.Forms.ColumnHeader();
            this.chFunktion = new System.Windows.Forms.ColumnHeader();
            this.chBeschäftigtSeit = new System.Windows.Forms.ColumnHeader();
            this.chBeschäftigtBis = new System.Windows.Forms.ColumnHeader();
            this.chStraße = new System.Windows.Forms.ColumnHeader();
            this.chWohnort = new System.Windows.Forms.ColumnHeader();
            this.chTelefonPrivat = new System.Windows.Forms.ColumnHeader();
            this.chMobil = new System.Windows.Forms.ColumnHeader();
            this.chEmailPrivat = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dateVerfügbar = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.cbNurAusgeschiedeneAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.PersonalGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PersonalGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(728, 504);
            this.panel1.TabIndex = 18;
            // 
            // PersonalGroupBox
            // 
            this.PersonalGroupBox.Controls.Add(this.lvPrimary);
            this.PersonalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PersonalGroupBox.ForeColor = System.Drawing.Color.Black;
            this.PersonalGroupBox.Location = new System.Drawing.Point(0, 104);
            this.PersonalGroupBox.Name = "PersonalGroupBox";
            this.PersonalGroupBox.Size = new System.Drawing.Size(728, 400);
            this.PersonalGroupBox.TabIndex = 1;
            this.PersonalGroupBox.TabStop = false;
            this.PersonalGroupBox.Text = "Fremdpersonal";
            // 
            // lvPrimary
            // 
            this.lvPrimary.AllowColumnReorder = true;
            this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.chPN,
                                                                                        this.chName,
                                                                                        this.chVorname,
                                                                                        this.chStatus,
                                                                                        this.chLieferant,
                                                                                        this.chAbteilung,
                                                                                        this.chFunktion,
                                                                                        this.chBeschäftigtSeit,
                                                                                        this.chBeschäftigtBis,
                                                                                        this.chStraße,
                                                                                        this.chWohnort,
                                                                                        this.chTelefonPrivat,
                                                                                        this.chMobil,
                                                                                        this.chEmailPrivat});
            this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrimary.FullRowSelect = true;
            this.lvPrimary.GridLines = true;
            this.lvPrimary.HideSelection = false;
            this.lvPrimary.Location = new System.Drawing.Point(3, 17);
            this.lvPrimary.Name = "lvPrimary";
            this.lvPrimary.Protected = false;
            this.lvPrimary.Size = new System.Drawing.Size(722, 380);
            this.lvPrimary.TabIndex = 0;
            this.lvPrimary.UseCompatibleStateImageBehavior = false;
            this.lvPrimary.View = System.Windows.Forms.View.Details;
            // 
            // chPN
            // 
            this.chPN.Text = "FN";
            this.chPN.Width = 30;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 80;
            // 
            // chVorname
            // 
            this.chVorname.Text = "Vorname";
            this.chVorname.Width = 80;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 70;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Arbeitgeber";
            this.chLieferant.Width = 80;
            // 
            // chAbteilung
            // 
            this.chAbteilung.Text = "Bereich";
            this.chAbteilung.Width = 90;
            // 
            // chFunktion
            // 
            this.chFunktion.Text = "Funktion";
            this.chFunktion.Width = 70;
            // 
            // chBeschäftigtSeit
            // 
            this.chBeschäftigtSeit.Text = "beschäftigt seit";
            this.chBeschäftigtSeit.Width = 100;
            // 
            // chBeschäftigtBis
            // 
            this.chBeschäftigtBis.Text = "beschäftigt bis";
            this.chBeschäftigtBis.Width = 100;
            // 
            // chStraße
            // 
            this.chStraße.Text = "Straße";
            this.chStraße.Width = 80;
            // 
            // chWohnort
            // 
            this.chWohnort.Text = "Wohnort";
            this.chWohnort.Width = 80;
            // 
            // chTelefonPrivat
            // 
            this.chTelefonPrivat.Text = "Telefon privat";
            this.chTelefonPrivat.Width = 80;
            // 
            // chMobil
            // 
            this.chMobil.Text = "Mobiltelefon privat";
            this.chMobil.Width = 80;
            // 
            // chEmailPrivat
            // 
            this.chEmailPrivat.Text = "E-Mail privat";
            this.chEmailPrivat.Width = 80;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dateVerfügbar);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.cbNurAusgeschiedeneAnzeigen);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(728, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // dateVerfügbar
            // 
            this.dateVerfügbar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateVerfügbar.Location = new System.Drawing.Point(496, 24);
            this.dateVerfügbar.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVerfügbar.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateVerfügbar.Name = "dateVerfügbar";
            this.dateVerfügbar.Size = new System.Drawing.Size(87, 24);
            this.dateVerfügbar.TabIndex = 22;
            this.dateVerfügbar.ContentChanged += new System.EventHandler(this.dateVerfügbar_ContentChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(392, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 21;
            this.label2.Text = "Beschäftigt am:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 72);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(88, 24);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 72);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 19;
            // 
            // cbNurAusgeschiedeneAnzeigen
            // 
            this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(8, 48);
            this.cbNurAusgeschiedeneAnzeigen.Name = "cbNurAusgeschiedeneAnzeigen";
            this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(296, 24);
            this.cbNurAusgeschiedeneAnzeigen.TabIndex = 18;
            this.cbNurAusgeschiedeneAnzeigen.Text = "nur ausgeschiedenes Fremdpersonal anzeigen";
            this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new System.EventHandler(this.cbAktiveMitarbeiter_Checked);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(168, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
                                                               ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(272, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // LeiharbeiterSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "LeiharbeiterSuchPanel";
            this.Size = new System.Drawing.Size(728, 504);
            this.panel1.ResumeLayout(false);
            this.PersonalGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Upper limit used only by DisplayResultStatus to choose the "too many records" message.
        /// </summary>
        private int displayMax = 5000;

        /// <summary>
        /// Designer setup runs first, so the column headers exist and have their Index values
        /// before the combo entries and column types are set.
        /// </summary>
        public LeiharbeiterSuchPanel()
        {
            //
            // Erforderlich für Windows Form-Designer-Unterstützung
            //
            InitializeComponent();

            // In the designer there is no current user, so the combo list and column types keep
            // their designer state.
            if (Benutzerverwaltung.User.Current == null)
            {
                //im Designer unbekannt
                return;
            }

            // Replaces the designer's single empty entry with the search field names in display
            // order.
            cobSuchFelder.Items.Clear();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(LeihArbNr);
            cobSuchFelder.Items.Add(Vorname);
            cobSuchFelder.Items.Add(Nachname);
            cobSuchFelder.Items.Add(Matchcode);
            cobSuchFelder.Items.Add(Lieferant);
            cobSuchFelder.Items.Add(Abteilung);
            cobSuchFelder.Items.Add(Funktion);

            // With DropDownList style, setting Text selects the matching entry, which can raise
            // SelectedIndexChanged and thus a search; SucheBeginnen returns at once while no
            // connection is set.
            cobSuchFelder.Text = AlleFelder;

            #region Spaltenformatierung

            // The array has one slot per column, indexed by column position. Status, Arbeitgeber
            // and beschäftigt bis are not assigned, so their slots keep the enum's default value.
            ZephirColumnTypes[] types = new ZephirColumnTypes[lvPrimary.Columns.Count];
            types[chPN.Index] = ZephirColumnTypes.Text;
            types[chName.Index] = ZephirColumnTypes.String;
            types[chVorname.Index] = ZephirColumnTypes.String;
            types[chAbteilung.Index] = ZephirColumnTypes.String;
            types[chFunktion.Index] = ZephirColumnTypes.String;
            types[chBeschäftigtSeit.Index] = ZephirColumnTypes.String;
            types[chStraße.Index] = ZephirColumnTypes.String;
            types[chWohnort.Index] = ZephirColumnTypes.String;
            types[chTelefonPrivat.Index] = ZephirColumnTypes.String;
            types[chMobil.Index] = ZephirColumnTypes.String;
            types[chEmailPrivat.Index] = ZephirColumnTypes.String;
            this.LeiharbeiterListView.SetColumnTypes(types);
            #endregion
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Only compared with the total count in DisplayResultStatus when the result text is
        /// chosen.
        /// </summary>
        public int DisplayMax
        {
            get
            {
                return displayMax;
            }
            set
            {
                displayMax = value;
            }
        }
        #endregion

        #region Datenbank
        /// <summary>
        /// Write-only setter that stores the connection in dbConn, which SucheBeginnen requires
        /// before it queries anything.
        /// </summary>
        public DatabaseLibrary.DB_Connection DataBase
        {
            set
            {
                dbConn = value;
            }
        }
        #endregion

        #region ListView
        /// <summary>
        /// Die ListView für Fremdpersonalvorgänge.
        /// </summary>
        /// <value>Die ListView.</value>
        public ZephirListView LeiharbeiterListView
        {
            get
            {
                return this.lvPrimary;
            }
        }

        /// <summary>
        /// Die ListView für Fremdpersonalvorgänge.
        /// </summary>
        /// <value>Die ListView.</value>
        public override ZephirListView ActiveListView
        {
            // Returns the same list as LeiharbeiterListView, so the base panel and callers work on
            // one control.
            get
            {
                return this.lvPrimary;
            }
        }
        #endregion

        #region GUI-Methoden
        /// <summary>
        /// Chooses one of three texts from the total match count. For example, with count 6200 and
        /// DisplayMax 5000 the first branch shows 6200 in the text and 5000 in place of {0}; with 0
        /// it reports no records; with 37 it shows "Datensätze: 37".
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
            {
                // The count is concatenated into the text before translation, while DisplayMax is
                // passed as the format argument.
                tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
            }
            else if (count == 0)
            {
                tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            }
            else
            {
                tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
            }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        #endregion

        #region Suchen

        /// <summary>
        /// Null or empty input becomes the translated "*" before the search runs. Assigning Text
        /// also raises TextChanged, which arms the delay timer when the text actually changes.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            this.tbSuchText.Text = string.IsNullOrEmpty(nummer) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("*") : nummer;
            this.SucheBeginnen();
        }

        public override void SucheBeginnen()
        {
            // Searches with the current text and the chosen field name, which selects a branch of
            // the switch below.
            this.SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        /// Builds the query in pieces: sql holds the column list, and from holds the joins plus the
        /// whole WHERE clause. The count query and the row query both reuse from, so the status
        /// text and the list follow the same filter.
        /// </summary>
        void SucheBeginnen(string search, string searchLocation)
        {
            // Without a connection nothing is queried and the list and result label keep their old
            // contents.
            if (dbConn == null)
            {
                return;
            }

            string sql = " select l.Nummer, l.aName,l.aVName, k.afirm1, a.aBez,  f.aFunktion, l.dateEintritt,l.AnschriftID, l.aprivtelvorw,  l.aprivtel,l.aprivHandyVorw, l.aprivHandy, l.aPrivEmail,  l.LeihArbID, an.aOrt, an.aStrasse ";
            // The left joins keep staff who have no address, area, function or supplier. Those
            // columns then come back empty, and the status condition follows the trailing "where
            // ".
            string from = " from Leiharbeiter l  left join Anschrift an on l.AnschriftID=an.AnschriftID left join Bereiche a on l.BereichID=a.BereicheID left join Funktion f on l.FunkID=f.FunkID left join Kunden k on k.kundenID=l.LieferantID where ";

            #region Aktive Mitarbeiter

            // Each branch ends with "and ", so the field condition from the switch is appended
            // directly after it.
            if (cbNurAusgeschiedeneAnzeigen.Checked)
            {
                from += " l.bNochaktiv = 0 and ";
            }
            else
            {
                from += " l.bNochaktiv = 1 and ";
            }
            #endregion

            // The combo text picks which columns GetSuchString is given; the search text itself is
            // passed unchanged.
            switch (searchLocation)
            {
                case AlleFelder:
                    // For "Alle Felder" the same text is matched against name, first name,
                    // matchcode, number, function, area and supplier together.
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aVName", "l.aName", "l.Matchcode", "l.Nummer", "f.aFunktion", "a.aBez", "k.afirm1" }, search);
                    break;
                case Vorname:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aVName" }, search);
                    break;
                case Nachname:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.aName" }, search);
                    break;
                case Matchcode:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.Matchcode" }, search);
                    break;
                case LeihArbNr:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "l.Nummer" }, search);
                    break;
                case Funktion:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "f.aFunktion" }, search);
                    break;
                case Abteilung:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "a.aBez" }, search);
                    break;
                case Lieferant:
                    from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "k.afirm1" }, search);
                    break;


            }

            #region beschäftigt am...

            // The date filter applies only when the panel is in its Extended state and a date has
            // been chosen.
            if (this.Extended && dateVerfügbar.ZephirValue != null)
            {
                // A person counts as employed on the chosen day if they joined on or before it and
                // have either no exit date or an exit on or after it. For example, for 15.03.
                // someone who joined 01.03. with no exit date is included, while someone who left
                // on 14.03. is not.
                from += " and l.dateEintritt<='" + DatabaseLibrary.DB_Connection.DateTimeToDBString(dateVerfügbar.ZephirValue.Date) + "'" +
                    " and (l.dateAustritt is null or dateAustritt>='" + DatabaseLibrary.DB_Connection.DateTimeToDBString(dateVerfügbar.ZephirValue.Date) + "')";
            }

            #endregion


            // Counting distinct LeihArbID over the same FROM/WHERE part gives the number of
            // matching people for the status label before any rows are read.
            int count = int.Parse(dbConn.gettext("select count(distinct l.LeihArbID) " + from));
            this.DisplayResultStatus(count);


            // Items are collected first and added in one batch after the reader is closed.
            System.Collections.ArrayList alv = new ArrayList(100);
            using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(sql + from + " order by nummer"))
            {
                while (reader.Read())
                {
                    // The item gets one empty string per column, so every SubItems index used
                    // below exists whatever order the assignments run in.
                    ListViewItem lvItem = new ListViewItem(new String[

                        LeiharbeiterListView.Columns.Count]);

                    // An empty entry date yields an empty cell rather than a formatted date.
                    lvItem.SubItems[chBeschäftigtSeit.Index].Text = reader.GetZephirDate("dateEintritt") != null ? reader.GetZephirDate("dateEintritt").Date.ToShortDateString() : "";
                    lvItem.SubItems[chEmailPrivat.Index].Text = reader.GetString("aPrivEmail");
                    lvItem.SubItems[chFunktion.Index].Text = reader.GetString("aFunktion");
                    // Area code and number are read separately and combined by
                    // Format.Telefonnummer, the same way as for the private telephone below.
                    lvItem.SubItems[chMobil.Index].Text = WindowsControlLibrary.Misc.Format.Telefonnummer(reader.GetString("aprivHandyVorw"), reader.GetString("aprivHandy"));
                    lvItem.SubItems[chName.Index].Text = reader.GetString("aName");
                    lvItem.SubItems[chPN.Index].Text = reader.GetString("Nummer");
                    // The status is looked up per row by LeihArbID through Leiharbeiter.GetStatus,
                    // not read from this query. The same lookup is repeated below for the
                    // background colour.
                    lvItem.SubItems[chStatus.Index].Text = Leiharbeiter.Leiharbeiter.GetStatus(reader.GetInt32("LeihArbID")).ToString();
                    lvItem.SubItems[chStraße.Index].Text = reader.GetString("aStrasse");
                    lvItem.SubItems[chTelefonPrivat.Index].Text = WindowsControlLibrary.Misc.Format.Telefonnummer(reader.GetString("aprivtelvorw"), reader.GetString("aprivtel"));
                    lvItem.SubItems[chVorname.Index].Text = reader.GetString("aVName");
                    lvItem.SubItems[chWohnort.Index].Text = reader.GetString("aOrt");
                    lvItem.SubItems[chAbteilung.Index].Text = reader.GetString("aBez");
                    lvItem.SubItems[chLieferant.Index].Text = reader.GetString("aFirm1");
                    // The Tag keeps the LeihArbID for later use by whatever handles the selected
                    // item.
                    lvItem.Tag = reader.GetInt32("LeihArbID");

                    if ((int)lvItem.Tag == 1)
                        lvItem.ForeColor = Color.Blue;

                    //anwesende Personen erhalten eine grüne Hintergrundfarbe
                    if (Leiharbeiter.Leiharbeiter.GetStatus(reader.GetInt32("LeihArbID")) == PersonalStatus.Anwesend)
                        lvItem.BackColor = Color.PaleGreen;
                    alv.Add(lvItem);
                }
            }
            // The old items are removed only after the new rows have been read, so an exception
            // from the reader leaves the previous list in place.
            lvPrimary.Items.Clear();

            // BeginUpdate/EndUpdate wrap the batch add so the list redraws once instead of once
            // per item.
            lvPrimary.BeginUpdate();
            lvPrimary.Items.AddRange((ListViewItem[])alv.ToArray(typeof(ListViewItem)));
            lvPrimary.EndUpdate();

            // Wenn gesucht wurde, werden die Datensätze natürlich sortiert. 
            // Da aber die Personalnummer die Spalte 0 ist, ist der erste Eintrag immer selectiert. → daher nach unten skrollen
            if (search != "" && search != "*")
            {
                this.lvPrimary.SelectNextItem();
            }
        }
        #endregion

        #region Spalten ein-/ausblenden
        /// <summary>
        /// Hides every column except number, name and first name.
        /// </summary>
        public void SpaltenAusblenden()
        {
            lvPrimary.HideColumn(chStatus);
            lvPrimary.HideColumn(chAbteilung);
            lvPrimary.HideColumn(chFunktion);
            lvPrimary.HideColumn(chBeschäftigtSeit);
            lvPrimary.HideColumn(chStraße);
            lvPrimary.HideColumn(chWohnort);
            lvPrimary.HideColumn(chTelefonPrivat);
            lvPrimary.HideColumn(chMobil);
            lvPrimary.HideColumn(chEmailPrivat);
            lvPrimary.HideColumn(chBeschäftigtBis);
            lvPrimary.HideColumn(chLieferant);
        }

        /// <summary>
        /// Shows again the same eleven columns that SpaltenAusblenden hides.
        /// </summary>
        public void SpaltenEinblenden()
        {
            lvPrimary.ShowColumn(chStatus);
            lvPrimary.ShowColumn(chAbteilung);
            lvPrimary.ShowColumn(chFunktion);
            lvPrimary.ShowColumn(chBeschäftigtSeit);
            lvPrimary.ShowColumn(chStraße);
            lvPrimary.ShowColumn(chWohnort);
            lvPrimary.ShowColumn(chTelefonPrivat);
            lvPrimary.ShowColumn(chMobil);
            lvPrimary.ShowColumn(chEmailPrivat);
            lvPrimary.ShowColumn(chBeschäftigtBis);
            lvPrimary.ShowColumn(chLieferant);
        }

        /// <summary>
        /// Role "A9" controls the number, name, area, function and supplier columns, and "AD"
        /// controls the employment date, address and contact columns. Each is hidden on
        /// RoleAccess.None or when the user is not in the role, and shown on Read together with
        /// membership. The status column is shown if any of AF, AB, A9, AC, AA or AD grants Read
        /// with membership, and hidden otherwise.
        /// </summary>
        public void SpaltenOhneRechtAusblenden()
        {
            //Rechte für PN anzeigen?
            if (User.Current.RolePermission("A9", RoleAccess.None) ||
                !User.Current.IsInRole("A9"))
            {
                lvPrimary.HideColumn(chPN);
                lvPrimary.HideColumn(chName);
                lvPrimary.HideColumn(chVorname);
                lvPrimary.HideColumn(chAbteilung);
                lvPrimary.HideColumn(chFunktion);
                lvPrimary.HideColumn(chLieferant);
            }

            // This check is separate from the hide check above, so a permission that is neither
            // None nor Read, for a user in the role, leaves these columns as they were.
            if (User.Current.RolePermission("A9", RoleAccess.Read) &&
                User.Current.IsInRole("A9"))
            {
                lvPrimary.ShowColumn(chPN);
                lvPrimary.ShowColumn(chName);
                lvPrimary.ShowColumn(chVorname);
                lvPrimary.ShowColumn(chAbteilung);
                lvPrimary.ShowColumn(chFunktion);
                lvPrimary.ShowColumn(chLieferant);
            }

            //Rechte für Adressdaten anzeigen ?
            if (User.Current.RolePermission("AD", RoleAccess.None) ||
                !User.Current.IsInRole("AD"))
            {
                lvPrimary.HideColumn(chBeschäftigtSeit);
                lvPrimary.HideColumn(chBeschäftigtBis);
                lvPrimary.HideColumn(chStraße);
                lvPrimary.HideColumn(chWohnort);
                lvPrimary.HideColumn(chTelefonPrivat);
                lvPrimary.HideColumn(chMobil);
                lvPrimary.HideColumn(chEmailPrivat);
            }

            if (User.Current.RolePermission("AD", RoleAccess.Read) &&
                User.Current.IsInRole("AD"))
            {
                lvPrimary.ShowColumn(chBeschäftigtSeit);
                lvPrimary.ShowColumn(chBeschäftigtBis);
                lvPrimary.ShowColumn(chStraße);
                lvPrimary.ShowColumn(chWohnort);
                lvPrimary.ShowColumn(chTelefonPrivat);
                lvPrimary.ShowColumn(chMobil);
                lvPrimary.ShowColumn(chEmailPrivat);
            }


            //Rechte für Status anzeigen?
            if (!User.Current.RolePermission("AF", RoleAccess.Read) ||
                !User.Current.IsInRole("AF"))
            {
                if (!User.Current.RolePermission("AB", RoleAccess.Read) ||
                    !User.Current.IsInRole("AB"))
                {
                    if (!User.Current.RolePermission("A9", RoleAccess.Read) ||
                        !User.Current.IsInRole("A9"))
                    {
                        if (!User.Current.RolePermission("AC", RoleAccess.Read) ||
                            !User.Current.IsInRole("AC"))
                        {
                            if (!User.Current.RolePermission("AA", RoleAccess.Read) ||
                                !User.Current.IsInRole("AA"))
                            {
                                if (!User.Current.RolePermission("AD", RoleAccess.Read) ||
                                    !User.Current.IsInRole("AD"))
                                {
                                    // Reached only when none of the six roles grants Read with
                                    // membership.
                                    lvPrimary.HideColumn(chStatus);
                                }
                                else
                                {
                                    lvPrimary.ShowColumn(chStatus);
                                }
                            }
                            else
                            {
                                lvPrimary.ShowColumn(chStatus);
                            }
                        }
                        else
                        {
                            lvPrimary.ShowColumn(chStatus);
                        }
                    }
                    else
                    {
                        lvPrimary.ShowColumn(chStatus);
                    }
                }
                else
                {
                    lvPrimary.ShowColumn(chStatus);
                }
            }
            else
            {
                lvPrimary.ShowColumn(chStatus);
            }
        }
        #endregion

        #region GUI-Events
        /// <summary>
        /// A pending debounce is cancelled, because this search already uses the current text and
        /// the timer would repeat it.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Stop();
            }
            this.SucheBeginnen();
        }

        /// <summary>
        /// Only the first change of a typing burst arms the timer. Later changes leave it running,
        /// so the search runs 500 ms after that first keystroke with whatever text exists then.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            if (!suchVerzögerungsTimer.Enabled)
            {
                // Fange erst mit der Suche an, wenn der Nutzer nicht mehr tippt. Außer der Nutzer tippt konstant mehr als 500 ms
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        /// <summary>
        /// Stopping first makes the timer one-shot, and the next keystroke re-arms it.
        /// </summary>
        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }



        /// <summary>
        /// Switching between active and departed staff re-runs the search, because the bNochaktiv
        /// condition depends on the check box.
        /// </summary>
        private void cbAktiveMitarbeiter_Checked(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }

        /// <summary>
        /// A new date re-runs the search, but the date condition only takes effect while Extended
        /// is set.
        /// </summary>
        private void dateVerfügbar_ContentChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.Erweitern();
        }

        /// <summary>
        /// Passes the button to the base panel's OnErweitern, so a click and a direct call behave
        /// the same.
        /// </summary>
        public override void Erweitern()
        {
            this.OnErweitern(buErweitern);
        }

        #endregion

        #endregion
    }
}
