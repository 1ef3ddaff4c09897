/*
 * Edits one user-defined holiday, either as a fixed date or as an offset in days from another
 * holiday chosen in a combo box. That combo box holds the state's user-defined holidays and the
 * movable holidays passed in. The constructor fills the holiday and weekday combo boxes,
 * preselects the holiday the entry is based on, and then MaskenLaden copies the entry into the
 * controls. The radio buttons switch which controls are editable, and the day count is clamped
 * while typing and refitted into the base holiday's year on leaving. Only a close with OK
 * validates the input, writes it back and inserts or saves the entry; any error cancels the close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using Betriebskalender.Kalender;

namespace PersonalModul.PersonalEinrichtung
{
	/// <summary>
	/// Dialog zur Pflege von Benutzerdefinierten Feiertagen.
	/// </summary>
	public class BenutzerdefinierteFeiertageDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// Obtained in the constructor and used twice: to list the state's holidays for the combo
		/// box, and again for the duplicate-date check in OnClosing.
		/// </summary>
		private PersonalEinrichtung personaleinrichtung;
		/// <summary>
		/// Der gerade bearbeitete Feiertag mit seinen Informationen
		/// </summary>
		BenutzerdefinierterFeiertag benutzerdefinierteFeiertag;

		/// <summary>
		/// Referenz auf das Datum des ausgewählten Feiertages oder das vom Benutzer eingegebene Datum
		/// </summary>
		public ZephirDate dateFeiertag;

		/// <summary>User</summary>
		private User user;

		/// <summary>Zu Berechnung des neuen Feiertages benötigtes Datum. </summary>
		private DateTime cobFeiertageDatum;

		/// <summary>
		/// Gibt an, ob dieser Feiertag neu angelegt wird.
		/// </summary>
		private bool neu;

		/// <summary>Liste mit beweglichen Feiertagen.</summary>
		List<BeweglicherFeiertag> beweglicheFeiertage = new List<BeweglicherFeiertag>();

		/// <summary>
		/// ID des Bundeslandes des Betriebskalenders, von dem dieser Dialog aufgerufen wurde.
		/// </summary>
		private int BundeslandID;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox grpBenutzerdefiniert;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbTagName;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobFeiertage;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raAndererFeiertag;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raFeiertagNeu;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucdateBenutzerdef;
		private System.Windows.Forms.Button buOk;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbTage;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox chkGesperrt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox zcbxWochentag;


		/// <summary>
		/// Erstellt einen neuen Dialog zur Pflege benutzerdefinierter Feiertage.
		/// </summary>
		/// <param name="BenutzerdefinierteFeiertag">Der benutzerdefinierte Feiertag.</param>
		/// <param name="BundeslandID">ID des Bundeslandes des Betriebskalenders, von dem dieser Dialog aufgerufen wurde.</param>
		/// <param name="BwFeiertage">Bewegliche Feiertage.</param>
		public BenutzerdefinierteFeiertageDialog(BenutzerdefinierterFeiertag BenutzerdefinierteFeiertag, int BundeslandID, List<BeweglicherFeiertag> BwFeiertage)
		{
			// Must run first, because everything below fills or reads the controls it creates.
			InitializeComponent();

			// Without a current user the constructor stops here, so the fields stay unset and the
			// combo boxes stay empty.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			// Starting base date for tbTage_Leave is the database's current date, until a selected
			// combo item supplies a holiday's date.
			this.cobFeiertageDatum = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
			this.user = BenutzerdefinierteFeiertag.user;
			this.personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
			this.benutzerdefinierteFeiertag = BenutzerdefinierteFeiertag;
			this.beweglicheFeiertage = BwFeiertage;
			this.BundeslandID = BundeslandID;

			// The combo box mixes two item types, user-defined and movable holidays, so later code
			// tells them apart with "as" casts.
			foreach(BenutzerdefinierterFeiertag bdf in this.personaleinrichtung.AlleFeiertageDiesesBundeslandes(BundeslandID))
				this.cobFeiertage.Items.Add(bdf);

			foreach (BeweglicherFeiertag bwf in BwFeiertage)
				this.cobFeiertage.Items.Add(bwf);

			// The list is sorted by display text, so an item's index does not follow the order in
			// which the items were added.
			this.cobFeiertage.Sorted = true;
			if (this.cobFeiertage.Items.Count > 0)
			{
				// Selecting an index raises SelectedIndexChanged, which sets cobFeiertageDatum and
				// reruns tbTage_Leave; if no item matches the entry's base ID below, index 0 stays
				// selected.
				this.cobFeiertage.SelectedIndex = 0;
				// A movable base ID is checked first; the user-defined base ID is only looked at
				// when the movable ID is not positive.
				if (this.benutzerdefinierteFeiertag.BasiertBeweglFeiertagID > 0)
				{
					for (int i = 0; i < this.cobFeiertage.Items.Count; i++)
					{
						BeweglicherFeiertag bwf = this.cobFeiertage.Items[i] as BeweglicherFeiertag;
						if (bwf != null)
						{
							if (bwf.ID == this.benutzerdefinierteFeiertag.BasiertBeweglFeiertagID)
							{
								this.cobFeiertage.SelectedIndex = i;
								break;
							}
						}
					}
				}
				else if (this.benutzerdefinierteFeiertag.BasiertFeiertagID > 0) 
				{
					for (int i = 0; i < this.cobFeiertage.Items.Count; i++)
					{
						BenutzerdefinierterFeiertag bdf = this.cobFeiertage.Items[i] as BenutzerdefinierterFeiertag;
						if (bdf != null)
						{
							if (bdf.FeiertagID == this.benutzerdefinierteFeiertag.BasiertFeiertagID)
							{
								this.cobFeiertage.SelectedIndex = i;
								break;
							}
						}
					}
				}
			}

			// Index layout: 0 means any weekday, 1 to 7 are the culture's day names starting with
			// Sunday, and 8 is the extra "Monday (or Sunday)" entry. The stored DayOfWeek is
			// therefore the index minus one, so -1 means any day and 1 gives index 2, which is
			// Monday.
			this.zcbxWochentag.Items.Add(Sprachtools.Translate("(jeder Wochentag)"));
			this.zcbxWochentag.Items.AddRange(Thread.CurrentThread.CurrentCulture.DateTimeFormat.DayNames);
			this.zcbxWochentag.Items.Add(Sprachtools.Translate("Montag (oder Sonntag)"));

			// Runs after the weekday combo box is filled, because MaskenLaden selects an index in
			// it.
			this.MaskenLaden();	
		}//public BenutzerdefinierteFeiertageDialog()

		/// <summary>
		/// Führt Datenbankoperationen zum Laden / zur Anzeige der Masken durch.
		/// </summary>
		private void MaskenLaden()
		{
			this.tbTage.@Protected = true;
			this.raFeiertagNeu.Checked = true;
			this.cobFeiertage.@Protected = true;
			this.ucdateBenutzerdef.@Protected = false;
			// A null name marks the entry as new, and neu later decides between InsertNew and Save
			// and enables the duplicate-date check.
			if (this.benutzerdefinierteFeiertag.Bezeichnung == null)
			{
				this.neu = true;
			}
			// Reverses the stored mapping, so DayOfWeek -1 selects index 0, "(jeder Wochentag)".
			this.zcbxWochentag.SelectedIndex = this.benutzerdefinierteFeiertag.DayOfWeek + 1;
			this.tbTage.Value = this.benutzerdefinierteFeiertag.Tage;
			this.tbTagName.Text = this.benutzerdefinierteFeiertag.Bezeichnung;
			this.chkGesperrt.Checked = (this.benutzerdefinierteFeiertag.Status == FeiertagStatus.Gesperrt);
			// With no weekday rule (-1) the picker shows the holiday's own date; otherwise it
			// shows BasisDatum.
			this.ucdateBenutzerdef.ZephirValue = (benutzerdefinierteFeiertag.DayOfWeek == -1) ? new ZephirDate(benutzerdefinierteFeiertag.Datum) : new ZephirDate(benutzerdefinierteFeiertag.BasisDatum);
			this.raAndererFeiertag.Checked = benutzerdefinierteFeiertag.Basiertauf;
		}//private void MaskenLaden()

		/// <summary>
		/// Setzt DialogResult auf Cancel.
		/// </summary>
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}//private void buAbbrechen_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Setzt DialogResult auf OK.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}//private void buOK_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Schreibt das Datum des ausgewählten Feiertages in die Variable cobFeiertageDatum.
		/// </summary>
		private void cobFeiertage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A movable holiday supplies Feiertagsdatum and a user-defined one supplies Datum; any
			// other selection leaves the base date unchanged.
			BeweglicherFeiertag bf = cobFeiertage.SelectedItem as BeweglicherFeiertag;
			if (bf == null)
			{
				BenutzerdefinierterFeiertag bdf = cobFeiertage.SelectedItem as BenutzerdefinierterFeiertag;
				if (bdf != null)
					this.cobFeiertageDatum = bdf.Datum;
			}
			else
				cobFeiertageDatum = bf.Feiertagsdatum;
			// Re-applies the year fitting to the current day count against the newly selected base
			// date.
			this.tbTage_Leave(null, null);
		}//private void cobFeiertage_SelectedIndexChanged(object sender, System.EventArgs e)

		/// <summary>
		/// Leert/füllt die Felder/Comboboxen für Datum, Tage und andere Feiertage, wenn 
		/// die entsprechende RadioButtons ausgewählt sind
		/// </summary>
		private void ContentChange_raAndererFeiertag(object sender, System.EventArgs e)
		{
			// Both radio buttons route here. Based mode locks the date picker and unlocks the day
			// count and the holiday list; fixed-date mode does the reverse.
			if (this.raAndererFeiertag.Checked == true)
			{
				this.ucdateBenutzerdef.@Protected = true;
				this.tbTage.@Protected = false;
				this.cobFeiertage.@Protected = false;
			}
			else if (this.raFeiertagNeu.Checked == true)
			{
				this.ucdateBenutzerdef.@Protected = false;
				this.tbTage.@Protected = true;
				this.cobFeiertage.@Protected = true;
			}
		}

		/// <summary>
		/// Schreibt Benutzereingaben in benutzerdefinierteFeiertag.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Only an OK result is validated and stored; Cancel closes without touching the entry.
			base.OnClosing (e);

			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					// These values are written into the entry before validation, so a failed check
					// still leaves them in the object even though the dialog stays open.
					this.benutzerdefinierteFeiertag.Tage = this.tbTage.Value;
					this.benutzerdefinierteFeiertag.Bezeichnung = this.tbTagName.Text;
					this.benutzerdefinierteFeiertag.AndererFeiertag = this.cobFeiertage.Text;
					this.benutzerdefinierteFeiertag.Basiertauf = this.raAndererFeiertag.Checked;
					this.benutzerdefinierteFeiertag.Status = (chkGesperrt.Checked) ? FeiertagStatus.Gesperrt : FeiertagStatus.Frei;
					this.benutzerdefinierteFeiertag.DayOfWeek = this.zcbxWochentag.SelectedIndex - 1;

					//Bei einem neuen Feiertag prüfen, ob an dem eingegebenen Datum schon ein Feiertag besteht.
					if (!this.ucdateBenutzerdef.@Protected && this.ucdateBenutzerdef.ZephirValue != null && this.neu)
					{
						// Only for a new entry in fixed-date mode. The date is compared first with
						// the movable holidays, then with the state's user-defined holidays, and
						// the first match throws.
						foreach (BeweglicherFeiertag bf in this.beweglicheFeiertage)
							if (this.ucdateBenutzerdef.ZephirValue == bf.Feiertagsdatum)
								throw new ApplicationException(Sprachtools.Translate("An diesen Tage besteht schon ein Feiertag ({0})!\nBitte korrigieren Sie Ihre Eingabe!", bf.Feiertagsname));
						foreach (BenutzerdefinierterFeiertag bdf in this.personaleinrichtung.AlleFeiertageDiesesBundeslandes(this.BundeslandID))
							if (this.ucdateBenutzerdef.ZephirValue != null && this.ucdateBenutzerdef.ZephirValue.Date == bdf.Datum)
								throw new ApplicationException(Sprachtools.Translate("An diesen Tage besteht schon ein Feiertag ({0})!\nBitte korrigieren Sie Ihre Eingabe!", bdf.Bezeichnung));

					}
					
					//Wird ein Datum benutzt, darf es nicht null sein.
					if (!this.ucdateBenutzerdef.@Protected && this.ucdateBenutzerdef.ZephirValue == null)
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum ein!"));

					// An empty name is rejected; the throw is caught below and shown as an input
					// error.
					if (this.tbTagName.Text == "")
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie den Feiertagsnamen ein!"));
	
					if (this.raAndererFeiertag.Checked && this.tbTage.Text.Length == 0)
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Tage ein!"));

					if (this.raAndererFeiertag.Checked && this.cobFeiertage.SelectedIndex <= -1) 
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie den Tag nach aus!"));

					// In based mode SetzeBezug links the entry to the chosen holiday with the day
					// offset. A false result for a user-defined base is reported as a circular
					// reference. A false result for a movable base, or a selection of neither
					// type, is reported as no holiday selected.
					if (this.raAndererFeiertag.Checked)
					{
						bool bezugHergestellt = false;
						BeweglicherFeiertag bwf = this.cobFeiertage.SelectedItem as BeweglicherFeiertag;
						if (bwf == null)
						{
							BenutzerdefinierterFeiertag bdf = this.cobFeiertage.SelectedItem as BenutzerdefinierterFeiertag;
							if (bdf != null)
							{
								bezugHergestellt = this.benutzerdefinierteFeiertag.SetzeBezug(bdf, this.tbTage.Value);
								if (!bezugHergestellt)
								{
									// Cancel keeps the dialog open so the user can pick another
									// holiday; returning skips saving.
									e.Cancel = true;
									MessageBox.Show(this, Sprachtools.Translate("Der Bezug zu {0} kann nicht hergestellt werden.\r\nBitte wählen Sie einen anderen Feiertag.", bdf.ToString()), Sprachtools.Translate("Ringverweis gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return;
								}
							}
						}
						else
						{
							bezugHergestellt = this.benutzerdefinierteFeiertag.SetzeBezug(bwf, this.tbTage.Value);
						}
						if (!bezugHergestellt)
						{
							e.Cancel = true;
							MessageBox.Show(this, Sprachtools.Translate("Es wurde kein Feiertag ausgewählt."), Sprachtools.Translate("Bezug auf anderen Feiertag"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}	

					// Datum is overwritten only in fixed-date mode; in based mode the date comes
					// from the reference set above.
					if (this.raFeiertagNeu.Checked && this.ucdateBenutzerdef.ZephirValue != null)
						this.benutzerdefinierteFeiertag.Datum = this.ucdateBenutzerdef.ZephirValue.Date;

					// The entry is marked as user-defined before it is stored.
					this.benutzerdefinierteFeiertag.Benutzerdef = true;

					//Datensatz Insert / Update
					if (this.neu)
						this.benutzerdefinierteFeiertag.InsertNew();
					// neu was fixed in MaskenLaden, so exactly one of InsertNew and Save runs.
					if (!this.neu)
						this.benutzerdefinierteFeiertag.Save();
				}
				catch(Exception ex)
				{
					// Every exception, including the validation messages above, is shown as a
					// notification, and the close is cancelled.
					ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
					e.Cancel = true;
				}//try...catch
			}//if (this.DialogResult == DialogResult.OK)
		}//protected override void OnClosing(CancelEventArgs e)


		/// <summary>
		/// Überprüft Eingabe der Tage: Wenn nur ein -/+ oder nichts eingegeben wird, wird Wert auf 
		/// 0 bzw. +365 bzw. -365 gesetzt. Dient somit auch als Kontrolle gegen Eingabe fehlerhaft 
		/// zu großer Werte.
		/// </summary>
		private void tbTage_ContentChanged(object sender, System.EventArgs e)
		{
			// Text that does not parse, such as an empty box or a lone sign, becomes 0. Values
			// above 366 become 365 and values below -366 become -365, while 366 and -366 stay
			// unchanged. With MaxLength 4, "9999" becomes 365 and "-999" becomes -365.
			Int32 days = 0;
			if (int.TryParse(tbTage.Text, out days))
			{
				if (days > 366)
					this.tbTage.Value = 365;
				else if (days < -366)
					this.tbTage.Value = -365;
			}
			else
				this.tbTage.Value = 0;
		}//private void tbTage_ContentChanged(object sender, System.EventArgs e)

		/// <summary>
		/// Berechnet das Ergebnisdatum und übergibt das Ergebnis in tbTage.Value.
		/// </summary>
		private void tbTage_Leave(object sender, System.EventArgs e)
		{
			// If the offset leaves the base year, the result keeps its month and day but moves
			// into the base year, and the offset is recalculated. Example: base 2024-12-20 with
			// +15 gives 2025-01-04, which is rebuilt as 2024-01-04, so the box becomes -351.
			DateTime ResultDate = this.cobFeiertageDatum.AddDays(this.tbTage.Value);
			if (ResultDate.Year != this.cobFeiertageDatum.Year)
			{
				// A 29 February result becomes 28 February when the base year is not a leap year,
				// because new DateTime rejects that date.
				ResultDate = new DateTime(this.cobFeiertageDatum.Year, ResultDate.Month, Math.Min(ResultDate.Day, DateTime.DaysInMonth(this.cobFeiertageDatum.Year, ResultDate.Month)));
				TimeSpan diff = ResultDate.Subtract(this.cobFeiertageDatum);
				this.tbTage.Value = diff.Days;
			}
		}//private void tbTage_Leave(object sender, System.EventArgs e)

		/// <summary>
		/// Falls ucdateBenutzerdef gefüllt, wird raFeiertagneu ausgewählt.
		/// </summary>
		private void ucdateBenutzerdef_ContentChanged(object sender, System.EventArgs e)
		{
			// Entering a date switches the dialog to fixed-date mode.
			if (this.ucdateBenutzerdef.ZephirValue != null)
				this.raFeiertagNeu.Checked = true;
		}//private void ucdateBenutzerdef_ContentChanged(object sender, System.EventArgs e)

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's component container is disposed here; the base class then
			// releases the form itself.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpBenutzerdefiniert = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zcbxWochentag = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.chkGesperrt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbTage = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.ucdateBenutzerdef = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.raAndererFeiertag = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raFeiertagNeu = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.cobFeiertage = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTagName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOk = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpBenutzerdefiniert.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpBenutzerdefiniert
			// 
			this.grpBenutzerdefiniert.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grpBenutzerdefiniert.Controls.Add(this.zephirLabel1);
			this.grpBenutzerdefiniert.Controls.Add(this.zcbxWochentag);
			this.grpBenutzerdefiniert.Controls.Add(this.chkGesperrt);
			this.grpBenutzerdefiniert.Controls.Add(this.tbTage);
			this.grpBenutzerdefiniert.Controls.Add(this.ucdateBenutzerdef);
			this.grpBenutzerdefiniert.Controls.Add(this.raAndererFeiertag);
			this.grpBenutzerdefiniert.Controls.Add(this.raFeiertagNeu);
			this.grpBenutzerdefiniert.Controls.Add(this.cobFeiertage);
			this.grpBenutzerdefiniert.Controls.Add(this.label3);
			this.grpBenutzerdefiniert.Controls.Add(this.tbTagName);
			this.grpBenutzerdefiniert.Controls.Add(this.label1);
			this.grpBenutzerdefiniert.Location = new System.Drawing.Point(4, 4);
			this.grpBenutzerdefiniert.Name = "grpBenutzerdefiniert";
			this.grpBenutzerdefiniert.Size = new System.Drawing.Size(433, 307);
			this.grpBenutzerdefiniert.TabIndex = 0;
			this.grpBenutzerdefiniert.TabStop = false;
			this.grpBenutzerdefiniert.Text = "Feiertage";
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(73, 203);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(115, 18);
			this.zephirLabel1.TabIndex = 17;
			this.zephirLabel1.Text = "Immer am";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// zcbxWochentag
			// 
			this.zcbxWochentag.BackColor = System.Drawing.SystemColors.Window;
			this.zcbxWochentag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbxWochentag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zcbxWochentag.Location = new System.Drawing.Point(194, 201);
			this.zcbxWochentag.Name = "zcbxWochentag";
			this.zcbxWochentag.SelectedID = 0;
			this.zcbxWochentag.Size = new System.Drawing.Size(222, 23);
			this.zcbxWochentag.TabIndex = 16;
			// 
			// chkGesperrt
			// 
			this.chkGesperrt.AutoSize = true;
			this.chkGesperrt.Location = new System.Drawing.Point(16, 252);
			this.chkGesperrt.Name = "chkGesperrt";
			this.chkGesperrt.Size = new System.Drawing.Size(74, 19);
			this.chkGesperrt.TabIndex = 15;
			this.chkGesperrt.Text = "Gesperrt";
			this.chkGesperrt.UseVisualStyleBackColor = true;
			// 
			// tbTage
			// 
			this.tbTage.BackColor = System.Drawing.SystemColors.Window;
			this.tbTage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTage.Location = new System.Drawing.Point(16, 164);
			this.tbTage.MaxLength = 4;
			this.tbTage.Name = "tbTage";
			this.tbTage.Size = new System.Drawing.Size(51, 21);
			this.tbTage.TabIndex = 14;
			this.tbTage.ContentChanged += new System.EventHandler(this.tbTage_ContentChanged);
			this.tbTage.Leave += new System.EventHandler(this.tbTage_Leave);
			// 
			// ucdateBenutzerdef
			// 
			this.ucdateBenutzerdef.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateBenutzerdef.Location = new System.Drawing.Point(328, 72);
			this.ucdateBenutzerdef.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateBenutzerdef.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateBenutzerdef.Name = "ucdateBenutzerdef";
			this.ucdateBenutzerdef.Size = new System.Drawing.Size(88, 21);
			this.ucdateBenutzerdef.TabIndex = 13;
			this.ucdateBenutzerdef.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.ucdateBenutzerdef.Uhrzeitmöglich = false;
			this.ucdateBenutzerdef.ContentChanged += new System.EventHandler(this.ucdateBenutzerdef_ContentChanged);
			// 
			// raAndererFeiertag
			// 
			this.raAndererFeiertag.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.raAndererFeiertag.Location = new System.Drawing.Point(16, 104);
			this.raAndererFeiertag.Name = "raAndererFeiertag";
			this.raAndererFeiertag.Size = new System.Drawing.Size(306, 26);
			this.raAndererFeiertag.TabIndex = 11;
			this.raAndererFeiertag.Text = "Feiertag basiert auf einem anderen Feiertag";
			this.raAndererFeiertag.UseVisualStyleBackColor = false;
			this.raAndererFeiertag.ContentChanged += new System.EventHandler(this.ContentChange_raAndererFeiertag);
			// 
			// raFeiertagNeu
			// 
			this.raFeiertagNeu.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.raFeiertagNeu.Checked = true;
			this.raFeiertagNeu.Location = new System.Drawing.Point(16, 72);
			this.raFeiertagNeu.Name = "raFeiertagNeu";
			this.raFeiertagNeu.Size = new System.Drawing.Size(306, 25);
			this.raFeiertagNeu.TabIndex = 9;
			this.raFeiertagNeu.TabStop = true;
			this.raFeiertagNeu.Text = "Feiertag ist an folgendem Tag";
			this.raFeiertagNeu.UseVisualStyleBackColor = false;
			this.raFeiertagNeu.ContentChanged += new System.EventHandler(this.ContentChange_raAndererFeiertag);
			// 
			// cobFeiertage
			// 
			this.cobFeiertage.BackColor = System.Drawing.SystemColors.Window;
			this.cobFeiertage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobFeiertage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobFeiertage.Location = new System.Drawing.Point(194, 163);
			this.cobFeiertage.Name = "cobFeiertage";
			this.cobFeiertage.SelectedID = 0;
			this.cobFeiertage.Size = new System.Drawing.Size(222, 23);
			this.cobFeiertage.Sorted = true;
			this.cobFeiertage.TabIndex = 8;
			this.cobFeiertage.SelectedIndexChanged += new System.EventHandler(this.cobFeiertage_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(73, 165);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(115, 18);
			this.label3.TabIndex = 7;
			this.label3.Text = "Tage nach";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbTagName
			// 
			this.tbTagName.BackColor = System.Drawing.SystemColors.Window;
			this.tbTagName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTagName.Location = new System.Drawing.Point(64, 24);
			this.tbTagName.MaxLength = 32767;
			this.tbTagName.Name = "tbTagName";
			this.tbTagName.Size = new System.Drawing.Size(352, 21);
			this.tbTagName.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOk
			// 
			this.buOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOk.Location = new System.Drawing.Point(270, 322);
			this.buOk.Name = "buOk";
			this.buOk.Size = new System.Drawing.Size(75, 23);
			this.buOk.TabIndex = 1;
			this.buOk.Text = "OK";
			this.buOk.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.Location = new System.Drawing.Point(358, 322);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// BenutzerdefinierteFeiertageDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(443, 354);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOk);
			this.Controls.Add(this.grpBenutzerdefiniert);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "BenutzerdefinierteFeiertageDialog";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Text = "Benutzerdefinierte Feiertage";
			this.grpBenutzerdefiniert.ResumeLayout(false);
			this.grpBenutzerdefiniert.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
