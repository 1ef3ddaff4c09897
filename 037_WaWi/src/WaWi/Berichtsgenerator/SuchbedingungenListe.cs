/*
 * A WinForms control that lists a user report's search conditions in an editable list view and
 * lets the user add, edit and delete them through a dialog, then raises ContentChanged. Setting
 * BenutzerReport rebuilds the list through Laden, which fills one row per condition via
 * UpdateItem; the add, edit and delete handlers wired in InitializeComponent save or delete the
 * condition, rebuild the list and then notify. GetSuchBedingungenFormatiert turns the listed rows
 * into a "Constraints" DataTable and refills the static paramArray, so that array is shared by
 * every instance. Protection, state changes and commands are passed through to the inner list
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;
using Fenvito.Berichtsgenerator;
using System.Data;
using System.Collections;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWi.Berichtsgenerator
{
    public class SuchbedingungenListe : ZephirUserControl, IContentchangeableControl, IProtectableControl, ICommandableControl
    {
        #region Globale Membervariablen
        /// <summary>
        /// Laden and all edit handlers dereference this report, so it must be assigned before
        /// Reload is called or the list view raises any edit event.
        /// </summary>
        private BenutzerReport benutzerReport;
        private Modul modul;
        /// <summary>
        /// Category chosen in the add dialog; a value other than 0 makes SuchbedingungenAdd create
        /// one extra condition per descendant category.
        /// </summary>
        private int kategorieid;
        #endregion

        #region Events
        /// <summary>
        /// Wird ausgelöst wenn der Inhalt der Listansicht geändert wurde (Durch Hinzufügen, Ändern oder Löschen der Bedingungen)
        /// </summary>
        /// <remarks>
        /// Aufruf: OnContentchanged()
        /// </remarks>
        public event EventHandler ContentChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Der Benutzerreport dessen Spalten angezeigt werden sollen
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BenutzerReport BenutzerReport
        {
            get { return this.benutzerReport; }
            set
            {
                this.benutzerReport = value;

                // Assigning the report rebuilds the list at once; assigning null makes Laden throw
                // when it reads Suchbedingungen.
                this.Laden();
            }
        }
        /// <summary>
        /// Das Modul zu dem diese Listenansicht gehört
        /// </summary>
        public Modul Modul
        {
            get { return this.modul; }
            // Only the add handler passes this module to the dialog; the edit dialog is opened
            // without it.
            set { this.modul = value; }
        }
        #endregion

        #region IProtectableControl Member
        public event EventHandler StateChanged
        {
            // Subscribers are stored on the inner list view, not on this control.
            add { this.lvBedingungen.StateChanged += value; }
            remove { this.lvBedingungen.StateChanged -= value; }
        }
        public bool Protected
        {
            get { return this.lvBedingungen.Protected; }
            set { this.lvBedingungen.Protected = value; }
        }
        /// <summary>
        /// Static, so all instances share it; each call to GetSuchBedingungenFormatiert clears it
        /// and appends four values per condition row: table name, field text, operator text and
        /// value text.
        /// </summary>
        internal static ArrayList paramArray = new ArrayList();

        #endregion

        #region ICommandableControl Members
        public bool CanExecuteCommand(ControlCommand CMD)
        {
            // Command support is decided entirely by the inner list view.
            return this.lvBedingungen.CanExecuteCommand( CMD );
        }
        public void ExecuteCommand(ControlCommand CMD)
        {
            this.lvBedingungen.ExecuteCommand( CMD );
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Ermittelt die Suchbedingungen für eine akkumulierte Abfrage.
        /// </summary>
        /// <returns>DataTable!</returns>
        /// <remarks>
        /// Aufruf von: BenutzerReportManagement.Run()
        /// </remarks>
        internal DataTable GetSuchBedingungenFormatiert()
        {
            FilterCondition Bed;
            StringBuilder sb = new StringBuilder();
            int ColumnIndex;
            // Subitem indices are visited in the order 0, 4, 1, 2, 3 (table, field name, operator,
            // value, link); index 3 falls to the default branch and adds nothing to the row.
            int[] ColumnOrder = { 0, 4, 1, 2, 3 }; //Wie die Spalten in der Sonderregeltabelle sortiert sind.
            // Without this clear, a repeated call would append to the values of the previous run.
            paramArray.Clear();// Array wird vor einem Durchlauf geleert.
            //DataTable:
            DataTable dt = new DataTable("Constraints");

            dt.Columns.Add("Table");
            dt.Columns.Add("C1");
            dt.Columns.Add("C2");
            dt.Columns.Add("C3");
            dt.Columns.Add("C4");
            // Tag tells row kinds apart: 5 for the leading empty row and 6 for every condition
            // row.
            dt.Columns.Add("Tag", typeof(int));

            object[] dr = new object[6];
            // The first row stays empty apart from its Tag, so it is present even when the list
            // holds no conditions.
            dr[5] = 5; // Das muss am Anfang, ohne die Anderen Bedingungen stehen.
            dt.Rows.Add(dr);


            // Rows come out in the list view's current order, and items whose Tag is not a
            // FilterCondition are skipped.
            foreach (ListViewItem Lvi in this.lvBedingungen.Items) // Sortierung der Spalten
            {
                Bed = Lvi.Tag as FilterCondition;
                if (Bed != null)
                {
                    dr = new object[6];
                    for (int i = 0; i < 5; i++)// So viele Items gibt es.
                    {
                        ColumnIndex = ColumnOrder[i]; //ColumnOrder regelt hier die Columns.
                        // Resets the shared builder so no text from the previous column carries
                        // over.
                        sb.Length = 0;
                        switch (ColumnIndex) //ColumnIndex gibt den Index des Items im String.
                        {
                            case 1:
                                // Negation flips each comparison: for example Gleich gives "=" or
                                // "≠", and GrößerAls gives ">" or, when negated, "<=".
                                if (Bed.ConditionType == ConditionType.Gleich)
                                {
                                    sb.Append(Bed.NichtVerknüpfung ? '≠' : '=');
                                }
                                else if (Bed.ConditionType == ConditionType.GrößerAls)
                                {
                                    sb.Append(Bed.NichtVerknüpfung ? "<=" : ">");
                                }
                                else if (Bed.ConditionType == ConditionType.KleinerAls)
                                {
                                    sb.Append(Bed.NichtVerknüpfung ? ">=" : "<");
                                }
                                else if (Bed.ConditionType == ConditionType.ImBereich)
                                {
                                    if (Bed.NichtVerknüpfung) sb.Append("NICHT ");
                                    sb.Append("im Bereich von");
                                }
                                else if (Bed.ConditionType == ConditionType.WildcardEx)
                                {
                                    sb.Append("entspricht ");
                                    if (Bed.NichtVerknüpfung) sb.Append("NICHT ");
                                    sb.Append("(Jokerzeichen ?,*)");
                                }
                                else if (Bed.ConditionType == ConditionType.RegEx)
                                {
                                    sb.Append("entspricht ");
                                    if (Bed.NichtVerknüpfung) sb.Append("NICHT ");
                                    sb.Append("(Mustervergleich)");
                                }
                                else if (Bed.ConditionType == ConditionType.SoundEx)
                                {
                                    sb.Append("klingt ");
                                    if (Bed.NichtVerknüpfung) sb.Append("NICHT ");
                                    sb.Append("ähnlich wie");
                                }
                                else
                                {
                                    // Any other condition type shows its ToString text, marked
                                    // "<NICHT> " when negated.
                                    if (Bed.NichtVerknüpfung) sb.Append("<NICHT> ");
                                    sb.Append(Bed.ConditionType.ToString());
                                }
                                dr[2] = sb.ToString();
                                break;
                            case 2:
                                if (Bed.ConditionType == ConditionType.ImBereich)
                                {
                                    // Range values are quoted on both sides of " bis ": the text
                                    // 10 bis 20 becomes "10" bis "20".
                                    sb.AppendFormat("\"{0}\"", Lvi.SubItems[ColumnIndex].Text.Replace(" bis ", "\" bis \""));
                                }
                                else
                                {
                                    sb.AppendFormat("\"{0}\"", Lvi.SubItems[ColumnIndex].Text);
                                }
                                dr[3] = sb.ToString();
                                break;
                            case 0:
                                sb.AppendFormat("\"{0}", Lvi.SubItems[ColumnIndex].Text);
                                // The table column holds the translated table name taken from the
                                // condition, not the subitem text.
                                dr[0] = (Sprachtools.TranslateVar(Bed.BenutzerlistenFeld.Tabelle.FriendlyName));
                                break;
                            case 4:
                                sb.AppendFormat("[{0}]\"", Lvi.SubItems[ColumnIndex].Text);
                                // The raw field-name subitem text goes into C1.
                                dr[1] = Lvi.SubItems[ColumnIndex].Text;
                                break;
                            default:
                                break;
                        }
                    }

                    // Overwrites any Tag value with 6 to mark this as a condition row.
                    dr[5] = 6;
                    dt.Rows.Add(dr);

                    // The order of these four values defines the layout of paramArray.
                    paramArray.Add(dr[0]);
                    paramArray.Add(dr[1]);
                    paramArray.Add(dr[2]);
                    paramArray.Add(dr[3]);
                }
            }
            return dt;
        }
        #endregion

        #region Hilfsmethoden
        /// <summary>
        /// Erzeugt die Items der Listenansicht neu.
        /// </summary>
        /// <remarks>
        /// Aufruf: BenutzerReport.set
        /// </remarks>
        private void Laden()
        {
            // The list is fully rebuilt from the report's conditions, so edits made only to list
            // items are lost here.
            this.lvBedingungen.Empty();
            foreach (FilterCondition Bed in this.benutzerReport.Suchbedingungen)
            {
                // Sizing the string array to the column count creates every subitem, so UpdateItem
                // can index each column directly.
                ListViewItem Lvi = new ListViewItem( new string[this.lvBedingungen.Columns.Count] );
                // Conditions without a field are left out, because UpdateItem dereferences the
                // field.
                if (Bed.BenutzerlistenFeld != null)
                {
                    this.UpdateItem( Lvi, Bed );
                    this.lvBedingungen.Items.Add( Lvi );
                }
            }
            // Sorting runs once, after all items have been added.
            this.lvBedingungen.SortBy();
        }
        /// <summary>
        /// Triggert das <see cref="ContentChanged"/> Event.
        /// </summary>
        private void OnContentchanged()
        {
            // Without this check, raising the event with no subscribers would throw.
            if (this.ContentChanged != null)
                this.ContentChanged( this, EventArgs.Empty );
        }
        /// <summary>
        /// Lädt die Ansicht neu.
        /// </summary>
        public void Reload()
        {
            this.Laden();
        }
        /// <summary>
        /// Neu eingefügte Spalte muss auch in Liste intergriert werden.
        /// </summary>
        /// <param name="Cond">Bedingung in die Liste hinzugefügt worden.</param>
        private void SuchbedingungenAdd(FilterCondition Cond)
        {
            FilterCondition BedChild = null;
            // Reads the nested-set bounds and root of the chosen category; if no row comes back,
            // no child conditions are created.
            IList qd = User.Current.Datenbankverbindung.getSingleRow_Raw("Select lft,rgt,root from kategorien where kategorienid = " + this.kategorieid.ToString());
            if (qd == null)
                return;
            // Selects every descendant in the same tree: with lft 2 and rgt 9 it returns the
            // categories whose lft is above 2 and whose rgt is below 9.
            using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("Select KategorienID, aBez from kategorien where lft > " + qd[0]?.ToString() + " and rgt < " + qd[1]?.ToString() + " and root = " + qd[2]?.ToString()))
            {
                while (dr.Read())
                {
                    BedChild = new FilterCondition(this.benutzerReport);
                    // Each descendant is stored as a new condition that copies the parent's
                    // report, table join, field and condition type, uses the category ID as its
                    // value, and takes the ID returned by the insert.
                    BedChild.ID = User.Current.Datenbankverbindung.InsertValues_ID("FilterCondition", new Parameter("BenutzerReportID", Cond.BenutzerReport.ID), new Parameter("TableID", Cond.BenutzerlistenFeld.TableJoin.ID), new Parameter("FieldID", Cond.BenutzerlistenFeld.ID), new Parameter("eConditionType", Cond.ConditionType), new Parameter("aWert1", dr.GetString("KategorienID")), new Parameter("aAnzeigeWert1", dr.GetString("aBez")));
                    BedChild.BenutzerReport.ID = Cond.BenutzerReport.ID;
                    BedChild.BenutzerlistenFeld = Cond.BenutzerlistenFeld;
                    BedChild.ConditionType = Cond.ConditionType;
                    BedChild.Bezeichnung1 = dr.GetString("aBez");
                    BedChild.Von = dr.GetString("KategorienID");
                    // The child is only added to the in-memory list; it appears on screen when the
                    // caller next runs Laden.
                    this.benutzerReport.Suchbedingungen.Add(BedChild);
                }
            }
        }
        /// <summary>
        /// Aktualisiert ein ListItem mit neuen Informationen der zugehörigen Einschränkung.
        /// </summary>
        /// <param name="Lvi">Das zu aktualisierende ListItem</param>
        /// <param name="Bed">Die Information, mit der die Anzeige aktualisiert werden soll.</param>
        private void UpdateItem(ListViewItem Lvi, FilterCondition Bed)
        {
            bool bOder = false;
            // A condition shows "ODER" when another non-negated condition uses the same field
            // alias: two plain conditions on one alias both show ODER, while a single one shows
            // UND.
            foreach (FilterCondition bn in this.benutzerReport.Suchbedingungen)
                if ((bn != Bed) && (!bn.NichtVerknüpfung)
                    && (bn.BenutzerlistenFeld != null)
                    && (bn.BenutzerlistenFeld.Alias == Bed.BenutzerlistenFeld.Alias))
                {
                    bOder = true;
                    break;
                }

            Lvi.Tag = Bed;
            Lvi.SubItems[this.chTabelle.Index].Text = Sprachtools.Translate("{0}.{1}", Sprachtools.TranslateVar(Bed.BenutzerlistenFeld.Tabelle.FriendlyName), Bed.BenutzerlistenFeld.FriendlyNameÜbersetzt);
            Lvi.SubItems[this.chOperator.Index].Text = Bed.ConditionType.Bezeichnung;
            if (Bed.ConditionType == ConditionType.ImBereich)
            {
                // Range conditions show both bounds joined by "bis".
                Lvi.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} bis {1}", Bed.Bezeichnung1, Bed.Bezeichnung2);
            }
            else if (Bed.BenutzerlistenFeld.Typ == FeldTyp.Kategorie)
            {
                int Val = 0;
                // Category fields store the category ID in Von and display the category's full
                // path.
                if (Int32.TryParse(Bed.Von, out Val))
                {
                    try
                    {
                        Val = Convert.ToInt32(Bed.Von);
                        Kategorie kat = new Kategorie(User.Current, Val);
                        Lvi.SubItems[this.chWert.Index].Text = kat.FullPath;
                    }
                    catch (ApplicationException ex)
                    {
                        Trace.WriteLine(ex.Message);
                        // If the category cannot be loaded, Val still holds the parsed ID, and
                        // that ID is shown in the deletion notice.
                        Lvi.SubItems[this.chWert.Index].Text = "<<< KATEGORIE (ID:" + Val + ") IST GELÖSCHT! >>>";
                    }
                }
                else
                {
                    Trace.WriteLine("Int32-Konvertierungsfehler: " + Bed.Von);
                    // Text that is not a number leaves the value column empty.
                    Lvi.SubItems[this.chWert.Index].Text = "";
                }
            }
            else
            {
                Lvi.SubItems[this.chWert.Index].Text = Bed.Bezeichnung1;
            }
            // Checked in order: OderNichtVerknüpfung wins, then NichtVerknüpfung, then the
            // shared-alias check; otherwise the row shows UND.
            Lvi.SubItems[this.chVerknüpfung.Index].Text = Bed.OderNichtVerknüpfung
                                                            ? Sprachtools.Translate("ODER NICHT")
                                                            : Bed.NichtVerknüpfung
                                                                    ? Sprachtools.Translate("UND NICHT")
                                                                    : bOder
                                                                            ? Sprachtools.Translate("ODER")
                                                                            : Sprachtools.Translate("UND");
            Lvi.SubItems[this.chFeldname.Index].Text = Bed.BenutzerlistenFeld.AliasÜbersetzt;
        }

        #region Eventhandler für die Schaltflächen
        private void lvBedingungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Works on the first selected item and expects its Tag to be a FilterCondition.
            FilterCondition Bed = (FilterCondition)this.lvBedingungen.SelectedItems[0].Tag;
            using (SuchbedingungDlg Dlg = new SuchbedingungDlg(Bed))
            {
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Saves, rebuilds the list and notifies only when the dialog is confirmed;
                    // unlike adding and deleting, this path also calls Reset on the report.
                    Bed.Save();
                    this.Laden();
                    this.benutzerReport.Reset();
                    this.OnContentchanged();
                }
            }
        }
        private void lvBedingungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Without any table joins, no condition is created and the dialog is not opened.
            if (this.benutzerReport.TableJoins.Count == 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Achtung es können keine Suchbedingungen hinzugefügt werden da in diesem Bericht noch keine Tabellen hinterlegt sind."));
                return;
            }
            // The condition exists before the dialog opens, which is why a cancelled dialog ends
            // with Delete.
            FilterCondition Bed = new FilterCondition(this.benutzerReport);

            using (SuchbedingungDlg Dlg = new SuchbedingungDlg(Bed, modul))
            {
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The parent condition is added and saved before its descendant category
                    // conditions are generated.
                    this.kategorieid = Dlg.KategorieID;
                    this.benutzerReport.Suchbedingungen.Add(Bed);
                    Bed.Save();
                    if (this.kategorieid != 0)
                    {
                        SuchbedingungenAdd(Bed);
                    }
                    this.Laden();
                    this.OnContentchanged();
                }
                else
                {
                    // Cleans up the condition that was built for the cancelled dialog.
                    Bed.Delete();
                }
            }
        }
        private void lvBedingungen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show(this, Sprachtools.Translate("Soll diese Bedingung wirklich gelöscht werden?"), Sprachtools.Translate("Bedingung löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                FilterCondition Bed = (FilterCondition)this.lvBedingungen.SelectedItems[0].Tag;
                // Deletes the stored condition, removes it from the report's list, and then
                // rebuilds the view from that list.
                Bed.Delete();

                this.benutzerReport.Suchbedingungen.Remove( Bed );
                this.Laden();
                this.OnContentchanged();
            }
        }
        #endregion
        #endregion

        #region Konstruktoren und Destruktoren
        public SuchbedingungenListe()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            this.InitializeComponent();
        }
        /// <summary>
        /// Bereinigt alle verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called from Dispose, not during finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvBedingungen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chTabelle = new System.Windows.Forms.ColumnHeader();
            this.chOperator = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.chVerknüpfung = new System.Windows.Forms.ColumnHeader();
            this.chFeldname = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvBedingungen
            // 
            this.lvBedingungen.AllowColumnReorder = true;
            this.lvBedingungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBedingungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTabelle,
            this.chOperator,
            this.chWert,
            this.chVerknüpfung,
            this.chFeldname});
            this.lvBedingungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBedingungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBedingungen.FullRowSelect = true;
            this.lvBedingungen.GridLines = true;
            this.lvBedingungen.HideSelection = false;
            this.lvBedingungen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvBedingungen.Location = new System.Drawing.Point(0, 0);
            this.lvBedingungen.Name = "lvBedingungen";
            this.lvBedingungen.Protected = false;
            this.lvBedingungen.Size = new System.Drawing.Size(616, 192);
            this.lvBedingungen.TabIndex = 0;
            this.lvBedingungen.UseCompatibleStateImageBehavior = false;
            this.lvBedingungen.View = System.Windows.Forms.View.Details;
            this.lvBedingungen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBedingungen_ItemLöschen);
            this.lvBedingungen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBedingungen_ItemHinzufügen);
            this.lvBedingungen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBedingungen_ItemBearbeiten);
            // 
            // chTabelle
            // 
            this.chTabelle.Text = "Bezeichnung";
            this.chTabelle.Width = 166;
            // 
            // chOperator
            // 
            this.chOperator.Text = "Operator";
            this.chOperator.Width = 116;
            // 
            // chWert
            // 
            this.chWert.Text = "Wert";
            this.chWert.Width = 92;
            // 
            // chVerknüpfung
            // 
            this.chVerknüpfung.Text = "Verknüpfung";
            this.chVerknüpfung.Width = 82;
            // 
            // chFeldname
            // 
            this.chFeldname.Text = "Feldname";
            this.chFeldname.Width = 153;
            // 
            // SuchbedingungenListe
            // 
            this.Controls.Add(this.lvBedingungen);
            this.Name = "SuchbedingungenListe";
            this.Size = new System.Drawing.Size(616, 192);
            this.ResumeLayout(false);

        }
        #endregion
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.SpecialControls.EditableListView lvBedingungen;
        private System.Windows.Forms.ColumnHeader chVerknüpfung;
        private System.Windows.Forms.ColumnHeader chTabelle;
        private System.Windows.Forms.ColumnHeader chFeldname;
        private System.Windows.Forms.ColumnHeader chWert;
        private System.Windows.Forms.ColumnHeader chOperator;
    }
}
