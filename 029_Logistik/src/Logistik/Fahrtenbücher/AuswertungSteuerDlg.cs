/*
 * Lets the user choose a month range and a year for the evaluation, returning the months as
 * numbers counted from 1 and the year as an integer. The constructor fills the year list with five
 * years counting back from last year and fills both month lists from Monat.GetValues(). It then
 * preselects last year and the whole month range. With no logged-in user it stops after the
 * designer setup, so the lists stay empty.
 */
#region Imports

using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Serialization;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using System.Collections.Generic;

#endregion

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Auswertung der Fahrten mit privater Beteiligung
	/// </summary>
	public class AuswertungSteuerDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		#region Properties

		/// <summary>
		/// bis-Monat
		/// </summary>
		public int BisMonat
		{
			get
			{
				// SelectedIndex is zero-based, so adding 1 turns the first list entry into 1; with
				// nothing selected the index is -1 and this returns 0.
				return cbBis.SelectedIndex + 1;
			}
		}

		/// <summary>
		/// Jahr
		/// </summary>
		public int Jahr
		{
			get
			{
				// The year is read from the combo text, so the text must parse as an integer or
				// Convert.ToInt32 throws.
				return Convert.ToInt32(cbJahr.Text);
			}
		}

		/// <summary>
		/// von-Monat
		/// </summary>
		public int VonMonat
		{
			get
			{
				return cbVon.SelectedIndex + 1;
			}
		}

		#endregion

		#region Members 

		private System.Windows.Forms.ComboBox cbVon;
		private System.Windows.Forms.ComboBox cbBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private System.Windows.Forms.ComboBox cbJahr;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Fahrten mit privater Mitbenutzung
		/// </summary>
		public AuswertungSteuerDlg()
		{
			InitializeComponent();

			if (global::WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// The default is the previous year, not the current one.
			int Year = DateTime.Now.Year - 1;

			// The loop runs five times in descending order: if the clock reads year N, the list
			// holds N-1, N-2, N-3, N-4 and N-5.
			for(int i = Year; i > Year - 5; i--)
				cbJahr.Items.Add(i.ToString());

			cbJahr.Text = Year.ToString();

			cbBis.Items.AddRange(Monat.GetValues());
			cbVon.Items.AddRange(Monat.GetValues());

			// The range starts at the first month and ends at December, so the whole year is preselected.
			cbBis.Text = Monat.Dezember.Bezeichnung;
			cbVon.SelectedIndex = 0;
		}

		#endregion

		#region Methods 

		/// <summary>
		/// Bereinigen benutzter Ressourcen.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.cbVon = new System.Windows.Forms.ComboBox();
            this.cbBis = new System.Windows.Forms.ComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbJahr = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbVon
            // 
            this.cbVon.Location = new System.Drawing.Point(64, 8);
            this.cbVon.Name = "cbVon";
            this.cbVon.Size = new System.Drawing.Size(104, 23);
            this.cbVon.TabIndex = 1001;
            // 
            // cbBis
            // 
            this.cbBis.Location = new System.Drawing.Point(64, 40);
            this.cbBis.Name = "cbBis";
            this.cbBis.Size = new System.Drawing.Size(104, 23);
            this.cbBis.TabIndex = 1002;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 15);
            this.label1.TabIndex = 1003;
            this.label1.Text = "von";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 15);
            this.label2.TabIndex = 1004;
            this.label2.Text = "bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 15);
            this.label3.TabIndex = 1005;
            this.label3.Text = "Jahr";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbJahr
            // 
            this.cbJahr.Location = new System.Drawing.Point(64, 72);
            this.cbJahr.Name = "cbJahr";
            this.cbJahr.Size = new System.Drawing.Size(104, 23);
            this.cbJahr.TabIndex = 1006;
            // 
            // AuswertungSteuerDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(178, 143);
            this.Controls.Add(this.cbJahr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbBis);
            this.Controls.Add(this.cbVon);
            this.Name = "AuswertungSteuerDlg";
            this.Text = "Steuerbetrachtung";
            this.Controls.SetChildIndex(this.cbVon, 0);
            this.Controls.SetChildIndex(this.cbBis, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbJahr, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
