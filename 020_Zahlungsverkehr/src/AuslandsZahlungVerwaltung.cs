/*
 * Extends the base payment dialog with a group box for a differing account and currency to be
 * charged with fees and expenses, and moves the base form's OK and cancel buttons down by that
 * box's height. The constructor fills the currency combo from the database, gives the account
 * picker the Mandant's bank connections, and recursively hooks change events on every control in
 * the group box so that any edit sets modified. Closing with OK on a modified form calls
 * Speichern, and a false result keeps the dialog open. The two properties expose the chosen
 * account and the currency text.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace Zahlungsverkehr
{
	public class AuslandsZahlungVerwaltung : Zahlungsverkehr.ZahlungVerwaltung
	{
		private System.ComponentModel.IContainer components = null;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobWährung2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1 ucBankverbindung2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private System.Windows.Forms.GroupBox gbBankverbindung2;
		/// <summary>
		/// Set by IrgendEtwasWurdeVerändert and read only in OnClosing; nothing in this class
		/// resets it.
		/// </summary>
		private bool modified = false;
		private Benutzerverwaltung.User user;

		protected override void Dispose(bool disposing)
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

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobWährung2 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBankverbindung2 = new WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbBankverbindung2 = new System.Windows.Forms.GroupBox();
			this.gbBankverbindung2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobWährung2
			// 
			this.cobWährung2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobWährung2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cobWährung2.IsReadOnly = false;
			this.cobWährung2.ItemHeight = 15;
			this.cobWährung2.Location = new System.Drawing.Point(128, 80);
			this.cobWährung2.Name = "cobWährung2";
			this.cobWährung2.Size = new System.Drawing.Size(88, 23);
			this.cobWährung2.Sorted = true;
			this.cobWährung2.TabIndex = 50;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 51;
			this.label2.Text = "Währung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBankverbindung2
			// 
			this.ucBankverbindung2.Bankverbindung = null;
			this.ucBankverbindung2.BankverbindungID = -1;
			this.ucBankverbindung2.Location = new System.Drawing.Point(128, 24);
			this.ucBankverbindung2.Name = "ucBankverbindung2";
			this.ucBankverbindung2.Size = new System.Drawing.Size(320, 56);
			this.ucBankverbindung2.TabIndex = 6;
			this.ucBankverbindung2.AuswahlGeändert += new System.EventHandler(this.ucBankverbindung_AuswahlGeändert);
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(8, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 21);
			this.label9.TabIndex = 5;
			this.label9.Text = "Kreditinstitut";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(8, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 21);
			this.label10.TabIndex = 3;
			this.label10.Text = "Bankverbindung";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbBankverbindung2
			// 
			this.gbBankverbindung2.BackColor = System.Drawing.SystemColors.Control;
			this.gbBankverbindung2.Controls.Add(this.cobWährung2);
			this.gbBankverbindung2.Controls.Add(this.label2);
			this.gbBankverbindung2.Controls.Add(this.ucBankverbindung2);
			this.gbBankverbindung2.Controls.Add(this.label9);
			this.gbBankverbindung2.Controls.Add(this.label10);
			this.gbBankverbindung2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.gbBankverbindung2.Location = new System.Drawing.Point(0, 248);
			this.gbBankverbindung2.Name = "gbBankverbindung2";
			this.gbBankverbindung2.Size = new System.Drawing.Size(458, 112);
			this.gbBankverbindung2.TabIndex = 4;
			this.gbBankverbindung2.TabStop = false;
			this.gbBankverbindung2.Text = "Mit Entgelten und Auslagen zu belastendes Konto, falls abweichend";
			// 
			// AuslandsZahlungVerwaltung
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(458, 399);
			this.Controls.Add(this.gbBankverbindung2);
			this.Name = "AuslandsZahlungVerwaltung";
			this.Controls.SetChildIndex(this.gbBankverbindung2, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.gbBankverbindung2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public AuslandsZahlungVerwaltung()
		{
		}

		public AuslandsZahlungVerwaltung(Benutzerverwaltung.User user, FiBuModul.Base.ZahlungsArt zahlungsArt, int anzahl,
			decimal betrag, WährungsModul.Währung währung)
			: base(user, zahlungsArt, anzahl, betrag, währung)
		{
			InitializeComponent();
			this.user = user;

			// Without a current user the constructor stops here, so the combo stays empty, the
			// buttons are not moved, no change handlers are hooked and modified stays false.
			if( User.Current == null )
				return;

			ucBankverbindung2.BezeichnungVisible = false;
			
			// The combo is filled before the handlers are hooked at the ChangedHandlerInstallieren
			// call, so filling it is not counted as an edit.
			cobWährung2.SetContent("Währung", User.Current.Datenbankverbindung, "waehrung", "waehrungID", "aKuerzel");
			cobWährung2.AllowEmpty = true;
			
			// Der Bereich für die Bankverbindungen muss einiges nach unten geschoben werden, weil dieses Formular
			// ein Zahlungsfomular ist und der Entgelt-Bereich darunter gepackt wird.

			buOK.Location = new System.Drawing.Point(buOK.Location.X, buOK.Location.Y + gbBankverbindung2.Height);
			// With the designer height of 112, each button moves 112 pixels down, below the added
			// group box.
			buAbbrechen.Location = new System.Drawing.Point(buAbbrechen.Location.X, buAbbrechen.Location.Y + gbBankverbindung2.Height);
			
			ChangedHandlerInstallieren(this.gbBankverbindung2);

			ucBankverbindung2.Bankverbindungen = this.user.Mandant.Bankverbindungen;
			cobWährung2.SetSelectedValueDBKey(-1);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Short-circuit order means Speichern runs only for OK on a modified form; if it
			// fails, the close is cancelled and base.OnClosing is skipped.
			if(DialogResult == DialogResult.OK && modified && !Speichern())
			{
				e.Cancel = true;
				return;
			}

			base.OnClosing (e);
		}

		/// <summary>
		/// Each type check is independent, so a control matching several gets the handler several
		/// times, which is harmless because the handler only sets a flag.
		/// </summary>
		private void ChangedHandlerInstallieren(Control container)
		{
			if(container is WindowsControlLibrary.IContentchangeableControl)
			{
				WindowsControlLibrary.IContentchangeableControl x = (WindowsControlLibrary.IContentchangeableControl)container;
				x.ContentChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
			}

			if(container is TextBox)
			{
				TextBox x = (TextBox)container;
				x.TextChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
			}

			if(container is DecimalTextBox)
			{
				DecimalTextBox x = (DecimalTextBox)container;
				x.TextChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
			}

			if(container is IntegerTextBox)
			{
				IntegerTextBox x = (IntegerTextBox)container;
				x.TextChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
			}

			if(container is ComboBox)
			{
				ComboBox x = (ComboBox)container;
				x.TextChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
				x.SelectedIndexChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
				x.SelectedValueChanged += new EventHandler(this.IrgendEtwasWurdeVerändert);
				// Das brauchen wir, um zu sehen, ob jemand das ComboBox-Steuerelement verlässt, weil
				// sich während der Eingabe ja nicht der SelectedIndex ändert.
				x.SelectionChangeCommitted += new EventHandler(IrgendEtwasWurdeVerändert);
			}

			// Recursion covers the whole control tree below the group box, not just its direct
			// children.
			foreach(Control childControl in container.Controls)
				ChangedHandlerInstallieren(childControl);
		}
	
		private void IrgendEtwasWurdeVerändert(object sender, System.EventArgs e)
		{
			modified = true;
		}

		/// <summary>
		/// Saves the Mandant as soon as the picker selection changes, independent of whether the
		/// dialog later ends with OK or cancel.
		/// </summary>
		private void ucBankverbindung_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// geänderte Mandanten-Einstellungen speichern
			user.Mandant.Save();
		}

		public WindowsControlLibrary.BankenControls.KontenControls.Bankverbindung BankverbindungEntgelt
		{
			get
			{
				return this.ucBankverbindung2.Bankverbindung;
			}
		}

		/// <summary>
		/// Returns the combo's displayed text, not its database key.
		/// </summary>
		public string Währung_A
		{
			get 
			{
				return this.cobWährung2.Text;
			}
		}
	}
}
