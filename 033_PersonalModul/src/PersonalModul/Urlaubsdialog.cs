/*
 * Dialog for creating or editing one leave entry of an employee. The constructor fills the
 * leave-type list, picks normal, correction or read-only mode, and copies the entry into the mask.
 * The date, half-day and type handlers write the mask straight into the urlaub object so its
 * requested-days text can be refreshed. When OK is pressed, OnClosing validates the input, checks
 * shifts, overlaps and remaining days, and splits a leave crossing New Year into two entries. It
 * then saves the leave and afterwards the employee's balance; on error or cancel the dates,
 * half-day flags and type captured at load are written back.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using PersonalModul.Arbeitszeiterfassung;

#endregion

namespace PersonalModul
{
	public class Urlaubsdialog : WindowsControlLibrary.FenvitoBaseDialog
	{
		#region Variablendefinition

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoComboBox cobUrlaubsart;
		private PersonalPicker ucVertretung;
		private WindowsControlLibrary.FenvitoTextBox tbUrlaubsjahr;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoLabel label17;
		private WindowsControlLibrary.FenvitoTextBox tbBeantragt;
		private WindowsControlLibrary.FenvitoCheckBox cbHalbBis;
		private WindowsControlLibrary.FenvitoCheckBox cbHalbVon;
		private WindowsControlLibrary.FenvitoTextBox tbTelefon;
		private System.Windows.Forms.GroupBox grpUrlaub;
		private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
		private WindowsControlLibrary.FenvitoDatePicker ucdateBis;
		private WindowsControlLibrary.FenvitoDatePicker ucdateVon;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.FenvitoLabel lbWarnung;

		/// <summary>
		/// The entry being edited. The ContentChanged handlers change it directly while the user
		/// types, so it differs from the stored state until it is saved or restored.
		/// </summary>
		private Urlaub urlaub;
		private Personal personal;
		/// <summary>
		/// True only while MaskenLaden fills the controls, so the ContentChanged handlers fired by
		/// that filling do not write back into urlaub or run shift checks.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// Remaining-days source for this employee. OnClosing rebuilds it after a split part is
		/// saved so that part counts against the balance.
		/// </summary>
		private Urlaubsliste uListe;
		/// <summary>
		/// Set to true by OnClosing when a second entry for the following year was saved; it is
		/// public so the opener can read it after the dialog closes.
		/// </summary>
		public bool Split;
		/// <summary>
		/// Length of the entry at opening if it was booked, otherwise 0. On save it is added back
		/// to RestVJ before the new length is taken off: booked 5 days changed to 3 gives RestVJ
		/// minus 3 plus 5, a net gain of 2.
		/// </summary>
		private decimal alteGebuchteUrlaubslänge;
		/// <summary>
		/// von, bis, hvon, hbis and art hold the values at load time, because the handlers
		/// overwrite urlaub and these are written back on cancel or input error.
		/// </summary>
		private FenvitoDate von;
		private FenvitoDate bis;
		private bool hvon, hbis;
		private Urlaubsart art;
		/// <summary>
		/// Taken from the employee and used to build Urlaubsart objects from the combo text.
		/// </summary>
		private DB_Connection dbConn;

		#endregion


		//=============================================================================================================
		// All Managed Resources
		//=============================================================================================================

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			// components is only set by designer code; when it is null, only the base class is
			// disposed.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

	
		//=============================================================================================================
		// Konstruktor
		//=============================================================================================================
		#region Konstruktor
		private void InitializeComponent()
		{
			this.grpUrlaub = new System.Windows.Forms.GroupBox();
			this.lbWarnung = new WindowsControlLibrary.FenvitoLabel();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.ucVertretung = new PersonalModul.PersonalPicker();
			this.cobUrlaubsart = new WindowsControlLibrary.FenvitoComboBox();
			this.tbUrlaubsjahr = new WindowsControlLibrary.FenvitoTextBox();
			this.tbBeantragt = new WindowsControlLibrary.FenvitoTextBox();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.cbHalbBis = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbHalbVon = new WindowsControlLibrary.FenvitoCheckBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucdateBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.ucdateVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.tbTelefon = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpUrlaub.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpUrlaub
			// 
			this.grpUrlaub.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpUrlaub.Controls.Add(this.lbWarnung);
			this.grpUrlaub.Controls.Add(this.tbBemerkungen);
			this.grpUrlaub.Controls.Add(this.ucVertretung);
			this.grpUrlaub.Controls.Add(this.cobUrlaubsart);
			this.grpUrlaub.Controls.Add(this.tbUrlaubsjahr);
			this.grpUrlaub.Controls.Add(this.tbBeantragt);
			this.grpUrlaub.Controls.Add(this.label17);
			this.grpUrlaub.Controls.Add(this.cbHalbBis);
			this.grpUrlaub.Controls.Add(this.cbHalbVon);
			this.grpUrlaub.Controls.Add(this.label3);
			this.grpUrlaub.Controls.Add(this.ucdateBis);
			this.grpUrlaub.Controls.Add(this.ucdateVon);
			this.grpUrlaub.Controls.Add(this.label9);
			this.grpUrlaub.Controls.Add(this.label8);
			this.grpUrlaub.Controls.Add(this.label7);
			this.grpUrlaub.Controls.Add(this.label5);
			this.grpUrlaub.Controls.Add(this.ucAnschrift);
			this.grpUrlaub.Controls.Add(this.tbTelefon);
			this.grpUrlaub.Controls.Add(this.label2);
			this.grpUrlaub.Controls.Add(this.label6);
			this.grpUrlaub.Location = new System.Drawing.Point(0, 0);
			this.grpUrlaub.Name = "grpUrlaub";
			this.grpUrlaub.Size = new System.Drawing.Size(464, 440);
			this.grpUrlaub.TabIndex = 0;
			this.grpUrlaub.TabStop = false;
			// 
			// lbWarnung
			// 
			this.lbWarnung.AutoSize = true;
			this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWarnung.ForeColor = System.Drawing.Color.Red;
			this.lbWarnung.Location = new System.Drawing.Point(94, 440);
			this.lbWarnung.Name = "lbWarnung";
			this.lbWarnung.Size = new System.Drawing.Size(144, 15);
			this.lbWarnung.TabIndex = 56;
			this.lbWarnung.Text = "Nachträgliche Korrektur";
			this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbWarnung.Visible = false;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(96, 376);
			this.tbBemerkungen.MaxLength = 100;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(360, 56);
			this.tbBemerkungen.TabIndex = 9;
			this.tbBemerkungen.TabForwardHandling = false;
			// 
			// ucVertretung
			// 
			this.ucVertretung.BewerberAusblenden = false;
			this.ucVertretung.Location = new System.Drawing.Point(96, 192);
			this.ucVertretung.Mitarbeiter = null;
			this.ucVertretung.Name = "ucVertretung";
			this.ucVertretung.Size = new System.Drawing.Size(360, 24);
			this.ucVertretung.TabIndex = 6;
			// 
			// cobUrlaubsart
			// 
			this.cobUrlaubsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobUrlaubsart.Location = new System.Drawing.Point(96, 160);
			this.cobUrlaubsart.Name = "cobUrlaubsart";
			this.cobUrlaubsart.Size = new System.Drawing.Size(360, 23);
			this.cobUrlaubsart.TabIndex = 5;
			this.cobUrlaubsart.SelectedIndexChanged += new System.EventHandler(this.cobUrlaubsart_SelectedIndexChanged);
			// 
			// tbUrlaubsjahr
			// 
			this.tbUrlaubsjahr.BackColor = System.Drawing.SystemColors.Window;
			this.tbUrlaubsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUrlaubsjahr.Location = new System.Drawing.Point(96, 24);
			this.tbUrlaubsjahr.Name = "tbUrlaubsjahr";
			this.tbUrlaubsjahr.Size = new System.Drawing.Size(72, 21);
			this.tbUrlaubsjahr.TabIndex = 55;
			// 
			// tbBeantragt
			// 
			this.tbBeantragt.BackColor = System.Drawing.Color.Beige;
			this.tbBeantragt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeantragt.Location = new System.Drawing.Point(96, 120);
			this.tbBeantragt.Name = "tbBeantragt";
			this.tbBeantragt.Protected = true;
			this.tbBeantragt.ReadOnly = true;
			this.tbBeantragt.Size = new System.Drawing.Size(88, 21);
			this.tbBeantragt.TabIndex = 5;
			this.tbBeantragt.TabStop = false;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(8, 120);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(60, 15);
			this.label17.TabIndex = 54;
			this.label17.Text = "Beantragt";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbHalbBis
			// 
			this.cbHalbBis.AutoSize = true;
			this.cbHalbBis.Location = new System.Drawing.Point(200, 88);
			this.cbHalbBis.Name = "cbHalbBis";
			this.cbHalbBis.Size = new System.Drawing.Size(86, 19);
			this.cbHalbBis.TabIndex = 4;
			this.cbHalbBis.Text = "Halber Tag";
			this.cbHalbBis.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_HalbBis);
			// 
			// cbHalbVon
			// 
			this.cbHalbVon.AutoSize = true;
			this.cbHalbVon.Location = new System.Drawing.Point(200, 56);
			this.cbHalbVon.Name = "cbHalbVon";
			this.cbHalbVon.Size = new System.Drawing.Size(86, 19);
			this.cbHalbVon.TabIndex = 2;
			this.cbHalbVon.Text = "Halber Tag";
			this.cbHalbVon.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_HalbVon);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 15);
			this.label3.TabIndex = 0;
			this.label3.Text = "Buchungsjahr";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucdateBis
			// 
			this.ucdateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucdateBis.Location = new System.Drawing.Point(96, 88);
			this.ucdateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateBis.Name = "ucdateBis";
			this.ucdateBis.Size = new System.Drawing.Size(96, 26);
			this.ucdateBis.TabIndex = 3;
			this.ucdateBis.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_Bis);
			this.ucdateBis.Leave += new System.EventHandler(this.ucdateBis_Leave);
			// 
			// ucdateVon
			// 
			this.ucdateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucdateVon.Location = new System.Drawing.Point(96, 56);
			this.ucdateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateVon.Name = "ucdateVon";
			this.ucdateVon.Size = new System.Drawing.Size(96, 26);
			this.ucdateVon.TabIndex = 1;
			this.ucdateVon.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_Von);
			this.ucdateVon.Leave += new System.EventHandler(this.ucdateVon_Leave);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 160);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(65, 15);
			this.label9.TabIndex = 46;
			this.label9.Text = "Urlaubsart";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(27, 15);
			this.label8.TabIndex = 45;
			this.label8.Text = "Von";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(25, 15);
			this.label7.TabIndex = 44;
			this.label7.Text = "Bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 192);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(62, 15);
			this.label5.TabIndex = 25;
			this.label5.Text = "Vertretung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAnschrift
			// 
			this.ucAnschrift.Location = new System.Drawing.Point(8, 232);
			this.ucAnschrift.Name = "ucAnschrift";
			this.ucAnschrift.Size = new System.Drawing.Size(448, 112);
			this.ucAnschrift.TabIndex = 7;
			// 
			// tbTelefon
			// 
			this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(96, 344);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Size = new System.Drawing.Size(360, 21);
			this.tbTelefon.TabIndex = 8;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 344);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 15);
			this.label2.TabIndex = 18;
			this.label2.Text = "Telefon";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 376);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(85, 15);
			this.label6.TabIndex = 5;
			this.label6.Text = "Bemerkungen";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.Location = new System.Drawing.Point(304, 448);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 10;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(384, 448);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 11;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// Urlaubsdialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 478);
			this.ControlBox = false;
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.grpUrlaub);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Urlaubsdialog";
			this.Text = "Urlaub";
			this.grpUrlaub.ResumeLayout(false);
			this.grpUrlaub.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// InitializeComponent must run first so the controls exist. personal must be non-null,
		/// since its connection and closed year are read right away.
		/// </summary>
		public Urlaubsdialog (Urlaub urlaub, Personal personal)
		{
			InitializeComponent();
			this.personal = personal;
			this.urlaub = urlaub;
			uListe = new Urlaubsliste ( personal, false );
			dbConn = personal.dbConn;

			// Remembered so a later save can give the old booked days back to the previous-year
			// balance.
			if ( urlaub.gebucht )
			{
                alteGebuchteUrlaubslänge = urlaub.Urlaubslänge;
			}
			else
			{
				alteGebuchteUrlaubslänge = 0;				
			}

			cobUrlaubsart.Items.Clear();
			// Each leave type's uArt name becomes a combo entry. OnClosing and the handlers later
			// rebuild the Urlaubsart from the selected text, so the names act as keys.
			IList urlaubsArtListe = Urlaubsart.AlleLaden(); 
			foreach ( Urlaubsart uart in urlaubsArtListe )
			{
				cobUrlaubsart.Items.Add (uart.uArt);
			}

			ucAnschrift.User = urlaub.user;
			ucVertretung.User = urlaub.user;
			tbUrlaubsjahr.Protected = true;

			// Unbooked leave opens for normal entry. Booked leave is editable only by an admin,
			// as a new entry or when its year is the last closed year, and then opens in correction
			// mode. Otherwise the mask is read-only.
			if (!urlaub.gebucht)
			{
				// Normal entry only sets focus; the mask keeps its default size and year label.
				ucdateVon.Focus();
			}
			else if (isAdmin && (urlaub.IsNew || urlaub.Urlaubsjahr == personal.AktAbschlussJahr))
			{
				// Correction mode enlarges the form and shows the warning label before the focus
				// is set.
				SwitchModus( true );
				ucdateVon.Focus();
			}
			else
			{
				Editiermodus(false);
			}

			// Runs after the mode is chosen; it also takes the snapshot that the restore branches
			// of OnClosing use.
			MaskenLaden();
		}
		#endregion
		
		//=============================================================================================================
		// Methoden
		//=============================================================================================================

		#region isAdmin
		private bool isAdmin
		{
			// Checked again on every access against the current user's roles, so each use reflects
			// the role at that moment.
			get { return User.Current.IsInRole("1D"); }
		}
		#endregion

		#region SwitchModus
		/// <summary>
		/// Correction mode makes the form 25 pixels taller so the red warning label placed below
		/// the group box becomes visible, and renames the year label. The other mode undoes both.
		/// </summary>
		private void SwitchModus(bool korrektur)
		{
			if (korrektur)
			{
				this.Size = new System.Drawing.Size( 472, 525 );
				lbWarnung.Visible = true;
				label3.Text = Sprachtools.Translate("Jahr");
			}
			else
			{
				this.Size = new System.Drawing.Size( 472, 500 );
				lbWarnung.Visible = false;
				label3.Text = Sprachtools.Translate("Buchungsjahr");
			}
		}
		#endregion

		#region MaskenLaden
		/// <summary>
		/// The controls are filled first and the snapshot is taken afterwards; both come from
		/// urlaub as it was passed in.
		/// </summary>
		private void MaskenLaden()
		{
			this.isLoading = true;

			tbBeantragt.Protected = true;

			tbUrlaubsjahr.Text = urlaub.Urlaubsjahr.ToString();
			ucdateVon.FenvitoValue = urlaub.DateVon; 
			ucdateBis.FenvitoValue = urlaub.DateBis;
			cbHalbVon.Checked	  = urlaub.HalbVon;
			cbHalbBis.Checked	  = urlaub.HalbBis;
			ucAnschrift.Anschrift = urlaub.anschrift;
			ucVertretung.Mitarbeiter = urlaub.Vertretung;
			tbBeantragt.Text	  = urlaub.Beantragt;
			cobUrlaubsart.Text	  = urlaub.urlaubsart;
			tbTelefon.Text		  = urlaub.Telefon;
			tbBemerkungen.Text	  = urlaub.Bemerkungen;

			von		= urlaub.DateVon;
			bis		= urlaub.DateBis;
			hvon	= urlaub.HalbVon;
			hbis	= urlaub.HalbBis;
			art		= urlaub.uArt;

			this.isLoading = false;
		}
		#endregion

		#region CheckÜberschneidung
		/// <summary>
		/// Walks every day from start to end inclusive and throws an ApplicationException, which
		/// OnClosing shows, on the first conflict. A half day (the start with HalbVon or the end
		/// with HalbBis) may share the day with other half-day leave or open absences as long as
		/// the summed hours fit the working hours. A full day may hold no absence but this same
		/// leave.
		/// </summary>
		private void CheckÜberschneidung()
		{			
			TimeSpan gesamteZeit = TimeSpan.Zero;
			for ( DateTime datum = ucdateVon.FenvitoValue.Date; datum <= ucdateBis.FenvitoValue.Date; datum = datum.AddDays( 1 ) ) 
			{
				// Hours are summed per day, so the total starts again at zero on each iteration.
				gesamteZeit = TimeSpan.Zero;
				if (datum == ucdateVon.FenvitoValue.Date && cbHalbVon.Checked || datum == ucdateBis.FenvitoValue && cbHalbBis.Checked)
				{
					AbwesenheitenListe abwListe = new AbwesenheitenListe(personal, datum);		
					if ( abwListe.AbwListe.Count != 0 ) 					
					{
						foreach ( Abwesenheit abw in abwListe.AbwListe) 
						{
							// A sick note on the day is never allowed, even beside a half day.
							if (abw.Art == 'K')
							{
								throw new ApplicationException(Sprachtools.Translate( "Im angegebenen Zeitraum existiert bereits eine Krankmeldung."));
							}
							else if (abw.Art == 'U' && abw.ID != urlaub.urlaubID) // ist nicht der gleiche Urlaub
							{
								if (datum == abw.DatumVon && abw.HalbVon || datum == abw.DatumBis && abw.HalbBis)
								{
									gesamteZeit = gesamteZeit.Add(personal.HalberArbeitstag(datum));
								}
								else
								{
									throw new ApplicationException(Sprachtools.Translate( "Im angegebenen Zeitraum existiert bereits ein Urlaubseintrag."));
								}
							}
							else if (abw.Art == 'F')
							{
								// An absence with an end date blocks the day. One with only a
								// start date adds the hours of its Fehlzeit record to the total.
								if ( abw.DatumBis != null )
								{
									throw new ApplicationException(Sprachtools.Translate( "Im angegebenen Zeitraum existiert bereits eine Fehlzeit."));
								}
								else if (abw.DatumBis == null && abw.DatumVon != null)
								{
									Fehlzeit fhlzt = new Fehlzeit(personal, abw.ID);
									gesamteZeit = gesamteZeit.Add(fhlzt.FehlzeitDauerStunden);
								}							
							}
						}
					}
					
					IList al = AnwesenheitListe.AnwesenheitVorhanden(datum, personal);
					if (al.Count != 0)
					{
						// Existing attendance only asks for confirmation, with No as the default
						// button; No aborts the save.
						if(MessageBox.Show(Sprachtools.Translate("Am {0} existiert bereits eine Anwesenheit.\nDer Eintrag dieses Urlaubes führt dazu dass diese bereits geleisteten Stunden als Überstunden gerechnet werden.\nMöchten Sie fortfahren?", datum.ToShortDateString()),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben."));
						}
					}

					// Adds this leave's own half day before comparing with the day's working
					// hours.
					gesamteZeit = gesamteZeit.Add(personal.HalberArbeitstag(datum));
					if (gesamteZeit > personal.Arbeitsstunden(datum))
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer Eintrag des neuen Urlaubes würde die maximal erlaubte Stundenanzahl am {0} überschreiten.", datum.ToShortDateString()));
					}					
				}
				else
				{
					IList al = AnwesenheitListe.AnwesenheitVorhanden(datum, personal);
					if (al.Count != 0)
					{
						if(MessageBox.Show(Sprachtools.Translate("Am {0} existiert bereits eine Anwesenheit.\nDer Eintrag dieses Urlaubes führt dazu dass diese bereits geleisteten Stunden als Überstunden gerechnet werden.\nMöchten Sie fortfahren?", datum.ToShortDateString()),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben."));
						}
					}

					AbwesenheitenListe abwListe = new AbwesenheitenListe(personal, datum);
					
					if ( abwListe.AbwListe.Count != 0 ) 					
					{
						foreach ( Abwesenheit abw in abwListe.AbwListe)						
						{					
							// On a full day every absence except this same leave is a conflict,
							// whatever its type.
							if (abw.Art != 'U' || abw.ID != urlaub.urlaubID)
							{
								throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nIm angegebenen Zeitraum existiert bereits eine Abwesenheit."));
							}
						}
					}
				}
			}
		}
		#endregion

		#region CheckaufSchicht
		/// <summary>
		/// Does nothing unless both dates are set and ordered and the leave type is deducted from
		/// the leave balance. In that case a shift model must exist for every day of the range. The
		/// date handlers call it too, where the exception becomes a calculation-error notice.
		/// </summary>
		private void CheckaufSchicht()
		{
			if ( (ucdateVon.FenvitoValue != null) && (ucdateBis.FenvitoValue != null) && (ucdateVon.FenvitoValue <= ucdateBis.FenvitoValue) )
			{
				if ( urlaub.uArt.abgezogen )
				{
					if ( !personal.SchichtZugeordnet( ucdateVon.FenvitoValue.Date, ucdateBis.FenvitoValue.Date ) )
					{
						throw new ApplicationException(Sprachtools.Translate( "Der Urlaub kann nicht angelegt werden es existiert nicht für jeden Urlaubstag ein Schichtmodell."));
					}
				}
			}
		}
		#endregion


		/// <summary>
		/// Setting DialogResult closes the modal dialog, so the real work happens in OnClosing.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;	
		}

		/// <summary>
		/// The year is derived from the dates first, because the booked flag, the split and the
		/// remaining-days checks all depend on urlaub.Urlaubsjahr.
		/// </summary>
		protected override void OnClosing ( CancelEventArgs e )
		{
            SetUrlaubsjahr();
			base.OnClosing (e);

			// Saving is attempted only on OK, and a booked entry only by an admin. Every other
			// close takes the restore branch, including OK on a read-only booked entry.
			if (this.DialogResult == DialogResult.OK && ((!urlaub.gebucht) || isAdmin))
			{
				if ( !ValidateAllControls( this ) ) 
				{
					// Failed control validation keeps the dialog open without a message from this
					// method.
					e.Cancel = true;
					return;
				}

				try 
				{
					// Halber Tag
					if (cbHalbVon.Checked)
						urlaub.HalbVon = true;
					else
						urlaub.HalbVon = false;
					if (cbHalbBis.Checked)
						urlaub.HalbBis = true;
					else
						urlaub.HalbBis = false;

					// No representative is allowed, but the employee cannot represent themselves.
					if ( ucVertretung.Mitarbeiter == null || ucVertretung.Mitarbeiter.PersID != personal.PersID)
					{
						urlaub.Vertretung = ucVertretung.Mitarbeiter;
					}
					else
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen anderen Vertreter."));
					}

					if (ucdateVon.FenvitoValue == null || ucdateBis.FenvitoValue == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum ein."));
					}

					if ( cobUrlaubsart.Text == "" )
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie eine Urlaubsart."));
					}

					if ( ucdateVon.FenvitoValue.Date > ucdateBis.FenvitoValue.Date)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum liegt vor dem Anfangsdatum."));
					}
				
					// With last closed year J, a non-admin may book from January 1 of J+1 to
					// December 31 of J+2. An admin's start may go back to January 1 of J.
					DateTime vonAbs = new DateTime(personal.AktAbschlussJahr+1, 1, 1);
					DateTime bisAbs = new DateTime(personal.AktAbschlussJahr+2, 12, 31);

					if (isAdmin)
					{
						if ( !(ucdateVon.FenvitoValue >= vonAbs.AddYears(-1)) || !(ucdateBis.FenvitoValue <= bisAbs))
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs kann nur Urlaub im gebuchten Jahr, im aktuellen Buchungsjahr oder im Folgejahr genommen werden."));
						}			
					}
					
					if (!isAdmin)
					{
						if ( !(ucdateVon.FenvitoValue >= vonAbs) || !(ucdateBis.FenvitoValue <= bisAbs))
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs kann nur Urlaub im Buchungsjahr bzw. im Folgejahr genommen werden."));
						}			
					}
				
					// A range across more than one New Year is rejected, so the split below never
					// needs more than two parts.
					if (ucdateBis.FenvitoValue.Date.Year - ucdateVon.FenvitoValue.Date.Year > 1)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDer Urlaub darf maximal in zwei Kalenderjahren liegen."));
					}

					// The start may not be on or after the exit date, and the end may not be after
					// it.
					if (personal.AustrittsDatum != null)
					{
						if (ucdateVon.FenvitoValue >= personal.AustrittsDatum || ucdateBis.FenvitoValue > personal.AustrittsDatum)
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Austrittdatum des Mitarbeiters."));							
						}
					}

				    if (personal.EintrittsDatum != null)
				    {
				        if (ucdateVon.FenvitoValue.Date < personal.EintrittsDatum)
				        {
				            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Eintrittsdatum des Mitarbeiters."));
				        }
				    }

				    // The mask values are copied into urlaub only after the plain input checks
				    // have passed.
				    urlaub.Vertretung= ucVertretung.Mitarbeiter;
					urlaub.DateVon	 = ucdateVon.FenvitoValue;
					urlaub.DateBis	 = ucdateBis.FenvitoValue;
					urlaub.uArt		 = new Urlaubsart ( dbConn, cobUrlaubsart.Text);
					urlaub.urlaubsart= cobUrlaubsart.Text;
					urlaub.Telefon	 = tbTelefon.Text;
					urlaub.Bemerkungen=tbBemerkungen.Text;
					urlaub.anschrift = ucAnschrift.Anschrift;

					// A year at or before the last closed year counts as booked, which changes the
					// remaining-days rules and the balance update below.
					urlaub.gebucht	= (urlaub.Urlaubsjahr <= personal.AktAbschlussJahr);

					// The shift check runs before the overlap check, so a missing shift model
					// fails before any attendance prompt is shown.
					CheckaufSchicht();
					CheckÜberschneidung();						

					// Unpaid leave types need a confirmation, with No as the default.
					if (urlaub.uArt.bezahlt == false)
					{
						if(MessageBox.Show(Sprachtools.Translate("Dieser Urlaub wird nicht bezahlt. Wollen Sie ihn wirklich anlegen?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie eine andere Urlaubsart."));
						}
					}

					Urlaub urlb = null;

					// Split wenn zwei Jahre betroffen
					if (urlaub.DateVon.Date.Year < urlaub.DateBis.Date.Year)
					{						
						urlb= new Urlaub(personal);
						urlb.DateVon = new FenvitoDate(new DateTime(urlaub.Urlaubsjahr+1, 1, 1));
						urlb.DateBis = urlaub.DateBis;							
						urlb.uArt = new Urlaubsart ( dbConn, urlaub.urlaubsart);
						urlb.urlaubsart = urlaub.urlaubsart;
						urlb.Telefon = urlaub.Telefon;
						urlb.Bemerkungen = urlaub.Bemerkungen;
						urlb.anschrift.Übernehmen(urlaub.anschrift);
						urlb.Vertretung = urlaub.Vertretung;
						urlb.HalbBis = urlaub.HalbBis;
						urlaub.HalbBis = false;
						urlb.HalbVon = false;

						urlb.Urlaubsjahr = (urlaub.Urlaubsjahr + 1);

						// Remaining days for the second part come from the booked rule if the
						// first part is booked, otherwise from the following-year rule; urlb's own
						// ID is passed so it is left out of the count.
						decimal resttageOhneAkt = urlaub.gebucht 
                            ? uListe.ResttageOhneAkt(urlb.urlaubID) 
                            : uListe.ResttageOhneAktFolgejahr(urlb.urlaubID);

					    // The second part is checked and saved before the first part is checked,
					    // so the first part's remaining days include it.
					    if (urlb.Urlaubslänge > resttageOhneAkt)
						{
							urlb.Delete();
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie Anzahl der Urlaubstage für das Folgejahr ist überschritten."));
						}
						else
						{
							urlb.Save();					
						}

						// Rebuilt so the remaining-days figures now include the saved second part.
						uListe = new Urlaubsliste( personal, false );

						urlaub.DateBis = new FenvitoDate(new DateTime(urlaub.Urlaubsjahr, 12, 31));
		
						// If the first part exceeds its remaining days, a booked year fails
						// outright. Otherwise an advance may be granted: with 10 days wanted and 7
						// left the advance is 3, which fails if ResttageFolgejahr is only 2. Every
						// failing path deletes urlb.
						if (urlaub.Urlaubslänge > uListe.ResttageOhneAkt(urlaub.urlaubID))
						{
							if(urlaub.gebucht)
							{
								urlb.Delete();
								throw new ApplicationException(Sprachtools.Translate("Die Anzahl der Urlaubstage für das vergangene Jahr ist überschritten."));
							}
							else
							{
								if(MessageBox.Show(Sprachtools.Translate("Die Anzahl der Urlaubstage für das aktuelle Buchungsjahr ist überschritten.\nWollen Sie einen Urlaubsvorschuss gewähren?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo, 
									MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
								{
									urlb.Delete();
									throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
								}
								else if (urlaub.Urlaubslänge - uListe.ResttageOhneAkt(urlaub.urlaubID) > uListe.ResttageFolgejahr)
								{
									urlb.Delete();
									throw new ApplicationException(Sprachtools.Translate("Der Urlaubsvorschuss überschreitet die verfügbaren Urlaubstage des Folgejahres."));
								}
							}
						}

						Split = true;
					}
					else 
					{
						// Without a split, only years up to the year after the closed one are
						// checked against ResttageOhneAkt. A booked year asks for an advance from
						// the current year, and the advance is capped by ResttageFolgejahr in both
						// cases.
						if (urlaub.Urlaubsjahr <= personal.AktAbschlussJahr+1 && urlaub.Urlaubslänge > uListe.ResttageOhneAkt(urlaub.urlaubID))
						{
							if(urlaub.gebucht)
							{
								if(MessageBox.Show(Sprachtools.Translate("Die Anzahl der Urlaubstage für das gebuchte Jahr ist überschritten.\nWollen Sie einen Urlaubsvorschuss aus dem aktuellen Jahr gewähren?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo, 
									MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
								{
									throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
								}
								else if (urlaub.Urlaubslänge - uListe.ResttageOhneAkt(urlaub.urlaubID) > uListe.ResttageFolgejahr)
								{
									throw new ApplicationException(Sprachtools.Translate("Der Urlaubsvorschuss überschreitet die verfügbaren Urlaubstage des Folgejahres."));
								}
							}
							else
							{
								if(MessageBox.Show(Sprachtools.Translate("Die Anzahl der Urlaubstage für das aktuelle Buchungsjahr ist überschritten.\nWollen Sie einen Urlaubsvorschuss gewähren?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo, 
									MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
								{
									throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
								}
								else if (urlaub.Urlaubslänge - uListe.ResttageOhneAkt(urlaub.urlaubID) > uListe.ResttageFolgejahr)
								{
									throw new ApplicationException(Sprachtools.Translate("Der Urlaubsvorschuss überschreitet die verfügbaren Urlaubstage des Folgejahres."));
								}
							}
						}

						// The year two after the closed one has no advance option; exceeding its
						// remaining days fails at once.
						if (urlaub.Urlaubsjahr == personal.AktAbschlussJahr +2 && urlaub.Urlaubslänge > uListe.ResttageOhneAktFolgejahr(urlaub.urlaubID) )
						{
							throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie Anzahl der Urlaubstage für das Folgejahr ist überschritten."));							
						}
					}

					// The leave is saved before the balance. If saving it fails, a second part
					// saved by the split is removed again.
					try
					{
						urlaub.Save();
					}
					catch
					{
						if (urlb != null)
							urlb.Delete();
						throw;
					}

					// Korrektur für einen gebuchter Urlaub. Ist der Urlaub ungebucht wird nix abgezogen, da dies
					// schon vorher geschehen ist als er angelegt wurde
					if (urlaub.gebucht)
					{
						// A booked entry is taken straight off the previous-year balance. Unbooked
						// leave is not deducted here.
						personal.RestVJ -= urlaub.Urlaubslänge; // Resturlaub aus Vorjahr neu berechnen					
					}

					personal.RestVJ += alteGebuchteUrlaubslänge; // Gebuchte Urlaubstage zum neuen Resturlaub hinzurechnen
					// The balance is saved after the leave itself.
					personal.SaveUrlaub();

					// Closings are recomputed only when booked days are involved, now or before
					// the edit. The mask dates are used, which for a split still span both parts.
					if (urlaub.gebucht||(alteGebuchteUrlaubslänge != 0))
						Zeitkonto.AktualisiereAbschlüsse(ucdateVon.FenvitoValue.Date, ucdateBis.FenvitoValue.Date, personal);
				} 
				catch ( ApplicationException ex ) 
				{
					// Only ApplicationException is handled here. The dates, half-day flags and
					// type are restored and e.Cancel keeps the dialog open for correction; the
					// other fields remain as copied from the mask.
					FenvitoEvents.Notification( ex, Sprachtools.Translate("Eingabefehler") );
					// Daten wieder rückersetzen da Änderungen nicht gespeichert werden
					urlaub.DateVon = von;
					urlaub.DateBis = bis;
					urlaub.HalbVon = hvon;
					urlaub.HalbBis = hbis;
					urlaub.uArt = art;
					e.Cancel = true;
				}
			}
			else
			{
				// Daten wieder rückersetzen da Änderungen nicht gespeichert werden
				urlaub.DateVon = von;
				urlaub.DateBis = bis;
				urlaub.HalbVon = hvon;
				urlaub.HalbBis = hbis;
				urlaub.uArt = art;
			}
		}

		/// <summary>
		/// When start and end are the same day and both half-day boxes are ticked, this handler
		/// clears the end box. It then writes dates and type into urlaub, re-runs the shift check
		/// and refreshes the requested-days text from urlaub.Beantragt.
		/// </summary>
		private void ContentChange_Beantragt_Von(object sender, System.EventArgs e)
		{
			try 
			{
				if (ucdateVon.FenvitoValue == ucdateBis.FenvitoValue && cbHalbVon.Checked && cbHalbBis.Checked)
				{
					cbHalbBis.Checked = false;
				}

				if( !isLoading ) 
				{
					urlaub.DateVon = ucdateVon.FenvitoValue;
					urlaub.DateBis = ucdateBis.FenvitoValue;
					urlaub.uArt = new Urlaubsart ( dbConn, cobUrlaubsart.Text);
					CheckaufSchicht();
				
					// The start half-day box is locked while no start date is set.
					if (ucdateVon.FenvitoValue != null)
						cbHalbVon.Protected = false;
					else
						cbHalbVon.Protected = true;
					
					tbBeantragt.Text = urlaub.Beantragt;
				}
			}
			catch (Exception exc)
			{
				FenvitoEvents.Notification( exc, Sprachtools.Translate("Berechnungsfehler"));
			}
		}

		/// <summary>
		/// Mirror of the start-date handler: on a same-day double half day it clears the start box,
		/// and it locks the end half-day box while the end date is empty.
		/// </summary>
		private void ContentChange_Beantragt_Bis(object sender, System.EventArgs e)
		{
			try 
			{
				if (ucdateVon.FenvitoValue == ucdateBis.FenvitoValue && cbHalbVon.Checked && cbHalbBis.Checked)
				{
					cbHalbVon.Checked = false;
				}

				if ( !isLoading )
				{
					urlaub.DateBis = ucdateBis.FenvitoValue;
					urlaub.DateVon = ucdateVon.FenvitoValue;
					urlaub.uArt = new Urlaubsart ( dbConn, cobUrlaubsart.Text);
					// Like the start-date handler, this writes into urlaub and checks shifts only
					// when the mask is not loading.
					CheckaufSchicht();
				}
					
				if ( !isLoading ) 
				{
					if (ucdateBis.FenvitoValue != null)
						cbHalbBis.Protected = false;
					else
						cbHalbBis.Protected = true;
					
					tbBeantragt.Text = urlaub.Beantragt;
				}
			}
			catch (Exception exc)
			{
				FenvitoEvents.Notification( exc, Sprachtools.Translate("Berechnungsfehler"));
			}
		}

		/// <summary>
		/// Keeps only one half-day flag on a single-day leave, writes the start flag into urlaub
		/// and refreshes the requested days. It does not run the shift check.
		/// </summary>
		private void ContentChange_Beantragt_HalbVon(object sender, System.EventArgs e)
        {		
			try 
			{
				if ( ucdateVon.FenvitoValue == ucdateBis.FenvitoValue && cbHalbVon.Checked && cbHalbBis.Checked)
				{
					cbHalbBis.Checked = false;
				}

				if( !isLoading ) 
				{
					urlaub.DateVon = ucdateVon.FenvitoValue;
					urlaub.HalbVon = cbHalbVon.Checked;
					urlaub.DateBis = ucdateBis.FenvitoValue;
					tbBeantragt.Text = urlaub.Beantragt;
				}
			}
			catch (Exception exc)
			{
				FenvitoEvents.Notification( exc, Sprachtools.Translate("Berechnungsfehler"));
			}
		}

		/// <summary>
		/// Same as the start half-day handler, for the end flag.
		/// </summary>
		private void ContentChange_Beantragt_HalbBis(object sender, System.EventArgs e)
		{
			try 
			{
				if ( ucdateVon.FenvitoValue == ucdateBis.FenvitoValue && cbHalbVon.Checked && cbHalbBis.Checked)
				{
					cbHalbVon.Checked = false;
				}

				if( !isLoading ) 
				{
					urlaub.DateVon = ucdateVon.FenvitoValue;
					urlaub.DateBis = ucdateBis.FenvitoValue;
					urlaub.HalbBis = cbHalbBis.Checked;
					tbBeantragt.Text = urlaub.Beantragt;
				}
			}
			catch (Exception exc)
			{
				FenvitoEvents.Notification( exc, Sprachtools.Translate("Berechnungsfehler"));
			}
		}

		/// <summary>
		/// Recomputes the requested days for the newly chosen type. Unlike the date handlers it
		/// neither checks isLoading nor catches exceptions.
		/// </summary>
		private void cobUrlaubsart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			urlaub.DateVon = ucdateVon.FenvitoValue;
			urlaub.DateBis = ucdateBis.FenvitoValue;
			urlaub.uArt = new Urlaubsart ( dbConn, cobUrlaubsart.Text);
			tbBeantragt.Text = urlaub.Beantragt;	
		}

		/// <summary>
		/// Leaving the start field with the end empty copies the start date into the end picker's
		/// HiddenDate, then updates the year.
		/// </summary>
		private void ucdateVon_Leave(object sender, System.EventArgs e)
		{
			if (ucdateVon.FenvitoValue != null && ucdateBis.FenvitoValue == null)
			{
				ucdateBis.HiddenDate = ucdateVon.FenvitoValue.Date;
			}

			SetUrlaubsjahr();
		}

		/// <summary>
		/// Mirror of the start-field handler: an empty start gets the end date as its HiddenDate.
		/// </summary>
		private void ucdateBis_Leave(object sender, System.EventArgs e)
		{
			if (ucdateBis.FenvitoValue != null && ucdateVon.FenvitoValue == null)
			{
				ucdateVon.HiddenDate = ucdateBis.FenvitoValue.Date;
			}

			SetUrlaubsjahr();
		}

		/// <summary>
		/// The start date's year wins, then the end date's; with both empty the database server's
		/// current year is used. A leave from late December into January therefore belongs to the
		/// December year. Correction mode is on only when that year equals the last closed year.
		/// </summary>
		private void SetUrlaubsjahr()
		{
			if (ucdateVon.FenvitoValue != null)
			{
				urlaub.Urlaubsjahr = ucdateVon.FenvitoValue.Date.Year;
			}
			else if (ucdateBis.FenvitoValue != null)
			{
				urlaub.Urlaubsjahr = ucdateBis.FenvitoValue.Date.Year;
			}
			else
			{
				urlaub.Urlaubsjahr = User.Current.Datenbankverbindung.GetDate().Year;
			}
			tbUrlaubsjahr.Text = urlaub.Urlaubsjahr.ToString();
			SwitchModus(urlaub.Urlaubsjahr == personal.AktAbschlussJahr);
		}
	}
}
