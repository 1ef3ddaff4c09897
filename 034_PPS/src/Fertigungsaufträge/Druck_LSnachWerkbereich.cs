/*
 * Builds a print preview for one manufacturing order that lists each in-house work step together
 * with its work areas, machines and staff, grouped by work area. Drucken collects the order's
 * Arbeitsgang sub-positions whose technology position allows Eigenleistung and sorts them. It
 * turns each one into an instance of this class and files it in a SortedList under one work-area
 * key. It then joins the groups in first-seen order with a page-break marker row between them,
 * fills the "LSnachWB" DataTable and opens it in a PreviewForm as an MDI child. The static
 * Werkbereich cache flag is on only while the data is gathered and is reset in a finally block.
 */
using PPS.Ressourcen.Maschinen;
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using PPS.Organisationseinheiten;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using FormularModul;


namespace PPS.Fertigungsaufträge
{
  /// <summary>
  /// Each instance is one printed row; with the constructor private, rows and page-break markers
  /// are only created inside Drucken.
  /// </summary>
  public class Druck_LSnachWerkbereich
  {
    /// <summary>
    /// Holds the joined voucher numbers, then "  /  ", then the order's full number.
    /// </summary>
    public string FaNr = "";
    public string BestellungNr = "";
    public string TechnologieNr = "";
    public string Bez1 = "";
    public string Bez2 = "";
    public string Arbeitsgang = "";
    public string AGnr = "";
    public string PosNr = "";
    public string Werkbereich = "";
    public string Maschine = "";
    public string Mitarbeiter = "";
    public string Vorgaben = "";
    public string FAbc;
    public string AGbc;
    /// <summary>
    /// May stay null; the row then prints Menge as "0" and an empty unit.
    /// </summary>
    public WertEinheit Sollmenge;
    /// <summary>
    /// True only on the separator rows inserted between work-area groups; it is written as 1 into
    /// the Dummy column.
    /// </summary>
    private bool seitenumbruch;

    private Druck_LSnachWerkbereich()
    {
    }

    /// <summary>
    /// Druckt die Liste aus für einen kompletten Fertigungsauftrag
    /// </summary>
    public static void Drucken(Fertigungsauftrag fa)
    {
      // Groups rows by the work-area ID they are filed under; -1 collects steps for which no work
      // area was found.
      SortedList<int, List<Druck_LSnachWerkbereich>> liste = new SortedList<int, List<Druck_LSnachWerkbereich>>();
      // SortedList orders its keys by ID, so this list records the order in which groups first
      // appear, which follows the sorted positions.
      List<int> wbIds = new List<int>();
      try
      {
        // Lets Werkbereich cache database reads while many lookups run; the finally block switches
        // it off again even if an exception is thrown.
        PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = true;

        ArrayList al = new ArrayList();
        if (fa != null && fa.HauptPosition != null)
        {
          foreach (FertigungsauftragPosition p in fa.HauptPosition.UnterPositionen)
          {
            if (p.Typ == PositionsTyp.Arbeitsgang && p.TechPosition.CanEigenleistung)
            {
              al.Add(p);
            }
          }
        }
        // Sorting here fixes both the row order inside a group and the order in which groups first
        // appear.
        al.Sort(new FertigungsauftragPositionComparer());


        // Joins the voucher numbers, e.g. "B1" and "B2" give "B1, B2  /  ", which is placed before
        // the order number; with no vouchers the prefix stays empty.
        string nummern = "";
        foreach (string c in BelegZuordnungCollection.BelegNummern(fa.ID))
          nummern += c + ", ";
        if (nummern.Length > 2)
          nummern = nummern.Substring(0, nummern.Length - 2) + "  /  ";

        foreach (FertigungsauftragPosition f in al)
        {
          Arbeitsgang ag = f.TechPosition.Arbeitsgang;

          Druck_LSnachWerkbereich z = new Druck_LSnachWerkbereich();
          z.FaNr = nummern + fa.VolleNummer;
          z.TechnologieNr = fa.Technologie.Nummer;
          z.Bez1 = fa.Technologie.Nummer;
          z.Bez2 = fa.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
          z.Arbeitsgang = ag.Bezeichnung;
          z.AGnr = ag.Nummer;
          z.PosNr = f.PositionsNummerText;
          z.Vorgaben = Converter.ConvertToTextIfNot(f.TechPosition.BeschreibungRTF);

          z.FAbc = fa.ID.ToString();
          z.AGbc = ag.ID.ToString();
          z.Sollmenge = f.SollMenge;

          // Work areas of this step, keyed and sorted by ID; the ContainsKey checks below add each
          // area only once.
          SortedList<int, Werkbereich> wbs = new SortedList<int, Werkbereich>();
          // Stays -1 when the Arbeitsgang has no work area of its own; otherwise that area is
          // printed first and used as the group key.
          int wbID = -1;
          if (ag.Werkbereich != null)
          {
            wbs.Add(ag.Werkbereich.ID, ag.Werkbereich);
            wbID = ag.Werkbereich.ID;
          }
          // Each resource type yields work areas differently: single positions carry one
          // Werkbereich, while pools, groups and AK groups load a list of IDs.
          foreach (EigenleistungRessourcen er in ag.Eigenleistung.Ressourcen)
          {
            if (er.Ressource.StrukturTyp == StrukturTyp.MaschinenPosition || er.Ressource.StrukturTyp == StrukturTyp.MaschinenKonfiguration)
            {
              if (er.Ressource.Werkbereich != null && !wbs.ContainsKey(er.Ressource.Werkbereich.ID))
                wbs.Add(er.Ressource.Werkbereich.ID, er.Ressource.Werkbereich);

              if (er.Ressource.IsHumanRessource)
                z.Mitarbeiter += er.Ressource.Bezeichnung + "; ";
              else
                z.Maschine += er.Ressource.Bezeichnung + "; ";
            }
            else if (er.Ressource.StrukturTyp == StrukturTyp.MaschinenPool || er.Ressource.StrukturTyp == StrukturTyp.MaschinenGruppe)
            {
              // Pool IDs are resolved through GetWerkbereich, which can use the cache switched on
              // above.
              foreach (int id in ((PoolBase)er.Ressource).LoadWerkbereichIDs())
                if (!wbs.ContainsKey(id))
                  wbs.Add(id, PPS.Organisationseinheiten.Werkbereich.GetWerkbereich(id));

              if (er.Ressource.IsHumanRessource)
                z.Mitarbeiter += er.Ressource.Bezeichnung + "; ";
              else
                z.Maschine += er.Ressource.Bezeichnung + "; ";
            }
            else if (er.Ressource.StrukturTyp == StrukturTyp.AKGruppe)
            {
              foreach (int id in ((ArbeitskraftGruppe)er.Ressource).LoadWerkbereichIDs())
                if (!wbs.ContainsKey(id))
                  wbs.Add(id, PPS.Organisationseinheiten.Werkbereich.GetWerkbereich(id));

              z.Mitarbeiter += er.Ressource.Bezeichnung + "; ";
            }
            else if (er.Ressource.StrukturTyp == StrukturTyp.ArbeitskraftPosition)
            {
              if (er.Ressource.Werkbereich != null && !wbs.ContainsKey(er.Ressource.Werkbereich.ID))
                wbs.Add(er.Ressource.Werkbereich.ID, er.Ressource.Werkbereich);

              z.Mitarbeiter += er.Ressource.Bezeichnung + "; ";
            }
          }
          // Without an own area the names follow ascending ID; otherwise the own area comes first,
          // e.g. own ID 7 with IDs 3 and 9 gives 7, 3, 9.
          if (wbID == -1)
          {
            foreach (Werkbereich wb in wbs.Values)
              z.Werkbereich += wb.Bereich.Bezeichnung + "; ";
          }
          else
          {
            z.Werkbereich += wbs[wbID].Bereich.Bezeichnung + "; ";
            foreach (Werkbereich wb in wbs.Values)
              if (wb.ID != wbID)
                z.Werkbereich += wb.Bereich.Bezeichnung + "; ";
          }

          // Removes the trailing "; " added after the last name.
          if (z.Werkbereich.Length > 2)
            z.Werkbereich = z.Werkbereich.Substring(0, z.Werkbereich.Length - 2);
          if (z.Mitarbeiter.Length > 2)
            z.Mitarbeiter = z.Mitarbeiter.Substring(0, z.Mitarbeiter.Length - 2);
          if (z.Maschine.Length > 2)
            z.Maschine = z.Maschine.Substring(0, z.Maschine.Length - 2);

          // A step with no work area, machine or staff gets no row at all; otherwise empty fields
          // are filled with "kein" or "keine".
          if (z.Werkbereich.Length != 0 || z.Maschine.Length != 0 || z.Mitarbeiter.Length != 0)
          {
            if (z.Werkbereich.Length == 0)
              z.Werkbereich = "kein";
            if (z.Mitarbeiter.Length == 0)
              z.Mitarbeiter = "kein";
            if (z.Maschine.Length == 0)
              z.Maschine = "keine";

  
            // Without an own area the row is filed under the lowest collected ID; if nothing was
            // collected the key stays -1.
            if (wbs.Count > 0 && wbID == -1)
              wbID = wbs.Values[0].ID;

            // The first row for a key creates its group and records the key in wbIds so output
            // keeps first-seen order.
            if (!liste.ContainsKey(wbID))
            {
              List<Druck_LSnachWerkbereich> l = new List<Druck_LSnachWerkbereich>();
              l.Add(z);
              liste.Add(wbID, l);
              wbIds.Add(wbID);
            }
            else
              liste[wbID].Add(z);
          }
        }
      }
      finally
      {
        PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = false;
      }

      List<Druck_LSnachWerkbereich> list = new List<Druck_LSnachWerkbereich>();
      // Appends each group followed by an empty instance marked as a page break.
      foreach (int id in wbIds)
      {
        List<Druck_LSnachWerkbereich> l = liste[id];
        list.AddRange(l);
        Druck_LSnachWerkbereich s = new Druck_LSnachWerkbereich();
        s.seitenumbruch = true;
        list.Add(s);
      }
      // Drops the marker after the last group so no break follows the final row.
      if (list.Count > 0)
        list.RemoveAt(list.Count - 1);


      DataTable dt_LSnachWB = new DataTable("LSnachWB");

      DataColumn FaNr = dt_LSnachWB.Columns.Add("FaNr", typeof(string));
      DataColumn BestellungNr = dt_LSnachWB.Columns.Add("BestellungNr", typeof(string));
      DataColumn TechnologieNr = dt_LSnachWB.Columns.Add("TechnologieNr", typeof(string));
      DataColumn Bez1 = dt_LSnachWB.Columns.Add("Bez1", typeof(string));
      DataColumn Bez2 = dt_LSnachWB.Columns.Add("Bez2", typeof(string));
      DataColumn Werkbereich = dt_LSnachWB.Columns.Add("Werkbereich", typeof(string));
      DataColumn Arbeitsgang = dt_LSnachWB.Columns.Add("Arbeitsgang", typeof(string));
      DataColumn AGnr = dt_LSnachWB.Columns.Add("AGnr", typeof(string));
      DataColumn PosNr = dt_LSnachWB.Columns.Add("PosNr", typeof(string));

      DataColumn Vorgaben = dt_LSnachWB.Columns.Add("Vorgaben", typeof(string));
      DataColumn Mitarbeiter = dt_LSnachWB.Columns.Add("Mitarbeiter", typeof(string));
      DataColumn Maschine = dt_LSnachWB.Columns.Add("Maschine", typeof(string));

      DataColumn Menge = dt_LSnachWB.Columns.Add("Menge", typeof(string));
      DataColumn MengeWE = dt_LSnachWB.Columns.Add("MengeWE", typeof(string));

      DataColumn FAbc = dt_LSnachWB.Columns.Add("FAbc", typeof(string));
      DataColumn AGbc = dt_LSnachWB.Columns.Add("AGbc", typeof(string));
      // Integer flag column: 1 on separator rows, 0 on data rows.
      DataColumn Dummy = dt_LSnachWB.Columns.Add("Dummy", typeof(int));

      foreach (Druck_LSnachWerkbereich d in list)
      {
        DataRow r = dt_LSnachWB.NewRow();
        r[FaNr] = d.FaNr;
        r[BestellungNr] = d.BestellungNr;
        r[TechnologieNr] = d.TechnologieNr;
        r[Bez1] = d.Bez1;
        r[Bez2] = d.Bez2;
        r[Werkbereich] = d.Werkbereich;
        r[Arbeitsgang] = d.Arbeitsgang;
        r[AGnr] = d.AGnr;
        r[PosNr] = d.PosNr;

        r[Vorgaben] = d.Vorgaben;
        r[Mitarbeiter] = d.Mitarbeiter;
        r[Maschine] = d.Maschine;

        if (d.Sollmenge == null)
        {
          r[Menge] = "0";
          r[MengeWE] = "";
        }
        else {
          // Formats with four decimals, strips up to four trailing zeros, then a trailing comma;
          // with a comma separator 12.5 gives "12,5000", then "12,5", and 3 gives "3,0000", then
          // "3".
          string s =  d.Sollmenge.Wert.ToString("n4");
          for (int i=0;i<4;i++)
            if (s[s.Length - 1] == '0')
              s = s.Substring(0, s.Length - 1);
          if (s.EndsWith(","))
            s = s.Substring(0, s.Length - 1);
          r[Menge] = s;
          // The unit column stays empty when the quantity has no current unit.
          r[MengeWE] = d.Sollmenge.AktEinheit == null ? "" : d.Sollmenge.AktEinheit.Bezeichnung;
        }

        r[FAbc] = d.FAbc;
        r[AGbc] = d.AGbc;
        r[Dummy] = d.seitenumbruch ? 1 : 0;

        dt_LSnachWB.Rows.Add(r);
      }

      DataSet ds = new DataSet();
      ds.Tables.Add(dt_LSnachWB);

      // The numeric arguments are passed as given, and the DataSet holds only the "LSnachWB"
      // table.
      PreviewForm fcForm = new PreviewForm(User.Current, 13, 2, 7, 0, true, ds);
      MdiHelper.AddChild(fcForm, ZephirBaseForm.MainWindow);

    }
  }
}
