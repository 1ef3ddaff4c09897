/*
 * Dialog that lists the calculations of one technology and lets the user pick one. In normal mode
 * the choice becomes the current calculation; in repair mode the chosen calculation is repaired
 * instead. The constructor binds the search panel to the technology and preselects the given
 * calculation when its ID is nonzero. It also hides the current-calculation checkbox, disables
 * expanding and selects the last list entry. When closing with OK, a selection is required, and
 * the calculation ID is read from the Tag of the first selected item.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für SetAktuellDlg.
	/// </summary>
	public class SetAktuellDlg : ZephirDialog
	{
		Technologie tech;
		/// <summary>
		/// Set only by the second constructor, after the first one has already built the list.
		/// </summary>
		bool repair;
		private PPS.Planung.Technologien.Kalkulation.KalkulationSuchPanel ucKalkulationen;
	    /// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetAktuellDlg(Technologie tech, int aktKalkID)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.tech = tech;
			ucKalkulationen.AktTechnologie = tech;
            // An ID of 0 means no calculation is preselected.
            if(aktKalkID != 0)
            {
			    ucKalkulationen.FürAuswahlaktuellSetzen(aktKalkID);
			}
            ucKalkulationen.CheckBoxAktKalkVerstecken();
			this.AbbrechenButton.Enabled = true;
			ucKalkulationen.EnableErweitern(false);	
			if(ucKalkulationen.ActiveListView.Items.Count > 0)
			{
				ucKalkulationen.ActiveListView.Select();
				ucKalkulationen.ActiveListView.Focus();
				// The last entry is selected by default so OK works without a click.
				ucKalkulationen.ActiveListView.Items[ucKalkulationen.ActiveListView.Items.Count - 1].Selected = true;
			}
		}

		public SetAktuellDlg(Technologie tech, bool repair):this(tech, 0)
		{
			this.repair = repair;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if(this.DialogResult ==  DialogResult.OK)
			{
				// Without a selection the dialog stays open and a notification explains why.
				if(this.ucKalkulationen.KalkulationListView.SelectedItems.Count == 0)
				{
					e.Cancel = true;
					ZephirEvents.Notification(Sprachtools.Translate("Es muss eine Kalkulation ausgewählt werden welche als aktuelle Kalkulation betrachtet wird!"));
					return;
				}
				if(repair)
				{
					// In repair mode the dialog closes after the repair, and base.OnClosing is not
					// called on this path.
					Kalkulation.RepairKalkulation(tech.ID, (int)((ListViewItemsBase)ucKalkulationen.KalkulationListView.SelectedItems)[0].Tag);
					return;
				}
				else if(!Kalkulation.SetAktuelleKalkulation((int)((ListViewItemsBase)ucKalkulationen.KalkulationListView.SelectedItems)[0].Tag, tech.ID))
				{
					// If setting the current calculation reports failure, the dialog stays open.
					e.Cancel = true;
					return;
				}
			}
			base.OnClosing (e);
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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
			this.ucKalkulationen = new PPS.Planung.Technologien.Kalkulation.KalkulationSuchPanel();
			this.SuspendLayout();
			// 
			// ucKalkulationen
			// 
			this.ucKalkulationen.AktTechnologie = null;
			this.ucKalkulationen.AutomatischeSuche = true;
			this.ucKalkulationen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationen.Location = new System.Drawing.Point(0, 0);
			this.ucKalkulationen.Name = "ucKalkulationen";
			this.ucKalkulationen.ProtectedSperre = true;
			this.ucKalkulationen.Size = new System.Drawing.Size(674, 351);
			this.ucKalkulationen.SucheBeimStart = true;
			this.ucKalkulationen.TabIndex = 1001;
			// 
			// SetAktuellDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(674, 391);
			this.ControlBox = false;
			this.Controls.Add(this.ucKalkulationen);
			this.Name = "SetAktuellDlg";
			this.Text = "aktuelle Kalkulation auswählen";
			this.Controls.SetChildIndex(this.ucKalkulationen, 0);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
