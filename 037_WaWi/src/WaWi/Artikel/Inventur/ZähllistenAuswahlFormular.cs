/*
 * A modal dialog for choosing how inventory count lists are split (by count of lists, article,
 * store, store area or store place), how many lists to make, and an optional default counter. The
 * constructor taking a User fills the combo box from ZähllistenAuswahlArt.GetValues, and the
 * selection handler records the chosen split in option.art. When the dialog is closed with OK,
 * OnClosing runs ValidateAuswahl, which writes the list count and counter ID into option or keeps
 * the dialog open. The option field is read and written here but never created by this class.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using PersonalModul;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Summary description for ZählListenAuswahlFormular.
	/// </summary>
	public class ZähllistenAuswahlFormular : System.Windows.Forms.Form
	{
		/// <summary>
		/// art is set on every selection change; anzahl and zählerID are set only when an OK close
		/// passes ValidateAuswahl.
		/// </summary>
		public ZähllistenOption option;

		private System.ComponentModel.IContainer components;
		private ZephirLabel label1;
		private ZephirComboBox cobAuswahlArt;
		private ZephirLabel label2;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;
		private IntegerTextBox itAnzahl;
		private ZephirLabel label7;
		private PersonalPicker ucZähler;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// The designer uses this constructor, so translation is skipped when no user is logged in.
		/// </summary>
		public ZähllistenAuswahlFormular()
		{
			InitializeComponent();
			// fürs Designer-Form
			if (User.Current != null)
				Sprachtools.ControlÜbersetzen(this);
		}
		
		/// <summary>
		/// Chaining to this() builds the controls first, so ucZähler and cobAuswahlArt exist before
		/// they are used here.
		/// </summary>
		public ZähllistenAuswahlFormular(User user) : this()
		{
			ucZähler.TextBoxWidth = 69;

			cobAuswahlArt.Items.AddRange(ZähllistenAuswahlArt.GetValues());
			// Selecting the first entry fires the selection handler, which sets option.art and the
			// lock state of the count field.
			cobAuswahlArt.SelectedIndex = 0;

			// A start value of 1 lets the Anzahl split pass validation without the user editing
			// the field.
			itAnzahl.Value = 1;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Keeps the dialog open when OK was pressed but the input does not validate.
			if ( this.DialogResult == DialogResult.OK && !this.ValidateAuswahl() )
			{
				// With Cancel set, the form stays open and the message box has already said why.
				e.Cancel = true;
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Writes the result into option only on OK. The list count is taken only for the Anzahl
		/// split and must be at least 1. Without a chosen counter, zählerID is -1.
		/// </summary>
		private bool ValidateAuswahl()
		{
			// For every other split, option.anzahl keeps whatever value it already had.
			if ( option.art == ZähllistenAuswahlArt.Anzahl )
			{
				if ( itAnzahl.Value < 1)
				{
					MessageBox.Show(this,
									Sprachtools.Translate("Die Anzahl der Listen muss mindestens 1 betragen!"), 
									Sprachtools.S_Achtung, 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Information, 
									MessageBoxDefaultButton.Button1);
					return false;
				}
				option.anzahl = itAnzahl.Value;
			}
			// This runs for every split, including Anzahl once its count has passed the check.
			option.zählerID = (ucZähler.Mitarbeiter == null) ? -1 : ucZähler.Mitarbeiter.ID;

			return true;
		}

		private void cobAuswahlArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Locking first means any text that matches none of the labels leaves the field
			// locked.
			itAnzahl.Protected = true;
			// The translated display text is matched against the same translated labels
			// ZähllistenAuswahlArt is built with, so both places must use identical strings. The
			// count field is locked for every split except Anzahl.
			string auswahlArt = cobAuswahlArt.SelectedItem.ToString();
			// Example: choosing "Lager" fails the first two tests, matches the third and sets
			// option.art to Lager, leaving the count field locked.
			if (auswahlArt == Sprachtools.Translate("Anzahl Zähllisten"))
			{
				option.art = ZähllistenAuswahlArt.Anzahl;
				itAnzahl.Protected = false;
				return;
			}
			if (auswahlArt == Sprachtools.Translate("Artikel"))
			{
				option.art = ZähllistenAuswahlArt.Artikel;
				return;
			}
			if (auswahlArt == Sprachtools.Translate("Lager"))
			{
				option.art = ZähllistenAuswahlArt.Lager;
				return;
			}
			if (auswahlArt == Sprachtools.Translate("Lagerbereich"))
			{
				option.art = ZähllistenAuswahlArt.Lagerbereich;
				return;
			}
			if (auswahlArt == Sprachtools.Translate("Lagerplatz"))
			{
				option.art = ZähllistenAuswahlArt.Lagerplatz;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so this null check stops Dispose
				// from failing.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAuswahlArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.itAnzahl = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucZähler = new PersonalModul.PersonalPicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Teilung nach";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobAuswahlArt
			// 
			this.cobAuswahlArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswahlArt.Location = new System.Drawing.Point(120, 24);
			this.cobAuswahlArt.Name = "cobAuswahlArt";
			this.cobAuswahlArt.SelectedID = 0;
			this.cobAuswahlArt.Size = new System.Drawing.Size(264, 23);
			this.cobAuswahlArt.TabIndex = 81;
			this.cobAuswahlArt.SelectedIndexChanged += new System.EventHandler(this.cobAuswahlArt_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 62);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 21);
			this.label2.TabIndex = 82;
			this.label2.Text = "Anzahl ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.CausesValidation = false;
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(232, 160);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 98;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(320, 160);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 99;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// itAnzahl
			// 
			this.itAnzahl.Location = new System.Drawing.Point(120, 62);
			this.itAnzahl.MaxLength = 11;
			this.itAnzahl.Name = "itAnzahl";
			this.itAnzahl.Size = new System.Drawing.Size(100, 21);
			this.itAnzahl.TabIndex = 102;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(10, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(106, 21);
			this.label7.TabIndex = 101;
			this.label7.Text = "Zähler-Vorgabe";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucZähler
			// 
			this.ucZähler.BewerberAusblenden = false;
			this.ucZähler.Location = new System.Drawing.Point(120, 100);
			this.ucZähler.Mitarbeiter = null;
			this.ucZähler.Name = "ucZähler";
			this.ucZähler.Size = new System.Drawing.Size(264, 21);
			this.ucZähler.TabIndex = 102;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.itAnzahl);
			this.groupBox1.Controls.Add(this.ucZähler);
			this.groupBox1.Controls.Add(this.cobAuswahlArt);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 136);
			this.groupBox1.TabIndex = 103;
			this.groupBox1.TabStop = false;
			// 
			// ZähllistenAuswahlFormular
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(406, 191);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZähllistenAuswahlFormular";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zähllisten Auswahl";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Art der Teilung der Zähllisten.
	/// </summary>
	public class ZähllistenAuswahlArt : EnumWrapper
	{
		/// <summary>
		/// The labels are translated once, when the class is first used. The dialog's selection
		/// handler compares against these same texts.
		/// </summary>
		public static readonly ZähllistenAuswahlArt Anzahl = new ZähllistenAuswahlArt(0, Sprachtools.Translate("Anzahl Zähllisten"));
		/// <summary>
		/// The IDs continue from 0 in declaration order, and GetByID maps an ID back to its
		/// instance.
		/// </summary>
		public static readonly ZähllistenAuswahlArt Artikel = new ZähllistenAuswahlArt(1, Sprachtools.Translate("Artikel"));
		public static readonly ZähllistenAuswahlArt Lager = new ZähllistenAuswahlArt(2, Sprachtools.Translate("Lager"));
		public static readonly ZähllistenAuswahlArt Lagerbereich = new ZähllistenAuswahlArt(3, Sprachtools.Translate("Lagerbereich"));
		public static readonly ZähllistenAuswahlArt Lagerplatz = new ZähllistenAuswahlArt(4, Sprachtools.Translate("Lagerplatz"));

		/// <summary>
		/// The private constructor makes the five static fields the only instances of this class.
		/// </summary>
		private ZähllistenAuswahlArt(int i, string bez) : base(i, bez)
		{}

		public static ZähllistenAuswahlArt GetByID(int val)
		{  return (ZähllistenAuswahlArt) EnumWrapper.GetByID(typeof(ZähllistenAuswahlArt), val);  }
		public static ZähllistenAuswahlArt[] GetValues()
		{  return (ZähllistenAuswahlArt[]) EnumWrapper.GetValues(typeof(ZähllistenAuswahlArt));  }
	}
}
