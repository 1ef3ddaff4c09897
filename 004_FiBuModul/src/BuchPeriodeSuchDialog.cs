/*
 * A modal dialog for choosing a booking period from a search panel that searches as soon as it
 * opens. The constructor takes the current user and its database connection, hands the user to the
 * panel and starts the search. It then subscribes to the panel's list view. Each selection change
 * loads a BuchungPeriode from the selected item's id and enables OK only while a period is held.
 * Activating an item or pressing OK closes the dialog with DialogResult.OK, after which the caller
 * reads AusgewähltePeriode.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FiBuModul
{
	/// <summary>
	/// Dialog zur Auswahl einer Buchungsperiode.
	/// </summary>
	public class BuchPeriodeSuchDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private BuchPeriodeSuchPanel ucSuchPanel;

		private DatabaseLibrary.DB_Connection dbConn;		// vom User iniziiert
		private Benutzerverwaltung.User user;					// der User
				
		private BuchungPeriode ausgewähltePeriode;

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucSuchPanel = new FiBuModul.BuchPeriodeSuchPanel();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.buOK.Location = new System.Drawing.Point(296, 472);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.buAbbrechen.Location = new System.Drawing.Point(400, 472);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 0);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(496, 464);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// BuchPeriodeSuchDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(498, 503);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "BuchPeriodeSuchDialog";
			this.Text = "Buchungsperioden";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public BuchPeriodeSuchDialog()
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			InitializeComponent();
			HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.FiBu;

			// The panel only exists after InitializeComponent, and it receives the user before
			// SucheBeginnen runs.
			ucSuchPanel.User = user;
			ucSuchPanel.SucheBeginnen();

			ucSuchPanel.PeriodeListView.SelectedIndexChanged += new EventHandler(PeriodeListView_SelectedIndexChanged);
			ucSuchPanel.PeriodeListView.ItemActivate += new EventHandler(PeriodeListView_ItemActivated);

			// OK stays disabled until PeriodeListView_SelectedIndexChanged yields a period.
			buOK.Enabled = false;
		}

		#region Methoden
		private void UpdateButtons()
		{
			// nur wenn genau eine Periode ausgewaehlt wurde, kann weiter uebergeben werden
			buOK.Enabled = (ausgewähltePeriode != null);
		}
		#endregion

		#region Eventmethoden
		private void PeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.PeriodeListView.SelectedItems.Count != 0)
			{
				// Only the first selected index is used. The item's Tag must hold a boxed int id,
				// or the cast throws.
				int id = (int)ucSuchPanel.PeriodeListView.Items[ucSuchPanel.PeriodeListView.SelectedIndices[0]].Tag;
				// Every selection change loads a fresh BuchungPeriode for that id.
				ausgewähltePeriode = new BuchungPeriode(user, id);
			}
			else ausgewähltePeriode = null;
			UpdateButtons();
		}
 		#endregion

		private void PeriodeListView_ItemActivated(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog, and the period from the last selection
			// change is what the caller receives.
			DialogResult = DialogResult.OK;
		}

		private void buAbbrechen_Click( object sender, EventArgs e )
		{
			Close();	// kein Sicherheitsabfrage, da noch nichts geaendert wurde
		}
		
		#region Tastatur
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			// The keys are looked up from the configurable key mapping, not fixed. Returning true
			// stops any further handling of the key.
			if ( keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ESC ) )
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return true;
			}
			else if ( keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Listenwechsel ) )
			{
				ucSuchPanel.Listenwechsel();
				return true;
			}

			return base.ProcessCmdKey( ref msg, keyData );
		}
		#endregion

		/// <summary>
		/// The property is not reset on cancel, so it can still hold the last selected period. It
		/// is only meaningful after DialogResult.OK.
		/// </summary>
		public BuchungPeriode AusgewähltePeriode
		{
			get { return ausgewähltePeriode; }
		}
	}
}
