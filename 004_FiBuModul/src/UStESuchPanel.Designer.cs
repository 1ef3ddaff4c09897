using System.Windows.Forms;

namespace FiBuModul
{
	partial class UStESuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private int displayMax = 5000;

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Die unter Windows Forms verfügbaren Steuerelemente erwarten, dass Ihr Windows Forms-Designer von
		/// ihr generiert wird. Der Code für Windows Forms lässt sich nicht mit dem aus dem Quellcode-Editor bearbeiten.
		/// Verwenden Sie den Windows Forms-Designer, um Ihr Windows Forms-Steuerelement zu ändern.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.zlYear = new WindowsControlLibrary.FenvitoLabel();
			this.zcbYear = new WindowsControlLibrary.FenvitoComboBox();
			this.lvUSTDetailliertListView = new WindowsControlLibrary.FenvitoListView();
			this.chUSTID = new System.Windows.Forms.ColumnHeader();
			this.chBereich = new System.Windows.Forms.ColumnHeader();
			this.chUSTZeile = new System.Windows.Forms.ColumnHeader();
			this.chUSTSpalte = new System.Windows.Forms.ColumnHeader();
			this.chKZ = new System.Windows.Forms.ColumnHeader();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer( this.components );
			this.SuspendLayout();
			// 
			// zlYear
			// 
			this.zlYear.Location = new System.Drawing.Point( 3, 0 );
			this.zlYear.Name = "zlYear";
			this.zlYear.Size = new System.Drawing.Size( 64, 23 );
			this.zlYear.TabIndex = 5;
			this.zlYear.Text = "Ab Jahr";
			this.zlYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zcbYear
			// 
			this.zcbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbYear.Items.AddRange( new object[] { "Alle"} );
			this.zcbYear.Location = new System.Drawing.Point( 88, 0 );
			this.zcbYear.Name = "zcbYear";
			this.zcbYear.Size = new System.Drawing.Size( 96, 23 );
			this.zcbYear.TabIndex = 4;
			this.zcbYear.SelectedIndexChanged += new System.EventHandler( this.zcbYear_SelectedIndexChanged );
			// 
			// lvUSTDetailliertListView
			// 
			this.lvUSTDetailliertListView.AllowColumnReorder = true;
			this.lvUSTDetailliertListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right) );
			this.lvUSTDetailliertListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvUSTDetailliertListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chUSTID,
            this.chBereich,
            this.chUSTZeile,
            this.chUSTSpalte,
            this.chKZ} );
			this.lvUSTDetailliertListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUSTDetailliertListView.FullRowSelect = true;
			this.lvUSTDetailliertListView.GridLines = true;
			this.lvUSTDetailliertListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvUSTDetailliertListView.HideSelection = false;
			this.lvUSTDetailliertListView.Location = new System.Drawing.Point( 0, 40 );
			this.lvUSTDetailliertListView.Name = "lvUSTDetailliertListView";
			this.lvUSTDetailliertListView.Protected = false;
			this.lvUSTDetailliertListView.Size = new System.Drawing.Size( 640, 176 );
			this.lvUSTDetailliertListView.TabIndex = 3;
			this.lvUSTDetailliertListView.UseCompatibleStateImageBehavior = false;
			this.lvUSTDetailliertListView.View = System.Windows.Forms.View.Details;
			// 
			// chUSTID
			// 
			this.chUSTID.Text = "USt-ID";
			this.chUSTID.Width = 55;
			// 
			// chBereich
			// 
			this.chBereich.Text = "USt-Posten";
			this.chBereich.Width = 374;
			// 
			// chUSTZeile
			// 
			this.chUSTZeile.Text = "USt-Zeile";
			this.chUSTZeile.Width = 71;
			// 
			// chUSTSpalte
			// 
			this.chUSTSpalte.Text = "USt-Spalte";
			this.chUSTSpalte.Width = 73;
			// 
			// chKZ
			// 
			this.chKZ.Text = "Kennzahl";
			this.chKZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKZ.Width = 63;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler( this.suchVerzögerungsTimer_Tick );
			// 
			// UStESuchPanel
			// 
			this.Controls.Add( this.lvUSTDetailliertListView );
			this.Controls.Add( this.zcbYear );
			this.Controls.Add( this.zlYear );
			this.Name = "UStESuchPanel";
			this.Size = new System.Drawing.Size( 640, 216 );
			this.ResumeLayout( false );
		}

		#endregion

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private WindowsControlLibrary.FenvitoListView lvUSTDetailliertListView;
		private System.Windows.Forms.ColumnHeader chUSTID;
		private FiBuModul.Base.UStVoranmeldungArt typ;
		private System.Windows.Forms.ColumnHeader chBereich;
		private System.Windows.Forms.ColumnHeader chUSTZeile;
		private System.Windows.Forms.ColumnHeader chUSTSpalte;
		private System.Windows.Forms.ColumnHeader chKZ;
		private WindowsControlLibrary.FenvitoComboBox zcbYear;
		private WindowsControlLibrary.FenvitoLabel zlYear;
	}
}
