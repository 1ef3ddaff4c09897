#region Usings
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Xml.XPath;
#endregion

namespace AnlagenBuchhaltung.Abschreibungsplan
{
    /// <summary>
    /// Dialog für den Druck eines Anlagenspiegels.
    /// </summary>
    public class AnlagespiegeldruckDialog : ZephirDialog
    {
        #region Felder

        #region Klassenfelder

        /// <summary>Klassenvariable - Query des Anlagenspiegels</summary>
        private string query;

        /// <summary>Klassenvariable - Datenbankverbindung</summary>
        private DB_Connection dbConn;

        /// <summary>Klassenvariable - Flag für eine Änderung des Von-Datums</summary>
        private bool datemodified;

        /// <summary>Klassenvariable - das Von-Datum</summary>
        private DateTime Von;

        private bool verschrottungBerücksichtigen;

		#endregion

		#region Designer-Felder

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private CheckBox cbAlleAnlagegüterAnzeigen;

		#endregion

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Initializes a new instance of the AnlagespiegeldruckDialog class.
		/// Der Konstruktor enthält die Query um in der Datenbank den (MIN(dateKaufdatum)) herauszusuchen,
		/// um das Von-Datum mit Werten zu füllen.
		/// </summary>
		/// <param name="Query">Der String mit der aktuellen Query.</param>
		public AnlagespiegeldruckDialog(string Query, bool VerschrottungBerücksichtigen)
		{
			InitializeComponent();

			// Without a current user the constructor stops here, so the database connection, the
			// default dates and the query are never set.
			if (User.Current == null)
				return;

			dbConn = User.Current.Datenbankverbindung;

			this.verschrottungBerücksichtigen = VerschrottungBerücksichtigen;

			// The earliest purchase date is taken over the whole anlagegut table, not over the
			// search query, so the default start covers every asset. An empty table yields NULL
			// and falls back to today.
			using (DataReaderEx dreader = dbConn.getResultReaderEx("SELECT (MIN(dateKaufdatum)) AS dateAbschreibung FROM anlagegut"))
			{
				if (dreader.Read())
				{
					if (!dreader.IsDBNull("dateAbschreibung"))
						dateVon.ZephirValue = dreader.GetDateTime("dateAbschreibung");
					else
						dateVon.ZephirValue = DateTime.Now.Date;
				}
				else
				{
					dateVon.ZephirValue = DateTime.Now.Date;
				}

				// The end date always defaults to today, whatever the reader returned.
				dateBis.ZephirValue = DateTime.Now.Date;
			}

			datemodified = false;

            // Von keeps the loaded start date as the baseline that both Validated handlers compare
            // against.
            if (dateVon.ZephirValue != null)
				Von = dateVon.ZephirValue.Date;

			// The query is only stored and is passed unchanged to the print call when the dialog
			// closes with OK.
			query = Query;
		}

		#endregion

		protected override void OnClosed(EventArgs e)
		{
            // Printing runs only after FormClosing has let the close go through, so by then the
            // start date is not after the end date.
            if (DialogResult == DialogResult.OK && dateVon.ZephirValue != null && dateBis.ZephirValue != null)
			{
				try
				{
					AnlagespiegelDruck.Anlagespiegel(dateVon.ZephirValue.Date, dateBis.ZephirValue.Date, query, verschrottungBerücksichtigen);
				}
				catch (Exception ex)
				{
					// as a refused print elsewhere: the program's handler of the window thread's exceptions reports it and
					// the dialog closes (under Mono an exception out of OnClosed left the modal dialog half closed)
					Application.OnThreadException(ex);
				}
			}

			base.OnClosed(e);
		}

		#region Eventhandler

		/// <summary>
		/// EventHandler der Anlagespiegel Datenmaske.
        /// Fragt ab, ob zwischen dem alten Werten im Textfeld dateVon und den Werten aus der Datenbank noch ein Unterschied besteht.
        /// Falls ja wird das datemodified auf true gesetzt.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dateVon_Validated(object sender, EventArgs e)
		{
			// Any start date other than the loaded one marks the input as modified, whatever the
			// end date is.
			if (dateVon.ZephirValue != null && dateVon.ZephirValue.Date != Von.Date)
			{
				datemodified = true;
				return;
			}

			// The flag is cleared only when the end date is also back at today, so both fields
			// must be at their defaults.
			if (dateBis.ZephirValue != null)
			{
				if (dateBis.ZephirValue.Date == DateTime.Now.Date)
					datemodified = false;
			}
		}

		/// <summary>
		/// EventHandler der Anlagespiegel Datenmaske.
        /// Fragt ab, ob das Bis-Datum vom heutigen Datum abweicht.
        /// Falls ja wird das datemodified auf true gesetzt.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dateBis_Validated(object sender, EventArgs e)
		{
            if (dateBis.ZephirValue != null)
			{
                // An end date other than today marks the input as modified.
                if (dateBis.ZephirValue.Date != DateTime.Now.Date)
                {
                    datemodified = true;
                    return;
                }
			}
			if (dateVon.ZephirValue != null)
			{
                // Cleared only when the start date is also back at its loaded value.
                if ((dateVon.ZephirValue.Date == Von.Date) )
                {
                    datemodified = false;
                }
			}
		}

		/// <summary>
		/// EventHandler des Anlagespiegeldruck-Dialogs.
        /// Prüft kurz bevor der Dialog geschlossen werden soll ab, ob die DateTimePicker korrekt gefüllt sind.
        /// Stellt sicher, dass die Eingabe korrekt ist, wenn der Dialog geschlossen wird.
        /// Falls die Eingabe nicht stimmig ist, wird der Dialog-Cancel auf true gesetzt und ein Hinweis wird dem Anwender ausgegeben.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AnlagespiegeldruckDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Only an OK close is checked; Cancel and other results close without validation.
            if (DialogResult == DialogResult.OK && dateBis.ZephirValue != null && dateVon.ZephirValue != null)
            {
                e.Cancel = false;
                // Only the date parts are compared, so equal start and end dates are accepted.
                if (dateVon.ZephirValue.Date > dateBis.ZephirValue.Date)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte prüfen Sie ihre Eingabe!\nDas Datum \"Von\" sollte vor dem Datum \"Bis\" liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Cancelling keeps the dialog open, so OnClosed does not run and nothing is
                    // printed.
                    e.Cancel = true;
                }
            }
		}

        /// <summary>
        /// Sperrt das Von-Datum, wenn alle Anlagegüter angezeigt werden sollen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbAlleAnlagegüterAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            // Checking resets the start date to the loaded earliest date and protects it;
            // unchecking makes it editable again.
            if (cbAlleAnlagegüterAnzeigen.Checked && Von != DateTime.MinValue)
                dateVon.ZephirValue = Von;
            dateVon.Protected = cbAlleAnlagegüterAnzeigen.Checked;
        }

		#endregion

		#region Designer Methoden

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the
			// finalizer.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Komponenten-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbAlleAnlagegüterAnzeigen = new System.Windows.Forms.CheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(292, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(204, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 122);
            this.buttonPanel.Size = new System.Drawing.Size(378, 40);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(165, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 21);
            this.label2.TabIndex = 1002;
            this.label2.Text = "Bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(355, 56);
            this.label3.TabIndex = 1005;
            this.label3.Text = "Der Anlagenspiegel enthält alle Anlagengüter, auf die Sie die Suche momentan eing" +
    "egrenzt haben.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.AllowEmpty = false;
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(244, 76);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(88, 21);
            this.dateBis.TabIndex = 1007;
            this.dateBis.Validated += new System.EventHandler(this.dateBis_Validated);
            // 
            // cbAlleAnlagegüterAnzeigen
            // 
            this.cbAlleAnlagegüterAnzeigen.Location = new System.Drawing.Point(19, 100);
            this.cbAlleAnlagegüterAnzeigen.Name = "cbAlleAnlagegüterAnzeigen";
            this.cbAlleAnlagegüterAnzeigen.Size = new System.Drawing.Size(168, 20);
            this.cbAlleAnlagegüterAnzeigen.TabIndex = 1008;
            this.cbAlleAnlagegüterAnzeigen.Text = "alle Anlagegüter anzeigen";
            this.cbAlleAnlagegüterAnzeigen.UseVisualStyleBackColor = true;
            this.cbAlleAnlagegüterAnzeigen.CheckedChanged += new System.EventHandler(this.cbAlleAnlagegüterAnzeigen_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 21);
            this.label1.TabIndex = 1009;
            this.label1.Text = "Von";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateVon
            // 
            this.dateVon.AllowEmpty = false;
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(71, 76);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 21);
            this.dateVon.TabIndex = 1006;
            this.dateVon.Validated += new System.EventHandler(this.dateVon_Validated);
            // 
            // AnlagespiegeldruckDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(378, 162);
            this.Controls.Add(this.dateVon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbAlleAnlagegüterAnzeigen);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateBis);
            this.Controls.Add(this.label2);
            this.Name = "AnlagespiegeldruckDialog";
            this.Text = "Anlagespiegel drucken";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnlagespiegeldruckDialog_FormClosing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.dateBis, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbAlleAnlagegüterAnzeigen, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.dateVon, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}
}
