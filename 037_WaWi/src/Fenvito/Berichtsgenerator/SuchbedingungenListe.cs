/*
 * A user control that lists, adds, edits and deletes the search conditions of a BenutzerReport in
 * an editable list view. Laden rebuilds the list from benutzerReport.Suchbedingungen, and each
 * item's Tag holds its FilterCondition. The add, edit and delete handlers change that collection
 * and then call Laden again. When a new condition carries a category ID, SuchbedingungenAdd adds
 * one more condition for each category inside it in the kategorien table.
 * GetSuchBedingungenFormatiert turns the shown items into a DataTable of display rows and refills
 * the static paramArray. BenutzerReport must be set before the list raises events, because every
 * handler reads it.
 */
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.SpecialControls;
namespace Fenvito.Berichtsgenerator
{
    using DatabaseLibrary;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary;
    using WindowsControlLibrary.KategorienControls;

    public class SuchbedingungenListe : FenvitoUserControl, IContentchangeableControl, IProtectableControl, ICommandableControl
    {
        /// <summary>
        /// Backing delegate for ContentChanged; OnContentchanged invokes it when it has
        /// subscribers.
        /// </summary>
        private EventHandler ak;
        private ColumnHeader chFeldname;
        private ColumnHeader chOperator;
        private ColumnHeader chTabelle;
        private ColumnHeader chVerknüpfung;
        private ColumnHeader chWert;
        private IContainer components;
        private BenutzerReport benutzerReport;
        private EditableListView lvBedingungen;
        /// <summary>
        /// Static, so one list is shared by all instances. GetSuchBedingungenFormatiert clears it
        /// and adds four values per condition row.
        /// </summary>
        internal static ArrayList paramArray = new ArrayList();
        private Modul modul;
        /// <summary>
        /// Category ID returned by the last accepted add dialog. 0 means no category, and in that
        /// case SuchbedingungenAdd is not called.
        /// </summary>
        private int kategorieid;


        public event EventHandler ContentChanged
        {
            add
            {
                this.ak += value;
            }
            remove
            {
                this.ak -= value;
            }
        }

        public SuchbedingungenListe()
        {
            this.InitializeComponent();
            // Setup runs only with a logged-in user, because the custom sort column is loaded
            // through that user's Datenbankverbindung.
            if (Benutzerverwaltung.User.Current != null)
            {
                this.lvBedingungen.Empty();
                this.lvBedingungen.NeuItem.Text = Sprachtools.Translate("Neue Bedingung");
                // Five entries, one for each of the five columns added in InitializeComponent.
                this.lvBedingungen.SetColumnTypes(new FenvitoColumnTypes[] { FenvitoColumnTypes.IgnoreEmpty, FenvitoColumnTypes.IgnoreEmpty, FenvitoColumnTypes.IgnoreEmpty, FenvitoColumnTypes.IgnoreEmpty, FenvitoColumnTypes.IgnoreEmpty });
                this.lvBedingungen.Load_CustomSortColumn(Benutzerverwaltung.User.Current.Datenbankverbindung, false);
            }
        }

        /// <summary>
        /// Conditions whose BenutzerlistenFeld is null get no item. They therefore appear neither
        /// in the list nor in GetSuchBedingungenFormatiert, which reads the list items.
        /// </summary>
        private void Laden()
        {
            string[] items;
            this.lvBedingungen.Empty();
            foreach (FilterCondition condition in this.benutzerReport.Suchbedingungen)
            {
                // Sizing the array to the column count creates a subitem for every column, so
                // UpdateItem can write by header Index.
                items = new string[this.lvBedingungen.Columns.Count];
                ListViewItem lvi = new ListViewItem(items);
                if (condition.BenutzerlistenFeld != null)
                {
                    this.UpdateItem(lvi, condition);
                    this.lvBedingungen.Items.Add(lvi);
                }
            }
            this.lvBedingungen.SortBy();
        }


        /// <summary>
        /// Fills one item from a condition. The link column shows "ODER NICHT" if
        /// OderNichtVerknüpfung is set, else "UND NICHT" if NichtVerknüpfung is set. Otherwise it
        /// shows "ODER" when another non-negated condition uses the same field alias, and "UND"
        /// when none does. Example: two plain conditions on alias X both show ODER, while a lone
        /// condition on X shows UND.
        /// </summary>
        private void UpdateItem(ListViewItem lvi, FilterCondition bed)
        {
            bool notOnlyCondition = false;
            foreach (FilterCondition condition in this.benutzerReport.Suchbedingungen)
            {
                // bed.BenutzerlistenFeld is dereferenced without a check, so callers must pass a
                // condition with a field, as Laden does.
                if ((condition != bed) && (!condition.NichtVerknüpfung && ((condition.BenutzerlistenFeld != null) && (condition.BenutzerlistenFeld.Alias == bed.BenutzerlistenFeld.Alias))))
                {
                    notOnlyCondition = true;
                    break;
                }
            }
            lvi.Tag = bed;
            lvi.SubItems[this.chTabelle.Index].Text = Sprachtools.Translate("{0}.{1}", new object[] { bed.BenutzerlistenFeld.Tabelle.FriendlyName, bed.BenutzerlistenFeld.FriendlyName });
            lvi.SubItems[this.chOperator.Index].Text = bed.ConditionType.Bezeichnung;
            if (bed.ConditionType == ConditionType.ImBereich)
            {
                // Both labels are joined with " bis ". GetSuchBedingungenFormatiert later splits
                // on that same text to quote each bound.
                lvi.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} bis {1}", new object[] { bed.Bezeichnung1, bed.Bezeichnung2 });
            }
            else if (bed.BenutzerlistenFeld.Typ == FeldTyp.Kategorie)
            {
                // For category fields, Von holds the category ID. Only an ApplicationException
                // from loading the category is handled, and in that case a marker text with the ID
                // is shown instead of the path.
                int iD = Convert.ToInt32(bed.Von);
                try
                {
                    Kategorie kat = new Kategorie(Benutzerverwaltung.User.Current, iD);
                    lvi.SubItems[this.chWert.Index].Text = kat.FullPath;
                }
                catch (ApplicationException e)
                {
                    Trace.WriteLine(e.Message);
                    lvi.SubItems[this.chWert.Index].Text = "<<< KATEGORIE (ID:" + iD + ") IST GELÖSCHT! >>>";
                }
            }
	    else
            {
                lvi.SubItems[this.chWert.Index].Text = bed.Bezeichnung1;
            }

            
            lvi.SubItems[this.chVerknüpfung.Index].Text = bed.OderNichtVerknüpfung ? "ODER NICHT" : (bed.NichtVerknüpfung ? "UND NICHT" : (notOnlyCondition ? "ODER" : "UND"));
            lvi.SubItems[this.chFeldname.Index].Text = bed.BenutzerlistenFeld.Alias;
        }


        private void OnContentchanged()
        {
            if (this.ak != null)
            {
                this.ak(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Edits the first selected item's condition. Only after OK is the condition saved, the
        /// list rebuilt and the report reset.
        /// </summary>
        private void lvBedingungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            ListViewItem lvi = (ListViewItem)this.lvBedingungen.SelectedItems[0];
            FilterCondition cond = (FilterCondition)lvi.Tag;
            SuchbedingungDlg dlg = new SuchbedingungDlg(cond);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                cond.Save();
                this.Laden();
                this.benutzerReport.Reset();
            }
        }

        /// <summary>
        /// A condition needs at least one table join in the report. Otherwise the user is notified
        /// and nothing is created.
        /// </summary>
        private void lvBedingungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (this.benutzerReport.TableJoins.Count == 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Achtung es können keine Suchbedingungen hinzugefügt werden da in diesem Bericht noch keine Tabellen hinterlegt sind."));
            }
            else
            {
                // The condition is created before the dialog so the dialog can fill it. If the
                // dialog is cancelled, cond.Delete() discards it.
                FilterCondition cond = new FilterCondition(this.benutzerReport);
                SuchbedingungDlg dlg = new SuchbedingungDlg(cond, modul);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    kategorieid = dlg.KategorieID;
                    // The condition is added to the collection before SuchbedingungenAdd runs, so
                    // the parent is listed ahead of the conditions added for its subcategories.
                    this.benutzerReport.Suchbedingungen.Add(cond);
                    cond.Save();
                    if (kategorieid != 0)
                    {
                        SuchbedingungenAdd(cond);
                    }
                    this.Laden();
                }
                else
                {
                    cond.Delete();
                }
            }
        }

        /// <summary>
        /// Runs only after the user confirms. The stored condition is deleted first, then removed
        /// from the report's collection, and the list is rebuilt from what remains.
        /// </summary>
        private void lvBedingungen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (MessageBox.Show(Sprachtools.Translate("Soll diese Bedingung wirklich gelöscht werden?"), Sprachtools.Translate("Bedingung löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ListViewItem lvi = (ListViewItem)this.lvBedingungen.SelectedItems[0];
                FilterCondition cond = (FilterCondition)lvi.Tag;
                cond.Delete();
                this.benutzerReport.Suchbedingungen.Remove(cond);
                this.Laden();
            }
        }

        public void Reload()
        {
            this.Laden();
        }

        #region Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BenutzerReport BenutzerReport
        {
            get
            {
                return this.benutzerReport;
            }
            set
            {
                // The setter reloads at once, so the value must not be null: Laden reads its
                // Suchbedingungen.
                this.benutzerReport = value;
                this.Laden();
            }
        }

        public bool Protected
        {
            get
            {
                // Protection lives entirely in the list view; this property only passes it
                // through.
                return this.lvBedingungen.Protected;
            }
            set
            {
                this.lvBedingungen.Protected = value;
            }
        }


        public Modul Modul
        {
            get { return modul; }
            set { modul = value; }
        }

        #endregion

        #region SQL Constraints
        /// <summary>
        /// Builds a table with columns Table, C1–C4 and an int Tag. It starts with a row whose only
        /// value is Tag 5, followed by one row per list item tagged with a FilterCondition, each
        /// with Tag 6. Each such row holds the table's friendly name in Table, the field alias in
        /// C1, the operator text in C2 and the quoted value in C3. C4 stays null.
        /// </summary>
        internal DataTable GetSuchBedingungenFormatiert()
        {
            int no;
            StringBuilder constraint = new StringBuilder();
            // Visits the subitems in the order Tabelle, Feldname, Operator, Wert, Verknüpfung,
            // using the indices fixed by InitializeComponent. The Verknüpfung column (3) is
            // skipped below.
            int[] columnNoOrder = new int[] { 0, 4, 1, 2, 3 };
            paramArray.Clear();
            DataTable ret = new DataTable("Constraints");
            ret.Columns.Add("Table");
            ret.Columns.Add("C1");
            ret.Columns.Add("C2");
            ret.Columns.Add("C3");
            ret.Columns.Add("C4");
            ret.Columns.Add("Tag", typeof(int));

            // Leading row with every column null except Tag.
            object[] o = new object[6];
            o[5] = 5;
            ret.Rows.Add(o);

            foreach (ListViewItem lvi in this.lvBedingungen.Items)
            {
                FilterCondition cond = lvi.Tag as FilterCondition;
                if (cond != null)
                {
                    o = new object[6];
                    for (int i = 0; i < 5; i++)
                    {
                        no = columnNoOrder[i];
                        // The builder is reused for each column, so it is emptied before each one.
                        constraint.Length = 0;
                        if (no == 1)
                        {
                            // Negation is folded into the operator. Gleich becomes '≠', GrößerAls
                            // becomes "<=" and KleinerAls becomes ">=". The other types insert
                            // "NICHT " into their phrase. Unknown types fall back to the enum name
                            // with a "<NICHT> " prefix.
                            if (cond.ConditionType == ConditionType.Gleich)
                            {
                                constraint.Append((cond.NichtVerknüpfung) ? '≠' : '=');
                            }
                            else if (cond.ConditionType == ConditionType.GrößerAls)
                            {
                                constraint.Append((cond.NichtVerknüpfung) ? "<=" : ">");
                            }
                            else if (cond.ConditionType == ConditionType.KleinerAls)
                            {
                                constraint.Append((cond.NichtVerknüpfung) ? ">=" : "<");
                            }
                            else if (cond.ConditionType == ConditionType.ImBereich)
                            {
                                if (cond.NichtVerknüpfung)
                                {
                                    constraint.Append("NICHT ");
                                }
                                constraint.Append("im Bereich von");

                            }
                            else if (cond.ConditionType == ConditionType.WildcardEx)
                            {
                                constraint.Append("entspricht ");
                                if (cond.NichtVerknüpfung)
                                {
                                    constraint.Append("NICHT ");
                                }
                                constraint.Append("(Jokerzeichen ?,*)");

                            }
                            else if (cond.ConditionType == ConditionType.RegEx)
                            {
                                constraint.Append("entspricht ");
                                if (cond.NichtVerknüpfung)
                                {
                                    constraint.Append("NICHT ");
                                }
                                constraint.Append("(Mustervergleich)");

                            }
                            else if (cond.ConditionType == ConditionType.SoundEx)
                            {
                                constraint.Append("klingt ");
                                if (cond.NichtVerknüpfung)
                                {
                                    constraint.Append("NICHT ");
                                }
                                constraint.Append("ähnlich wie");

                            }
                            else
                            {
                                if (cond.NichtVerknüpfung)
                                {
                                    constraint.Append("<NICHT> ");
                                }
                                constraint.Append(cond.ConditionType.ToString());
                            }
                            o[2] = constraint.ToString();
                        }
                        else if (no != 3)
                        {
                            if (no == 0)
                            {
                                // Text built here is overwritten in the next pass; the Table
                                // column takes the table's friendly name instead.
                                constraint.AppendFormat("\"{0}", lvi.SubItems[no].Text);
                                o[0] = cond.BenutzerlistenFeld.Tabelle.FriendlyName;
                            }
                            else if (no == 4)
                            {
                                constraint.AppendFormat("[{0}]\"", lvi.SubItems[no].Text);
                                o[1] = lvi.SubItems[no].Text;
                            }
                            else
                            {
                                if (cond.ConditionType == ConditionType.ImBereich)
                                {
                                    // Quotes each bound of a range. Example: "10 bis 20" becomes
                                    // "10" bis "20", each number in its own quotes.
                                    constraint.AppendFormat("\"{0}\"", lvi.SubItems[no].Text.Replace(" bis ", "\" bis \""));
                                }
                                else
                                {
                                    constraint.AppendFormat("\"{0}\"", lvi.SubItems[no].Text);
                                }
                                o[3] = constraint.ToString();
                            }
                        }
                    }
                    o[5] = 6;
                    ret.Rows.Add(o);
                    // Adds four values per row in the order Table, C1, C2, C3.
                    SuchbedingungenListe.paramArray.Add(o[0]);
                    SuchbedingungenListe.paramArray.Add(o[1]);
                    SuchbedingungenListe.paramArray.Add(o[2]);
                    SuchbedingungenListe.paramArray.Add(o[3]);
                }
            }
            return ret;
        }
        #endregion

        #region ICommandableControl Member

        /// <summary>
        /// Commands and their availability are handled by the list view.
        /// </summary>
        public void ExecuteCommand(ControlCommand cmd)
        {
            this.lvBedingungen.ExecuteCommand(cmd);
        }

        public event EventHandler StateChanged
        {
            add
            {
                // Subscriptions are attached directly to the list view's event, not kept in this
                // control.
                this.lvBedingungen.StateChanged += value;
            }
            remove
            {
                this.lvBedingungen.StateChanged -= value;
            }
        }

        public bool CanExecuteCommand(ControlCommand cmd)
        {
            return this.lvBedingungen.CanExecuteCommand(cmd);
        }

        #endregion

        /// <summary>
        /// Reads lft, rgt and root of the chosen category and returns if there is no row. It then
        /// selects every category in the same root whose lft is greater and whose rgt is smaller,
        /// meaning the categories nested inside it. Example: a category with lft 2, rgt 9 and root
        /// 1 matches those in root 1 that lie between 2 and 9. Each match becomes a new condition
        /// that copies the parent's report, table join, field and condition type, and takes that
        /// category's ID and name.
        /// </summary>
        private void SuchbedingungenAdd(FilterCondition cond)
        {
            System.Collections.IList list = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow_Raw("Select lft,rgt,root from kategorien where kategorienid = " + kategorieid);
            if (list == null)
            {
                return;
            }
            DataReaderEx ursrt = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(@"Select KategorienID, aBez from kategorien where lft > " + list[0] + " and rgt < " + list[1] + " and root = " + list[2]);
                                
            
            // The using block disposes the reader after the last row has been read.
            using (DataReaderEx reader = ursrt)
            {
                while (reader.Read())
                {

                    FilterCondition cond2 = new FilterCondition(this.benutzerReport);

                    // The row is written directly with InsertValues_ID rather than cond2.Save(),
                    // and the returned key becomes cond2.ID.
                    cond2.ID = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("FilterCondition",
                                    new Parameter("BenutzerReportID", cond.BenutzerReport.ID),
                                    new Parameter("TableID", cond.BenutzerlistenFeld.TableJoin.ID),
                                    new Parameter("FieldID", cond.BenutzerlistenFeld.ID),
                                    new Parameter("eConditionType", cond.ConditionType),
                                    new Parameter("aWert1", reader.GetString("KategorienID")),
                                    new Parameter("aAnzeigeWert1", reader.GetString("aBez")));

                    // The in-memory object is filled to match the inserted row, so Laden can show
                    // it without rereading the database.
                    cond2.BenutzerReport.ID = cond.BenutzerReport.ID;
                    cond2.BenutzerlistenFeld = cond.BenutzerlistenFeld;
                    cond2.ConditionType = cond.ConditionType;                    
                    cond2.Bezeichnung1 = reader.GetString("aBez");
                    cond2.Von = reader.GetString("KategorienID");

                    this.benutzerReport.Suchbedingungen.Add(cond2);

                }
            }
            
        }

        /// <summary>
        /// Releases the designer components container before the base control's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns added here fixes the subitem indices 0–4 that UpdateItem and
        /// columnNoOrder rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvBedingungen = new EditableListView();
            this.chTabelle = new ColumnHeader();
            this.chOperator = new ColumnHeader();
            this.chWert = new ColumnHeader();
            this.chVerknüpfung = new ColumnHeader();
            this.chFeldname = new ColumnHeader();
            base.SuspendLayout();
            this.lvBedingungen.AllowColumnReorder = true;
            this.lvBedingungen.BackColor = SystemColors.Window;
            this.lvBedingungen.Columns.AddRange(new ColumnHeader[] { this.chTabelle, this.chOperator, this.chWert, this.chVerknüpfung, this.chFeldname });
            this.lvBedingungen.Dock = DockStyle.Fill;
            this.lvBedingungen.ForeColor = SystemColors.ControlText;
            this.lvBedingungen.FullRowSelect = true;
            this.lvBedingungen.GridLines = true;
            this.lvBedingungen.HideSelection = false;
            this.lvBedingungen.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
            this.lvBedingungen.Location = new Point(0, 0);
            this.lvBedingungen.Name = "lvBedingungen";
            this.lvBedingungen.Protected = false;
            this.lvBedingungen.Size = new Size(0x268, 0xc0);
            this.lvBedingungen.TabIndex = 0;
            this.lvBedingungen.UseCompatibleStateImageBehavior = false;
            this.lvBedingungen.View = View.Details;
            this.lvBedingungen.ItemLöschen += new ListViewEditEventHandler(this.lvBedingungen_ItemLöschen);
            this.lvBedingungen.ItemHinzufügen += new ListViewEditEventHandler(this.lvBedingungen_ItemHinzufügen);
            this.lvBedingungen.ItemBearbeiten += new ListViewEditEventHandler(this.lvBedingungen_ItemBearbeiten);

            this.chTabelle.Text = "Bezeichnung";
            this.chTabelle.Width = 0xa6;

            this.chOperator.Text = "Operator";
            this.chOperator.Width = 0x74;

            this.chWert.Text = "Wert";
            this.chWert.Width = 0x5c;

            this.chVerknüpfung.Text = "Verknüpfung";
            this.chVerknüpfung.Width = 0x52;

            this.chFeldname.Text = "Feldname";
            this.chFeldname.Width = 0x99;

            base.Controls.Add(this.lvBedingungen);
            base.Name = "SuchbedingungenListe";
            base.Size = new Size(0x268, 0xc0);
            base.ResumeLayout(false);
        }
    }
}
