/*
 * A dialog for picking one resource to add to a pool. Each constructor that takes a pool type
 * stores it and calls Init, which empties the controls and points the resource picker at workers
 * for a wage pool or at machines otherwise. GewählteRessource reads the picker's current resource
 * directly. The ress field is set by the resource-taking constructor or by the picker's validation
 * handler, which in worker-group mode asks before taking a worker who already belongs to a team.
 */
using WindowsControlLibrary;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Ressourcen.Mitarbeiter;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Summary description for PoolRessAddDlg.
	/// </summary>
	public class PoolRessAddDlg : ZephirDialog
	{
        #region Variablen

        private PoolTyp pt;
        /// <summary>
        /// Ressource die dem Dialog übergeben wird.
        /// </summary>
        private IRessourcenInterface ress;
        /// <summary>
        /// Muss auf <c>true</c> gesetzt werden, wenn die Felder gelehrt werden, im Default ist <c>false</c>.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Gibt an ob die zugeordnet Ressource Arbeitskraft ist.
        /// </summary>
        private bool arbeitskraftgruppe;

        #endregion

        #region von ZephirBaseForm abgeleitet

        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private RessourcenPicker ucRessource;
        private System.ComponentModel.IContainer components = null;

        #endregion
       
        #region Konstructoren

        /// <summary>
        /// Skips Init, so the picker keeps the designer's Werkzeuge type and gets no user assigned.
        /// </summary>
        public PoolRessAddDlg()
		{
			InitializeComponent();
		}

		public PoolRessAddDlg(PoolTyp pt)
		{
			InitializeComponent();
			this.pt = pt;
			Init();
		}

        public PoolRessAddDlg(PoolTyp pt, bool istarbeitskraftgruppe)
        {
            InitializeComponent();
            this.pt = pt;
            this.arbeitskraftgruppe = istarbeitskraftgruppe;
            Init();
        }

		public PoolRessAddDlg(IRessourcenInterface ress, PoolTyp pt)
		{
			InitializeComponent();
			this.pt = pt;
            Init();
            
		    // Assigned after Init; Init does not touch this field.
		    this.ress = ress;

		}


		#endregion

		#region Hilfsroutinen
		/// <summary>
		/// Must run after InitializeComponent, because it uses ucRessource and groupBox1, which
		/// that method creates.
		/// </summary>
		private void Init()
		{
			this.inserting = true;

			ucRessource.User = User.Current;

			// DialogLeeren resets inserting to false on return, so the type assignments below
			// already run with the flag cleared.
			this.DialogLeeren(this.groupBox1);

			// Wage pools select from workers (Arbeitskraft); every other pool type selects from
			// machines.
			if (this.pt == PoolTyp.LohnPool)
			{
				// Personalressourcen wählen.
				ucRessource.Typ = StrukturTyp.Arbeitskraft;
			}
			else
			{
				// Maschinenressourcen wählen.
				ucRessource.Typ = StrukturTyp.Maschine;
			}

			this.inserting = false;
		}
		
		private void DialogLeeren(Control container)
		{
			// Only the direct children of the container are visited; controls inside nested
			// containers are not cleared.
			foreach (Control c in container.Controls)
			{
				inserting = true;
				if (c is IEmptyableControl)
				{
					IEmptyableControl i = (IEmptyableControl)c;
					i.Empty();
				}
				// Kann auch mehr als die aufgeführten sein
				else if (c is ComboBox || c is TextBox || c is RichTextBox)
				{
					c.Text = "";
                    // A DropDownList combo box accepts no free text, so its selection is also
                    // cleared by setting the index to -1.
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
                    {
                        ((ComboBox)c).SelectedIndex = -1;
                    }
				}
			}

			this.inserting = false;
		}

		#endregion

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}

	

		#region Eigenschaften
		/// <summary>
		/// Liefert die angelegte bzw. gewählte Ressource.
		/// </summary>
		public IRessourcenInterface GewählteRessource
		{
			get { return ucRessource.Ressource; }
		}
		#endregion

        /// <summary>
        /// Ermöglicht eine benutzerdefinierte Validierungsprozedur.
        /// </summary>
        /// <param name="sender">Sender des Events.</param>
        /// <param name="e"><see cref=" CancelEventArgs"> CancelEventArgs</see> die den Validierungszustand speichern.</param>
        private void ucRessource_Validating(object sender, CancelEventArgs e)
        {
            if (this.inserting)
            {
                return;
            }

            // Validation never sets e.Cancel, so the focus can always leave the picker.
            if (ucRessource.Ressource != null)
            {
                // Only in worker-group mode is the resource cast to Arbeitskraft; other modes
                // leave ress unchanged.
                if (arbeitskraftgruppe == true)
                {
                    // Test ob Arbeitskraft schon Mitglied einer Gruppe ist
                    if (((Arbeitskraft)ucRessource.Ressource).TeamID == 0)
                    {
                        ress = ucRessource.Ressource;
                    }
                    else
                    {
                        // The default button is No (Button2), so pressing Enter keeps the previous
                        // ress.
                        if (MessageBox.Show(this, Sprachtools.Translate("Die Arbeitskraft ist bereits einer Arbreitkraftgruppe zugewiesen!\nSoll die Zuordnung durch diese ersetzt werden?"),
                            Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            ress = ucRessource.Ressource;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Component-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucRessource = new RessourcenPicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ucRessource);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(490, 47);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Ressource";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucRessource
            // 
            this.ucRessource.Location = new System.Drawing.Point(80, 16);
            this.ucRessource.Name = "ucRessource";
            this.ucRessource.Ressource = null;
            this.ucRessource.RessourcenNummer = "";
            this.ucRessource.Size = new System.Drawing.Size(404, 24);
            this.ucRessource.TabIndex = 0;
            this.ucRessource.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge;
            this.ucRessource.Validating += new System.ComponentModel.CancelEventHandler(this.ucRessource_Validating);
            // 
            // PoolRessAddDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(490, 87);
            this.Controls.Add(this.groupBox1);
            this.Name = "PoolRessAddDlg";
            this.Text = "Ressource hinzufügen";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
