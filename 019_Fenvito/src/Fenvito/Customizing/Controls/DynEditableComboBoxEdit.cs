/*
 * A dialog for editing the entries behind a DynEditableComboBox. The constructor reads the text
 * and ID pairs from the combo box's table, fills the inherited list view and selects the rows
 * whose text matches the combo box's current text. The delete handler later reads the integer IDs
 * stored in each item's Tag to remove the selected rows from that same table.
 */
using System;


using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;


namespace Fenvito.Customizing.Controls
{
	/// <summary>
	/// Summary description for DynEditableComboBoxEdit.
	/// </summary>
	public class DynEditableComboBoxEdit : WindowsControlLibrary.SpecialControls.ComboContentEdit
	{
		public DynEditableComboBox decob;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The combo box supplies the table, columns, query suffix and description, and it must
		/// already be configured when the dialog is built, because the query runs here in the
		/// constructor.
		/// </summary>
		public DynEditableComboBoxEdit( DynEditableComboBox decob)
		{
			this.decob = decob;
			ecob = decob;

			InitializeComponent();
		
			System.Collections.IList plist;

			// With a second ID column the rows are keyed by that second ID column instead of IdCol,
			// matching the column the delete uses.
			if (this.decob.secondIdCol == null)
			{	
				plist = User.Current.Datenbankverbindung.getmore("select " + this.decob.TextCol + ", " + this.decob.IdCol + " from " + this.decob.Table + " " + this.decob.Appendix);
			}
			else
			{
				plist = User.Current.Datenbankverbindung.getmore("select " + this.decob.TextCol + ", " + this.decob.secondIdCol + " from " + this.decob.Table + " " + this.decob.Appendix);
			}
							
		
			listView.Items.Clear();
			

			// Each row is read by position: column 0 is the display text and column 1 is the ID,
			// in the order the select lists them.
			foreach(IList il in plist )
			{
					ListViewItem item = new ListViewItem(Convert.ToString(il[0]));
					// This throws if the ID value is not an integer text, and it stores a boxed
					// int that the delete handler casts back.
					item.Tag = int.Parse(il[1].ToString());
					listView.Items.Add(item);
						
					// Every item whose text equals the combo box's text is selected, so duplicate
					// texts all end up selected.
					if(item.Text == this.decob.Text) item.Selected = true;
			}

			Text = Sprachtools.Translate("{0} bearbeiten",this.decob.Description );
			this.CenterToScreen();
		}



		/// <summary>
		/// The delete uses the same key column choice as the constructor's query, so the Tag values
		/// match the column in the WHERE clause.
		/// </summary>
		protected override void buLöschen_Click(object sender, EventArgs e)
		{
			// With nothing selected the handler returns before asking for confirmation.
			if( listView.SelectedItems.Count == 0 ) return;

			//
			// Nachfragen ob wirklich löschen?
			//
			if (MessageBox.Show(Sprachtools.Translate("Eintrag wirklich löschen?"), Sprachtools.Translate("Bestätigen")
					, MessageBoxButtons.OKCancel) == DialogResult.OK)
			{

				foreach(ListViewItem item in listView.SelectedItems)
				{
					int id;
					try
					{
						if (item.Tag != null)
						{
							id =  (int)item.Tag ; 
							User.Current.Datenbankverbindung.nonquery("delete from " + decob.Table + 
								" where " + ( this.decob.secondIdCol == null ? this.decob.IdCol : decob.secondIdCol ) + "="+ id );
						} 
							
						// An item is removed from the list only after its delete succeeds, or at
						// once when it has no Tag.
						listView.Items.Remove(item);
					}
					catch( FenvitoConstraintException )
					{
						// If the row is still referenced, it stays in the list, the user is told
						// why, and the loop carries on with the next selected item.
						FenvitoEvents.Notification(Sprachtools.Translate("Der Eintrag kann nicht gelöscht werden da er bereits verwendet wird."));
					}
				}
			}
		}





		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		/// 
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



		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.listView.Size = new System.Drawing.Size(305, 204);
			this.ClientSize = new System.Drawing.Size(305, 276);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.MinimumSize = new System.Drawing.Size(248, 144);
			this.Name = "DynEditableComboBoxEdit";
			this.Text = "DynEditableComboBoxEdit";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
