/*
 * Dialog that adds new positions to an inventory count list. The user picks an article, a storage
 * location and, when the article tracks them, serial, batch and drawing numbers, each box allowing
 * several values split by ';'. The second constructor fills the dialog from a parameter list.
 * AddArtikel then unlocks only the number fields the article tracks. On Weiter, Speicherbeginn
 * expands the ';' lists into every combination and calls Speichern once per combination, either
 * for the chosen place or for every place of every unlocked storage location. Speichern checks for
 * duplicates, finds or creates a stock object and saves an InventurVariante for it.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
  /// <summary>
  /// Modal dialog; after an OK close, Tag holds the InventurVariante saved by the last Speichern
  /// call.
  /// </summary>
  public class NewEntrySelectionForm : ZephirBaseDialog
  {
    /// <summary>
    /// Inventory being counted; its ZuordList decides which storage areas count as part of it, and
    /// it is handed to every new InventurVariante.
    /// </summary>
    private Inventur aktInventur;
    /// <summary>
    /// Count list that receives the positions; its ZPositionen are the basis of the duplicate check
    /// in Inventurvarianteredundanzprüfung.
    /// </summary>
    private Zählliste zählliste;
    /// <summary>
    /// Connection used for the storage-location query in all-locations mode; it stays null when the
    /// form is built without a current user.
    /// </summary>
    private DB_Connection dbConn;
    private bool IsClosing;
    /// <summary>
    /// Cached from aktInventur and used to build the SQL in CheckIfInventurIncludesArtikel.
    /// </summary>
    private int inventurID;
    /// <summary>
    /// Cached from zählliste and written into every saved InventurVariante.
    /// </summary>
    private int zähllistenID;
    private System.ComponentModel.IContainer components;
    private ArtikelPicker apArtikel;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbSN;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbCN;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button buAbbrechen;
    private System.Windows.Forms.Button buWeiter;
    private ErrorProvider errorProvider1;
    private LagerPicker lpLager;
    private WindowsControlLibrary.SpecialControls.ZephirSuchButton buObjekt;
    private GroupBox groupBox1;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsnummer;
    private Label label5;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlleLager;
    /// <summary>
    /// True until ReadParamArray finishes. While set, the picker's change handler does nothing and
    /// AddArtikel leaves the storage picker alone, so prefilled values are not overwritten.
    /// </summary>
    private bool Loading = true;

    /// <summary>
    /// Designer constructor. Without a current user it returns right after building the controls,
    /// so dbConn stays null.
    /// </summary>
    public NewEntrySelectionForm()
    {
      this.InitializeComponent();
      if (User.Current == null)
        return;
      this.dbConn = User.Current.Datenbankverbindung;
      this.lpLager.LagerAuswahlAusInventur = false;
    }

    /// <summary>
    /// al carries the prefill parameters read by ReadParamArray; Inventur and zliste must be
    /// non-null because their IDs are read at once.
    /// </summary>
    public NewEntrySelectionForm(ArrayList al, Inventur Inventur, Zählliste zliste)
      : this()
    {
      // All number fields and the search button start locked; AddArtikel unlocks them once an
      // article is known.
      this.tbCN.Protected = true;
      this.tbSN.Protected = true;
      this.buObjekt.Protected = true;
      this.tbZeichnungsnummer.Protected = true;
      this.aktInventur = Inventur;
      this.inventurID = Inventur.InventurID;
      this.zählliste = zliste;
      this.zähllistenID = zählliste.ZähllisteID;
      // Reloaded before ReadParamArray, because the AddArtikel call made there reads Standardlager
      // from this object.
      LagerEinrichtung.GetEinrichtung().Reload();
      this.ReadParamArray(al);
      // Reset so the dialog only ends with OK after buWeiter_Click has saved every combination.
      this.DialogResult = DialogResult.None;
      this.apArtikel.Focus();
    }

    /// <summary>
    /// Sets up the number fields for the given article and, outside loading, picks a storage area
    /// the inventory includes. A null article locks every number field again.
    /// </summary>
    private void AddArtikel(WaWi.Artikel.Artikelstamm.Artikel artikel, object Sender)
    {
      if (artikel != null)
      {
        // A number field is editable only when the base article's matching tracking mode is
        // LagerPlusVerkauf; the search button is editable if any of the three is.
        this.tbSN.Protected = (EnumWrapper)artikel.BasisArtikel.SerienNrVerw != (EnumWrapper)SerienNrVerw.LagerPlusVerkauf;
        this.buObjekt.Protected = (EnumWrapper)artikel.BasisArtikel.SerienNrVerw != (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && (EnumWrapper)artikel.BasisArtikel.ChargenNrVerw != (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && (EnumWrapper)artikel.BasisArtikel.ZeichnungsNrVerw != (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf;
        this.tbCN.Protected = (EnumWrapper)artikel.BasisArtikel.ChargenNrVerw != (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf;
        this.tbZeichnungsnummer.Protected = (EnumWrapper)artikel.BasisArtikel.ZeichnungsNrVerw != (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf;
        // Moves the search button beside the first tracked field, in the order serial, batch,
        // drawing. With none tracked it goes to the serial row, where the designer placed it.
        if ((EnumWrapper)artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf)
          this.buObjekt.Location = new System.Drawing.Point(this.buObjekt.Location.X, this.tbSN.Location.Y);
        else if ((EnumWrapper)artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf)
          this.buObjekt.Location = new System.Drawing.Point(this.buObjekt.Location.X, this.tbCN.Location.Y);
        else if ((EnumWrapper)artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf)
          this.buObjekt.Location = new System.Drawing.Point(this.buObjekt.Location.X, this.tbZeichnungsnummer.Location.Y);
        else
          this.buObjekt.Location = new System.Drawing.Point(this.buObjekt.Location.X, this.tbSN.Location.Y);
        // Only the call from ReadParamArray passes this; when the picker itself raised the change,
        // it already shows the article.
        if (Sender == this)
          this.apArtikel.DatensatzID = artikel.VariantenID;
        // Area of the standard storage location, the fallback when the article has no usable
        // default storage.
        int id = LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich.ID;
        // Runs only after loading. The article's own default area is preferred if the inventory
        // includes it, and the standard area otherwise. If neither is included, lpLager keeps its
        // current value.
        if (this.apArtikel.Artikel.DefaultLager != null && this.apArtikel.Artikel.DefaultLager != null && this.apArtikel.Artikel.DefaultLager.LagerBereich != null && this.apArtikel.Artikel.DefaultLager.LagerBereich.ID > 0 && !this.Loading)
        {
          if (this.CheckIfInventurIncludesLager(this.apArtikel.Artikel.DefaultLager.LagerBereich.ID))
            this.lpLager.DatensatzID = this.apArtikel.Artikel.DefaultLager.LagerBereich.ID;
          else if (this.CheckIfInventurIncludesLager(id))
            this.lpLager.DatensatzID = id;
        }
        else if (this.CheckIfInventurIncludesLager(id) && !this.Loading)
          this.lpLager.DatensatzID = id;
      }
      else
      {
        // No article: nothing can be entered until one is chosen.
        this.tbCN.Protected = true;
        this.tbSN.Protected = true;
        this.buObjekt.Protected = true;
        this.tbZeichnungsnummer.Protected = true;
      }
      this.apArtikel.Focus();
    }

    /// <summary>
    /// Takes a base article ID, lists its variants and returns true at the first variant that
    /// already has an InventurVariante row in this inventory. It returns false for an article
    /// without variants, and false after logging to Trace on any database error.
    /// </summary>
    private bool CheckIfInventurIncludesArtikel(int artikelid)
    {
      try
      {
        foreach (string num in User.Current.Datenbankverbindung.getSingleColumn("SELECT VariantenID FROM Varianten WHERE BasisartikelID=" + artikelid.ToString()))
        {
          using (DataReaderEx dataReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM InventurVariante WHERE InventurID =" + this.inventurID.ToString() + " AND VariantenID=" + num.ToString()))
          if (dataReader.Read())
            return true;
        }
        return false;
      }
      catch (Exception ex)
      {
        Trace.WriteLine((object)ex);
        return false;
      }
    }

    /// <summary>
    /// Returns true when the inventory's assignment list covers the given storage area. It also
    /// returns false for an empty list or on any error.
    /// </summary>
    private bool CheckIfInventurIncludesLager(int LagerBereichID)
    {
      try
      {
        bool flag = false;
        if (this.aktInventur.ZuordList.Count != 0)
        {
          foreach (Zuordnungselektionsvorgabe zuordnung in this.aktInventur.ZuordList)
          {
            // An entry marked alleLager covers every area, so the search stops at once.
            if (zuordnung.alleLager)
            {
              flag = true;
              break;
            }
            if (zuordnung.Lagerliste.Count != 0)
            {
              foreach (ZuordnungLagerselektion lager in zuordnung.Lagerliste)
              {
                if (lager.LagerBereichID == LagerBereichID)
                {
                  flag = true;
                  break;
                }
                // An entry with area ID 0 is expanded to all areas of its Lager. Example: entry
                // LagerID 5 with area 0, where Lager 5 has areas 11 and 12; a query for 12 returns
                // true.
                if (lager.LagerBereichID == 0)
                {
                  Lager lager1 = new Lager(lager.LagerID);
                  if (lager1.LagerBereiche.Count != 0)
                  {
                    foreach (LagerBereich lagerBereich in lager1.LagerBereiche)
                    {
                      if (lagerBereich.ID == LagerBereichID)
                      {
                        flag = true;
                        break;
                      }
                    }
                  }
                  // Breaks out of the Lagerliste loop after a match found inside the expanded
                  // Lager; the check at the end of the outer loop then ends the ZuordList loop.
                  if (flag)
                    break;
                }
              }
            }
            if (flag)
              break;
          }
        }
        return flag;
      }
      catch (Exception ex)
      {
        Trace.WriteLine((object)ex);
        return false;
      }
    }

    /// <summary>
    /// True when the area's eTyp column is non-zero. If the query or the parse fails, it logs to
    /// Trace and also returns true.
    /// </summary>
    private bool CheckIfLagerIsHilfslager(int LagerBereich)
    {
      try
      {
        return int.Parse(User.Current.Datenbankverbindung.gettext("SELECT eTyp FROM LagerBereich WHERE LagerBereichID=" + LagerBereich.ToString())) != 0;
      }
      catch (Exception ex)
      {
        Trace.WriteLine((object)ex);
        return true;
      }
    }

    /// <summary>
    /// Returns true when the count list already has a position for this variant on this place whose
    /// first InventurVariante is not deleted and whose numbers clash. A null article gives false;
    /// Lagerplatz must not be null.
    /// </summary>
    private bool Inventurvarianteredundanzprüfung(
      WaWi.Artikel.Artikelstamm.Artikel Artikel,
      LagerPlatz Lagerplatz,
      string Seriennummer,
      string Chargennummer,
      string Zeichnungsnummer)
    {
      bool flag = false;
      if (Artikel != null)
      {
        foreach (ZähllistenPositionsTag zpPositionen in this.zählliste.ZPositionen)
        {
          if (Artikel.VariantenID == zpPositionen.VariantenID && Lagerplatz.ID == zpPositionen.LagerplatzID && zpPositionen.IVCount != 0 && !zpPositionen.IVs[0].gelöscht)
          {
            // An article that tracks none of the three numbers may appear only once per place, so
            // any live position there is a duplicate.
            if ((EnumWrapper)Artikel.BasisArtikel.SerienNrVerw != (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && (EnumWrapper)Artikel.BasisArtikel.ChargenNrVerw != (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && (EnumWrapper)Artikel.BasisArtikel.ZeichnungsNrVerw != (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf)
            {
              flag = true;
              break;
            }
            // Each test needs the field to be tracked. The single-field tests at the end cover the
            // combined ones, so a match in any one tracked number is enough. Example: serial and
            // batch tracked, existing SN A/CN X, new SN A/CN Y gives a duplicate.
            foreach (InventurVariante iv in zpPositionen.IVs)
            {
              if (iv.Seriennummer == Seriennummer && (EnumWrapper)Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && iv.Chargennummer == Chargennummer && (EnumWrapper)Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && iv.Zeichnungsnummer == Zeichnungsnummer && (EnumWrapper)Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
              if (iv.Seriennummer == Seriennummer && (EnumWrapper)Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && iv.Chargennummer == Chargennummer && (EnumWrapper)Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
              if (iv.Seriennummer == Seriennummer && (EnumWrapper)Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && iv.Zeichnungsnummer == Zeichnungsnummer && (EnumWrapper)Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
              if (iv.Chargennummer == Chargennummer && (EnumWrapper)Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && iv.Zeichnungsnummer == Zeichnungsnummer && (EnumWrapper)Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
              if (iv.Seriennummer == Seriennummer && (EnumWrapper)Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
              if (iv.Chargennummer == Chargennummer && (EnumWrapper)Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
              if (iv.Zeichnungsnummer == Zeichnungsnummer && (EnumWrapper)Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf)
              {
                flag = true;
                break;
              }
            }
            if (flag)
              break;
          }
        }
      }
      return flag;
    }

    /// <summary>
    /// Builds a LagerPlatz for an area that has no default place yet; buWeiter_Click assigns the
    /// result as that area's DefaultLagerPlatz.
    /// </summary>
    private LagerPlatz lagerplatzreparatur(LagerBereich lagerbereich)
    {
      return new LagerPlatz(lagerbereich, true);
    }

    /// <summary>
    /// Applies prefill parameters by name. Artikel (int, base article ID) loads the first variant
    /// and runs AddArtikel. SN, CN and ZN (strings) fill the number boxes, and Tag (non-null) sets
    /// the storage picker.
    /// </summary>
    private void ReadParamArray(ArrayList al)
    {
      // Placeholder article, so a Tag parameter that comes before Artikel still has an object to
      // read DefaultLager from.
      WaWi.Artikel.Artikelstamm.Artikel artikel = new WaWi.Artikel.Artikelstamm.Artikel();
      foreach (Parameter parameter in al)
      {
        if (parameter.odbcparm.ParameterName == "Artikel" && parameter.odbcparm.Value is int)
        {
          using (DataReaderEx dataReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VariantenID FROM varianten WHERE BasisartikelID=" + parameter.odbcparm.Value.ToString()))
          if (dataReader.Read())
          {
            artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(dataReader.GetNullsafeInt("VariantenID"));
            this.AddArtikel(artikel, (object)this);
            continue;
          }
          // A base article without variants ends the method here: later parameters are skipped and
          // Loading stays true.
          return;
        }
        if (parameter.odbcparm.ParameterName == "SN" && parameter.odbcparm.Value is string)
          this.tbSN.Text = (string)parameter.odbcparm.Value;
        else if (parameter.odbcparm.ParameterName == "CN" && parameter.odbcparm.Value is string)
          this.tbCN.Text = (string)parameter.odbcparm.Value;
        else if (parameter.odbcparm.ParameterName == "ZN" && parameter.odbcparm.Value is string)
        {
          this.tbZeichnungsnummer.Text = (string)parameter.odbcparm.Value;
        }
        else if (parameter.odbcparm.ParameterName == "Tag" && parameter.odbcparm.Value != null)
        {
          // Uses the default area of the article loaded by an earlier Artikel parameter; otherwise
          // the standard storage location's default place.
          if (artikel.DefaultLager != null)
          {
            int id = artikel.DefaultLager.LagerBereich.ID;
            this.lpLager.DatensatzID = id;
          }
          else
          {
            this.lpLager.Lagerplatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetStandardLagerDefaultPlatz();
          }
        }
      }
      // From here on the picker's change handler and the storage-area choice in AddArtikel are
      // active.
      this.Loading = false;
    }

    /// <summary>
    /// Splits each number box on ';' and calls Speichern once per combination. A box with several
    /// parts is iterated. A box with one part is used as is, except that an empty value in a
    /// tracked field becomes Inventur.LeerObjektBezeichnung. Example: SN "A;B", CN "X;Y", ZN ""
    /// gives four calls (A,X), (A,Y), (B,X), (B,Y).
    /// </summary>
    private void Speicherbeginn(LagerPlatz Lagerplatz, bool AlleLager)
    {
      string seriennummer = "";
      string chargennummer = "";
      string zeichnungsnummer = "";
      string[] str = this.tbSN.Text.Split(new char[1]{ ';' });
      string[] strArray = this.tbCN.Text.Split(new char[1]{ ';' });
      string[] strArray2 = this.tbZeichnungsnummer.Text.Split(new char[1]{ ';' });
      bool flag1 = str.Length > 1;
      bool flag2 = strArray.Length > 1;
      bool flag3 = strArray2.Length > 1;
      string leerObjektBezeichnung = Inventur.LeerObjektBezeichnung;
      // Single values everywhere: exactly one Speichern call.
      if (!flag1 && !flag2 && !flag3)
      {
        seriennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && str[0] == "" ? leerObjektBezeichnung : str[0];
        chargennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && strArray[0] == "" ? leerObjektBezeichnung : strArray[0];
        zeichnungsnummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf && strArray2[0] == "" ? leerObjektBezeichnung : strArray2[0];
        this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
      }
      else if (flag1 && !flag2 && !flag3)
      {
        // Only the serial list has several parts; parts of a multi-value list get no placeholder,
        // so an empty part is passed as an empty string.
        foreach (string str1 in str)
        {
          seriennummer = str1;
          chargennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && strArray[0] == "" ? leerObjektBezeichnung : strArray[0];
          zeichnungsnummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf && strArray2[0] == "" ? leerObjektBezeichnung : strArray2[0];
          this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
        }
      }
      else if (!flag1 && flag2 && !flag3)
      {
        foreach (string str2 in strArray)
        {
          seriennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && str[0] == "" ? leerObjektBezeichnung : str[0];
          chargennummer = str2;
          zeichnungsnummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf && strArray2[0] == "" ? leerObjektBezeichnung : strArray2[0];
          this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
        }
      }
      else if (!flag1 && !flag2 & flag3)
      {
        foreach (string str2 in strArray2)
        {
          seriennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && str[0] == "" ? leerObjektBezeichnung : str[0];
          chargennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && strArray[0] == "" ? leerObjektBezeichnung : strArray[0];
          zeichnungsnummer = str2;
          this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
        }
      }
      else if (flag1 && flag2 && !flag3)
      {
        // Serial and batch lists both have several parts: their cross product, with the single
        // drawing value.
        foreach (string str1 in str)
        {
          foreach (string str2 in strArray)
          {
            seriennummer = str1;
            chargennummer = str2;
            zeichnungsnummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf && strArray2[0] == "" ? leerObjektBezeichnung : strArray2[0];
            this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
          }
        }
      }
      else if (flag1 && !flag2 & flag3)
      {
        foreach (string str1 in str)
        {
          foreach (string str2 in strArray2)
          {
            seriennummer = str1;
            chargennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf && strArray[0] == "" ? leerObjektBezeichnung : strArray[0];
            zeichnungsnummer = str2;
            this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
          }
        }
      }
      else if (!flag1 && flag2 & flag3)
      {
        foreach (string str1 in strArray)
        {
          foreach (string str2 in strArray2)
          {
            seriennummer = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf && str[0] == "" ? leerObjektBezeichnung : str[0];
            chargennummer = str1;
            zeichnungsnummer = str2;
            this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
          }
        }
      }
      else
      {
        if (!flag1 || !flag2 || !flag3)
          return;
        // All three lists have several parts: every triple is saved, e.g. 2×2×2 parts give eight
        // calls.
        foreach (string str1 in str)
        {
          foreach (string str2 in strArray)
          {
            foreach (string str3 in strArray2)
            {
              seriennummer = str1;
              chargennummer = str2;
              zeichnungsnummer = str3;
              this.Speichern(Lagerplatz, AlleLager, seriennummer, chargennummer, zeichnungsnummer);
            }
          }
        }
      }
    }

    /// <summary>
    /// Saves one InventurVariante for the chosen article, place and number combination. In
    /// all-locations mode, clashes are skipped silently. Otherwise they throw a ZephirException;
    /// combinations saved before the throw stay saved.
    /// </summary>
    private void Speichern(
      LagerPlatz Lagerplatz,
      bool AlleLager,
      string Seriennummer,
      string Chargennummer,
      string Zeichnungsnummer)
    {
      if (this.Inventurvarianteredundanzprüfung(this.apArtikel.Artikel, Lagerplatz, Seriennummer, Chargennummer, Zeichnungsnummer))
      {
        if (AlleLager)
          return;
        throw new ZephirException(Sprachtools.Translate("Der Artikel mit diesem Lager ist schon in der Zählliste vorhanden.\nÄndern sie bitte die vorhandene Artikelposition."));
      }
      // A place already bound to another variant cannot take this article.
      if (Lagerplatz.Artikel != null && Lagerplatz.Artikel.VariantenID != this.apArtikel.Artikel.VariantenID)
      {
        if (AlleLager)
          return;
        throw new ZephirException(Sprachtools.Translate("Der Lagerplatz ist einem anderen Artikel schon zugewiesen."));
      }
      LagerEinzelobjekt lagerEinzelobjekt = (LagerEinzelobjekt)null;
      InventurVariante inventurVariante = new InventurVariante(User.Current);
      // Looks for existing stock objects of this article on this place with these numbers.
      LEOList leoList = LagerEinzelobjekt.Suchen(this.apArtikel.Artikel, Seriennummer, Chargennummer, Zeichnungsnummer, (string)null, Lagerplatz, (ZephirDate)null, (ZephirDate)null, (ZephirDate)null, -1M, LEOTyp.Bestand, (WaWi.Geschäftspartner.Kunden)null);
      LagerEinzelobjekt leo1 = (LagerEinzelobjekt)null;
      bool flag = false;
      if (leoList.Count > 0)
      {
        for (int index = 0; index < leoList.Count; ++index)
        {
          LagerEinzelobjekt leo2 = leoList[index];
          // Only exact matches on all three numbers count. Several matches are merged by adding
          // their Menge into the first one, e.g. 2 and 3 give a variant built from 5.
          if (leo2.Serial == Seriennummer && leo2.Charge == Chargennummer && leo2.Zeichnungsnummer == Zeichnungsnummer)
          {
            if (leo1 == null)
              leo1 = leoList[index];
            else
              leo1.Menge += leoList[index].Menge;
            flag = true;
          }
        }
        if (flag)
          inventurVariante = new InventurVariante(this.aktInventur, leo1);
      }
      // No stock yet: a zero-quantity stock object is created. Its EKP is taken from the new
      // variant's SollWert, and it is saved so the variant refers to a stored object.
      if (!flag)
      {
        lagerEinzelobjekt = new LagerEinzelobjekt(this.apArtikel.Artikel, Lagerplatz, 0.0M, 0.0M, true, true);
        inventurVariante = new InventurVariante(this.aktInventur, lagerEinzelobjekt);
        lagerEinzelobjekt.EKP = inventurVariante.SollWert;
        lagerEinzelobjekt.Save();
      }
      // A position built from an object with no actual quantity starts at a count of 1.
      if (inventurVariante.IstMenge == 0M)
        ++inventurVariante.IstMenge;
      if (inventurVariante != null)
      {
        inventurVariante.aktInventur = this.aktInventur;
        inventurVariante.SeriennrVerw = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.SerienNrVerw == (EnumWrapper)SerienNrVerw.LagerPlusVerkauf;
        inventurVariante.Seriennummer = Seriennummer;
        inventurVariante.ChargennrVerw = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ChargenNrVerw == (EnumWrapper)ChargenNrVerw.LagerPlusVerkauf;
        inventurVariante.Chargennummer = Chargennummer;
        inventurVariante.ZeichnungsnrVerw = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf;
        // Drawing numbers are marked as required for counting exactly when they are tracked.
        inventurVariante.ZeichnungsnrInventurPflicht = (EnumWrapper)this.apArtikel.Artikel.BasisArtikel.ZeichnungsNrVerw == (EnumWrapper)ZeichnungsNrVerw.LagerPlusVerkauf;
        inventurVariante.Zeichnungsnummer = Zeichnungsnummer;
        inventurVariante.VKEinheit = this.apArtikel.Artikel.BasisArtikel.VKEinheit;
        inventurVariante.ZähllisteID = this.zähllistenID;
        // Loads the variant already stored for this inventory, count list and variant ID. If it
        // has a place, its IstWert is carried over to the new record.
        InventurVariante inventurVariante1 = new InventurVariante(User.Current, inventurVariante.aktInventur.ID, inventurVariante.ZähllisteID, inventurVariante.VariantenID);
        if (inventurVariante1.LagerplatzID != 0)
          inventurVariante.IstWert = inventurVariante1.IstWert;
        inventurVariante.Save(false);
        // A newly created stock object gets the tracked numbers only after the variant is saved.
        // It is saved again only when at least one number is tracked.
        if (lagerEinzelobjekt != null)
        {
          if (inventurVariante.SeriennrVerw)
            lagerEinzelobjekt.Serial = inventurVariante.Seriennummer;
          if (inventurVariante.ChargennrVerw)
            lagerEinzelobjekt.Charge = inventurVariante.Chargennummer;
          if (inventurVariante.ZeichnungsnrVerw)
            lagerEinzelobjekt.Zeichnungsnummer = inventurVariante.Zeichnungsnummer;
          if (inventurVariante.SeriennrVerw || inventurVariante.ChargennrVerw || inventurVariante.ZeichnungsnrVerw)
            lagerEinzelobjekt.Save();
        }
        // In all-locations mode the position goes into ZPositionen at once, so later calls in the
        // same run see it in the duplicate check.
        if (AlleLager)
        {
          ZähllistenPositionsTag listenPositionsTag = new ZähllistenPositionsTag(inventurVariante);
          this.zählliste.ZPositionen.Add(listenPositionsTag);
        }
      }
      this.Tag = (object)inventurVariante;
    }

    /// <summary>
    /// Reacts to a new article choice in the picker, but not while loading. An article outside the
    /// inventory only gets an error mark and is still accepted.
    /// </summary>
    private void apArtikel_AuswahlGeändert(object sender, EventArgs e)
    {
      if (this.Loading)
        return;
      try
      {
        // The article is loaded by number twice, once for this null check and once for the
        // inventory check.
        if (WaWi.Artikel.Artikelstamm.Artikel.Load(this.apArtikel.ArtikelNummer) == null)
          return;
        if (this.CheckIfInventurIncludesArtikel(WaWi.Artikel.Artikelstamm.Artikel.Load(this.apArtikel.ArtikelNummer).BasisArtikel.ID))
        {
          this.errorProvider1.Clear();
        }
        else
        {
          this.errorProvider1.SetIconAlignment((Control)this.apArtikel, ErrorIconAlignment.MiddleLeft);
          this.errorProvider1.SetError((Control)this.apArtikel, Sprachtools.Translate("Der Artikel ist nicht in dieser Inventur enthalten."));
        }
        // The number boxes are emptied after AddArtikel, so values entered for the previous
        // article are not kept.
        this.AddArtikel(this.apArtikel.Artikel, (object)this.apArtikel);
        this.tbSN.Clear();
        this.tbCN.Clear();
        this.tbZeichnungsnummer.Clear();
      }
      catch (Exception ex)
      {
        // Any failure is shown on the picker's error icon instead of a message box.
        this.errorProvider1.SetIconAlignment((Control)this.apArtikel, ErrorIconAlignment.MiddleLeft);
        this.errorProvider1.SetError((Control)this.apArtikel, ex.Message);
      }
    }

    private void buAbbrechen_Click(object sender, EventArgs e)
    {
      this.IsClosing = true;
      // Cancelling leaves DialogResult at None, so the OK result is only set by a successful
      // Weiter.
      this.DialogResult = DialogResult.None;
      this.Close();
    }

    /// <summary>
    /// Checks the input, saves either for the chosen place or for all storage locations, and closes
    /// with OK only when no exception occurred.
    /// </summary>
    private void buWeiter_Click(object sender, EventArgs e)
    {
      if (this.lpLager.Lagerplatz == null)
      {
        MessageBox.Show((IWin32Window)this, Sprachtools.Translate("Bitte geben Sie ein Lager an."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      else if (this.apArtikel.Artikel != null && !this.lpLager.Lagerplatz.IsDefault && !this.apArtikel.Artikel.BasisArtikel.LagerplatzFührung)
      {
        MessageBox.Show((IWin32Window)this, Sprachtools.Translate("Bitte schalten Sie die Lagerplatzführung im Artikelstamm ein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      else
      {
        // Without an article nothing is saved and the dialog stays open with no message.
        if (this.apArtikel.Artikel == null)
          return;
        try
        {
          if (!this.cbAlleLager.Checked && this.lpLager.Lagerplatz == null)
            this.lpLager.Lagerplatz = this.lagerplatzreparatur(this.lpLager.LagerBereich);
          // Single-place mode: clashes throw and end the run with a message.
          if (!this.cbAlleLager.Checked)
          {
            this.Speicherbeginn(this.lpLager.Lagerplatz, false);
          }
          else
          {
            // All unlocked storage locations: first each location's default area place, then for
            // every unlocked area its default place and all of its places. Missing default places
            // are created on the way. A place reached twice is skipped by the duplicate check,
            // because Speichern adds each position to ZPositionen in this mode.
            using (IDataReaderEx resultReaderEx = this.dbConn.getResultReaderEx("SELECT l.LagerOrtID FROM lagerort l WHERE bLagersperre = 0"))
            {
              while (((IDataReader)resultReaderEx).Read())
              {
                Lager lager = new Lager(((IDataRecordEx)resultReaderEx).GetInt32("LagerOrtID"));
                if (lager.DefaultBereich.DefaultLagerPlatz == null)
                  lager.DefaultBereich.DefaultLagerPlatz = this.lagerplatzreparatur(lager.DefaultBereich);
                this.Speicherbeginn(lager.DefaultBereich.DefaultLagerPlatz, true);
                if (lager.LagerBereiche.Count > 0)
                {
                  foreach (LagerBereich lagerBereich in lager.LagerBereiche)
                  {
                    if (!lagerBereich.BereichSperre)
                    {
                      if (lagerBereich.DefaultLagerPlatz == null)
                        lagerBereich.DefaultLagerPlatz = this.lagerplatzreparatur(lagerBereich);
                      this.Speicherbeginn(lagerBereich.DefaultLagerPlatz, true);
                      if (lagerBereich.Lagerplätze.Count > 0)
                      {
                        foreach (LagerPlatz lagerplatz in lagerBereich.Lagerplätze)
                          this.Speicherbeginn(lagerplatz, true);
                      }
                    }
                  }
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          // The dialog stays open. Positions saved before the exception are not rolled back here.
          MessageBox.Show((IWin32Window)this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    /// <summary>
    /// Opens the serial search for the current article and the entered numbers. After OK with a
    /// result, the three boxes are rebuilt from the chosen stock objects and search results.
    /// </summary>
    private void buObjekt_Click(object sender, EventArgs e)
    {
      using (SerialSuchFormular serialSuchFormular = new SerialSuchFormular(User.Current, true, true))
      {
        if (this.apArtikel.DatensatzID != 0)
        {
          WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.apArtikel.DatensatzID);
          serialSuchFormular.LagerSuche(artikel, this.tbSN.Text, this.tbCN.Text, this.tbZeichnungsnummer.Text);
        }
        // Leaves the boxes unchanged when the search is cancelled or nothing was chosen.
        if (serialSuchFormular.ShowDialog((IWin32Window)this) != DialogResult.OK || serialSuchFormular.SuchergebnisObjekt == null && serialSuchFormular.LagereinzelObjekt == null)
          return;
        this.tbSN.Text = "";
        this.tbCN.Text = "";
        this.tbZeichnungsnummer.Text = "";
        if (serialSuchFormular.LagereinzelObjekt != null)
        {
          // Values are joined with ';'. Empty values are skipped except for the last object, which
          // is appended without a separator; e.g. serials A, empty, B give "A;B".
          for (int index = 0; index < serialSuchFormular.LagereinzelObjektListe.Count; ++index)
          {
            if (index == serialSuchFormular.LagereinzelObjektListe.Count - 1)
              this.tbSN.Text += serialSuchFormular.LagereinzelObjektListe[index].Serial;
            else if (!string.IsNullOrEmpty(serialSuchFormular.LagereinzelObjektListe[index].Serial))
              this.tbSN.Text += serialSuchFormular.LagereinzelObjektListe[index].Serial + ";";
            if (index == serialSuchFormular.LagereinzelObjektListe.Count - 1)
              this.tbCN.Text += serialSuchFormular.LagereinzelObjektListe[index].Charge;
            else if (!string.IsNullOrEmpty(serialSuchFormular.LagereinzelObjektListe[index].Charge))
              this.tbCN.Text += serialSuchFormular.LagereinzelObjektListe[index].Charge + ";";
            if (index == serialSuchFormular.LagereinzelObjektListe.Count - 1)
              this.tbZeichnungsnummer.Text += serialSuchFormular.LagereinzelObjektListe[index].Zeichnungsnummer;
            else if (!string.IsNullOrEmpty(serialSuchFormular.LagereinzelObjektListe[index].Zeichnungsnummer))
              this.tbZeichnungsnummer.Text += serialSuchFormular.LagereinzelObjektListe[index].Zeichnungsnummer + ";";
          }
        }
        // Objects from the search results are appended after any stock objects, with a ';'
        // between the two lists where both have a value.
        if (serialSuchFormular.SuchergebnisObjekt == null)
          return;
        // The stock-object values are kept aside so the search results can be built in the emptied
        // boxes and then joined after them.
        string sn = this.tbSN.Text;
        string cn = this.tbCN.Text;
        string zn = this.tbZeichnungsnummer.Text;
        this.tbSN.Text = "";
        this.tbCN.Text = "";
        this.tbZeichnungsnummer.Text = "";
        for (int index = 0; index < serialSuchFormular.SuchergebnisObjektListe.Count; ++index)
        {
          if (index == serialSuchFormular.SuchergebnisObjektListe.Count - 1)
            this.tbSN.Text += serialSuchFormular.SuchergebnisObjektListe[index].Serial;
          else if (!string.IsNullOrEmpty(serialSuchFormular.SuchergebnisObjektListe[index].Serial))
            this.tbSN.Text += serialSuchFormular.SuchergebnisObjektListe[index].Serial + ";";
          if (index == serialSuchFormular.SuchergebnisObjektListe.Count - 1)
            this.tbCN.Text += serialSuchFormular.SuchergebnisObjektListe[index].Charge;
          else if (!string.IsNullOrEmpty(serialSuchFormular.SuchergebnisObjektListe[index].Charge))
            this.tbCN.Text += serialSuchFormular.SuchergebnisObjektListe[index].Charge + ";";
          if (index == serialSuchFormular.SuchergebnisObjektListe.Count - 1)
            this.tbZeichnungsnummer.Text += serialSuchFormular.SuchergebnisObjektListe[index].Zeichnungsnummer;
          else if (!string.IsNullOrEmpty(serialSuchFormular.SuchergebnisObjektListe[index].Zeichnungsnummer))
            this.tbZeichnungsnummer.Text += serialSuchFormular.SuchergebnisObjektListe[index].Zeichnungsnummer + ";";
        }
        // Example: sn "A;B" and search results "C" give "A;B;C"; with sn empty the result is just
        // "C".
        this.tbSN.Text = sn + (sn != "" && this.tbSN.Text != "" ? ";" : "") + this.tbSN.Text;
        this.tbCN.Text = cn + (cn != "" && this.tbCN.Text != "" ? ";" : "") + this.tbCN.Text;
        this.tbZeichnungsnummer.Text = zn + (zn != "" && this.tbZeichnungsnummer.Text != "" ? ";" : "") + this.tbZeichnungsnummer.Text;
      }
    }

    /// <summary>
    /// Disposes the designer container, which holds errorProvider1, before the base dialog.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. buObjekt starts on the serial row (Y 76), the position AddArtikel falls
    /// back to. label3 and label4 are local because no other code refers to them.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tbSN = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbCN = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
      this.buAbbrechen = new System.Windows.Forms.Button();
      this.buWeiter = new System.Windows.Forms.Button();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
      this.buObjekt = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
      this.lpLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
      this.apArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.cbAlleLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label5 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize) this.errorProvider1).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      this.tbSN.Location = new System.Drawing.Point(130, 76);
      this.tbSN.MaxLength = 32767;
      this.tbSN.Name = "tbSN";
      this.tbSN.Size = new System.Drawing.Size(229, 21);
      this.tbSN.TabIndex = 2;
      this.tbCN.Location = new System.Drawing.Point(130, 104);
      this.tbCN.MaxLength = 32767;
      this.tbCN.Name = "tbCN";
      this.tbCN.Size = new System.Drawing.Size(229, 21);
      this.tbCN.TabIndex = 3;
      this.label1.Location = new System.Drawing.Point(6, 76);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(100, 21);
      this.label1.TabIndex = 4;
      this.label1.Text = "Seriennummer";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.label2.Location = new System.Drawing.Point(6, 104);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(102, 21);
      this.label2.TabIndex = 5;
      this.label2.Text = "Chargennummer";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      label3.Location = new System.Drawing.Point(6, 16);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(84, 21);
      label3.TabIndex = 6;
      label3.Text = "Artikel";
      label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buAbbrechen.Location = new System.Drawing.Point(406, 169);
      this.buAbbrechen.Name = "buAbbrechen";
      this.buAbbrechen.Size = new System.Drawing.Size(80, 23);
      this.buAbbrechen.TabIndex = 6;
      this.buAbbrechen.Text = "Abbrechen";
      this.buAbbrechen.UseVisualStyleBackColor = true;
      this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
      this.buWeiter.Location = new System.Drawing.Point(318, 169);
      this.buWeiter.Name = "buWeiter";
      this.buWeiter.Size = new System.Drawing.Size(80, 23);
      this.buWeiter.TabIndex = 5;
      this.buWeiter.Text = "Weiter";
      this.buWeiter.UseVisualStyleBackColor = true;
      this.buWeiter.Click += new System.EventHandler(this.buWeiter_Click);
      this.errorProvider1.ContainerControl = (ContainerControl) this;
      label4.Location = new System.Drawing.Point(6, 44);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(92, 21);
      label4.TabIndex = 7;
      label4.Text = "Lager";
      label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buObjekt.Location = new System.Drawing.Point(360, 76);
      this.buObjekt.Name = "buObjekt";
      this.buObjekt.Size = new System.Drawing.Size(19, 21);
      this.buObjekt.TabIndex = 9;
      this.buObjekt.UseVisualStyleBackColor = true;
      this.buObjekt.Click += new System.EventHandler(this.buObjekt_Click);
      this.lpLager.LagerAuswahlAusInventur = false;
      this.lpLager.Location = new System.Drawing.Point(130, 44);
      this.lpLager.Name = "lpLager";
      this.lpLager.Size = new System.Drawing.Size(327, 21);
      this.lpLager.TabIndex = 8;
      this.apArtikel.Artikel = (WaWi.Artikel.Artikelstamm.Artikel) null;
      this.apArtikel.ArtikelNummer = "";
      this.apArtikel.ArtikelValidieren = true;
      this.apArtikel.Location = new System.Drawing.Point(130, 16);
      this.apArtikel.Name = "apArtikel";
      this.apArtikel.Size = new System.Drawing.Size(327, 21);
      this.apArtikel.Suchmodus = false;
      this.apArtikel.TabIndex = 1;
      this.apArtikel.AuswahlGeändert += new System.EventHandler(this.apArtikel_AuswahlGeändert);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.cbAlleLager);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.tbZeichnungsnummer);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.label5);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.apArtikel);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.tbSN);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.buObjekt);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.tbCN);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.lpLager);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.label1);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) label4);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) this.label2);
      this.groupBox1.Controls.Add((System.Windows.Forms.Control) label3);
      this.groupBox1.Location = new System.Drawing.Point(2, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(486, 163);
      this.groupBox1.TabIndex = 12;
      this.groupBox1.TabStop = false;
      this.cbAlleLager.AutoSize = true;
      this.cbAlleLager.Location = new System.Drawing.Point(385, 78);
      this.cbAlleLager.Name = "cbAlleLager";
      this.cbAlleLager.Size = new System.Drawing.Size(81, 19);
      this.cbAlleLager.TabIndex = 12;
      this.cbAlleLager.Text = "Alle Lager";
      this.cbAlleLager.UseVisualStyleBackColor = true;
      this.tbZeichnungsnummer.Location = new System.Drawing.Point(130, 131);
      this.tbZeichnungsnummer.MaxLength = 32767;
      this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
      this.tbZeichnungsnummer.Size = new System.Drawing.Size(229, 21);
      this.tbZeichnungsnummer.TabIndex = 10;
      this.label5.Location = new System.Drawing.Point(6, 132);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(131, 21);
      this.label5.TabIndex = 11;
      this.label5.Text = "Zeichnungsnummer";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(490, 196);
      this.Controls.Add((System.Windows.Forms.Control) this.groupBox1);
      this.Controls.Add((System.Windows.Forms.Control) this.buWeiter);
      this.Controls.Add((System.Windows.Forms.Control) this.buAbbrechen);
      this.Name = nameof (NewEntrySelectionForm);
      this.Text = "Neue Position anlegen";
      ((System.ComponentModel.ISupportInitialize) this.errorProvider1).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
