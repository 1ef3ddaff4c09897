/*
 * Lets the user pick an EDIFACT message type and then one of the versions stored in the database
 * for that type. The constructor fills the type list once from the names of
 * EdifactEnums.NachrichtenTypen. Choosing a type queries the distinct versions for it and enables
 * the version box, which starts disabled. The selection handlers copy the chosen values into
 * msgTyp and msgVersion, and the read-only properties expose them. When the dialog closes with any
 * result other than Cancel, the Closed handler checks that both values were chosen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Summary description for NachrichtenTypDialog.
    /// </summary>
    public class NachrichtenTypDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbNachrichtenTyp;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbNachrichtenVersion;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both values start empty, and the Closed check treats an empty string as nothing chosen.
        /// </summary>
        private string msgTyp = "";
        private string msgVersion = "";

        public string NachrichtenTyp
        {
            get { return msgTyp; }
        }

        public string NachrichtenVersion
        {
            get { return msgVersion; }
        }

        /// <summary>
        /// The user object supplies the database connection that InitVersionen queries, so it must
        /// be usable before any type is selected.
        /// </summary>
        public NachrichtenTypDialog(WindowsControlLibrary.Benutzerverwaltung.User user)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.user = user;

            foreach (string s in Enum.GetNames(typeof(EdifactEnums.NachrichtenTypen)))
            {
                cbNachrichtenTyp.Items.Add(s);
            }
        }

        private void InitVersionen()
        {
            // This removes the versions of the previously chosen type and puts the translated
            // placeholder back as the shown text.
            cbNachrichtenVersion.Items.Clear();
            cbNachrichtenVersion.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Version");

            // Sql-String anlegen
            string sql = "SELECT DISTINCT " + Fenvito.Dal.Schema.Tables.Edifactmessage.aVersion.ColumnName + " FROM " + Fenvito.Dal.Schema.Tables.Edifactmessage.TableName + 
                " WHERE " + Fenvito.Dal.Schema.Tables.Edifactmessage.aTyp + " = '" + cbNachrichtenTyp.SelectedItem.ToString() + "'";

            // Sql ausführen
            DatabaseLibrary.DataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(sql, null);

            // Daten in die ComboBox übernehmen
            try
            {
                while (reader.Read())
                {
                    cbNachrichtenVersion.Items.Add(reader.GetString(0));
                }
            }
            finally
            {
                // Closing in finally releases the reader even when reading a row throws.
                reader.Close();
            }
        }

        private void NachrichtenTypDialog_Closed(object sender, System.EventArgs e)
        {
            // Wenn auf "Okay" gedrückt wird, muss überprüft werden ob ein
            // Typ bzw. eine Version gewählt wurde.
            if (this.DialogResult != System.Windows.Forms.DialogResult.Cancel)
            {
                // Type is checked before version, so at most one message appears per close.
                // Setting DialogResult to None marks the result as not accepted.
                if (this.NachrichtenTyp.Equals(""))
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte einen Typ wählen!"));
                    cbNachrichtenTyp.Focus();
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
                else if (this.NachrichtenVersion.Equals(""))
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte eine Version wählen!"));
                    cbNachrichtenVersion.Focus();
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            }
        }

        private void cbNachrichtenTyp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // After a selection the combo text is the chosen enum name.
            msgTyp = cbNachrichtenTyp.Text;
            InitVersionen();
            cbNachrichtenVersion.Enabled = true;
            // The version is reset after InitVersionen, because clearing the items can raise the
            // version box's selection event and copy its text into msgVersion. This also stops a
            // version chosen for the previous type from carrying over.
            msgVersion = "";
        }

        private void cbNachrichtenVersion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            msgVersion = cbNachrichtenVersion.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbNachrichtenTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbNachrichtenVersion = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.SuspendLayout();
            // 
            // cbNachrichtenTyp
            // 
            this.cbNachrichtenTyp.Location = new System.Drawing.Point(32, 24);
            this.cbNachrichtenTyp.Name = "cbNachrichtenTyp";
            this.cbNachrichtenTyp.Size = new System.Drawing.Size(80, 23);
            this.cbNachrichtenTyp.TabIndex = 1001;
            this.cbNachrichtenTyp.Text = "Typ";
            this.cbNachrichtenTyp.SelectedIndexChanged += new System.EventHandler(this.cbNachrichtenTyp_SelectedIndexChanged);
            // 
            // cbNachrichtenVersion
            // 
            this.cbNachrichtenVersion.Enabled = false;
            this.cbNachrichtenVersion.Location = new System.Drawing.Point(144, 24);
            this.cbNachrichtenVersion.Name = "cbNachrichtenVersion";
            this.cbNachrichtenVersion.Size = new System.Drawing.Size(80, 23);
            this.cbNachrichtenVersion.TabIndex = 1002;
            this.cbNachrichtenVersion.Text = "Version";
            this.cbNachrichtenVersion.SelectedIndexChanged += new System.EventHandler(this.cbNachrichtenVersion_SelectedIndexChanged);
            // 
            // NachrichtenTypDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(250, 111);
            this.Controls.Add(this.cbNachrichtenVersion);
            this.Controls.Add(this.cbNachrichtenTyp);
            this.Name = "NachrichtenTypDialog";
            this.Text = "Nachrichteninformationen";
            this.Closed += new System.EventHandler(this.NachrichtenTypDialog_Closed);
            this.Controls.SetChildIndex(this.cbNachrichtenTyp, 0);
            this.Controls.SetChildIndex(this.cbNachrichtenVersion, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
