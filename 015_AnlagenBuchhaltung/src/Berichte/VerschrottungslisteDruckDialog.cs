/*
 * Lets the user choose a date range and prints the list of assets scrapped within it by passing
 * both dates to VerschrottungslisteDruck.Verschrottungsliste. The constructor prefills the range
 * from the earliest purchase date in the database up to today. OK prints and closes the dialog,
 * Cancel only closes it, and Enter and Escape trigger these two buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using AnlagenBuchhaltung.Berichte;
namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Dialog zur Druck_ausgabe der Verschrottungsliste
	/// </summary>
	public class VerschrottungslisteDruckDialog : ZephirBaseDialog
	{
		private IContainer components;
		private ZephirLabel laHinweis;
		private ZephirDatePicker dateVon;
		private ZephirDatePicker dateBis;
		private ZephirLabel laVon;
		private ZephirLabel laBis;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;
		/// <summary>
		/// Konstruktor
		/// </summary>
		public VerschrottungslisteDruckDialog()
		{
			InitializeComponent();
			// Without a current user, no translation or query runs and both pickers keep their
			// unset values.
			if (User.Current != null)
			{
				Sprachtools.ControlÜbersetzen(this);
				// This is the earliest purchase date over all assets; a null result falls back to
				// today.
				string mindatum = User.Current.Datenbankverbindung.gettext("SELECT MIN(dateKaufdatum) FROM anlagegut");
				if (mindatum != null)
				{
					// DateTime.Parse uses the current culture and throws FormatException if the
					// returned text is not a date.
					dateVon.ZephirValue = (ZephirDate)DateTime.Parse(mindatum);
				}
				else
				{
					dateVon.ZephirValue = (ZephirDate)DateTime.Now.Date;
				}
				dateBis.ZephirValue = (ZephirDate)DateTime.Now.Date;
			}
		}
		/// <summary>
		/// Druck_ausgabe der Liste
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buOK_Click(object sender, EventArgs e)
		{
			// Printing happens only when both pickers hold a date.
			if (dateBis.ZephirValue!=null&&dateVon.ZephirValue!=null)
			{
				VerschrottungslisteDruck.Verschrottungsliste(dateVon.ZephirValue.Date,dateBis.ZephirValue.Date);
				Close();
			}
		}
		/// <summary>
		/// Abbrechen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Ressourcen bereinigen
		/// </summary>
		/// <param name="disposing">True wenn managed Ressourcen gelöscht werden, andernfalls false</param>
		protected override void Dispose(bool disposing)
		{
			// The components are released only on explicit disposal, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(VerschrottungslisteDruckDialog));
			laHinweis = new ZephirLabel();
			dateVon = new ZephirDatePicker();
			dateBis = new ZephirDatePicker();
			laVon = new ZephirLabel();
			laBis = new ZephirLabel();
			buOK = new ZephirButton();
			buAbbrechen = new ZephirButton();
			SuspendLayout();
			// 
			// laHinweis
			// 
			laHinweis.Location = new Point(10, 9);
			laHinweis.Name = "laHinweis";
			laHinweis.Size = new Size(282, 61);
			laHinweis.TabIndex = 0;
			laHinweis.Text = "Die Verschrottungsliste enthält alle Anlagegüter, \r\ndie in den von Ihnen eingegrenzten Zeitraum \r\nverschrottet wurden.";
			laHinweis.TextAlign = ContentAlignment.TopCenter;
			// 
			// dateVon
			// 
			dateVon.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			dateVon.Location = new Point(61, 75);
			dateVon.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateVon.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			dateVon.Name = "dateVon";
			dateVon.Size = new Size(88, 21);
			dateVon.TabIndex = 1;
			dateVon.Uhrzeit = TimeSpan.Parse("00:00:00");
			dateVon.Uhrzeitmöglich = false;
			// 
			// dateBis
			// 
			dateBis.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			dateBis.Location = new Point(188, 75);
			dateBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateBis.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			dateBis.Name = "dateBis";
			dateBis.Size = new Size(88, 21);
			dateBis.TabIndex = 2;
			dateBis.Uhrzeit = TimeSpan.Parse("00:00:00");
			dateBis.Uhrzeitmöglich = false;
			// 
			// laVon
			// 
			laVon.Location = new Point(17, 75);
			laVon.Name = "laVon";
			laVon.Size = new Size(39, 21);
			laVon.TabIndex = 3;
			laVon.Text = "Von";
			laVon.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// laBis
			// 
			laBis.Location = new Point(150, 75);
			laBis.Name = "laBis";
			laBis.Size = new Size(35, 21);
			laBis.TabIndex = 4;
			laBis.Text = "Bis";
			laBis.TextAlign = ContentAlignment.MiddleRight;
			// 
			// buOK
			// 
			buOK.DialogResult = DialogResult.OK;
			buOK.Location = new Point(61, 114);
			buOK.Name = "buOK";
			buOK.Size = new Size(86, 25);
			buOK.TabIndex = 5;
			buOK.Text = "OK";
			buOK.Click += buOK_Click;
			// 
			// buAbbrechen
			// 
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Location = new Point(158, 114);
			buAbbrechen.Name = "buAbbrechen";
			buAbbrechen.Size = new Size(86, 25);
			buAbbrechen.TabIndex = 6;
			buAbbrechen.Text = "Abbrechen";
			buAbbrechen.Click += buAbbrechen_Click;
			// 
			// VerschrottungslisteDruckDialog
			// 
			AcceptButton = buOK;
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buAbbrechen;
			ClientSize = new Size(301, 152);
			Controls.Add(buAbbrechen);
			Controls.Add(buOK);
			Controls.Add(laBis);
			Controls.Add(laVon);
			Controls.Add(dateBis);
			Controls.Add(dateVon);
			Controls.Add(laHinweis);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "VerschrottungslisteDruckDialog";
			Text = "Verschrottungsliste drucken";
			ResumeLayout(false);
		}
		#endregion
	}
}
