/*
 * Dialog for naming a selection preset of the current inventory. OK checks the typed name with the
 * NamePruefen of the inventory's kind. If the check passes, or the user agrees to overwrite, the
 * name goes into nameVorgabe, OKFlag is set and the dialog closes. The caller reads OKFlag,
 * Loesche and nameVorgabe after the dialog closes.
 */
#region - using-Direktiven -
using WindowsControlLibrary.Base;
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using SelektionsVorgabe = WaWi.Artikel.Inventur.SelektionsVorgabe;
using Lagerbuchungselektion = WaWi.Artikel.Inventur.Lagerbuchungselektion;
#endregion
namespace InventurModul
{
	public partial class Name : ZephirBaseDialog
	{
		InventurFormular inventurformular;
		/// <summary>
		/// Stays false unless the OK path finishes, so Abbrechen or closing the window leaves it
		/// false.
		/// </summary>
		public bool OKFlag;
		/// <summary>
		/// Set only when the user agreed to overwrite a name that NamePruefen rejected.
		/// </summary>
		public bool Loesche;
		public string nameVorgabe;
		#region - Konstruktoren, Initialisierungen -
		public Name(InventurFormular inventurformular)
		{
			InitializeComponent();
			this.inventurformular=inventurformular;
		}
		#endregion
		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Only the two kinds below are handled; for any other Art value, OK does nothing and
			// the dialog stays open.
			switch((Art)inventurformular.aktInventur.Art.ID)
			{
				case Art.Normalinventur:
					if(SelektionsVorgabe.NamePruefen(inventurformular.aktInventur.user, tbNameVorgabe.Text))
					{
						// Only this branch also writes the name into the form's nameVorgabe; the
						// Lagerbuchung branch sets only this dialog's field.
						inventurformular.nameVorgabe=tbNameVorgabe.Text;
						nameVorgabe=tbNameVorgabe.Text;
						OKFlag=true;
						this.Close();
					}
					else
					{
						// Answering No keeps the dialog open so another name can be entered.
						if(MessageBox.Show(Sprachtools.Translate("Dieser Selektion ist bereits vorhanden. Wollen Sie sie überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo)==DialogResult.Yes)
						{
							inventurformular.nameVorgabe=tbNameVorgabe.Text;
							nameVorgabe=tbNameVorgabe.Text;
							Loesche=true;
							OKFlag=true;
							this.Close();
						}
					}
					break;
				case Art.Lagerbuchung:
					if(Lagerbuchungselektion.NamePruefen(inventurformular.aktInventur.user, tbNameVorgabe.Text))
					{
						nameVorgabe=tbNameVorgabe.Text;
						OKFlag=true;
						this.Close();
					}
					else
					{
						if(MessageBox.Show(Sprachtools.Translate("Dieser Selektion ist bereits vorhanden. Wollen Sie sie überschreiben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo)==DialogResult.Yes)
						{
							nameVorgabe=tbNameVorgabe.Text;
							Loesche=true;
							OKFlag=true;
							this.Close();
						}
					}
					break;
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
