/*
 * Shows a calculation in a large two-pane dialog. The upper KalkulationStaffelErgebnisControl
 * lists the quantity tiers, and selecting one loads that tier into the lower
 * KalkulationErgebnisControl. The constructor attaches the selection handler before it fills the
 * list, then selects the first item so the lower pane fills at once. With no items, both panes are
 * cleared. The kms field holds the tier shown below, so selecting a tier with the same ID again
 * does not reload it.
 */
namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Sicherheit;


	/// <summary>
	/// Zusammenfassung für KalkulationGrossAnsichtDialog.
	/// </summary>
	[SecurityAttribute(Bereich.None)]
	public class KalkulationGrossAnsichtDialog : ZephirDialog
	{
		private Kalkulation kalkulation;
		/// <summary>
		/// Tier shown in the lower pane, or null when nothing is selected.
		/// </summary>
		private KalkMengenStaffel kms;

		private System.ComponentModel.IContainer components;
		private KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private System.Windows.Forms.GroupBox groupBox5;
		private KalkulationErgebnisControl ucKalkulationErgebnis;

		public KalkulationGrossAnsichtDialog(Kalkulation kalkulation, bool agHervorheben):base()
		{
			this.kalkulation = kalkulation;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The bold setting is applied before any tier is loaded, and AgHervorheben reads it
			// back.
			ucKalkulationErgebnis.ArbeitsgängeInFettdruck = agHervorheben;
			FormBorderStyle = FormBorderStyle.Sizable;
			this.OkButton.Visible = false;
			this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
			// The handler must be attached before the first item is selected below, or the lower
			// pane would stay empty until the user clicks.
			ucKalkStaffelErgebnis.ActiveListView.SelectedIndexChanged +=new EventHandler(ActiveListView_SelectedIndexChanged);
			this.ucKalkStaffelErgebnis.ActiveListView.MultiSelect = true;
			if (this.kalkulation != null)
			{
				ucKalkStaffelErgebnis.Init(this.kalkulation);
			}

			// Init runs only for a non-null calculation, so a null one reaches the branch that
			// clears both panes.
			if (ucKalkStaffelErgebnis.ActiveListView.Items.Count>0)
			{
				ucKalkStaffelErgebnis.Select();
				ucKalkStaffelErgebnis.Focus();
				ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true;
			}
			else 
			{
				ucKalkStaffelErgebnis.Clear();
				ucKalkulationErgebnis.Clear();
			}
		}
		
		#region Component Designer generated code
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
		#endregion
		public bool AgHervorheben
		{
			get {return ucKalkulationErgebnis.ArbeitsgängeInFettdruck;}
		}
		private void ActiveListView_SelectedIndexChanged (object sender, EventArgs e)
		{
			if ( (ucKalkStaffelErgebnis.ActiveListView).SelectedItems.Count == 0)
			{
				// Resetting kms makes the next selection reload even when it is the same tier as
				// before.
				this.kms = null;
				ucKalkulationErgebnis.TreeListView.Empty();
				return;
			}

			// The item's Tag holds the tier; with MultiSelect on, only the first selected item is
			// shown.
			KalkMengenStaffel kms = (KalkMengenStaffel)((ucKalkStaffelErgebnis.ActiveListView).SelectedItems[0].Tag);
			if(kms != null)
			{
				// Tiers are compared by ID, not by reference, to decide whether the lower pane
				// must be rebuilt.
				if(this.kms == null || this.kms.ID != kms.ID)
				{
					this.kms = kms;
					ucKalkulationErgebnis.Init(this.kms, kalkulation);
				}
			}
		}
		
		private void InitializeComponent()
		{
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.ucKalkulationErgebnis = new KalkulationErgebnisControl();
			this.ucKalkStaffelErgebnis = new KalkulationStaffelErgebnisControl();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zephirSplitter1.Location = new System.Drawing.Point(0, 159);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(944, 16);
			this.zephirSplitter1.TabIndex = 1002;
			this.zephirSplitter1.TabStop = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.ucKalkulationErgebnis);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox5.Location = new System.Drawing.Point(0, 175);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(944, 500);
			this.groupBox5.TabIndex = 1001;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Kalkulation";
			// 
			// ucKalkulationErgebnis
			// 
			this.ucKalkulationErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationErgebnis.Location = new System.Drawing.Point(3, 17);
			this.ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
			this.ucKalkulationErgebnis.Size = new System.Drawing.Size(938, 480);
			this.ucKalkulationErgebnis.TabIndex = 105;
			// 
			// ucKalkStaffelErgebnis
			// 
			this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(0, 0);
			this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
			this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(944, 159);
			this.ucKalkStaffelErgebnis.TabIndex = 1003;
			// 
			// KalkulationGrossAnsichtDialog
			// 
			this.ClientSize = new System.Drawing.Size(944, 715);
			this.Controls.Add(this.ucKalkStaffelErgebnis);
			this.Controls.Add(this.zephirSplitter1);
			this.Controls.Add(this.groupBox5);
			this.Name = "KalkulationGrossAnsichtDialog";
			this.Text = "Kalkulation - Großansicht";
			this.Controls.SetChildIndex(this.groupBox5, 0);
			this.Controls.SetChildIndex(this.zephirSplitter1, 0);
			this.Controls.SetChildIndex(this.ucKalkStaffelErgebnis, 0);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
