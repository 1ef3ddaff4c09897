/*
 * Shows a booking journal as a maximized form whose search panel holds two list views, one of
 * simple and one of detailed bookings. Printing reruns the panel's query for each list that has
 * rows, copies the result into a fresh DataTable inside a DataSet, adds header parameters such as
 * client name, print date and year, and opens a modal preview. Both print paths share one
 * MailMessage, whose subject and attachment name they set just before the preview opens. The
 * data-editing overrides do nothing and their buttons are hidden, since the form has no record of
 * its own. After printing, unless the panel's Wiederholung flag is set, the user confirms and the
 * bookings get their print status set.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using Fenvito.Mailing;
using CallaTia;

namespace AuswertungModul
{
	public class BuchungsjournalFormular : ZephirBaseForm
	{
		#region Container

		private System.ComponentModel.IContainer components;

		#endregion

		#region private Member

		private ImageList imageList1;
		private ZephirTabControl tcFormular;
		private BuchungsjournalSuchPanel ucSuchPanel;
		/// <summary>
		/// Created once in the constructor and reused by both print paths; each path overwrites
		/// Betreff and Anhang before passing it to its preview.
		/// </summary>
		private MailMessage emh;

		#endregion

		#region Destruktor

		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent and owns imageList1, so disposing it
			// releases the image list.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#endregion

		#region Windows Form-Generierer Codeded Codes

		/// <summary>
		/// The tab control is added hidden and zero-width, so the search panel is the only visible
		/// working area.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuchungsjournalFormular));
			this.imageList1 = new System.Windows.Forms.ImageList( this.components );
			this.ucSuchPanel = new BuchungsjournalSuchPanel();
			this.tcFormular = new ZephirTabControl();
			this.SuspendLayout();
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "F9 - Den ausgewählten Datensatz ausdrucken";
			this.buDrucken.Visible = true;
			// 
			// buBeenden
			// 
			this.buBeenden.ToolTipText = "ESC - Beendet dieses Modul";
			// 
			// buHilfe
			// 
			this.buHilfe.ToolTipText = "F1 - Ruft die Hilfe zu diesem Modul auf";
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(582, 50);
			this.toolBar.TabIndex = 1;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point( 224, 612 );
			this.buAbbrechen.Size = new System.Drawing.Size( 96, 24 );
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point( 120, 612 );
			this.buOK.Size = new System.Drawing.Size( 96, 24 );
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point( 328, 612 );
			this.buErweitern.Size = new System.Drawing.Size( 38, 24 );
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject( "imageList1.ImageStream" )));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point( 0, 50 );
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size( 496, 592 );
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid( "1a51a764-e5fc-4475-9ac4-79e4ed20cf5e" );
			this.tcFormular.Location = new System.Drawing.Point( 504, 56 );
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(0, 584);
			this.tcFormular.TabIndex = 46;
			this.tcFormular.Visible = false;
			// 
			// BuchungsjournalFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
			this.ClientSize = new System.Drawing.Size(582, 642);
			this.Controls.Add( this.tcFormular );
			this.Controls.Add( this.ucSuchPanel );
			this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.Name = "BuchungsjournalFormular";
			this.Text = "Buchungsjournal";
			this.Controls.SetChildIndex( this.ucSuchPanel, 0 );
			this.Controls.SetChildIndex( this.tcFormular, 0 );
			this.Controls.SetChildIndex( this.buErweitern, 0 );
			this.Controls.SetChildIndex( this.buOK, 0 );
			this.Controls.SetChildIndex( this.buAbbrechen, 0 );
			this.Controls.SetChildIndex( this.toolBar, 0 );
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Konstruktor

		public BuchungsjournalFormular(User user)
			: this(user, false)
		{
		}

		/// <summary>
		/// InitializeComponent must run first because InitZephirBaseClass receives the panel and
		/// tab control it creates.
		/// </summary>
		public BuchungsjournalFormular(User user, bool suche)
			: base(user, (LizenzTyp)131093, "26")
		{
			this.InitializeComponent();
			this.InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
			this.WindowState = FormWindowState.Maximized;
			
			emh = new MailMessage();
			
			// The panel gets the user before CobJahrFüllen runs, so the year list is filled with
			// the user already set.
			ucSuchPanel.User = user;
			ucSuchPanel.CobJahrFüllen();

			LeereMaskeLaden(tcFormular);
			Editiermodus(false);
			DefaultButtons();

			// Subscribed after setup so the print button tracks whether either list view has rows.
			ucSuchPanel.AuswahlGeändert += new System.EventHandler(SucheAusgewählt);
			ucSuchPanel.SuchfeldFokussieren();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Liefert null zurück, da dieses Modul keinen Datensatz verwendet.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Left empty so base-class button refreshes change nothing; visibility is fixed once by
		/// DefaultButtons.
		/// </summary>
		protected override void UpdateButtons()
		{

		}

		/// <summary>
		/// Hides every editing button, since Neu, Bearbeiten, Verwerfen, Löschen and Kopieren do
		/// nothing here.
		/// </summary>
		private void DefaultButtons() 
		{
			buNeu.Visible		= false;
			buBearbeiten.Visible= false;
			buSpeichern.Visible = false;
			buVerwerfen.Visible = false;
			buLöschen.Visible	= false;
			buKopieren.Visible	= false;
		}

		protected override void Neu()
		{
		}

		protected override void Bearbeiten()
		{
		}

		/// <summary>
		/// Reports success without writing anything, so a save request from the base form never
		/// fails.
		/// </summary>
		protected override bool Speichern()
		{
			return true;
		}

		protected override void Verwerfen()
		{
		}

		protected override void Löschen()
		{
		}

		/// <summary>
		/// Both lists can print in one call: the simple journal first, then the detailed one, each
		/// in its own modal preview.
		/// </summary>
		protected override void Drucken()
		{
			try 
			{
				if(ucSuchPanel.EinfachBuchungListView.Items.Count > 0)
				{
					DruckenEinfach();
				}

				if(ucSuchPanel.DetailBuchungListView.Items.Count > 0)
				{
					DruckenDetailliert();
				}

				// Asked once after both previews; the default button is No, so pressing Enter does
				// not mark anything.
				if(!ucSuchPanel.Wiederholung)
				{
					DialogResult dr = MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ist der Druck in Ordnung?\nDie Buchungen werden als gedruckt gekennzeichnet und\nein weiterer Ausdruck des Buchungsjournals kann nur über den Infodruck erfolgen."),
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (dr == DialogResult.Yes)
					{
						// Only on Yes is the print status set and focus returned to the search
						// field; on No the journal stays printable.
						ReWeModul.Buchung.Data.Standardbuchung.DruckStatusSetzen();
						ucSuchPanel.SuchfeldFokussieren();
					}
				}
			} 
			catch (ApplicationException ex) 
			{
				// Only ApplicationException is caught and shown; any other exception reaches the
				// caller.
				ZephirEvents.Notification( ex );
			}
		}

		protected override void Schnelldrucken()
		{

		}

		protected override void Kopieren()
		{

		}

		protected override void MaskenLaden()
		{

		}

		public void DruckenEinfach()
		{
			// Druckjob anlegen
			try 
			{
				// The report receives this DataSet with its table and column names, so renaming a
				// column changes what the layout can bind to.
				DataSet ds = new DataSet("Buchungsjournal");
				DataTable tabBuchungsjournal;

				tabBuchungsjournal = new DataTable("Buchungsjournal");
				tabBuchungsjournal.Columns.Add("nummer", typeof(int));
				tabBuchungsjournal.Columns.Add("monatjahr", typeof(string));
				tabBuchungsjournal.Columns.Add("belegdatum", typeof(DateTime));
				tabBuchungsjournal.Columns.Add("belegnummer", typeof(string));
				tabBuchungsjournal.Columns.Add("belegnummer2", typeof(string));
				tabBuchungsjournal.Columns.Add("KontoSoll", typeof(string));
				tabBuchungsjournal.Columns.Add("KontoHaben", typeof(string));
				tabBuchungsjournal.Columns.Add("Betrag", typeof(decimal));
				tabBuchungsjournal.Columns.Add("text", typeof(string));
				tabBuchungsjournal.Columns.Add("stschl", typeof(int));
				tabBuchungsjournal.Columns.Add("steuerbetrag", typeof(decimal));
				tabBuchungsjournal.Columns.Add("sitzung", typeof(int));
				tabBuchungsjournal.Columns.Add("herkunft", typeof(string));

				using (IDataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(ucSuchPanel.QueryEinfach))
				{
					while (reader.Read())
					{
						DataRow row = tabBuchungsjournal.NewRow();
						row["nummer"]			= reader.GetInt32("Nummer");
						// Month and year are joined with " / " into one text column.
						row["monatjahr"]		= reader.GetString("Monat") + " / " +  reader.GetString("Jahr");
						// .Date drops the time part so only the calendar day is printed.
						row["belegdatum"]		= reader.GetDateTime("dateBelegDatum").Date;
						row["belegnummer"]		= reader.GetString("aBelegNr1");
						row["belegnummer2"] 	= reader.GetString("aBelegNr2");
						// The account type from GetByID is prepended to the account number text,
						// giving a single combined string per side.
						row["KontoSoll"] 		= KontoArt.GetByID(reader.GetInt32("eKontoArtSoll")) + reader.GetString("KontoSoll");
						row["KontoHaben"]		= KontoArt.GetByID(reader.GetInt32("eKontoArtHaben")) + reader.GetString("KontoHaben");
						row["Betrag"]			= reader.GetDecimal("fpBetrag");
						row["text"]				= reader.GetString("aBuchungText");
						row["stschl"]			= reader.GetInt32("stSchl");
						row["steuerbetrag"]		= reader.GetDecimal("steuer");
						row["sitzung"]			= reader.GetInt32("sitzung");
						// Enum ToString yields the member name, or the plain number when the value
						// has no named member.
						row["herkunft"]			= ((Herkunft)reader.GetInt32("eHerkunft")).ToString();

						tabBuchungsjournal.Rows.Add(row);
					}
				}

				ds.Tables.Add(tabBuchungsjournal);

				// Supplies the print date and time used in the header parameters.
				AuswertungEinrichtung einrichtung = AuswertungEinrichtung.GetEinrichtung(user);

				ArrayList arlParam = new ArrayList();

				arlParam.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				arlParam.Add(new FormParam("KundenKZ", FiBuModul.Base.KontoArt.Kunde.Bezeichnung));
				arlParam.Add(new FormParam("LieferantenKZ", FiBuModul.Base.KontoArt.Lieferant.Bezeichnung));
				arlParam.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
				arlParam.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
				// The currency label is fixed text, not read from the data.
				arlParam.Add(new FormParam("Währung", "EURO"));			
				arlParam.Add(new FormParam("Jahr", ucSuchPanel.Jahr));

				emh.Betreff = "Buchungsjournal(Einfach)";
				emh.Anhang = "Buchungsjournal(Einfach)";

				// ShowDialog blocks until the preview closes; the using block then disposes it.
				using (PreviewForm pv = new PreviewForm(user, 10, 1, 2, 0, arlParam, ds, emh)) 
				{
					pv.Caption = "Buchungsjournal(Einfach)";
					pv.ShowDialog();
				}
			}
			catch (ApplicationException ex)
			{
				// Passes the exception on, so Drucken shows it through its notification.
				throw ex;
			}
		}

		public void DruckenDetailliert()
		{
			// Druckjob anlegen
			try 
			{
				DataSet ds				= new DataSet("Buchungsjournal_D");
				DataTable tabDestinatär	= new DataTable("Buchungsjournal_D");
				// Running control sum, passed to the report as Kontrollsumme.
				decimal decKontrollSumme	= 0.00m;

				tabDestinatär.Columns.Add("nummer", typeof(int));
				tabDestinatär.Columns.Add("monatjahr", typeof(string));
				tabDestinatär.Columns.Add("belegdatum", typeof(DateTime));
				tabDestinatär.Columns.Add("belegnummer", typeof(string));
				tabDestinatär.Columns.Add("Konto", typeof(string));
				tabDestinatär.Columns.Add("GegenKonto", typeof(string));
				tabDestinatär.Columns.Add("Soll", typeof(decimal));
				tabDestinatär.Columns.Add("Haben", typeof(decimal));
				tabDestinatär.Columns.Add("text", typeof(string));
				tabDestinatär.Columns.Add("stschl", typeof(string));
				tabDestinatär.Columns.Add("stsatz", typeof(decimal));
				tabDestinatär.Columns.Add("kst", typeof(string));
				tabDestinatär.Columns.Add("ktr", typeof(string));
				tabDestinatär.Columns.Add("herkunft", typeof(string));

				using (IDataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(ucSuchPanel.QueryDetailliert))
				{
					while (reader.Read())
					{
						DataRow row = tabDestinatär.NewRow();
						row["nummer"]		= reader.GetInt32("Nummer");
						row["monatjahr"]	= reader.GetString("Monat") + " / " + reader.GetString("Jahr");
						row["belegdatum"]	= reader.GetDateTime("dateBelegDatum").Date;
						row["belegnummer"]	= reader.GetString("aBelegNr1");
						row["Konto"]		= KontoArt.GetByID(reader.GetInt32("eKontoArtKonto")) + reader.GetString("Konto");
						row["GegenKonto"]	= KontoArt.GetByID(reader.GetInt32("eKontoArtGegenKonto")) + reader.GetString("GegenKonto");
						row["Soll"]			= reader.GetDecimal("fpUmsatzSoll");
						row["Haben"]		= reader.GetDecimal("fpUmsatzHaben");
						row["text"]			= reader.GetString("text");
						// Unlike the simple journal, the tax key is read and stored as text here.
						row["stschl"]		= reader.GetString("stSchl");
						row["stsatz"]		= reader.GetDecimal("Steuersatz");
						row["kst"]			= reader.GetString("kst");
						row["ktr"]			= reader.GetString("ktr");
						row["herkunft"]		= ((Herkunft)reader.GetInt32("eHerkunft")).ToString();

						// Only rows whose account type is Sachkonto contribute Haben minus Soll.
						// For example, a row with Soll 100 and Haben 0 adds −100, and a matching
						// row with Haben 100 brings the sum back to 0.
						decKontrollSumme += (KontoArt.GetByID(reader.GetInt32("eKontoArtKonto")) == KontoArt.Sachkonto) ? reader.GetDecimal("fpUmsatzHaben") - reader.GetDecimal("fpUmsatzSoll") : 0.00m;

						tabDestinatär.Rows.Add(row);
					}
				}

				ds.Tables.Add(tabDestinatär);
				AuswertungEinrichtung einrichtung = AuswertungEinrichtung.GetEinrichtung(user);
				ArrayList arlParam = new ArrayList();

				arlParam.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				arlParam.Add(new FormParam("KundenKZ", FiBuModul.Base.KontoArt.Kunde.Bezeichnung));
				arlParam.Add(new FormParam("LieferantenKZ", FiBuModul.Base.KontoArt.Lieferant.Bezeichnung));
				arlParam.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
				arlParam.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
				// This header carries the control sum where the simple journal passes the currency
				// label.
				arlParam.Add(new FormParam("Kontrollsumme", decKontrollSumme));			
				arlParam.Add(new FormParam("Jahr", ucSuchPanel.Jahr));

				emh.Betreff = "Buchungsjournal(Detailliert)";
				emh.Anhang = "Buchungsjournal(Detailliert)";

				// Same preview call as the simple journal except for the third number, which
				// selects a different report.
				using (PreviewForm pv = new PreviewForm(user, 10, 1, 3, 0, arlParam, ds, emh)) 
				{
					pv.Caption = "Buchungsjournal(Detailliert)";
					pv.ShowDialog();
				}
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}
		#endregion

		/// <summary>
		/// Calls the simple print directly, bypassing Drucken, so no print-status confirmation
		/// follows.
		/// </summary>
		private void miEinfach_Click(object sender, System.EventArgs e)
		{
			DruckenEinfach();
		}

		/// <summary>
		/// Same as miEinfach_Click for the detailed journal, also without the confirmation step.
		/// </summary>
		private void miDetailliert_Click(object sender, System.EventArgs e)
		{
			DruckenDetailliert();
		}

		private void SucheAusgewählt(object sender, System.EventArgs e)
		{
			// Printing is allowed as soon as either list view holds at least one item.
			buDrucken.Enabled = ucSuchPanel.EinfachBuchungListView.Items.Count > 0 ||
								ucSuchPanel.DetailBuchungListView.Items.Count > 0;
		}
	}
}
