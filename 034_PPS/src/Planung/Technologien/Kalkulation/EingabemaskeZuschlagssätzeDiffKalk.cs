/*
 * Shows a dialog where the user enters a surcharge rate in percent for one calculation area item,
 * and writes that rate back to the item. The constructor that takes the item sets the group box
 * caption from the item's marker. Only when the dialog closes with OK is the entered value copied
 * into the item's Zuschlagssatz, so any other result leaves the item unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	public class EingabemaskeZuschlagssätzeDiffKalk : WindowsControlLibrary.Base.ZephirDialog
	{
		private WindowsControlLibrary.BaseControls.ZephirLabel laZuschlagssatz;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.GroupBox gbZuschlag;
		/// <summary>
		/// Holds the entered rate, shown with two decimals. Its Value is read only in OnClosing.
		/// </summary>
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbZuschlag;
		
		/// <summary>
		/// Item whose rate is edited. It is set by the item-taking constructor and written to on an
		/// OK close.
		/// </summary>
		private BereichsItem lvItem;

		public EingabemaskeZuschlagssätzeDiffKalk()
		{
			InitializeComponent();
		}

		public EingabemaskeZuschlagssätzeDiffKalk(BereichsItem bereichsItem)
		{
			InitializeComponent();

			if(bereichsItem == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Das ListViewItem-Objekt ist nicht korrekt instanziert"));
			}
			
			LvItem = bereichsItem;

			// Any marker other than these four keeps the designer caption "groupBox1".
			if(bereichsItem.Kennzeichnung == KalkLVIKennzeichen.Material)
			{
				gbZuschlag.Text = Sprachtools.Translate("Bereich Material");
			}
			else if(bereichsItem.Kennzeichnung == KalkLVIKennzeichen.Arbeitsgang)
			{
				Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag = 
					new Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten();
	
				// For work-step items, Tag must hold an AG_mit_Technologiedaten, otherwise the
				// cast throws InvalidCastException. The step's description goes into the caption.
				ag = (Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten)bereichsItem.Tag;
				gbZuschlag.Text = Sprachtools.Translate("Bereich Fertigung / Arbeitsgang {0}", ag.StrArbeitsgangBezeichnung);
			}
			else if(bereichsItem.Kennzeichnung == KalkLVIKennzeichen.Verwaltung)
			{
				gbZuschlag.Text = Sprachtools.Translate("Bereich Verwaltung");
			}
			else if(bereichsItem.Kennzeichnung == KalkLVIKennzeichen.Vertrieb)
			{
				gbZuschlag.Text = Sprachtools.Translate("Bereich Vertrieb");
			}
		}

		private BereichsItem LvItem
		{	get{return lvItem;}
			set{lvItem = value;}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if(DialogResult == DialogResult.OK)
			{
				// Copies the value before base.OnClosing raises the Closing event.
				LvItem.Zuschlagssatz = dtbZuschlag.Value;
			}
		
			base.OnClosing (e);
		}
		
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.dtbZuschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laZuschlagssatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbZuschlag = new System.Windows.Forms.GroupBox();
			this.gbZuschlag.SuspendLayout();
			this.SuspendLayout();
			// 
			// dtbZuschlag
			// 
			this.dtbZuschlag.BackColor = System.Drawing.SystemColors.Window;
			this.dtbZuschlag.Format = "n2";
			this.dtbZuschlag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbZuschlag.Location = new System.Drawing.Point(208, 24);
			this.dtbZuschlag.MaxLength = 19;
			this.dtbZuschlag.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.dtbZuschlag.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.dtbZuschlag.Name = "dtbZuschlag";
			this.dtbZuschlag.Protected = false;
			this.dtbZuschlag.Size = new System.Drawing.Size(112, 21);
			this.dtbZuschlag.TabForwardHandling = true;
			this.dtbZuschlag.TabIndex = 0;
			this.dtbZuschlag.Text = "0,00";
			this.dtbZuschlag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtbZuschlag.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			// 
			// laZuschlagssatz
			// 
			this.laZuschlagssatz.Location = new System.Drawing.Point(16, 24);
			this.laZuschlagssatz.Name = "laZuschlagssatz";
			this.laZuschlagssatz.Size = new System.Drawing.Size(125, 19);
			this.laZuschlagssatz.TabIndex = 6;
			this.laZuschlagssatz.Text = "Zuschlagssatz (%)";
			// 
			// gbZuschlag
			// 
			this.gbZuschlag.Controls.Add(this.laZuschlagssatz);
			this.gbZuschlag.Controls.Add(this.dtbZuschlag);
			this.gbZuschlag.Location = new System.Drawing.Point(0, 0);
			this.gbZuschlag.Name = "gbZuschlag";
			this.gbZuschlag.Size = new System.Drawing.Size(360, 96);
			this.gbZuschlag.TabIndex = 8;
			this.gbZuschlag.TabStop = false;
			this.gbZuschlag.Text = "groupBox1";
			// 
			// EingabemaskeZuschlagssätzeDiffKalk
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size(362, 143);
			this.Controls.Add(this.gbZuschlag);
			this.Name = "EingabemaskeZuschlagssätzeDiffKalk";
			this.Text = "Zuschlagssätze bei differenzierter Zuschlagskalkulation";
			this.Controls.SetChildIndex(this.gbZuschlag, 0);
			this.gbZuschlag.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
