/*
 * Lets the user delete history entries older than a chosen date, either for one HistoryTables
 * module or, when no table is given, for all modules. The constructor checks the role permission,
 * words the question for the module, and limits the date picker to at least one month before the
 * database's current date. Deletion happens in OnClosing only when DialogResult is OK. On an
 * exception, closing is cancelled and the error is shown.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;

namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// Dialog zum Bereinigen der Historie.
	/// </summary>
	public class PPSHistoryBereinigenDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		/// <summary>
		/// A null value means the entries of all tables are deleted.
		/// </summary>
		private HistoryTables table;
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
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
			this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateDatum.Location = new System.Drawing.Point(128, 56);
			this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateDatum.Name = "dateDatum";
			this.dateDatum.Size = new System.Drawing.Size(87, 21);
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
			this.zephirLabel4.Text = "Hinweis: Aus Sichheitsgründen können nur Einträge gelöscht werden, die älter als e" +
				"inen Monat sind.";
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
			this.Text = "PPSHistoryBereinigenDialog";
			this.Controls.SetChildIndex(this.zephirLabel4, 0);
			this.Controls.SetChildIndex(this.zephirLabel2, 0);
			this.Controls.SetChildIndex(this.zephirLabel1, 0);
			this.Controls.SetChildIndex(this.dateDatum, 0);
			this.Controls.SetChildIndex(this.zephirLabel3, 0);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// konstruktor
		/// </summary>
		public PPSHistoryBereinigenDialog(HistoryTables table)
		{
            InitializeComponent();
            User.Current.RolePermissionEx("40", RoleAccess.Berechtigt | RoleAccess.Kann_aendern | RoleAccess.Kann_loeschen);
			this.zephirLabel1.Text = Sprachtools.Translate("Alle Historieeinträge des Moduls \"{0}\" vor dem angegebenen Datum löschen?", table==null ? Sprachtools.Translate("Produktion") : table.Bezeichnung_Translate);
			this.Text = Sprachtools.Translate("Historie bereinigen");

			// Uses the database date, not the local clock. If the database date is the 15th of
			// month M, MaxDate is the 15th of M−1 and the default value is the 15th of M−12.
			dateDatum.MaxDate = User.Current.Datenbankverbindung.GetDate().AddMonths(-1);
			dateDatum.Value = dateDatum.MaxDate.AddMonths(-11);

			this.table = table;
		}

		/// <summary>
		/// will the form close?
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// The base runs first, so setting e.Cancel in the catch below still keeps the dialog
			// open.
			base.OnClosing(e);
			
			if(DialogResult==DialogResult.OK)
			{
				try
				{
					// Without a table, no table filter is applied. Otherwise only rows with
					// table.ID are deleted.
					if(table==null)
						History.CleanHistory(dateDatum.Value);
					else
						History.CleanHistory(dateDatum.Value, table.ID);

					ZephirEvents.Notification( Sprachtools.Translate("Löschvorgang erfolgreich."));
				}
				catch(Exception ex)
				{
					// Keeping the dialog open lets the user change the date and try again.
					e.Cancel = true;
					ZephirEvents.Notification(ex);
				}
			}
		}
}
}
