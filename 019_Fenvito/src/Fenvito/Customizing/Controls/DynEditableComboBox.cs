/*
 * Fills a combo box with the distinct values of one text column of a database table and lets the
 * user add values or open an edit dialog. The SetContent overloads store the table context and
 * pass it on to the inherited SetContent; the variant taking a DynamischesFeld turns on a
 * column-existence check in FillComboBox, while the variant taking idColValue and secondIdCol
 * supplies the key columns that AddText writes. AddText and ShowEditDialog both end by calling
 * FillComboBox, so the list reflects the table after every change.
 */
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing.Controls
{
    /// <summary>
    /// Editierbare ComboBox mit Editierfunktion
    /// </summary>
    public class DynEditableComboBox : WindowsControlLibrary.SpecialControls.EditableComboBox
    {
        private System.ComponentModel.IContainer components = null;
		private DynamischesFeld dynField;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public DynEditableComboBox()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Keeps the field so that FillComboBox can check that textCol exists before it queries,
		/// then forwards to the five-argument SetContent.
		/// </summary>
		public void SetContent(DynamischesFeld dynField, string description, DB_Connection dbConn, string table, string idCol, string textCol)
		{
			this.dynField = dynField;
			SetContent(description, dbConn, table, idCol, textCol);
		}

        /// <summary>
        /// Set only by the eight-argument SetContent and read by AddText when it builds the insert.
        /// </summary>
        protected internal string idColValue;
        protected internal string secondIdCol;

        public void SetContent(string description, DB_Connection dbConn, string table, string idCol, string idColValue, string secondIdCol, string textCol, string appendix)
        {
			// Clearing dynField turns off the column check in FillComboBox for this kind of setup.
			dynField = null;
            this.secondIdCol = secondIdCol;
            this.idColValue = idColValue;
            SetContent(description, dbConn, table, idCol, textCol, appendix);
        }

        public override bool AddText(string newText)
        {
            // The new row takes the next free ID of secondIdCol, and idCol gets idColValue. For
            // example, with secondIdCol "Nr", idColValue "7" and newText "Rot", the insert writes
            // Nr = next ID, idCol = 7 and textCol = "Rot". This uses the current user's
            // connection, not dbConn, and returns true whenever the insert and refill do not
            // throw.
            int newID = Benutzerverwaltung.User.Current.Datenbankverbindung.NextAvailableID(table, secondIdCol);
            Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues(table, new Parameter(secondIdCol, newID), new Parameter(idCol, idColValue), new Parameter(textCol, newText));
			FillComboBox();
            return true;
        }

		public override void FillComboBox()
		{
			try
			{
				// The exception is thrown on purpose so that the catch below shows a message box
				// instead of querying a column that is not there.
				if (dynField != null && !dynField.ColumnExists(textCol)) { throw new NullReferenceException(Sprachtools.Translate("Die Spalte \"{0}\" ist in der Tabelle \"{1}\" nicht vorhanden!", textCol, table)); }

				initialized = true;
				this.Items.Clear();
				// DISTINCT shows repeated texts once; appendix is appended verbatim after the
				// table name.
				IList results = dbConn.getSingleColumn("SELECT DISTINCT " + textCol + " FROM " + table + " " + appendix);

				// With no rows the list stays empty after the Clear above.
				if (results.Count == 0) { return; }

				for (int i = 0; i < results.Count; i++)
				{
					// Null values from the column are skipped.
					if (results[i] != null) { Items.Add(results[i]); }
				}

			}
			catch (NullReferenceException exp)
			{
                // The caption reads DynSynapseID from Tag, so Tag must hold a DynControlTag.
                // Exceptions other than NullReferenceException are not caught here.
                MessageBox.Show(exp.Message, Sprachtools.Translate("Steuerelement {0}", ((Controls.DynControlTag)Tag).DynSynapseID.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

        public override void ShowEditDialog()
        {
            // The dialog is disposed after it closes, and the list is refilled whatever the dialog
            // returns.
            using (DynEditableComboBoxEdit ebc = new DynEditableComboBoxEdit(this))
            {
                ebc.ShowDialog();
                FillComboBox();
            }
        }

        public string Table
        {
            get { return table; }
        }

        public string IdCol
        {
            get { return idCol; }
        }

        public string TextCol
        {
            get { return textCol; }
        }

        public string Description
        {
            get { return description; }
        }

        public string Appendix
        {
            get { return appendix; }
        }

        /// <summary>
        /// Acts only when the value changes. True takes the box out of the tab order and applies
        /// the protected colours; false restores the default colours. Both branches reset the
        /// selection length.
        /// </summary>
        [DefaultValue(false)]
        public override bool Protected
        {
            get { return isProtected; }

            set
            {
                if (isProtected == value) { return; }

                isProtected = value;
                if (isProtected == true)
                {
                    base.TabStop = false;
                    this.BackColor = FenvitoColors.ProtectedBackColor;
                    this.ForeColor = FenvitoColors.ProtectedFontColor;
                    base.SelectionLength = 0;
                }
                else
                {
                    base.TabStop = true;
                    this.BackColor = FenvitoColors.DefaultBackColor;
                    this.ForeColor = FenvitoColors.DefaultFontColor;
                    base.SelectionLength = 0;
                }
            }
        }
    }
}
