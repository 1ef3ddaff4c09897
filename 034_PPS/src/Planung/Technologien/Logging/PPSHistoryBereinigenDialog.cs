/*
 * A confirmation dialog takes a cutoff date and deletes the history entries older than that date
 * once the user closes it with OK. The constructor stores the module table, sets the texts and
 * limits the date picker. OnClosing then calls History.CleanHistory with or without the table ID.
 * If the deletion throws, the dialog stays open and the error is reported.
 */
namespace PPS.Planung.Technologien.Logging
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DatabaseLibrary;

    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;

	public class PPSHistoryBereinigenDialog : ZephirDialog
	{
		/// <summary>
		/// A null value selects the CleanHistory overload without a table ID, and the prompt then
		/// names the production module.
		/// </summary>
		private HistoryTables table;
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;

		public PPSHistoryBereinigenDialog(HistoryTables Table)
		{
			InitializeComponent();

            table = Table;

            // Without a current user the dialog keeps its designer texts and caps the date by the
            // local clock.
            if (User.Current == null)
            {
                dateDatum.MaxDate = DateTime.Today.AddMonths(-1);
                dateDatum.ZephirValue = dateDatum.MaxDate.AddMonths(-11);
                return;
            }

            User.Current.RolePermissionEx("40", RoleAccess.All);

            zephirLabel1.Text = Sprachtools.Translate(
					"Alle Historieeinträge des Moduls \"{0}\" vor dem angegebenen Datum löschen?", 
					new object[] { Table == null ? Sprachtools.Translate("Produktion") : Table.Bezeichnung });
			this.Text = Sprachtools.Translate("Historie bereinigen");
			// For a database date D, the latest selectable day is D minus one month. The preset
			// value is D minus twelve months.
			dateDatum.MaxDate = User.Current.Datenbankverbindung.GetDate().AddMonths(-1);
			dateDatum.ZephirValue = dateDatum.MaxDate.AddMonths(-11);
			table = Table;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			if (this.DialogResult == DialogResult.OK)
			{
				try 
				{
					if (dateDatum.ZephirValue != null)
					{
						if (table == null)
						{
							History.CleanHistory(dateDatum.ZephirValue.Date);
						}
						else
						{
							History.CleanHistory(dateDatum.ZephirValue.Date, table.ID);
						}
					}
					ZephirEvents.Notification(Sprachtools.Translate("Löschvorgang erfolgreich."));
				}
				catch (Exception ex)
				{
					// Cancelling the close keeps the dialog open after a failed deletion, so the
					// user can retry or abort.
					e.Cancel = true;
					ZephirEvents.Notification(ex);
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		/// <summary>
		/// The wide MinDate and MaxDate set here are replaced by the constructor right after this
		/// runs.
		/// </summary>
		private void InitializeComponent()
		{
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(300, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(212, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 149);
            this.buttonPanel.Size = new System.Drawing.Size(386, 40);
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(8, 56);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(111, 21);
            this.zephirLabel3.TabIndex = 1002;
            this.zephirLabel3.Text = "Löschen bis Datum";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateDatum
            // 
            this.dateDatum.AllowEmpty = false;
            this.dateDatum.Location = new System.Drawing.Point(128, 56);
            this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateDatum.Name = "dateDatum";
            this.dateDatum.Size = new System.Drawing.Size(88, 21);
            this.dateDatum.TabIndex = 1003;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 84);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(368, 32);
            this.zephirLabel1.TabIndex = 1004;
            this.zephirLabel1.Text = "Alle Historieeinträge vor dem angegebenen Datum löschen?";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(8, 116);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(368, 24);
            this.zephirLabel2.TabIndex = 1005;
            this.zephirLabel2.Text = "Achtung! Aktion kann nicht mehr rückgängig gemacht werden.";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(8, 8);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(368, 40);
            this.zephirLabel4.TabIndex = 1001;
            this.zephirLabel4.Text = "Hinweis: Aus Sichheitsgründen können nur Einträge gelöscht werden, die älter als" +
    " einen Monat sind.";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PPSHistoryBereinigenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 189);
            this.Controls.Add(this.zephirLabel3);
            this.Controls.Add(this.dateDatum);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.zephirLabel4);
            this.Name = "PPSHistoryBereinigenDialog";
            this.Text = "Historie bereinigen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.zephirLabel4, 0);
            this.Controls.SetChildIndex(this.zephirLabel2, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.dateDatum, 0);
            this.Controls.SetChildIndex(this.zephirLabel3, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}


	}
}
