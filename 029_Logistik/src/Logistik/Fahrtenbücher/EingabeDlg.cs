/*
 * Enters a new route or shows and edits an existing one, covering the start and destination
 * addresses, the route name and the distance. The string-based constructor prefills the address
 * fields and marks the dialog as new. The Route-based constructor copies an existing route into
 * the controls and keeps the object for comparison. When the dialog closes with OK, the Closing
 * handler checks the entries and can keep the dialog open. The caller then reads the results back
 * through the read-only properties.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Logistik.Tools;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

#endregion

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Eingabe und Anzeige einer Route.
	/// </summary>
	public class EingabeDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		#region Properties 

		/// <summary>
		/// Entfernung
		/// </summary>
		public decimal Entfernung
		{
			get
			{
				// The designer sets format "n1" and a minimum of 0, so the value has one displayed
				// decimal and is not negative.
				return tbEntfernung.Value;
			}
		}

		/// <summary>
		/// Route
		/// </summary>
		public string Route
		{
			get
			{
				return tbRoute.Text;
			}
		}

		/// <summary>
		/// Ortsname
		/// </summary>
		public string NachOrt
		{
			get
			{
				return ucAnschNach.tbOrt.Text;
			}
		}

		/// <summary>
		/// Postleitzahl
		/// </summary>
		public string NachPLZ
		{
			get
			{
				return ucAnschNach.tbPLZ.Text;
			}
		}

		/// <summary>
		/// Strassenname
		/// </summary>
		public string NachStrasse
		{
			get
			{
				return ucAnschNach.tbStraße.Text;
			}
		}

		/// <summary>
		/// Ortsname
		/// </summary>
		public string VonOrt
		{
			get
			{
				return ucAnschVon.tbOrt.Text;
			}
		}

		/// <summary>
		/// Postleitzahl
		/// </summary>
		public string VonPLZ
		{
			get
			{
				return ucAnschVon.tbPLZ.Text;
			}
		} 

		/// <summary>
		/// Strassenname
		/// </summary>
		public string VonStrasse
		{
			get
			{
				return ucAnschVon.tbStraße.Text;
			}
		}

		#endregion

		#region Members 

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRoute;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEntfernung;
		private System.Windows.Forms.GroupBox gbZiel;
		private System.Windows.Forms.GroupBox gbStart;
		private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschNach;
		private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschVon;
		private System.Windows.Forms.Panel panel3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		/// <summary>
		/// Null for a new route. Closing compares the typed name against its aRoute to decide
		/// whether to run the duplicate check.
		/// </summary>
		private Logistik.Tools.Route route = null;
		/// <summary>
		/// Set to true only by the string-based constructor, and that switches on the address
		/// checks in Closing.
		/// </summary>
		private bool isneu = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Eingabedialog um eine neue Route einzugeben
		/// </summary>
		public EingabeDlg(string Startort, string Startplz, string Startstrasse,
			string Zielort, string Zielplz, string Zielstrasse)
		{
			InitializeComponent();

			// Returning here leaves isneu false, so Closing skips the address checks for this
			// instance.
			if (global::WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// Von
			ucAnschVon.User = (WindowsControlLibrary.Benutzerverwaltung.User) WindowsControlLibrary.Benutzerverwaltung.User.Current;
			
			// Nach
			ucAnschNach.User = (WindowsControlLibrary.Benutzerverwaltung.User) WindowsControlLibrary.Benutzerverwaltung.User.Current;

			isneu = true;

			ucAnschVon.tbOrt.Text = Startort;
			ucAnschVon.tbPLZ.Text = Startplz;
			ucAnschVon.tbStraße.Text = Startstrasse;

			ucAnschNach.tbOrt.Text = Zielort;
			ucAnschNach.tbPLZ.Text = Zielplz;
			ucAnschNach.tbStraße.Text = Zielstrasse;

			// The default country of the user's Mandant is chosen only when both city and postal
			// code are empty. A start given only as a postal code keeps the control's own country.
			if(String.IsNullOrEmpty(Startort) && String.IsNullOrEmpty(Startplz))
				ucAnschVon.cobLand.SelectedID = global::WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.DefaultLandID;

			if(String.IsNullOrEmpty(Zielort) && String.IsNullOrEmpty(Zielplz))
				ucAnschNach.cobLand.SelectedID = global::WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.DefaultLandID;
		}

		/// <summary>
		/// Eingabedialog um eine vorhande Route anzuzeigen oder zu ändern
		/// </summary>
		public EingabeDlg(Logistik.Tools.Route Route)
		{
			InitializeComponent();

			if (global::WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// Von
			ucAnschVon.User = (WindowsControlLibrary.Benutzerverwaltung.User) WindowsControlLibrary.Benutzerverwaltung.User.Current;
			ucAnschVon.tbOrt.Text = Route.VonOrt;
			ucAnschVon.tbPLZ.Text = Route.VonPLZ;
			ucAnschVon.tbStraße.Text = Route.VonStrasse;

			// Nach
			ucAnschNach.User = (WindowsControlLibrary.Benutzerverwaltung.User) WindowsControlLibrary.Benutzerverwaltung.User.Current;
			ucAnschNach.tbOrt.Text = Route.NachOrt;
			ucAnschNach.tbPLZ.Text = Route.NachPLZ;
			ucAnschNach.tbStraße.Text = Route.NachStrasse;

			tbRoute.Text = Route.aRoute;
			// The distance is passed through Text rather than Value, so it goes through the
			// control's own text parsing.
			tbEntfernung.Text = Route.Entfernung.ToString();

			isneu = false;

			this.route = Route;
		}
		#endregion

		#region Methods 

		#region Event-Handler

		private void EingabeDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel and any other result close the dialog without checks.
			if (DialogResult != DialogResult.OK)
				return;
			
			// Überprüfungen
			// Route muss nötigenfalls geändert werden
			if (String.IsNullOrEmpty(tbRoute.Text))
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Route darf nicht leer sein."),
					Sprachtools.Translate("Beenden"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbRoute.Focus();
				e.Cancel = true;
				return;
			}
		
			// Prüfung auf Vorhandensein der Route bei neuer Route und veränderter Routennr.
			if (route == null || (route != null && route.aRoute != tbRoute.Text))	// eigentlich reichen die letzten zwei Abfragen
			{
				if (Tools.Route.RouteVorhanden(tbRoute.Text))
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Route ist bereits vorhanden."),
						Sprachtools.Translate("Beenden"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbRoute.Focus();
					e.Cancel = true;
					return;
				}
			}
			// The address checks apply only to new routes; edited routes skip them.
			if(isneu == true)
			{
				// Wenn die Adressfelder leer sind
				if (ucAnschVon.tbOrt.Text == "" || ucAnschVon.tbPLZ.Text == "" ||
					ucAnschNach.tbOrt.Text == "" || ucAnschNach.tbPLZ.Text == "" ||
					tbRoute.Text == "")
				{
					// Yes lets the dialog close but changes the result to Abort, so the caller can
					// tell that nothing should be saved. No or Cancel keeps the dialog open.
					if(MessageBox.Show(this, Sprachtools.Translate("Orte, Postleitzahlen und Route dürfen nicht leer sein.\nDie Route kann nicht gespeichert werden.\nTrotzdem Beenden?"), 
						Sprachtools.Translate("Beenden"), 
						MessageBoxButtons.YesNoCancel, 
						MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						e.Cancel = false;
						DialogResult = DialogResult.Abort;
					}
					else
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// All required fields are filled, so closing proceeds with DialogResult.OK.
					e.Cancel = false;
				}
			}
		}
		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EingabeDlg));
			this.tbRoute = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEntfernung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbZiel = new System.Windows.Forms.GroupBox();
			this.ucAnschNach = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.gbStart = new System.Windows.Forms.GroupBox();
			this.ucAnschVon = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.panel3 = new System.Windows.Forms.Panel();
			this.buttonPanel.SuspendLayout();
			this.gbZiel.SuspendLayout();
			this.gbStart.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(404, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(316, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 295);
			this.buttonPanel.Size = new System.Drawing.Size(490, 40);
			// 
			// tbRoute
			// 
			this.tbRoute.Location = new System.Drawing.Point(80, 8);
			this.tbRoute.Name = "tbRoute";
			this.tbRoute.Size = new System.Drawing.Size(328, 21);
			this.tbRoute.TabIndex = 1001;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Route";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEntfernung
			// 
			this.tbEntfernung.Format = "n1";
			this.tbEntfernung.Location = new System.Drawing.Point(80, 40);
			this.tbEntfernung.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbEntfernung.MinValue = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.tbEntfernung.Name = "tbEntfernung";
			this.tbEntfernung.Size = new System.Drawing.Size(120, 21);
			this.tbEntfernung.TabIndex = 1003;
			this.tbEntfernung.Value = new decimal(new int[] {
																0,
																0,
																0,
																0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 1004;
			this.label2.Text = "Entfernung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbZiel
			// 
			this.gbZiel.Controls.Add(this.ucAnschNach);
			this.gbZiel.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbZiel.Location = new System.Drawing.Point(0, 114);
			this.gbZiel.Name = "gbZiel";
			this.gbZiel.Size = new System.Drawing.Size(490, 112);
			this.gbZiel.TabIndex = 1005;
			this.gbZiel.TabStop = false;
			this.gbZiel.Text = "Zielort";
			// 
			// ucAnschNach
			// 
			this.ucAnschNach.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAnschNach.Location = new System.Drawing.Point(3, 17);
			this.ucAnschNach.Name = "ucAnschNach";
			this.ucAnschNach.Size = new System.Drawing.Size(484, 92);
			this.ucAnschNach.TabIndex = 0;
			// 
			// gbStart
			// 
			this.gbStart.Controls.Add(this.ucAnschVon);
			this.gbStart.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbStart.Location = new System.Drawing.Point(0, 0);
			this.gbStart.Name = "gbStart";
			this.gbStart.Size = new System.Drawing.Size(490, 114);
			this.gbStart.TabIndex = 1006;
			this.gbStart.TabStop = false;
			this.gbStart.Text = "Ausgangsort";
			// 
			// ucAnschVon
			// 
			this.ucAnschVon.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAnschVon.Location = new System.Drawing.Point(3, 17);
			this.ucAnschVon.Name = "ucAnschVon";
			this.ucAnschVon.Size = new System.Drawing.Size(484, 94);
			this.ucAnschVon.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tbEntfernung);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.tbRoute);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 229);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(490, 66);
			this.panel3.TabIndex = 1007;
			// 
			// EingabeDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(490, 335);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.gbZiel);
			this.Controls.Add(this.gbStart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EingabeDlg";
			this.Text = "Routeneingabe";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EingabeDlg_Closing);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbStart, 0);
			this.Controls.SetChildIndex(this.gbZiel, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbZiel.ResumeLayout(false);
			this.gbStart.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
