/*
 * A database-backed EditableComboBox: its list comes from a DISTINCT query on one column of a
 * table, and adding text inserts a new row. The first SetContent overload binds a DynamischesFeld,
 * used to check that the column exists. The second overload clears that field and stores the extra
 * ID column and value that AddText needs. FillComboBox reloads the list after an add and after the
 * edit dialog closes.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace CustomizingModul.Controls {
	/// <summary>
	/// Summary description for DynEditableComboBox.
	/// </summary>
	public class DynEditableComboBox : EditableComboBox {
		[DefaultValue(false)]
		public override bool Protected {
			get { return this.isProtected; }
			set {
				// Returns early when the value is unchanged, so colours and TabStop are reset only
				// on a real change; both branches clear the selection.
				if (this.isProtected == value)
					return;
				this.isProtected = value;
				if (this.isProtected) {
					this.TabStop = false;
					this.BackColor = ZephirColors.ProtectedBackColor;
					this.ForeColor = ZephirColors.ProtectedFontColor;
					this.SelectionLength = 0;
				}
				else {
					this.TabStop = true;
					this.BackColor = ZephirColors.DefaultBackColor;
					this.ForeColor = ZephirColors.DefaultFontColor;
					this.SelectionLength = 0;
				}
			}
		}
		public string Description { get { return this.description; } }
		public string AbfrageID { get { return base.AbfrageID; } }
		public string Tabelle { get { return base.Tabelle; } }
		public string Abfragespalte { get { return base.Abfragespalte; } }
		public string Where { get { return base.Where; } }
		DynamischesFeld dynField;

		/// <summary>
		/// Set only by the eight-argument SetContent; after the other overload they stay unset, yet
		/// AddText still uses them.
		/// </summary>
		protected internal string idColValue;
		protected internal string secondIdCol;

		private System.ComponentModel.IContainer components = null;

		#region Constructor
		public DynEditableComboBox() {
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
		}
		#endregion

		#region Zusätzliche eigene Methoden
		public override bool AddText(string NewText) {
			// Takes the next ID for secondIdCol and inserts a row with that ID, idColValue under
			// the AbfrageID column and the text under Abfragespalte. It then reloads the list and
			// returns true whenever it completes.
			int neueID = User.Current.Datenbankverbindung.NextAvailableID(this.Tabelle, this.secondIdCol);
			
			User.Current.Datenbankverbindung.InsertValues(this.Tabelle, new Parameter(secondIdCol, neueID), new Parameter(AbfrageID, this.idColValue), new Parameter(Abfragespalte, NewText));

			this.FillComboBox();
			return true;
		}

		public override void FillComboBox() {
			try {
				string columnName;
				// The column check runs only when a DynamischesFeld was bound; a missing column is
				// raised as a NullReferenceException so that the catch below reports it.
				if (this.dynField != null && !this.dynField.ColumnExists(base.Abfragespalte)) {
					columnName = base.Abfragespalte;
					throw new NullReferenceException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Spalte \"{0}\" ist in der Tabelle \"{1}\" nicht vorhanden!", columnName, this.Tabelle));
				}
				// Marked initialized before loading, even when the query returns nothing.
				this.initialized = true;

				this.Items.Clear();
				// Where is appended verbatim after a space, so it must carry its own WHERE keyword
				// or be empty.
				IList ht = this.dbConn.getSingleColumn("SELECT DISTINCT " + this.Abfragespalte + " FROM " + this.Tabelle + " " + this.Where);
				if (ht.Count == 0) {
					return;
				}

				for (int i = 0; i < ht.Count; i++) {
					// Null column values are skipped rather than added as empty entries.
					if (ht[i] == null)
                        continue;
					this.Items.Add(ht[i]);
				}
			} catch (NullReferenceException ex) {
				// The caption reads the ID from Tag, so Tag must hold a DynControlTag; this catch
				// also shows any other NullReferenceException from the loading code.
				MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Steuerelement {0}", ((DynControlTag) this.Tag).DynSynapseID.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		public void SetContent(DynamischesFeld DynField, string Description, DatabaseLibrary.DB_Connection DBConn, string Table, string IDCol, string TextCol) {
			this.dynField = DynField;
			base.SetContent(Description, DBConn, Table, IDCol, TextCol);
		}

		public void SetContent(string Description, DatabaseLibrary.DB_Connection DBConn, string Table, string IDCol, string IDColValue, string SecondIdCol, string TextCol, string Where) {
			this.dynField = null;
			this.secondIdCol = SecondIdCol;
			this.idColValue = IDColValue;
			base.SetContent(Description, DBConn, Table, IDCol, TextCol, Where);
		}

		public override void ShowEditDialog() {
			using (DynEditableComboBoxEdit diag = new DynEditableComboBoxEdit(this)) {
				diag.ShowDialog(this);
				// Reloads after the dialog closes, whatever the dialog's result, so the list
				// reflects any edits made in it.
				this.FillComboBox();
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		# endregion
	}
}
