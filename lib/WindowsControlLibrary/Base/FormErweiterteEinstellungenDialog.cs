using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Die erweiterten Einstellungen eines Suchpanels: ob beim Öffnen gesucht wird (SucheBeimStart) und ob
	/// jede Eingabe die Suche auslöst (AutomatischeSuche). Abgeleitete Dialoge setzen weitere Felder in
	/// groupBox. Der Aufrufer setzt die Werte vor ShowDialog und liest sie danach.
	/// </summary>
	public class FormErweiterteEinstellungenDialog : ZephirBaseDialog
	{
		protected GroupBox groupBox;
		protected CheckBox cbSucheBeimStart;
		protected CheckBox cbAutomatischeSuche;

		public FormErweiterteEinstellungenDialog()
		{
			this.groupBox = new GroupBox();
			this.cbSucheBeimStart = new CheckBox();
			this.cbAutomatischeSuche = new CheckBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBox.Controls.Add(this.cbSucheBeimStart);
			this.groupBox.Controls.Add(this.cbAutomatischeSuche);
			this.groupBox.Location = new Point(3, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new Size(218, 76);
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Suche";
			// 
			// cbSucheBeimStart
			// 
			this.cbSucheBeimStart.AutoSize = true;
			this.cbSucheBeimStart.Location = new Point(12, 20);
			this.cbSucheBeimStart.Name = "cbSucheBeimStart";
			this.cbSucheBeimStart.TabIndex = 0;
			this.cbSucheBeimStart.Text = "Suche beim Start";
			// 
			// cbAutomatischeSuche
			// 
			this.cbAutomatischeSuche.AutoSize = true;
			this.cbAutomatischeSuche.Location = new Point(12, 44);
			this.cbAutomatischeSuche.Name = "cbAutomatischeSuche";
			this.cbAutomatischeSuche.TabIndex = 1;
			this.cbAutomatischeSuche.Text = "Automatische Suche";
			this.toolTip.SetToolTip(this.cbSucheBeimStart, "sucht beim Öffnen des Fensters nach Datensätzen");
			this.toolTip.SetToolTip(this.cbAutomatischeSuche, "automatische Suche bei Eingabe eines Suchbegriffs");
			// 
			// FormErweiterteEinstellungenDialog
			// 
			this.ClientSize = new Size(224, 116);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormErweiterteEinstellungenDialog";
			this.Text = "Erweiterte Einstellungen";
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.AbbrechenButton;
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Ob beim Öffnen des Fensters gleich gesucht wird.
		/// </summary>
		public bool SucheBeimStart
		{
			get { return this.cbSucheBeimStart.Checked; }
			set { this.cbSucheBeimStart.Checked = value; }
		}

		/// <summary>
		/// Ob jede Eingabe eines Suchbegriffs die Suche auslöst.
		/// </summary>
		public bool AutomatischeSuche
		{
			get { return this.cbAutomatischeSuche.Checked; }
			set { this.cbAutomatischeSuche.Checked = value; }
		}
	}
}
