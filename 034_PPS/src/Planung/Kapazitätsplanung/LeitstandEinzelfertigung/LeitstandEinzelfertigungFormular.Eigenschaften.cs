/*
 * Sets up the form's list views, stores and restores per-user view settings, and handles its
 * filter and input controls. InitListViewSort gives every list view a sort type per column.
 * BenutzereinstellungenLaden and BenutzereinstellungenSpeichern read and write the time-scale
 * index, a two-bit parameter word and the date range. The filter checkbox handlers keep the four
 * filters in combinations that Suchtyp can map to a search type. The shared isLoading flag stops
 * handlers from reacting to changes other handlers make, and geladen holds back reloads until data
 * has been loaded once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using LVCT = WindowsControlLibrary.ZephirColumnTypes;

using WaWi;
using WaWi.Belege.Interfaces;
using WaWi.Artikel;
using WaWi.Geschäftspartner;

using AnlagenBuchhaltung;

using FiBuModul;

using PersonalModul;

using ProjektModul;



using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
  public partial class LeitstandEinzelfertigungFormular: ZephirBaseForm2, IFertigungsauftragGetter
  {
    #region Init
    #region Spaltentypen

    /// <summary>
    /// Each array is sized to the current column count and filled through the column headers' Index
    /// values, so the types follow the columns wherever they sit; columns not named here keep the
    /// enum's default value.
    /// </summary>
    private void InitListViewSort()
    {
      LVCT[] types;

      types = new LVCT[ lvZuordnungen.Columns.Count ];
      types[ chZRAuftrag.Index ] = LVCT.STRING;
      types[ chZRArtNr.Index ] = LVCT.STRING;
      types[ chZRArtBez.Index ] = LVCT.STRING;
      types[ chZRFA.Index ] = LVCT.STRING;
      types[ chZRPos.Index ] = LVCT.INT;
      types[ chZRAGNr.Index ] = LVCT.STRING;
      types[ chZRAGBez.Index ] = LVCT.STRING;
      types[ chZRRüst.Index ] = LVCT.STRING;
      types[ chZRKommentar.Index ] = LVCT.STRING;
      types[ chZRZeitBrutto.Index ] = LVCT.INTERVAL;
      types[ chZRZeitNetto.Index ] = LVCT.INTERVAL;
      types[ chZRKunden.Index ] = LVCT.STRING;
      lvZuordnungen.SetColumnTypes( types );

      types = new LVCT[ lvLefZuordnungen.Columns.Count ];
      types[ chLEFpos.Index ] = LVCT.INT;
      types[ chLEFarbeitsgang.Index ] = LVCT.STRING;
      types[ chLEFzuordnung.Index ] = LVCT.INTERVAL;
      types[ chLEFstart.Index ] = LVCT.DATE;
      types[ chLEFende.Index ] = LVCT.DATE;
      types[ chLEFbrutto.Index ] = LVCT.INTERVAL;
      types[ chLEFnetto.Index ] = LVCT.INTERVAL;
      types[ chLEFak.Index ] = LVCT.INT;
      types[ chLEFbezeichnung.Index ] = LVCT.STRING;
      lvLefZuordnungen.SetColumnTypes( types );

      types = new LVCT[ lvMeldungen.Columns.Count ];
      types[ chFSymbol.Index ] = LVCT.INTERVAL;
      types[ chFText.Index ] = LVCT.STRING;
      types[ chFArt.Index ] = LVCT.STRING;
      types[ chFBetroffen.Index ] = LVCT.STRING;
      lvMeldungen.SetColumnTypes( types );

      types = new LVCT[ lvFA.Columns.Count ];
      types[ chFA.Index ] = LVCT.INTERVAL;
      types[ chFAartikel.Index ] = LVCT.STRING;
      types[ chFAwert.Index ] = LVCT.MONEY;
      types[ chFAkostenPlan.Index ] = LVCT.MONEY;
      types[ chFAkostenIst.Index ] = LVCT.MONEY;
      types[ chFAkostenPlanAnt.Index ] = LVCT.MONEY;
      types[ chFAkostenIstAnt.Index ] = LVCT.MONEY;
      types[ chFAwertIst.Index ] = LVCT.MONEY;
      types[ chFAkhSoll.Index ] = LVCT.MONEY;
      types[ chFAkhIst.Index ] = LVCT.MONEY;
      types[ chFAzeitPlan.Index ] = LVCT.INTERVAL;
      types[ chFAzeitIst.Index ] = LVCT.INTERVAL;
      types[ chFAkostenRate.Index ] = LVCT.INTERVAL;
      types[ chFAzeitRate.Index ] = LVCT.INTERVAL;
      types[ chFAbeginn.Index ] = LVCT.DATE;
      types[ chFAende.Index ] = LVCT.DATE;
      types[ chFAbeginnIst.Index ] = LVCT.DATE;
      types[ chFAendeIst.Index ] = LVCT.DATE;
      types[ chFAzeLäuft.Index ] = LVCT.STRING;
      types[ chFAzn.Index ] = LVCT.STRING;
      lvFA.SetColumnTypes( types );

      types = new LVCT[ lvAG.Columns.Count ];
      types[ chAGpos.Index ] = LVCT.INT;
      types[ chAG.Index ] = LVCT.STRING;
      types[ chAGzuordnung.Index ] = LVCT.STRING;
      types[ chAGbearbTyp.Index ] = LVCT.STRING;
      types[ chAGkostenPlan.Index ] = LVCT.MONEY;
      types[ chAGkostenIst.Index ] = LVCT.MONEY;
      types[ chAGkostenPlanAnt.Index ] = LVCT.MONEY;
      types[ chAGkostenIstAnt.Index ] = LVCT.MONEY;
      types[ chAGkhSoll.Index ] = LVCT.MONEY;
      types[ chAGkhIst.Index ] = LVCT.MONEY;
      types[ chAGzeitSoll.Index ] = LVCT.INTERVAL;
      types[ chAGzeitIst.Index ] = LVCT.INTERVAL;
      types[ chAGkostenRate.Index ] = LVCT.INTERVAL;
      types[ chAGzeitRate.Index ] = LVCT.INTERVAL;
      types[ chAGbeginn.Index ] = LVCT.DATE;
      types[ chAGende.Index ] = LVCT.DATE;
      types[ chAGbeginnIst.Index ] = LVCT.DATE;
      types[ chAGendeIst.Index ] = LVCT.DATE;
      types[ chAGabgeschlossen.Index ] = LVCT.STRING;
      types[ chAGzeLäuft.Index ] = LVCT.STRING;
      lvAG.SetColumnTypes( types );

      types = new LVCT[ lvMO.Columns.Count ];
      types[ chMO.Index ] = LVCT.INTERVAL;
      types[ chMOkostenPlan.Index ] = LVCT.MONEY;
      types[ chMOkostenIst.Index ] = LVCT.MONEY;
      types[ chMOkhSoll.Index ] = LVCT.MONEY;
      types[ chMOkhIst.Index ] = LVCT.MONEY;
      types[ chMOzeitSoll.Index ] = LVCT.INTERVAL;
      types[ chMOzeitIst.Index ] = LVCT.INTERVAL;
      types[ chMOkostenRate.Index ] = LVCT.INTERVAL;
      types[ chMOzeitRate.Index ] = LVCT.INTERVAL;
      types[ chMObeginn.Index ] = LVCT.DATE;
      types[ chMOende.Index ] = LVCT.DATE;
      types[ chMObeginnIst.Index ] = LVCT.DATE;
      types[ chMOendeIst.Index ] = LVCT.DATE;
      lvMO.SetColumnTypes( types );

      types = new LVCT[ lvBelege.Columns.Count ];
      types[ cbBelege.Index ] = LVCT.STRING;
      types[ chBelegePos.Index ] = LVCT.STRING;
      types[ chBelegeKndNr.Index ] = LVCT.STRING;
      types[ chBelegeKunde.Index ] = LVCT.STRING;
      types[ chBelegeMenge.Index ] = LVCT.INTERVAL;
      types[ chBelegeEP.Index ] = LVCT.STRING;
      types[ chBelegeGP.Index ] = LVCT.STRING;
      types[ chBelegeLiefer.Index ] = LVCT.DATE;
      lvBelege.SetColumnTypes( types );

      types = new LVCT[ lvMaschinen.Columns.Count ];
      types[ chSTmaschNr.Index ] = LVCT.INT;
      types[ chSTmaschBez.Index ] = LVCT.STRING;
      types[ chSTsollh.Index ] = LVCT.INTERVAL;
      types[ chSTplanh.Index ] = LVCT.INTERVAL;
      types[ chSTplanhbis.Index ] = LVCT.INTERVAL;
      types[ chSTplanaus.Index ] = LVCT.INTERVAL;
      types[ chSTisth.Index ] = LVCT.INTERVAL;
      types[ chSTistaus.Index ] = LVCT.INTERVAL;
      types[ chSTplanrest.Index ] = LVCT.INTERVAL;
      types[ chSTprognoseh.Index ] = LVCT.INTERVAL;
      types[ chSTsollk.Index ] = LVCT.MONEY;
      types[ chSTsollks.Index ] = LVCT.MONEY;
      types[ chSTplanks.Index ] = LVCT.MONEY;
      types[ chSTprogks.Index ] = LVCT.MONEY;
      lvMaschinen.SetColumnTypes( types );
    }
    #endregion
    #region Benutzereinstellungen

    protected override void BenutzereinstellungenLaden()
    {
      base.BenutzereinstellungenLaden();

      // Defaults to index 4 when nothing is stored; AnzeigeModus uses this value as an index into
      // Anzeigemodus.GetAnzeigeModi().
      zeitskalenAuflösungIndex = User.Current.GetIntValue( GetType(), "LEFzeitskalenaufl", 4 );
      // Bit 1 set means month mode and bit 2 set means narrow bars, so a stored 3 selects month
      // mode with narrow bars and 0 selects a from/to range with wide bars.
      int paras = User.Current.GetIntValue( GetType(), "LEFparameter", 0 );
      rbMonat.Checked = ( paras & 1 ) == 1;
      rbVonBis.Checked = ! rbMonat.Checked;
      panelZeichenbereich.BreiteBalken = ! ( ( paras & 2 ) == 2 );
      // DateTime.MinValue is the fallback when no date has been stored yet.
      voreinstVon = User.Current.GetDateValue( GetType(), "LEFvon", DateTime.MinValue );
      voreinstBis = User.Current.GetDateValue( GetType(), "LEFbis", DateTime.MinValue );
    }

    protected override void BenutzereinstellungenSpeichern()
    {
      base.BenutzereinstellungenSpeichern();
      // Builds the same bit layout that BenutzereinstellungenLaden decodes, so the two methods
      // must change together.
      int paras = 0;
      if ( rbMonat.Checked ) paras |= 1;
      if ( !panelZeichenbereich.BreiteBalken ) paras |= 2;
      User.Current.SetIntValue( GetType(), "LEFparameter", paras );
      User.Current.SetIntValue( GetType(), "LEFzeitskalenaufl", zeitskalenAuflösungIndex );
      // A date is written only when its picker holds a value; otherwise the value stored earlier
      // is left as it is.
      if( dtZeitVon.ZephirValue != null )
        User.Current.SetDateValue( GetType(), "LEFvon", dtZeitVon.ZephirValue.Date );
      if( dtZeitBis.ZephirValue != null )
        User.Current.SetDateValue( GetType(), "LEFbis", dtZeitBis.ZephirValue.Date );
    }
    #endregion
    #endregion
    #region Dragdrop-Verhalten

    /// <summary>
    /// Ends a drag, makes the dragged item's first assignment current if its gross minutes can be
    /// determined, and then clears the drag item, cursor and start point.
    /// </summary>
    internal void ResetDragDrop()
    {
      DragDropMode = false;
      // Setting AktuelleZuordnung goes through its setter, which also updates the enabled state of
      // buAuswahlFinden and buAuftragJetzt.
      if( LEFdragDropItem != null && LEFdragDropItem.LEFzuordnungen != null && LEFdragDropItem.LEFzuordnungen.Count > 0 && LEFdragDropItem.LEFzuordnungen[ 0 ].BruttoMinutenBestimmbar )
        AktuelleZuordnung = LEFdragDropItem.LEFzuordnungen[ 0 ];
      LEFdragDropItem = null;
      Cursor = Cursors.Default;
      dragStartPoint = new System.Drawing.Point( 0, 0 );
    }
    #endregion
    #region Eigenschaften
    public LeitstandEFNutzereinstellungen NutzerEinstellungen
    {
      get { return this.userSettings; }
    }
    /// <summary>
    /// The form has no single record behind it, so the base class gets null.
    /// </summary>
    protected override IDatensatz Datensatz
    {
      get { return null; }
    }
    /// <summary>
    /// While true, the footer is collapsed to zero height and both splitters shrink to one pixel,
    /// are disabled and stop drawing their bars; setting false puts back the heights saved on
    /// entry.
    /// </summary>
    private Boolean tabAuswertungOderStatusAktiv
    {
      get { return tabAuswertungOderStatusAktivBool; }

      set
      {
        // The early return matters: without it a second true would overwrite the saved heights
        // with the collapsed ones, and the footer would later be restored to zero.
        if( value == tabAuswertungOderStatusAktivBool )
          return;

        this.tabAuswertungOderStatusAktivBool = value;
        if( value )
        {
          panelFooterHeight = panelFooter.Height;
          gbTopHeight = gbTop.Height;
          panelFooter.Height = 0;
          splitterBottom.Height = 1;
          splitterTop.Height = 1;
          splitterBottom.Enabled = false;
          splitterTop.Enabled = false;
          splitterBottom.BalkenZeichnen = false;
          splitterTop.BalkenZeichnen = false;
        }
        else
        {
          panelFooter.Height = panelFooterHeight;
          gbTop.Height = gbTopHeight;
          splitterBottom.Height = 14;
          splitterTop.Height = 14;
          splitterBottom.Enabled = true;
          splitterTop.Enabled = true;
          splitterBottom.BalkenZeichnen = true;
          splitterTop.BalkenZeichnen = true;
          splitterBottom.Refresh();
          splitterTop.Refresh();
        }
        // The resize handlers are called directly with null arguments to redo the layout after the
        // heights change.
        LeitstandEinzelfertigungFormular_Resize( null, null );
        panelAll_Resize( null, null );
      }
    }

    /// <summary>
    /// Maps the four filter checkboxes to a search type. For example, offers, orders and closed
    /// checked with not-closed unchecked gives ALLES_ABGESCHLOSSEN; offers alone gives ANGEBOTE;
    /// orders with both state filters gives AUFTRÄGE.
    /// </summary>
    internal LEFsuchtyp Suchtyp
    {
      get
      {
        if( cbFilterAN.Checked )
        {
          if( cbFilterFA.Checked )
          {
            if( cbFilterAbg.Checked )
            {
              if( cbFilterNichtAbg.Checked ) return LEFsuchtyp.ALLES;
              else return LEFsuchtyp.ALLES_ABGESCHLOSSEN;
            }
            else return LEFsuchtyp.ALLES_NICHT_ABGESCHLOSSEN;
          }
          else return LEFsuchtyp.ANGEBOTE;
        }
        else // cbFilterFA.Checked ist hier immer true
        {
          // The else branch depends on the checkbox handlers, which never leave offers and orders
          // both unchecked.
          if( cbFilterAbg.Checked )
          {
            if( cbFilterNichtAbg.Checked ) return LEFsuchtyp.AUFTRÄGE;
            else return LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN;
          }
          else return LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN;
        }
      }
    }

    /// <summary>
    /// Storing an assignment also enables the find button only for a non-null assignment with
    /// determinable gross minutes, and enables the "now" button once data is loaded.
    /// </summary>
    internal LEFzuordnung AktuelleZuordnung
    {
      get { return this.aktuelleZuordnung; }
      set
      {
        this.aktuelleZuordnung = value;
        buAuswahlFinden.Enabled = ( value != null ) && value.BruttoMinutenBestimmbar;
        buAuftragJetzt.Enabled = geladen;
      }
    }
    internal Boolean Geladen
    {
      get { return geladen; }
    }
    public Anzeigemodus.Art AnzeigeModus
    {
      // The stored resolution index picks an entry from GetAnzeigeModi(), which is cast to the
      // enum.
      get { return ( Anzeigemodus.Art )Anzeigemodus.GetAnzeigeModi()[ zeitskalenAuflösungIndex ]; }
    }
    /// <summary>
    /// Step width in minutes for each display mode: Tag_klein gives 1440, one day; Woche_groß gives
    /// 5040, that is 84 hours; any other mode falls to the default of 10080, one week.
    /// </summary>
    private int SprungIntervalInMin
    {
      get
      {
        switch( this.AnzeigeModus )
        {
          case Anzeigemodus.Art.Stunde_groß:
            return 60;
          case Anzeigemodus.Art.Stunde_klein:
            return 120;
          case Anzeigemodus.Art.Tag_groß:
            return 360;
          case Anzeigemodus.Art.Tag_klein:
            return 1440;
          case Anzeigemodus.Art.Woche_groß:
            return 60 * 84;
          default:
            return 60 * 24 * 7;
        }
      }
    }
    public int SuchKundeID
    {
      // Returns 0 when no customer is selected; the other search ID properties follow the same
      // rule.
      get { return ucKunde.Kunde != null ? ucKunde.Kunde.ID : 0; }
    }
    public int SuchArbeitsgangID
    {
      get { return ucArbeitsgang.Arbeitsgang != null ? ucArbeitsgang.Arbeitsgang.ID : 0; }
    }
    public int SuchVarianteID
    {
      get
      {
        // Uses the default variant of the technology's base article; if the technology, the
        // article or the variant is missing, 0 is returned.
        if( ucTechnologie.Technologie != null
          && ucTechnologie.Technologie.BasisArtikel != null
          && ucTechnologie.Technologie.BasisArtikel.DefaultVariante != null )
          return ucTechnologie.Technologie.BasisArtikel.DefaultVariante.ID;
        return 0;
      }
    }
    #endregion
    #region Methoden

    protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
    {
      // Switches back to the first tab before the base class runs its closing logic.
      tabControl.SelectedIndex = 0;
      base.OnClosing( e );
    }

    private void RefreshPanel( object sender, EventArgs e )
    {
      panelZeichenbereich.Refresh();
    }
    #endregion
    #region Events

    private void lvZuordnungen_ItemActivate( object sender, EventArgs e )
    {
      // Activating a row opens editing only while the form is in edit mode.
      if( editiermodus )
        Bearbeiten();
    }

    private void cbFilterAbg_CheckedChanged( object sender, EventArgs e )
    {
      // With orders on, at least one of closed and not-closed must stay checked, so the other box
      // is re-checked. isLoading is raised meanwhile so that box's handler does not reload, and
      // the previous flag value is restored in case this runs inside another handler.
      if( !cbFilterAbg.Checked && !cbFilterNichtAbg.Checked && cbFilterFA.Checked )
      {
        Boolean b = isLoading;
        isLoading = true;
        cbFilterNichtAbg.Checked = true;
        isLoading = b;
      }
      // A single reload happens after the correction, and only once data has been loaded.
      if( !isLoading && geladen )
        Neuladen();
    }

    private void cbFilterNichtAbg_CheckedChanged( object sender, EventArgs e )
    {
      if( !cbFilterAbg.Checked && !cbFilterNichtAbg.Checked && cbFilterFA.Checked )
      {
        Boolean b = isLoading;
        isLoading = true;
        cbFilterAbg.Checked = true;
        isLoading = b;
      }
      if( !isLoading && geladen )
        Neuladen();
    }

    private void cbFilterAN_CheckedChanged( object sender, EventArgs e )
    {
      // Offers and orders may not both be off; unchecking the last one checks orders again. A
      // protected offers box also blocks the reload.
      if( !cbFilterFA.Checked && !cbFilterAN.Checked )
      {
        Boolean b = isLoading;
        isLoading = true;
        cbFilterFA.Checked = true;
        isLoading = b;
      }
      if( !isLoading && !cbFilterAN.Protected && geladen )
        Neuladen();
    }


    private void cbFilterFA_CheckedChanged( object sender, EventArgs e )
    {
      // Everything in this handler runs with isLoading raised, so the other checkbox handlers it
      // triggers do not reload on their own.
      Boolean b = isLoading;
      isLoading = true;
      // With orders off only offers remain, so the state filters are cleared and locked; Suchtyp
      // then returns ANGEBOTE.
      if( !cbFilterFA.Checked ) // FAs dürfen nicht sein, dann nimm alles
      {
        if( !cbFilterAN.Checked )
          cbFilterAN.Checked = true;
        cbFilterAbg.Checked = false;
        cbFilterNichtAbg.Checked = false;
        cbFilterAbg.Protected = true;
        cbFilterNichtAbg.Protected = true;
      }
      else if( !cbFilterAbg.Checked && !cbFilterNichtAbg.Checked )
      {
        cbFilterNichtAbg.Checked = true;
        cbFilterAbg.Checked = true;
        cbFilterAbg.Protected = false;
        cbFilterNichtAbg.Protected = false;
      }
      isLoading = b;
      if( !isLoading && !cbFilterFA.Protected && geladen )
        Neuladen();
    }

    private void rbAuftragEingabe_CheckedChanged( object sender, EventArgs e )
    {
      // The three input radio buttons enable one input, lock the other two and clear them. The
      // order and offer variants react only in edit mode.
      if( rbAuftragEingabe.Checked && editiermodus )
      {
        ucAufträge.Protected = false;
        ucAngebote.Protected = true;
        tbFaEingabe.Protected = true;
        buFaEingabe.Enabled = false;
        tbFaEingabe.Text = "";
        ucAngebote.Beleg = null;
        ucAufträge.Focus();
      }
    }

    private void rbAngebotEingabe_CheckedChanged( object sender, EventArgs e )
    {
      if( rbAngebotEingabe.Checked && editiermodus )
      {
        ucAngebote.Protected = false;
        ucAufträge.Protected = true;
        tbFaEingabe.Protected = true;
        buFaEingabe.Enabled = false;
        ucAufträge.Beleg = null;
        tbFaEingabe.Text = "";
        ucAngebote.Focus();
      }
    }

    private void rbFaEingabe_CheckedChanged( object sender, EventArgs e )
    {
      if( rbFaEingabe.Checked )
      {
        ucAngebote.Protected = true;
        ucAufträge.Protected = true;
        tbFaEingabe.Protected = false;
        buFaEingabe.Enabled = true;
        ucAufträge.Beleg = null;
        ucAngebote.Beleg = null;
        tbFaEingabe.Focus();
      }
    }

    private void cobMonat2_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( isLoading )
        return;
      // A cleared selection is undone by restoring the previous month; monat counts from 1 and the
      // index from 0, so March, monat 3, goes back to index 2.
      if( cobMonat2.SelectedIndex == -1 )
      {
        isLoading = true;
        cobMonat2.SelectedIndex = monat - 1;
        isLoading = false;
        return;
      }
      monat = cobMonat2.SelectedIndex + 1;
      StatusAuswerten();
    }

    private void tbJahr2_Leave( object sender, EventArgs e )
    {
      if( isLoading )
        return;
      // A year outside the range from LeitstandEF.MINDATE to LeitstandEF.MAXDATE is replaced by
      // the last accepted year, and no evaluation runs.
      if( tbJahr2.Value < LeitstandEF.MINDATE.Year || tbJahr2.Value > LeitstandEF.MAXDATE.Year )
      {
        isLoading = true;
        tbJahr2.Value = jahr;
        isLoading = false;
        return;
      }
      jahr = tbJahr2.Value;
      StatusAuswerten();
    }

    /// <summary>
    /// Steps the evaluation period back one month. isLoading stays raised throughout, so the
    /// control changes below do not start their own evaluations; StatusAuswerten runs once at the
    /// end.
    /// </summary>
    private void buMonatZurück_Click( object sender, EventArgs e )
    {
      isLoading = true;
      Boolean ok = true;
      // An invalid year is first clamped to the database server's current year and no step is
      // taken; a missing month selection is likewise set to the server's current month.
      if( tbJahr2.Value < LeitstandEF.MINDATE.Year || tbJahr2.Value > LeitstandEF.MAXDATE.Year )
      {
        tbJahr2.Value = Math.Max( LeitstandEF.MINDATE.Year,
          Math.Min( LeitstandEF.MAXDATE.Year, User.Current.Datenbankverbindung.GetDateTime().Year ) );
        ok = false;
      }
      if( cobMonat2.SelectedIndex == -1 )
      {
        cobMonat2.SelectedIndex = User.Current.Datenbankverbindung.GetDateTime().Month - 1;
        ok = false;
      }
      // From a valid state the month goes back by one, from February 2020 to January 2020, and
      // January rolls over to December of the year before. January of the MINDATE year stays where
      // it is.
      if( ok )
        if( tbJahr2.Value != LeitstandEF.MINDATE.Year || cobMonat2.SelectedIndex != 0 )
        {
          if( cobMonat2.SelectedIndex == 0 )
          {
            cobMonat2.SelectedIndex = 11;
            tbJahr2.Value--;
          }
          else
            cobMonat2.SelectedIndex--;
        }
      // Copies the control values into monat and jahr, which the evaluation reads.
      monat = cobMonat2.SelectedIndex + 1;
      jahr = tbJahr2.Value;
      isLoading = false;
      StatusAuswerten();
    }
    #endregion
  }
}
