/*
 * Edits one sick note for one employee in a modal dialog and, when it is confirmed, checks it,
 * resolves clashes and saves it. The constructor fills the controls from the Krankmeldung, chooses
 * between normal and correction display from its booked state, year and the user's role, and can
 * lock editing. Leaving either date picker recomputes the booking year on the Krankmeldung and
 * switches the display. OnClosing does all checking and saving: a failed rule shows a message and
 * cancels the close. A note spanning a year end is saved as two notes, and the caller can read the
 * public split and Angepasst flags afterwards.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Summary description for KrankmeldungDialog.
	/// </summary>
	public class KrankmeldungDialog : ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpKrankmeldDialog;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztName;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztFax;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztTel;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztVorwFax;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztVorw;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschriftArzt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateKrankBis;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateKrankVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBuchungsjahr;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobKrankmeldungsart;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		private System.Windows.Forms.Button buOK;
		private Button buAbbrechen;
		private ZephirLabel lbWarnung;

		/// <summary>
		/// Shared with the caller: SetKMJahr writes KrankJahr into it as soon as a date picker is
		/// left, and OnClosing copies every field into it before the checks run, so it is already
		/// changed even when the close is later cancelled.
		/// </summary>
		private Krankmeldung krankmeldung;
		private PersonalModul.Personal personal;
		/// <summary>
		/// Set in OnClosing when the note crossed a year end and a second note was saved for the
		/// following year.
		/// </summary>
		public bool split;
		/// <summary>
		/// Set in CheckÜberschneidung when another sick note, absence or holiday was split or
		/// deleted to make room for this note.
		/// </summary>
		public bool Angepasst;
		/// <summary>
		/// Kept from construction because OnClosing overwrites Gebucht before deciding whether
		/// closed periods must be recomputed; it also triggers recomputing the period the note
		/// covered before the edit.
		/// </summary>
		private bool krankmeldungWarGebucht;

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion	//Dispose

		#region InitializeComponent

		/// <summary>
		/// Builds the layout; both date pickers accept 1900 to 9999, and the warning label sits at
		/// y 472 inside the space that SwitchModus frees by shrinking the remarks box.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpKrankmeldDialog = new System.Windows.Forms.GroupBox();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobKrankmeldungsart = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.tbBuchungsjahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbArztName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArztFax = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArztTel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArztVorwFax = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArztVorw = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAnschriftArzt = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateKrankBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateKrankVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpKrankmeldDialog.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpKrankmeldDialog
			// 
			this.grpKrankmeldDialog.BackColor = System.Drawing.SystemColors.Control;
			this.grpKrankmeldDialog.Controls.Add(this.tbBemerkungen);
			this.grpKrankmeldDialog.Controls.Add(this.lbWarnung);
			this.grpKrankmeldDialog.Controls.Add(this.cobKrankmeldungsart);
			this.grpKrankmeldDialog.Controls.Add(this.tbBuchungsjahr);
			this.grpKrankmeldDialog.Controls.Add(this.label9);
			this.grpKrankmeldDialog.Controls.Add(this.label6);
			this.grpKrankmeldDialog.Controls.Add(this.label8);
			this.grpKrankmeldDialog.Controls.Add(this.label7);
			this.grpKrankmeldDialog.Controls.Add(this.tbArztName);
			this.grpKrankmeldDialog.Controls.Add(this.tbArztFax);
			this.grpKrankmeldDialog.Controls.Add(this.tbArztTel);
			this.grpKrankmeldDialog.Controls.Add(this.tbArztVorwFax);
			this.grpKrankmeldDialog.Controls.Add(this.tbArztVorw);
			this.grpKrankmeldDialog.Controls.Add(this.label5);
			this.grpKrankmeldDialog.Controls.Add(this.label4);
			this.grpKrankmeldDialog.Controls.Add(this.label3);
			this.grpKrankmeldDialog.Controls.Add(this.ucAnschriftArzt);
			this.grpKrankmeldDialog.Controls.Add(this.label2);
			this.grpKrankmeldDialog.Controls.Add(this.label1);
			this.grpKrankmeldDialog.Controls.Add(this.dateKrankBis);
			this.grpKrankmeldDialog.Controls.Add(this.dateKrankVon);
			this.grpKrankmeldDialog.Location = new System.Drawing.Point(0, 0);
			this.grpKrankmeldDialog.Name = "grpKrankmeldDialog";
			this.grpKrankmeldDialog.Size = new System.Drawing.Size(456, 496);
			this.grpKrankmeldDialog.TabIndex = 0;
			this.grpKrankmeldDialog.TabStop = false;
			this.grpKrankmeldDialog.Text = "Krankmeldung";
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(96, 376);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(352, 112);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 44;
			// 
			// lbWarnung
			// 
			this.lbWarnung.AutoSize = true;
			this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbWarnung.ForeColor = Color.Red;
			this.lbWarnung.Location = new System.Drawing.Point(96, 472);
			this.lbWarnung.Name = "lbWarnung";
			this.lbWarnung.Size = new System.Drawing.Size(144, 15);
			this.lbWarnung.TabIndex = 45;
			this.lbWarnung.Text = "Nachträgliche Korrektur";
			this.lbWarnung.TextAlign = ContentAlignment.MiddleLeft;
			this.lbWarnung.Visible = false;
			// 
			// cobKrankmeldungsart
			// 
			this.cobKrankmeldungsart.IsReadOnly = false;
			this.cobKrankmeldungsart.Location = new System.Drawing.Point(96, 96);
			this.cobKrankmeldungsart.Name = "cobKrankmeldungsart";
			this.cobKrankmeldungsart.Size = new System.Drawing.Size(352, 23);
			this.cobKrankmeldungsart.Sorted = true;
			this.cobKrankmeldungsart.TabIndex = 3;
			// 
			// tbBuchungsjahr
			// 
			this.tbBuchungsjahr.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchungsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchungsjahr.Location = new System.Drawing.Point(96, 24);
			this.tbBuchungsjahr.Name = "tbBuchungsjahr";
			this.tbBuchungsjahr.Size = new System.Drawing.Size(72, 21);
			this.tbBuchungsjahr.TabIndex = 43;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 88);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 32);
			this.label9.TabIndex = 41;
			this.label9.Text = "Art der Krankmeldung";
			this.label9.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 15);
			this.label6.TabIndex = 40;
			this.label6.Text = "Buchungsjahr";
			this.label6.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 376);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(85, 15);
			this.label8.TabIndex = 38;
			this.label8.Text = "Bemerkungen";
			this.label8.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 168);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(41, 15);
			this.label7.TabIndex = 37;
			this.label7.Text = "Name";
			this.label7.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tbArztName
			// 
			this.tbArztName.BackColor = System.Drawing.SystemColors.Window;
			this.tbArztName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArztName.Location = new System.Drawing.Point(96, 168);
			this.tbArztName.Name = "tbArztName";
			this.tbArztName.Size = new System.Drawing.Size(224, 21);
			this.tbArztName.TabIndex = 4;
			// 
			// tbArztFax
			// 
			this.tbArztFax.BackColor = System.Drawing.SystemColors.Window;
			this.tbArztFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArztFax.Location = new System.Drawing.Point(200, 344);
			this.tbArztFax.Name = "tbArztFax";
			this.tbArztFax.Size = new System.Drawing.Size(248, 21);
			this.tbArztFax.TabIndex = 9;
			// 
			// tbArztTel
			// 
			this.tbArztTel.BackColor = System.Drawing.SystemColors.Window;
			this.tbArztTel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArztTel.Location = new System.Drawing.Point(200, 312);
			this.tbArztTel.Name = "tbArztTel";
			this.tbArztTel.Size = new System.Drawing.Size(248, 21);
			this.tbArztTel.TabIndex = 7;
			// 
			// tbArztVorwFax
			// 
			this.tbArztVorwFax.BackColor = System.Drawing.SystemColors.Window;
			this.tbArztVorwFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArztVorwFax.Location = new System.Drawing.Point(96, 344);
			this.tbArztVorwFax.Name = "tbArztVorwFax";
			this.tbArztVorwFax.Size = new System.Drawing.Size(104, 21);
			this.tbArztVorwFax.TabIndex = 8;
			// 
			// tbArztVorw
			// 
			this.tbArztVorw.BackColor = System.Drawing.SystemColors.Window;
			this.tbArztVorw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArztVorw.Location = new System.Drawing.Point(96, 312);
			this.tbArztVorw.Name = "tbArztVorw";
			this.tbArztVorw.Size = new System.Drawing.Size(104, 21);
			this.tbArztVorw.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 344);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(26, 15);
			this.label5.TabIndex = 31;
			this.label5.Text = "Fax";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 312);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 15);
			this.label4.TabIndex = 30;
			this.label4.Text = "Telefon";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label3.Location = new System.Drawing.Point(8, 136);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 25;
			this.label3.Text = "Behandelnder Arzt:";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ucAnschriftArzt
			// 
			this.ucAnschriftArzt.Location = new System.Drawing.Point(8, 208);
			this.ucAnschriftArzt.Name = "ucAnschriftArzt";
			this.ucAnschriftArzt.Size = new System.Drawing.Size(440, 96);
			this.ucAnschriftArzt.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(192, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 15);
			this.label2.TabIndex = 23;
			this.label2.Text = "Bis";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 15);
			this.label1.TabIndex = 22;
			this.label1.Text = "Von";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// dateKrankBis
			// 
			this.dateKrankBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateKrankBis.Location = new System.Drawing.Point(232, 56);
            this.dateKrankBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKrankBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateKrankBis.Name = "dateKrankBis";
			this.dateKrankBis.Size = new System.Drawing.Size(88, 24);
			this.dateKrankBis.TabIndex = 2;
			this.dateKrankBis.Leave += new System.EventHandler(this.dateKrankBis_Leave);
			// 
			// dateKrankVon
			// 
			this.dateKrankVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateKrankVon.Location = new System.Drawing.Point(96, 56);
            this.dateKrankVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKrankVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateKrankVon.Name = "dateKrankVon";
			this.dateKrankVon.Size = new System.Drawing.Size(88, 24);
			this.dateKrankVon.TabIndex = 1;
			this.dateKrankVon.Leave += new System.EventHandler(this.dateKrankVon_Leave);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(280, 504);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buKrankOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(368, 504);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buKrankAbbrechen_Click);
			// 
			// KrankmeldungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(458, 535);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.grpKrankmeldDialog);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "KrankmeldungDialog";
			this.Text = "Krankmeldung";
			this.grpKrankmeldDialog.ResumeLayout(false);
			this.grpKrankmeldDialog.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion	// Initialize Component

		#region Konstruktor

		public KrankmeldungDialog(Krankmeldung krankm, Personal pers)
		{
			InitializeComponent();
			
			personal		= pers;
			krankmeldung	= krankm;
			ucAnschriftArzt.User = krankm.user;
			krankmeldungWarGebucht = krankm.Gebucht;
            // Fills the type combo through the current user's database connection; the selection
            // is later set and read as a database key in MaskenLaden and OnClosing.
            this.cobKrankmeldungsart.SetContent("Krankmeldungsart", Benutzerverwaltung.User.Current.Datenbankverbindung,
            "Krankmeldungsart", "KrankmeldungsartID", "Krankmeldungsart");

			// A booked note stays editable only for an admin, and then only when it is new or
			// belongs to the current closing year, which also shows the correction display; in
			// every other booked case Editiermodus(false) is called.
			if (krankm.Gebucht)
			{
				if (isAdmin)
				{
					if (krankmeldung.IsNew || krankmeldung.KrankJahr == pers.AktAbschlussJahr)
					{
						dateKrankVon.Focus();
						SwitchModus(true);
					}
					else
					{
						Editiermodus(false);
					}
				}
				else
				{
					Editiermodus(false);
				}
			}
			else
			{
				dateKrankVon.Focus();
				tbBuchungsjahr.Protected	= true;
			}

			tbBuchungsjahr.Protected	= true;

			// Runs after the mode is chosen, so the controls show the stored values whatever
			// display was picked.
			MaskenLaden();
		}

		#endregion //Konstruktor

		#region Methoden

		private void MaskenLaden()
		{
			tbBuchungsjahr.Text			= krankmeldung.KrankJahr.ToString();
			dateKrankBis.ZephirValue				= krankmeldung.KrankBis;
			dateKrankVon.ZephirValue				= krankmeldung.KrankVon;
			cobKrankmeldungsart.SetSelectedValueDBKey(krankmeldung.KrankmeldungsartID);
			ucAnschriftArzt.Anschrift	= krankmeldung.AnschriftArzt;
			tbArztName.Text				= krankmeldung.ArztName;
			tbArztVorw.Text				= krankmeldung.ArztVorw;
			tbArztTel.Text				= krankmeldung.ArztTel;
			tbArztVorwFax.Text			= krankmeldung.ArztVorwFax;
			tbArztFax.Text				= krankmeldung.ArztFax;
			tbBemerkungen.Text			= krankmeldung.Bemerkungen;
		}

		/// <summary>
		/// Walks every day from Von to Bis inclusive, so a five-day note may ask up to once per day
		/// for attendances and once per clashing absence. Saying No on any prompt throws, which
		/// OnClosing turns into a rollback of the deletions and splits already made for earlier
		/// days.
		/// </summary>
		private void CheckÜberschneidung()
		{
			DateTime datüberschn=dateKrankVon.ZephirValue.Date;
			while (datüberschn <= dateKrankBis.ZephirValue.Date)
			{
				IList anwliste = AnwesenheitListe.AnwesenheitVorhanden(datüberschn, personal);
				if (anwliste.Count > 0)
				{
					if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Eintrag dieser Krankmeldung würde vorhandene Anwesenheiten überschreiben.\nMöchten Sie fortfahren?"),
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						// Attendance IDs come back as strings and are parsed to int to load and
						// delete each attendance.
						foreach (string anw_id in anwliste)
						{
							Anwesenheit a = new Anwesenheit(personal, Int32.Parse(anw_id));
							a.Delete();
						}
					}
					else
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte ändern Sie den Zeitraum."));
					}
				}
				AbwesenheitenListe abl = new AbwesenheitenListe(personal, datüberschn);
				if (abl.AbwListe.Count>0)
				{
					foreach(Abwesenheit abs in abl.AbwListe)
					{
						// The note being edited is skipped, so moving its own dates does not count
						// as a clash with itself.
						if (!(abs.Art == 'K' && abs.ID == krankmeldung.KrankmeldID))
						{
							if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Eintrag dieser Krankmeldung würde vorhandene andere Abwesenheiten überschreiben/anpassen.\nMöchten Sie fortfahren?"),
								WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"),
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								// Every split receives the whole new range, not the single day
								// being checked; an absence type other than K, F or U is prompted
								// for but left untouched.
								switch (abs.Art)
								{
									case 'K':
										Krankmeldung krank = new Krankmeldung(personal, abs.ID);
										krank.SplitKrankmeldung(dateKrankVon.ZephirValue , dateKrankBis.ZephirValue);
										Angepasst = true;
										break;
									case 'F':
										Fehlzeit fehl = new Fehlzeit(personal, abs.ID);
										// A Fehlzeit without an end date cannot be split around
										// the range, so it is deleted.
										if (fehl.DateBis == null)
										{
											fehl.Delete();
										}
										else
										{
											fehl.SplitFehlzeit(dateKrankVon.ZephirValue , dateKrankBis.ZephirValue);
										}
										Angepasst = true;
										break;
									case 'U':
										Urlaub url = new Urlaub(personal, abs.ID);
										url.SplitUrlaub(dateKrankVon.ZephirValue , dateKrankBis.ZephirValue);
										Angepasst = true;
										break;
								}
							}
							else
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte ändern Sie den Zeitraum."));
							}
						}
					}
				}
				datüberschn = datüberschn.AddDays(1);
			}
		}

		/// <summary>
		/// Checks only when both dates are set and in order; the empty and reversed cases are
		/// rejected earlier in OnClosing, which calls this before CheckÜberschneidung.
		/// </summary>
		private void CheckaufSchicht()
		{
			if (dateKrankVon.ZephirValue != null && dateKrankBis.ZephirValue != null && dateKrankVon.ZephirValue.Date <= dateKrankBis.ZephirValue.Date)
			{
				if (!(personal.SchichtZugeordnet(dateKrankVon.ZephirValue.Date , dateKrankBis.ZephirValue.Date)))
				{
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Krankmeldung kann nicht angelegt werden es existiert nicht für jeden Tag ein Schichtmodell."));
				}
			}
		}
		#endregion // Methoden

		#region Events

		private void buKrankOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the form, which runs OnClosing; a failed check there
			// cancels the close and the dialog stays open.
			this.DialogResult = DialogResult.OK;
			
		}

		private void buKrankAbbrechen_Click(object sender, System.EventArgs e)
		{
			// With Cancel, OnClosing skips all checks and nothing is saved.
			this.DialogResult = DialogResult.Cancel;
		}

		private void dateKrankVon_Leave(object sender, System.EventArgs e)
		{
			// Wenn Datum Bis markiert ist und sonst keine Datum vorhanden
			if (dateKrankVon.ZephirValue != null && dateKrankBis.ZephirValue == null)
			{
				// Hands the entered date to the still empty Bis picker as its HiddenDate.
				dateKrankBis.HiddenDate = dateKrankVon.ZephirValue.Date;
			}
			
			SetKMJahr();
		}

		private void dateKrankBis_Leave(object sender, System.EventArgs e)
		{
			// Wenn Datum Von markiert ist und sonst kein Datum vorhanden
			if (dateKrankBis.ZephirValue != null && dateKrankVon.ZephirValue == null)
			{
				dateKrankVon.HiddenDate = dateKrankBis.ZephirValue.Date;
			}
						
			SetKMJahr();
		}

		/// <summary>
		/// beim Abmelden wird eine Jahr automatisch gesetzt --> vergleich von/bis
		/// </summary>
		private void SetKMJahr()
		{
			if (dateKrankVon.ZephirValue != null)
			{
				krankmeldung.KrankJahr = dateKrankVon.ZephirValue.Date.Year;
			}
			else if (dateKrankBis.ZephirValue != null)
			{
				krankmeldung.KrankJahr = dateKrankBis.ZephirValue.Date.Year;
			}
			else
			{
				krankmeldung.KrankJahr = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year;
			}

			tbBuchungsjahr.Text = krankmeldung.KrankJahr.ToString();

			SwitchModus(krankmeldung.KrankJahr == personal.AktAbschlussJahr);
		}

		private bool isAdmin
		{
			get
			{
				// Admin status is a role check on the current user; it widens the allowed date
				// range and the constructor's edit rule.
				return Benutzerverwaltung.User.Current.IsInRole("1D");
			}
		}

		/// <summary>
		/// Correction display shrinks the remarks box from 112 to 92 pixels so its bottom moves
		/// from y 488 to 468, clearing the warning label at y 472.
		/// </summary>
		private void SwitchModus(bool korrektur)
		{
			if (korrektur)
			{
				tbBemerkungen.Height = 92;
				lbWarnung.Visible = true;
				label6.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Jahr");
			}
			else
			{
				tbBemerkungen.Height = 112;
				lbWarnung.Visible = false;
				label6.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Buchungsjahr");
			}
		}

		#endregion // Events

		#region NotifyField Handling

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// Booked notes opened by non-admins close on OK without any check or save.
			if (this.DialogResult == DialogResult.OK && (!krankmeldung.Gebucht || isAdmin))
			{
				if (!ValidateAllControls(this))
				{
					e.Cancel = true;
					return;
				}

				try
				{
					if (cobKrankmeldungsart.Text=="")
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie eine Krankmeldungsart an"));
					}
					if (dateKrankVon.ZephirValue == null || dateKrankBis.ZephirValue == null)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie Anfangs- und Enddatum der Krankmeldung ein."));
					}
					if (dateKrankVon.ZephirValue > dateKrankBis.ZephirValue)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie das Datum. Das Enddatum darf nicht vor dem Anfangsdatum liegen."));
					}
					if (personal.EintrittsDatum != null && dateKrankVon.ZephirValue < personal.EintrittsDatum)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Eintrittsdatum des Mitarbeiters."));
					}
					if (personal.AustrittsDatum != null && dateKrankBis.ZephirValue > personal.AustrittsDatum)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Austrittsdatum des Mitarbeiters."));
					}

					// With closing year Y, ende is 1 January Y+1 and start is 31 December Y+2.
					// Admins may start from 1 January Y, others only from 1 January Y+1, and both
					// must end by 31 December Y+2.
					DateTime ende = new System.DateTime(personal.AktAbschlussJahr+1, 1, 1);
					DateTime start = new System.DateTime(personal.AktAbschlussJahr+2, 12, 31);
					if (isAdmin)
					{
						if (dateKrankVon.ZephirValue < ende.AddYears(-1) || dateKrankBis.ZephirValue > start)
						{
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Krankmeldungen für das gebuchte Jahr, das aktuelle Buchungsjahr oder das Folgejahr angelegt werden."));
						}
					}
					if (!isAdmin)
					{
						if (dateKrankVon.ZephirValue < ende || dateKrankBis.ZephirValue > start)
						{
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Krankmeldungen für das Buchungsjahr bzw. das Folgejahr angelegt werden."));
						}
					}

					// Überschneidung Jahreswechsel greift nach Umstellung auf Kalenderjahr nicht --> max 1 Jahr
					if (dateKrankBis.ZephirValue.Date.Year - dateKrankVon.ZephirValue.Date.Year > 1)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\r\nDie Krankmeldung kann maximal in zwei Kalenderjahren liegen.\r\nGegebenenfalls ist eine weitere Krankmeldung anzulegen."));
					}
					
					// The pre-edit dates are kept so the closed period they covered can be
					// recomputed after the save.
					ZephirDate alteVon					= krankmeldung.KrankVon;
					ZephirDate alteBis					= krankmeldung.KrankBis;
					krankmeldung.KrankVon				= dateKrankVon.ZephirValue;
					krankmeldung.KrankBis				= dateKrankBis.ZephirValue;
					krankmeldung.AnschriftArzt			= ucAnschriftArzt.Anschrift;
					krankmeldung.ArztName				= tbArztName.Text;
					krankmeldung.ArztVorw				= tbArztVorw.Text;
					krankmeldung.ArztTel				= tbArztTel.Text;
					krankmeldung.ArztVorwFax			= tbArztVorwFax.Text;
					krankmeldung.ArztFax				= tbArztFax.Text;
					krankmeldung.Bemerkungen			= tbBemerkungen.Text;
					krankmeldung.KrankmeldungsartID		= cobKrankmeldungsart.GetSelectedValueDBKey();
					// The booking year is taken from the start date again, overriding what
					// SetKMJahr derived.
					krankmeldung.KrankJahr				= krankmeldung.KrankVon.Date.Year;

					// Both checks run after the fields are copied but before anything is saved, so
					// a refused conflict leaves the database unchanged; attendances or absences
					// already deleted or split in CheckÜberschneidung are rolled back if the user
					// refuses a later day.
					CheckaufSchicht();
					personal.dbConn.BeginTransaction();
					CheckÜberschneidung();
					personal.dbConn.Commit();

					// For Von 20 December Y and Bis 10 January Y+1, a new note for 1 to 10 January
					// Y+1 with year Y+1 is saved first, then this note is cut to end on 31
					// December Y.
					if (krankmeldung.KrankVon.Date.Year < krankmeldung.KrankBis.Date.Year)
					{
						Krankmeldung km2 	= new Krankmeldung(personal);
						km2.KrankVon		= new ZephirDate(new DateTime(krankmeldung.KrankJahr+1,1,1));
						km2.KrankBis		= krankmeldung.KrankBis;
						km2.ArztName		= krankmeldung.ArztName;
						km2.ArztVorw		= krankmeldung.ArztVorw;
						km2.ArztTel			= krankmeldung.ArztTel;
						km2.ArztVorwFax		= krankmeldung.ArztVorwFax;
						km2.ArztFax			= krankmeldung.ArztFax;
						km2.Bemerkungen		= krankmeldung.Bemerkungen;
						km2.KrankmeldungsartID = krankmeldung.KrankmeldungsartID;
						km2.AnschriftArzt.Übernehmen(krankmeldung.AnschriftArzt);
						km2.KrankJahr		= krankmeldung.KrankJahr + 1;
						km2.Save();

						krankmeldung.KrankBis = new ZephirDate(new DateTime(krankmeldung.KrankJahr,12,31));
						split = true;
					}

					// Only a note starting in the current closing year is marked as booked.
					krankmeldung.Gebucht	= dateKrankVon.ZephirValue.Date.Year == personal.AktAbschlussJahr;
					krankmeldung.Save();

					// Aktualisierung der Abschlüsse wenn Krankmeldung gebucht ist oder war
					if ( krankmeldung.Gebucht || this.krankmeldungWarGebucht)
					{
						// Uses the dialog's full date range, which still includes the part moved
						// to the second note after a split.
						Arbeitszeiterfassung.Zeitkonto.AktualisiereAbschlüsse(dateKrankVon.ZephirValue.Date, dateKrankBis.ZephirValue.Date, personal);
						// the closed period the sick note was moved out of is recomputed too
						if (this.krankmeldungWarGebucht && alteVon != null && alteBis != null)
							Arbeitszeiterfassung.Zeitkonto.AktualisiereAbschlüsse(alteVon.Date, alteBis.Date, personal);
					}
				}
				catch(Exception exkm)
				{
					// Any exception in the try block lands here, including the input checks thrown
					// before the transaction begins, and cancelling the close keeps the dialog
					// open for correction.
					personal.dbConn.Rollback();
					ZephirEvents.Notification(exkm , WindowsControlLibrary.Globalization.Sprachtools.Translate("Eingabefehler"));
					e.Cancel = true;
				}
			}
		}


		#endregion //NotifyField Handling

	} // ende class KrankmeldungDialog
} // ende namespace PersonalModul
