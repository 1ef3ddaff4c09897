/*
 * Shows a dialog that either withdraws stock for one production order position or returns stock to
 * storage, and books the chosen movements on the order's material slip. Each parameterised
 * constructor fixes the mode and finds a withdrawal suggestion. It loads one first, and if none is
 * found it runs AutoDispo.Disponieren and loads again. It then fills the quantity fields, the
 * storage picker and the movement control. While the constructors run, isLoading is true, which
 * keeps the change handlers from acting on half-set state. lagerplatzID holds the storage place
 * that the movement control was last refreshed for. Closing with OK validates the quantities
 * first, then adds the control's movements to the position and the slip, and only then calls
 * Entnahme or Rückgabe.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.PPSUtils;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Implements IHasLagerPlatz through the Lagerplatz property, which exposes the place chosen in
	/// lpLager.
	/// </summary>
	public class MaterialEntnahmeDialog
		: ZephirBaseDialog, IHasLagerPlatz
	{
		private readonly ZephirEinrichtung       aktEinrichtung;
		private readonly Fertigungsauftrag       aktAuftrag;
		private readonly FertigungsauftragPosition   aktFertigungsauftragPosition;
		private readonly Materialentnahmeschein  aktMaterialschein;
		private readonly MatZuordnungBase        aktMaterial;
		private          Artikel                 artikel;
		/// <summary>
		/// Set once by each parameterised constructor and read through Verwendung, which rejects
		/// any value other than the two modes.
		/// </summary>
		private          MaterialEntnahmeObjektModus verwendung;
		/// <summary>
		/// Lazy cache of the position's TechPosMatzuordnung, filled by GetMatPos.
		/// </summary>
		private          MatZuordnungBase        getMatPos;
		/// <summary>
		/// Added to the computed quantities in MaskenLaden, but only when the target/actual check
		/// is off and reported data is on.
		/// </summary>
		private          WertEinheit             bereitsGeplanteSollMenge;
		private          List < EntnahmeEinlagerungZuo > entnommenesMaterial;
		/// <summary>
		/// Must be non-null before Init and SetLager run, since both read it without a null check
		/// on every path.
		/// </summary>
		private          Entnahmevorschlag       aktVorschlag;

		private bool bBestandsführung;
		private bool bde;
		private bool bDirektArtikel;
		private bool entnommene;
		/// <summary>
		/// True while a constructor fills the controls, so the quantity, validation, item-checked
		/// and storage handlers return early or skip their updates.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// Set only by the return constructor, so that UpdateBewegungsMengenAnzeigeControl leaves
		/// the entered quantity alone during a return.
		/// </summary>
		private bool rückgabeDlg;
		/// <summary>
		/// True when the article's serial number handling is LagerPlusVerkauf; OnClosing then
		/// requires checked numbered objects before it books anything.
		/// </summary>
		private bool seriennummer;
		/// <summary>
		/// sollist, bde and entnommene copy the three checkboxes and feed the
		/// SollIstAbgleichMaterialMenge calls in MaskenLaden.
		/// </summary>
		private bool sollist;

		/// <summary>
		/// ID of the storage place last passed to ucBewegungsMengen.Aktualisieren; 0 stands for no
		/// place and is also the initial value.
		/// </summary>
		private int lagerplatzID;

		/// <summary>
		/// Owns imageList1 and errorProvider1, which Dispose releases through it.
		/// </summary>
		private IContainer components;
		private GroupBox gbEntnahme;
		private EinheitenControl ecEntnommenMenge;
		private ZephirLabel zephirLabel3;
		private ZephirLabel zephirLabel1;
		private ZephirTextBox tbBezeichnung;
		private ZephirLabel label2;
		private LagerPicker lpLager;
		private ZephirLabel lbEntnahmemenge;
		private EinheitenControl ecEntnahmeMenge;
		private ImageList imageList1;
		private EinheitenControl ecVerfügbareMenge;
		private Label label3;
		private ErrorProvider errorProvider1;
		private GroupBox gbLeo;
		private MaterialBewegungObjektMengenControl ucBewegungsMengen;
		private ZephirTextBox tbArtikelnummer;
		private ZephirLabel laArtikelnummer;
		private Label laGesperrt;
		private EinheitenControl ecVorgabemenge;
		private Label laVorgabemenge;
		private ZephirCheckBox cbIstSoll;
		private ZephirCheckBox cbBDE;
		private ZephirCheckBox cbBereitsEntnommene;
		private FocusableGroupBox gbVorgabeEinstellungen;
		private ZephirButton buAbbruch;
		private ZephirButton buOK;
		private ZephirButton buAlleAbbrechen;
		private GroupBox gbPositionen;
		private MaterialscheinDurchführungenListview lvPositionen;
		private ZephirSplitter zephirSplitter1;
		private EinheitenControl ecSollmenge;
		private Label label1;
		private ZephirCheckBox cbAllerLager;

		/// <summary>
		/// Builds only the designer controls; every parameterised constructor chains here first.
		/// </summary>
		public MaterialEntnahmeDialog()
		{
			InitializeComponent();
			if ( User.Current == null ) return;
		}

		/// <summary>
		/// Return mode. FAP is required, and EV may be null, in which case a suggestion is loaded
		/// or created by disposition.
		/// </summary>
		public MaterialEntnahmeDialog( FertigungsauftragPosition FAP, Entnahmevorschlag EV )
			: this()
		{
			if ( User.Current == null ) return;
			if ( FAP == null )
				throw new ArgumentNullException("Fertigungsauftragsposition ist beim Aufrufen des Materialentnahmedialoges null.");
			// Raised before any control is filled and lowered only at the end, so that handlers
			// fired by the assignments below do nothing.
			isLoading = true;
			HandBuchTyp = HandBuchTyp.FertigungFertigungsaufträge;
			verwendung = MaterialEntnahmeObjektModus.Materialrückgabe;
			aktFertigungsauftragPosition = FAP;
			aktAuftrag = FAP.FEAuftrag;
			artikel = FAP.WaWiArtikel;
			aktVorschlag = EV;
			aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
			// Relies on aktAuftrag being set on the line above.
			aktMaterialschein = CheckMaterialschein();
			aktMaterial = GetMatPos();
			seriennummer = artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf;
			// With no suggestion passed in, takes the first loaded one; if none exist, runs
			// disposition and loads again, and throws when disposition reports failure.
			if ( aktVorschlag == null )
			{
				var vorschlagsListe = EntnahmevorschlagCollection.Load(GetMatPos());
				if (vorschlagsListe.Count > 0)
				{
					aktVorschlag = vorschlagsListe[0];
				}
				else
				{
					if ( !AutoDispo.Disponieren(aktAuftrag, aktFertigungsauftragPosition, this, true) )
					{
						throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
					}
					vorschlagsListe = EntnahmevorschlagCollection.Load(GetMatPos());
					aktVorschlag = vorschlagsListe[0];
				}
			}
			FillListView();
			Text = Sprachtools.Translate("Materialrückgabe");
			cbAllerLager.Protected = true;
			lpLager.Protected = true;
			rückgabeDlg = true;
			lbEntnahmemenge.Text = Sprachtools.Translate("Rückgabemenge");
			gbLeo.Text = Sprachtools.Translate("Entnommene Lagermengen");
			lpLager.Artikel = artikel;
			// For a direct article on a material position, shows the print number and description;
			// otherwise shows the position's own number and description.
			tbArtikelnummer.Text = GetMatPos().IsDirektArtikel && GetMatPos() is MaterialPosition
									   ? ((MaterialPosition) GetMatPos()).PrintNummer
									   : GetMatPos().Nummer;
			tbBezeichnung.Text = GetMatPos().IsDirektArtikel && GetMatPos() is MaterialPosition
									 ? ((MaterialPosition) GetMatPos()).PrintBezeichnung
									 : GetMatPos().Bezeichnung;
			// The position's actual quantity is the amount already withdrawn, and OnClosing uses
			// it as the upper limit for the return quantity.
			ecEntnommenMenge.WertEinheit = aktFertigungsauftragPosition.IstMenge;
			ecEntnommenMenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ecVorgabemenge.WertEinheit = new WertEinheit(0, ecEntnommenMenge.WertEinheit.AktEinheit);
			ecVorgabemenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ecSollmenge.WertEinheit = aktFertigungsauftragPosition.SollIstAbgleichMaterialMenge(aktMaterial, null, true, true, false);
			ecSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			// bDirektArtikel and bBestandsführung must be set before SetLager, which reads both to
			// decide whether the picker is filled or locked.
			bDirektArtikel = aktFertigungsauftragPosition.WaWiArtikel.ID == 1;
			bBestandsführung = aktFertigungsauftragPosition.WaWiArtikel.BasisArtikel.Bestandführung;
			// The entry field starts at zero, in the target unit for a direct article and in the
			// withdrawn quantity's unit otherwise.
			var einh = bDirektArtikel
						   ? new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit)
						   : new WertEinheit(0, ecEntnommenMenge.WertEinheit.AktEinheit);
			ecEntnahmeMenge.WertEinheit = einh;
			ecEntnahmeMenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucBewegungsMengen.Init(Verwendung,
								   aktAuftrag,
								   aktFertigungsauftragPosition,
								   artikel,
								   aktMaterialschein,
								   aktMaterial);
			ucBewegungsMengen.LeereLEOanzeigen = false;
			SetLager();
			InitBewegungsMengenAnzeigeControl();
			// The settings for the suggested quantity play no part in a return, so their group is
			// hidden.
			gbVorgabeEinstellungen.Visible = false;
			isLoading = false;
			// Clears any place that SetLager filled in, so OnClosing only asks about a changed
			// return place when one has been set afterwards.
			lpLager.Lagerplatz = null;
			laGesperrt.Visible = false;
		}

		/// <summary>
		/// Withdrawal mode. Auftrag, MatPos and FAP are required and raise ArgumentNullException
		/// when null, while Vorschlag and Bereitsgeplantesollmenge may be null.
		/// </summary>
		public MaterialEntnahmeDialog( Fertigungsauftrag Auftrag, FertigungsauftragPosition FAP, MatZuordnungBase MatPos, Entnahmevorschlag Vorschlag, WertEinheit Bereitsgeplantesollmenge )
			: this()
		{
			if ( Auftrag  == null
				 || MatPos == null )
			{
				throw new ArgumentNullException(Sprachtools.Translate("Fertigungsauftrag oder Materialposition ist beim Aufruf des Materialentnahmedialoges null."));
			}
			aktFertigungsauftragPosition = FAP;
			if ( aktFertigungsauftragPosition == null )
				throw new ArgumentNullException(Sprachtools.Translate("Fertigungsauftragsposition ist beim Aufrufen des Materialentnahmedialoges null."));
			Text = Sprachtools.Translate("Materialentnahme");
			lbEntnahmemenge.Text = Sprachtools.Translate("Entnahmemenge");
			gbLeo.Text = Sprachtools.Translate("Lagermengen");
			isLoading = true;
			verwendung = MaterialEntnahmeObjektModus.Materialentnahme;
			HandBuchTyp = HandBuchTyp.FertigungFertigungsaufträge;
			aktAuftrag = Auftrag;
			aktMaterialschein = CheckMaterialschein();
			aktMaterial = MatPos;
			// The article comes from a material position or from an assembly's default variant;
			// any other MatZuordnungBase subtype throws InvalidCastException at the cast.
			if ( aktMaterial is MaterialPosition )
			{
				artikel = ( (MaterialPosition) aktMaterial ).Artikel;
			}
			else
			{
				artikel = ( (BaugruppenPosition) aktMaterial ).Technologie.BasisArtikel.DefaultVariante;
			}
			ucBewegungsMengen.Init(Verwendung,
								   aktAuftrag,
								   aktFertigungsauftragPosition,
								   artikel,
								   aktMaterialschein,
								   aktMaterial);
			ucBewegungsMengen.LeereLEOanzeigen = false;
			// Provisional only: Init sets bDirektArtikel again in both of its branches.
			bDirektArtikel = artikel.BasisArtikel.ID == 1;
			aktVorschlag = Vorschlag;
			aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
			bereitsGeplanteSollMenge = Bereitsgeplantesollmenge;
			var vorschlagsListe = EntnahmevorschlagCollection.Load(aktMaterial);
			// A suggestion passed in takes precedence; otherwise the first loaded suggestion whose
			// MatPosID matches the position is used.
			foreach ( Entnahmevorschlag v in vorschlagsListe )
			{
				if ( v.MatPosID == MatPos.MatZuOrdnungID
					 && aktVorschlag == null )
					aktVorschlag = v;
			}
			// With no match, disposition runs, and the list is then loaded with LoadAuchNullmenge
			// instead of Load before the same matching is repeated.
			if ( aktVorschlag == null )
			{
				if ( !AutoDispo.Disponieren(Auftrag, FAP, this, true) )
				{
					throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
				}
				else
				{
					vorschlagsListe = EntnahmevorschlagCollection.LoadAuchNullmenge(aktMaterial);
					foreach ( Entnahmevorschlag v in vorschlagsListe )
					{
						if ( v.MatPosID == MatPos.MatZuOrdnungID
							 && aktVorschlag == null )
							aktVorschlag = v;
					}
				}
			}
			// Replaces the suggestion's withdrawn quantity with the total recorded for this order
			// and material.
			aktVorschlag.BereitsEntnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktAuftrag, aktMaterial);
			Init();
			seriennummer = artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf;
			InitBewegungsMengenAnzeigeControl();
			isLoading = false;
		}

		/// <summary>
		/// Same as the withdrawal constructor but always shows the button whose DialogResult is
		/// Abort; Eezuo is not read.
		/// </summary>
		public MaterialEntnahmeDialog( Fertigungsauftrag Auftrag, FertigungsauftragPosition FAP, MatZuordnungBase MatPos, Entnahmevorschlag Vorschlag, EntnahmeEinlagerungZuo Eezuo, WertEinheit Bereitsgeplantesollmenge )
			: this(Auftrag, FAP, MatPos, Vorschlag, Bereitsgeplantesollmenge)
		{
			buAlleAbbrechen.Visible = true;
		}

		public MaterialEntnahmeDialog( Fertigungsauftrag Auftrag, FertigungsauftragPosition FAP, MatZuordnungBase MatPos, Entnahmevorschlag Vorschlag, WertEinheit Bereitsgeplantesollmenge, int NrOfTotalAbgeschlossen )
			: this(Auftrag, FAP, MatPos, Vorschlag, Bereitsgeplantesollmenge)
		{
			// The button appears only when more than one position was finished, so a value of 1
			// leaves it hidden.
			if ( NrOfTotalAbgeschlossen > 1 )
			{
				buAlleAbbrechen.Visible = true;
			}
			// For an archived or closed order, ucBewegungsMengen.ProtectListView locks the
			// movement list.
			if ( Auftrag.IstArchiviert
				 || Auftrag.Status == FertigungsauftragStatus.Abgeschlossen )
			{
				ucBewegungsMengen.ProtectListView();
			}
		}

		public LagerPlatz Lagerplatz
		{
			get { return lpLager.Lagerplatz; }
			set
			{
				lpLager.Lagerplatz = value;
				// The warning shows only when the selected area's storage is locked.
				laGesperrt.Visible = lpLager.LagerBereich != null && lpLager.LagerBereich.Lager.Lagersperre;
			}
		}

		/// <summary>
		/// Returns the field for the two known modes and throws ZephirIllegalOperationException for
		/// any other value.
		/// </summary>
		private MaterialEntnahmeObjektModus Verwendung
		{
			get
			{
				if ( verwendung == MaterialEntnahmeObjektModus.Materialentnahme )
				{
					return verwendung;
				}
				if ( verwendung == MaterialEntnahmeObjektModus.Materialrückgabe )
				{
					return verwendung;
				}
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Ungültiger Verwendungsmodus"));
			}
		}

		/// <summary>
		/// Returns the order's existing slip, or creates a slip for the order, saves it and returns
		/// it.
		/// </summary>
		private Materialentnahmeschein CheckMaterialschein()
		{
			if ( aktAuftrag.MaterialEntnahmeSchein == null )
			{
				var schein = new Materialentnahmeschein {Fertigungsauftrag      = aktAuftrag};
				schein.Save();
				return schein;
			}
			else
			{
				return aktAuftrag.MaterialEntnahmeSchein;
			}
		}

		/// <summary>
		/// Reloads the records already withdrawn for this order and material and shows them in the
		/// slip list.
		/// </summary>
		private void FillListView()
		{
			entnommenesMaterial = EntnahmeEinlagerungZuo.GetEntnommenesMaterial(aktAuftrag, aktMaterial);
			lvPositionen.FillListView(entnommenesMaterial);
		}

		/// <summary>
		/// Returns null when the position has no assignment; the lookup is then repeated on the
		/// next call.
		/// </summary>
		private MatZuordnungBase GetMatPos()
		{
			if ( getMatPos == null ) getMatPos = aktFertigungsauftragPosition.TechPosMatzuordnung;
			return getMatPos;
		}

		/// <summary>
		/// Fills the article fields, the stock flags and the quantity fields for withdrawal mode,
		/// and throws ArgumentNullException when no suggestion is set.
		/// </summary>
		private void Init()
		{
			if ( aktVorschlag == null )
			{
				throw new ArgumentNullException();
			}
			var mp = aktMaterial as MaterialPosition;
			if ( mp != null )
			{
				// The assignment inside the condition sets bDirektArtikel; stock keeping is read
				// only for non-direct articles and otherwise keeps its previous value.
				if ( !( bDirektArtikel = mp.IsDirektArtikel ) )
				{
					bBestandsführung = mp.Artikel.BasisArtikel.Bestandführung;
				}
				tbBezeichnung.Text = mp.PrintBezeichnung;
				tbArtikelnummer.Text = mp.PrintNummer;
			}
			else
			{
				bDirektArtikel = false;
				var bgp = aktMaterial as BaugruppenPosition;
				if ( bgp != null )
				{
					artikel = bgp.Technologie.BasisArtikel.DefaultVariante;
					bBestandsführung = bgp.Technologie.BasisArtikel.Bestandführung;
				}
				tbBezeichnung.Text = aktMaterial.Bezeichnung;
				// With an ERP article and no cached assignment, the number depends on whether
				// VariantenID equals 1; otherwise it is empty for a direct assignment and the
				// article number if not.
				if (aktFertigungsauftragPosition.WaWiArtikel != null
					&& GetMatPos() == null) 
				{
					if(aktFertigungsauftragPosition.WaWiArtikel.VariantenID == 1)
					{
						tbArtikelnummer.Text = aktMaterial is MaterialPosition ? ((MaterialPosition)aktMaterial).PrintNummer : "";
					}
					else
					{
						tbArtikelnummer.Text = aktFertigungsauftragPosition.WaWiArtikel.Artikelnummer;
					}
				}
				else
				{
					tbArtikelnummer.Text = GetMatPos().IsDirektArtikel
										   ? ""
										   : aktFertigungsauftragPosition.WaWiArtikel.Artikelnummer;
				}
			}
			lpLager.Artikel = artikel;
			// Null quantities are replaced by zero in the target quantity's unit, so the controls
			// below always receive a value.
			if ( aktVorschlag.BereitsEntnommeneMenge == null )
			{
				aktVorschlag.BereitsEntnommeneMenge = new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit);
			}
			if ( aktVorschlag.ZuEntnehmendeMenge == null )
			{
				aktVorschlag.ZuEntnehmendeMenge = new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit);
			}
			ecEntnommenMenge.WertEinheit = aktVorschlag.BereitsEntnommeneMenge;
			ecEntnommenMenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ecEntnahmeMenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			// SetLager needs the flags and artikel set above; cbAbgleich_CheckedChanged then reads
			// the checkboxes and calls MaskenLaden to compute the suggested quantity.
			SetLager();
			FillListView();
			cbAbgleich_CheckedChanged(null, null);
			toolTip.SetToolTip(cbBDE,
							   Sprachtools.Translate("Bisher gemeldete BDE-Daten bei der Berechnung der Vorgabemenge berücksichtigen."));
			toolTip.SetToolTip(cbBereitsEntnommene,
							   Sprachtools.Translate("Bereits entnommene Materialmengen bei der Berechnung der Vorgabemenge berücksichtigen."));
			toolTip.SetToolTip(cbIstSoll,
							   Sprachtools.Translate("Soll-Ist-Abgleich für benötigte Materialmengen bei der Berechnung der Vorgabemenge berücksichtigen."));
		}

		/// <summary>
		/// The GetMatPos result is discarded; the call only fills the cache before the movement
		/// control is refreshed with the current lagerplatzID.
		/// </summary>
		private void InitBewegungsMengenAnzeigeControl()
		{
			GetMatPos();
			gbLeo.Visible = true;
			UpdateBewegungsMengenAnzeigeControl();
		}

		/// <summary>
		/// menge ignores quantities already withdrawn, while restmenge takes them into account when
		/// entnommene is set; the two are then clamped and shown.
		/// </summary>
		private void MaskenLaden()
		{
			WertEinheit menge = aktFertigungsauftragPosition.SollIstAbgleichMaterialMenge(aktMaterial,
																						  null,
																						  sollist,
																						  bde,
																						  false);
			WertEinheit restmenge = aktFertigungsauftragPosition.SollIstAbgleichMaterialMenge(aktMaterial,
																							  null,
																							  sollist,
																							  bde,
																							  entnommene);
			// Example: with target/actual off and reported data on, a rest of 4 plus an already
			// planned 2 gives 6.
			if ( bereitsGeplanteSollMenge != null && !sollist && bde )
			{
				menge     += bereitsGeplanteSollMenge;
				restmenge += bereitsGeplanteSollMenge;
			}
			// Negative results are shown as 0; a rest of -3, for example, appears as 0.
			if ( menge.Wert < 0 )
			{
				menge.Wert = 0;
			}
			if ( restmenge.Wert < 0 )
			{
				restmenge.Wert = 0;
			}
			// The target field always uses target/actual and reported data and ignores withdrawn
			// amounts, whatever the checkboxes say.
			ecSollmenge.WertEinheit = aktFertigungsauftragPosition.SollIstAbgleichMaterialMenge(aktMaterial, null, true, true, false);
			ecVorgabemenge.WertEinheit = restmenge;
			if ( ecVorgabemenge.WertEinheit == null )
				ecVorgabemenge.WertEinheit = new WertEinheit(0, restmenge.AktEinheit);
			if ( ecEntnahmeMenge.WertEinheit == null )
				ecEntnahmeMenge.WertEinheit = new WertEinheit(0, restmenge.AktEinheit);
			if ( ecSollmenge.WertEinheit == null )
				ecSollmenge.WertEinheit = new WertEinheit(0, menge.AktEinheit);
		}

		/// <summary>
		/// Each movement is added to the position's Nummern and to the slip before the slip books
		/// them.
		/// </summary>
		private void MaterialbewegungenDurchführen()
		{
			if ( Verwendung == MaterialEntnahmeObjektModus.Materialentnahme
				 || Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe )
			{
				foreach ( EntnahmeEinlagerungZuo eezuo in ucBewegungsMengen.DurchzuführendeMaterialbewegungen )
				{
					if ( eezuo != null )
					{
						aktFertigungsauftragPosition.Nummern.Add(eezuo);
						aktMaterialschein.Positionen.Add(eezuo);
					}
					// In return mode, a chosen place overrides the stored place of each movement.
					if ( Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe )
					{
						if ( lpLager.Lagerplatz != null )
						{
							eezuo.LagerplatzID =  lpLager.Lagerplatz.ID;
						}
					}
				}
				if ( Verwendung == MaterialEntnahmeObjektModus.Materialentnahme )
				{
					aktMaterialschein.Entnahme(true);
				}
				else if ( Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe )
				{
					aktMaterialschein.Rückgabe();
				}
			}
		}

		/// <summary>
		/// Only non-direct, stock-kept articles get a suggested place; other articles show zero
		/// stock and the picker is locked.
		/// </summary>
		private void SetLager()
		{
			if ( !bDirektArtikel
				 && bBestandsführung )
			{
				LagerPlatz lpVorg = LagerManager.GetLagerPlatz(aktVorschlag.LagerPlatzID);
				if ( lpVorg != null
					 && lpVorg.LagerBereich != null
					 && lpVorg.LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager != aktFertigungsauftragPosition.IsKundenbeistellung )
				{
					lpVorg = LagerManager.GetLagerPlatz(FertigungsauftragUtils.GetMatZuordnungsBase(aktFertigungsauftragPosition).LagerplatzIDVerifizieren());
				}
				if ( lpVorg != null
					 && artikel   != null )
				{
					if ( lpVorg.LagerBereich != null )
					{
						// Customer-supplied storage limits the allowed storage types to that
						// single type; supplier consignment storage is added to the allowed types
						// once.
						if ( lpVorg.LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager )
						{
							lpLager.ZulässigeLagerTypen.Clear();
							lpLager.ZulässigeLagerTypen.Add(LagerTyp.Kundenbeistelllager);
						}
						if ( lpVorg.LagerBereich.LagerTyp == LagerTyp.Lieferantenkonsignationslager )
						{
							if ( !lpLager.ZulässigeLagerTypen.Contains(LagerTyp.Lieferantenkonsignationslager) )
								lpLager.ZulässigeLagerTypen.Add(LagerTyp.Lieferantenkonsignationslager);
						}
						// For the chaotic storage default place, the all-storage checkbox is
						// checked instead of setting the place; its CheckedChanged handler then
						// clears the place.
						if ( lpVorg == LagerManager.GetChaotischesLagerDefaultPlatz() )
						{
							cbAllerLager.Checked = true;
						}
						else
							lpLager.Lagerplatz = lpVorg;
						// Stock at the suggested place is converted from the sales unit to the
						// production unit.
						var lv = new LagerVariante(artikel, lpVorg);
						ecVerfügbareMenge.WertEinheit = new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(lv.Bestand),
																		artikel.BasisArtikel.PPSEinheit);
					}
					else
					{
						// A place without an area falls back to the default storage, and the stock
						// shown is 0.
						lpLager.Lagerplatz         = LagerEinrichtung.GetEinrichtung().Standardlager;
						ecVerfügbareMenge.WertEinheit = new WertEinheit(0.0m, artikel.BasisArtikel.PPSEinheit);
					}
					ecVerfügbareMenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
				}
				// Updates lagerplatzID and the lock warning; while isLoading is set, the movement
				// control is not refreshed here.
				lpLager_Validated(null, null);
			}
			else
			{
				ecVerfügbareMenge.WertEinheit = new WertEinheit(0.0m, ecEntnommenMenge.WertEinheit.AktEinheit);
				lpLager.Protected = true;
			}
		}

		/// <summary>
		/// Refreshes the movement control for lagerplatzID; when no numbered objects are checked, a
		/// withdrawal resets the entered quantity to 0.
		/// </summary>
		private void UpdateBewegungsMengenAnzeigeControl()
		{
			ucBewegungsMengen.Aktualisieren(lagerplatzID);
			if ( !ucBewegungsMengen.NummernObjekteAngehakt )
			{
				if ( !rückgabeDlg )
				{
					ecEntnahmeMenge.Wert = 0.0m;
				}
			}
		}

		/// <summary>
		/// Shared by all three checkboxes, so a change to any one of them recomputes the quantities
		/// from all three.
		/// </summary>
		private void cbAbgleich_CheckedChanged( object sender, EventArgs e )
		{
			sollist = cbIstSoll.Checked;
			bde = cbBDE.Checked;
			entnommene = cbBereitsEntnommene.Checked;
			MaskenLaden();
		}

		/// <summary>
		/// Takes the options of the calling overview (target/actual, reported data, already withdrawn).
		/// </summary>
		public void SetzeVorgabeParameter( bool Sollist, bool Bde, bool Entnommene )
		{
			// Setting Checked fires CheckedChanged only when the value changes, so MaskenLaden
			// runs once for each box that changes and not at all if none do.
			cbIstSoll.Checked = Sollist;
			cbBDE.Checked = Bde;
			cbBereitsEntnommene.Checked = Entnommene;
		}

		/// <summary>
		/// Checking clears the place so that all storage is considered; unchecking restores the
		/// article and the suggested place through SetLager.
		/// </summary>
		private void cbAllerLager_CheckedChanged( object sender, EventArgs e )
		{
			if ( cbAllerLager.Checked )
				lpLager.Lagerplatz = null;
			else
			{
				lpLager.Artikel = artikel;
				SetLager();
			}
			lpLager_Validated(null, null);
		}

		/// <summary>
		/// OK is enabled only for a quantity above 0, and is left unchanged during loading.
		/// </summary>
		private void ecEntnahmeMenge_ContentChanged( object sender, EventArgs e )
		{
			if ( isLoading )
			{
				return;
			}
			buOK.Enabled = ( ecEntnahmeMenge.Wert > 0 );
		}

		/// <summary>
		/// In withdrawal mode, checks that the article is held in the chosen area, updates the
		/// stock and refreshes the movement control when the place changes; the lock warning is
		/// updated in both modes.
		/// </summary>
		private void lpLager_Validated( object sender, EventArgs e )
		{
			if ( Verwendung == MaterialEntnahmeObjektModus.Materialentnahme )
			{
				if ( !isLoading )
				{
					if ( lpLager.LagerBereich != null )
					{
						bool lagert = false;
						// The article counts as stocked when any of its LagerVarianten has the
						// same area ID; otherwise a message appears and the area is cleared.
						foreach ( LagerVariante lv in artikel.LagerVarianten )
						{
							if ( lv.LagerBereich.ID == lpLager.LagerBereich.ID )
							{
								lagert = true;
								break;
							}
						}
						if ( !lagert )
						{
							MessageBox.Show(this, Sprachtools.Translate("Dieses Lager führt den Artikel nicht."), Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							lpLager.LagerBereich = null;
							lpLager.Focus();
						}
					}
					// With a place, shows that place's converted stock; without one, shows the
					// total from GetLagerInfo.
					if ( lpLager.Lagerplatz != null )
					{
						var lvariante = new LagerVariante(artikel, lpLager.Lagerplatz);
						ecVerfügbareMenge.WertEinheit = new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(lvariante.Bestand), artikel.BasisArtikel.PPSEinheit);
					}
					else
					{
						var lInfo = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerInfo(artikel, null);
						ecVerfügbareMenge.WertEinheit = new WertEinheit(lInfo.Bestand, artikel.BasisArtikel.PPSEinheit);
					}
				}
				// lagerplatzID is updated even while loading, so the later
				// InitBewegungsMengenAnzeigeControl call refreshes with the current place.
				int i = ( lpLager.Lagerplatz == null ) ? 0 : lpLager.Lagerplatz.ID;
				if ( i != lagerplatzID )
				{
					lagerplatzID = i;
					if ( !isLoading )
						UpdateBewegungsMengenAnzeigeControl();
				}
			}
			laGesperrt.Visible = lpLager.LagerBereich != null && lpLager.LagerBereich.Lager.Lagersperre;
		}

		/// <summary>
		/// The checks run in order: the picker is accepted, then serial and zero-quantity cases
		/// become Cancel, then return-mode checks may keep the dialog open, and only then are the
		/// movements booked.
		/// </summary>
		protected override void OnClosing( CancelEventArgs e )
		{
			lpLager.ValidateAndAcceptChanges();
			if ( seriennummer
				 && !ucBewegungsMengen.NummernObjekteAngehakt )
			{
				DialogResult = DialogResult.Cancel;
			}
			// A zero quantity turns OK into Cancel, unless the article uses container management.
			if ( DialogResult == DialogResult.OK
				 && ecEntnahmeMenge.Wert == 0.0m
				 && !artikel.Gebindeverwaltung )
			{
				DialogResult = DialogResult.Cancel;
			}
			if ( DialogResult == DialogResult.OK
				 && Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe )
			{
				// The withdrawn quantity is converted to the entry field's unit first; with 5 kg
				// withdrawn and 6000 g entered, 6000 > 5000, so the dialog stays open.
				if ( ecEntnahmeMenge.Wert > ecEntnommenMenge.WertEinheit.Convert(ecEntnahmeMenge.WertEinheit.AktEinheit).Wert )
				{
					MessageBox.Show(this, Sprachtools.Translate("Es kann nicht mehr zurückgegeben werden als entnommen wurde."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					e.Cancel = true;
					return;
				}
				// When a return place is set, the user must confirm that every selected quantity
				// goes to that place; answering No keeps the dialog open.
				if ( lpLager.Lagerplatz != null )
				{
					string text = Sprachtools.Translate("Für diese Materialrückgabe wurde der Lagerplatz {0} - {1} eingestellt.\r\n",
														new object[] {lpLager.Lagerplatz.FullNumber, lpLager.Lagerplatz.FullName});
					text += Sprachtools.Translate("Alle ausgewählten Materialmengen werden, statt in ihre ursprünglichen Lagerplätze, in diesen Lagerplatz eingelagert.\r\n");
					text += Sprachtools.Translate("Möchten sie fortfahren?");
					var caption = Sprachtools.Translate("Rückgabelagerplatz geändert");
					if ( MessageBox.Show(this, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
					{
						e.Cancel = true;
						return;
					}
				}
			}
			if ( DialogResult == DialogResult.OK )
			{
				MaterialbewegungenDurchführen();
			}
			// Reached only when no check kept the dialog open, so the close goes ahead.
			e.Cancel = false;
			base.OnClosing(e);
		}

		/// <summary>
		/// A negative quantity shows an error and disables OK but does not hold the focus in the
		/// field.
		/// </summary>
		private void OnEntnahmemenge_Validating( object sender, CancelEventArgs e )
		{
			if ( isLoading )
			{
				return;
			}
			if ( ecEntnahmeMenge.Wert < 0 )
			{
				errorProvider1.SetError(ecEntnahmeMenge, "Es dürfen keine negativen Mengen eingetragen werden.");
				e.Cancel =  false;
				buOK.Enabled = false;
			}
			else
			{
				errorProvider1.SetError(ecEntnahmeMenge, "");
				e.Cancel =  false;
				buOK.Enabled = ( ecEntnahmeMenge.Wert > 0 );
			}
		}

		/// <summary>
		/// Shows the stock at the newly picked place in either mode; a cleared place leaves the old
		/// value.
		/// </summary>
		private void OnLagerChanged( object sender, EventArgs e )
		{
			if ( lpLager.Lagerplatz != null
				 && artikel != null )
			{
				var lvariante = new LagerVariante(artikel, lpLager.Lagerplatz);
				var wemenge = new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(lvariante.Bestand), artikel.BasisArtikel.PPSEinheit);
				ecVerfügbareMenge.WertEinheit = wemenge;
			}
		}

		/// <summary>
		/// The configured cancel key closes with Cancel, so OnClosing books nothing.
		/// </summary>
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if ( keyData == ( ZephirTastenBelegung.GetKey(ZephirKeyActions.Abbrechen) ) )
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return true;
			}
			else
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		private void ucBewegungsMengen_MengeInListviewGeändert( object sender, EventArgs e )
		{
			// Takes the control's total quantity in the entry field's current unit.
			ecEntnahmeMenge.WertEinheit = ucBewegungsMengen.EntnahmeRückgabeMenge.Convert(ecEntnahmeMenge.WertEinheit.AktEinheit);
			// the field reports only typed changes, so OK follows the quantity set here
			ecEntnahmeMenge_ContentChanged(ecEntnahmeMenge, EventArgs.Empty);
		}

		/// <summary>
		/// Checking a single stock object adds its quantity, converted to the entry unit, and
		/// unchecking subtracts it, with 0 as the floor: 3 plus 2 gives 5, while 1 minus 2 gives 0.
		/// </summary>
		private void ucBewegungsMengenAnzeige_ItemChecked( object sender, ItemCheckedEventArgs e )
		{
			if ( isLoading )
			{
				return;
			}
			if ( e.Item.Checked )
			{
				// When the check leaves no numbered object checked, the quantity starts again from
				// 0.
				if ( !ucBewegungsMengen.NummernObjekteAngehakt )
				{
					ecEntnahmeMenge.Wert = 0.0m;
				}
				if ( e.Item.Tag is LagerEinzelobjekt )
				{
					var artickLo = new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(((LagerEinzelobjekt) e.Item.Tag).Menge), artikel.BasisArtikel.PPSEinheit);
					ecEntnahmeMenge.Wert += artickLo.Convert(ecEntnahmeMenge.WertEinheit.AktEinheit).Wert;
				}
			}
			else
			{
				if ( e.Item.Tag is LagerEinzelobjekt )
				{
					var artickLo = new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(( (LagerEinzelobjekt) e.Item.Tag ).Menge), artikel.BasisArtikel.PPSEinheit);
					ecEntnahmeMenge.Wert -= artickLo.Convert(ecEntnahmeMenge.WertEinheit.AktEinheit).Wert;
				}
				if ( ecEntnahmeMenge.Wert < 0.0m )
				{
					ecEntnahmeMenge.Wert = 0.0m;
				}
			}
			ecEntnahmeMenge_ContentChanged(ecEntnahmeMenge, EventArgs.Empty);
		}

		/// <summary>
		/// Releases the designer components, then the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: all three checkboxes start checked, so the first MaskenLaden uses every
		/// option; OK starts disabled, and the buttons close the form with OK, Cancel or Abort.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MaterialEntnahmeDialog));
			this.gbEntnahme = new GroupBox();
			this.cbAllerLager = new ZephirCheckBox();
			this.ecSollmenge = new EinheitenControl();
			this.label1 = new Label();
			this.gbVorgabeEinstellungen = new FocusableGroupBox();
			this.cbIstSoll = new ZephirCheckBox();
			this.cbBereitsEntnommene = new ZephirCheckBox();
			this.cbBDE = new ZephirCheckBox();
			this.ecVorgabemenge = new EinheitenControl();
			this.laVorgabemenge = new Label();
			this.laGesperrt = new Label();
			this.tbArtikelnummer = new ZephirTextBox();
			this.laArtikelnummer = new ZephirLabel();
			this.ecVerfügbareMenge = new EinheitenControl();
			this.label3 = new Label();
			this.ecEntnommenMenge = new EinheitenControl();
			this.zephirLabel3 = new ZephirLabel();
			this.zephirLabel1 = new ZephirLabel();
			this.tbBezeichnung = new ZephirTextBox();
			this.label2 = new ZephirLabel();
			this.lpLager = new LagerPicker();
			this.lbEntnahmemenge = new ZephirLabel();
			this.ecEntnahmeMenge = new EinheitenControl();
			this.imageList1 = new ImageList(this.components);
			this.errorProvider1 = new ErrorProvider(this.components);
			this.gbLeo = new GroupBox();
			this.buAbbruch = new ZephirButton();
			this.ucBewegungsMengen = new MaterialBewegungObjektMengenControl();
			this.buOK = new ZephirButton();
			this.buAlleAbbrechen = new ZephirButton();
			this.zephirSplitter1 = new ZephirSplitter();
			this.gbPositionen = new GroupBox();
			this.lvPositionen = new MaterialscheinDurchführungenListview();
			this.gbEntnahme.SuspendLayout();
			this.gbVorgabeEinstellungen.SuspendLayout();
			((ISupportInitialize) this.errorProvider1).BeginInit();
			this.gbLeo.SuspendLayout();
			this.gbPositionen.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbEntnahme
			// 
			this.gbEntnahme.Controls.Add(this.cbAllerLager);
			this.gbEntnahme.Controls.Add(this.ecSollmenge);
			this.gbEntnahme.Controls.Add(this.label1);
			this.gbEntnahme.Controls.Add(this.gbVorgabeEinstellungen);
			this.gbEntnahme.Controls.Add(this.ecVorgabemenge);
			this.gbEntnahme.Controls.Add(this.laVorgabemenge);
			this.gbEntnahme.Controls.Add(this.laGesperrt);
			this.gbEntnahme.Controls.Add(this.tbArtikelnummer);
			this.gbEntnahme.Controls.Add(this.laArtikelnummer);
			this.gbEntnahme.Controls.Add(this.ecVerfügbareMenge);
			this.gbEntnahme.Controls.Add(this.label3);
			this.gbEntnahme.Controls.Add(this.ecEntnommenMenge);
			this.gbEntnahme.Controls.Add(this.zephirLabel3);
			this.gbEntnahme.Controls.Add(this.zephirLabel1);
			this.gbEntnahme.Controls.Add(this.tbBezeichnung);
			this.gbEntnahme.Controls.Add(this.label2);
			this.gbEntnahme.Controls.Add(this.lpLager);
			this.gbEntnahme.Controls.Add(this.lbEntnahmemenge);
			this.gbEntnahme.Controls.Add(this.ecEntnahmeMenge);
			this.gbEntnahme.Dock = DockStyle.Top;
			this.gbEntnahme.Location = new Point(0, 0);
			this.gbEntnahme.Name = "gbEntnahme";
			this.gbEntnahme.Size = new Size(794, 235);
			this.gbEntnahme.TabIndex = 10;
			this.gbEntnahme.TabStop = false;
			this.gbEntnahme.Text = "Entnahme";
			// 
			// cbAllerLager
			// 
			this.cbAllerLager.AutoSize = true;
			this.cbAllerLager.Location = new Point(591, 49);
			this.cbAllerLager.Name = "cbAllerLager";
			this.cbAllerLager.Size = new Size(171, 19);
			this.cbAllerLager.TabIndex = 24;
			this.cbAllerLager.Text = "Alle Lager berücksichtigen";
			this.cbAllerLager.UseVisualStyleBackColor = true;
			this.cbAllerLager.CheckedChanged += new EventHandler(this.cbAllerLager_CheckedChanged);
			// 
			// ecSollmenge
			// 
			this.ecSollmenge.ComboboxProtected = true;
			this.ecSollmenge.EinheitenListe = null;
			this.ecSollmenge.Location = new Point(174, 118);
			this.ecSollmenge.Name = "ecSollmenge";
			this.ecSollmenge.Protected = true;
			this.ecSollmenge.ShowBerechnenButton = false;
			this.ecSollmenge.Size = new Size(284, 23);
			this.ecSollmenge.TabIndex = 33;
			this.ecSollmenge.TbWertForeColor = SystemColors.ControlText;
			this.ecSollmenge.TextboxProtected = true;
			this.ecSollmenge.TextboxProtectedSperre = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(8, 120);
			this.label1.Name = "label1";
			this.label1.Size = new Size(106, 15);
			this.label1.TabIndex = 17;
			this.label1.Text = "Sollmenge laut FA";
			// 
			// gbVorgabeEinstellungen
			// 
			this.gbVorgabeEinstellungen.Controls.Add(this.cbIstSoll);
			this.gbVorgabeEinstellungen.Controls.Add(this.cbBereitsEntnommene);
			this.gbVorgabeEinstellungen.Controls.Add(this.cbBDE);
			this.gbVorgabeEinstellungen.Location = new Point(464, 82);
			this.gbVorgabeEinstellungen.Name = "gbVorgabeEinstellungen";
			this.gbVorgabeEinstellungen.Size = new Size(299, 110);
			this.gbVorgabeEinstellungen.TabIndex = 32;
			this.gbVorgabeEinstellungen.TabStop = false;
			this.gbVorgabeEinstellungen.Text = "Einstellungen für Entnahmevorschlag";
			// 
			// cbIstSoll
			// 
			this.cbIstSoll.AutoSize = true;
			this.cbIstSoll.Checked = true;
			this.cbIstSoll.CheckState = CheckState.Checked;
			this.cbIstSoll.Location = new Point(6, 20);
			this.cbIstSoll.Name = "cbIstSoll";
			this.cbIstSoll.Size = new Size(257, 19);
			this.cbIstSoll.TabIndex = 29;
			this.cbIstSoll.Text = "Mengenabgleich nach Soll-Ist durchführen";
			this.cbIstSoll.UseVisualStyleBackColor = true;
			this.cbIstSoll.CheckedChanged += new EventHandler(this.cbAbgleich_CheckedChanged);
			// 
			// cbBereitsEntnommene
			// 
			this.cbBereitsEntnommene.AutoSize = true;
			this.cbBereitsEntnommene.Checked = true;
			this.cbBereitsEntnommene.CheckState = CheckState.Checked;
			this.cbBereitsEntnommene.Location = new Point(6, 85);
			this.cbBereitsEntnommene.Name = "cbBereitsEntnommene";
			this.cbBereitsEntnommene.Size = new Size(279, 19);
			this.cbBereitsEntnommene.TabIndex = 31;
			this.cbBereitsEntnommene.Text = "Bereits entnommene Mengen berücksichtigen";
			this.cbBereitsEntnommene.UseVisualStyleBackColor = true;
			this.cbBereitsEntnommene.CheckedChanged += new EventHandler(this.cbAbgleich_CheckedChanged);
			// 
			// cbBDE
			// 
			this.cbBDE.AutoSize = true;
			this.cbBDE.Checked = true;
			this.cbBDE.CheckState = CheckState.Checked;
			this.cbBDE.Location = new Point(6, 52);
			this.cbBDE.Name = "cbBDE";
			this.cbBDE.Size = new Size(257, 19);
			this.cbBDE.TabIndex = 30;
			this.cbBDE.Text = "Gemeldete Betriebsdaten berücksichtigen";
			this.cbBDE.UseVisualStyleBackColor = true;
			this.cbBDE.CheckedChanged += new EventHandler(this.cbAbgleich_CheckedChanged);
			// 
			// ecVorgabemenge
			// 
			this.ecVorgabemenge.ComboboxProtected = true;
			this.ecVorgabemenge.EinheitenListe = null;
			this.ecVorgabemenge.Location = new Point(174, 176);
			this.ecVorgabemenge.Name = "ecVorgabemenge";
			this.ecVorgabemenge.Protected = true;
			this.ecVorgabemenge.ShowBerechnenButton = false;
			this.ecVorgabemenge.Size = new Size(284, 23);
			this.ecVorgabemenge.TabIndex = 28;
			this.ecVorgabemenge.TbWertForeColor = SystemColors.ControlText;
			this.ecVorgabemenge.TextboxProtected = true;
			this.ecVorgabemenge.TextboxProtectedSperre = false;
			// 
			// laVorgabemenge
			// 
			this.laVorgabemenge.AutoSize = true;
			this.laVorgabemenge.Location = new Point(8, 178);
			this.laVorgabemenge.Name = "laVorgabemenge";
			this.laVorgabemenge.Size = new Size(117, 15);
			this.laVorgabemenge.TabIndex = 27;
			this.laVorgabemenge.Text = "Entnahmevorschlag";
			this.laVorgabemenge.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// laGesperrt
			// 
			this.laGesperrt.AutoSize = true;
			this.laGesperrt.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.laGesperrt.Location = new Point(98, 71);
			this.laGesperrt.Name = "laGesperrt";
			this.laGesperrt.Size = new Size(137, 15);
			this.laGesperrt.TabIndex = 26;
			this.laGesperrt.Text = "Das Lager ist gesperrt.";
			this.laGesperrt.TextAlign = ContentAlignment.MiddleLeft;
			this.laGesperrt.Visible = false;
			// 
			// tbArtikelnummer
			// 
			this.tbArtikelnummer.BackColor = Color.Beige;
			this.tbArtikelnummer.ForeColor = SystemColors.ControlText;
			this.tbArtikelnummer.Location = new Point(101, 20);
			this.tbArtikelnummer.Name = "tbArtikelnummer";
			this.tbArtikelnummer.Protected = true;
			this.tbArtikelnummer.ReadOnly = true;
			this.tbArtikelnummer.Size = new Size(134, 21);
			this.tbArtikelnummer.TabIndex = 25;
			this.tbArtikelnummer.TabStop = false;
			// 
			// laArtikelnummer
			// 
			this.laArtikelnummer.AutoSize = true;
			this.laArtikelnummer.Location = new Point(8, 23);
			this.laArtikelnummer.Name = "laArtikelnummer";
			this.laArtikelnummer.Size = new Size(87, 15);
			this.laArtikelnummer.TabIndex = 24;
			this.laArtikelnummer.Text = "Artikelnummer";
			this.laArtikelnummer.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ecVerfügbareMenge
			// 
			this.ecVerfügbareMenge.ComboboxProtected = true;
			this.ecVerfügbareMenge.EinheitenListe = null;
			this.ecVerfügbareMenge.Location = new Point(174, 89);
			this.ecVerfügbareMenge.Name = "ecVerfügbareMenge";
			this.ecVerfügbareMenge.Protected = true;
			this.ecVerfügbareMenge.ShowBerechnenButton = false;
			this.ecVerfügbareMenge.Size = new Size(284, 23);
			this.ecVerfügbareMenge.TabIndex = 23;
			this.ecVerfügbareMenge.TbWertForeColor = SystemColors.ControlText;
			this.ecVerfügbareMenge.TextboxProtected = true;
			this.ecVerfügbareMenge.TextboxProtectedSperre = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(8, 91);
			this.label3.Name = "label3";
			this.label3.Size = new Size(53, 15);
			this.label3.TabIndex = 22;
			this.label3.Text = "Bestand";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ecEntnommenMenge
			// 
			this.ecEntnommenMenge.ComboboxProtected = true;
			this.ecEntnommenMenge.EinheitenListe = null;
			this.ecEntnommenMenge.Location = new Point(174, 147);
			this.ecEntnommenMenge.Name = "ecEntnommenMenge";
			this.ecEntnommenMenge.Protected = true;
			this.ecEntnommenMenge.ShowBerechnenButton = false;
			this.ecEntnommenMenge.Size = new Size(284, 23);
			this.ecEntnommenMenge.TabIndex = 21;
			this.ecEntnommenMenge.TbWertForeColor = SystemColors.ControlText;
			this.ecEntnommenMenge.TextboxProtected = true;
			this.ecEntnommenMenge.TextboxProtectedSperre = false;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.AutoSize = true;
			this.zephirLabel3.Location = new Point(8, 149);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new Size(163, 15);
			this.zephirLabel3.TabIndex = 20;
			this.zephirLabel3.Text = "Bereits entnommene Menge";
			this.zephirLabel3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new Point(8, 50);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new Size(39, 15);
			this.zephirLabel1.TabIndex = 17;
			this.zephirLabel1.Text = "Lager";
			this.zephirLabel1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = Color.Beige;
			this.tbBezeichnung.ForeColor = SystemColors.ControlText;
			this.tbBezeichnung.Location = new Point(325, 20);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Protected = true;
			this.tbBezeichnung.ReadOnly = true;
			this.tbBezeichnung.Size = new Size(438, 21);
			this.tbBezeichnung.TabIndex = 16;
			this.tbBezeichnung.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(241, 23);
			this.label2.Name = "label2";
			this.label2.Size = new Size(78, 15);
			this.label2.TabIndex = 15;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lpLager
			// 
			this.lpLager.LagerAuswahlAusInventur = false;
			this.lpLager.Location = new Point(101, 47);
			this.lpLager.Name = "lpLager";
			this.lpLager.Size = new Size(485, 21);
			this.lpLager.TabIndex = 2;
			this.lpLager.ContentChanged += new EventHandler(this.OnLagerChanged);
			this.lpLager.Validated += new EventHandler(this.lpLager_Validated);
			// 
			// lbEntnahmemenge
			// 
			this.lbEntnahmemenge.AutoSize = true;
			this.lbEntnahmemenge.Location = new Point(8, 207);
			this.lbEntnahmemenge.Name = "lbEntnahmemenge";
			this.lbEntnahmemenge.Size = new Size(103, 15);
			this.lbEntnahmemenge.TabIndex = 13;
			this.lbEntnahmemenge.Text = "Entnahmemenge";
			this.lbEntnahmemenge.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ecEntnahmeMenge
			// 
			this.ecEntnahmeMenge.ComboboxProtected = true;
			this.ecEntnahmeMenge.EinheitenListe = null;
			this.ecEntnahmeMenge.Location = new Point(174, 205);
			this.ecEntnahmeMenge.Name = "ecEntnahmeMenge";
			this.ecEntnahmeMenge.Protected = true;
			this.ecEntnahmeMenge.ShowBerechnenButton = false;
			this.ecEntnahmeMenge.Size = new Size(284, 23);
			this.ecEntnahmeMenge.TabIndex = 1;
			this.ecEntnahmeMenge.TbWertForeColor = SystemColors.ControlText;
			this.ecEntnahmeMenge.TextboxProtected = true;
			this.ecEntnahmeMenge.TextboxProtectedSperre = false;
			this.ecEntnahmeMenge.ContentChanged += new EventHandler(this.ecEntnahmeMenge_ContentChanged);
			this.ecEntnahmeMenge.Validating += new CancelEventHandler(this.OnEntnahmemenge_Validating);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((ImageListStreamer) (resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.White;
			this.imageList1.Images.SetKeyName(0, "überführt.bmp");
			this.imageList1.Images.SetKeyName(1, "down.gif");
			this.imageList1.Images.SetKeyName(2, "up.gif");
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// gbLeo
			// 
			this.gbLeo.Controls.Add(this.buAbbruch);
			this.gbLeo.Controls.Add(this.ucBewegungsMengen);
			this.gbLeo.Controls.Add(this.buOK);
			this.gbLeo.Controls.Add(this.buAlleAbbrechen);
			this.gbLeo.Dock = DockStyle.Top;
			this.gbLeo.Location = new Point(0, 235);
			this.gbLeo.Name = "gbLeo";
			this.gbLeo.Size = new Size(794, 258);
			this.gbLeo.TabIndex = 14;
			this.gbLeo.TabStop = false;
			this.gbLeo.Text = "Lagerobjekte";
			// 
			// buAbbruch
			// 
			this.buAbbruch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buAbbruch.DialogResult = DialogResult.Cancel;
			this.buAbbruch.Location = new Point(704, 229);
			this.buAbbruch.Name = "buAbbruch";
			this.buAbbruch.Size = new Size(84, 23);
			this.buAbbruch.TabIndex = 22;
			this.buAbbruch.Text = "Abbrechen";
			this.buAbbruch.UseVisualStyleBackColor = true;
			// 
			// ucBewegungsMengen
			// 
			this.ucBewegungsMengen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ucBewegungsMengen.Location = new Point(5, 20);
			this.ucBewegungsMengen.Name = "ucBewegungsMengen";
			this.ucBewegungsMengen.Size = new Size(783, 203);
			this.ucBewegungsMengen.TabIndex = 0;
			this.ucBewegungsMengen.MengeInListviewGeändert += new EventHandler(this.ucBewegungsMengen_MengeInListviewGeändert);
			this.ucBewegungsMengen.ItemChecked += new EventHandler<ItemCheckedEventArgs>(this.ucBewegungsMengenAnzeige_ItemChecked);
			// 
			// buOK
			// 
			this.buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buOK.DialogResult = DialogResult.OK;
			this.buOK.Enabled = false;
			this.buOK.Location = new Point(614, 229);
			this.buOK.Name = "buOK";
			this.buOK.Size = new Size(84, 23);
			this.buOK.TabIndex = 21;
			this.buOK.Text = "OK";
			this.buOK.UseVisualStyleBackColor = true;
			// 
			// buAlleAbbrechen
			// 
			this.buAlleAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buAlleAbbrechen.DialogResult = DialogResult.Abort;
			this.buAlleAbbrechen.Location = new Point(504, 229);
			this.buAlleAbbrechen.Name = "buAlleAbbrechen";
			this.buAlleAbbrechen.Size = new Size(104, 23);
			this.buAlleAbbrechen.TabIndex = 23;
			this.buAlleAbbrechen.Text = "Alle abbrechen";
			this.buAlleAbbrechen.UseVisualStyleBackColor = true;
			this.buAlleAbbrechen.Visible = false;
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = DockStyle.Top;
			this.zephirSplitter1.Location = new Point(0, 493);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new Size(794, 8);
			this.zephirSplitter1.TabIndex = 15;
			this.zephirSplitter1.TabStop = false;
			// 
			// gbPositionen
			// 
			this.gbPositionen.Controls.Add(this.lvPositionen);
			this.gbPositionen.Dock = DockStyle.Fill;
			this.gbPositionen.Location = new Point(0, 501);
			this.gbPositionen.Name = "gbPositionen";
			this.gbPositionen.Size = new Size(794, 171);
			this.gbPositionen.TabIndex = 16;
			this.gbPositionen.TabStop = false;
			this.gbPositionen.Text = "Materialschein";
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.BackColor = Color.Beige;
			this.lvPositionen.Dock = DockStyle.Fill;
			this.lvPositionen.ForeColor = SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new Point(3, 17);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = true;
			this.lvPositionen.Size = new Size(788, 151);
			this.lvPositionen.SpalteAnpassen = true;
			this.lvPositionen.TabIndex = 0;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = View.Details;
			// 
			// MaterialEntnahmeDialog
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(794, 672);
			this.Controls.Add(this.gbPositionen);
			this.Controls.Add(this.zephirSplitter1);
			this.Controls.Add(this.gbLeo);
			this.Controls.Add(this.gbEntnahme);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimumSize = new Size(800, 700);
			this.Name = "MaterialEntnahmeDialog";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.Text = "Materialentnahme";
			this.gbEntnahme.ResumeLayout(false);
			this.gbEntnahme.PerformLayout();
			this.gbVorgabeEinstellungen.ResumeLayout(false);
			this.gbVorgabeEinstellungen.PerformLayout();
			((ISupportInitialize) this.errorProvider1).EndInit();
			this.gbLeo.ResumeLayout(false);
			this.gbPositionen.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
