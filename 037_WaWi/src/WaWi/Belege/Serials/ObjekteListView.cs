/*
 * A list view that shows stock or document-position objects (serial numbers, batches, drawing
 * numbers and their attributes) as rows, one column per attribute, with each row's Tag holding the
 * ILagerObjekt it shows. The constructor gives every column a cell type and hides the unit-price
 * column. One of the SpaltenEinUndAusblenden overloads then names the view after the tracking
 * kinds in use, hides the columns that are not needed and marks them in SpaltenGeschützt. After
 * that, the Insert methods add rows and UpdateListViewItem fills them. Several row cells are
 * written only while their SpaltenGeschützt flag is 0, so the column setup has to run before rows
 * are inserted. Setting PositionsObjekteControl adds or removes a paste menu item that forwards to
 * that control, and UpdateTextBoxLocation keeps an editor control over the transfer-quantity cell
 * while the list scrolls.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Kommissionierlisten;
using WaWi.Belege.Konsignation;
using WaWi.Geschäftspartner;
using WaWi.Stückliste;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;

#nullable disable
namespace WaWi.Belege.Serials;

[DesignerCategory("Form")]
public class ObjekteListView : EditableListView
{
    /// <summary>
    /// Receiver of clipboard pastes; the paste menu item exists only while this is non-null.
    /// </summary>
    private PositionsObjekteControl ucPOC;
    /// <summary>
    /// Created and removed by the PositionsObjekteControl setter; its Visible and Enabled state is
    /// refreshed on every mouse-up.
    /// </summary>
    private MenuItem miInsertFromClipboard;
    private IContainer components;
    private ColumnHeader chSerial;
    private ColumnHeader chCharge;
    private ColumnHeader chEtikettenProCharge;
    private ColumnHeader chHersteller;
    private ColumnHeader chLieferant;
    private ColumnHeader chKunde;
    private ColumnHeader chKBS;
    private ColumnHeader chEinkauf;
    private ColumnHeader chVerfall;
    private ColumnHeader chHerstellung;
    private ColumnHeader chEKP;
    private ColumnHeader chBemerkungen;
    public ColumnHeader chMenge;
    public ColumnHeader chÜbfMenge;
    private ColumnHeader chZeichnungsnummer;
    private ColumnHeader chVersion;
    private ColumnHeader chEinzelpreis;
    private ColumnHeader chLagerNummer;
    private ColumnHeader chLagerBezeichnung;
    private ZephirEinrichtung zephireinrichtung;
    /// <summary>
    /// Editor control that is moved over the transfer-quantity cell of the selected row whenever
    /// the list scrolls; null turns the repositioning off.
    /// </summary>
    public Control dummycontrol;
    /// <summary>
    /// Currency of the current client; its WKZ code is appended to every price text.
    /// </summary>
    private Währung währung;
    /// <summary>
    /// One cell type per column, indexed by ColumnHeader.Index and handed to SetColumnTypes.
    /// </summary>
    private ZephirColumnTypes[] typesobjekt;
    /// <summary>
    /// Once an insert overload sets this, it stays set for all later rows and makes the quantity
    /// cell read IPositionsEinzelObjekt.Menge.
    /// </summary>
    private KommissionierlistenPosition kommipos;
    /// <summary>
    /// Same effect as kommipos: while non-null, the quantity cell casts each object to
    /// IPositionsEinzelObjekt.
    /// </summary>
    private KonsignationslistenPosition konsignationspos;
    /// <summary>
    /// Set only by the article overload of SpaltenEinUndAusblenden; while non-null, the quantity
    /// cell casts each object to LagerEinzelobjekt.
    /// </summary>
    private WaWi.Artikel.Artikelstamm.Artikel artikel;
    /// <summary>
    /// Read by SpaltenEinUndAusblenden: when true, the transfer-quantity column stays visible and
    /// the quantity header is renamed.
    /// </summary>
    private bool überführungsMengespalte;
    // Whether the transfer dialog picks rows by their state image (tick) instead of a typed quantity.
    public bool benutzecheckboxen;

    /// <summary>
    /// Raised by every Insert method after the row has been added and filled, with the new row in
    /// the event arguments.
    /// </summary>
    public event ListViewEditEventHandler ItemAdded;

    public ObjekteListView()
    {
        this.InitializeComponent();
        this.NeuItem.Text = Sprachtools.Translate("Hinzufügen");
        this.AutoSaveUserSettings = false;
        // Without a current user only the designer columns and the translated add text are set up:
        // no scroll or settings handlers, column types or currency.
        if (User.Current == null)
            return;
        this.IsScrolled += new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventHandler(this.ObjektListView_IsScrolled);
        this.UserSettingsLoading += new EventHandler(this.ObjekteListView_UserSettingsLoading);
        // The unit-price column starts hidden and protected; UpdateListViewItem reveals it once a
        // LagerEinzelobjekt with EKFaktorID > 0 arrives.
        this.HideColumn(this.chEinzelpreis, true);
        this.SpaltenGeschützt[this.chEinzelpreis.Index] = 1;
        this.zephireinrichtung = ZephirEinrichtung.GetEinrichtung();
        this.währung = User.Current.Mandant.Währung;
        // Sized after InitializeComponent, so it has one slot per column (19). Every column gets
        // an explicit type below.
        this.typesobjekt = new ZephirColumnTypes[this.Columns.Count];
        this.typesobjekt[this.chBemerkungen.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chCharge.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chEtikettenProCharge.Index] = ZephirColumnTypes.Integer;
        this.typesobjekt[this.chEinkauf.Index] = ZephirColumnTypes.DateTime;
        this.typesobjekt[this.chEinzelpreis.Index] = ZephirColumnTypes.Numeric;
        this.typesobjekt[this.chEKP.Index] = ZephirColumnTypes.Numeric;
        this.typesobjekt[this.chHersteller.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chHerstellung.Index] = ZephirColumnTypes.DateTime;
        this.typesobjekt[this.chLagerNummer.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chLagerBezeichnung.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chLieferant.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chKBS.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chMenge.Index] = ZephirColumnTypes.Numeric;
        this.typesobjekt[this.chÜbfMenge.Index] = ZephirColumnTypes.Numeric;
        this.typesobjekt[this.chSerial.Index] = ZephirColumnTypes.String;
        this.typesobjekt[this.chVerfall.Index] = ZephirColumnTypes.DateTime;
        this.typesobjekt[this.chVersion.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chZeichnungsnummer.Index] = ZephirColumnTypes.Notepad;
        this.typesobjekt[this.chKunde.Index] = ZephirColumnTypes.Notepad;
        this.SetColumnTypes(this.typesobjekt);
    }

    public PositionsObjekteControl PositionsObjekteControl
    {
        get => this.ucPOC;
        // Setting a control adds a translated paste item with Shift+Ins at most once. Setting null
        // detaches and removes it. A second non-null value keeps the existing item, and the click
        // then goes to the newest control, because the handler reads ucPOC.
        set
        {
            this.ucPOC = value;
            if (this.ucPOC == null)
            {
                if (this.miInsertFromClipboard == null)
                    return;
                this.miInsertFromClipboard.Click -= new EventHandler(this.miInsertFromClipboard_Click);
                this.ContextMenu.MenuItems.Remove((MenuItem) this.miInsertFromClipboard);
                this.miInsertFromClipboard = null;
            }
            else
            {
                if (this.miInsertFromClipboard != null)
                    return;
                this.miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), new EventHandler(this.miInsertFromClipboard_Click));
                this.miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
                this.ContextMenu.MenuItems.Add(this.miInsertFromClipboard);
            }
        }
    }

    /// <summary>
    /// Must be set before SpaltenEinUndAusblenden runs, since only that method reads it.
    /// </summary>
    [DefaultValue(false)]
    public bool ÜberführungsMengespalte
    {
        get => this.überführungsMengespalte;
        set => this.überführungsMengespalte = value;
    }

    /// <summary>
    /// Lets callers address the transfer-quantity cell directly, for example to read what the user
    /// typed.
    /// </summary>
    public int SpaltenIndexÜbfMenge => this.chÜbfMenge.Index;

    public ListViewItem InsertItem(ILagerObjekt Obj, WaWi.Artikel.Artikelstamm.Artikel Stammartikel)
    {
        // One empty string per column makes the row carry a subitem for every column index, which
        // UpdateListViewItem relies on when it indexes SubItems by column.
        ListViewItem LVI = new ListViewItem(new string[this.Columns.Count]);
        LVI.Tag = Obj;
        this.Items.Add(LVI);
        // The row is filled after it is added to Items, and ItemAdded fires only after filling, so
        // handlers see complete cell texts.
        this.UpdateListViewItem(LVI, Obj, Stammartikel);
        if (this.ItemAdded != null)
        {
            ListViewEditEventArgs e = new ListViewEditEventArgs(LVI);
            this.ItemAdded(this, e);
        }
        return LVI;
    }

    /// <summary>
    /// Same sequence as InsertItem, but adds through AddOptimiert.
    /// </summary>
    public ListViewItem InsertItemOptimiert(ILagerObjekt Obj, WaWi.Artikel.Artikelstamm.Artikel Stammartikel)
    {
        ListViewItem LVI = new ListViewItem(new string[this.Columns.Count]);
        LVI.Tag = Obj;
        this.Items.AddOptimiert(LVI);
        this.UpdateListViewItem(LVI, Obj, Stammartikel);
        if (this.ItemAdded != null)
        {
            ListViewEditEventArgs e = new ListViewEditEventArgs(LVI);
            this.ItemAdded(this, e);
        }
        return LVI;
    }

    public ListViewItem InsertItemOptimiert(
        ILagerObjekt Obj,
        KommissionierlistenPosition Kommipos,
        WaWi.Artikel.Artikelstamm.Artikel Stammartikel)
    {
        // Stored on the view rather than per row, so it also changes how the quantity of every
        // later row is read.
        this.kommipos = Kommipos;
        ListViewItem LVI = new ListViewItem(new string[this.Columns.Count]);
        LVI.Tag = Obj;
        this.Items.AddOptimiert(LVI);
        this.UpdateListViewItem(LVI, Obj, Stammartikel);
        if (this.ItemAdded != null)
        {
            ListViewEditEventArgs e = new ListViewEditEventArgs(LVI);
            this.ItemAdded(this, e);
        }
        return LVI;
    }

    public ListViewItem InsertItemOptimiert(
        ILagerObjekt Obj,
        KonsignationslistenPosition Konsigpos,
        WaWi.Artikel.Artikelstamm.Artikel Stammartikel)
    {
        // Like the picking-list overload, this switches the quantity source for this and all later
        // rows.
        this.konsignationspos = Konsigpos;
        ListViewItem LVI = new ListViewItem(new string[this.Columns.Count]);
        LVI.Tag = Obj;
        this.Items.AddOptimiert(LVI);
        this.UpdateListViewItem(LVI, Obj, Stammartikel);
        if (this.ItemAdded != null)
        {
            ListViewEditEventArgs e = new ListViewEditEventArgs(LVI);
            this.ItemAdded(this, e);
        }
        return LVI;
    }

    public void SpaltenEinUndAusblenden(IArtikelPosition Pos)
    {
        // The view name is built in the order drawing numbers, serials, batches; for example,
        // serials plus batches gives "SerialsChargenObjekteListView". This gives each combination
        // its own name before the settings-related calls that follow.
        string str = "";
        if (Pos.ZeichnungsnummerBehandlung != ZeichnungsnummerBehandlung.Keine)
            str += "Zeichnungsnummern";
        if (Pos.SerialBehandlung != SerialBehandlung.Keine)
            str += "Serials";
        if (Pos.ChargenBehandlung != ChargenBehandlung.Keine)
            str += "Chargen";
        this.Name = str + "ObjekteListView";
        this.AutoSaveUserSettings = true;
        // Columns are set before any hiding, so the hides below are applied on top of whatever
        // SetListViewColumns restores.
        this.SetListViewColumns();
        if (Pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.Keine)
        {
            this.HideColumn(this.chZeichnungsnummer);
            this.HideColumn(this.chVersion);
            this.SpaltenGeschützt[this.chZeichnungsnummer.Index] = 1;
            this.SpaltenGeschützt[this.chVersion.Index] = 1;
        }
        if (Pos.SerialBehandlung == SerialBehandlung.Keine)
        {
            this.HideColumn(this.chSerial);
            this.SpaltenGeschützt[this.chSerial.Index] = 1;
        }
        if (Pos.ChargenBehandlung == ChargenBehandlung.Keine)
        {
            this.HideColumn(this.chCharge);
            this.HideColumn(this.chEtikettenProCharge);
            this.SpaltenGeschützt[this.chCharge.Index] = 1;
            this.SpaltenGeschützt[this.chEtikettenProCharge.Index] = 1;
        }
        // The plain quantity column is hidden when PositionsToolkit decides that the position's
        // objects show no quantity.
        if (!WaWi.Belege.Base.PositionsToolkit.ObjektMengeAnzeigen(Pos))
        {
            this.HideColumn(this.chMenge);
            this.SpaltenGeschützt[this.chMenge.Index] = 1;
        }
        // With the transfer column wanted, the quantity header becomes the translated "Gs.Menge"
        // and the transfer column stays. Otherwise it is hidden only if it is not already
        // protected, so repeated calls do not hide it twice.
        if (this.überführungsMengespalte)
            this.chMenge.Text = Sprachtools.Translate("Gs.Menge");
        else if (this.SpaltenGeschützt[this.chÜbfMenge.Index] == 0)
        {
            this.HideColumn(this.chÜbfMenge);
            this.SpaltenGeschützt[this.chÜbfMenge.Index] = 1;
        }
        // Runs after all hiding, so default columns and the order notification reflect the final
        // visibility.
        this.SetDefaultColumns();
        this.OnColumnOrderChanged();
    }

    /// <summary>
    /// The parameter is not read: every call hides and protects the transfer-quantity column.
    /// </summary>
    public void SpaltenEinUndAusblenden(bool ÜbfMengeAusblenden)
    {
        this.HideColumn(this.chÜbfMenge);
        this.SpaltenGeschützt[this.chÜbfMenge.Index] = 1;
    }

    public void SpaltenEinUndAusblenden(WaWi.Artikel.Artikelstamm.Artikel Stammartikel)
    {
        // Keeping the article here changes how UpdateListViewItem reads quantities from then on.
        this.artikel = Stammartikel;
        // Here the name order is serials, batches, drawing numbers; for example, serials plus
        // drawing numbers gives "SerialsZeichnungsnummernObjekteListView".
        string str = "";
        if ((EnumWrapper) this.artikel.BasisArtikel.SerienNrVerw != (EnumWrapper) SerienNrVerw.Keine)
            str += "Serials";
        if ((EnumWrapper) this.artikel.BasisArtikel.ChargenNrVerw != (EnumWrapper) ChargenNrVerw.Keine)
            str += "Chargen";
        if ((EnumWrapper) this.artikel.BasisArtikel.ZeichnungsNrVerw != (EnumWrapper) ZeichnungsNrVerw.Keine)
            str += "Zeichnungsnummern";
        this.Name = str + "ObjekteListView";
        this.AutoSaveUserSettings = true;
        this.SetListViewColumns();
        if ((EnumWrapper) this.artikel.BasisArtikel.SerienNrVerw == (EnumWrapper) SerienNrVerw.Keine)
        {
            this.HideColumn(this.chSerial);
            this.SpaltenGeschützt[this.chSerial.Index] = 1;
        }
        if ((EnumWrapper) this.artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper) ChargenNrVerw.Keine)
        {
            this.HideColumn(this.chCharge);
            this.HideColumn(this.chEtikettenProCharge);
            this.SpaltenGeschützt[this.chCharge.Index] = 1;
            this.SpaltenGeschützt[this.chEtikettenProCharge.Index] = 1;
        }
        if ((EnumWrapper) this.artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper) ZeichnungsNrVerw.Keine)
        {
            this.HideColumn(this.chZeichnungsnummer);
            this.HideColumn(this.chVersion);
            this.SpaltenGeschützt[this.chZeichnungsnummer.Index] = 1;
            this.SpaltenGeschützt[this.chVersion.Index] = 1;
        }
        // && binds tighter than ||, so quantity is hidden when the article tracks nothing at all,
        // or whenever it tracks serials. A batch-only article keeps the column, while a
        // serial-tracked one loses it even if it also tracks batches.
        if ((EnumWrapper) this.artikel.BasisArtikel.SerienNrVerw == (EnumWrapper) SerienNrVerw.Keine && (EnumWrapper) this.artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper) ChargenNrVerw.Keine && (EnumWrapper) this.artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper) ZeichnungsNrVerw.Keine || (EnumWrapper) this.artikel.BasisArtikel.SerienNrVerw != (EnumWrapper) SerienNrVerw.Keine)
        {
            this.HideColumn(this.chMenge);
            this.SpaltenGeschützt[this.chMenge.Index] = 1;
        }
        // Unlike the position overload, the transfer column is hidden here without checking
        // whether it is already protected.
        if (this.überführungsMengespalte)
            this.chMenge.Text = Sprachtools.Translate("Gs.Menge");
        else
        {
            this.HideColumn(this.chÜbfMenge);
            this.SpaltenGeschützt[this.chÜbfMenge.Index] = 1;
        }
        this.SetDefaultColumns();
        this.OnColumnOrderChanged();
    }

    public void UpdateListViewItem(ListViewItem LVI, ILagerObjekt Obj, WaWi.Artikel.Artikelstamm.Artikel Stammartikel)
    {
        // Serial, batch, drawing-number, version and both quantity cells are written only while
        // their column is unprotected. The remaining cells are always written, hidden or not.
        if (this.SpaltenGeschützt[this.chSerial.Index] == 0)
            LVI.SubItems[this.chSerial.Index].Text = Obj.Serial;
        if (this.SpaltenGeschützt[this.chCharge.Index] == 0)
        {
            LVI.SubItems[this.chCharge.Index].Text = Obj.Charge;
            // A stored label count of 0 is shown as "1"; any other value is shown as it is.
            LVI.SubItems[this.chEtikettenProCharge.Index].Text = Obj.EtikettenProCharge == 0 ? "1" : Obj.EtikettenProCharge.ToString();
        }
        if (this.SpaltenGeschützt[this.chZeichnungsnummer.Index] == 0)
            LVI.SubItems[this.chZeichnungsnummer.Index].Text = Obj.Zeichnungsnummer;
        if (this.SpaltenGeschützt[this.chVersion.Index] == 0)
            LVI.SubItems[this.chVersion.Index].Text = Obj.Version;
        // Quantity source: with a picking or consignment position set, the object is cast to
        // IPositionsEinzelObjekt; otherwise, with an article set, it is cast to LagerEinzelobjekt;
        // otherwise the interface Menge is used. Each cast needs the object to be of that type.
        if (this.SpaltenGeschützt[this.chMenge.Index] == 0)
            LVI.SubItems[this.chMenge.Index].Text = this.konsignationspos == null && this.kommipos == null ? Format.NKSMinAnzeige(this.artikel != null ? ((LagerEinzelobjekt) Obj).Menge : Obj.Menge) : Format.NKSMinAnzeige((Obj as IPositionsEinzelObjekt).Menge);
        if (this.SpaltenGeschützt[this.chÜbfMenge.Index] == 0)
        {
            Decimal Menge;
            // Transfer quantity comes from LagerEinzelobjekt or IPositionsEinzelObjekt, checked in
            // that order, and falls back to the plain quantity for any other object.
            if (Obj is LagerEinzelobjekt)
                Menge = (Obj as LagerEinzelobjekt).ÜberführungsMenge;
            else if (Obj is IPositionsEinzelObjekt)
                Menge = (Obj as IPositionsEinzelObjekt).ÜberführungsMenge;
            else
                Menge = Obj.Menge;
            LVI.SubItems[this.chÜbfMenge.Index].Text = Format.NKSMinAnzeige(Menge);
        }
        LVI.SubItems[this.chBemerkungen.Index].Text = Obj.Bemerkungen;
        // A null date gives an empty cell; otherwise only the short date is shown, without the
        // time.
        LVI.SubItems[this.chHerstellung.Index].Text = Obj.HerstellungsDatum == null ? "" : Obj.HerstellungsDatum.Date.ToShortDateString();
        LVI.SubItems[this.chEinkauf.Index].Text = Obj.EinkaufsDatum == null ? "" : Obj.EinkaufsDatum.Date.ToShortDateString();
        LVI.SubItems[this.chVerfall.Index].Text = Obj.VerfallsDatum == null ? "" : Obj.VerfallsDatum.Date.ToShortDateString();
        // Default price text with the currency code directly appended; the LagerEinzelobjekt
        // branch below overwrites it with a per-unit form.
        LVI.SubItems[this.chEKP.Index].Text = Format.Währung(Obj.EKP) + this.währung.WKZ;
        if (Obj is LagerEinzelobjekt)
        {
            LagerEinzelobjekt lagerEinzelobjekt = Obj as LagerEinzelobjekt;
            LVI.SubItems[this.chHersteller.Index].Text = lagerEinzelobjekt.HerstellerBezeichnung;
            LVI.SubItems[this.chLieferant.Index].Text = lagerEinzelobjekt.LieferantenBezeichnung;
            LVI.SubItems[this.chKunde.Index].Text = lagerEinzelobjekt.VerkaufskonsignationKundenBezeichnung;
            LVI.SubItems[this.chKBS.Index].Text = lagerEinzelobjekt.IstKBS ? "●" : "";
            // A width of 0 is taken to mean hidden. The first stock object with a purchase factor
            // shows and unprotects the unit-price column, and it stays shown for later rows.
            if (this.chEinzelpreis.Width == 0 && lagerEinzelobjekt.EKFaktorID > 0)
            {
                this.ShowColumn(this.chEinzelpreis);
                this.SpaltenGeschützt[this.chEinzelpreis.Index] = 0;
            }
            string ekEinheit = "";
            Decimal num;
            Decimal Divisor;
            // With a master article, the purchase unit, stock factor and purchase quantity come
            // from it. Otherwise the object's own purchase factor supplies the unit, and factor
            // and divisor are both 1.
            if (Stammartikel != null && Stammartikel.BasisArtikel != null)
            {
                ekEinheit = Stammartikel.BasisArtikel.EkEinheit.Bezeichnung;
                num = Stammartikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                Divisor = Stammartikel.BasisArtikel.EKMenge;
            }
            else
            {
                ekEinheit = lagerEinzelobjekt.Einkaufsfaktor.EkEinheit.Bezeichnung;
                num = 1M;
                Divisor = 1M;
            }
            // The text is built as price, space, currency code, "/ ", then the divisor and a space
            // only when the divisor is not 1, then the unit name. For example, divisor 10 and unit
            // "Stk" gives price EUR/ 10 Stk.
            LVI.SubItems[this.chEKP.Index].Text = Format.Währung(lagerEinzelobjekt.EKP) + " " + this.währung.WKZ + "/ ";
            if (Divisor != 1M)
            {
                ListViewItem.ListViewSubItem listViewSubItem = LVI.SubItems[this.chEKP.Index];
                string str = listViewSubItem.Text + Format.NKSMinAnzeige(Divisor) + " ";
                listViewSubItem.Text = str;
            }
            LVI.SubItems[this.chEKP.Index].Text += ekEinheit;
            // Unit price = EKP / (divisor × factor). For example, EKP 50 with purchase quantity 10
            // and factor 5 gives 50 / 50 = 1. A zero divisor or factor throws
            // DivideByZeroException.
            Decimal num1 = lagerEinzelobjekt.EKP / (Divisor * num);
            LVI.SubItems[this.chEinzelpreis.Index].Text = Format.Währung(num1) + " " + this.währung.WKZ;
            LVI.SubItems[this.chLagerNummer.Index].Text = lagerEinzelobjekt.GetLagerNummer();
            LVI.SubItems[this.chLagerBezeichnung.Index].Text = lagerEinzelobjekt.GetLager();
        }
        else if (Obj is PositionsEinzelObjekt)
        {
            PositionsEinzelObjekt positionsEinzelObjekt = Obj as PositionsEinzelObjekt;
            LVI.SubItems[this.chHersteller.Index].Text = positionsEinzelObjekt.HerstellerBezeichnung;
            LVI.SubItems[this.chLieferant.Index].Text = positionsEinzelObjekt.LieferantenBezeichnung;
            LVI.SubItems[this.chKunde.Index].Text = positionsEinzelObjekt.VerkaufskonsignationKundenBezeichnung;
            LVI.SubItems[this.chKBS.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.IstKunde(positionsEinzelObjekt.LieferantID) ? "●" : "";
            LVI.SubItems[this.chLagerNummer.Index].Text = positionsEinzelObjekt.Lagerplatz == null ? "" : positionsEinzelObjekt.Lagerplatz.FullNumber;
            LVI.SubItems[this.chLagerBezeichnung.Index].Text = positionsEinzelObjekt.Lagerplatz == null ? "" : positionsEinzelObjekt.Lagerplatz.FullName;
        }
        else if (Obj is FolgePositionsObjekt)
        {
            FolgePositionsObjekt folgePositionsObjekt = Obj as FolgePositionsObjekt;
            LVI.SubItems[this.chHersteller.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(folgePositionsObjekt.HerstellerID);
            LVI.SubItems[this.chLieferant.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(folgePositionsObjekt.LieferantID);
            LVI.SubItems[this.chKunde.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(folgePositionsObjekt.VerkaufskonsignationskundeID);
            LVI.SubItems[this.chKBS.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.IstKunde(folgePositionsObjekt.LieferantID) ? "●" : "";
            LVI.SubItems[this.chLagerNummer.Index].Text = folgePositionsObjekt.Lagerplatz == null ? "" : folgePositionsObjekt.Lagerplatz.FullNumber;
            LVI.SubItems[this.chLagerBezeichnung.Index].Text = folgePositionsObjekt.Lagerplatz == null ? "" : folgePositionsObjekt.Lagerplatz.FullName;
        }
        else if (Obj is SingleObject)
        {
            SingleObject singleObject = Obj as SingleObject;
            LVI.SubItems[this.chHersteller.Index].Text = "";
            LVI.SubItems[this.chLieferant.Index].Text = "";
            LVI.SubItems[this.chKunde.Index].Text = "";
            LVI.SubItems[this.chKBS.Index].Text = "";
            LVI.SubItems[this.chLagerNummer.Index].Text = singleObject.Lagerplatz == null ? "" : singleObject.Lagerplatz.FullNumber;
            LVI.SubItems[this.chLagerBezeichnung.Index].Text = singleObject.Lagerplatz == null ? "" : singleObject.Lagerplatz.FullName;
        }
        else
        {
            // Any other object type gets partner names looked up from the interface IDs, and empty
            // KB and storage cells.
            LVI.SubItems[this.chHersteller.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(Obj.HerstellerID);
            LVI.SubItems[this.chLieferant.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(Obj.LieferantID);
            LVI.SubItems[this.chKunde.Index].Text = WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(Obj.VerkaufskonsignationskundeID);
            LVI.SubItems[this.chKBS.Index].Text = "";
            LVI.SubItems[this.chLagerNummer.Index].Text = "";
            LVI.SubItems[this.chLagerBezeichnung.Index].Text = "";
        }
    }

    public void UpdateTextBoxLocation(Control C)
    {
        // Without a selected row there is no target row, and the control is left where it is.
        if (this.SelectedIndices.Count == 0)
            return;
        int num1 = 0;
        int[] columnOrder = this.GetColumnOrder();
        // The left edge of the transfer column is the sum of the widths of the columns before it
        // in display order, not in index order. For example, display order Serial (140), Charge
        // (140), then transfer column gives 280, minus the horizontal scroll offset.
        for (int index = 0; index < this.Columns.Count && this.Columns[columnOrder[index]] != this.chÜbfMenge; ++index)
            num1 += this.Columns[columnOrder[index]].Width;
        // The top is 2 pixels above the first selected row, and the width matches the transfer
        // column.
        C.Location = new Point(num1 - this.ScrollBarOffsetX(), this.SelectedItems[0].Bounds.Y - 2);
        C.Width = this.chÜbfMenge.Width;
    }

    private void miInsertFromClipboard_Click(object sender, EventArgs e)
    {
        // Both the click and the Shift+Ins shortcut land here. The Enabled check blocks the paste
        // when the clipboard held no text at the last mouse-up.
        if (!this.miInsertFromClipboard.Enabled || this.ucPOC == null)
            return;
        this.ucPOC.InsertFromClipboard();
    }

    private void ObjektListView_IsScrolled(object sender, WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventArgs e)
    {
        // Scrolling moves the cell under a fixed editor, so the editor is repositioned each time.
        if (this.dummycontrol == null)
            return;
        this.UpdateTextBoxLocation(this.dummycontrol);
    }

    private void ObjekteListView_UserSettingsLoading(object sender, EventArgs e)
    {
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        // The paste item's state is refreshed before the base handling. It is visible only when
        // the view allows pasting, and enabled only when the clipboard holds text.
        if (this.miInsertFromClipboard != null)
        {
            if (this.CanExecuteCommand(ControlCommand.Paste))
            {
                this.miInsertFromClipboard.Visible = true;
                this.miInsertFromClipboard.Enabled = Clipboard.GetDataObject().GetDataPresent(DataFormats.Text);
            }
            else
                this.miInsertFromClipboard.Visible = false;
        }
        base.OnMouseUp(e);
    }

    protected override void Dispose(bool disposing)
    {
        // Only the designer container is disposed here; everything else goes through the base
        // class.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The AddRange order fixes every ColumnHeader.Index used in this class (Serial 0, Charge 1,
    /// label count 2, drawing number 3, version 4, quantity 5, transfer quantity 6, and so on).
    /// Headers without a set width use the control's default width.
    /// </summary>
    private void InitializeComponent()
    {
        this.chSerial = new ColumnHeader();
        this.chCharge = new ColumnHeader();
        this.chEtikettenProCharge = new ColumnHeader();
        this.chHersteller = new ColumnHeader();
        this.chLieferant = new ColumnHeader();
        this.chKunde = new ColumnHeader();
        this.chKBS = new ColumnHeader();
        this.chEinkauf = new ColumnHeader();
        this.chVerfall = new ColumnHeader();
        this.chHerstellung = new ColumnHeader();
        this.chEKP = new ColumnHeader();
        this.chBemerkungen = new ColumnHeader();
        this.chMenge = new ColumnHeader();
        this.chÜbfMenge = new ColumnHeader();
        this.chZeichnungsnummer = new ColumnHeader();
        this.chVersion = new ColumnHeader();
        this.chEinzelpreis = new ColumnHeader();
        this.chLagerNummer = new ColumnHeader();
        this.chLagerBezeichnung = new ColumnHeader();
        this.SuspendLayout();
        this.chSerial.Text = "Seriennr.";
        this.chSerial.Width = 140;
        this.chCharge.Text = "Chargennr.";
        this.chCharge.Width = 140;
        this.chEtikettenProCharge.Text = "Etiketten pro Charge";
        this.chEtikettenProCharge.Width = 50;
        this.chHersteller.Text = "Hersteller";
        this.chLieferant.Text = "Lieferant";
        this.chKunde.Text = "Kunde";
        this.chKBS.Text = "KB";
        this.chKBS.TextAlign = HorizontalAlignment.Center;
        this.chKBS.Width = 36;
        this.chEinkauf.Text = "Einkauf";
        this.chVerfall.Text = "Verfall";
        this.chHerstellung.Text = "Herstellung";
        this.chEKP.Text = "EK-Preis";
        this.chEKP.TextAlign = HorizontalAlignment.Right;
        this.chBemerkungen.Text = "Bemerkungen";
        this.chMenge.Text = "Menge";
        this.chMenge.TextAlign = HorizontalAlignment.Right;
        this.chÜbfMenge.Text = "Üb.Menge";
        this.chÜbfMenge.TextAlign = HorizontalAlignment.Right;
        this.chZeichnungsnummer.Text = "Zeichnungsnr.";
        this.chZeichnungsnummer.Width = 140;
        this.chVersion.Text = "Version";
        this.chEinzelpreis.Text = "Einzelpreis";
        this.chEinzelpreis.TextAlign = HorizontalAlignment.Right;
        this.chLagerNummer.Text = "Lager-Nr.";
        this.chLagerBezeichnung.Text = "Lager";
        this.Columns.AddRange(new ColumnHeader[19]
        {
            this.chSerial,
            this.chCharge,
            this.chEtikettenProCharge,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chMenge,
            this.chÜbfMenge,
            this.chHersteller,
            this.chLieferant,
            this.chKBS,
            this.chEinkauf,
            this.chVerfall,
            this.chHerstellung,
            this.chEKP,
            this.chEinzelpreis,
            this.chLagerNummer,
            this.chLagerBezeichnung,
            this.chBemerkungen,
            this.chKunde
        });
        this.ResumeLayout(false);
    }
}
