/*
 * Shows a notification in red, centred text inside a group box with two buttons below it. Each
 * button's Click handler raises the matching public delegate field with this control as sender.
 * Subclasses reach the buttons through protected properties, and callers can move and resize the
 * box and label at run time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Terminal.BaseForm
{
	public class TerminalDialog : UserControl
	{
		#region EVENTS

		/// <summary>
		/// Plain delegate fields rather than events; handlers receive this control as sender and
		/// null as EventArgs.
		/// </summary>
		public EventHandler OnAbbrechenClick;

		public EventHandler OnOKClick;
		#endregion


		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button buOK;
		private Button buAbbrechen;
		protected GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laNotification;

		#region Constructors and Destructors

		public TerminalDialog()
		{
			InitializeComponent();
		}
		#endregion

		#region CONTENT ACCESSORS

		protected Button OkButton { get { return buOK; } }
		protected Button AbbrechenButton { get { return buAbbrechen; } }

		public string Notification
		{
			get { return laNotification.Text; }
			set { laNotification.Text = value; }
		}

		/// <summary>
		/// Only the y position changes: a plusLocation of 0 puts the box at (576, 534), 22 px below
		/// its designer position of 512. Widths stay at 288 and 272, while gbH and laNotH set the
		/// heights.
		/// </summary>
		public void changeDimensionMsgBox(int plusLocation, int gbH, int laNotH)
		{
			groupBox1.Location = new System.Drawing.Point(576, 534 + plusLocation);
			this.groupBox1.Size = new System.Drawing.Size(288, gbH);
			this.laNotification.Size = new System.Drawing.Size(272, laNotH);
		}
		public void changeDimensionMsgBox2(int plusLocation, int gbH, int laNotH)
		{
			groupBox1.Location = new System.Drawing.Point(576, 534 + plusLocation);
			this.groupBox1.Size = new System.Drawing.Size(288, gbH);
			this.laNotification.Size = new System.Drawing.Size(272, laNotH);
		}

		#endregion


        #region CONTROLS EVENTS
        private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// With no handler attached, the click does nothing.
			if (OnAbbrechenClick != null)
			{
				OnAbbrechenClick(this, null);
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (OnOKClick != null)
			{
				OnOKClick(this, null);
			}
		}
		#endregion

		#region OVERRIDES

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
		#endregion

		#region CODE

		#region Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laNotification = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// buOK
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.buOK.Location = new System.Drawing.Point(8, 109);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(128, 50);
			this.buOK.TabIndex = 200;
			this.buOK.Text = "Melden";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// buAbbrechen
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.buAbbrechen.Location = new System.Drawing.Point(152, 109);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(128, 50);
			this.buAbbrechen.TabIndex = 201;
			this.buAbbrechen.Text = "Nächster";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// groupBox1
			this.groupBox1.Controls.Add(this.laNotification);
			this.groupBox1.Controls.Add(this.buOK);
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Location = new System.Drawing.Point(576, 512);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 167);
			this.groupBox1.TabIndex = 202;
			this.groupBox1.TabStop = false;
			// laNotification
			this.laNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.laNotification.ForeColor = System.Drawing.Color.Red;
			this.laNotification.Location = new System.Drawing.Point(8, 18);
			this.laNotification.Name = "laNotification";
			this.laNotification.Size = new System.Drawing.Size(272, 90);
			this.laNotification.TabIndex = 202;
			this.laNotification.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// TerminalDialog
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "TerminalDialog";
			this.Size = new System.Drawing.Size(872, 685);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
