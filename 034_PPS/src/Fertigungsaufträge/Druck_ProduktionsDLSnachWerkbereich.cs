/*
 * Builds per-work-area production route sheets for one manufacturing order, each listing its work
 * steps under a header line with blank quantity, remark, name and date fields. The public Drucken
 * goes through the order's Arbeitsgang sub-positions in sorted order and works out the work areas
 * of each in-house step. It adds a Zeile to the sheet of every such area; in-house steps without
 * an area go to key 0, and external-service steps go to key -1 only when the order's print option
 * bit is set. Sheets are ordered by first-seen area, then 0, then -1. The private Drucken writes
 * them into a master table and a detail table linked by a running number and shows them in a
 * PreviewForm with the detail table as subreport. The Werkbereich cache flag is on for the whole
 * run and reset in finally.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;
using PPS.Organisationseinheiten;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge.Druckoptionen;
using FormularModul;


namespace PPS.Fertigungsaufträge
{
  public class Druck_ProduktionsDLSnachWerkbereich
  {
    /// <summary>
    /// One line of a sheet; the parameterless constructor builds the header line with the column
    /// captions.
    /// </summary>
    private class Zeile
    {
      public string PosNr;
      public string AGbez;
      public string Menge = "";
      public string Bemerkung = "";
      public string Name = "";
      public string Datum = "";

      /// <summary>
      /// Menge, Bemerkung, Name and Datum keep their empty defaults, so these fields print blank.
      /// </summary>
      public Zeile(string posNr, string agBez)
      {
        this.PosNr = posNr;
        this.AGbez = agBez;
      }
      public Zeile()
      {
        this.PosNr = "Pos.-Nr.";
        this.AGbez = "Arbeitsgang (AG)";
        this.Menge = "übergebene Menge";
        this.Bemerkung = "Bemerkung";
        this.Name = "Name";
        this.Datum = "Datum";
      }
    }

    public string FaNr = "";
    public string BestellungNr = "";
    public string TechnologieNr = "";
    public string Bez1 = "";
    public string Bez2 = "";
    public string Werkbereich = "";

    /// <summary>
    /// Every sheet starts with the header Zeile as its first entry, before any work-step lines.
    /// </summary>
    private Druck_ProduktionsDLSnachWerkbereich(Fertigungsauftrag fa, string werkbereich, string bestellungNummer)
    {
      this.FaNr = fa.VolleNummer;
      this.BestellungNr = bestellungNummer;
      this.TechnologieNr = fa.Technologie.Nummer;
      this.Bez1 = fa.Technologie.Nummer;
      this.Bez2 = fa.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
      this.Werkbereich = werkbereich;

      entries.Add(new Zeile());
    }
    private List<Zeile> entries = new List<Zeile>();

    public static void Drucken(Fertigungsauftrag fa)
    {
      // key=-1: Fremdleistung; key=0: kein Werkbereich zugewiesen;
      SortedList<int, Druck_ProduktionsDLSnachWerkbereich> liste = new SortedList<int, Druck_ProduktionsDLSnachWerkbereich>();
      List<int> wbIds = new List<int>();
      // Voucher numbers joined with ", " and used as BestellungNr on every sheet, e.g. "B1, B2".
      string nummern = "";
      foreach (string c in BelegZuordnungCollection.BelegNummern(fa.ID))
        nummern += c + ", ";
      if (nummern.Length > 2)
        nummern = nummern.Substring(0, nummern.Length - 2);

      try
      {
        PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = true;

        ArrayList al = new ArrayList();
        if (fa != null && fa.HauptPosition != null)
        {
          foreach (FertigungsauftragPosition p in fa.HauptPosition.UnterPositionen)
          {
            if (p.Typ == PositionsTyp.Arbeitsgang)
              al.Add(p);
          }
        }
        al.Sort(new FertigungsauftragPositionComparer());

        foreach (FertigungsauftragPosition f in al)
        {
          TechnologiePosition tp = f.TechPosition;

          // Steps allowing neither Eigenleistung nor Fremdleistung are skipped; when both are
          // allowed, only the in-house branch runs.
          if (tp.CanEigenleistung || tp.CanFremdleistung)
          {
            if (tp.CanEigenleistung)
            {
              List<int> wbs = new List<int>();
              Werkbereich lastWb = null;
              // A non-zero WerkbereichID on the Arbeitsgang is the step's only area, and its
              // resources are then not examined.
              if (tp.Arbeitsgang.WerkbereichID != 0)
                wbs.Add(tp.Arbeitsgang.WerkbereichID);
              else
              {
                foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er in tp.Arbeitsgang.Eigenleistung.Ressourcen)
                {
                  // Reset per resource, so lastWb ends up holding the area of the last resource
                  // that set it; it only serves below to avoid a lookup.
                  lastWb = null;
                  if (er.Ressource.StrukturTyp == StrukturTyp.MaschinenPosition
                      || er.Ressource.StrukturTyp == StrukturTyp.MaschinenKonfiguration)
                  {
                    if (er.Ressource.Werkbereich != null)
                    {
                      lastWb = er.Ressource.Werkbereich;
                      // Skips adding an area ID the list already holds.
                      if (wbs.Contains(lastWb.ID))
                        continue;
                      wbs.Add(lastWb.ID);
                    }
                  }
                  else if (er.Ressource.StrukturTyp == StrukturTyp.MaschinenPool
                    || er.Ressource.StrukturTyp == StrukturTyp.MaschinenGruppe)
                  {
                    // Pools and machine groups contribute every work-area ID they load.
                    foreach (int id in ((PoolBase)er.Ressource).LoadWerkbereichIDs())
                      if (!wbs.Contains(id))
                        wbs.Add(id);
                  }
                  else if (er.Ressource.StrukturTyp == StrukturTyp.AKGruppe)
                  {
                    foreach (int id in ((ArbeitskraftGruppe)er.Ressource).LoadWerkbereichIDs())
                      if (!wbs.Contains(id))
                        wbs.Add(id);
                  }
                  else if (er.Ressource.Werkbereich != null)
                  {
                    lastWb = er.Ressource.Werkbereich;
                    if (!wbs.Contains(lastWb.ID))
                      wbs.Add(lastWb.ID);
                  }
                }
              }

              // No area found for an in-house step: the line goes to the shared sheet under key 0,
              // created on first use.
              if (wbs.Count == 0)
              {
                //keinen Werkbereich gefunden -> unter key=0 eintragen
                if (!liste.ContainsKey(0))
                  liste.Add(0, new Druck_ProduktionsDLSnachWerkbereich(fa, "kein Werkbereich zugeordnet", nummern));

                liste[0].entries.Add(new Zeile(f.PositionsNummerText, tp.Arbeitsgang.Bezeichnung));
              }
              else
              {
                //eintragen
                foreach (int wbId in wbs)
                {
                  if (!liste.ContainsKey(wbId))
                  {
                    // Reuses lastWb when it matches this ID; otherwise GetWerkbereich supplies the
                    // name, which happens whenever only the Arbeitsgang's own ID was used.
                    if (lastWb == null || lastWb.ID != wbId)
                      lastWb = PPS.Organisationseinheiten.Werkbereich.GetWerkbereich(wbId);
                    liste.Add(wbId, new Druck_ProduktionsDLSnachWerkbereich(fa, lastWb.Bereich.Bezeichnung, nummern));
                    // Only real area keys go into wbIds; keys 0 and -1 are appended separately at
                    // the end.
                    wbIds.Add(wbId);
                  }
                  liste[wbId].entries.Add(new Zeile(f.PositionsNummerText, tp.Arbeitsgang.Bezeichnung));
                }
              }
            }
            else if ((fa.Druckoptionen & (int)FADruckOptionen.FLPDLSnachWB) != 0)
            {
              if (!liste.ContainsKey(-1))
                liste.Add(-1, new Druck_ProduktionsDLSnachWerkbereich(fa, "Fremdleistung", nummern));

              liste[-1].entries.Add(new Zeile(f.PositionsNummerText, tp.Arbeitsgang.Bezeichnung));
            }
          }
        }

        if (fa != null)
        {
          List<Druck_ProduktionsDLSnachWerkbereich> l = new List<Druck_ProduktionsDLSnachWerkbereich>();

          // Area sheets come first in first-seen order, then the sheet without area, then external
          // service.
          foreach (int id in wbIds)
            l.Add(liste[id]);

          if (liste.ContainsKey(0))
            l.Add(liste[0]);

          if (liste.ContainsKey(-1))
            l.Add(liste[-1]);

          Drucken(l);
        }
      }
      finally
      {
        PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = false;
      }
    }

    /// <summary>
    /// Writes one master row per sheet and one detail row per Zeile, header line included, so every
    /// detail group starts with the caption line.
    /// </summary>
    private static void Drucken(List<Druck_ProduktionsDLSnachWerkbereich> liste)
    {
      DataTable dt_PDLSnachWB = new DataTable("PDLSnachWB");

      DataColumn dchID = dt_PDLSnachWB.Columns.Add("dchID", typeof(int));
      DataColumn FaNr = dt_PDLSnachWB.Columns.Add("FaNr", typeof(string));
      DataColumn BestellungNr = dt_PDLSnachWB.Columns.Add("BestellungNr", typeof(string));
      DataColumn TechnologieNr = dt_PDLSnachWB.Columns.Add("TechnologieNr", typeof(string));
      DataColumn Bez1 = dt_PDLSnachWB.Columns.Add("Bez1", typeof(string));
      DataColumn Bez2 = dt_PDLSnachWB.Columns.Add("Bez2", typeof(string));
      DataColumn Werkbereich = dt_PDLSnachWB.Columns.Add("Werkbereich", typeof(string));

      DataTable dt_PDLSnachWBZeile = new DataTable("PDLSnachWBZeile");
      DataColumn dcID = dt_PDLSnachWBZeile.Columns.Add("dcID", typeof(int));
      DataColumn PosNr = dt_PDLSnachWBZeile.Columns.Add("PosNr", typeof(string));
      DataColumn AGbez = dt_PDLSnachWBZeile.Columns.Add("AGbez", typeof(string));
      DataColumn Menge = dt_PDLSnachWBZeile.Columns.Add("Menge", typeof(string));
      DataColumn Bemerkung = dt_PDLSnachWBZeile.Columns.Add("Bemerkung", typeof(string));
      DataColumn Name = dt_PDLSnachWBZeile.Columns.Add("Name", typeof(string));
      DataColumn Datum = dt_PDLSnachWBZeile.Columns.Add("Datum", typeof(string));

      // Running 1-based number linking each master row with its detail rows.
      int id = 0;

      foreach (Druck_ProduktionsDLSnachWerkbereich d in liste)
      {
        DataRow r = dt_PDLSnachWB.NewRow();
        // The pre-increment gives the first sheet 1; the detail rows below reuse the same value.
        r[dchID] = ++id;
        r[FaNr] = d.FaNr;
        r[BestellungNr] = d.BestellungNr;
        r[TechnologieNr] = d.TechnologieNr;
        r[Bez1] = d.Bez1;
        r[Bez2] = d.Bez2;
        r[Werkbereich] = d.Werkbereich;

        dt_PDLSnachWB.Rows.Add(r);

        foreach (Zeile z in d.entries)
        {
          DataRow r2 = dt_PDLSnachWBZeile.NewRow();
          r2[dcID] = id;
          r2[PosNr] = z.PosNr;
          r2[AGbez] = z.AGbez;
          r2[Menge] = z.Menge;
          r2[Bemerkung] = z.Bemerkung;
          r2[Name] = z.Name;
          r2[Datum] = z.Datum;

          dt_PDLSnachWBZeile.Rows.Add(r2);
        }
      }

      DataSet ds = new DataSet();
      ds.Tables.Add(dt_PDLSnachWB);
      ds.Tables.Add(dt_PDLSnachWBZeile);

      // Registers the detail table as the subreport source under its table name.
      SubreportDataSource[] srds = new SubreportDataSource[] {
        new SubreportDataSource("PDLSnachWBZeile", dt_PDLSnachWBZeile)
      };

      // The numeric arguments are passed as given, and the DataSet holds both the master and the
      // detail table.
      PreviewForm fcForm = new PreviewForm(User.Current, 13, 2, 8, 0, null, ds, null, true, srds);
      MdiHelper.AddChild(fcForm, ZephirBaseForm.MainWindow);
    }
  }
}
