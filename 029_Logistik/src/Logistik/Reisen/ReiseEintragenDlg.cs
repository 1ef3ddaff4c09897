/*
 * Lets the user review and adjust the departure and arrival times of each leg of a stored trip,
 * and choose its driver and usage category. The constructor loads the trip's legs from the
 * database into the list view in sequence order, with a stay row between consecutive legs, so even
 * rows are legs and odd rows are stays. ZeitenInit then works out all times backwards from the
 * current time. Double-click or F4 switches edit mode on and off: it embeds pickers in the rows,
 * and their Leave handlers call ZeitenUpdate to shift every later leg. When the dialog closes with
 * OK, the driver choice is checked, edits are written back, and the legs, driver and category are
 * exposed through public members for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using PersonalModul;

using WindowsControlLibrary.Strukturen;
using PersonalModul.Leiharbeiter;

namespace Logistik.Reisen
{
    /// <summary>
    /// Zusammenfassung für ReiseEintragen.
    /// </summary>
    public class ReiseEintragenDlg : ZephirDialog
    {
        private Logistik.Tools.ListviewControl lvReise;
        private System.Windows.Forms.ColumnHeader chStartOrt;
        private System.Windows.Forms.ColumnHeader chStartPLZ;
        private System.Windows.Forms.ColumnHeader chAbfahrt;
        private System.Windows.Forms.ColumnHeader chFahrtzeit;
        private System.Windows.Forms.ColumnHeader chAnkunft;
        private System.Windows.Forms.ColumnHeader chZielOrt;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Stay time for each gap between legs: the trip's total surcharge divided evenly over the
        /// gaps, set in ListViewFüllen.
        /// </summary>
        private System.TimeSpan aufschlag;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chZielPLZ;
        private Reise reise;
        /// <summary>
        /// True while pickers are embedded in the list view; each call to Bearbeiten flips it.
        /// </summary>
        private bool editiermodus = false;
        /// <summary>
        /// These public results are set only in ReiseEintragen_Closing on an OK close; the
        /// constructor parameters with the same names only preselect the pickers.
        /// </summary>
        public bool Fremdfahrerausgewählt = false;
        public int FremdFahrerID = 0;
        public int NichtFremdFahrerID;
        private int reiseID;
        public int StukturID = 0;
        public string FahrerNachname;
        public string FahrerVorname;
        public string Pfad;
        private ZephirCheckBox chFremdpersonal;
        private ZephirLabel laFahrer;
        private PersonalPicker pickerPersonal;
        private LeiharbeiterPicker pickerFremd;
        private ZephirLabel laKategorie;
        private StrukturenPicker pickKategorie;

        /// <summary>
        /// Read at field initialisation, before the constructor body runs; it is null when no user
        /// is logged in, and ListViewFüllen queries through it.
        /// </summary>
        private DB_Connection dbConn = User.Current != null ? User.Current.Datenbankverbindung : null;

        /// <summary>
        /// A driver ID of -1 leaves the matching picker without preselection; KategorieID
        /// preselects a node of the usage-category tree.
        /// </summary>
        public ReiseEintragenDlg( Reise Reise, int FremdFahrerID, int NichtFremdFahrerID, int KategorieID )
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            // Without a current user the dialog stays empty: no trip is stored and nothing is
            // loaded, since dbConn is null as well.
            if ( User.Current == null )
                return;
            reise = Reise;
            reiseID = reise.ID;
            if ( NichtFremdFahrerID != -1 )
                pickerPersonal.PersID = NichtFremdFahrerID;

            if ( FremdFahrerID != -1 )
            {
                pickerFremd.LeihArbID = FremdFahrerID;
            }

            pickKategorie.StrukturTyp = StrukturTyp.Nutzungskategorien;
            pickKategorie.User = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            pickKategorie.StrukturenID = KategorieID;

            // Must run after reiseID is set, because the query filters by it.
            ListViewFüllen();
        }

        /// <summary>
        /// Filled with one ReiseFahrt per leg row when the dialog closes with OK; otherwise it
        /// stays empty.
        /// </summary>
        public List<ReiseFahrt> ReiseFahrten { get { return reiseFahrten; } }
        List<ReiseFahrt> reiseFahrten = new List<ReiseFahrt>();

        /// <summary>
        /// Switches edit mode on or off. Entering it embeds date-time pickers over the departure
        /// and arrival cells of each leg row (even index), and a time picker over the duration cell
        /// of each stay row (odd index). Each picker's Tag holds its row index, which the Leave
        /// handlers use to find the row. Leaving it copies picker values back into the cell texts,
        /// which ReiseEintragen_Closing reads, then removes the pickers.
        /// </summary>
        private void Bearbeiten()
        {
            editiermodus = !editiermodus;
            if ( editiermodus )
            {
                this.Cursor = Cursors.WaitCursor;
                for ( Int32 i = 0; i < lvReise.Items.Count; i++ )
                {
                    if ( i % 2 == 0 )
                    {
                        ZephirDateTimePicker dtp = new ZephirDateTimePicker();
                        dtp.ZephirValue = Convert.ToDateTime( lvReise.Items[i].SubItems[chAbfahrt.Index].Text );
                        dtp.Tag = i;
                        dtp.Leave += new EventHandler( dtpAbfahrt_Leave );
                        lvReise.AddEmbeddedControl( dtp, chAbfahrt.Index, i );

                        ZephirDateTimePicker dto = new ZephirDateTimePicker();
                        dto.ZephirValue = Convert.ToDateTime( lvReise.Items[i].SubItems[chAnkunft.Index].Text );
                        dto.Tag = i;
                        dto.Leave += new EventHandler( dtpAnkunft_Leave );
                        lvReise.AddEmbeddedControl( dto, chAnkunft.Index, i );
                    }
                    else
                    {
                        ZephirTimePicker dtp = new ZephirTimePicker();
                        dtp.Text = lvReise.Items[i].SubItems[chFahrtzeit.Index].Text;
                        dtp.Tag = i;
                        dtp.Leave += new EventHandler( tp_Leave );
                        lvReise.AddEmbeddedControl( dtp, chFahrtzeit.Index, i );
                    }
                }
                this.Cursor = Cursors.Default;
            }
            else
            {
                for ( Int32 i = 0; i < lvReise.Items.Count; i++ )
                {
                    if ( i % 2 == 0 )
                    {
                        ZephirDateTimePicker dtp = (lvReise.GetEmbeddedControl( chAbfahrt.Index, i ) as ZephirDateTimePicker);
                        // A picker without a value leaves the cell text unchanged.
                        if ( dtp.ZephirValue != null )
                            lvReise.Items[i].SubItems[chAbfahrt.Index].Text = dtp.ZephirValue.ToString();

                        ZephirDateTimePicker dtp2 = (lvReise.GetEmbeddedControl( chAnkunft.Index, i ) as ZephirDateTimePicker);
                        if ( dtp2.ZephirValue != null )
                            lvReise.Items[i].SubItems[chAnkunft.Index].Text = dtp2.ZephirValue.ToString();
                    }
                    else
                    {
                        ZephirTimePicker dtp = (lvReise.GetEmbeddedControl( chFahrtzeit.Index, i ) as ZephirTimePicker);
                        lvReise.Items[i].SubItems[chFahrtzeit.Index].Text = dtp.Text;
                    }
                }
                // Removed only after all values are copied back, because GetEmbeddedControl above
                // still needs the pickers.
                lvReise.RemoveAllControls();
            }
            lvReise.Refresh();
        }

        /// <summary>
        /// Loads the trip's legs ordered by Sequence and adds one leg row per record. Departure and
        /// arrival cells start empty and are filled by ZeitenInit from the duration cells. Each leg
        /// row's Tag holds its FahrtenbuchReiseZuordnungID, which ReiseEintragen_Closing passes to
        /// ReiseFahrt.
        /// </summary>
        private void ListViewFüllen()
        {
            string sql = @"SELECT av.aOrt as vonort, an.aOrt as nachort, av.aPLZ AS vonplz,  an.aPLZ as nachplz, time(r.datetimeAufschlag) AS Aufschlag, rz.datetimeFahrtzeit,
                            rz.FahrtenbuchReiseZuordnungID FROM fahrtenbuchreisezuordnung rz 
                            LEFT JOIN fahrtenbuchreise r ON r.ReiseID = rz.ReiseID
                            LEFT JOIN anschrift av ON av.AnschriftID = rz.AnschriftVonID
                            LEFT JOIN anschrift an ON an.AnschriftID = rz.AnschriftNachID
                            WHERE r.ReiseID = " + reiseID.ToString() + " ORDER BY Sequence ASC";
            
            // Stays zero when the query returns no rows; the list then stays empty too.
            aufschlag = new TimeSpan( 0 );

            int i = 0;
            using ( var reader = dbConn.getResultReaderEx( sql ) )
            {
                while ( reader.Read() )
                {
                    if ( i == 0 )
                    {
                        // Aufschlag auswerten
                        aufschlag = reader.GetDateTime( "Aufschlag" ).TimeOfDay;
                        if ( reader.Rows > 1 )
                        {
                            // Spreads the total over the gaps between legs: a total of 00:45 with
                            // 4 legs gives 3 gaps of 00:15 each. With a single leg there is no gap
                            // and no division.
                            aufschlag = new TimeSpan( aufschlag.Ticks / ( reader.Rows - 1 ) );
                        }
                    }

                    ListViewItem eintrag = new ListViewItem( new string[lvReise.Columns.Count] );
                    eintrag.SubItems[chAbfahrt.Index].Text = "";
                    eintrag.SubItems[chAnkunft.Index].Text = "";
                    // The duration is stored as the time-of-day part of a DateTime and written
                    // with the long time pattern; ZeitenInit parses this text back into a
                    // TimeSpan.
                    eintrag.SubItems[chFahrtzeit.Index].Text = reader.GetDateTime( "datetimeFahrtzeit" ).ToString( "T" );
                    eintrag.SubItems[chStartOrt.Index].Text = reader.GetString( "vonort" );
                    eintrag.SubItems[chStartPLZ.Index].Text = reader.GetString( "vonplz" );
                    eintrag.SubItems[chZielOrt.Index].Text = reader.GetString( "nachort" );
                    eintrag.SubItems[chZielPLZ.Index].Text = reader.GetString( "nachplz" );
                    int tag = reader.GetInt32( "FahrtenbuchReiseZuordnungID" );
                    eintrag.Tag = tag;

                    lvReise.Items.Add( eintrag );

                    // Aufenthalt eintragen
                    if ( i + 1 != reader.Rows )
                    {
                        // A stay row follows every leg except the last, keeping legs on even and
                        // stays on odd indices, which every other method relies on.
                        ListViewItem aufenthaltEintrag = new ListViewItem( new string[lvReise.Columns.Count] );
                        aufenthaltEintrag.SubItems[chAbfahrt.Index].Text = Sprachtools.Translate( "Aufenthalt  :" );
                        aufenthaltEintrag.BackColor = Color.FromArgb( 245, 245, 245 );
                        // Formats the stay as hh:mm with two-digit padding, so 15 minutes becomes
                        // 00:15; only the Hours and Minutes parts are used.
                        string zeit = aufschlag.Hours > 9 ? aufschlag.Hours.ToString() + ":" : "0" + aufschlag.Hours.ToString() + ":";
                        zeit += aufschlag.Minutes > 9 ? aufschlag.Minutes.ToString() : "0" + aufschlag.Minutes.ToString();
                        aufenthaltEintrag.SubItems[chFahrtzeit.Index].Text = zeit;
                        lvReise.Items.Add( aufenthaltEintrag );
                    }
                    i++;
                }
            }
            // Times can only be derived once all rows, stay rows included, exist.
            ZeitenInit();
        }

        /// <summary>
        /// Works out times backwards from the last leg, which gets the current time as its arrival.
        /// Each leg's departure is its arrival minus its duration, and an earlier leg's arrival is
        /// the next leg's departure minus the stay between them. Walking from the end is needed
        /// because each leg reads the departure of row i + 2, which is already filled. Example: now
        /// 14:00 and a last duration of 01:30 give 12:30–14:00; a stay of 00:15 and an earlier
        /// duration of 02:00 give 10:15–12:15.
        /// </summary>
        private void ZeitenInit()
        {
            for ( Int32 i = lvReise.Items.Count - 1; i >= 0; i-- )
            {
                if ( i % 2 == 0 )
                {
                    DateTime d = new DateTime();
                    DateTime dn = new DateTime();
                    // Fahrzeit in Tick umrechnen
                    TimeSpan ticks = TimeSpan.Parse( lvReise.Items[i].SubItems[chFahrtzeit.Index].Text );
                    if ( i != lvReise.Items.Count - 1 ) // Aufenthalte rechnen
                    {
                        d = Convert.ToDateTime( lvReise.Items[i + 2].SubItems[chAbfahrt.Index].Text );
                        // The stay text is parsed as a clock time; only its hour, minute and
                        // second are used as the span.
                        dn = Convert.ToDateTime( lvReise.Items[i + 1].SubItems[chFahrtzeit.Index].Text );
                        TimeSpan spanfür24std = new TimeSpan( 0, dn.Hour, dn.Minute, dn.Second, 0 );
                        lvReise.Items[i].SubItems[chAnkunft.Index].Text = d.Subtract( spanfür24std ).ToString();
                    }
                    else // letzter Eintrag: bekommt aktuelle Systemzeit
                    {
                        lvReise.Items[i].SubItems[chAnkunft.Index].Text = DateTime.Now.ToString();
                        d = DateTime.Now;
                    }

                    // Reads the arrival back from the cell text in both branches, so the departure
                    // is computed from the same value that is shown.
                    d = Convert.ToDateTime( lvReise.Items[i].SubItems[chAnkunft.Index].Text );
                    lvReise.Items[i].SubItems[chAbfahrt.Index].Text = d.Subtract( ticks ).ToString();
                }
            }
        }

        /// <summary>
        /// Tells ZeitenUpdate whether a departure changed, which also moves that row's arrival, or
        /// only an arrival or stay changed, which moves later rows only.
        /// </summary>
        enum Typ
        {
            Abfahrt,
            Ankunft,
        };
        /// <summary>
        /// Works on the embedded pickers, so it only runs in edit mode. For Typ.Abfahrt, the edited
        /// row's arrival becomes Neuzeit plus the row's duration; Neuzeit is not read otherwise.
        /// Then each later leg row is moved to depart when the leg two rows above arrives plus the
        /// stay between them, keeping its own length. Each iteration reads the row updated in the
        /// one before, so a change carries on to the end.
        /// </summary>
        private void ZeitenUpdate( Int32 Item, DateTime Neuzeit, Typ Typ )
        {
            if ( Typ == Typ.Abfahrt )
            {
                DateTime striptimes = Convert.ToDateTime( lvReise.Items[Item].SubItems[chFahrtzeit.Index].Text );
                TimeSpan spanfür25std = new TimeSpan( 0, striptimes.Hour, striptimes.Minute, striptimes.Second, 0 );
                ( lvReise.GetEmbeddedControl( chAnkunft.Index, Item ) as ZephirDateTimePicker ).ZephirValue = Neuzeit.Add( spanfür25std );
            }
            for ( int i = Item + 1; i < lvReise.Items.Count; i++ )
            {
                if ( i % 2 == 0 )
                {
                    // Despite the names, ankunft is the departure picker and abfahrt the arrival
                    // picker of row i.
                    ZephirDateTimePicker ankunft = (lvReise.GetEmbeddedControl( chAbfahrt.Index, i ) as ZephirDateTimePicker);
                    ZephirDateTimePicker abfahrt = (lvReise.GetEmbeddedControl( chAnkunft.Index, i ) as ZephirDateTimePicker);

                    // A leg with an empty picker is skipped and not shifted.
                    if ( ankunft.ZephirValue != null && abfahrt.ZephirValue != null )
                    {
                        // The leg's current length, kept when it is moved. Example: a leg at
                        // 12:30–14:00 (01:30), after the previous arrival changed to 11:00 with a
                        // stay of 00:15, becomes 11:15–12:45.
                        TimeSpan dif = abfahrt.ZephirValue.Date - ankunft.ZephirValue.Date;


                        ZephirDateTimePicker abfahrtVorher = (lvReise.GetEmbeddedControl( chAnkunft.Index, i - 2 ) as ZephirDateTimePicker);
                        ZephirTimePicker fahrzeit = (lvReise.GetEmbeddedControl( chFahrtzeit.Index, i - 1 ) as ZephirTimePicker);
                        ankunft.ZephirValue = abfahrtVorher.ZephirValue.Date.Add( fahrzeit.TimeSpan );
                        abfahrt.ZephirValue = ankunft.ZephirValue.Date.Add( dif );
                    }
                }
            }
        }

        /// <summary>
        /// Swaps which driver picker is visible and places the shown one at the hidden one's
        /// position; in both directions the temp-staff picker's selection is reset to 0.
        /// ReiseEintragen_Closing uses the checkbox state to decide which picker must hold a valid
        /// ID.
        /// </summary>
        private void chFremdpersonal_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( pickerPersonal.Visible == true )
            {
                pickerPersonal.Visible = false;
                pickerFremd.Visible = true;
                pickerFremd.DatensatzID = 0;
                pickerFremd.Location = pickerPersonal.Location;
                return;
            }
            if ( pickerFremd.Visible == true )
            {
                pickerFremd.Visible = false;
                pickerPersonal.Visible = true;
                pickerFremd.DatensatzID = 0;
                pickerPersonal.Location = pickerFremd.Location;
            }
        }

        /// <summary>
        /// After a departure is edited, the row's arrival is recomputed from its duration and all
        /// later legs are shifted.
        /// </summary>
        private void dtpAbfahrt_Leave( object sender, EventArgs e )
        {
            if ( ( ( ZephirDateTimePicker )sender ).ZephirValue != null )
                ZeitenUpdate( ( int )( ( ZephirDateTimePicker )sender ).Tag, ( ( ZephirDateTimePicker )sender ).ZephirValue.Date, Typ.Abfahrt );
        }

        /// <summary>
        /// After an arrival is edited, the row's duration text is recomputed as arrival minus
        /// departure in hh:mm:00 (10:15 to 12:45 gives 02:30:00), and later legs are then shifted;
        /// the row's departure stays as it is. Nothing happens if either picker is empty.
        /// </summary>
        private void dtpAnkunft_Leave( object sender, EventArgs e )
        {
            var startdatum = ( lvReise.GetEmbeddedControl( chAnkunft.Index, ( int )( ( ZephirDateTimePicker )sender ).Tag ) as ZephirDateTimePicker );
            var enddatum = (lvReise.GetEmbeddedControl( chAbfahrt.Index, ( int )( ( ZephirDateTimePicker )sender ).Tag ) as ZephirDateTimePicker);
            if ( enddatum.ZephirValue != null && startdatum.ZephirValue != null )
            {
                string zeit = ( startdatum.ZephirValue.Date - enddatum.ZephirValue.Date ).Hours > 9 ? ( startdatum.ZephirValue.Date - enddatum.ZephirValue.Date ).Hours.ToString() + ":" : "0" + ( startdatum.ZephirValue.Date - enddatum.ZephirValue.Date ).Hours.ToString() + ":";
                zeit += ( startdatum.ZephirValue.Date - enddatum.ZephirValue.Date ).Minutes > 9 ? ( startdatum.ZephirValue.Date - enddatum.ZephirValue.Date ).Minutes.ToString() + ":00" : "0" + ( startdatum.ZephirValue.Date - enddatum.ZephirValue.Date ).Minutes.ToString() + ":00";
                lvReise.Items[( ( int )( ( ZephirDateTimePicker )sender ).Tag )].SubItems[chFahrtzeit.Index].Text = zeit;
                ZeitenUpdate( ( int )( ( ZephirDateTimePicker )sender ).Tag, ( ( ZephirDateTimePicker )sender ).ZephirValue.Date, Typ.Ankunft );
            }
        }

        private void lvReise_DoubleClick( object sender, EventArgs e )
        {
            Bearbeiten();
        }

        /// <summary>
        /// F4 switches edit mode like a double-click on the list; it returns false without calling
        /// the base handler.
        /// </summary>
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            if ( keyData == Keys.F4 )
            {
                Bearbeiten();
                return false;
            }
            return base.ProcessCmdKey( ref msg, keyData );
        }

        /// <summary>
        /// Only an OK close is checked and saved; any other result closes without filling the
        /// public results.
        /// </summary>
        private void ReiseEintragen_Closing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            if ( DialogResult == DialogResult.OK )
            {

                // The driver must come from the picker that matches the checkbox; otherwise
                // closing is cancelled and the dialog stays open.
                if ( ( chFremdpersonal.Checked && !DatensatzToolkit.IsValidID( pickerFremd.DatensatzID ) ) || ( !chFremdpersonal.Checked && !DatensatzToolkit.IsValidID( pickerPersonal.DatensatzID ) ) )
                {
                    MessageBox.Show( this, Sprachtools.Translate( "Es wurde kein Fahrer ausgewählt." ), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                    e.Cancel = true;
                    return;
                }

                // Leaving edit mode first copies picker values into the cell texts, which the save
                // loop below reads.
                if ( editiermodus )
                {
                    Bearbeiten();
                }
                // speichern
                for ( int i = 0; i < lvReise.Items.Count; i++ )
                {
                    if ( i % 2 == 0 )
                    {
                        // Only leg rows are saved; the Tag set in ListViewFüllen identifies the
                        // leg's assignment record.
                        ReiseFahrt rf = new ReiseFahrt( reise, Convert.ToInt32( lvReise.Items[i].Tag ) );
                        rf.Abfahrt = new ZephirDate( Convert.ToDateTime( lvReise.Items[i].SubItems[chAbfahrt.Index].Text ) );
                        rf.Ankunft = new ZephirDate( Convert.ToDateTime( lvReise.Items[i].SubItems[chAnkunft.Index].Text ) );
                        reiseFahrten.Add( rf );
                    }
                }
                // Both IDs are taken whatever the checkbox says; Fremdfahrerausgewählt tells the
                // caller which one applies, and the driver's name is taken from that picker.
                Fremdfahrerausgewählt = chFremdpersonal.Checked;
                FremdFahrerID = pickerFremd.DatensatzID;
                NichtFremdFahrerID = pickerPersonal.DatensatzID;
                if ( !Fremdfahrerausgewählt )
                {
                    FahrerNachname = pickerPersonal.Nachname;
                    FahrerVorname = pickerPersonal.Vorname;
                }
                else
                {
                    FahrerNachname = pickerFremd.Nachname;
                    FahrerVorname = pickerFremd.Vorname;
                }
                StukturID = pickKategorie.StrukturenID;
                Pfad = pickKategorie.tbPath.Text;
            }
            e.Cancel = false;
        }

        /// <summary>
        /// Runs when a stay time picker loses focus. If reading its value throws, focus returns to
        /// the picker and nothing is updated. Otherwise the later legs are shifted, starting with
        /// the leg row after this stay row.
        /// </summary>
        private void tp_Leave( object sender, EventArgs e )
        {
            try
            {
                Convert.ToDateTime( ( ( ZephirTimePicker )sender ).DateTime );
                ZeitenUpdate( ( int )( ( ZephirTimePicker )sender ).Tag, ( ( ZephirTimePicker )sender ).DateTime, Typ.Ankunft );
            }
            catch
            {
                ( ( ZephirTimePicker )sender ).Focus();
            }
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer's component container, which owns imageList1, before the base
            // class cleans up.
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvReise = new Logistik.Tools.ListviewControl();
            this.chStartOrt = new System.Windows.Forms.ColumnHeader();
            this.chStartPLZ = new System.Windows.Forms.ColumnHeader();
            this.chAbfahrt = new System.Windows.Forms.ColumnHeader();
            this.chFahrtzeit = new System.Windows.Forms.ColumnHeader();
            this.chAnkunft = new System.Windows.Forms.ColumnHeader();
            this.chZielOrt = new System.Windows.Forms.ColumnHeader();
            this.chZielPLZ = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.chFremdpersonal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laFahrer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.pickerPersonal = new PersonalModul.PersonalPicker();
            this.pickerFremd = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
            this.laKategorie = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.pickKategorie = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point( 756, 8 );
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point( 668, 8 );
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point( 0, 374 );
            this.buttonPanel.Size = new System.Drawing.Size( 842, 40 );
            // 
            // lvReise
            // 
            this.lvReise.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chStartOrt,
            this.chStartPLZ,
            this.chAbfahrt,
            this.chFahrtzeit,
            this.chAnkunft,
            this.chZielOrt,
            this.chZielPLZ} );
            this.lvReise.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvReise.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.lvReise.FullRowSelect = true;
            this.lvReise.GridLines = true;
            this.lvReise.Location = new System.Drawing.Point( 0, 0 );
            this.lvReise.Name = "lvReise";
            this.lvReise.Size = new System.Drawing.Size( 842, 312 );
            this.lvReise.SmallImageList = this.imageList1;
            this.lvReise.TabIndex = 1001;
            this.lvReise.UseCompatibleStateImageBehavior = false;
            this.lvReise.View = System.Windows.Forms.View.Details;
            this.lvReise.DoubleClick += new System.EventHandler( this.lvReise_DoubleClick );
            // 
            // chStartOrt
            // 
            this.chStartOrt.Text = "Startort";
            this.chStartOrt.Width = 186;
            // 
            // chStartPLZ
            // 
            this.chStartPLZ.Text = "Start PLZ";
            this.chStartPLZ.Width = 75;
            // 
            // chAbfahrt
            // 
            this.chAbfahrt.Text = "Abfahrt";
            this.chAbfahrt.Width = 120;
            // 
            // chFahrtzeit
            // 
            this.chFahrtzeit.Text = "Fahrtzeit";
            // 
            // chAnkunft
            // 
            this.chAnkunft.Text = "Ankunft";
            this.chAnkunft.Width = 120;
            // 
            // chZielOrt
            // 
            this.chZielOrt.Text = "Zielort";
            this.chZielOrt.Width = 186;
            // 
            // chZielPLZ
            // 
            this.chZielPLZ.Text = "Ziel PLZ";
            this.chZielPLZ.Width = 75;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size( 1, 21 );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // chFremdpersonal
            // 
            this.chFremdpersonal.Location = new System.Drawing.Point( 96, 316 );
            this.chFremdpersonal.Name = "chFremdpersonal";
            this.chFremdpersonal.Size = new System.Drawing.Size( 139, 20 );
            this.chFremdpersonal.TabIndex = 1006;
            this.chFremdpersonal.Text = "Fremdpersonal";
            this.chFremdpersonal.UseVisualStyleBackColor = true;
            this.chFremdpersonal.CheckedChanged += new System.EventHandler( this.chFremdpersonal_CheckedChanged );
            // 
            // laFahrer
            // 
            this.laFahrer.Location = new System.Drawing.Point( 5, 315 );
            this.laFahrer.Name = "laFahrer";
            this.laFahrer.Size = new System.Drawing.Size( 85, 23 );
            this.laFahrer.TabIndex = 1007;
            this.laFahrer.Text = "Fahrer";
            this.laFahrer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pickerPersonal
            // 
            this.pickerPersonal.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.pickerPersonal.BewerberAusblenden = false;
            this.pickerPersonal.Location = new System.Drawing.Point( 241, 316 );
            this.pickerPersonal.Mitarbeiter = null;
            this.pickerPersonal.Name = "pickerPersonal";
            this.pickerPersonal.Size = new System.Drawing.Size( 250, 21 );
            this.pickerPersonal.TabIndex = 1004;
            // 
            // pickerFremd
            // 
            this.pickerFremd.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.pickerFremd.Leiharbeiter = null;
            this.pickerFremd.Location = new System.Drawing.Point( 241, 315 );
            this.pickerFremd.Name = "pickerFremd";
            this.pickerFremd.Size = new System.Drawing.Size( 250, 21 );
            this.pickerFremd.TabIndex = 1005;
            this.pickerFremd.Visible = false;
            // 
            // laKategorie
            // 
            this.laKategorie.Location = new System.Drawing.Point( 5, 343 );
            this.laKategorie.Name = "laKategorie";
            this.laKategorie.Size = new System.Drawing.Size( 80, 23 );
            this.laKategorie.TabIndex = 1002;
            this.laKategorie.Text = "Kategorie";
            this.laKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pickKategorie
            // 
            this.pickKategorie.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.pickKategorie.Location = new System.Drawing.Point( 91, 343 );
            this.pickKategorie.Name = "pickKategorie";
            this.pickKategorie.Protected = false;
            this.pickKategorie.Size = new System.Drawing.Size( 400, 24 );
            this.pickKategorie.TabIndex = 1003;
            // 
            // ReiseEintragenDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
            this.ClientSize = new System.Drawing.Size( 842, 414 );
            this.Controls.Add( this.chFremdpersonal );
            this.Controls.Add( this.laFahrer );
            this.Controls.Add( this.pickerPersonal );
            this.Controls.Add( this.pickerFremd );
            this.Controls.Add( this.laKategorie );
            this.Controls.Add( this.pickKategorie );
            this.Controls.Add( this.lvReise );
            this.Name = "ReiseEintragenDlg";
            this.Text = "Reise eintragen";
            this.Closing += new System.ComponentModel.CancelEventHandler( this.ReiseEintragen_Closing );
            this.Controls.SetChildIndex( this.buttonPanel, 0 );
            this.Controls.SetChildIndex( this.lvReise, 0 );
            this.Controls.SetChildIndex( this.pickKategorie, 0 );
            this.Controls.SetChildIndex( this.laKategorie, 0 );
            this.Controls.SetChildIndex( this.pickerFremd, 0 );
            this.Controls.SetChildIndex( this.pickerPersonal, 0 );
            this.Controls.SetChildIndex( this.laFahrer, 0 );
            this.Controls.SetChildIndex( this.chFremdpersonal, 0 );
            this.buttonPanel.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion
    }
}
