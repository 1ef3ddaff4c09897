/*
 * Shows a modal form for entering or editing a message on a resource: who handles it, its type, a
 * start date and time, an optional end, and a remark. The two static MeldungDialog methods create
 * the form, prefill it and call ShowDialog. Only when the result is OK do they merge each date
 * picker with its time picker into one ZephirDate and hand the values to Meldung. Closing with OK
 * passes through OnClosing, which runs EingabePrüfen and keeps the form open while the input is
 * invalid.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using PersonalModul;
using PPS;
using PPS.Enumerations;
using PPS.Ressourcen.Meldungen;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Summary description for MeldeDialog.
	/// </summary>
	public class MeldeDialog : ZephirBaseDialog
	{
		#region Designer
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;//Variable to support designer
		private System.Windows.Forms.GroupBox gbMeldung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label39;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBemerkung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private System.Windows.Forms.Button buMelden;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private PersonalModul.PersonalPicker ucPersonal;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobMeldTyp;
		/// <summary>
		/// These pickers show only the time of day, and only their time part is read; the calendar
		/// day always comes from dateVon or dateBis.
		/// </summary>
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker datetimeVon;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker datetimeBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        /// <summary>
        /// dateVon is configured with AllowEmpty false, and the code treats a null dateBis as a
        /// message without an end.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbMeldung = new System.Windows.Forms.GroupBox();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.datetimeBis = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.datetimeVon = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rtbBemerkung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobMeldTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.buMelden = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.gbMeldung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeldung
            // 
            this.gbMeldung.Controls.Add(this.dateBis);
            this.gbMeldung.Controls.Add(this.dateVon);
            this.gbMeldung.Controls.Add(this.label5);
            this.gbMeldung.Controls.Add(this.label4);
            this.gbMeldung.Controls.Add(this.datetimeBis);
            this.gbMeldung.Controls.Add(this.datetimeVon);
            this.gbMeldung.Controls.Add(this.label6);
            this.gbMeldung.Controls.Add(this.ucPersonal);
            this.gbMeldung.Controls.Add(this.label3);
            this.gbMeldung.Controls.Add(this.label2);
            this.gbMeldung.Controls.Add(this.label39);
            this.gbMeldung.Controls.Add(this.rtbBemerkung);
            this.gbMeldung.Controls.Add(this.label1);
            this.gbMeldung.Controls.Add(this.cobMeldTyp);
            this.gbMeldung.Location = new System.Drawing.Point(0, 0);
            this.gbMeldung.Name = "gbMeldung";
            this.gbMeldung.Size = new System.Drawing.Size(376, 256);
            this.gbMeldung.TabIndex = 0;
            this.gbMeldung.TabStop = false;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(280, 88);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(87, 20);
            this.dateBis.TabIndex = 43;
            // 
            // dateVon
            // 
            this.dateVon.AllowEmpty = false;
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(112, 88);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(87, 20);
            this.dateVon.TabIndex = 42;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(224, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 23);
            this.label5.TabIndex = 41;
            this.label5.Text = "bis";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 23);
            this.label4.TabIndex = 40;
            this.label4.Text = "Zeit von";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // datetimeBis
            // 
            this.datetimeBis.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.datetimeBis.Location = new System.Drawing.Point(280, 120);
            this.datetimeBis.Name = "datetimeBis";
            this.datetimeBis.ShowUpDown = true;
            this.datetimeBis.Size = new System.Drawing.Size(88, 21);
            this.datetimeBis.TabIndex = 39;
            // 
            // datetimeVon
            // 
            this.datetimeVon.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.datetimeVon.Location = new System.Drawing.Point(112, 120);
            this.datetimeVon.Name = "datetimeVon";
            this.datetimeVon.ShowUpDown = true;
            this.datetimeVon.Size = new System.Drawing.Size(88, 21);
            this.datetimeVon.TabIndex = 38;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 23);
            this.label6.TabIndex = 35;
            this.label6.Text = "Bearbeiter";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPersonal
            // 
            this.ucPersonal.BewerberAusblenden = false;
            this.ucPersonal.Location = new System.Drawing.Point(112, 24);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Size = new System.Drawing.Size(256, 21);
            this.ucPersonal.TabIndex = 34;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(224, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 23);
            this.label3.TabIndex = 29;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 28;
            this.label2.Text = "Bemerkung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(8, 88);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(96, 23);
            this.label39.TabIndex = 26;
            this.label39.Text = "Datum von";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbBemerkung
            // 
            this.rtbBemerkung.AcceptsTab = true;
            this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBemerkung.HideSelection = false;
            this.rtbBemerkung.Location = new System.Drawing.Point(112, 152);
            this.rtbBemerkung.Name = "rtbBemerkung";
            this.rtbBemerkung.Protected = false;
            this.rtbBemerkung.Size = new System.Drawing.Size(256, 96);
            this.rtbBemerkung.TabIndex = 5;
            this.rtbBemerkung.TabStop = false;
            this.rtbBemerkung.Text = "zephirRichTextBox3";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Art der Meldung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobMeldTyp
            // 
            this.cobMeldTyp.Location = new System.Drawing.Point(112, 56);
            this.cobMeldTyp.Name = "cobMeldTyp";
            this.cobMeldTyp.Size = new System.Drawing.Size(256, 23);
            this.cobMeldTyp.TabIndex = 0;
            this.cobMeldTyp.Text = "zephirComboBox1";
            // 
            // buMelden
            // 
            this.buMelden.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buMelden.Location = new System.Drawing.Point(192, 264);
            this.buMelden.Name = "buMelden";
            this.buMelden.Size = new System.Drawing.Size(75, 23);
            this.buMelden.TabIndex = 0;
            this.buMelden.Text = "Melden";
            this.buMelden.Click += new System.EventHandler(this.buMelden_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(280, 264);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 1;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // MeldeDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(378, 295);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buMelden);
            this.Controls.Add(this.gbMeldung);
            this.Name = "MeldeDialog";
            this.Text = "Meldungen";
            this.gbMeldung.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Konstruktor
		/// <summary>
		/// Private, so the form is only created through the MeldungDialog methods, which read the
		/// controls directly after ShowDialog returns.
		/// </summary>
		private MeldeDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Without a logged-in user the rest of the setup is skipped, so the picker user, the
            // type list and the start date stay as the designer left them.
            if (Benutzerverwaltung.User.Current == null)
                return;

            ucPersonal.User = Benutzerverwaltung.User.Current;

			// DropDownList limits the choice to the MeldungsTyp values, so a SelectedIndex of -1
			// in EingabePrüfen means no type was picked.
			cobMeldTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cobMeldTyp.Items.Clear();
			cobMeldTyp.Items.AddRange(MeldungsTyp.GetValues());
			// Replaces the designer placeholder text with an empty remark.
			rtbBemerkung.Text = "";
			dateVon.ZephirValue = new ZephirDate(DateTime.Now);
		}
		#endregion

        #region Methoden

        /// <summary>
        /// True, wenn sich die Zeiträume von1-bis1 und von2-bis2 überschneiden (Grenzen eingeschlossen).
        /// </summary>
        public static bool VergleicheDatum(ZephirDate von1, ZephirDate bis1, ZephirDate von2, ZephirDate bis2)
        {
            // Both bounds are inclusive. For example, days 1–5 and 5–9 overlap because 1 <= 9 and
            // 5 <= 5, but 1–5 and 6–9 do not, because 6 <= 5 fails.
            return von1.Date <= bis2.Date && von2.Date <= bis1.Date;
        }

        /// <summary>
        /// Öffnet den Dialog für eine neue Meldung bei der entsprechenden Ressource.
        /// </summary>
        /// <param name="ressource">die Ressource, die gemeldet werden soll</param>
        public static DialogResult MeldungDialog(IRessourcenInterface ressource)
        {
            MeldeDialog d = new MeldeDialog();
            // A new message preselects the logged-in user as the person handling it.
            if (Benutzerverwaltung.User.Current != null)
                d.ucPersonal.PersID = Benutzerverwaltung.User.Current.PersID;

            // ShowDialog returns only after OnClosing has let the form close, so an OK result here
            // means EingabePrüfen passed.
            DialogResult result = d.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Takes year, month and day from dateVon and the time from datetimeVon. For
                // example, day D plus 08:30:00 becomes D 08:30:00.
                ZephirDate von = new ZephirDate(new DateTime(d.dateVon.ZephirValue.Date.Year, d.dateVon.ZephirValue.Date.Month, d.dateVon.ZephirValue.Date.Day, d.datetimeVon.Value.Hour, d.datetimeVon.Value.Minute, d.datetimeVon.Value.Second, d.datetimeVon.Value.Millisecond));
                ZephirDate bis = null;
                // With no end date, bis stays null and is saved as an open-ended message.
                if (d.dateBis.ZephirValue != null)
                    bis = new ZephirDate(new DateTime(d.dateBis.ZephirValue.Date.Year, d.dateBis.ZephirValue.Date.Month, d.dateBis.ZephirValue.Date.Day, d.datetimeBis.Value.Hour, d.datetimeBis.Value.Minute, d.datetimeBis.Value.Second, d.datetimeBis.Value.Millisecond));
                try
                {
                    // The selected item is cast with as, so a selection that is not a MeldungsTyp
                    // would be passed as null.
                    Meldung.SaveNewMeldung(ressource.RessourcenHeaderID,
                                          d.ucPersonal.PersID,
                                          von,
                                          bis,
                                          d.rtbBemerkung.Text,
                                          d.cobMeldTyp.SelectedItem as MeldungsTyp);
                }
                catch (ArgumentException q)
                {
                    // Both catch branches only report the error through ZephirEvents. The method
                    // still returns OK even when saving failed.
                    ZephirEvents.Notification(q);
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
            // Disposed only after all control values have been read, and on every path, whether
            // the result is OK or Cancel.
            d.Dispose();
            return result;
        }

        /// <summary>
        /// Öffnet den Dialog für eine vorhandene Meldung und speichert die Änderungen.
        /// </summary>
        /// <param name="ressource">die zu meldende Ressource</param>
        /// <param name="meldung">die zu bearbeitende Meldung</param>
        public static DialogResult MeldungDialog(IRessourcenInterface ressource, Meldung meldung)
        {
            // The edit variant fills every control from the existing message before showing the
            // form.
            MeldeDialog d = new MeldeDialog();
            //fülle Felder mit Uhrzeit von Meldung
            d.dateVon.ZephirValue = meldung.DatetimeVon;
            // The full DateTime is assigned, but the time-only format means only its time of day
            // is shown and later read back.
            d.datetimeVon.Value = meldung.DatetimeVon.Date;
            d.dateBis.ZephirValue = meldung.DatetimeBis;
            // With no end on the message, datetimeBis keeps its default value and dateBis stays
            // empty.
            if (meldung.DatetimeBis != null)
            {
                d.datetimeBis.Value = meldung.DatetimeBis.Date;
            }
            d.cobMeldTyp.SelectedItem = meldung.MeldungsTyp;
            d.ucPersonal.PersID = meldung.BearbeiterID;
            d.rtbBemerkung.Text = meldung.Bemerkung;

            DialogResult result = d.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Rebuilds start and end exactly as for a new message, so an end date the user
                // removed yields a null bis.
                ZephirDate von = new ZephirDate(new DateTime(d.dateVon.ZephirValue.Date.Year, d.dateVon.ZephirValue.Date.Month, d.dateVon.ZephirValue.Date.Day, d.datetimeVon.Value.Hour, d.datetimeVon.Value.Minute, d.datetimeVon.Value.Second, d.datetimeVon.Value.Millisecond));
                ZephirDate bis = null;
                if (d.dateBis.ZephirValue != null)
                    bis = new ZephirDate(new DateTime(d.dateBis.ZephirValue.Date.Year, d.dateBis.ZephirValue.Date.Month, d.dateBis.ZephirValue.Date.Day, d.datetimeBis.Value.Hour, d.datetimeBis.Value.Minute, d.datetimeBis.Value.Second, d.datetimeBis.Value.Millisecond));
                try
                {
                    meldung.UpdateMeldung(meldung,
                                          d.ucPersonal.PersID,
                                          bis,
                                          von,
                                          d.rtbBemerkung.Text,
                                          d.cobMeldTyp.SelectedItem as MeldungsTyp);
                }
                catch (ArgumentException q)
                {
                    ZephirEvents.Notification(q);
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
            // Disposed after the update attempt, regardless of its outcome.
            d.Dispose();
            return result;
        }
        #endregion

        #region Standardroutinen
        /// <summary>
        /// Prüft die Eingaben auf Plausibilität.
        /// </summary>
        private bool EingabePrüfen()
        {
            // Checks run in order and stop at the first failure, so the user sees at most one
            // message per attempt.
            if (!ValidateAllControls(this))
                return false;

            // Checks the resolved Mitarbeiter rather than PersID, so an ID that resolves to no
            // person counts as missing.
            if (ucPersonal.Mitarbeiter == null)
            {
                MessageBox.Show(
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurde kein Bearbeiter angegeben"),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return false;
            }

            if (cobMeldTyp.SelectedIndex == -1)
            {
                MessageBox.Show(
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurde kein Meldungstyp angegeben"),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return false;
            }

            // Without an end date nothing is left to compare, and the input is accepted.
            if (dateBis.ZephirValue != null)
            {
                // Compares calendar days first. Start day 10 with end day 9 is rejected here,
                // whatever the times are.
                if (dateVon.ZephirValue.Date > dateBis.ZephirValue.Date)
                {
                    MessageBox.Show(
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Ende der Meldung kann nicht vor dem Anfang liegen.\nBitte Datum korrigieren."),
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    return false;
                }

                // Times are only compared on the same day. For example, 10:00 to 09:00 on one day
                // is rejected, while 23:00 on day 9 to 01:00 on day 10 passes.
                if (dateVon.ZephirValue.Date == dateBis.ZephirValue.Date && datetimeVon.Value.TimeOfDay > datetimeBis.Value.TimeOfDay)
                {
                    MessageBox.Show(
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Ende der Meldung kann nicht vor dem Anfang liegen.\nBitte Zeit korrigieren."),
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    return false;
                }
            }

            return true;
        }

        #region EventHandler
        /// <summary>
        /// Runs on the Melden click, before the form's close handling validates the input.
        /// </summary>
        private void buMelden_Click(object sender, EventArgs e)
        {
            // Moves datetimeBis onto the calendar day of dateBis and keeps its hour, minute and
            // second, so the picker's date matches the chosen end day.
            if (dateBis.ZephirValue != null)
                datetimeBis.Value = new DateTime(dateBis.ZephirValue.Date.Year, dateBis.ZephirValue.Date.Month, dateBis.ZephirValue.Date.Day, datetimeBis.Value.Hour, datetimeBis.Value.Minute, datetimeBis.Value.Second);

        }

        #endregion
        #endregion

        /// <summary>
        /// Validation runs only for OK. Cancel and the window close button never call
        /// EingabePrüfen.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (!EingabePrüfen())
                {
                    // Cancelling the close keeps the dialog open, and base.OnClosing is not called
                    // for this attempt.
                    e.Cancel = true;
                    return;
                }
            }
            base.OnClosing(e);
        }
    }
}
