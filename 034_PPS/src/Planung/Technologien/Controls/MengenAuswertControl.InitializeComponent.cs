/*
 * Builds a panel that shows two tree list views in the same area: one with a fixed set of quantity
 * columns for positions, and one with stock, order and date columns that starts hidden. Both views
 * share one image list. The nested helper classes carry the data behind the rows. MengenStruct
 * bundles one position's quantities and texts. MaterialClassforTreeListView holds the stock values
 * for a material row. Two comparers order items by the object stored in their Tag: one by a
 * dash-separated position number, one by delivery date. InitializeComponent must run before either
 * view is used, because it creates every control and wires the MouseMove and Tick handlers.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using System;
using System.Collections;
using System.Data.SqlClient;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien.Controls
{
    public partial class MengenAuswertControl :
      ZephirUserControl, IProtectableControl, IEmptyableControl
    {

        #region General

        #region Komponenten-Designer generierter Code

        /// <summary>
        /// Creates all controls inside SuspendLayout/ResumeLayout so the many property changes
        /// trigger a single layout pass. Both views are docked Fill at 688x240 and overlap
        /// completely, so the visible one is chosen through Visible, and tlvLager starts hidden.
        /// Column display order comes from the Columns.AddRange arrays, not from creation order,
        /// which is why chNummer2 still appears fourth. Each SpaltenGeschützt array is as long as
        /// its view's column list (12 and 21). Image keys 4 to 6 are named and 0 to 3 are empty, so
        /// items must refer to images by index. toolTipTimer is created with an interval of 2 ms
        /// but is not started here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MengenAuswertControl));
            this.treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.treeListViewItemCollectionComparer2 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.tlvAnsicht = new TreeListView();
            this.chEmpty = new ColumnHeader();
            this.chTyp = new ColumnHeader();
            this.chNummer = new ColumnHeader();
            this.chBezeichnung = new ColumnHeader();
            this.chBezeichnung2 = new ColumnHeader();
            this.chMengeVar = new ColumnHeader();
            this.chMengeFix = new ColumnHeader();
            this.chAusschuss = new ColumnHeader();
            this.chMengeKumuliert = new ColumnHeader();
            this.chZeichnNr = new ColumnHeader();
            this.chVersion = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.tlvLager = new TreeListView();
            this.chLagerRoot = new ColumnHeader();
            this.chLagerTyp = new ColumnHeader();
            this.chLagerNummer = new ColumnHeader();
            this.chLagerNummer2 = new ColumnHeader();
            this.chLagerBez = new ColumnHeader();
            this.chLagerBez2 = new ColumnHeader();
            this.chLagerBenötigt = new ColumnHeader();
            this.chLagerEntnommen = new ColumnHeader();
            this.chLagerVerfügbarProzent = new ColumnHeader();
            this.chLagerStandard = new ColumnHeader();
            this.chLagerGesamt = new ColumnHeader();
            this.chLagerReserviert = new ColumnHeader();
            this.chLagerVerfügt = new ColumnHeader();
            this.chLagerBestellt = new ColumnHeader();
            this.chLagerWBZ = new ColumnHeader();
            this.chLagerLieferdatum = new ColumnHeader();
            this.chLagerZeichnNr = new ColumnHeader();
            this.chLagerLagerNummer = new ColumnHeader();
            this.chLagerLagerBez = new ColumnHeader();
            this.chLagerDatum = new ColumnHeader();
            this.chLagerVersion = new ColumnHeader();
            this.toolTipTimer = new Timer(this.components);
            this.toolTip = new ToolTip(this.components);
            this.chNummer2 = new ColumnHeader();
            this.SuspendLayout();
            //
            // treeListViewItemCollectionComparer1
            //
            this.treeListViewItemCollectionComparer1.Column = 0;
            this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            //
            // treeListViewItemCollectionComparer2
            //
            this.treeListViewItemCollectionComparer2.Column = 0;
            this.treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            //
            // tlvAnsicht
            //
            this.tlvAnsicht.AllowColumnReorder = true;
            this.tlvAnsicht.BackColor = SystemColors.Window;
            this.tlvAnsicht.CollapseOnDblClick = true;
            this.tlvAnsicht.Columns.AddRange(new ColumnHeader[] {
                this.chEmpty,
                this.chTyp,
                this.chNummer,
                this.chNummer2,
                this.chBezeichnung,
                this.chBezeichnung2,
                this.chMengeVar,
                this.chMengeFix,
                this.chAusschuss,
                this.chMengeKumuliert,
                this.chZeichnNr,
                this.chVersion});
            this.tlvAnsicht.Comparer = this.treeListViewItemCollectionComparer1;
            this.tlvAnsicht.Dock = DockStyle.Fill;
            this.tlvAnsicht.ForeColor = SystemColors.ControlText;
            this.tlvAnsicht.GridLines = true;
            this.tlvAnsicht.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.tlvAnsicht.HideSelection = false;
            this.tlvAnsicht.Location = new Point(0, 0);
            this.tlvAnsicht.Name = "tlvAnsicht";
            this.tlvAnsicht.Protected = false;
            this.tlvAnsicht.Size = new Size(688, 240);
            this.tlvAnsicht.SmallImageList = this.imageList1;
            this.tlvAnsicht.SpalteAnpassen = true;
            this.tlvAnsicht.SpaltenGeschützt = new int[12];
            this.tlvAnsicht.SucheErmöglichen = false;
            this.tlvAnsicht.TabIndex = 1;
            this.tlvAnsicht.UseCompatibleStateImageBehavior = false;
            //
            // chEmpty
            //
            this.chEmpty.Text = "";
            this.chEmpty.Width = 108;
            //
            // chTyp
            //
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 82;
            //
            // chNummer
            //
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 87;
            //
            // chBezeichnung
            //
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 147;
            //
            // chBezeichnung2
            //
            this.chBezeichnung2.Text = "Bezeichnung 2";
            this.chBezeichnung2.Width = 147;
            //
            // chMengeVar
            //
            this.chMengeVar.Text = "var. Menge";
            this.chMengeVar.TextAlign = HorizontalAlignment.Right;
            this.chMengeVar.Width = 80;
            //
            // chMengeFix
            //
            this.chMengeFix.Text = "fixe Menge";
            this.chMengeFix.TextAlign = HorizontalAlignment.Right;
            this.chMengeFix.Width = 80;
            //
            // chAusschuss
            //
            this.chAusschuss.Text = "erw. Ausschuss";
            this.chAusschuss.TextAlign = HorizontalAlignment.Right;
            this.chAusschuss.Width = 100;
            //
            // chMengeKumuliert
            //
            this.chMengeKumuliert.Text = "benötigt";
            this.chMengeKumuliert.TextAlign = HorizontalAlignment.Right;
            this.chMengeKumuliert.Width = 123;
            //
            // chZeichnNr
            //
            this.chZeichnNr.Text = "Zeichnungsnummer";
            this.chZeichnNr.Width = 100;
            //
            // chVersion
            //
            this.chVersion.Text = "Version";
            this.chVersion.Width = 100;
            //
            // imageList1
            //
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "materialBezugAufTech.ico");
            this.imageList1.Images.SetKeyName(5, "materialBezugAufAG.ico");
            this.imageList1.Images.SetKeyName(6, "arbeitsgang.ico");
            //
            // tlvLager
            //
            this.tlvLager.AllowColumnReorder = true;
            this.tlvLager.BackColor = SystemColors.Window;
            this.tlvLager.CollapseOnDblClick = true;
            this.tlvLager.Columns.AddRange(new ColumnHeader[] {
                this.chLagerRoot,
                this.chLagerTyp,
                this.chLagerNummer,
                this.chLagerNummer2,
                this.chLagerBez,
                this.chLagerBez2,
                this.chLagerBenötigt,
                this.chLagerEntnommen,
                this.chLagerVerfügbarProzent,
                this.chLagerStandard,
                this.chLagerGesamt,
                this.chLagerReserviert,
                this.chLagerVerfügt,
                this.chLagerBestellt,
                this.chLagerWBZ,
                this.chLagerLieferdatum,
                this.chLagerZeichnNr,
                this.chLagerLagerNummer,
                this.chLagerLagerBez,
                this.chLagerDatum,
                this.chLagerVersion});
            this.tlvLager.Comparer = this.treeListViewItemCollectionComparer2;
            this.tlvLager.Dock = DockStyle.Fill;
            this.tlvLager.ForeColor = SystemColors.ControlText;
            this.tlvLager.GridLines = true;
            this.tlvLager.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.tlvLager.HideSelection = false;
            this.tlvLager.Location = new Point(0, 0);
            this.tlvLager.Name = "tlvLager";
            this.tlvLager.Protected = false;
            this.tlvLager.Size = new Size(688, 240);
            this.tlvLager.SmallImageList = this.imageList1;
            this.tlvLager.SpalteAnpassen = true;
            this.tlvLager.SpaltenGeschützt = new int[21];
            this.tlvLager.SucheErmöglichen = false;
            this.tlvLager.TabIndex = 2;
            this.tlvLager.UseCompatibleStateImageBehavior = false;
            this.tlvLager.Visible = false;
            this.tlvLager.MouseMove += new MouseEventHandler(this.tlvLager_MouseMove);
            //
            // chLagerRoot
            //
            this.chLagerRoot.Text = "Struktur";
            this.chLagerRoot.Width = 99;
            //
            // chLagerTyp
            //
            this.chLagerTyp.Text = "Typ";
            this.chLagerTyp.Width = 74;
            //
            // chLagerNummer
            //
            this.chLagerNummer.Text = "Nr.";
            this.chLagerNummer.Width = 88;
            //
            // chLagerNummer2
            //
            this.chLagerNummer2.Text = "Nummer 2";
            //
            // chLagerBez
            //
            this.chLagerBez.Text = "Bezeichnung";
            this.chLagerBez.Width = 147;
            //
            // chLagerBez2
            //
            this.chLagerBez2.Text = "Bezeichnung 2";
            this.chLagerBez2.Width = 100;
            //
            // chLagerBenötigt
            //
            this.chLagerBenötigt.Text = "noch benötigt";
            this.chLagerBenötigt.TextAlign = HorizontalAlignment.Right;
            this.chLagerBenötigt.Width = 111;
            //
            // chLagerEntnommen
            //
            this.chLagerEntnommen.Text = "entnommen";
            this.chLagerEntnommen.TextAlign = HorizontalAlignment.Right;
            this.chLagerEntnommen.Width = 100;
            //
            // chLagerVerfügbarProzent
            //
            this.chLagerVerfügbarProzent.Text = "verfügbar";
            this.chLagerVerfügbarProzent.TextAlign = HorizontalAlignment.Center;
            this.chLagerVerfügbarProzent.Width = 78;
            //
            // chLagerStandard
            //
            this.chLagerStandard.Text = "Bestand Entnahmelg.";
            this.chLagerStandard.TextAlign = HorizontalAlignment.Right;
            this.chLagerStandard.Width = 151;
            //
            // chLagerGesamt
            //
            this.chLagerGesamt.Text = "ges. Lagerbestand";
            this.chLagerGesamt.TextAlign = HorizontalAlignment.Right;
            this.chLagerGesamt.Width = 113;
            //
            // chLagerReserviert
            //
            this.chLagerReserviert.Text = "reserviert";
            this.chLagerReserviert.TextAlign = HorizontalAlignment.Right;
            this.chLagerReserviert.Width = 100;
            //
            // chLagerVerfügt
            //
            this.chLagerVerfügt.Text = "verfügt";
            this.chLagerVerfügt.TextAlign = HorizontalAlignment.Right;
            this.chLagerVerfügt.Width = 100;
            //
            // chLagerBestellt
            //
            this.chLagerBestellt.Text = "bestellt";
            this.chLagerBestellt.TextAlign = HorizontalAlignment.Right;
            this.chLagerBestellt.Width = 100;
            //
            // chLagerWBZ
            //
            this.chLagerWBZ.Text = "WBZ";
            this.chLagerWBZ.TextAlign = HorizontalAlignment.Right;
            //
            // chLagerLieferdatum
            //
            this.chLagerLieferdatum.Text = "bestä. LT";
            this.chLagerLieferdatum.Width = 100;
            //
            // chLagerZeichnNr
            //
            this.chLagerZeichnNr.Text = "Zeichnungsnummer";
            this.chLagerZeichnNr.Width = 100;
            //
            // chLagerLagerNummer
            //
            this.chLagerLagerNummer.Text = "Entnahmelager-Nr.";
            //
            // chLagerLagerBez
            //
            this.chLagerLagerBez.Text = "Entnahmelager";
            this.chLagerLagerBez.Width = 120;
            //
            // chLagerDatum
            //
            this.chLagerDatum.Text = "benötigt bis";
            this.chLagerDatum.Width = 120;
            //
            // chLagerVersion
            //
            this.chLagerVersion.Text = "Version";
            this.chLagerVersion.TextAlign = HorizontalAlignment.Right;
            //
            // toolTipTimer
            //
            this.toolTipTimer.Interval = 2;
            this.toolTipTimer.Tick += new EventHandler(this.toolTipTimer_Tick);
            //
            // chNummer2
            //
            this.chNummer2.Text = "Nummer 2";
            //
            // MengenAuswertControl
            //
            this.Controls.Add(this.tlvLager);
            this.Controls.Add(this.tlvAnsicht);
            this.Name = "MengenAuswertControl";
            this.Size = new Size(688, 240);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Methoden

        #region private

        #region position elements

        /// <summary>
        /// One position's values in a single object: type, numbers, texts, drawing number, version
        /// and four WertEinheit quantities.
        /// </summary>
        private class MengenStruct
        {
            /// <summary>
            /// These null initializers never last, because the only constructor assigns every
            /// WertEinheit field.
            /// </summary>
            public WertEinheit erwAusschuss = null;
            public WertEinheit geplantFix = null;
            public WertEinheit varMenge = null;
            public WertEinheit weFapSollMenge = null;
            public string Bezeichnung;
            public string Bezeichnung2;
            public FAPositionsTyp PosTyp;
            public string Nummer = null;
            public string Nummer2 = null;
            public string Version;
            public string ZeichnungsNr;

            public MengenStruct(FAPositionsTyp PosTyp,
                                string Nummer,
                                string Nummer2,
                                string Bezeichnung,
                                string Bezeichnung2,
                                WertEinheit VarMenge,
                                WertEinheit GeplantFix,
                                WertEinheit ErwAusschuss,
                                WertEinheit WEFapSollMenge,
                                string Zeichnungsnummer,
                                string VERSION)
            {
                this.PosTyp = PosTyp;
                this.Nummer = Nummer;
                this.Nummer2 = Nummer2;
                this.Bezeichnung = Bezeichnung;
                this.Bezeichnung2 = Bezeichnung2;
                ZeichnungsNr = Zeichnungsnummer;
                Version = VERSION;
                // Each quantity argument is passed to the WertEinheit(WertEinheit) constructor, so
                // every field holds a new object rather than the caller's reference.
                varMenge = new WertEinheit(VarMenge);
                geplantFix = new WertEinheit(GeplantFix);
                erwAusschuss = new WertEinheit(ErwAusschuss);
                weFapSollMenge = new WertEinheit(WEFapSollMenge);
            }
        }

        #endregion

        #region listviewitemcomparers

        /// <summary>
        /// Orders tree list items by the PositionsNummer of the FertigungsauftragPosition stored in
        /// each item's Tag. Fewer dash-separated segments sort first, then the numeric first
        /// segment decides, then the numeric second segment.
        /// </summary>
        private class FertigungsauftragListViewComparer : ITreeListViewItemComparer, IComparer
        {
            #region General

            #region Attribute

            /// <summary>
            /// The default is SortOrder.None, which Compare treats like Descending, because every
            /// branch checks only for Ascending.
            /// </summary>
            System.Windows.Forms.SortOrder sortOrder;
            /// <summary>
            /// Used only to reject items with too few subitems; it never selects which value is
            /// compared.
            /// </summary>
            int column;
            #endregion

            #region Properties

            //**************************************************************************
            /// <summary>
            /// Ruft die Sortierreihenfolge ab oder legt diese fest.
            /// </summary>
            public System.Windows.Forms.SortOrder SortOrder
            {
                get { return sortOrder; }
                set { sortOrder = value; }
            }

            //**************************************************************************
            /// <summary>
            /// Ruft die zu Sortierende Spalte ab oder legt diese fest
            /// </summary>
            public int Column
            {
                get { return column; }
                set { column = value; }
            }
            #endregion

            #endregion

            #region Methoden

            #region public

            #region interface IComparer

            /// <summary>
            /// Returns -1, 0 or 1 from the position numbers, with the sign flipped unless SortOrder
            /// is Ascending. Any exception inside the comparison makes the pair compare as equal.
            /// </summary>
            public int Compare(object X, object Y)
            {
                // Stays 0 and is returned only from the catch block.
                int returnValue = 0;
                try
                {
                    TreeListViewItem itemX = X as TreeListViewItem;
                    TreeListViewItem itemY = Y as TreeListViewItem;
                    // A null or non-item argument, or an item with no subitem at the Column index,
                    // counts as equal instead of failing.
                    if (itemX == null || itemY == null
                      || itemX.SubItems.Count <= column || itemY.SubItems.Count <= column)
                    {
                        return 0;
                    }

                    // A Tag that is not a FertigungsauftragPosition gives null here. The next line
                    // then throws, and the catch turns this into 0.
                    FertigungsauftragPosition fAx = itemX.Tag as FertigungsauftragPosition;
                    FertigungsauftragPosition fAy = itemY.Tag as FertigungsauftragPosition;

                    string STRx = fAx.PositionsNummer;
                    string STRy = fAy.PositionsNummer;

                    // For example, "3-10" splits into ["3","10"] and "4" into ["4"].
                    string[] arN1 = STRx.Split('-');
                    string[] arN2 = STRy.Split('-');

                    // The segment count is checked before any number. So "4" sorts before "3-1"
                    // when ascending, even though 4 is greater than 3.
                    if (arN1.Length < arN2.Length)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? -1 : 1;
                    }
                    if (arN1.Length > arN2.Length)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? 1 : -1;
                    }
                    if (arN1.Length == 0)
                    {
                        return 0;
                    }

                    // A non-numeric segment makes Convert.ToInt32 throw a FormatException, and the
                    // pair compares as 0.
                    int N1 = Convert.ToInt32(arN1[0]);
                    int N2 = Convert.ToInt32(arN2[0]);

                    if (N1 < N2)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? -1 : 1;
                    }
                    if (N1 > N2)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? 1 : -1;
                    }
                    // Two single-segment numbers with the same value, such as "7" and "7", are
                    // equal here.
                    if (arN1.Length == 1)
                    {
                        return 0;
                    }

                    // Only the second segment is compared now. "3-10" comes after "3-2" because 10
                    // is greater than 2, and in "1-2-3" versus "1-2-4" any segment after the
                    // second is never looked at, so they are equal.
                    N1 = Convert.ToInt32(arN1[1]);
                    N2 = Convert.ToInt32(arN2[1]);

                    if (N1 < N2)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? -1 : 1;
                    }
                    if (N1 > N2)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? 1 : -1;
                    }
                    return 0;
                }
                catch (System.Exception)
                {
                    return returnValue;
                }
            }

            #endregion

            #endregion

            #endregion
        }

        /// <summary>
        /// Orders tree list items by the Liefertermin of the MaterialClassforTreeListView in each
        /// item's Tag. It uses the same subitem bounds check and the same Ascending-only sign rule
        /// as the position comparer.
        /// </summary>
        private class LagerübersichtListViewComparer : ITreeListViewItemComparer, IComparer
        {
            #region General

            #region Attribute

            /// <summary>
            /// With the default SortOrder.None, later dates sort first, just as with Descending.
            /// </summary>
            System.Windows.Forms.SortOrder sortOrder;
            int column;
            #endregion

            #region Properties

            //**************************************************************************
            /// <summary>
            /// Ruft die Sortierreihenfolge ab oder legt diese fest.
            /// </summary>
            public System.Windows.Forms.SortOrder SortOrder
            {
                get { return sortOrder; }
                set { sortOrder = value; }
            }

            //**************************************************************************
            /// <summary>
            /// Ruft die zu Sortierende Spalte ab oder legt diese fest
            /// </summary>
            public int Column
            {
                get { return column; }
                set { column = value; }
            }
            #endregion

            #endregion

            #region Methoden

            #region public

            #region interface IComparer

            public int Compare(object X, object Y)
            {
                int returnValue = 0;
                try
                {
                    TreeListViewItem itemX = X as TreeListViewItem;
                    TreeListViewItem itemY = Y as TreeListViewItem;
                    if (itemX == null || itemY == null
                      || itemX.SubItems.Count <= column || itemY.SubItems.Count <= column)
                    {
                        return 0;
                    }

                    // A Tag of another type gives null here, and reading Liefertermin then throws,
                    // which the catch turns into 0.
                    MaterialClassforTreeListView MCx = itemX.Tag as MaterialClassforTreeListView;
                    MaterialClassforTreeListView MCy = itemY.Tag as MaterialClassforTreeListView;

                    // Liefertermin defaults to DateTime.MinValue, so rows whose date was never set
                    // sort before all dated rows when ascending.
                    DateTime DateX = MCx.Liefertermin;
                    DateTime DateY = MCy.Liefertermin;

                    if (DateX < DateY)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? -1 : 1;
                    }
                    if (DateX > DateY)
                    {
                        return SortOrder == System.Windows.Forms.SortOrder.Ascending ? 1 : -1;
                    }
                    return 0;
                }
                catch (System.Exception)
                {
                    return returnValue;
                }
            }

            #endregion

            #endregion

            #endregion
        }

        #endregion

        #region Hilfsklassen

        /// <summary>
        /// Data object for one row of the stock view, holding quantities, stock figures, dates,
        /// flags and texts. It derives from ArrayList but uses none of the list's contents in the
        /// code here. Most state lives in private fields behind pass-through properties, while some
        /// values are plain public fields.
        /// </summary>
        private class MaterialClassforTreeListView : ArrayList
        {
            #region General

            #region Attribute

            WertEinheit weAusschuss;
            WertEinheit weLagerBenötigt;
            WertEinheit weLagerEntnommen;
            WertEinheit weMengeFix;
            WertEinheit weMengeVar;
            WertEinheit weSollMenge;
            /// <summary>
            /// The constructor never assigns weVorlaufbestellung or ePPSEinheit, so
            /// Vorlaufbestellung and PPSEinheit return null until they are set.
            /// </summary>
            WertEinheit weVorlaufbestellung;
            Einheit ePPSEinheit;
            DateTime dateDisponiert;
            DateTime dateLiefertermin;
            bool bDirektArtikel;
            bool bLagerBestandführung;
            /// <summary>
            /// Public fields such as isKundenbeistellung, LagerID and ToolTip are read and written
            /// directly, without going through a property.
            /// </summary>
            public bool isKundenbeistellung;
            decimal dFaktorLagerZuPPS;
            decimal fpLagerbestellt;
            decimal fpLagergesamt;
            decimal fpLagerProzWert;
            decimal fpLagerProzWertBestelltVerfügt;
            decimal fpLagerreserviert;
            decimal fpLagerSollMenge;
            decimal fpLagerStandard;
            decimal fpLagerverfügt;
            int iTechPosID;
            public int LagerID;
            public int VariantenID;
            string strBezeichnung;
            string strBezeichnung2;
            string strLagerBez;
            string strLagerNummer;
            string strLagerNummer2;
            string strLagerTyp;
            string strNummer;
            string strTyp;
            public string ToolTip;
            public string Version;
            public string VKEinheit;
            public string Zeichnungsnummer;
            public string LagerBezeichnung;
            public string LagerNummer;
            #endregion

            #region Construction

            /// <summary>
            /// Sets strings to empty, decimals to zero and most quantities to empty WertEinheit
            /// objects, so most getters return a non-null default right after construction.
            /// </summary>
            public MaterialClassforTreeListView()
            {
                strBezeichnung = string.Empty;
                strBezeichnung2 = string.Empty;
                strNummer = string.Empty;
                strTyp = string.Empty;
                weMengeVar = new WertEinheit();
                weMengeFix = new WertEinheit();
                weAusschuss = new WertEinheit();
                weSollMenge = new WertEinheit();
                dateLiefertermin = new DateTime();
                strLagerBez = string.Empty;
                strLagerNummer = string.Empty;
                strLagerNummer2 = string.Empty;
                strLagerTyp = string.Empty;
                fpLagerStandard = 0.0000M;
                fpLagergesamt = 0.0000M;
                fpLagerreserviert = 0.0000M;
                fpLagerverfügt = 0.0000M;
                fpLagerbestellt = 0.0000M;
                fpLagerSollMenge = 0.0000M;
                fpLagerProzWert = 0.0000M;
                fpLagerProzWertBestelltVerfügt = 0.0000M;
                bDirektArtikel = false;
                bLagerBestandführung = false;
                weLagerEntnommen = new WertEinheit();
                weLagerBenötigt = new WertEinheit();
                // The planned date starts at DateTime.MaxValue while Liefertermin starts at
                // MinValue. An unset row therefore lies at opposite ends of the two date ranges.
                dateDisponiert = DateTime.MaxValue;
                iTechPosID = 0;
                dFaktorLagerZuPPS = 0.0000M;
                LagerID = 0;
                Zeichnungsnummer = string.Empty;
                Version = string.Empty;
                isKundenbeistellung = false;
                VariantenID = 0;
                ToolTip = null;
            }

            #endregion

            #region Properties

            public WertEinheit Ausschuss
            {
                get { return weAusschuss; }
                set { weAusschuss = value; }
            }

            public WertEinheit LagerBenötigtPPSEinheit
            {
                get { return weLagerBenötigt; }
                set { weLagerBenötigt = value; }
            }

            public WertEinheit LagerEntnommen
            {
                get { return weLagerEntnommen; }
                set { weLagerEntnommen = value; }
            }

            public WertEinheit MengeFix
            {
                get { return weMengeFix; }
                set { weMengeFix = value; }
            }

            public WertEinheit MengeVar
            {
                get { return weMengeVar; }
                set { weMengeVar = value; }
            }

            public WertEinheit SollMenge
            {
                get { return weSollMenge; }
                set { weSollMenge = value; }
            }

            public WertEinheit Vorlaufbestellung
            {
                get { return weVorlaufbestellung; }
                set { weVorlaufbestellung = value; }
            }

            public DateTime DateDisponiert
            {
                get { return dateDisponiert; }
                set { dateDisponiert = value; }
            }

            public DateTime Liefertermin
            {
                get { return dateLiefertermin; }
                set { dateLiefertermin = value; }
            }

            public Einheit PPSEinheit
            {
                get { return ePPSEinheit; }
                set { ePPSEinheit = value; }
            }

            /// <summary>
            /// Starts at 0 from the constructor until a caller sets it.
            /// </summary>
            public decimal FaktorLagerZuPPS
            {
                get { return dFaktorLagerZuPPS; }
                set { dFaktorLagerZuPPS = value; }
            }

            public bool isBestandführung
            {
                get { return bLagerBestandführung; }
                set { bLagerBestandführung = value; }
            }

            public bool isDirektArtikel
            {
                get { return bDirektArtikel; }
                set { bDirektArtikel = value; }
            }

            public decimal Lagerbestellt
            {
                get { return fpLagerbestellt; }
                set { fpLagerbestellt = value; }
            }

            public decimal Lagergesamt
            {
                get { return fpLagergesamt; }
                set { fpLagergesamt = value; }
            }

            public decimal LagerProzWert
            {
                get { return fpLagerProzWert; }
                set { fpLagerProzWert = value; }
            }

            public decimal LagerProzWertBestelltVerfügt
            {
                get { return fpLagerProzWertBestelltVerfügt; }
                set { fpLagerProzWertBestelltVerfügt = value; }
            }

            public decimal Lagerreserviert
            {
                get { return fpLagerreserviert; }
                set { fpLagerreserviert = value; }
            }

            public decimal LagerSollMenge
            {
                get { return fpLagerSollMenge; }
                set { fpLagerSollMenge = value; }
            }

            public decimal Lagerstandard
            {
                get { return fpLagerStandard; }
                set { fpLagerStandard = value; }
            }

            public decimal Lagerverfügt
            {
                get { return fpLagerverfügt; }
                set { fpLagerverfügt = value; }
            }

            public int TechPosID
            {
                get { return iTechPosID; }
                set { iTechPosID = value; }
            }

            /// <summary>
            /// Backed by strLagerNummer, not strNummer, and separate from the public LagerNummer
            /// field, so these three hold different values.
            /// </summary>
            public string ArtikelNummer
            {
                get { return strLagerNummer; }
                set { strLagerNummer = value; }
            }

            /// <summary>
            /// Backed by strLagerNummer2.
            /// </summary>
            public string ArtikelNummer2
            {
                get { return strLagerNummer2; }
                set { strLagerNummer2 = value; }
            }

            public string Bezeichnung
            {
                get { return strBezeichnung; }
                set { strBezeichnung = value; }
            }

            public string Bezeichnung2
            {
                get { return strBezeichnung2; }
                set { strBezeichnung2 = value; }
            }

            public string LagerTyp
            {
                get { return strLagerTyp; }
                set { strLagerTyp = value; }
            }

            /// <summary>
            /// Backed by strLagerBez, which is a different value from the public LagerBezeichnung
            /// field.
            /// </summary>
            public string MatBez
            {
                get { return strLagerBez; }
                set { strLagerBez = value; }
            }

            /// <summary>
            /// Backed by strNummer, which is separate from ArtikelNummer.
            /// </summary>
            public string Nummer
            {
                get { return strNummer; }
                set { strNummer = value; }
            }

            public string Typ
            {
                get { return strTyp; }
                set { strTyp = value; }
            }

            #endregion
            #endregion
        }
        #endregion

        #endregion

        #endregion
    }
}
