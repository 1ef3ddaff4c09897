/*
 * Shows a dialog for a project step where the user ticks its Bearbeiter, its Zuarbeiter or both.
 * The constructor looks up each person's full name through a picker control, chosen by the step's
 * type code. It stores each person's ID in the matching checkbox's Tag and presets the boxes
 * according to the current user. When the dialog closes, OnClosing copies the Tags of the ticked
 * boxes into the list that SelectedID returns.
 */
using System.Drawing;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.ProjektPlan
{
	/// <summary>
	/// Dialog zur Auswahl von Bearbeiter und / oder Zuarbeiter eines Projektschritts.
	/// </summary>
	/// <exclude/>
	public class AuswahlDLG : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel laText;
		private PersonalModul.PersonalPicker perspicker;
		private PersonalModul.Leiharbeiter.LeiharbeiterPicker leihpicker;
		/// <summary>
		/// Filled in OnClosing; when both boxes are ticked the Bearbeiter ID comes first, and the
		/// list stays empty when neither is ticked.
		/// </summary>
		private System.Collections.ArrayList selectedid = new ArrayList(2);
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBearbeiter;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZuarbeiter;
		
		public AuswahlDLG(ProjektSchritt aktschritt)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
	
			//nach Pers suchen
			if(aktschritt.BearbeiterTyp == 0)
			{
				// Both pickers are never added to Controls, so they serve only to resolve an ID
				// into the name shown on the checkbox.
				perspicker.PersID = aktschritt.BearbeiterID;
				cbBearbeiter.Text = perspicker.Mitarbeiter.VollName;
			}
			else if(aktschritt.BearbeiterTyp == 1)
			{
				leihpicker.LeihArbID = aktschritt.BearbeiterID;
				cbBearbeiter.Text = leihpicker.Leiharbeiter.VollName ;	
			}
			// For a type code other than 0 or 1 the placeholder text stays, but the ID is still
			// stored and returned.
			cbBearbeiter.Tag = aktschritt.BearbeiterID;
			cbBearbeiter.Checked = true;

			if(aktschritt.ZuarbeiterTyp == 0)
			{
				perspicker.PersID = aktschritt.ZuarbeiterID;
				cbZuarbeiter.Text = perspicker.Mitarbeiter.VollName;
			}
			else if(aktschritt.ZuarbeiterTyp == 1)
			{
				leihpicker.LeihArbID = aktschritt.ZuarbeiterID;
				cbZuarbeiter.Text = leihpicker.Leiharbeiter.VollName ;	
			}
			cbZuarbeiter.Tag = aktschritt.ZuarbeiterID;
			// If the current user is the Bearbeiter, only the Bearbeiter box stays usable. If the
			// user is the Zuarbeiter, only the Zuarbeiter box stays usable and is ticked.
			// Otherwise both boxes are usable and only the Bearbeiter box is ticked.
			if( User.Current.PersID == aktschritt.BearbeiterID )
			{
				cbZuarbeiter.Enabled = false;
				cbBearbeiter.Checked = true;
			}
			else if( User.Current.PersID == aktschritt.ZuarbeiterID )
			{
				cbBearbeiter.Enabled = false;
				cbBearbeiter.Checked = false;
				cbZuarbeiter.Checked = true;
			}

		}

		public ArrayList SelectedID
		{
			get
			{
				return selectedid;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbZuarbeiter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.perspicker = new PersonalModul.PersonalPicker();
			this.leihpicker = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
			this.SuspendLayout();
			// 
			// laText
			// 
			this.laText.AutoSize = true;
			this.laText.Location = new System.Drawing.Point(12, 13);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(209, 15);
			this.laText.TabIndex = 1003;
			this.laText.Text = "Bitte wählen Sie den Be- / Zuarbeiter ";
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBearbeiter
			// 
			this.cbBearbeiter.AutoSize = true;
			this.cbBearbeiter.Location = new System.Drawing.Point(15, 45);
			this.cbBearbeiter.Name = "cbBearbeiter";
			this.cbBearbeiter.Size = new System.Drawing.Size(97, 19);
			this.cbBearbeiter.TabIndex = 1004;
			this.cbBearbeiter.Text = "<Bearbeiter>";
			this.cbBearbeiter.UseVisualStyleBackColor = true;
			// 
			// cbZuarbeiter
			// 
			this.cbZuarbeiter.AutoSize = true;
			this.cbZuarbeiter.Location = new System.Drawing.Point(15, 70);
			this.cbZuarbeiter.Name = "cbZuarbeiter";
			this.cbZuarbeiter.Size = new System.Drawing.Size(96, 19);
			this.cbZuarbeiter.TabIndex = 1005;
			this.cbZuarbeiter.Text = "<Zuarbeiter>";
			this.cbZuarbeiter.UseVisualStyleBackColor = true;
			// 
			// perspicker
			// 
			this.perspicker.BewerberAusblenden = false;
			this.perspicker.Location = new System.Drawing.Point(0, 0);
			this.perspicker.Mitarbeiter = null;
			this.perspicker.Name = "perspicker";
			this.perspicker.Size = new System.Drawing.Size(232, 21);
			this.perspicker.TabIndex = 0;
			// 
			// leihpicker
			// 
			this.leihpicker.Leiharbeiter = null;
			this.leihpicker.Location = new System.Drawing.Point(0, 0);
			this.leihpicker.Name = "leihpicker";
			this.leihpicker.Size = new System.Drawing.Size(232, 21);
			this.leihpicker.TabIndex = 0;
			// 
			// AuswahlDLG
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(257, 153);
			this.Controls.Add(this.cbZuarbeiter);
			this.Controls.Add(this.cbBearbeiter);
			this.Controls.Add(this.laText);
			this.Name = "AuswahlDLG";
			this.Controls.SetChildIndex(this.laText, 0);
			this.Controls.SetChildIndex(this.cbBearbeiter, 0);
			this.Controls.SetChildIndex(this.cbZuarbeiter, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				if(cbZuarbeiter.Checked && cbBearbeiter.Checked)
				{
					selectedid.Add(cbBearbeiter.Tag);
					selectedid.Add(cbZuarbeiter.Tag);
				}
				else if(!cbZuarbeiter.Checked && cbBearbeiter.Checked)
				{
					selectedid.Add(cbBearbeiter.Tag);
				}
				else if(cbZuarbeiter.Checked && !cbBearbeiter.Checked)
				{
                    selectedid.Add(cbZuarbeiter.Tag);
				}
				selectedid.TrimToSize();
			}
			catch
			{
				// On any exception the user is notified and base.OnClosing is skipped.
				ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Auswählen der Bearbeiter"));
				return;
			}
			base.OnClosing (e);
		}		
	}//class
}//namespace
