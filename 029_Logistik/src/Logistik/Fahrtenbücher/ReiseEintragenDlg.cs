/*
 * Shows the legs of one logbook trip in a list view and lets the user edit their departure,
 * arrival and stop times. The constructor loads the trip's legs from the database, inserts a stop
 * row after every leg but the last, and then derives all times backwards from the current time.
 * Ticking the edit box embeds date and time pickers into the rows, and leaving a picker
 * recalculates the times of later legs. Unticking it writes the picker values back into the row
 * texts and removes the pickers. Leg rows sit at even indices and stop rows at odd ones, and all
 * time code relies on this layout.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using Logistik.Tools;
namespace Logistik.Fahrtenbücher {
	public class ReiseEintragenDlg : WindowsControlLibrary.Base.ZephirDialog {
		/* Membervariablen */
		private FahrtenbuchTable ftab = Fenvito.Dal.Schema.Tables.Fahrtenbuch as FahrtenbuchTable;
		/// <summary>
		/// These schema objects supply only the table and column names for the query built in
		/// ListViewFüllen.
		/// </summary>
		private FahrtenbuchreiseTable reitab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreise as FahrtenbuchreiseTable;
		private FahrtenbuchreisezuordnungTable reizutab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung as FahrtenbuchreisezuordnungTable;
		private AnschriftTable atab = Fenvito.Dal.Schema.Tables.Anschrift as AnschriftTable;
		/// <summary>
		/// Connection of the currently logged-in user, taken when the dialog is created.
		/// </summary>
		private DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		private int ReiseID;
		/// <summary>
		/// Duration of one stop row: the trip's total surcharge time divided evenly among the stops
		/// between legs.
		/// </summary>
		private TimeSpan aufschlag;
		/// <summary> Der Typ spezifiziert ein Element, welches auf dem ZephirDatetimePicker
		/// angezeigt wird. Anhand dieses Typs wird ermittelt, welcher ZeitwertPicker
		/// betroffen ist
		/// </summary>
		private enum Typ {
			/// <summary>
			/// Abfahrt makes ZeitenUpdate recompute the row's own arrival; Ankunft leaves the row
			/// unchanged and only shifts later legs.
			/// </summary>
			Abfahrt, Ankunft
		}
		private System.ComponentModel.IContainer components;
		private ListviewControl lvReise;
		private System.Windows.Forms.ColumnHeader chStartOrt;
		private System.Windows.Forms.ColumnHeader chStartPLZ;
		private System.Windows.Forms.ColumnHeader chAbfahrt;
		private System.Windows.Forms.ColumnHeader chFahrtzeit;
		private System.Windows.Forms.ColumnHeader chAnkunft;
		private System.Windows.Forms.ColumnHeader chZielOrt;
		private CheckBox cbedit;
		private System.Windows.Forms.ImageList imageList1;
		private CheckBox cbFahrtzeit;
		private System.Windows.Forms.ColumnHeader chZielPLZ;
		/// <summary>
		/// Gives callers the list with the entered times; its texts are current only while edit
		/// mode is off.
		/// </summary>
		public ListView LVReise {
			get {
				return this.lvReise;
			}
		}
		/// <summary>
		/// The list is filled and all times are derived during construction, so the database is
		/// queried once per dialog.
		/// </summary>
		public ReiseEintragenDlg(int ReiseID) {
			InitializeComponent();
			this.ReiseID = ReiseID;
			ListViewFüllen();
		}
		/// <summary>
		/// Füllt die ListView anhand der Daten, welche in der Fahrtenbuchreisezuordnung
		/// mit der gegebenen ReiseID gefunden werden
		/// </summary>
		private void ListViewFüllen() {
			// Selects, per leg of the trip in sequence order, start and destination place and
			// postal code (columns 0 to 3), the time part of the trip's surcharge (4), the leg's
			// driving time (5) and the assignment ID (6); the surcharge repeats on every row
			// because it comes from the joined trip row.
			ZephirDataTable table = new ZephirDataTable( dbConn, "SELECT av." + atab.aOrt.ColumnName + " as vonort," +
				" an." + atab.aOrt.ColumnName + " as nachort, av." + atab.aPLZ.ColumnName + " as vonplz, an." + atab.aPLZ.ColumnName + " as nachplz," +
				" time(r." + reitab.DatetimeAufschlag.ColumnName + "), rz." + reizutab.DatetimeFahrtzeit.ColumnName + ", " +
				"rz." + reizutab.FahrtenbuchReiseZuordnungID.ColumnName + " FROM " +
				reizutab.TableName + " rz left join " + reitab.TableName + " r on r." + reitab.ReiseID.ColumnName + " = rz." +
				reizutab.ReiseID.ColumnName + " left join " + atab.TableName + " av on av." + atab.AnschriftID.ColumnName +
				" = rz." + reizutab.AnschriftVonID.ColumnName + " left join " + atab.TableName + " an on an." + atab.AnschriftID.ColumnName +
				" = rz." + reizutab.AnschriftNachID.ColumnName + " where r." + reitab.ReiseID.ColumnName + " = " + this.ReiseID.ToString() +
				" order by " + reizutab.Sequence.ColumnName + " asc" );
			aufschlag = new TimeSpan(0);
			// Row 0 is read without a row check, so the query must return at least one leg.
			aufschlag = ((DateTime)table[0,4]).TimeOfDay;
			if( table.RowCount > 1 ) {
				// n legs have n-1 stops between them, so the surcharge is split evenly: 3 legs
				// with a 01:30 surcharge give 00:45 per stop. A single leg keeps the whole
				// surcharge but gets no stop row.
				aufschlag = new TimeSpan(aufschlag.Ticks / (table.RowCount - 1) );
			}
			for( int i=0; i < table.RowCount; i++) {
				ListViewItem item = new ListViewItem( new string[ this.lvReise.Columns.Count ] );
				// Departure and arrival start empty and are filled in by ZeitenInit.
				item.SubItems[chAbfahrt.Index].Text = Sprachtools.Translate("");
				item.SubItems[chAnkunft.Index].Text = Sprachtools.Translate("");
				// Driving time is shown with the long time pattern, and ZeitenInit parses it back
				// with TimeSpan.Parse.
				item.SubItems[chFahrtzeit.Index].Text = ((DateTime)table[i,5]).ToString("T");
				item.SubItems[chStartOrt.Index].Text = table[i, 0].ToString();
				item.SubItems[chStartPLZ.Index].Text = table[i, 2].ToString();
				item.SubItems[chZielOrt.Index].Text = table[i, 1].ToString();
				item.SubItems[chZielPLZ.Index].Text = table[i, 3].ToString();
				// The assignment ID stays on the leg row so code reading LVReise can map the row
				// back to its record.
				item.Tag = table[i, 6];
				lvReise.Items.Add( item );
				// Aufenthaltszeile hinzufügen, wenn es sich nicht um die letzte Zeile handelt
				if( i + 1 != table.RowCount ) {
					// Stop rows carry only a label in the departure column and the duration in the
					// driving-time column; the light grey background sets them apart from legs.
					ListViewItem item2 = new ListViewItem( new string[ this.lvReise.Columns.Count ] );
					item2.SubItems[chAbfahrt.Index].Text = Sprachtools.Translate("Aufenthalt  :");
					item2.BackColor = Color.FromArgb( 245, 245, 245 );
					// The duration is formatted HH:mm from the Hours and Minutes components alone,
					// so whole days are not shown.
					string zeit = aufschlag.Hours > 9 ? aufschlag.Hours.ToString()+":" : "0" + aufschlag.Hours.ToString() + ":";
					zeit += aufschlag.Minutes > 9 ? aufschlag.Minutes.ToString() : "0" + aufschlag.Minutes.ToString();
					item2.SubItems[chFahrtzeit.Index].Text = zeit;
					lvReise.Items.Add( item2 );
				}
			}
			ZeitenInit();
		}
		#region Zeitenberechnung
		/// <summary>
		/// Beginnt bei dem letzen Listviewitem. Hier ist der Reiseendpunkt.
		/// Subtrahiert die Fahrtzeit des Reiseendpunktes von der Gesamtstrecke
		/// auf den Reiseendpunkt und nimmt es als Abfahrtszeit des Reiseendpunktes.
		/// Fährt nach ein Element zurück. Jetzt sind wir in der Aufenthaltsstelle.
		/// Die Fahrtzeit wird vom Reiseendpunkt der Reisestrecke subtrahiert und ist
		/// die Ankuftszeit an diesem Punkt. Abfahrtszeit ist aber immer Ankunftszeit
		/// - Fahrtzeit
		/// </summary>
		private void ZeitenInit() {
			TimeSpan HalfA;
			DateTime dtAbfahrt;
			DateTime dtAnkunft;
			// Walks backwards because each leg's times depend on the following leg's departure.
			for( int i=lvReise.Items.Count-1; i >= 0; i-- ) {
				if( i % 2 == 0 ) {
					HalfA = TimeSpan.Parse(lvReise.Items[i].SubItems[chFahrtzeit.Index].Text);
					if( i != lvReise.Items.Count-1 ) {
						// For an inner leg, arrival is the next leg's departure minus the stop in
						// between; the stop text is parsed as a DateTime and only its hours,
						// minutes and seconds are kept. Example: next departure 11:00 and stop
						// 00:30 give arrival 10:30.
						dtAbfahrt = Convert.ToDateTime(lvReise.Items[i+2].SubItems[chAbfahrt.Index].Text);
						dtAnkunft = Convert.ToDateTime(lvReise.Items[i+1].SubItems[chFahrtzeit.Index].Text);
						TimeSpan ts1 = new TimeSpan(0, dtAnkunft.Hour, dtAnkunft.Minute, dtAnkunft.Second, 0 );
						lvReise.Items[i].SubItems[chAnkunft.Index].Text = dtAbfahrt.Subtract(ts1).ToString();
					} else {
						// The last leg is taken to arrive now, and every earlier time follows from
						// this anchor.
						lvReise.Items[i].SubItems[chAnkunft.Index].Text = DateTime.Now.ToString();
						dtAbfahrt = DateTime.Now;
					}
					dtAbfahrt = Convert.ToDateTime(lvReise.Items[i].SubItems[chAnkunft.Index].Text);
					// Departure is arrival minus driving time: arrival 10:30 and driving time
					// 02:00 give 08:30. Times pass between rows as text via ToString and
					// Convert.ToDateTime, so both use the current culture.
					lvReise.Items[i].SubItems[chAbfahrt.Index].Text = dtAbfahrt.Subtract( HalfA ).ToString();
				}
			}
		}
		/// <summary> Von der EventMethode 'Ankunftszeit hat sich geändert' wird diese Methode
		/// aktiviert. Sie berechnet isoliert den übergebenen Wert. Danach aktualisiert
		/// sie die restlichen Dateneinträge.
		/// </summary>
		private void ZeitenUpdate( int item, DateTime neuzeit, Typ typ ) {
			// A changed departure moves the same leg's arrival, keeping the driving time read from
			// the row text. A changed arrival needs no change on its own row, and neuzeit is then
			// unused.
			if( typ == Typ.Abfahrt ) {
				DateTime ank = Convert.ToDateTime(lvReise.Items[item].SubItems[chFahrtzeit.Index].Text); // Ankunftszeit am Ziel
				TimeSpan ankts = new TimeSpan( 0, ank.Hour, ank.Minute, ank.Second, 0 );
				ZephirDateTimePicker dtAnkunft = lvReise.GetEmbeddedControl(chAnkunft.Index, item) as ZephirDateTimePicker;
				dtAnkunft.Value = neuzeit.Add( ankts ); // Ankunftszeit = Abfarhtszeit + Fahrtzeit
			}
			// Nachfolgende Elemente anpassen
			for( int i=item+1; i < lvReise.Items.Count; i++) {
				// Reads the embedded pickers, so this runs only in edit mode. Each later leg keeps
				// its own duration and starts at the previous leg's arrival plus the stop picker
				// between them. Example: previous arrival 10:45 and stop 00:30 turn a leg of 11:00
				// to 12:00 into 11:15 to 12:15. When item is a stop row, the loop starts at the
				// following leg.
				if( i % 2 == 0 ) {
					ZephirDateTimePicker dtAbfahrt = lvReise.GetEmbeddedControl(chAbfahrt.Index, i) as ZephirDateTimePicker;
					ZephirDateTimePicker dtAnkunft = lvReise.GetEmbeddedControl(chAnkunft.Index, i) as ZephirDateTimePicker;
					TimeSpan span = dtAnkunft.Value - dtAbfahrt.Value;
					ZephirDateTimePicker ank = lvReise.GetEmbeddedControl(chAnkunft.Index, i-2) as ZephirDateTimePicker;
					ZephirTimePicker tp = lvReise.GetEmbeddedControl(chFahrtzeit.Index, i-1) as ZephirTimePicker;
					dtAbfahrt.Value = ank.Value.Add(tp.TimeSpan);
					dtAnkunft.Value = dtAbfahrt.Value.Add(span);
				}
			}
		}
		#endregion
		private void cbedit_CheckedChanged(object sender, System.EventArgs e) {
			// The driving-time option is offered only while editing.
			cbFahrtzeit.Visible = cbedit.Checked;
			if( cbedit.Checked ) {
				this.Cursor = Cursors.WaitCursor;
				for( int i=0; i < lvReise.Items.Count; i++ ) {
					if( i % 2 == 0 ) {
						ZephirDateTimePicker dtpAbfahrt = new ZephirDateTimePicker();
						dtpAbfahrt.Value = Convert.ToDateTime(lvReise.Items[i].SubItems[chAbfahrt.Index].Text);
						// Picker Tags hold the row index so the Leave handlers can find their row
						// and its neighbours.
						dtpAbfahrt.Tag = i;
						dtpAbfahrt.Leave += new EventHandler(dtpAbfahrt_Leave);
						lvReise.AddEmbeddedControl( dtpAbfahrt, chAbfahrt.Index, i );
						ZephirDateTimePicker dtp = new ZephirDateTimePicker();
						dtp.Value = Convert.ToDateTime(lvReise.Items[i].SubItems[chAnkunft.Index].Text);
						dtp.Tag = i;
						dtp.Leave +=new EventHandler(dtpAnkunft_Leave);
						lvReise.AddEmbeddedControl( dtp, chAnkunft.Index, i);
					} else {
						ZephirTimePicker tp = new ZephirTimePicker();
						tp.Text = lvReise.Items[i].SubItems[chFahrtzeit.Index].Text;
						tp.Tag = i;
						tp.Leave +=new EventHandler(tp_Leave);
						lvReise.AddEmbeddedControl( tp, chFahrtzeit.Index, i );
					}
				}
				this.Cursor = Cursors.Default;
			} else {
				// Picker values are copied into the row texts before the pickers are removed, so
				// LVReise and a later edit session see the edited times.
				for( int i=0; i < lvReise.Items.Count; i++ ) {
					if( i % 2 == 0 ) {
						ZephirDateTimePicker dtpAbfahrt = lvReise.GetEmbeddedControl(chAbfahrt.Index, i) as ZephirDateTimePicker;
						lvReise.Items[i].SubItems[chAbfahrt.Index].Text = dtpAbfahrt.Value.ToString();
						ZephirDateTimePicker dtpAnkunft = lvReise.GetEmbeddedControl(chAnkunft.Index, i) as ZephirDateTimePicker;
						lvReise.Items[i].SubItems[chAnkunft.Index].Text = dtpAnkunft.Value.ToString();
					} else {
						ZephirTimePicker tp = lvReise.GetEmbeddedControl(chFahrtzeit.Index, i) as ZephirTimePicker;
						lvReise.Items[i].SubItems[chFahrtzeit.Index].Text = tp.Text;
					}
				}
				lvReise.RemoveAllControls();
			}
			lvReise.Refresh();
		}

		/// <summary>
		/// Without 'Fahrtzeit ändern', a new departure shifts this leg's arrival and all later
		/// legs. The try also catches failures inside ZeitenUpdate and returns focus to the picker.
		/// </summary>
		private void dtpAbfahrt_Leave(object sender, System.EventArgs e) {
			if( !this.cbFahrtzeit.Checked ) {
				try {
					Convert.ToDateTime(((ZephirDateTimePicker) sender).Value);
					ZeitenUpdate( (int)((ZephirDateTimePicker) sender).Tag, ((ZephirDateTimePicker) sender).Value, Typ.Abfahrt);
				} catch {
					((ZephirDateTimePicker) sender).Focus();
				}
			} else {
				// With 'Fahrtzeit ändern' ticked, a new departure leaves the arrival fixed and
				// instead rewrites the leg's driving time as arrival minus departure, formatted
				// HH:mm:00. Later legs are not moved.
				ZephirDateTimePicker dtAnkunft = lvReise.GetEmbeddedControl(chAnkunft.Index, (int)((ZephirDateTimePicker) sender).Tag) as ZephirDateTimePicker;
				ZephirDateTimePicker dtpAbfahrt = lvReise.GetEmbeddedControl(chAbfahrt.Index, (int)((ZephirDateTimePicker) sender).Tag) as ZephirDateTimePicker;
				string fahrtzeit;
				TimeSpan bla = dtAnkunft.Value - dtpAbfahrt.Value;
					fahrtzeit = bla.Hours > 9 ? (dtAnkunft.Value - dtpAbfahrt.Value).Hours.ToString()+":" : "0" + (dtAnkunft.Value - dtpAbfahrt.Value).Hours.ToString() + ":";
					fahrtzeit += (dtAnkunft.Value - dtpAbfahrt.Value).Minutes > 9 ? (dtAnkunft.Value - dtpAbfahrt.Value).Minutes.ToString() + ":00" : "0" + (dtAnkunft.Value - dtpAbfahrt.Value).Minutes.ToString() + ":00";
				lvReise.Items[(int)((ZephirDateTimePicker) sender).Tag].SubItems[chFahrtzeit.Index].Text = fahrtzeit;
			}
		}

		/// <summary>
		/// Works like the departure handler, except that a new arrival never changes its own row's
		/// departure.
		/// </summary>
		private void dtpAnkunft_Leave(object sender, System.EventArgs e) {
			if( !this.cbFahrtzeit.Checked ) {
				try {
					Convert.ToDateTime(((ZephirDateTimePicker) sender).Value);
					ZeitenUpdate( (int)((ZephirDateTimePicker) sender).Tag, ((ZephirDateTimePicker) sender).Value, Typ.Ankunft);
				} catch {
					((ZephirDateTimePicker) sender).Focus();
				}
			} else {
				ZephirDateTimePicker dtAnkunft = lvReise.GetEmbeddedControl(chAnkunft.Index, (int)((ZephirDateTimePicker) sender).Tag) as ZephirDateTimePicker;
				ZephirDateTimePicker dtpAbfahrt = lvReise.GetEmbeddedControl(chAbfahrt.Index, (int)((ZephirDateTimePicker) sender).Tag) as ZephirDateTimePicker;
				string fahrtzeit;
				TimeSpan bla = dtAnkunft.Value - dtpAbfahrt.Value;
				fahrtzeit = bla.Hours > 9 ? (dtAnkunft.Value - dtpAbfahrt.Value).Hours.ToString()+":" : "0" + (dtAnkunft.Value - dtpAbfahrt.Value).Hours.ToString() + ":";
				fahrtzeit += (dtAnkunft.Value - dtpAbfahrt.Value).Minutes > 9 ? (dtAnkunft.Value - dtpAbfahrt.Value).Minutes.ToString() + ":00" : "0" + (dtAnkunft.Value - dtpAbfahrt.Value).Minutes.ToString() + ":00";
				lvReise.Items[(int)((ZephirDateTimePicker) sender).Tag].SubItems[chFahrtzeit.Index].Text = fahrtzeit;
				// Unlike a changed departure, a changed arrival in this mode also shifts all later
				// legs once the driving time is rewritten.
				ZeitenUpdate( (int)((ZephirDateTimePicker) sender).Tag, ((ZephirDateTimePicker) sender).Value, Typ.Ankunft);
			}
		}

		/// <summary>
		/// A changed stop duration keeps the earlier legs and shifts every later leg. The picker's
		/// DateTime is passed but is not used with Typ.Ankunft.
		/// </summary>
		private void tp_Leave(object sender, System.EventArgs e) {
			try {
				Convert.ToDateTime(((ZephirTimePicker) sender).DateTime);
				ZeitenUpdate( (int)((ZephirTimePicker) sender).Tag, ((ZephirTimePicker) sender).DateTime, Typ.Ankunft);
			} catch {
				((ZephirTimePicker) sender).Focus();
			}
		}

		private void ReiseEintragenDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Closing with OK is refused while editing, because the row texts read via LVReise are
			// updated only when edit mode is left. Any other result closes the dialog.
			if( this.DialogResult == DialogResult.OK && cbedit.Checked ) {
				ZephirEvents.Notification(Sprachtools.Translate("Die Reise wird noch bearbeitet.\nBitte den Bearbeitungsmodus verlassen."));
				e.Cancel = true;
				return;
			} else {
				e.Cancel = false;
			}
		}

		/// <summary>
		/// Disposes the designer container that holds the image list.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Column positions are set only here; the rest of the code reaches sub-items through each
		/// header's Index. The 1x21 image list sets the list rows' height, which leaves room for
		/// the embedded pickers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvReise = new ListviewControl();
			this.chStartOrt = new System.Windows.Forms.ColumnHeader();
			this.chStartPLZ = new System.Windows.Forms.ColumnHeader();
			this.chAbfahrt = new System.Windows.Forms.ColumnHeader();
			this.chFahrtzeit = new System.Windows.Forms.ColumnHeader();
			this.chAnkunft = new System.Windows.Forms.ColumnHeader();
			this.chZielOrt = new System.Windows.Forms.ColumnHeader();
			this.chZielPLZ = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cbedit = new System.Windows.Forms.CheckBox();
			this.cbFahrtzeit = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lvReise
			// 
			this.lvReise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.chStartOrt,
																					 this.chStartPLZ,
																					 this.chAbfahrt,
																					 this.chFahrtzeit,
																					 this.chAnkunft,
																					 this.chZielOrt,
																					 this.chZielPLZ});
			this.lvReise.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvReise.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvReise.FullRowSelect = true;
			this.lvReise.GridLines = true;
			this.lvReise.Location = new System.Drawing.Point(0, 0);
			this.lvReise.Name = "lvReise";
			this.lvReise.Size = new System.Drawing.Size(842, 312);
			this.lvReise.SmallImageList = this.imageList1;
			this.lvReise.TabIndex = 1001;
			this.lvReise.UseCompatibleStateImageBehavior = false;
			this.lvReise.View = System.Windows.Forms.View.Details;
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
			this.imageList1.ImageSize = new System.Drawing.Size(1, 21);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// cbedit
			// 
			this.cbedit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cbedit.Location = new System.Drawing.Point(712, 320);
			this.cbedit.Name = "cbedit";
			this.cbedit.Size = new System.Drawing.Size(120, 16);
			this.cbedit.TabIndex = 1002;
			this.cbedit.Text = "Werte bearbeiten";
			this.cbedit.CheckedChanged += new System.EventHandler(this.cbedit_CheckedChanged);
			// 
			// cbFahrtzeit
			// 
			this.cbFahrtzeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cbFahrtzeit.Location = new System.Drawing.Point(584, 320);
			this.cbFahrtzeit.Name = "cbFahrtzeit";
			this.cbFahrtzeit.Size = new System.Drawing.Size(120, 16);
			this.cbFahrtzeit.TabIndex = 1003;
			this.cbFahrtzeit.Text = "Fahrtzeit ändern";
			this.cbFahrtzeit.Visible = false;
			// 
			// ReiseEintragenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(842, 383);
			this.Controls.Add(this.cbFahrtzeit);
			this.Controls.Add(this.cbedit);
			this.Controls.Add(this.lvReise);
			this.Name = "ReiseEintragenDlg";
			this.Text = "Reise eintragen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ReiseEintragenDlg_Closing);
			this.Controls.SetChildIndex(this.lvReise, 0);
			this.Controls.SetChildIndex(this.cbedit, 0);
			this.Controls.SetChildIndex(this.cbFahrtzeit, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
