/*
 * Shows permanent staff and contract workers as a checkable list and runs the year-end closing for
 * the ticked ones when the dialog closes with OK. The constructor builds both lists, either from
 * the number strings passed in or from the Jahresabschluss object's own lists, and MaskenLaden
 * then adds one row per person with the person object kept in the row's Tag. OnClosing reads those
 * Tags back and calls the matching JahresabschlussDurchführen overload row by row. It stops at the
 * first failure and reports the result. The two main buttons only set DialogResult, which closes a
 * modally shown form and so leads into OnClosing.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using FormularModul;
using FiBuModul;
using WindowsControlLibrary;

namespace PersonalModul
{
    public class JahresabschlussDialog : ZephirBaseDialog
    {
        /// <summary>
        /// Progress window for one closing run; it stays null until a run gets past the
        /// confirmation question.
        /// </summary>
        public StatusDialog statdialog;
        /// <summary>
        /// Performs the closing for each person and supplies the default lists when the constructor
        /// gets null.
        /// </summary>
        public Jahresabschluss jab;
        private int aktAbschlussJahr;
        /// <summary>
        /// Holds Personal objects; the constructor replaces it with jab's list when no numbers are
        /// passed.
        /// </summary>
        IList personalListe = new ArrayList();
        IList leiharbeiterliste = new ArrayList();
        private DB_Connection dbConn;
        User user;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buJahresabschluss;
        private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.ColumnHeader chCheck;
        private System.Windows.Forms.ColumnHeader chPersNr;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chAbteilung;
        private System.Windows.Forms.ColumnHeader chFunktion;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPersonal;
        private System.Windows.Forms.Button buAlleSelektieren;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSelekt;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDeselekt;
        private System.Windows.Forms.Button buAlleDeselektieren;
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// listeP and listeL hold person numbers as strings; a null list means every person jab
        /// knows of, while a non-numeric entry makes int.Parse throw a FormatException.
        /// </summary>
        public JahresabschlussDialog( User user, int aktAbschlJahr, IList listeP, IList listeL )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            lvPersonal.CheckBoxes = true;
            this.user = user;
            this.aktAbschlussJahr = aktAbschlJahr;
            // jab must exist before the lists are filled, because a null list falls back on jab's
            // lists.
            jab = new Jahresabschluss( user, aktAbschlJahr );
            dbConn = user.Datenbankverbindung;

            if( listeP != null )
            {
                // Example: listeP holding "12" and "40" yields two Personal objects built from the
                // numbers 12 and 40.
                foreach( string nr in listeP )
                    personalListe.Add( new Personal( int.Parse( nr ) ) );
            }
            else
            {
                personalListe = jab.personalliste;
            }
            if( listeL != null )
            {
                foreach( string nr in listeL )
                    this.leiharbeiterliste.Add( new Leiharbeiter( int.Parse( nr ) ) );
            }
            else
            {
                leiharbeiterliste = jab.leiharbeiterliste;
            }
            // Runs last, once both lists are final, since it reads both.
            MaskenLaden();
        }

        /// <summary>
        /// Staff rows are added before contract-worker rows, and each row's Tag holds the person
        /// object so OnClosing can choose the closing overload by type.
        /// </summary>
        private void MaskenLaden()
        {
            ListViewItem lvi;
            ListViewItem lvifp;

            if( personalListe.Count != 0 )
            {
                foreach( Personal p in personalListe )
                {
                    // Sizing the array to the column count gives the row one subitem per column,
                    // so indexing by each header's Index is valid; the first column stays empty
                    // for the checkbox.
                    string[] lvds = new string[lvPersonal.Columns.Count];

                    lvi = new ListViewItem( lvds );
                    lvi.Tag = p;
                    lvPersonal.Items.Add( lvi );

                    // Staff numbers get a "P" prefix and contract workers an "FP" prefix, so both
                    // kinds can share the number column.
                    lvi.SubItems[chPersNr.Index].Text = Sprachtools.Translate( "P {0}", p.Nummer.ToString() );
                    lvi.SubItems[chName.Index].Text = p.VollName;
                    lvi.SubItems[chAbteilung.Index].Text = p.Abteilung;
                    lvi.SubItems[chFunktion.Index].Text = p.Funktion;
                }
            }
            if( leiharbeiterliste.Count != 0 )
            {
                foreach( Leiharbeiter fp in leiharbeiterliste )
                {
                    string[] lvds = new string[lvPersonal.Columns.Count];

                    lvifp = new ListViewItem( lvds );
                    lvifp.Tag = fp;
                    lvPersonal.Items.Add( lvifp );

                    lvifp.SubItems[chPersNr.Index].Text = Sprachtools.Translate( "FP {0}", fp.Nummer.ToString() );
                    lvifp.SubItems[chName.Index].Text = fp.VollName;
                    lvifp.SubItems[chAbteilung.Index].Text = fp.Abteilung;
                    lvifp.SubItems[chFunktion.Index].Text = fp.Funktion;
                }
            }
        }


        /// <summary>
        /// Runs only when closing with OK. Any exception, including the one for no ticked row, is
        /// reported and cancels the close, so the dialog stays open with its ticks intact.
        /// </summary>
        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
        {
            base.OnClosing( e );

            if( this.DialogResult == DialogResult.OK )
            {
                try
                {
                    bool eins = false;
                    bool ok = true;
                    string ungeWirt = "";

                    // This pass only checks whether at least one row is ticked and stops at the
                    // first one found.
                    foreach( ListViewItem lvi in lvPersonal.Items )
                    {
                        if( lvi.Checked )
                        {
                            eins = true;
                            break;
                        }
                    }
                    if( !eins )
                    {
                        throw new ApplicationException( Sprachtools.Translate( "Bitte markieren Sie mindestens einen Mitarbeiter/Fremdmitarbeiter." ) );
                    }

                    // The default button is No, so pressing Enter does not start the closing;
                    // answering No closes the dialog as cancelled without processing anyone.
                    if( MessageBox.Show( Sprachtools.Translate( "Möchten Sie den Jahresabschluss für das Jahr {0} wirklich durchführen?", aktAbschlussJahr ), Sprachtools.Translate( "Achtung" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.No )
                    {
                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }

                    // The ticked rows are counted so the progress maximum can be sized: for
                    // example, 3 ticked rows set the maximum to 30.
                    int anzahl = 0;

                    foreach( ListViewItem lvi in lvPersonal.Items )
                    {
                        if( lvi.Checked )
                            anzahl++;
                    }

                    statdialog = new StatusDialog();
                    statdialog.MaximalWert( anzahl * 10 );
                    statdialog.Show();

                    // People are processed in list order. On the first failure the loop stops, so
                    // people before it are already closed and people after it are not. Unticked
                    // rows leave ok unchanged, and ok is still true at that point because a
                    // failure would already have ended the loop.
                    foreach( ListViewItem lvi in lvPersonal.Items )
                    {
                        if( lvi.Checked )
                        {
                            // The exact type comparison means a subclass of Personal or
                            // Leiharbeiter falls through to the branch that sets ok to false.
                            if( lvi.Tag.GetType() == typeof( Personal ) )
                            {
                                ok = jab.JahresabschlussDurchführen( (Personal)lvi.Tag );
                                statdialog.UpdateTextBox( "Personal: " + ( (Personal)lvi.Tag ).VollName );
                                statdialog.Schritt( anzahl );
                            }
                            else if( lvi.Tag.GetType() == typeof( Leiharbeiter ) )
                            {
                                ok = jab.JahresabschlussDurchführen( (Leiharbeiter)lvi.Tag );
                                statdialog.UpdateTextBox( "Fremdpersonal: " + ( (Leiharbeiter)lvi.Tag ).VollName );
                                statdialog.Schritt( anzahl );
                            }
                            else
                            {
                                ok = false;
                            }
                        }
                        // On failure, the person's name is kept for the error message and the loop
                        // ends; a Tag of any other type is reported as "-nicht definiert-".
                        if( !ok )
                        {
                            if( lvi.Tag.GetType() == typeof( Personal ) )
                            {
                                ungeWirt = ( (Personal)lvi.Tag ).VollName;
                                break;
                            }
                            else if( lvi.Tag.GetType() == typeof( Leiharbeiter ) )
                            {
                                ungeWirt = ( (Leiharbeiter)lvi.Tag ).VollName;
                                break;
                            }
                            else
                            {
                                ungeWirt = "-nicht definiert-";
                                break;
                            }
                        }
                    }
                    // The progress window is closed before any message box appears.
                    this.statdialog.Close();

                    if( ok )
                    {
                        MessageBox.Show( Sprachtools.Translate( "Der Jahresabschluss wurde für alle gewählten Mitarbeiter/Fremdmitarbeiter erfolgreich durchgeführt." ), Sprachtools.Translate( "Information" ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                        // Runs only after every ticked person succeeded, and passes January 1 of
                        // aktAbschlussJahr as the cut-off, and only with automatic deletion switched on.
                        if( PersonalEinrichtung.GetPersonalEinrichtung().automatischlöschen )
                            PersonalEinrichtung.Datenbanklöschen( new DateTime( aktAbschlussJahr, 1, 1 ), user );
                    }
                    else
                    {
                        // After a failed person the dialog still closes with OK, because only an
                        // exception sets e.Cancel.
                        MessageBox.Show( Sprachtools.Translate( "Es trat ein Fehler bei Mitarbeiter \"{0}\" auf.\nBitte überprüfen Sie dessen Eingaben.", ungeWirt ), Sprachtools.Translate( "Fehler" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                }
                catch( Exception f )
                {
                    // statdialog is still null when the exception comes before the progress window
                    // exists, for example when no row is ticked.
                    if( this.statdialog != null )
                        this.statdialog.Close();
                    ZephirEvents.Notification( f, Sprachtools.Translate( "Eingabefehler" ) );
                    // Cancelling the close keeps the dialog open so the user can change the ticks
                    // and try again.
                    e.Cancel = true;
                }
            }
        }

        private void buAbbrechen_Click( object sender, System.EventArgs e )
        {
            // buAbbrechen is also the form's CancelButton and carries DialogResult Cancel from the
            // designer, so Escape has the same effect.
            this.DialogResult = DialogResult.Cancel;
        }

        private void buJahresabschluss_Click( object sender, System.EventArgs e )
        {
            // Setting OK starts the close, and with it the closing run in OnClosing.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Selecting a row toggles its checkbox, so clicking anywhere in the row ticks or unticks
        /// that person; only the clicked (focused) row is toggled.
        /// </summary>
        private void lvPersonal_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            foreach( ListViewItem lvi in lvPersonal.SelectedItems )
            {
                if( lvi != lvPersonal.FocusedItem ) continue;
                lvi.Checked = !lvi.Checked;
            }
        }

        /// <summary>
        /// After every row is ticked, the select pair is swapped for the deselect pair. Both pairs
        /// sit at the same location, so only one is visible at a time.
        /// </summary>
        private void buAlleSelektieren_Click( object sender, System.EventArgs e )
        {
            foreach( ListViewItem lvi in lvPersonal.Items )
            {
                lvi.Checked = true;
            }
            buAlleDeselektieren.Visible = true;
            laDeselekt.Visible = true;

            buAlleSelektieren.Visible = false;
            laSelekt.Visible = false;
        }

        private void buAlleDeselektieren_Click( object sender, System.EventArgs e )
        {
            // This mirrors buAlleSelektieren_Click: every row is unticked and the select pair is
            // shown again.
            foreach( ListViewItem lvi in lvPersonal.Items )
            {
                lvi.Checked = false;
            }
            buAlleSelektieren.Visible = true;
            laSelekt.Visible = true;

            buAlleDeselektieren.Visible = false;
            laDeselekt.Visible = false;
        }

    #region Component Designer generierter Code
        /// <summary>
        /// components is only disposed when set, because InitializeComponent never assigns it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Erforderliche Methode zur Unterstützung des Designers. Der Inhalt der Prozedur kann nicht 
        /// geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( JahresabschlussDialog ) );
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buAlleDeselektieren = new System.Windows.Forms.Button();
            this.laDeselekt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laSelekt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buAlleSelektieren = new System.Windows.Forms.Button();
            this.lvPersonal = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chCheck = new System.Windows.Forms.ColumnHeader();
            this.chPersNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chAbteilung = new System.Windows.Forms.ColumnHeader();
            this.chFunktion = new System.Windows.Forms.ColumnHeader();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buJahresabschluss = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add( this.buAlleDeselektieren );
            this.groupBox1.Controls.Add( this.laDeselekt );
            this.groupBox1.Controls.Add( this.laSelekt );
            this.groupBox1.Controls.Add( this.buAlleSelektieren );
            this.groupBox1.Controls.Add( this.lvPersonal );
            this.groupBox1.Controls.Add( this.buAbbrechen );
            this.groupBox1.Controls.Add( this.buJahresabschluss );
            this.groupBox1.Location = new System.Drawing.Point( 0, 0 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 376, 480 );
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // buAlleDeselektieren
            // 
            this.buAlleDeselektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buAlleDeselektieren.Image = ( (System.Drawing.Image)( resources.GetObject( "buAlleDeselektieren.Image" ) ) );
            this.buAlleDeselektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buAlleDeselektieren.Location = new System.Drawing.Point( 8, 16 );
            this.buAlleDeselektieren.Name = "buAlleDeselektieren";
            this.buAlleDeselektieren.Size = new System.Drawing.Size( 24, 24 );
            this.buAlleDeselektieren.TabIndex = 15;
            this.buAlleDeselektieren.Visible = false;
            this.buAlleDeselektieren.Click += new System.EventHandler( this.buAlleDeselektieren_Click );
            // 
            // laDeselekt
            // 
            this.laDeselekt.Location = new System.Drawing.Point( 40, 24 );
            this.laDeselekt.Name = "laDeselekt";
            this.laDeselekt.Size = new System.Drawing.Size( 128, 16 );
            this.laDeselekt.TabIndex = 14;
            this.laDeselekt.Text = "Alle deselektieren";
            this.laDeselekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laDeselekt.Visible = false;
            // 
            // laSelekt
            // 
            this.laSelekt.Location = new System.Drawing.Point( 40, 24 );
            this.laSelekt.Name = "laSelekt";
            this.laSelekt.Size = new System.Drawing.Size( 88, 16 );
            this.laSelekt.TabIndex = 13;
            this.laSelekt.Text = "Alle selektieren";
            this.laSelekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAlleSelektieren
            // 
            this.buAlleSelektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buAlleSelektieren.Image = ( (System.Drawing.Image)( resources.GetObject( "buAlleSelektieren.Image" ) ) );
            this.buAlleSelektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buAlleSelektieren.Location = new System.Drawing.Point( 8, 16 );
            this.buAlleSelektieren.Name = "buAlleSelektieren";
            this.buAlleSelektieren.Size = new System.Drawing.Size( 24, 24 );
            this.buAlleSelektieren.TabIndex = 12;
            this.buAlleSelektieren.Click += new System.EventHandler( this.buAlleSelektieren_Click );
            // 
            // lvPersonal
            // 
            this.lvPersonal.AllowColumnReorder = true;
            this.lvPersonal.BackColor = System.Drawing.SystemColors.Window;
            this.lvPersonal.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chCheck,
            this.chPersNr,
            this.chName,
            this.chAbteilung,
            this.chFunktion} );
            this.lvPersonal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPersonal.FullRowSelect = true;
            this.lvPersonal.GridLines = true;
            this.lvPersonal.HideSelection = false;
            this.lvPersonal.Location = new System.Drawing.Point( 8, 48 );
            this.lvPersonal.Name = "lvPersonal";
            this.lvPersonal.Protected = false;
            this.lvPersonal.Size = new System.Drawing.Size( 360, 392 );
            this.lvPersonal.TabIndex = 3;
            this.lvPersonal.UseCompatibleStateImageBehavior = false;
            this.lvPersonal.View = System.Windows.Forms.View.Details;
            this.lvPersonal.SelectedIndexChanged += new System.EventHandler( this.lvPersonal_SelectedIndexChanged );
            // 
            // chCheck
            // 
            this.chCheck.Text = "";
            this.chCheck.Width = 20;
            // 
            // chPersNr
            // 
            this.chPersNr.Text = "Nr.";
            this.chPersNr.Width = 55;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 120;
            // 
            // chAbteilung
            // 
            this.chAbteilung.Text = "Abteilung";
            this.chAbteilung.Width = 90;
            // 
            // chFunktion
            // 
            this.chFunktion.Text = "Funktion";
            this.chFunktion.Width = 90;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point( 272, 448 );
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size( 96, 24 );
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler( this.buAbbrechen_Click );
            // 
            // buJahresabschluss
            // 
            this.buJahresabschluss.Anchor = ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
            this.buJahresabschluss.Location = new System.Drawing.Point( 88, 448 );
            this.buJahresabschluss.Name = "buJahresabschluss";
            this.buJahresabschluss.Size = new System.Drawing.Size( 176, 24 );
            this.buJahresabschluss.TabIndex = 1;
            this.buJahresabschluss.Text = "Jahresabschluss durchführen";
            this.buJahresabschluss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buJahresabschluss.Click += new System.EventHandler( this.buJahresabschluss_Click );
            // 
            // JahresabschlussDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size( 378, 479 );
            this.Controls.Add( this.groupBox1 );
            this.Name = "JahresabschlussDialog";
            this.Text = "Jahresabschluss";
            this.groupBox1.ResumeLayout( false );
            this.ResumeLayout( false );

        }
    #endregion
    }
}
