/*
 * Builds a strip docked to the bottom of the main window with one button-style tab for each MDI
 * child, plus labels for the current user, the appointment count, sending a report and an optional
 * diagnostics dialog. The constructor fills in the user label and drops the diagnostics label
 * unless a registry flag enables it. Init must run before the appointment label is clicked,
 * because it stores the NachrichtenWindow and subscribes to new MDI children. mdiZOrderList keeps
 * the forms in activation order, and the activate, close and tab-selection handlers keep that list
 * and the tabs in step.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using Microsoft.Win32;
using PIMModul.Nachrichten;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Panel für eine Liste aller geöffneten Fenster am unteren Bildschirmrand
	/// </summary>
	public class FensterlistePanel
		: ZephirUserControl
	{
		/// <summary>
		/// Registry path under HKEY_CURRENT_USER, read only for the "Diagnosefenster" value.
		/// </summary>
		private static string zp_regkey = "Software" + @"\" + "Valnefen" + @"\" + "ZEPHIR";

		/// <summary>
		/// Most recently activated form first. Each form appears once and has exactly one tab whose
		/// Tag refers to it.
		/// </summary>
		List<Form> mdiZOrderList = new List<Form>();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label buDiagnose;
		private System.Windows.Forms.Label buTermine;
		private System.Windows.Forms.Label buBenutzer;
		private System.Windows.Forms.Label buReportSenden;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolTip toolTip;
		private TabControl tabControl;
		private Image terminIcon;
		private NachrichtenWindow nw;
		private RessourcenCheckDialog checkDialog;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FensterlistePanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buBenutzer = new System.Windows.Forms.Label();
            this.buReportSenden = new System.Windows.Forms.Label();
            this.buTermine = new System.Windows.Forms.Label();
            this.buDiagnose = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buBenutzer
            // 
            this.buBenutzer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buBenutzer.Dock = System.Windows.Forms.DockStyle.Left;
            this.buBenutzer.Image = ((System.Drawing.Image)(resources.GetObject("buBenutzer.Image")));
            this.buBenutzer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buBenutzer.Location = new System.Drawing.Point(0, 0);
            this.buBenutzer.Margin = new System.Windows.Forms.Padding(0);
            this.buBenutzer.Name = "buBenutzer";
            this.buBenutzer.Size = new System.Drawing.Size(120, 18);
            this.buBenutzer.TabIndex = 5;
            this.buBenutzer.Text = "<Benutzer>";
            this.buBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buBenutzer.Click += new System.EventHandler(this.buBenutzer_Click);
            // 
            // buReportSenden
            // 
            this.buReportSenden.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buReportSenden.Dock = System.Windows.Forms.DockStyle.Right;
            this.buReportSenden.Image = ((System.Drawing.Image)(resources.GetObject("buReportSenden.Image")));
            this.buReportSenden.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buReportSenden.Location = new System.Drawing.Point(768, 0);
            this.buReportSenden.Name = "buReportSenden";
            this.buReportSenden.Size = new System.Drawing.Size(88, 18);
            this.buReportSenden.TabIndex = 7;
            this.buReportSenden.Text = "Report";
            this.buReportSenden.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buReportSenden.Click += new System.EventHandler(this.buReportSenden_Click);
            // 
            // buTermine
            // 
            this.buTermine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buTermine.Dock = System.Windows.Forms.DockStyle.Right;
            this.buTermine.Image = ((System.Drawing.Image)(resources.GetObject("buTermine.Image")));
            this.buTermine.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buTermine.Location = new System.Drawing.Point(664, 0);
            this.buTermine.Name = "buTermine";
            this.buTermine.Size = new System.Drawing.Size(104, 18);
            this.buTermine.TabIndex = 8;
            this.buTermine.Text = "<Termine>";
            this.buTermine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buTermine.Click += new System.EventHandler(this.buTermine_Click);
            // 
            // buDiagnose
            // 
            this.buDiagnose.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.buDiagnose.Dock = System.Windows.Forms.DockStyle.Right;
            this.buDiagnose.Image = ((System.Drawing.Image)(resources.GetObject("buDiagnose.Image")));
            this.buDiagnose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buDiagnose.Location = new System.Drawing.Point(641, 0);
            this.buDiagnose.Name = "buDiagnose";
            this.buDiagnose.Size = new System.Drawing.Size(23, 18);
            this.buDiagnose.TabIndex = 8;
            this.buDiagnose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.buDiagnose, "Diagnosefenster öffnen");
            this.buDiagnose.Click += new System.EventHandler(this.buDiagnose_Click);
            // 
            // tabControl
            // 
            this.tabControl.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.ImageList = this.imageList1;
            this.tabControl.ItemSize = new System.Drawing.Size(140, 18);
            this.tabControl.Location = new System.Drawing.Point(120, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(521, 18);
            this.tabControl.TabIndex = 11;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // FensterlistePanel
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buDiagnose);
            this.Controls.Add(this.buTermine);
            this.Controls.Add(this.buReportSenden);
            this.Controls.Add(this.buBenutzer);
            this.Name = "FensterlistePanel";
            this.Size = new System.Drawing.Size(856, 18);
            this.toolTip.SetToolTip(this, "Liste der offenen Fenster. Klicken Sie auf einen der Buttons um zum angezeigten F" +
                    "enster zu wechseln oder verwenden Sie Strg+Tab um durch alle Fenster durchzusch" +
                    "alten.");
            this.ResumeLayout(false);

        }

        #endregion

        public FensterlistePanel()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			this.Dock = DockStyle.Bottom;

			// Namen des aktuellen Benutzers anzeigen
			User user = User.Current;
			if (user == null)
				return;

			string vollerName = user.VollName.Trim();
			// Long names are shortened unless the user is a Lieferant. Example: "Anna
			// Schmidt-Hoffmann" becomes "A.Schmidt-Hoffmann", which is 18 characters and still
			// over 13, so only "Schmidt-Hoffmann" is kept. With an empty Vorname the Nachname is
			// appended to the full name, which also falls back to the Nachname alone.
			if( vollerName.Length > 13 && user.Benutzertyp != Benutzertyp.Lieferant ) {
				if( user.Vorname.Trim().Length > 0 ) {
					vollerName = user.Vorname.Trim().Substring(0,1) + '.';				
				}
				vollerName += user.Nachname.Trim();
				if( vollerName.Length > 13 )
					vollerName = user.Nachname.Trim();
			} 
			
			// The leading spaces keep the text clear of the icon, which is aligned middle-left.
			buBenutzer.Text = "      " + vollerName;
			toolTip.SetToolTip( buBenutzer,
				Sprachtools.Translate( "Name: {0}\r\nMandant: {1}\r\nDatenbank: {2}\r\nServer: {3}:{4}\r\nInterface: {5}",
				user.VollName.Trim(),
				user.Mandant.Firma1,
				user.Datenbankverbindung.Database,
				user.Datenbankverbindung.Server,
				user.Datenbankverbindung.Port,
				user.Datenbankverbindung.getIFace ) );

			// Termin Nachrichten stuff
			terminIcon = buTermine.Image;

			// CreateSubKey opens the key or creates it, so key is not null here. A missing value
			// defaults to "0", which removes the label.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey( zp_regkey ))
			{
	            if (key.GetValue("Diagnosefenster", "0").ToString() != "1")
	            {
	                this.Controls.Remove(buDiagnose);
	            }
			}
		}

		public void Init( Form mainWindow, NachrichtenWindow nw )
		{
			MdiHelper.MdiChildAdding += new EventHandler( MdiChildAdding );
			
			this.nw = nw;
			nw.Änderung += new EventHandler( nw_Änderung ); 

			// Laden der Termine
			nw_Änderung( this, System.EventArgs.Empty );
		}

		/// <summary>
		/// Höhe der Fensterliste aus dem Benutzerprofil (Taskgröße in Pixeln); 0 lässt die Höhe des Designers.
		/// </summary>
		public void ChangeSize( int größe )
		{
			// Zero or negative values keep the designer height of 18 pixels.
			if( größe <= 0 ) return;
			this.Height = größe;
			// Tab height follows the panel height so the tabs fill the strip.
			tabControl.ItemSize = new Size( tabControl.ItemSize.Width, größe );
		}

		/// <summary>
		/// Zeigt den übergebenen Wert (die höchste Zahl der Handles) im Tooltip des Diagnose-Buttons.
		/// </summary>
		public void SetProgressValue( int wert )
		{
			toolTip.SetToolTip( buDiagnose, Sprachtools.Translate( "Diagnosefenster öffnen ({0} Handles)", wert ) );
		}

		private void MdiChildAdding( object sender, EventArgs e )
		{
			if( this.InvokeRequired )
			{
				// The event can come from another thread, so the call is repeated on the UI
				// thread.
				this.Invoke( new EventHandler( MdiChildAdding ), new object[] { sender, e } );
				return;
			}

			Form form = sender as Form;

			// A form that is announced twice still gets only one tab.
			if( !mdiZOrderList.Contains( form ) ) {	// Falls dem Child noch kein Button zugeordnet wurde
				mdiZOrderList.Add( form );

				TabPage newTabPage = new TabPage( form.Text );
				imageList1.Images.Add( form.Icon );
				// Points at the icon that was just appended.
				newTabPage.ImageIndex = imageList1.Images.Count - 1;
				newTabPage.ToolTipText = form.Text;
				newTabPage.Tag = form;

				tabControl.TabPages.Add( newTabPage );
				tabControl.Refresh();

				// Needed so that closing the window removes its list entry and its tab.
				form.FormClosed += new FormClosedEventHandler( MdiChildFormClosed );
			}
		}

		public void MdiChildActivate( object sender, EventArgs e )
		{
			if( sender == null ) return;
			Form form = (Form)sender;

			// sortiert Form nach Vorne
			int index = mdiZOrderList.IndexOf( form );
			// Index 0 means the form is already in front, and -1 means it is unknown. In both
			// cases nothing changes.
			if( index > 0 ) {
				mdiZOrderList.RemoveAt( index );
				mdiZOrderList.Insert( 0, form );

				foreach( TabPage tabPage in tabControl.TabPages ) {
					if( (Form)tabPage.Tag == form ) {
						// Selecting the tab moves the focus, so the form's active control is saved
						// first and focused again afterwards.
						Control control = form.ActiveControl;
						tabControl.SelectedTab = tabPage;
                        if (control != null)
                        {
                            control.Focus();
                        }
						break;
					}
				}
			}
		}

		private void MdiChildFormClosed( object sender, FormClosedEventArgs e )
		{
			Form form = (Form)sender;
			
			// Entferne Form aus der Liste
			int index = mdiZOrderList.IndexOf( form );
			if( index != -1 ) mdiZOrderList.RemoveAt( index );
			
			// Rücksetzen des Focus
			if( mdiZOrderList.Count > 0 ) {
				foreach( TabPage tabPage in tabControl.TabPages ) {
					if( (Form)tabPage.Tag == mdiZOrderList[0] ) {
						tabControl.SelectedTab = tabPage;
						break;
					}
				}
			}

			// Entferne Button
			foreach( TabPage tabPage in tabControl.TabPages ) {
				if( (Form)tabPage.Tag == form ) {
					tabControl.TabPages.Remove( tabPage );
					// The loop must end here because the collection was just changed.
					break;
				}				
			}
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			TabPage tabPage = tabControl.SelectedTab;
			// Null when no tabs are left.
			if( tabPage == null ) return;
			( tabPage.Tag as Form ).Activate();
		}

		private void buReportSenden_Click(object sender, EventArgs e)
		{			
			// Only one report dialog may exist at a time. Errors while creating it are passed to
			// ZephirEvents.Notification instead of being thrown.
			if( !SendBugOrSuggestionDialog.InstanzExistiert ) {
				try {
					SendBugOrSuggestionDialog mBugDialog = new SendBugOrSuggestionDialog();
					MdiHelper.AddChild( mBugDialog );
				} catch( Exception exception ) {
					ZephirEvents.Notification( exception );
				}
			}
		}

		private void buTermine_Click(object sender, EventArgs e)
		{
			nw.Anzeigen();
			// Runs again after showing the window so the label shows the current count.
			nw_Änderung( this, System.EventArgs.Empty ); // für den farblichen Hintergrund
		}

		private void buBenutzer_Click(object sender, EventArgs e)
		{
			toolTip.Active = true;
			toolTip.ShowAlways = true;
		}

		private void nw_Änderung( object sender, EventArgs e )
		{
			// With no appointments the label loses both its icon and its text. The icon saved in
			// the constructor is restored once appointments return.
			if( nw.AnzahlTermine == 0 ) {
				buTermine.Image = null;
				buTermine.Text = "";
			} else {
				buTermine.Image = terminIcon;
				if( nw.AnzahlTermine == 1 )
					buTermine.Text = Sprachtools.Translate( "1 Termin" );
				else
					buTermine.Text = Sprachtools.Translate( "{0} Termine", nw.AnzahlTermine );
			}
		}

		private void buDiagnose_Click(object sender, EventArgs e)
		{
            // The dialog is reused and only created again after it has been closed and disposed.
            if (checkDialog == null || checkDialog.IsDisposed)
            {
                checkDialog = new RessourcenCheckDialog();
            }
            if (!checkDialog.Visible)
            {
                checkDialog.Show(this);
            }
		}
	}
}
