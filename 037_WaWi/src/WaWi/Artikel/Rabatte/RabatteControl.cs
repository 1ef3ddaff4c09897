/*
 * Shows the price tiers, discounts and surcharges of a RabattCollection in an editable list, one
 * row per Rabatt, with the Rabatt object kept in the row's Tag. Assigning Rabatte or calling Empty
 * runs Maskenladen, which filters the tiers by AnzeigeFilter, builds rows through CreateItem and
 * UpdateItem, colours them by validity against the database date and sorts them by quantity.
 * UpdateItem looks up each article's unit and conversion factors in the database and caches them
 * per article key, but only while Maskenladen runs. The list's add, edit and delete events open a
 * dialog that a subclass supplies through GetRabattDialog, save the Rabatt and refresh the
 * affected row. The context menu adds an import of tier definitions and a toggle for hiding
 * invalid prices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WährungsModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

using WaWi;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Rabatte;

namespace WaWi.Artikel.Rabatte
{
  /// <summary>
  /// Base of the tier views: subclasses supply the edit dialog through GetRabattDialog and can
  /// change row loading and filling through the virtual Maskenladen, UpdateItem and Rabatte.
  /// </summary>
  public class RabatteControl : WindowsControlLibrary.FenvitoUserControl, WindowsControlLibrary.BaseControls.IEmptyableControl, WindowsControlLibrary.IProtectableControl
  {
    /// <summary>
    /// Designer container; it owns the image list and is disposed in Dispose.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Decides which tier types Maskenladen shows; set through the AnzeigeFilter property.
    /// </summary>
    private AnzeigeFilter anzeigeFilter;
    /// <summary>
    /// Backing value of AllowNew; whether the add handler is actually subscribed is tracked
    /// separately in editHandler.
    /// </summary>
    private bool allownew = true;
    private MenuItem miImport;
    private MenuItem miImportSeparator;
    /// <summary>
    /// Database date, read once in the constructor; a tier whose DateBis is before it counts as
    /// expired, and one whose DateVon is after it counts as not yet valid.
    /// </summary>
    private DateTime date;
    private RabattCollection rabatte;

    /// <summary>
    /// Non-null exactly while lvStaffelpreise_ItemHinzufügen is subscribed to ItemHinzufügen
    /// through AllowNew, so AllowNew never subscribes it twice or unsubscribes it when it is not
    /// attached.
    /// </summary>
    private ListViewEditEventHandler editHandler;
    /// <summary>
    /// True until the constructor finishes; while it is true, AllowNew may subscribe even though
    /// the control has no parent form yet.
    /// </summary>
    public bool Initialisierung = true;
    /// <summary>
    /// Per-article unit data, keyed as in UpdateItem; created at the start of Maskenladen and set
    /// to null in its finally block, so any UpdateItem call outside a full reload queries the
    /// database.
    /// </summary>
    private SortedList<int, MengeEinheitDbCache> mengeEinheitDbCache;
    /// <summary>
    /// When set, new tiers in lvStaffelpreise_ItemHinzufügen take its currency.
    /// </summary>
    protected Lieferantenkatalog.Lieferantenkatalog lieferantenartikel;
    /// <summary>
    /// Optional document position; when it has a Beleg, rows show the value for that Beleg's price
    /// list, and an offer or inquiry tier whose PreisQuelle equals its BelegNummer is coloured
    /// light green.
    /// </summary>
    public IArtikelPosition pos;
    public Lieferant EmpfohlenerLieferant;
    /// <summary>
    /// Remembers the dialog's Erweitert state from one add or edit dialog to the next.
    /// </summary>
    private bool erweitert;
    public decimal DefaultFaktorMengeZuVKE = 1M;
    /// <summary>
    /// Unit text shown when no database query applies or the query returns no row.
    /// </summary>
    public string DefaultEinheit = "";
    /// <summary>
    /// When true, UpdateItem also reads the VKE-to-PPS factor fpFaktorVkZuPps and replaces a
    /// non-positive value with 1.
    /// </summary>
    protected bool FaktorLagerZuPPSermitteln;
    /// <summary>
    /// Hide-invalid-prices setting, loaded from the user settings in the constructor and toggled by
    /// the miInvRabatte menu item.
    /// </summary>
    private bool hideInvRabatt;
    public MenuItem miInvRabatte;
    /// <summary>
    /// Value given to a new tier whose Wert is still 0 before the add dialog opens.
    /// </summary>
    public decimal EmpfohlenerWert;

    private System.Windows.Forms.ImageList stateImageList;
    protected WindowsControlLibrary.SpecialControls.EditableListView lvStaffelpreise;
    protected System.Windows.Forms.ColumnHeader chBemerkungen;
    protected System.Windows.Forms.ColumnHeader chDateBis;
    protected System.Windows.Forms.ColumnHeader chDateVon;
    protected System.Windows.Forms.ColumnHeader chEinheit;
    protected System.Windows.Forms.ColumnHeader chPreisRabatt;
    protected System.Windows.Forms.ColumnHeader chArtikel;
    protected System.Windows.Forms.ColumnHeader chArtikelnummer;
    protected System.Windows.Forms.ColumnHeader chHersteller;
    protected System.Windows.Forms.ColumnHeader chKunde;
    protected System.Windows.Forms.ColumnHeader chLieferant;
    protected System.Windows.Forms.ColumnHeader chLieferzeit;
    protected System.Windows.Forms.ColumnHeader chMenge;
    protected System.Windows.Forms.ColumnHeader chPreisPro;
    protected System.Windows.Forms.ColumnHeader chPreisProVK;
    protected System.Windows.Forms.ColumnHeader chPreisQuelle;
    protected System.Windows.Forms.ColumnHeader chProjekt;
    protected System.Windows.Forms.ColumnHeader chQuellBelegTyp;
    protected System.Windows.Forms.ColumnHeader chZeichnungsnummer;
    private System.Windows.Forms.ColumnHeader chAngebot;

    public RabatteControl()
    {
      // Everything after InitializeComponent needs a current user; without one the constructor
      // returns, leaving the menus unbuilt, date unset, Initialisierung true and no add handler
      // attached.
      this.InitializeComponent();
      if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
        return;

      // Separator that stands before the import item; ContextMenu_Popup shows and hides both
      // together.
      this.miImportSeparator = ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Add("-");
      this.miImport = new MenuItem();
      this.miImport.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Staffeln importieren");
      this.miImport.Click += new System.EventHandler(this.miImport_Click);
      this.miImport.DefaultItem = true;
      // The setting is stored under the type of PreisfindungsControl with this key, so both share
      // it; true when nothing is stored yet.
      this.hideInvRabatt = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(typeof (PreisfindungsControl), "WaWi/Artikel/Ungueltige Preise ausblenden", true);
      // The toggle item is built here but not added to the menu; setting
      // UngueltigePreiseAnzeigenMöglich to true adds it.
      this.miInvRabatte = new MenuItem();
      this.miInvRabatte.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ungültige Preise ausblenden");
      this.miInvRabatte.Checked = this.hideInvRabatt;
      this.miInvRabatte.Click += new System.EventHandler(this.miInvRabattet_Click);
      ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Add(this.miImport);
      this.date = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
      // The customer-price view skips this column typing and the loading of the custom sort
      // column.
      if (!(this is Ansichten.VerkaufArtikelKundenpreiseControl))
      {
        WindowsControlLibrary.FenvitoColumnTypes[] columns;
        // The protected overload indexes every column without checking, which holds here because
        // all 19 designer columns exist right after InitializeComponent.
        this.GetFenvitoColumnTypes(out columns);
        this.lvStaffelpreise.SetColumnTypes(columns);
        this.lvStaffelpreise.Load_CustomSortColumn(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung);
      }
      ((Control) this.lvStaffelpreise).ContextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup);
      // Runs while Initialisierung is still true, so the missing parent form does not stop the add
      // handler from being subscribed.
      this.AllowNew = true;
      this.Initialisierung = false;
    }

    /// <summary>
    /// Raised with null arguments when the user toggles the hiding of invalid prices.
    /// </summary>
    public event EventHandler RabattSichtbarkeit;

    /// <summary>
    /// Re-raised from the list's SelectedIndexChanged with this control as the sender.
    /// </summary>
    public event EventHandler SelectedIndexChanged;

    public EditableListView LvStaffelpreise
    {
      get
      {
        return this.lvStaffelpreise;
      }
    }

    public Rabatt AusgewählterRabatt
    {
      get
      {
        // Only the first selected row counts; the result is null when nothing is selected or when
        // that row is the list's NeuItem placeholder.
        if (this.lvStaffelpreise.SelectedItems.Count != 0 && this.lvStaffelpreise.SelectedItems[0] != this.lvStaffelpreise.NeuItem)
          return this.lvStaffelpreise.SelectedItems[0].Tag as Rabatt;
        return null;
      }
    }

    public Rabatt[] AusgewählteRabatte
    {
      get
      {
        // Keeps the selection order and skips the NeuItem placeholder; the result is an empty
        // array when no real row is selected.
        List<Rabatt> objList = new List<Rabatt>();
        foreach (ListViewItem selectedItem in this.lvStaffelpreise.SelectedItems)
        {
          if (selectedItem != this.lvStaffelpreise.NeuItem)
            objList.Add(selectedItem.Tag as Rabatt);
        }
        return objList.ToArray();
      }
    }

    public virtual RabattCollection Rabatte
    {
      get
      {
        return this.rabatte;
      }
      set
      {
        // Without a current user the value is dropped, so the getter keeps the old collection and
        // the list is not reloaded.
        if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
          return;
        this.rabatte = value;
        // Every assignment rebuilds all rows, even when the same collection is assigned again.
        this.Maskenladen();
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AnzeigeFilter AnzeigeFilter
    {
      get
      {
        return this.anzeigeFilter;
      }
      set
      {
        // Only the header of the price column changes here; the rows follow the new filter on the
        // next Maskenladen.
        this.anzeigeFilter = value;
        // Each filter value maps to its own translated header; a value not listed gives an empty
        // header.
        this.chPreisRabatt.Text = value == AnzeigeFilter.Alle ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Preis/Rabatt") : (value == AnzeigeFilter.Festpreise ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Preis") : (value == AnzeigeFilter.Aufschläge ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Aufschlag") : (value == AnzeigeFilter.Rabatte ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Rabatte") : (value == AnzeigeFilter.RabatteUndAufschläge ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Rabatt/Aufschlag") : ""))));
      }
    }

    [DefaultValue(true)]
    public bool AllowNew
    {
      get
      {
        return this.allownew;
      }
      set
      {
        // The value is stored first, so the getter reports what was requested even when the
        // subscription below is skipped.
        this.allownew = value;
        // Returns early when there is no user, when the control has no parent form after
        // construction, or when the subscription already matches the value.
        if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || this.ParentForm == null && !this.Initialisierung || value && this.editHandler != null || !value && this.editHandler == null)
          return;
        if (value)
        {
          this.editHandler = new ListViewEditEventHandler(this.lvStaffelpreise_ItemHinzufügen);
          this.lvStaffelpreise.ItemHinzufügen += this.editHandler;
        }
        else
        {
          this.lvStaffelpreise.ItemHinzufügen -= this.editHandler;
          this.editHandler = null;
        }
      }
    }

    public bool Protected
    {
      get
      {
        return this.lvStaffelpreise.Protected;
      }
      set
      {
        // Only sub-items in the default or protected back colour are swapped; rows coloured red,
        // light gray or light green keep their colour.
        this.lvStaffelpreise.Protected = value;
        if (value)
        {
          foreach (ListViewItem listViewItem in this.lvStaffelpreise.Items)
          {
            foreach (ListViewItem.ListViewSubItem subItem in listViewItem.SubItems)
            {
              if (subItem.BackColor == WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor)
                subItem.BackColor = WindowsControlLibrary.Misc.FenvitoColors.ProtectedBackColor;
            }
          }
        }
        else
        {
          foreach (ListViewItem listViewItem in this.lvStaffelpreise.Items)
          {
            foreach (ListViewItem.ListViewSubItem subItem in listViewItem.SubItems)
            {
              if (subItem.BackColor == WindowsControlLibrary.Misc.FenvitoColors.ProtectedBackColor)
                subItem.BackColor = WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor;
            }
          }
        }
      }
    }

    [DefaultValue(false)]
    public bool ShowCheckBoxes
    {
      get
      {
        return this.lvStaffelpreise.CheckBoxes;
      }
      set
      {
        this.lvStaffelpreise.CheckBoxes = value;
      }
    }

    public bool StaffelImportierenMöglich
    {
      get
      {
        // The state is whether the item is in the context menu; the constructor adds it, so it
        // starts true whenever a user was present at construction.
        return ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Contains(this.miImport);
      }
      set
      {
        // Adding and removing do nothing when the menu already matches the value.
        if (value && !this.StaffelImportierenMöglich)
          ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Add(this.miImport);
        else
        {
          if (value || !this.StaffelImportierenMöglich)
            return;
          ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Remove(this.miImport);
        }
      }
    }

    public bool StaffelpreiseVorhanden
    {
      get
      {
        // The NeuItem placeholder does not count, so a list that holds only the placeholder
        // reports false.
        if (this.lvStaffelpreise.Items.Count == 0)
          return false;
        foreach (ListViewItem listViewItem in this.lvStaffelpreise.Items)
        {
          if (listViewItem != this.lvStaffelpreise.NeuItem)
            return true;
        }
        return false;
      }
    }

    public bool UngueltigePreiseAnzeigenMöglich
    {
      get
      {
        // Starts false, because the constructor never adds the toggle item to the menu.
        return ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Contains(this.miInvRabatte);
      }
      set
      {
        if (value && !this.UngueltigePreiseAnzeigenMöglich)
          ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Add(this.miInvRabatte);
        else
        {
          if (value || !this.UngueltigePreiseAnzeigenMöglich)
            return;
          ((Control) this.lvStaffelpreise).ContextMenu.MenuItems.Remove(this.miInvRabatte);
        }
      }
    }

    public bool UngueltigePreiseAusblenden
    {
      get
      {
        // Read by hosts of this control; Maskenladen itself does not filter rows on this flag.
        return this.hideInvRabatt;
      }
    }

    /// <summary>
    /// Die Spaltentypen der Staffelpreisliste in ZephirColumnTypes (für die Ansichten, die einzelne Spalten
    /// umtypen); eine entfernte Spalte (Index -1) wird übergangen.
    /// </summary>
        public WindowsControlLibrary.ZephirColumnTypes[] GetZephirColumnTypes()
        {
            // Slots that no line below sets keep the enum's default value.
            WindowsControlLibrary.ZephirColumnTypes[] types = new WindowsControlLibrary.ZephirColumnTypes[lvStaffelpreise.Columns.Count];
            if (chArtikel.Index >= 0) types[chArtikel.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chArtikelnummer.Index >= 0) types[chArtikelnummer.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chBemerkungen.Index >= 0) types[chBemerkungen.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chDateBis.Index >= 0) types[chDateBis.Index] = WindowsControlLibrary.ZephirColumnTypes.Date;
            if (chDateVon.Index >= 0) types[chDateVon.Index] = WindowsControlLibrary.ZephirColumnTypes.Date;
            if (chEinheit.Index >= 0) types[chEinheit.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chHersteller.Index >= 0) types[chHersteller.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chKunde.Index >= 0) types[chKunde.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chLieferant.Index >= 0) types[chLieferant.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chLieferzeit.Index >= 0) types[chLieferzeit.Index] = WindowsControlLibrary.ZephirColumnTypes.Text;
            if (chMenge.Index >= 0) types[chMenge.Index] = WindowsControlLibrary.ZephirColumnTypes.Float;
            if (chPreisPro.Index >= 0) types[chPreisPro.Index] = WindowsControlLibrary.ZephirColumnTypes.Float;
            if (chPreisProVK.Index >= 0) types[chPreisProVK.Index] = WindowsControlLibrary.ZephirColumnTypes.Float;
            if (chPreisQuelle.Index >= 0) types[chPreisQuelle.Index] = WindowsControlLibrary.ZephirColumnTypes.Integer;
            if (chPreisRabatt.Index >= 0) types[chPreisRabatt.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chProjekt.Index >= 0) types[chProjekt.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chQuellBelegTyp.Index >= 0) types[chQuellBelegTyp.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
            if (chZeichnungsnummer.Index >= 0) types[chZeichnungsnummer.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
         

            return types;
        }

    protected void GetZephirColumnTypes(out WindowsControlLibrary.ZephirColumnTypes[] columns)
    {
      // Returns the same array as the public method, delivered as an out parameter.
      columns = this.GetZephirColumnTypes();
    }

    protected void GetFenvitoColumnTypes(out WindowsControlLibrary.FenvitoColumnTypes[] columns)
    {
      // Writes to each column index directly, so every listed column must still be in the list;
      // the public overload below skips removed columns.
      columns = new WindowsControlLibrary.FenvitoColumnTypes[this.lvStaffelpreise.Columns.Count];
      columns[this.chArtikel.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chArtikelnummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chZeichnungsnummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chMenge.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimal;
      columns[this.chPreisPro.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chPreisRabatt.Index] = WindowsControlLibrary.FenvitoColumnTypes.Currency;
      columns[this.chPreisProVK.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chLieferzeit.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chBemerkungen.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chDateVon.Index] = WindowsControlLibrary.FenvitoColumnTypes.Date;
      columns[this.chDateBis.Index] = WindowsControlLibrary.FenvitoColumnTypes.Date;
      columns[this.chPreisQuelle.Index] = WindowsControlLibrary.FenvitoColumnTypes.Number;
      columns[this.chQuellBelegTyp.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chKunde.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chLieferant.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chHersteller.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chProjekt.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chEinheit.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      columns[this.chAngebot.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
    }

    private void CheckParam()
    {
      // Guard for the edit handlers: the collection must be assigned through Rabatte before the
      // list can be edited.
      if (this.rabatte != null)
        return;
      throw new DatabaseLibrary.Base.FenvitoIllegalOperationException(Sprachtools.Translate("Initialisieren Sie erst das Control indem Sie den Rabattparameter z.B. Artikel Kunde oder Projekt zuweisen"));
    }

    public void CreateAndAddItem(Rabatt R)
    {
      // Appends the row at the end; no sorting or filtering is applied.
      this.lvStaffelpreise.Items.Add(this.CreateItem(R));
    }

    private ListViewItem CreateItem(Rabatt R)
    {
      // One empty string per column, so UpdateItem can address any sub-item by its column index.
      ListViewItem LVI = new ListViewItem(new string[this.lvStaffelpreise.Columns.Count]);
      // Without this, the item's own style would override the back colours set on each sub-item.
      LVI.UseItemStyleForSubItems = false;
      LVI.Tag = R;
      this.UpdateItem(LVI);
      return LVI;
    }

    public void Empty()
    {
      // Bypasses the Rabatte setter, so clearing also works when there is no current user.
      this.rabatte = null;
      this.Maskenladen();
    }

    protected virtual RabattDialogBase GetRabattDialog(Rabatt Rabatt)
    {
      // The add and edit handlers read properties of the returned dialog, so subclasses that allow
      // editing must override this and return one.
      return null;
    }

    public WindowsControlLibrary.FenvitoColumnTypes[] GetFenvitoColumnTypes()
    {
      // Builds column types by index; a removed column (Index -1) is skipped and its slot keeps
      // the enum's default value.
      WindowsControlLibrary.FenvitoColumnTypes[] fenvitoColumnTypesArray = new WindowsControlLibrary.FenvitoColumnTypes[this.lvStaffelpreise.Columns.Count];
      if (this.chArtikel.Index >= 0)
        fenvitoColumnTypesArray[this.chArtikel.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chArtikelnummer.Index >= 0)
        fenvitoColumnTypesArray[this.chArtikelnummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chBemerkungen.Index >= 0)
        fenvitoColumnTypesArray[this.chBemerkungen.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chDateBis.Index >= 0)
        fenvitoColumnTypesArray[this.chDateBis.Index] = WindowsControlLibrary.FenvitoColumnTypes.Date;
      if (this.chDateVon.Index >= 0)
        fenvitoColumnTypesArray[this.chDateVon.Index] = WindowsControlLibrary.FenvitoColumnTypes.Date;
      if (this.chEinheit.Index >= 0)
        fenvitoColumnTypesArray[this.chEinheit.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chHersteller.Index >= 0)
        fenvitoColumnTypesArray[this.chHersteller.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chKunde.Index >= 0)
        fenvitoColumnTypesArray[this.chKunde.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chLieferant.Index >= 0)
        fenvitoColumnTypesArray[this.chLieferant.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chLieferzeit.Index >= 0)
        fenvitoColumnTypesArray[this.chLieferzeit.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chMenge.Index >= 0)
        fenvitoColumnTypesArray[this.chMenge.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimal;
      if (this.chPreisPro.Index >= 0)
        fenvitoColumnTypesArray[this.chPreisPro.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chPreisProVK.Index >= 0)
        fenvitoColumnTypesArray[this.chPreisProVK.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chPreisQuelle.Index >= 0)
        fenvitoColumnTypesArray[this.chPreisQuelle.Index] = WindowsControlLibrary.FenvitoColumnTypes.Number;
      if (this.chPreisRabatt.Index >= 0)
        fenvitoColumnTypesArray[this.chPreisRabatt.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chProjekt.Index >= 0)
        fenvitoColumnTypesArray[this.chProjekt.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chQuellBelegTyp.Index >= 0)
        fenvitoColumnTypesArray[this.chQuellBelegTyp.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chZeichnungsnummer.Index >= 0)
        fenvitoColumnTypesArray[this.chZeichnungsnummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      if (this.chAngebot.Index >= 0)
        fenvitoColumnTypesArray[this.chAngebot.Index] = WindowsControlLibrary.FenvitoColumnTypes.String;
      return fenvitoColumnTypesArray;
    }

    protected void ListViewItemBackColor(ListViewItem LVI, Color BackColor)
    {
      // Once any row is given red, light gray or light green, the list's own row colouring is
      // switched off, and nothing in this class turns it back on.
      if (this.lvStaffelpreise.EnableColorListView && (BackColor.Equals(Color.Red) || BackColor.Equals(Color.LightGray) || BackColor.Equals(Color.LightGreen)))
        this.lvStaffelpreise.EnableColorListView = false;
      foreach (ListViewItem.ListViewSubItem subItem in LVI.SubItems)
        subItem.BackColor = BackColor;
    }

    protected virtual void Maskenladen()
    {
      // The rows are cleared first, so a null collection leaves an empty list.
      this.lvStaffelpreise.Empty();
      if (this.rabatte == null)
        return;
      // Currency caching is forced on for the reload and restored in finally, even when building a
      // row throws.
      bool cacheDataFromDbCurrency = Währung.CacheDataFromDB_Währung;
      Währung.CacheDataFromDB_Währung = true;
      // Stays -1 without a document; it is used to match offer and inquiry tiers to the current
      // document.
      long belegNummer = -1;
      if (this.pos != null && this.pos.Beleg != null)
        belegNummer = this.pos.Beleg.BelegNummer;
      try
      {
        List<ListViewItem> listViewItemList = new List<ListViewItem>();
        // A fresh cache for this reload, so rows for the same article query the unit data only
        // once.
        this.mengeEinheitDbCache = new SortedList<int, MengeEinheitDbCache>();
        foreach (Rabatt rabatt in this.rabatte.Rabatte)
        {
          if (this.RabattAnzeigen(rabatt))
          {
            // A tier whose supplier is not loaded yet but has the collection's default supplier ID
            // gets the default supplier object.
            if (!rabatt.IstLieferantGeladen && rabatt.LieferantID == this.rabatte.DefaultWerte.LieferantID)
              rabatt.Lieferant = this.rabatte.DefaultWerte.Lieferant;
            if (this.pos != null && this.pos.Beleg != null)
              rabatt.Wert = rabatt.Preisliste[this.pos.Beleg.PreisListe];
            ListViewItem listViewItem = this.CreateItem(rabatt);
            // Same colour rules as in UpdateItem, applied again after CreateItem: expired gives
            // red, then blocked for calculation gives light gray, then not yet valid gives the
            // default colour, then a tier from the current offer or inquiry gives light green,
            // else the default colour. A tier that is both expired and blocked is red.
            Color backColor;
            if (rabatt.DateBis != null && rabatt.DateBis.Date < this.date)
              backColor = Color.Red;
            else if (rabatt.KalkulationSperre)
              backColor = Color.LightGray;
            else if (rabatt.DateVon != null && rabatt.DateVon.Date > this.date)
            {
              backColor = this.Protected ? WindowsControlLibrary.Misc.FenvitoColors.ProtectedBackColor : WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor;
            }
            else
            {
              BelegTyp belegTyp = rabatt.QuellBelegTyp;
              // Example: with document number 1200, an offer tier whose PreisQuelle is 1200 is
              // coloured light green; without a document, belegNummer -1 matches only a
              // PreisQuelle of -1.
              if ((belegTyp == BelegTyp.Angebot || belegTyp == BelegTyp.Anfrage) && belegNummer == rabatt.PreisQuelle)
              {
                backColor = Color.LightGreen;
              }
              else
              {
                backColor = this.Protected ? WindowsControlLibrary.Misc.FenvitoColors.ProtectedBackColor : WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor;
              }
            }
            this.ListViewItemBackColor(listViewItem, backColor);
            listViewItemList.Add(listViewItem);
          }
        }
        // All rows are added in one call and then sorted on the quantity column.
        this.lvStaffelpreise.Items.AddRange(listViewItemList.ToArray());
        this.lvStaffelpreise.SortBy(this.chMenge, true);
        // After sorting, if the list holds only the placeholder followed by a single tier, that
        // tier is checked.
        if (this.lvStaffelpreise.Items.Count == 2 && this.lvStaffelpreise.Items[0] == this.lvStaffelpreise.NeuItem)
          this.lvStaffelpreise.Items[1].Checked = true;
      }
      finally
      {
        Währung.CacheDataFromDB_Währung = cacheDataFromDbCurrency;
        // Dropping the cache makes later UpdateItem calls from the dialogs read fresh database
        // values.
        this.mengeEinheitDbCache = null;
      }
    }

    private bool RabattAnzeigen(Rabatt Rabatt)
    {
      // Alle shows every tier; Festpreise shows only the two fixed-price types; Rabatte and
      // RabatteUndAufschläge show RabattAbMenge and AufschlagProzentBisMenge; Aufschläge and
      // RabatteUndAufschläge show NachlassFestAbMenge and AufschlagFestBisMenge; every other
      // combination is hidden.
      if (this.AnzeigeFilter == AnzeigeFilter.Alle)
        return true;
      if (this.AnzeigeFilter == AnzeigeFilter.Festpreise)
        return Rabatt.RabattTyp == RabattTyp.FestpreisAbMenge || Rabatt.RabattTyp == RabattTyp.FestpreisBisMenge;
      if ((this.AnzeigeFilter == AnzeigeFilter.RabatteUndAufschläge || this.AnzeigeFilter == AnzeigeFilter.Rabatte) && (Rabatt.RabattTyp == RabattTyp.RabattAbMenge || Rabatt.RabattTyp == RabattTyp.AufschlagProzentBisMenge))
        return true;
      return (this.AnzeigeFilter == AnzeigeFilter.RabatteUndAufschläge || this.AnzeigeFilter == AnzeigeFilter.Aufschläge) && (Rabatt.RabattTyp == RabattTyp.NachlassFestAbMenge || Rabatt.RabattTyp == RabattTyp.AufschlagFestBisMenge);
    }

    protected virtual void UpdateItem(ListViewItem LVI)
    {
      // Stays null when no query applies; that null ends up in the Tag of the PreisProVK sub-item.
      MengeEinheitDbCache menge_einheit_db_cache = null;
      Rabatt tag = LVI.Tag as Rabatt;
      // The quantity text is formatted by tier type, while the raw decimal goes into the
      // sub-item's Tag.
      LVI.SubItems[this.chMenge.Index].Text = Rabatt.MengeFormat(tag.Menge, tag.RabattTyp);
      LVI.SubItems[this.chMenge.Index].Tag = tag.Menge;
      LVI.SubItems[this.chDateBis.Index].Text = tag.DateBis == null ? null : tag.DateBis.Date.ToShortDateString();
      LVI.SubItems[this.chBemerkungen.Index].Text = tag.Bemerkung != null ? tag.Bemerkung : "";
      LVI.SubItems[this.chPreisQuelle.Index].Text = tag.PreisQuelle.ToString();
      LVI.SubItems[this.chAngebot.Index].Text = tag.AngebotNr;
      long belegNummer = -1;
      if (this.pos != null && this.pos.Beleg != null)
        belegNummer = this.pos.Beleg.BelegNummer;
      Color backColor;
      // Same precedence as in Maskenladen: expired, then blocked, then not yet valid, then a
      // matching offer or inquiry, then the default colour.
      if (tag.DateBis != null && tag.DateBis.Date < this.date)
      {
        backColor = Color.Red;
      }
      else if (tag.KalkulationSperre)
      {
        backColor = Color.LightGray;
      }
      else if (tag.DateVon != null && tag.DateVon.Date > this.date)
      {
        backColor = this.Protected ? WindowsControlLibrary.Misc.FenvitoColors.ProtectedBackColor : WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor;
      }
      else
      {
        BelegTyp quellBelegTyp = tag.QuellBelegTyp;
        if ((quellBelegTyp == BelegTyp.Angebot || quellBelegTyp == BelegTyp.Anfrage) && belegNummer == tag.PreisQuelle)
        {
          backColor = Color.LightGreen;
        }
        else
        {
          backColor = this.Protected ? WindowsControlLibrary.Misc.FenvitoColors.ProtectedBackColor : WindowsControlLibrary.Misc.FenvitoColors.DefaultBackColor;
        }
      }
      this.ListViewItemBackColor(LVI, backColor);
      LVI.SubItems[this.chPreisRabatt.Index].Text = Rabatt.WertFormat(tag.Wert, tag.RabattTyp, tag.WährungID, tag.NKSVerkauf, tag.NKSEinkauf);
      // All factors default to 1, so without unit data the price per sales unit equals the tier's
      // value.
      int key = 0;
      string cmd = "";
      decimal preisPro = 1M;
      decimal faktorZuVke = 1M;
      decimal faktorVkeZuPps = 1M;
      bool bfaktorVkZuEk = false;
      ISOcode bidLanguage = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
      string sSelect = "";
      string sFrom = "";
      // Adds fpFaktorVkZuPps to the select list; for a catalogue article in purchasing it also
      // adds the joins to varianten and basisartikel and turns a missing factor into 1, otherwise
      // it reads the column from the basisartikel alias b of the article queries.
      if (this.FaktorLagerZuPPSermitteln)
      {
        if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(tag.KatalogartikelID) && tag.WaWiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
        {
          sSelect = ",IF (b.fpFaktorVkZuPps IS NULL,1,fpFaktorVkZuPps) AS fpFaktorVkZuPps";
          sFrom = " LEFT JOIN varianten v ON l.VariantenID=v.VariantenID LEFT JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID";
        }
        else
          sSelect = ",b.fpfaktorvkzupps";
      }
      // A valid catalogue article takes precedence over ArtikelID; purchasing reads the supplier
      // article's purchase factor and unit, while sales reads the base article's sales unit with
      // factor 1.
      if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(tag.KatalogartikelID))
      {
        if (tag.WaWiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
        {
          cmd = "SELECT f.fpEKMenge AS fpMenge,IFNULL(ELT(l.eEkEinheitModus,e.aEinheitenzeichen,e.aBez,e.aBezeichnungMZ),e.aEinheitenzeichen) AS eh,f.fpFaktorEkZuVk AS fak,f.bFaktorVkZuEk AS bFakVkZuEk" + sSelect + " FROM lieferantenartikelstamm l JOIN einkauffaktor f ON f.EKFaktorID=l.EKFaktorID AND l.LieferantenArtikelstammID=" + tag.KatalogartikelID.ToString() + " JOIN ppseinheit e ON f.EkEinheitID=e.EinheitID" + sFrom;
          // Turns catalogue IDs into keys that differ from positive article IDs: KatalogartikelID
          // 5 gives key -4, while ArtikelID 5 gives key 5.
          key = 1 - tag.KatalogartikelID;
        }
        else if (tag.WaWiBereich == FiBuModul.Base.WaWiBereich.Verkauf && tag.ArtikelID > 1)
        {
          // Only reached when ArtikelID is above 1; otherwise cmd stays empty and DefaultEinheit
          // is shown.
          cmd = "SELECT b.fpVKMenge AS fpMenge,IFNULL(ELT(b.eEkEinheitModus,e.aEinheitenzeichen,e.aBez,e.aBezeichnungMZ),e.aEinheitenzeichen) AS eh,1 AS fak,0 AS bFakVkZuEk" + sSelect + " FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.VariantenID=" + tag.ArtikelID.ToString() + " JOIN ppseinheit e ON b.VkEinheitID=e.EinheitID";
          key = tag.ArtikelID;
        }
      }
      else if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(tag.ArtikelID))
      {
        if (tag.WaWiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
        {
          cmd = "SELECT f.fpEKMenge AS fpMenge,ELT(b.eEkEinheitModus,e.aEinheitenzeichen,e.aBez,e.aBezeichnungMZ) AS eh,f.fpFaktorEkZuVk AS fak,f.bFaktorVkZuEk AS bFakVkZuEk" + sSelect + " FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.VariantenID=" + tag.ArtikelID.ToString() + " JOIN einkauffaktor f ON f.EKFaktorID=b.EKFaktorID JOIN ppseinheit e ON f.EkEinheitID=e.EinheitID";
          key = tag.ArtikelID;
        }
        else if (tag.WaWiBereich == FiBuModul.Base.WaWiBereich.Verkauf)
        {
          cmd = "SELECT b.fpVKMenge AS fpMenge,IFNULL(ELT(b.eEkEinheitModus,e.aEinheitenzeichen,e.aBez,e.aBezeichnungMZ),e.aEinheitenzeichen) AS eh,1 AS fak,0 AS bFakVkZuEk" + sSelect + " FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.VariantenID=" + tag.ArtikelID.ToString() + " JOIN ppseinheit e ON b.VkEinheitID=e.EinheitID";
          key = tag.ArtikelID;
        }
      }
      // cmd is empty when neither ID is valid or the area matched no branch; then no query runs
      // and DefaultEinheit is shown.
      if (cmd != "")
      {
        // A cache hit is only possible during Maskenladen, because the cache is null at all other
        // times.
        if (this.mengeEinheitDbCache != null && this.mengeEinheitDbCache.TryGetValue(key, out menge_einheit_db_cache))
        {
          faktorVkeZuPps = menge_einheit_db_cache.faktorVKEzuPPS;
          faktorZuVke = menge_einheit_db_cache.faktorZuVKE;
          bfaktorVkZuEk = menge_einheit_db_cache.bfaktorVkZuEk;
          preisPro = menge_einheit_db_cache.preisPro;
          LVI.SubItems[this.chEinheit.Index].Text = menge_einheit_db_cache.einheit;
        }
        else
        {
          // Only the first row is read; when there is no row, the factors keep their defaults and
          // DefaultEinheit is shown.
          using (DatabaseLibrary.DataReaderEx resultReaderEx = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(cmd))
          {
            if (resultReaderEx.Read())
            {
              // Normalises the factor: a non-positive value becomes 1, and when bFakVkZuEk is set
              // the value is inverted, so 4 becomes 0.25.
              faktorZuVke = resultReaderEx.GetNullsafeDecimal("fak");
              bfaktorVkZuEk = resultReaderEx.GetBoolean("bFakVkZuEk");
              if (faktorZuVke <= 0M)
                faktorZuVke = 1M;
              else if (bfaktorVkZuEk)
                faktorZuVke = 1M / faktorZuVke;
              // The quantity the price refers to; a non-positive value becomes 1, so the divisor
              // below is never zero from this value.
              preisPro = resultReaderEx.GetNullsafeDecimal("fpMenge");
              if (preisPro <= 0M)
                preisPro = 1M;
              if (this.FaktorLagerZuPPSermitteln)
              {
                faktorVkeZuPps = resultReaderEx.GetNullsafeDecimal("fpFaktorVkZuPps");
                if (faktorVkeZuPps <= 0M)
                  faktorVkeZuPps = 1M;
              }
              // The unit column holds JSON, and ZJson picks the text for the user's language.
              LVI.SubItems[this.chEinheit.Index].Text = new DatabaseLibrary.JSON.ZJson(bidLanguage, resultReaderEx.GetString("eh")).GetString();
            }
            else
              LVI.SubItems[this.chEinheit.Index].Text = this.DefaultEinheit;
            // The result is cached even when no row was found, with the default factors and
            // DefaultEinheit.
            menge_einheit_db_cache = new MengeEinheitDbCache();
            menge_einheit_db_cache.faktorVKEzuPPS = faktorVkeZuPps;
            menge_einheit_db_cache.faktorZuVKE = faktorZuVke;
            menge_einheit_db_cache.bfaktorVkZuEk = bfaktorVkZuEk;
            menge_einheit_db_cache.preisPro = preisPro;
            menge_einheit_db_cache.einheit = LVI.SubItems[this.chEinheit.Index].Text;
            if (this.mengeEinheitDbCache != null)
              this.mengeEinheitDbCache.Add(key, menge_einheit_db_cache);
          }
        }
      }
      else
        LVI.SubItems[this.chEinheit.Index].Text = this.DefaultEinheit;
      // Shows the quantity the price refers to, for example "x 100".
      LVI.SubItems[this.chPreisPro.Index].Text = "x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(preisPro);
      // Fixed prices are converted to a price per sales unit; RabattAbMenge shows "Rabatt",
      // NachlassFestAbMenge shows "Nachlass", and every other type shows "Zuschlag".
      if (tag.RabattTyp == RabattTyp.FestpreisAbMenge || tag.RabattTyp == RabattTyp.FestpreisBisMenge)
      {
        // Price per sales unit = price / (factor × price quantity); for example, 50 with factor
        // 0.25 and quantity 100 gives 50 / 25 = 2. With a document the price list entry is used,
        // otherwise Wert.
        if (this.pos != null && this.pos.Beleg != null)
          LVI.SubItems[this.chPreisProVK.Index].Text = Rabatt.WertFormat(tag.Preisliste[this.pos.Beleg.PreisListe] / (faktorZuVke * preisPro), tag.RabattTyp, tag.WährungID, tag.NKSVerkauf, tag.NKSEinkauf);
        else
          LVI.SubItems[this.chPreisProVK.Index].Text = Rabatt.WertFormat(tag.Wert / (faktorZuVke * preisPro), tag.RabattTyp, tag.WährungID, tag.NKSVerkauf, tag.NKSEinkauf);
      }
      else if (tag.RabattTyp == RabattTyp.RabattAbMenge)
        LVI.SubItems[this.chPreisProVK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Rabatt");
      else if (tag.RabattTyp == RabattTyp.NachlassFestAbMenge)
        LVI.SubItems[this.chPreisProVK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachlass");
      else
        LVI.SubItems[this.chPreisProVK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zuschlag");
      // Keeps the unit data with the row; it is null when no query applied.
      LVI.SubItems[this.chPreisProVK.Index].Tag = menge_einheit_db_cache;
      // Missing dates show an empty string, which replaces the null written earlier for DateBis.
      LVI.SubItems[this.chDateVon.Index].Text = tag.DateVon == null ? "" : tag.DateVon.Date.ToShortDateString();
      LVI.SubItems[this.chDateBis.Index].Text = tag.DateBis == null ? "" : tag.DateBis.Date.ToShortDateString();
      LVI.SubItems[this.chBemerkungen.Index].Text = tag.Bemerkung;
      // Columns whose SpaltenGeschützt entry is non-zero keep their existing text from here on.
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chPreisQuelle.Index] == 0)
        LVI.SubItems[this.chPreisQuelle.Index].Text = tag.PreisQuelle == 0L || tag.PreisQuelle == -1L || tag.PreisQuelle == 0L ? "" : tag.PreisQuelle.ToString();
      // The placeholder types None, NichtDefiniert and Undefiniert show an empty cell; every other
      // type shows its translated type name.
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chQuellBelegTyp.Index] == 0)
        LVI.SubItems[this.chQuellBelegTyp.Index].Text = tag.QuellBelegTyp != BelegTyp.None && tag.QuellBelegTyp != BelegTyp.NichtDefiniert && tag.QuellBelegTyp != BelegTyp.Undefiniert ? (LVI.SubItems[this.chQuellBelegTyp.Index].Text = Sprachtools.TranslateVar(tag.QuellBelegTyp.TypName())) : "";
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chZeichnungsnummer.Index] == 0)
        LVI.SubItems[this.chZeichnungsnummer.Index].Text = tag.Zeichnungsnummer;
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chArtikelnummer.Index] == 0)
        LVI.SubItems[this.chArtikelnummer.Index].Text = tag.Artikelnummer;
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chLieferzeit.Index] == 0)
        LVI.SubItems[this.chLieferzeit.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(tag.Lieferzeit.Wert);
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chLieferant.Index] == 0)
        LVI.SubItems[this.chLieferant.Index].Text = tag.Lieferantenbezeichnung;
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chHersteller.Index] == 0)
        LVI.SubItems[this.chHersteller.Index].Text = tag.Herstellerbezeichnung;
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chArtikel.Index] == 0)
      {
        string bezeichnung = tag.Artikelbezeichnung;
        // Without an article name, the row falls back to the full path of the article group.
        if (string.IsNullOrEmpty(bezeichnung) && tag.Artikelgruppe != null && !string.IsNullOrEmpty(tag.Artikelgruppe.FullPath))
          bezeichnung = tag.Artikelgruppe.FullPath;
        LVI.SubItems[this.chArtikel.Index].Text = bezeichnung;
      }
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chProjekt.Index] == 0)
        LVI.SubItems[this.chProjekt.Index].Text = tag.Projekt == null ? "" : tag.Projekt.Bezeichnung;
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chKunde.Index] == 0)
        LVI.SubItems[this.chKunde.Index].Text = tag.Kundenbezeichnung;
      // Like the columns above, Angebot is rewritten only when its column is not protected.
      if (this.lvStaffelpreise.SpaltenGeschützt[this.chAngebot.Index] != 0)
        return;
      LVI.SubItems[this.chAngebot.Index].Text = tag.AngebotNr;
    }

    public virtual void ContextMenu_Popup(object sender, EventArgs e)
    {
      // The import item and its separator are shown only while the NeuItem placeholder is in the
      // list, that is while its Index is not -1.
      bool flag = this.lvStaffelpreise.NeuItem.Index != -1;
      this.miImport.Visible = flag;
      // lit only where its handler imports (the list's own Neu: not protected)
      this.miImport.Enabled = this.lvStaffelpreise.CanExecuteCommand("Neu");
      this.miImportSeparator.Visible = flag;
    }

    private void lvStaffelpreise_ItemBearbeiten(object sender, ListViewEditEventArgs e)
    {
      // Throws when no collection has been assigned.
      this.CheckParam();
      DialogResult dialogResult;
      // Edits the selected row, and after OK moves on to the next row; the loop ends on any other
      // result or when there is no next row.
      do
      {
        if (this.lvStaffelpreise.SelectedItems.Count == 0)
          return;
        Rabatt id = null;
        ListViewItem listViewItem = this.lvStaffelpreise.SelectedItems[0];
        // When the event carries a Tag, a new Rabatt is built from it and replaces the row's Tag,
        // and that new tier is edited and saved.
        if (e.Tag == null)
        {
          id = listViewItem.Tag as Rabatt;
        }
        else
        {
          id = new Rabatt(e.Tag as Rabatt);
          listViewItem.Tag = id;
        }
        // The cast works only in the FremdleistungsArtikelStaffelpreiseControl subclass; in any
        // other class it throws, the catch swallows it and artikel stays null.
        Artikelstamm.Artikel artikel = null;
        try
        {
          artikel = ((Artikel.Rabatte.Ansichten.FremdleistungsArtikelStaffelpreiseControl) this).FLArtikel;
        }
        catch
        {
        }
        if (id.Artikel == null && artikel != null)
          id.Artikel = artikel;
        using (RabattDialogBase rabattDialog = this.GetRabattDialog(id))
        {
          // Erweitert is carried over from the previous dialog.
          rabattDialog.Erweitert = this.erweitert;
          if (rabattDialog is RabattDialog)
          {
            ((RabattDialog) rabattDialog).SetGültigBis(id.DateBis);
            ((RabattDialog) rabattDialog).SetGültigVon(id.DateVon);
            ((RabattDialog) rabattDialog).SetAngebotNummer(id.AngebotNr);
          }
          dialogResult = rabattDialog.ShowDialog(this);
          if (dialogResult == DialogResult.OK)
          {
            // The tier is saved before the row is refreshed, so the row shows the saved values.
            id.Save();
            this.erweitert = rabattDialog.Erweitert;
            this.UpdateItem(listViewItem);
            // When SelectNextItem returns false, editing stops after the last row.
            if (!this.lvStaffelpreise.SelectNextItem())
              break;
          }
        }
      }
      while (dialogResult == DialogResult.OK);
      // Only a cancelled dialog removes a row with the text "<Copy>", and only the first such row
      // found.
      if (dialogResult != DialogResult.Cancel)
        return;
      foreach (ListViewItem kopieItem in this.lvStaffelpreise.Items)
      {
        if (kopieItem.Text == "<Copy>")
        {
          this.lvStaffelpreise.Items.Remove(kopieItem);
          break;
        }
      }
    }

    private void lvStaffelpreise_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
      this.CheckParam();
      Rabatt id = null;
      DialogResult dialogResult;
      do
      {
        // The first pass starts a fresh tier from the collection; later passes build on the tier
        // entered last, so consecutive entries start from the previous values.
        Rabatt Rabatt = id == null ? new Rabatt(this.rabatte) : new Rabatt(this.rabatte, id);
        if (this.lieferantenartikel != null)
          Rabatt.WährungID = this.lieferantenartikel.Währung.ID;
        // Every new tier starts at quantity 1.
        Rabatt.Menge = 1M;
        // The supplier is cleared unless the previous tier had one, this is the catalogue-article
        // view, or the tier belongs to purchasing.
        if ((id == null || id.Lieferant == null) && (!(this is Artikel.Rabatte.Ansichten.EinkaufKatalogartikelStaffelpreiseControl) && Rabatt.WaWiBereich != FiBuModul.Base.WaWiBereich.Einkauf))
          Rabatt.Lieferant = null;
        if (Rabatt.Wert == 0M)
          Rabatt.Wert = this.EmpfohlenerWert;
        Artikelstamm.Artikel artikel = null;
        try
        {
          // Same cast as in the edit handler: it succeeds only in the
          // FremdleistungsArtikelStaffelpreiseControl subclass, and otherwise artikel stays null.
          artikel = ((Artikel.Rabatte.Ansichten.FremdleistungsArtikelStaffelpreiseControl) this).FLArtikel;
        }
        catch
        {
        }
        if (Rabatt.Artikel == null && artikel != null)
        {
          Rabatt.Artikel = artikel;
          Rabatt.Artikelbezeichnung = Rabatt.Artikel.Bezeichnung;
        }
        try
        {
          using (RabattDialogBase RabattDialog = this.GetRabattDialog(Rabatt))
          {
            // The Fremdleistung dialog marks the tier as Technologiespezifisch.
            if (RabattDialog is Ansichten.FremdleistungsArtikelStaffelpreiseDialog)
              Rabatt.Technologiespezifisch = true;
            // Supplier dialogs preset the remark to supplier-specific and other position dialogs
            // to customer-specific; both the dialog and the tier receive the text.
            if (RabattDialog.IsLieferant)
            {
              ((Ansichten.PositionsStaffelpreiseDialog) RabattDialog).Bemerkung = Sprachtools.Translate("Lieferantenspezifischer Staffelpreis");
              Rabatt.Bemerkung = Sprachtools.Translate("Lieferantenspezifischer Staffelpreis");
            }
            else if (RabattDialog is Ansichten.PositionsStaffelpreiseDialog)
            {
              ((Ansichten.PositionsStaffelpreiseDialog) RabattDialog).Bemerkung = Sprachtools.Translate("Kundenspezifischer Staffelpreis");
              Rabatt.Bemerkung = Sprachtools.Translate("Kundenspezifischer Staffelpreis");
            }
            Ansichten.PositionsStaffelpreiseDialog staffelpreiseDialog = RabattDialog as Ansichten.PositionsStaffelpreiseDialog;
            // Dialogs for sales documents with StaffelnOhneAblaufdatum start without an end date.
            if (staffelpreiseDialog != null && RabattDialog.StaffelnOhneAblaufdatum && BelegTypen.IsVerkaufbeleg(RabattDialog.BelegTyp))
              staffelpreiseDialog.SetGültigBis(null);
            RabattDialog.Erweitert = this.erweitert;
            dialogResult = RabattDialog.ShowDialog(this);
            // The source document and its type are taken from the dialog even when the dialog was
            // cancelled.
            Rabatt.PreisQuelle = RabattDialog.BelegNummer;
            Rabatt.QuellBelegTyp = RabattDialog.BelegTyp;
            this.erweitert = RabattDialog.Erweitert;
            if (dialogResult == DialogResult.OK)
            {
              // Only confirmed tiers are saved and added as a row, appended at the end without
              // sorting.
              Rabatt.Save();
              ListViewItem LVI = this.CreateItem(Rabatt);
              this.lvStaffelpreise.Items.Add(LVI);
            }
            id = Rabatt;
          }
        }
        catch (System.Exception ex)
        {
          // Any exception is shown to the user and ends the add loop.
          MessageBox.Show(this, ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          dialogResult = DialogResult.Cancel;
        }
      }
      while (dialogResult == DialogResult.OK);
    }

    private void lvStaffelpreise_ItemLöschen(object sender, ListViewEditEventArgs e)
    {
      this.CheckParam();
      if (this.lvStaffelpreise.SelectedItems.Count > 1)
      {
        if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diese Rabatte wirklich löschen möchten?"), Sprachtools.Translate("Rabatte Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
        {
          // The selection is copied first because DeleteItem changes SelectedItems while the loop
          // runs.
          foreach (ListViewItem selectedItem in new System.Collections.ArrayList((System.Collections.ICollection) this.lvStaffelpreise.SelectedItems))
          {
            Rabatt tag = (Rabatt) selectedItem.Tag;
            tag.Delete();
            this.lvStaffelpreise.DeleteItem(tag);
          }
        }
        // e.Fertig is set on the multi-row path even when the user cancels the confirmation.
        e.Fertig = true;
      }
      else
      {
        // For a single row, the row comes from the event rather than from the selection.
        Rabatt tag = (Rabatt) e.Item.Tag;
        if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diesen Rabatt wirklich löschen möchten?"), Sprachtools.Translate("Rabatt Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
          return;
        // The tier is deleted from the database before its row is removed.
        tag.Delete();
        this.lvStaffelpreise.DeleteItem(tag);
      }
    }

    private void lvStaffelpreise_RequestToolTip(object sender, WindowsControlLibrary.RequestToolTipEventArgs e)
    {
      ListViewItem item = e.Item;
      if (item == null)
        return;
      Rabatt tag = (Rabatt) item.Tag;
      // Only expired tiers get a tooltip; rows without a Rabatt get none.
      if (tag == null || !(tag.DateBis != null) || !(tag.DateBis.Date < this.date))
        return;
      e.SetToolTip(Sprachtools.Translate("Dieser Rabatt ist abgelaufen."));
    }

    private void lvStaffelpreise_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.SelectedIndexChanged != null)
        this.SelectedIndexChanged(this, EventArgs.Empty);
    }

    private void lvStaffelpreise_UserSettingsLoading(object sender, EventArgs e)
    {
      // The list's name is derived from this control's Name, so a control named "PreiseControl"
      // gives "PreiseControlListView".
      this.lvStaffelpreise.Name = this.Name + "ListView";
    }

    private void miImport_Click(object sender, EventArgs e)
    {
      // The import stores new tiers at once: only where the list's own Neu may (not protected).
      if (!this.lvStaffelpreise.CanExecuteCommand("Neu"))
        return;
      // Opens the tier definition form with the current user, true and an empty string.
      using (Staffeldefinitionen.StaffeldefinitionenFormular staffeldefinitionenFormular = new Staffeldefinitionen.StaffeldefinitionenFormular(WindowsControlLibrary.Benutzerverwaltung.User.Current, true, ""))
      {
        if (staffeldefinitionenFormular.ShowDialog(this) != DialogResult.OK)
        {
          // A cancelled selection only reloads the list.
          this.Maskenladen();
        }
        else
        {
          Staffeldefinitionen.Staffeldefinition gewählteStaffeldefinition = staffeldefinitionenFormular.GewählteStaffeldefinition;
          if (gewählteStaffeldefinition == null)
          {
            WindowsControlLibrary.FenvitoEvents.Notification(Sprachtools.Translate("Es wurde keine Staffeldefinition ausgewählt"));
          }
          else
          {
            // Existing tiers are indexed by quantity; when several tiers share a quantity, the
            // first one is kept.
            Dictionary<Decimal, Rabatt> dictionary = new Dictionary<Decimal, Rabatt>();
            foreach (Rabatt rabatt in this.rabatte.Rabatte)
            {
              if (!dictionary.ContainsKey(rabatt.Menge))
                dictionary.Add(rabatt.Menge, rabatt);
            }
            // flag1 becomes true once the user chooses not to be asked again, and flag2 keeps the
            // last answer, which is then reused for every later clash.
            bool flag1 = false;
            bool flag2 = false;
            foreach (Staffeldefinitionen.StaffeldefinitionenEintrag definitionenEintrag in gewählteStaffeldefinition)
            {
              // Example: an existing tier at 100 and a definition entry at 100 trigger the
              // question (or the stored answer); Yes overwrites that tier's price lists.
              if (dictionary.ContainsKey(definitionenEintrag.Menge))
              {
                Rabatt rabatt = dictionary[definitionenEintrag.Menge];
                if (!flag1)
                {
                  using (global::ArtikelModul.StaffelpreiseImportMsgBox importMsgBox = new global::ArtikelModul.StaffelpreiseImportMsgBox(definitionenEintrag.Menge))
                  {
                    flag2 = importMsgBox.ShowDialog(this) == DialogResult.Yes;
                    if (importMsgBox.NichtMehrFragen)
                      flag1 = true;
                  }
                }
                if (flag2)
                {
                  // Overwrites the price lists of the existing tier and saves it. The list is then
                  // rebuilt by Maskenladen.
                  for (int index = 0; index < definitionenEintrag.Preislisten.Length; ++index)
                    rabatt.Preisliste[index] = definitionenEintrag.Preislisten[index];
                  rabatt.Save();
                }
              }
              else
              {
                // New quantities become RabattAbMenge tiers, copying as many price list entries
                // from the definition as the new tier has.
                Rabatt id = new Rabatt(this.rabatte);
                id.Menge = definitionenEintrag.Menge;
                id.RabattTyp = RabattTyp.RabattAbMenge;
                for (int index = 0; index < id.Preisliste.Length; ++index)
                  id.Preisliste[index] = definitionenEintrag.Preislisten[index];
                id.Save();
              }
            }
            // Reloads the list so that both overwritten and new tiers appear.
            this.Maskenladen();
          }
        }
      }
    }

    private void miInvRabattet_Click(object sender, EventArgs e)
    {
      // Toggles the flag, updates the check mark and stores the setting before notifying
      // listeners.
      this.hideInvRabatt = !this.hideInvRabatt;
      this.miInvRabatte.Checked = this.hideInvRabatt;
      WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(typeof (PreisfindungsControl), "WaWi/Artikel/Ungueltige Preise ausblenden", this.hideInvRabatt);
      if (this.RabattSichtbarkeit == null)
        return;
      this.RabattSichtbarkeit(this, null);
    }

    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the column order below sets the column indexes that the column-type methods
    /// and UpdateItem use. It also wires the list's edit, delete, tooltip, settings and selection
    /// events, while the add event is wired by AllowNew.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (RabatteControl));
      this.lvStaffelpreise = new WindowsControlLibrary.SpecialControls.EditableListView();
      this.chArtikel = new System.Windows.Forms.ColumnHeader();
      this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
      this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
      this.chMenge = new System.Windows.Forms.ColumnHeader();
      this.chPreisPro = new System.Windows.Forms.ColumnHeader();
      this.chPreisRabatt = new System.Windows.Forms.ColumnHeader();
      this.chPreisProVK = new System.Windows.Forms.ColumnHeader();
      this.chLieferzeit = new System.Windows.Forms.ColumnHeader();
      this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
      this.chDateVon = new System.Windows.Forms.ColumnHeader();
      this.chDateBis = new System.Windows.Forms.ColumnHeader();
      this.chPreisQuelle = new System.Windows.Forms.ColumnHeader();
      this.chQuellBelegTyp = new System.Windows.Forms.ColumnHeader();
      this.chKunde = new System.Windows.Forms.ColumnHeader();
      this.chLieferant = new System.Windows.Forms.ColumnHeader();
      this.chHersteller = new System.Windows.Forms.ColumnHeader();
      this.chProjekt = new System.Windows.Forms.ColumnHeader();
      this.chEinheit = new System.Windows.Forms.ColumnHeader();
      this.stateImageList = new System.Windows.Forms.ImageList(this.components);
      this.chAngebot = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      this.lvStaffelpreise.AllowColumnReorder = true;
      this.lvStaffelpreise.BackColor = System.Drawing.SystemColors.Window;
      this.lvStaffelpreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[19]
      {
        this.chArtikel,
        this.chArtikelnummer,
        this.chZeichnungsnummer,
        this.chMenge,
        this.chPreisPro,
        this.chPreisRabatt,
        this.chPreisProVK,
        this.chLieferzeit,
        this.chBemerkungen,
        this.chDateVon,
        this.chDateBis,
        this.chPreisQuelle,
        this.chQuellBelegTyp,
        this.chKunde,
        this.chLieferant,
        this.chHersteller,
        this.chProjekt,
        this.chEinheit,
        this.chAngebot
      });
      this.lvStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvStaffelpreise.EnableColorListView = true;
      this.lvStaffelpreise.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvStaffelpreise.FullRowSelect = true;
      this.lvStaffelpreise.GridLines = true;
      this.lvStaffelpreise.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
      this.lvStaffelpreise.Location = new System.Drawing.Point(0, 0);
      this.lvStaffelpreise.MultiSelect = true;
      this.lvStaffelpreise.Name = "lvStaffelpreise";
      this.lvStaffelpreise.Protected = false;
      this.lvStaffelpreise.Size = new System.Drawing.Size(1016, 184);
      this.lvStaffelpreise.SpalteAnpassen = true;
      this.lvStaffelpreise.TabIndex = 0;
      this.lvStaffelpreise.UseCompatibleStateImageBehavior = false;
      this.lvStaffelpreise.View = System.Windows.Forms.View.Details;
      this.lvStaffelpreise.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelpreise_ItemLöschen);
      this.lvStaffelpreise.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelpreise_ItemBearbeiten);
      this.lvStaffelpreise.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvStaffelpreise_RequestToolTip);
      this.lvStaffelpreise.UserSettingsLoading += new System.EventHandler(this.lvStaffelpreise_UserSettingsLoading);
      this.lvStaffelpreise.SelectedIndexChanged += new System.EventHandler(this.lvStaffelpreise_SelectedIndexChanged);
      this.chArtikel.Text = "Artikel";
      this.chArtikel.Width = 100;
      this.chArtikelnummer.Text = "Artikelnummer";
      this.chArtikelnummer.Width = 100;
      this.chZeichnungsnummer.Text = "Zeichnungsnummer";
      this.chZeichnungsnummer.Width = 125;
      this.chMenge.Text = "Menge";
      this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chMenge.Width = 50;
      this.chPreisPro.Text = "Preis pro";
      this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chPreisPro.Width = 70;
      this.chPreisRabatt.Text = "Preis / Rabatt";
      this.chPreisRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chPreisRabatt.Width = 91;
      this.chPreisProVK.Text = "Preis pro VKE";
      this.chPreisProVK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chPreisProVK.Width = 91;
      this.chLieferzeit.Text = "Lieferzeit";
      this.chLieferzeit.Width = 62;
      this.chBemerkungen.Text = "Bemerkungen";
      this.chBemerkungen.Width = 130;
      this.chDateVon.Text = "Gilt ab";
      this.chDateBis.Text = "Gilt bis";
      this.chPreisQuelle.Text = "Beleg-Nr.";
      this.chPreisQuelle.Width = 100;
      this.chQuellBelegTyp.Text = "Belegtyp";
      this.chQuellBelegTyp.Width = 130;
      this.chKunde.Text = "Kunde";
      this.chKunde.Width = 100;
      this.chLieferant.Text = "Lieferant";
      this.chLieferant.Width = 100;
      this.chHersteller.Text = "Hersteller";
      this.chHersteller.Width = 100;
      this.chProjekt.Text = "Projekt";
      this.chProjekt.Width = 100;
      this.chEinheit.Text = "Einheit";
      this.stateImageList.ImageStream = (System.Windows.Forms.ImageListStreamer) resources.GetObject("stateImageList.ImageStream");
      this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.stateImageList.Images.SetKeyName(0, "");
      this.stateImageList.Images.SetKeyName(1, "");
      this.stateImageList.Images.SetKeyName(2, "");
      this.stateImageList.Images.SetKeyName(3, "");
      this.chAngebot.Text = "Angebot";
      this.Controls.Add((System.Windows.Forms.Control) this.lvStaffelpreise);
      this.Name = nameof (RabatteControl);
      this.Size = new System.Drawing.Size(1016, 184);
      this.ResumeLayout(false);
    }

    public delegate void RabattSichtbarkeitEventHandler(object sender);
  }
}
