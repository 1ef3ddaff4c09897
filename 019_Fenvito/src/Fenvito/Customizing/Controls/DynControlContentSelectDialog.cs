/*
 * Lists the custom columns of a database table (those whose names start with
 * Base.CustomColumnPrefix, shown without it) and lets the user add, edit or drop them. When opened
 * for a control, it also lets the user assign one as that control's data source or destination.
 * Both constructors store their inputs and call loadColumns, which rebuilds the list from SHOW
 * COLUMNS and preselects the row matching compareValue. The add and edit handlers open
 * DynControlContentEditDialog and reload on OK, the delete handler drops the column and its
 * Datenbankfelder row, and OK writes the choice into the DynSynapse row and the control's
 * DynControlTag. Each change sets reloadSearchPanel, which makes the Closed handler reload the
 * base form's search panel.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing.Controls
{
    using WindowsControlLibrary.Customizing;
    /// <summary>
    /// Works in one of two modes picked by the constructor: column configuration only, with OK
    /// hidden, or assignment for one control, where type picks the slot.
    /// </summary>
    public class DynControlContentSelectDialog : WindowsControlLibrary.FenvitoBaseDialog
    {
        private System.ComponentModel.Container components = null;
        private WindowsControlLibrary.FenvitoButton fenvitoButtonOK;
        private WindowsControlLibrary.FenvitoButton fenvitoButtonCancel;
        private System.Windows.Forms.ColumnHeader columnHeaderColumn;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private System.Windows.Forms.ColumnHeader columnHeaderAllowNull;
        private System.Windows.Forms.ColumnHeader columnHeaderKey;
        private WindowsControlLibrary.SpecialControls.EditableListView fenvitoListView;
        private System.Windows.Forms.Panel panelBottom;
        
        /// <summary>
        /// Cell texts for the name, type and Null columns of the placeholder row added in source
        /// mode; handlers recognise that row by comparing its first cell with element 0.
        /// </summary>
        private string[] comboboxTable = new string[] { "*** Eigene Tabelle ***", "varchar(250)", "" };
        private string tableName = "";
        /// <summary>
        /// false selects the destination slot (DynContentDestination, aDynControlDestination), true
        /// the source slot; only true adds the placeholder row, and the configuration constructor
        /// leaves it false.
        /// </summary>
        private bool type;
        /// <summary>
        /// control and controlTag are set only by the assignment constructor and stay null in
        /// configuration mode, where OK is hidden.
        /// </summary>
        private System.Windows.Forms.Control control;
        private DynControlTag controlTag;
        /// <summary>
        /// Full prefixed name of the column to preselect; an empty string selects the placeholder
        /// row, and null (configuration mode) matches nothing.
        /// </summary>
        private string compareValue;
        private DynamischesFeld dynamicField;
        private IBaseForm baseForm;
        /// <summary>
        /// Set by add, edit and a confirmed delete, and read once when the dialog closes.
        /// </summary>
        private bool reloadSearchPanel = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the list view with four columns, the two buttons on a bottom-docked panel, and
        /// wires the list's edit, add and delete events and the form's key and close events to the
        /// handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynControlContentSelectDialog));
            this.fenvitoListView = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.columnHeaderColumn = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAllowNull = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderKey = new System.Windows.Forms.ColumnHeader();
            this.fenvitoButtonOK = new WindowsControlLibrary.FenvitoButton();
            this.fenvitoButtonCancel = new WindowsControlLibrary.FenvitoButton();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // fenvitoListView
            // 
            this.fenvitoListView.AllowColumnReorder = true;
            this.fenvitoListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.fenvitoListView.BackColor = System.Drawing.SystemColors.Window;
            this.fenvitoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderColumn,
            this.columnHeaderType,
            this.columnHeaderAllowNull,
            this.columnHeaderKey});
            this.fenvitoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoListView.FullRowSelect = true;
            this.fenvitoListView.GridLines = true;
            this.fenvitoListView.HideSelection = false;
            this.fenvitoListView.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.fenvitoListView.Location = new System.Drawing.Point(8, 8);
            this.fenvitoListView.Name = "fenvitoListView";
            this.fenvitoListView.Protected = false;
            this.fenvitoListView.Size = new System.Drawing.Size(408, 184);
            this.fenvitoListView.TabIndex = 0;
            this.fenvitoListView.UseCompatibleStateImageBehavior = false;
            this.fenvitoListView.View = System.Windows.Forms.View.Details;
            this.fenvitoListView.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.fenvitoListView_ItemLöschen);
            this.fenvitoListView.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.fenvitoListView_ItemHinzufügen);
            this.fenvitoListView.SelectedIndexChanged += new System.EventHandler(this.fenvitoListView_SelectedIndexChanged);
            this.fenvitoListView.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.fenvitoListView_ItemBearbeiten);
            // 
            // columnHeaderColumn
            // 
            this.columnHeaderColumn.Text = "Spalte";
            this.columnHeaderColumn.Width = 183;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Typ";
            this.columnHeaderType.Width = 109;
            // 
            // columnHeaderAllowNull
            // 
            this.columnHeaderAllowNull.Text = "Null";
            this.columnHeaderAllowNull.Width = 45;
            // 
            // columnHeaderKey
            // 
            this.columnHeaderKey.Text = "Schlüssel";
            this.columnHeaderKey.Width = 67;
            // 
            // fenvitoButtonOK
            // 
            this.fenvitoButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("fenvitoButtonOK.Image")));
            this.fenvitoButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fenvitoButtonOK.Location = new System.Drawing.Point(203, 8);
            this.fenvitoButtonOK.Name = "fenvitoButtonOK";
            this.fenvitoButtonOK.Size = new System.Drawing.Size(120, 23);
            this.fenvitoButtonOK.TabIndex = 1;
            this.fenvitoButtonOK.Text = "Spalte zuweisen";
            this.fenvitoButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fenvitoButtonOK.Click += new System.EventHandler(this.fenvitoButtonOK_Click);
            // 
            // fenvitoButtonCancel
            // 
            this.fenvitoButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoButtonCancel.Location = new System.Drawing.Point(340, 8);
            this.fenvitoButtonCancel.Name = "fenvitoButtonCancel";
            this.fenvitoButtonCancel.Size = new System.Drawing.Size(76, 23);
            this.fenvitoButtonCancel.TabIndex = 2;
            this.fenvitoButtonCancel.Text = "Abbrechen";
            this.fenvitoButtonCancel.Click += new System.EventHandler(this.fenvitoButtonCancel_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.fenvitoButtonCancel);
            this.panelBottom.Controls.Add(this.fenvitoButtonOK);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 197);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(424, 40);
            this.panelBottom.TabIndex = 3;
            // 
            // DynControlContentSelectDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(424, 237);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.fenvitoListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(256, 152);
            this.Name = "DynControlContentSelectDialog";
            this.Text = "Datenquelle/-ziel wählen";
            this.Closed += new System.EventHandler(this.DynControlContentSelectDialog_Closed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynControlContentSelectDialog_KeyPress);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Configuration mode: type stays false and compareValue null, so no placeholder row is
        /// added and no row is preselected.
        /// </summary>
        public DynControlContentSelectDialog(IBaseForm baseForm, string tableName, DynamischesFeld dynamicField)
        {
            InitializeComponent();


            Text = Sprachtools.Translate("Spalten konfigurieren");
            fenvitoButtonOK.Visible = false;
            fenvitoButtonCancel.Text = Sprachtools.Translate("Schließen");

            this.baseForm = baseForm;
            this.dynamicField = dynamicField;
            this.tableName = tableName;

            loadColumns();
        }

        public DynControlContentSelectDialog(bool type, IBaseForm baseForm, DynamischesFeld dynamicField, Control control, string tableName)
        {
            //Remark: type determines whether in- or outgoing slot. false = ingoing

            InitializeComponent();

            this.type = type;
            this.baseForm = baseForm;
            this.dynamicField = dynamicField;
            this.control = control;
            // Throws if control is null or its Tag is not a DynControlTag.
            this.controlTag = (DynControlTag)control.Tag;
            // Preselects whatever column the chosen slot of the control already holds.
            this.compareValue = type == false ? controlTag.DynContentDestination : controlTag.DynContentSource;

            this.Text = (type == false ? "Datenziel" : "Datenquelle") + " wählen";

            this.tableName = tableName;

            // Appends the synapse ID so the caption names the control being assigned.
            this.Text += Sprachtools.Translate(" (Control-ID: " + controlTag.DynSynapseID.ToString() + ")");

            loadColumns();
        }

        private void loadColumns()
        {
            // Clears the list first so it can be rerun after each add or edit; OK stays locked
            // until a selection change unlocks it.
            fenvitoListView.Empty();

            fenvitoButtonOK.Protected = true;


            // Only null is rejected here; an empty name still reaches the query.
            if (tableName == null)
            {
                throw new System.NullReferenceException(Sprachtools.Translate("{0}: TableName ist nicht initialisiert.", this.Name));
            }

            // Makes the connection throw on errors, so a failing query surfaces as an exception
            // from this method to its callers.
            Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();



            // SHOW COLUMNS yields one row per column with Field, Type, Null and Key, which fill
            // the four list columns.
            using (DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SHOW COLUMNS FROM " + tableName))
            {
                // Source mode starts with the placeholder row, which lets the user clear the
                // source.
                if (type)
                {
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(comboboxTable[0]);
                    lvi.SubItems.Add(comboboxTable[1]);
                    lvi.SubItems.Add(comboboxTable[2]);
                    fenvitoListView.Items.Add(lvi);

                    if (compareValue == "") lvi.Selected = true;
                }

                while (dr.Read())
                {
                    string column = dr.GetString("Field");

                    // Keeps only columns whose name starts with the prefix, matched as a regular
                    // expression. For a prefix such as "c_", column "c_Farbe" is shown as "Farbe",
                    // while Tag keeps "c_Farbe".
                    if (System.Text.RegularExpressions.Regex.IsMatch(column, "^" + Base.CustomColumnPrefix))
                    {
                        System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(column.Substring(Base.CustomColumnPrefix.Length));
                        lvi.SubItems.Add(dr.GetString("Type"));
                        lvi.SubItems.Add(dr.GetString("Null"));
                        lvi.SubItems.Add(dr.GetString("Key"));
                        lvi.Tag = column;

                        fenvitoListView.Items.Add(lvi);

                        // compareValue holds the full name, so it is compared with column, not
                        // with the shortened display text.
                        if (compareValue == column) lvi.Selected = true;
                    }
                }

                // Sorting runs after the selection flags are set, so it works on the finished
                // list.
                fenvitoListView.SortBy(0, true);
            }//end using
        }

        private void fenvitoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is unlocked only when a row is selected and that row is not the first one in the
            // list.
            if (fenvitoListView.SelectedItems.Count > 0 && fenvitoListView.SelectedItems[0].Index > 0)
            {
                fenvitoButtonOK.Protected = false;
            }
            else
            {
                fenvitoButtonOK.Protected = true;
            }
        }

        private void fenvitoButtonOK_Click(object sender, EventArgs e)
        {
            // The displayed name lacks the prefix; it is added back below.
            string column = fenvitoListView.SelectedItems[0].SubItems[0].Text;

            // The placeholder text begins with '*'; it maps to an empty column name, which clears
            // the slot.
            if (column.Substring(0, 1) == "*")
            {
                column = "";
            }
            else
            {
                // Restores the full column name; assigning a real column also removes this
                // synapse's DynSynapseComboBox rows.
                column = Base.CustomColumnPrefix + column;

                //lösche ggf. aktuelle Zuordnungen
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM DynSynapseComboBox WHERE ComboBoxID=" + controlTag.DynSynapseID);
            }

            // Points the synapse at this table and writes the column into the slot chosen by type;
            // aDynControlPK is always set to the literal shown.
            string sqlEditmode = "UPDATE DynSynapse "
                + " SET aDynControlModul='" + DbTools.Escape(tableName) + "',aDynControlPK='AnredeID'," + (type == false ? "aDynControlDestination" : "aDynControlSource") + "='" + DbTools.Escape(column)
                + "' WHERE dynSynapseID=" + controlTag.DynSynapseID;
            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(sqlEditmode);
            }
            catch (Exception exc)
            {
                // A failed update is only reported; the tag below is still changed and the dialog
                // still closes.
                WindowsControlLibrary.FenvitoEvents.Notification(exc);
            }

            // Mirrors the stored value into the control's tag, so the control sees the new column
            // without a reload.
            if (type == false)
            {
                controlTag.DynContentDestination = column;
            }
            else
            {
                controlTag.DynContentSource = column;
            }

            Close();
        }

        private void fenvitoButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fenvitoListView_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            // The placeholder row is no column, so there is nothing to edit.
            if (fenvitoListView.SelectedItems[0].SubItems[0].Text == this.comboboxTable[0])
            {
                return;
            }

            fenvitoButtonCancel.Text = Sprachtools.Translate("Schließen");

            // Passes the selected row's name, type, Null and Key texts to the editor.
            using (DynControlContentEditDialog dyn = new DynControlContentEditDialog(this.baseForm, this.dynamicField, tableName,
                fenvitoListView.SelectedItems[0].SubItems[0].Text,
                fenvitoListView.SelectedItems[0].SubItems[1].Text,
                fenvitoListView.SelectedItems[0].SubItems[2].Text,
                fenvitoListView.SelectedItems[0].SubItems[3].Text))
            {
                if (dyn.ShowDialog() == DialogResult.OK)
                {
                    // After the reload, selects the column under the name the editor returns,
                    // which may differ from the old name.
                    compareValue = Base.CustomColumnPrefix + dyn.ColumnName;
                    reloadSearchPanel = true;
                    loadColumns();
                }
            }
        }

        private void fenvitoListView_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
            
        {
            // With no selection the add goes ahead; it is ignored only while the placeholder row
            // is selected.
            if (fenvitoListView.SelectedItems.Count > 0)
            {
                if (fenvitoListView.SelectedItems[0].SubItems[0].Text == this.comboboxTable[0])
                {
                    return;
                }
            }

            using (DynControlContentEditDialog dyn = new DynControlContentEditDialog(this.baseForm, this.dynamicField, tableName))
            {
                fenvitoButtonCancel.Text = Sprachtools.Translate("Schließen");

                if (dyn.ShowDialog() == DialogResult.OK)
                {
                    // Preselects the new column in the reloaded list.
                    compareValue = Base.CustomColumnPrefix + dyn.ColumnName;
                    loadColumns();
                    reloadSearchPanel = true;
                }
            }
        }

        private void fenvitoListView_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            DB_Connection conn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            try
            {
                if (MessageBox.Show( 
                    Sprachtools.Translate("Beim Löschen einer Spalte geht der gesamte Inhalt verloren." 
                    + "\r\n\r\nMöchten Sie diese Spalte wirklich löschen?"),
                    Sprachtools.Translate("Spalte löschen"), 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // The display text lacks the prefix, so it is added to get the real column
                    // name.
                    string column = 
                        Base.CustomColumnPrefix + fenvitoListView.SelectedItems[0].SubItems[0].Text;                    
                    
                    // Built here but run last, after the metadata row is removed.
                    string sqldropcolumn = "ALTER TABLE " + tableName
                        + " DROP " + column;

                    int tabellenid = -1;

                    conn.EnableExceptions();

                    try
                    {
                        //ID der tabelle holen
                        string sqlgetTabellenidstrng = "SELECT tabelleID from tabelle where aTabellenName = '"
                            + DbTools.Escape(tableName) + "'";

                        // Takes the first field of the single row. If the table is missing from
                        // tabelle, this line or int.Parse throws into the catch below before
                        // anything is deleted.
                        string tabellenidstrng = conn.getSingleRow(sqlgetTabellenidstrng, null)[0].ToString();

                        tabellenid = int.Parse(tabellenidstrng);
                        
                        //aus der Datenbankfelder-Tabelle löschen; die Whereklausel ist eindeutig, weil der Spaltenname nur einmal vorkommen kann.
                        string sqlDeleteClause = 
                            "tabelleID = " + tabellenid + " and aFeld = '" + DbTools.Escape(column) +"'";
                        // The metadata row goes first, then the column is dropped; the list item
                        // is removed only if both succeed.
                        conn.DeleteRow("Datenbankfelder", sqlDeleteClause);

                        conn.nonquery(sqldropcolumn);
                        fenvitoListView.SelectedItems[0].Remove();
                    }
                    catch (Exception exc)
                    {
                        // Shown for any failure in the lookup, the metadata delete or the drop.
                        MessageBox.Show(this.ParentForm,                          
                            Sprachtools.Translate(
                            "Spalten können nicht gelöscht werden sie werden noch in einem Artikelbericht verwendet." +
                            "\n\n{0}", exc.StackTrace.ToString()),
                            Sprachtools.Translate("Fehler in SQL-Anweisung"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    // Set after any confirmed delete, even one that failed.
                    reloadSearchPanel = true;
                }

            }
            catch (Exception exc)
            {
                // Catches errors outside the inner block, such as SelectedItems[0] throwing when
                // no row is selected.
                MessageBox.Show(exc.Message,
                    Sprachtools.Translate("Fehler"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        private void DynControlContentSelectDialog_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 27 is the Escape character; it acts like the Cancel button, which closes the dialog.
            if (e.KeyChar == 27)
            {
                fenvitoButtonCancel.PerformClick();
            }
        }

        private void DynControlContentSelectDialog_Closed(object sender, EventArgs e)
        {
            // Only a change made in this dialog triggers the search panel reload.
            if (reloadSearchPanel)
            {
                this.baseForm.ReloadSearchPanel();
            }
        }
    }
}
