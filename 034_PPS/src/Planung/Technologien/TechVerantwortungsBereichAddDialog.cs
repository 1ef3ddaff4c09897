/*
 * Dialog that creates a new VerantwortungsBereich or edits an existing one from an activity text,
 * an employee, a company area and a status. Init fills the controls from the object that was
 * passed in, or defaults the status to Unfertig for a new one. When the dialog closes with OK, the
 * Closing handler validates the input and keeps the dialog open on errors. Otherwise it builds a
 * new object or writes the values back into the existing one, which the caller then reads through
 * VerantwortBereich.
 */
using System.Drawing;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Benutzerverwaltung;
using Unternehmensstruktur;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Verantwortungsbereich;


namespace PPS.Planung.Technologien
	{
	/// <summary>
	/// Dialog zum Anlegen und Bearbeiten eines Verantwortungsbereichs.
	/// </summary>
	public class TechVerantwortungsBereichAddDialog : FenvitoDialog
	{
		private System.ComponentModel.IContainer components;
		private VerantwortungsBereich verantwortBereich = null;
		/// <summary>
		/// Decides in the Closing handler whether a new object is built or the existing one is
		/// changed.
		/// </summary>
		private bool isNew;
		#region Form Elements
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbTätigkeit;
		private Unternehmensstruktur.BereichePicker ucBereiche;
		private Benutzerverwaltung.UserPicker ucUser;
		private WindowsControlLibrary.FenvitoComboBox cobStatus;
		#endregion
		/// <summary>
		/// Der bearbeitete VerantwortungsBereich.
		/// </summary>
		public VerantwortungsBereich VerantwortBereich
		{
			get{return this.verantwortBereich;}
			set{this.verantwortBereich = value;}
		}
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public TechVerantwortungsBereichAddDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.isNew = true;
			this.Init();
		}
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="vb"></param>
		public TechVerantwortungsBereichAddDialog(VerantwortungsBereich vb)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// A null argument behaves like the parameterless constructor.
			if(vb != null)
			{
				this.verantwortBereich = vb;
				this.isNew = false;
			}
			else
				this.isNew = true;
			this.Init();
		}
		public void Init()
		{
			// DropDownList allows only the listed status values, so SelectedItem can always be
			// cast to StatusVerantwortungsBereich.
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobStatus.Items.Clear();
			this.cobStatus.Items.AddRange(StatusVerantwortungsBereich.GetValues());
			
			if(!this.isNew)
			{
				// An existing object without a status is shown as Unfertig.
				if(this.verantwortBereich.Status == null)
					cobStatus.SelectedItem = StatusVerantwortungsBereich.Unfertig;
				else
					cobStatus.SelectedItem = verantwortBereich.Status;
				ucUser.Mitarbeiter = verantwortBereich.Bearbeiter;
				this.tbTätigkeit.Text = verantwortBereich.Tätigkeit;
				this.ucBereiche.Bereich = verantwortBereich.UnternehmensBereich;
			}
			else
				cobStatus.SelectedItem = StatusVerantwortungsBereich.Unfertig;
			this.tbTätigkeit.Focus();
			this.tbTätigkeit.Select();
		}
		/// <summary>
		/// Daten übernehmen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TechVerantwortungsBereichAddDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == DialogResult.OK)
			{
				// Validation runs only for OK; any other result closes without changing anything.
				if(this.Eingabefehler())
				{
					// Cancelling the close keeps the dialog open so the input can be corrected.
					this.DialogResult = DialogResult.Cancel;
					e.Cancel = true;
					return;
				}
				
				// A new object is created only here, after validation, so VerantwortBereich stays
				// null for a new entry that was cancelled.
				if(this.isNew)
					verantwortBereich = new VerantwortungsBereich(this.tbTätigkeit.Text, this.ucUser.Mitarbeiter, this.ucBereiche.Bereich, 
						(StatusVerantwortungsBereich)cobStatus.SelectedItem);
				else
				{
					verantwortBereich.Bearbeiter = ucUser.Mitarbeiter;
					verantwortBereich.Status = (StatusVerantwortungsBereich)cobStatus.SelectedItem;
					verantwortBereich.Tätigkeit = this.tbTätigkeit.Text;
					verantwortBereich.UnternehmensBereich = this.ucBereiche.Bereich;
				}
			}
		}
		/// <summary>
		/// Stimmt alles?
		/// </summary>
		/// <returns></returns>
		private bool Eingabefehler()
		{
			if(this.tbTätigkeit.Text == null || this.tbTätigkeit.Text == "")
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Keine Tätigkeit angegeben."));
				return true;
			}
			if(this.cobStatus.SelectedItem == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Kein Status angegeben."));
				return true;
			}
			// At least one of the employee and the company area is required; either one alone is
			// enough.
			if(this.ucBereiche.Bereich == null && this.ucUser.Mitarbeiter == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Es muss wenigstens der Bearbeiter oder der Unternehmensbereich ausgewählt sein."));
				return true;
			}
			return false;
		}

		#region Wird vom Windows Form Designer generiert
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer's component container before the base form is disposed.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechVerantwortungsBereichAddDialog));
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.tbTätigkeit = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucUser = new Benutzerverwaltung.UserPicker();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.ucBereiche = new Unternehmensstruktur.BereichePicker();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobStatus
			// 
			this.cobStatus.Location = new System.Drawing.Point(96, 152);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(304, 23);
			this.cobStatus.TabIndex = 3;
			// 
			// tbTätigkeit
			// 
			this.tbTätigkeit.BackColor = System.Drawing.SystemColors.Window;
			this.tbTätigkeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTätigkeit.Location = new System.Drawing.Point(96, 32);
			this.tbTätigkeit.MaxLength = 255;
			this.tbTätigkeit.Name = "tbTätigkeit";
			this.tbTätigkeit.Size = new System.Drawing.Size(304, 21);
			this.tbTätigkeit.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 55;
			this.label1.Text = "Tätigkeit";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 57;
			this.label3.Text = "Bereich";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 23);
			this.label4.TabIndex = 58;
			this.label4.Text = "Status";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucUser);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.ucBereiche);
			this.groupBox1.Controls.Add(this.tbTätigkeit);
			this.groupBox1.Controls.Add(this.cobStatus);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 200);
			this.groupBox1.TabIndex = 60;
			this.groupBox1.TabStop = false;
			// 
			// ucUser
			// 
			this.ucUser.Location = new System.Drawing.Point(96, 72);
			this.ucUser.Name = "ucUser";
			this.ucUser.Size = new System.Drawing.Size(304, 21);
			this.ucUser.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 62;
			this.label5.Text = "Bearbeiter";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBereiche
			// 
			this.ucBereiche.Location = new System.Drawing.Point(96, 112);
			this.ucBereiche.Name = "ucBereiche";
			this.ucBereiche.Size = new System.Drawing.Size(304, 24);
			this.ucBereiche.TabIndex = 2;
			// 
			// TechVerantwortungsBereichAddDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(426, 247);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TechVerantwortungsBereichAddDialog";
			this.Text = "Verantwortungsbereich";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TechVerantwortungsBereichAddDialog_Closing);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
