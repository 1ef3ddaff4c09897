/*
 * Shows a six-column quantity table in a grid. The designer code sets up the grid, a table style
 * mapped to "MengeTafel" and one text column style for each column. Init must then run: it hooks
 * the column events, locks the Selbstkosten and VK columns, resets the grid's data source and adds
 * the typed data columns to the grid's table. Any column switched to read-only gets the protected
 * back colour through the shared ReadOnlyChanged handler.
 */
namespace PPS.Planung.Technologien
{
    using WindowsControlLibrary;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Globalization;

    public class MengeTafel : UserControl
    {
		#region allgemeine Variablen

		private IContainer components;
		private ZephirDataGrid dgMengeTafel;
		private DataGridTableStyle dgtsMengeTafel;
		private DataGridTextBoxColumn dgtbcMengeAb;
		private DataGridTextBoxColumn dgtbcZusatzMenge;
		private DataGridTextBoxColumn dgtbcSelbstKosten;
		private DataGridTextBoxColumn dgtbcKVK;
		private DataGridTextBoxColumn dgtbcKond;
		private DataGridTextBoxColumn dgtbcVK;

		#endregion

		#region Konstruktion / Destruktion
		public MengeTafel()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			this.InitializeComponent();
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Handlers are attached on every call, so calling Init more than once subscribes each
		/// handler again.
		/// </summary>
		public void Init()
		{
			this.dgtbcMengeAb.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
			this.dgtbcZusatzMenge.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
			this.dgtbcKVK.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
			this.dgtbcKond.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

			// These subscriptions come before the ReadOnly assignments below, so those assignments
			// already raise ReadOnlyChanged and recolour the two locked columns.
			this.dgtbcMengeAb.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcZusatzMenge.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcSelbstKosten.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcKVK.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcKond.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcVK.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);

			this.dgtbcSelbstKosten.ReadOnly = true;
			this.dgtbcVK.ReadOnly = true;

			// Table can be null before the first fill, so clearing it is guarded.
			if (this.dgMengeTafel.Table != null)
				this.dgMengeTafel.Table.Clear();
			this.dgMengeTafel.DataSource = null;            
			this.dgMengeTafel.FillGrid("MengeTafel");

			// The column names must equal the MappingName values set in InitializeComponent, since
			// that is how each column style finds its data; Kond is typed int, all others decimal.
			DataTable dt = this.dgMengeTafel.Table;
			dt.Columns.Add("MgAb",typeof(decimal));
			dt.Columns.Add("ZMg",typeof(decimal));
			dt.Columns.Add("SKosten",typeof(decimal));
			dt.Columns.Add("KVK",typeof(decimal));
			dt.Columns.Add("Kond",typeof(int));
			dt.Columns.Add("VK",typeof(decimal));

			this.dgMengeTafel.FillWidth();
			CurrencyManager cm = (CurrencyManager) 
				this.dgMengeTafel.BindingContext[this.dgMengeTafel.DataSource, this.dgMengeTafel.DataMember];
		}
		#endregion

		#region EventHandler
		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void dgtbc_ReadOnlyChanged(object sender, EventArgs e)
		{
			// The colour is applied to the column's edit text box, so each column keeps its own
			// colour however often ReadOnly toggles.
			DataGridTextBoxColumn tbc = sender as DataGridTextBoxColumn;
			if (tbc.ReadOnly)
			{
				tbc.TextBox.BackColor = ZephirColors.ProtectedBackColor;
			}
			else
			{
				tbc.TextBox.BackColor = ZephirColors.DefaultBackColor;
			}

		}



		#endregion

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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.dgMengeTafel = new WindowsControlLibrary.BaseControls.ZephirDataGrid();
            this.dgtsMengeTafel = new System.Windows.Forms.DataGridTableStyle();
            this.dgtbcMengeAb = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcZusatzMenge = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcSelbstKosten = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcKVK = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcKond = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcVK = new System.Windows.Forms.DataGridTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgMengeTafel)).BeginInit();
            this.SuspendLayout();
            // 
            // dgMengeTafel
            // 
            this.dgMengeTafel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgMengeTafel.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgMengeTafel.CaptionVisible = false;
            this.dgMengeTafel.DataMember = "";
            this.dgMengeTafel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgMengeTafel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgMengeTafel.Location = new System.Drawing.Point(0, 0);
            this.dgMengeTafel.Name = "dgMengeTafel";
            this.dgMengeTafel.ParentRowsVisible = false;
            this.dgMengeTafel.Protected = false;
            this.dgMengeTafel.RowHeadersVisible = false;
            this.dgMengeTafel.Size = new System.Drawing.Size(450, 160);
            this.dgMengeTafel.TabIndex = 4;
            this.dgMengeTafel.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgtsMengeTafel});
            // 
            // dgtsMengeTafel
            // 
            this.dgtsMengeTafel.DataGrid = this.dgMengeTafel;
            this.dgtsMengeTafel.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgtbcMengeAb,
            this.dgtbcZusatzMenge,
            this.dgtbcSelbstKosten,
            this.dgtbcKVK,
            this.dgtbcKond,
            this.dgtbcVK});
            this.dgtsMengeTafel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgtsMengeTafel.MappingName = "MengeTafel";
            // 
            // dgtbcMengeAb
            // 
            this.dgtbcMengeAb.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcMengeAb.Format = "";
            this.dgtbcMengeAb.FormatInfo = null;
            this.dgtbcMengeAb.HeaderText = "Menge ab";
            this.dgtbcMengeAb.MappingName = "MgAb";
            this.dgtbcMengeAb.Width = 75;
            // 
            // dgtbcZusatzMenge
            // 
            this.dgtbcZusatzMenge.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcZusatzMenge.Format = "";
            this.dgtbcZusatzMenge.FormatInfo = null;
            this.dgtbcZusatzMenge.HeaderText = "Zusatzmenge";
            this.dgtbcZusatzMenge.MappingName = "ZMg";
            this.dgtbcZusatzMenge.Width = 75;
            // 
            // dgtbcSelbstKosten
            // 
            this.dgtbcSelbstKosten.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcSelbstKosten.Format = "";
            this.dgtbcSelbstKosten.FormatInfo = null;
            this.dgtbcSelbstKosten.HeaderText = "Selbstkosten";
            this.dgtbcSelbstKosten.MappingName = "SKosten";
            this.dgtbcSelbstKosten.Width = 75;
            // 
            // dgtbcKVK
            // 
            this.dgtbcKVK.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcKVK.Format = "";
            this.dgtbcKVK.FormatInfo = null;
            this.dgtbcKVK.HeaderText = "Kalk. VK";
            this.dgtbcKVK.MappingName = "KVK";
            this.dgtbcKVK.Width = 75;
            // 
            // dgtbcKond
            // 
            this.dgtbcKond.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcKond.Format = "";
            this.dgtbcKond.FormatInfo = null;
            this.dgtbcKond.HeaderText = "Kondit.";
            this.dgtbcKond.MappingName = "Kond";
            this.dgtbcKond.Width = 75;
            // 
            // dgtbcVK
            // 
            this.dgtbcVK.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcVK.Format = "";
            this.dgtbcVK.FormatInfo = null;
            this.dgtbcVK.HeaderText = "VK";
            this.dgtbcVK.MappingName = "VK";
            this.dgtbcVK.Width = 75;
            // 
            // MengeTafel
            // 
            this.Controls.Add(this.dgMengeTafel);
            this.Name = "MengeTafel";
            this.Size = new System.Drawing.Size(450, 168);
            ((System.ComponentModel.ISupportInitialize)(this.dgMengeTafel)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
