/*
 * Wraps a custom list view of withdrawal/storage assignment records (EntnahmeEinlagerungZuo) in a
 * user control and sums quantities from it. Init checks the order position, stores the record list
 * and configures the list view. ClearList then seeds the withdrawn total, and LoadListView adds
 * rows and accumulates that total for one storage place. When the user ticks a row's checkbox, or
 * when UpdateAuszulagernMenge is called, the quantities of all checked rows are added into
 * auslagerungsmenge in the unit of gesamtMenge. Per-row shares are recorded in
 * dicAuslagerungMenge, keyed by item index, and quantity changes reported by the list view are
 * forwarded through MengeInListviewGeändert.
 */
using DatabaseLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    /// <summary>
    /// The designer sets up the embedded list view in the constructor, but it only becomes usable
    /// after Init has given it a mode and an order position.
    /// </summary>
    public class MengeBewegungObjektMengenControl : UserControl
    {
        private Artikel aktArtikel;
        private Fertigungsauftrag aktAuftrag;
        /// <summary>
        /// Assigned by the list methods below only through SetAktuellesEEZ, which also copies the
        /// record into the list view so both refer to the same record.
        /// </summary>
        private FertigungsauftragPosition aktFertigungsauftragposition;
        private MengeRuckgaengigObjektModus verwendung;
        private List<EntnahmeEinlagerungZuo> leez;
        private EntnahmeEinlagerungZuo akteez;
        /// <summary>
        /// Running withdrawn total; ClearList resets it and LoadListView adds to it.
        /// </summary>
        private WertEinheit entnommen;
        /// <summary>
        /// Created here but replaceable through AuslagerungMenge; each recalculation overwrites its
        /// WertEinheit with a fresh zero value before summing.
        /// </summary>
        private EinheitenControl auslagerungsmenge = new EinheitenControl();
        /// <summary>
        /// Only its current unit (AktEinheit) is read here, as the unit for every new checked-rows
        /// total.
        /// </summary>
        private EinheitenControl gesamtMenge = new EinheitenControl();
        /// <summary>
        /// Keyed by ListView item index, not by record ID; rows that get unchecked keep their last
        /// entry, because only checked rows are written.
        /// </summary>
        private Dictionary<int, WertEinheit> dicAuslagerungMenge = new Dictionary<int, WertEinheit>();

        /// <summary>
        /// Wenn Lagerplatz Leer ist, soll leeres Lagerobjekt angezeigt werden
        /// </summary>
        public bool LeereLEOanzeigen = true;

        public MengeBewegungObjektMengenControl()
        {
            InitializeComponent();
        }

        #region Public Klasse(n)

        #region Events
        public event EventHandler MengeInListviewGeändert;
        public event EventHandler<ItemCheckedEventArgs> ItemChecked;
        /// <summary>
        /// When false, checkbox clicks no longer recalculate the checked-rows total, although the
        /// checkbox itself still toggles.
        /// </summary>
        bool lv_ItemChecked_Enabled = true;
        public bool ListView_ItemChecked_Enable
        {
            set { lv_ItemChecked_Enabled = value; }
            get { return lv_ItemChecked_Enabled; }
        }
        #endregion

        /// <summary>
        /// aktuelles EEZ
        /// </summary>
        public EntnahmeEinlagerungZuo AktuelleEez
        {
            get
            {
                return akteez; 
            }
            set
            {
                akteez = value;
            }
        }

        /// <summary>
        /// Eine lsite von EEzs
        /// </summary>
        public List<EntnahmeEinlagerungZuo> Leez
        {
            get
            {
                return leez;
            }
            set
            {
                leez = value;
            }
        }

        /// <summary>
        /// Ein dictionary von benutzten EEZs
        /// </summary>
        public Dictionary<int,EntnahmeEinlagerungZuo> UsedLeez
        {
            get
            {
                // Returns the list view's own dictionary, so callers see and can change the same
                // instance.
                return lvMengeRueckgaengig.DicUsedEntnahmeEinlagerungZuos;
            }
            
        }

        public bool IsLvMengeRueckganigProtected
        {
            get
            {
                return lvMengeRueckgaengig.Protected;
            }
        }

        /// <summary>
        /// The setter only stores the mode; Init is what also passes it on to the list view.
        /// </summary>
        public MengeRuckgaengigObjektModus VerwendungModus
        {
            get
            {
                return verwendung;
            }
            set
            {
                verwendung = value;
            }
        }

        public WertEinheit Entnommen
        {
            get
            {
                return entnommen;
            }
        }

        public EinheitenControl AuslagerungMenge
        {
            get
            {
                return auslagerungsmenge;
            }
            set
            {
                auslagerungsmenge = value;
            }
        }

        public Dictionary<int, WertEinheit> DicAuslagerungMenge
        {
            get
            {
                return dicAuslagerungMenge;
            }
        }

        public EinheitenControl GesamtMenge
        {
            get
            {
                return gesamtMenge;
            }
            set
            {
                gesamtMenge = value;
            }
        }

        /// <summary>
        /// Initialisiert das Control für eine bestimmte Verwendung.
        /// </summary>
        /// <param name="modus"></param>
        /// <param name="fap"></param>
        /// <param name="eezList"></param>
        /// <exception cref="FenvitoIllegalOperationException"></exception>
        public void Init(MengeRuckgaengigObjektModus modus, FertigungsauftragPosition fap, List<EntnahmeEinlagerungZuo> eezList)
        {
            // Runs before any state is touched, so a null position leaves the control unchanged
            // and raises FenvitoIllegalOperationException.
            ThrowWarningIfNecesarry(fap);
            
            VerwendungModus = modus;

            Leez = eezList;

            lvMengeRueckgaengig.ListViewVerwendungModus = modus;

            lvMengeRueckgaengig.GridLines = true;
            lvMengeRueckgaengig.FullRowSelect = true;
            lvMengeRueckgaengig.CheckBoxes = true;
            // The grid, row and checkbox settings are applied before the list view's own Init and
            // context menu are set up.
            lvMengeRueckgaengig.Init(modus, fap);

            lvMengeRueckgaengig.InitializeContextMenuInListView();

            // Each call adds another subscription; after two Init calls a single change raises
            // MengeInListviewGeändert twice.
            lvMengeRueckgaengig.MengeGeändert += new System.EventHandler(this.lvMengeRueckgaengig_MengeGeändert);
        }

        /// <summary>
        /// Löscht bestehende Einträge in der Tabelle und resetted die entnomme Menge
        /// </summary>
        public void ClearList(WertEinheit ent)
        {
            lvMengeRueckgaengig.Items.Clear();
            // Seeds the total that LoadListView adds to, so ClearList normally runs before
            // loading.
            entnommen = ent;
        }

        /// <summary>
        /// Event, das ausgelöst wird, wenn die Menge in der ListView geändert wird.
        /// </summary>
        void lvMengeRueckgaengig_MengeGeändert(object sender, EventArgs e)
        {
            // Forwards with this control as sender and null arguments, so handlers must not rely
            // on the EventArgs.
            if (MengeInListviewGeändert != null)
                MengeInListviewGeändert(this, null);
        }

        /// <summary>
        /// Lädt die ListView mit entnommenen Mengen.
        /// </summary>
        public void LoadListView(int LagerPlatzID,bool enable)
        {
            // Requires Leez to be set by Init; a null list makes the foreach throw
            // NullReferenceException.
            foreach (var b in leez)
            {
                if (b.LagerplatzID == LagerPlatzID)
                {
                    // With enable, only records with a positive quantity are shown and summed;
                    // without it, no row is shown but every record at the place is summed.
                    // Example: quantities 4, 0 and -1 give 4 with one row if enabled, and 3 with
                    // no rows if not.
                    if (enable)
                    {
                        if (b.Menge.Wert > 0)
                        {
                            PreLoadListViewRow(b);
                            entnommen += b.Menge;
                        }
                    }
                    else
                        entnommen += b.Menge;
                }
            }
            
        }

        /// <summary>
        /// Preloads Listview items
        /// </summary>
        /// <param name="EEZ"></param>
        public void PreLoadListViewRow(EntnahmeEinlagerungZuo EEZ)
        {
            // Sets the current record before building the row, so the list view's AktuellesEEZ
            // matches the row being loaded.
            SetAktuellesEEZ(EEZ);

            // The item starts with one empty text per column, so every column index already exists
            // before LoadColumns4ER fills it.
            ListViewItem listr = new ListViewItem(new string[lvMengeRueckgaengig.Columns.Count]);

            listr = lvMengeRueckgaengig.LoadColumns4ER(listr, EEZ);
        }
        #endregion

        #region Private Methoden(n)

        #region Init-Methoden
        /// <summary>
        /// Prüft die Parameter, die von der Parentform übergeben wurde.
        /// </summary>
        /// <param name="fap"></param>
        /// <exception cref="FenvitoIllegalOperationException"></exception>
        private void ThrowWarningIfNecesarry(FertigungsauftragPosition fap)
        {

            if (fap == null)
                throw new FenvitoIllegalOperationException("Initialisierung Materialbewegungscontrol: Keine gültige Auftragsposition wurde übergeben.");
        }
        #endregion

        /// <summary>
        /// Lädt temporäre Items
        /// </summary>
        public void ShowAddedLviItems()
        {
            lvMengeRueckgaengig.Empty();
            // BeginUpdate/EndUpdate stop the list from redrawing while the added items are put
            // back.
            lvMengeRueckgaengig.BeginUpdate();
            lvMengeRueckgaengig.Items.ShowAddedListViewItems();
            lvMengeRueckgaengig.EndUpdate();
        }

        private void SetAktuellesEEZ(EntnahmeEinlagerungZuo EEZ)
        {
            akteez = EEZ;
            lvMengeRueckgaengig.AktuellesEEZ = akteez;
        }

        public void LadeTempItem()
        {
            if(AktuelleEez == null)
            {
                return;
            }
            ListViewItem listr = new ListViewItem(new string[lvMengeRueckgaengig.Columns.Count]);
         
            listr.UseItemStyleForSubItems = false;
        }

        private void lvMengeRueckgaengig_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            
            // The checkbox event has no column information, so the current mouse position is
            // hit-tested instead. Checks made from code or from the keyboard only count when the
            // pointer happens to be over the first column.
            Point ClickPoint = lvMengeRueckgaengig.PointToClient(Control.MousePosition);

            ListViewHitTestInfo info = lvMengeRueckgaengig.HitTest(ClickPoint);
            int colIndex = -1;
            if (info.SubItem != null)
            {
                colIndex = info.Item.SubItems.IndexOf(info.SubItem);
            }
           
            if ( lvMengeRueckgaengig.Enabled && lv_ItemChecked_Enabled)
            {
                // Column 0 is the checkbox column; a toggle hit elsewhere, or none at all (-1), is
                // ignored.
                if (colIndex == 0)
                {
                    // Meldung, dass sich die Gesamtmenge in der LV geändert hat.
                    lvMengeRueckgaengig_MengeGeändert(this, null);

                    auslagerungsmenge.WertEinheit = new WertEinheit(gesamtMenge.WertEinheit.AktEinheit);

                    var checkindexes = new List<int>();

                    foreach (ListViewItem item in lvMengeRueckgaengig.Items)
                    {
                        if (item.Checked)
                        {
                            checkindexes.Add(item.Index);

                            // Only non-negative indexes of a tagged subitem count; a row whose
                            // index is negative adds nothing and gets no dictionary entry.
                            int indexzuo = lvMengeRueckgaengig.GetTaggedZUOlviIndex(item);
                            if (indexzuo != -1)
                            {
                                if (indexzuo >= 0)
                                {
                                    auslagerungsmenge.WertEinheit += ((EntnahmeEinlagerungZuo)item.SubItems[indexzuo].Tag).Menge;
                                    if (!dicAuslagerungMenge.ContainsKey(item.Index))
                                        dicAuslagerungMenge.Add(item.Index, ((EntnahmeEinlagerungZuo)item.SubItems[indexzuo].Tag).Menge);
                                    else
                                        dicAuslagerungMenge[item.Index] = ((EntnahmeEinlagerungZuo)item.SubItems[indexzuo].Tag).Menge;
                                }
                            }
                        }
                    }
                    // The list of checked indexes is handed to the list view after every
                    // recalculation, including when it is empty.
                    lvMengeRueckgaengig.SaveCheckedIndexes(checkindexes);
                }
            }
        }

        /// <summary>
        /// Berechnet die Auslagerungsmenge ausgehend von den checked Einträgen in der Tabelle.
        /// </summary>
        /// <returns></returns>
        public WertEinheit UpdateAuszulagernMenge()
        {
            // Starts from zero in gesamtMenge's unit, so the result is always expressed in that
            // unit.
            auslagerungsmenge.WertEinheit = new WertEinheit(gesamtMenge.WertEinheit.AktEinheit);
            var checkindexes = new List<int>();
            int cnt = 0;
            var gesetzt = new List<int>();
            foreach (ListViewItem item in lvMengeRueckgaengig.Items)
            {
                
                if (item.Checked)
                {
                    checkindexes.Add(item.Index);
                    // Counts every checked row, including rows without a tagged record, so cnt can
                    // be above 1 even when gesetzt is empty.
                    cnt++;
                    int indexzuo = lvMengeRueckgaengig.GetTaggedZUOlviIndex(item);
                    if (indexzuo != -1)
                    {
                        if (indexzuo >= 0)
                        {
                            auslagerungsmenge.WertEinheit += ((EntnahmeEinlagerungZuo)item.SubItems[indexzuo].Tag).Menge;
                            if (!dicAuslagerungMenge.ContainsKey(item.Index))
                                dicAuslagerungMenge.Add(item.Index, ((EntnahmeEinlagerungZuo)item.SubItems[indexzuo].Tag).Menge);
                            else
                            {
                               
                                // For a row already in the dictionary, the stored share becomes
                                // the running total minus the shares stored in this pass. Example:
                                // checked rows 0 (5) and 1 (3), both already present: row 0 gets
                                // 5; for row 1 the total is 8, minus dict[0] = 5, so it gets 3.
                                WertEinheit wert = auslagerungsmenge.WertEinheit;
                                if (cnt > 1)
                                {
                                    // Subtracts only the shares stored in this pass for lower
                                    // checked rows; entries of unchecked or old rows are skipped.
                                    foreach (int i in gesetzt)
                                    {
                                        if (dicAuslagerungMenge.ContainsKey(i))
                                            wert -= dicAuslagerungMenge[i];
                                    }
                                }
                                dicAuslagerungMenge[item.Index] = wert;
                            }
                            // Only rows whose quantity was actually added are recorded here, so
                            // later rows subtract only those shares.
                            gesetzt.Add(item.Index);
                                
                        }
                    }
                   
                }
            }
            lvMengeRueckgaengig.SaveCheckedIndexes(checkindexes);

            // Returns the same value now held by auslagerungsmenge, so callers can use either.
            return auslagerungsmenge.WertEinheit;
        }

        #endregion

        #region Designer

        private IContainer components;
        private Panel panelListView;
        private MengeBewegungObjektMengenListview lvMengeRueckgaengig;

        /// <summary>
        /// Disposing the container also disposes the list view, which was created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ItemChecked handler is attached here, so checkbox recalculation works from
        /// construction onward, independent of Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lvMengeRueckgaengig = new MengeBewegungObjektMengenListview(this.components);
            this.panelListView = new Panel();
            this.panelListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvMengeRueckgaengig
            // 
            this.lvMengeRueckgaengig.AllowColumnReorder = true;
            this.lvMengeRueckgaengig.BackColor = SystemColors.Window;
            this.lvMengeRueckgaengig.ForeColor = SystemColors.ControlText;
            this.lvMengeRueckgaengig.HideSelection = false;
            this.lvMengeRueckgaengig.ItemActivateAktion = ItemActivateAktion.Keine;
            this.lvMengeRueckgaengig.Location = new Point(3, 3);
            this.lvMengeRueckgaengig.Name = "lvMengeRueckgaengig";
            this.lvMengeRueckgaengig.Protected = false;
            this.lvMengeRueckgaengig.RecoverBackgroundColor = Color.Empty;
            this.lvMengeRueckgaengig.RecoverConditions = new bool[5];
            this.lvMengeRueckgaengig.RecoverIndexes = new int[] { -1, -1 };
            this.lvMengeRueckgaengig.RecoverText = "";
            this.lvMengeRueckgaengig.Size = new Size(629, 187);
            this.lvMengeRueckgaengig.SpalteAnpassen = true;
            this.lvMengeRueckgaengig.SpaltenGeschützt = new int[0];
            this.lvMengeRueckgaengig.TabIndex = 0;
            this.lvMengeRueckgaengig.UseCompatibleStateImageBehavior = false;
            this.lvMengeRueckgaengig.View = View.Details;
            this.lvMengeRueckgaengig.ItemChecked += new ItemCheckedEventHandler(this.lvMengeRueckgaengig_ItemChecked);
            // 
            // panelListView
            // 
            this.panelListView.Controls.Add(this.lvMengeRueckgaengig);
            this.panelListView.Location = new Point(0, 0);
            this.panelListView.Name = "panelListView";
            this.panelListView.Size = new Size(635, 197);
            this.panelListView.TabIndex = 1;
            // 
            // MengeBewegungObjektMengenControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelListView);
            this.Name = "MengeBewegungObjektMengenControl";
            this.Size = new Size(638, 201);
            this.panelListView.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
