/*
 * Books one production report on an order step, covering finished quantity, scrap, rework, extra
 * quantity, working times and setup time, against a chosen worker and optionally a machine. The
 * constructor fills the two "report for" combos from the step's sub-positions and sets each entry
 * field to zero in the unit of its running total. It then calls UpdateControls, which refreshes
 * the totals and the protection state and, through ErfassenFür, the combo selections. Both
 * resource pickers call UpdateControls again whenever their choice changes. OK runs
 * buCommit_Click, which validates, writes the records, books quantities and times on fap and
 * saves, all in one transaction, and then sets DialogResult. Dialog_Closing reads that
 * DialogResult to decide whether the dialog may close.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;

using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;

using PPS.Ressourcen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Pool;
using PPS.Fertigungsaufträge.Enum;


namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Dialog for reporting production data on one order step. A worker, and optionally a machine,
	/// reports finished quantity, scrap, rework, extra quantity, setup time and working times.
	/// Everything is saved in one database transaction, and the running totals are shown beside the
	/// entries.
	/// </summary>
	public class BDKDialog : ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		#region Controls

		private System.Windows.Forms.GroupBox gbStatus;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// The controls ending in Gesamt are read-only totals; UpdateControls fills them from fap,
		/// never from the entry fields.
		/// </summary>
		private EinheitenControl ucMehrarbeitGesamt;
		private EinheitenControl ucZurückgemeldetGesamt;
		private EinheitenControl ucRüstzeitGesamt;
		private EinheitenControl ucNacharbeitGesamt;
		private EinheitenControl ucZeitMaschineGesamt;
		private EinheitenControl ucZeitGesamt;
		private EinheitenControl ucAusschussGesamt;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label2;
		private EinheitenControl ucMehrarbeit;
		private ZephirLabel laZeit;
		private EinheitenControl ucNacharbeit;
		private ZephirLabel laAusschuss;
		private EinheitenControl ucZeitMaschine;
		private ZephirLabel laZeitMaschine;
		private EinheitenControl ucRüstzeit;
		private ZephirLabel laRüstzeit;
		private ZephirLabel laZurückgemeldet;
		/// <summary>
		/// Display only: it is set once in the constructor from fap.MengeFF and is protected by the
		/// designer.
		/// </summary>
		private EinheitenControl ucFremdvergabe;
		private EinheitenControl ucZurückgemeldet;
		private ZephirLabel laFremdvergabe;
		private ZephirLabel laNacharbeit;
		private EinheitenControl ucZeit;
		private ZephirLabel laSollmenge;
		/// <summary>
		/// Display only: it shows fap.SollMenge and is never read back or saved.
		/// </summary>
		private EinheitenControl ucSollmenge;
		private EinheitenControl ucAusschuss;
		private System.Windows.Forms.GroupBox gbRessMitarbeiter;
		private ZephirLabel laMitarbeiter;
		private ZephirLabel lbMeldenfürMaschnine;
		/// <summary>
		/// Holds Arbeitskraft objects built from the step's sub-positions; its selection becomes
		/// RessourcenHeaderIDSoll of the worker record.
		/// </summary>
		private ZephirComboBox cbMeldenfürMitarbeiter;
		private System.Windows.Forms.GroupBox gbRessMaschine;
		private ZephirLabel laMaschine;
		private ZephirLabel label1;
		/// <summary>
		/// Holds Maschine objects built from the step's sub-positions; its selection becomes
		/// RessourcenHeaderIDSoll of the machine record.
		/// </summary>
		private ZephirComboBox cbMeldenfürMaschine;
		/// <summary>
		/// Whether this picker and ucMitarbeiter hold a resource drives which fields are editable,
		/// whether OK is enabled and which records are written.
		/// </summary>
		private RessourcenPicker ucMaschine;
		private RessourcenPicker ucMitarbeiter;

		#endregion //Controls

		#region Member
		/// <summary>
		/// The order step being reported. It is read for totals and bounds, and changed by
		/// MengenMelden, ZeitErfassen and the scrap correction before SaveMengen writes it.
		/// </summary>
		private FertigungsauftragPosition fap;
		/// <summary>
		/// Backing field for aktEinrichtung; it stays null until the first access.
		/// </summary>
		private ZephirEinrichtung einrichtung;

		/// <summary>
		/// The settings are loaded on first use and then kept for the lifetime of the dialog.
		/// </summary>
		private ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if(einrichtung==null)
					einrichtung = ZephirEinrichtung.GetEinrichtung();
				return einrichtung;
			}
		}
		#endregion //Member


		/// <summary>
		/// fap must not be null, because its Bezeichnung is read right after the controls are set
		/// up.
		/// </summary>
		public BDKDialog(FertigungsauftragPosition fap)
		{
			InitializeComponent();
			// Einrichten runs before fap is assigned and must not depend on it.
			Einrichten();

			this.Text=Sprachtools.Translate("Betriebsdatenerfassung für {0}", fap.Bezeichnung);
			// From here on the field is set, which UpdateControls and the commit path rely on.
			this.fap=fap;

			ucSollmenge.WertEinheit=fap.SollMenge;
			ucFremdvergabe.WertEinheit=fap.MengeFF;

			// The designer leaves Typ null on both pickers; it is set here to the kind of resource
			// each one offers.
			ucMaschine.Typ=StrukturTyp.Maschine;
			ucMitarbeiter.Typ=StrukturTyp.Arbeitskraft;
			//Fills the appropriate member combo box
			Maschine ma;
			// Pools and worker groups are expanded into their members. Entries are added without a
			// duplicate check, so a resource reached through two positions appears twice.
			foreach (FertigungsauftragPosition posit in fap.UnterPositionen)
			{
				// Sub-positions of any other type add nothing to either combo.
				if (posit.Typ==FAPositionsTyp.Mitarbeiter)
				{
					Arbeitskraft ma2=new Arbeitskraft( posit.KomponentenID);
					this.cbMeldenfürMitarbeiter.Items.Add(ma2);
				}
				else if (posit.Typ==FAPositionsTyp.Maschine)
				{
					ma = new Maschine( posit.KomponentenID);
					this.cbMeldenfürMaschine.Items.Add(ma);
				}
				else if (posit.Typ==FAPositionsTyp.LohnPool)
				{
					Lohnpool ma2po=new Lohnpool(posit.KomponentenID);
					// Only the pool's members are added, not the pool itself, so the combo holds
					// Arbeitskraft objects only and the casts in ErfassenFür and buCommit_Click
					// hold.
					foreach(Arbeitskraft ma2 in ma2po.MemberList)
						this.cbMeldenfürMitarbeiter.Items.Add(ma2);
				}
				else if (posit.Typ==FAPositionsTyp.MaschPool)
				{
					Maschinenpool maMaschinenpool=new Maschinenpool(posit.KomponentenID);
					foreach(Maschine ma2 in maMaschinenpool.MemberList)
						this.cbMeldenfürMaschine.Items.Add(ma2);
				}
				else if (posit.Typ==FAPositionsTyp.Arbeitskraftgruppe)
				{
					ArbeitskraftGruppe akg = new ArbeitskraftGruppe(posit.KomponentenID);
					foreach(Arbeitskraft ma2 in akg.ArbeitskraftListe)
						this.cbMeldenfürMitarbeiter.Items.Add(ma2);
				}

			}

			// The closing handler decides from DialogResult whether the dialog may close.
			this.Closing += new CancelEventHandler(Dialog_Closing);
			// buCommit_Click ends by setting DialogResult to OK or Abort, and Dialog_Closing acts
			// on that value.
			OkButton.Click+=new EventHandler(buCommit_Click);

			// Each entry field starts at zero in the unit of the matching running total, so
			// entries and totals share a unit.
			ucZurückgemeldet.WertEinheit = new WertEinheit((decimal)0.0, fap.IstMenge.AktEinheit);
			ucZurückgemeldet.MinValue=(decimal)0.0;
			// The upper bound is what is still open. Example: Soll 100, Ist 60 gives a maximum of
			// 40. Ist above Soll gives a negative bound, but the field is then protected anyway.
			ucZurückgemeldet.MaxWertEinheit=new WertEinheit(fap.SollMenge-fap.IstMenge);
			// Scrap, rework and extra quantity have a lower bound of zero but no upper bound,
			// unlike the finished quantity.
			ucAusschuss.WertEinheit = new WertEinheit((decimal)0.0, fap.Ausschuss.AktEinheit);
			ucAusschuss.MinValue=(decimal)0.0;
			ucNacharbeit.WertEinheit = new WertEinheit((decimal)0.0, fap.Nacharbeit.AktEinheit);
			ucNacharbeit.MinValue=(decimal)0.0;

			ucMehrarbeit.WertEinheit = new WertEinheit((decimal)0.0, fap.Mehrarbeit.AktEinheit);
			ucMehrarbeit.MinValue=(decimal)0.0;

			// The time fields are bounded only below, at zero.
			ucZeit.WertEinheit = new WertEinheit((decimal)0.0, fap.IstZeit.AktEinheit);
			ucZeit.MinValue=(decimal)0.0;

			ucZeitMaschine.WertEinheit = new WertEinheit((decimal)0.0, fap.IstZeitMaschine.AktEinheit);
			ucZeitMaschine.MinValue=(decimal)0.0;

			ucRüstzeit.WertEinheit = new WertEinheit((decimal)0.0, fap.RüstzeitIst.AktEinheit);
			ucRüstzeit.MinValue=(decimal)0.0;
			// This must come after fap is assigned and the combos are filled, because it reads fap
			// and matches against the combo items.
			UpdateControls();
			// The worker picker gets the focus first, since a commit without a worker is rejected.
			ucMitarbeiter.Select();
			ucMitarbeiter.Focus();
		}


		/// <summary>
		/// Every quantity and time field, including the read-only totals, uses the same number of
		/// decimal places from the settings.
		/// </summary>
		private void Einrichten()
		{
			//Zahlendarstellungseinstellungen übernehmen
			ucZurückgemeldet.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			// The first access above loads the settings; this and every later access reuses the
			// cached object.
			ucAusschuss.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucNacharbeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucMehrarbeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucRüstzeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZeitMaschine.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

			ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucFremdvergabe.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

			// The totals get the same precision as the entries, so a booked entry shows with
			// matching decimals.
			ucZurückgemeldetGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucAusschussGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucNacharbeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucMehrarbeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucRüstzeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZeitMaschineGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

		}

		/// <summary>
		/// For each picked resource, a matching entry in its combo is selected and locked. If there
		/// is no match and the combo has entries, it is cleared and unlocked for a manual choice.
		/// If the combo is empty, it stays locked. With no resource, the combo is locked and
		/// cleared.
		/// </summary>
		private void ErfassenFür()
		{
			if (ucMaschine.Ressource != null)
			{
				// The combo is locked first, so it stays locked after a match and also when the
				// list is empty.
				cbMeldenfürMaschine.Protected=true;
				bool found =false;
				// The match is by ID, because the combo holds its own instances built from the
				// step's sub-positions.
				for(int i=0;i<this.cbMeldenfürMaschine.Items.Count;i++)
				{
					// The loop does not stop at a match. If the same ID appears twice, as when a
					// machine is reached through two pools, the last copy ends up selected.
					if(((Maschine)this.ucMaschine.Ressource).ID==((Maschine)this.cbMeldenfürMaschine.Items[i]).ID)
					{
						this.cbMeldenfürMaschine.SelectedItem=this.cbMeldenfürMaschine.Items[i];
						found=true;
					}
				}
				// Example: a picked machine missing from a two-item list leaves no selection and
				// unlocks the combo, and the commit then asks for a choice.
				if(found==false && this.cbMeldenfürMaschine.Items.Count!=0)
				{
					this.cbMeldenfürMaschine.SelectedIndex=-1;
					cbMeldenfürMaschine.Protected=false;
				}

			}
			else
			{
				// With no machine, no machine record is written, so the cleared selection is never
				// read.
				cbMeldenfürMaschine.Protected=true;
				this.cbMeldenfürMaschine.SelectedIndex=-1;
			}
			// The worker combo follows the same rules as the machine combo above.
			if (ucMitarbeiter.Ressource != null)
			{
				cbMeldenfürMitarbeiter.Protected=true;
				bool found =false;
				for(int i=0;i<this.cbMeldenfürMitarbeiter.Items.Count;i++)
				{
					if(((Arbeitskraft)this.ucMitarbeiter.Ressource).ID==((Arbeitskraft)this.cbMeldenfürMitarbeiter.Items[i]).ID)
					{
						this.cbMeldenfürMitarbeiter.SelectedItem=this.cbMeldenfürMitarbeiter.Items[i];
						found=true;
					}
				}
				if(found==false && this.cbMeldenfürMitarbeiter.Items.Count!=0)
				{
					this.cbMeldenfürMitarbeiter.SelectedIndex=-1;
					cbMeldenfürMitarbeiter.Protected=false;
				}
			}
			else
			{
				cbMeldenfürMitarbeiter.Protected=true;
				this.cbMeldenfürMitarbeiter.SelectedIndex=-1;
			}
		}

		/// <summary>
		/// Old error markers are cleared before validating, so only the current failure is marked.
		/// </summary>
		private void FAPositionenLeeren()
		{
			// An empty string removes the marker.
			ucZurückgemeldet.SetErrorprovider("");
			ucAusschuss.SetErrorprovider("");
			ucNacharbeit.SetErrorprovider("");
			ucMehrarbeit.SetErrorprovider("");
			ucZeit.SetErrorprovider("");
			// buCommit_Click only sets markers on the two time fields, but all six entry fields
			// are cleared.
			ucZeitMaschine.SetErrorprovider("");
		}

		/// <summary>
		/// Refreshes the totals from fap and recomputes which fields are editable. It is called
		/// after each resource change and after a successful save.
		/// </summary>
		private void UpdateControls()
		{
			// The indices are read before ErfassenFür resets the combos. They are put back only
			// where the combo stayed unprotected, so a manual choice survives a later resource
			// change.
			int memberindex = this.cbMeldenfürMitarbeiter.SelectedIndex;
			int maschineindex = this.cbMeldenfürMaschine.SelectedIndex;
			// The totals take fap's own values and units, so they reflect everything booked so
			// far, including a save just made.
			ucZurückgemeldetGesamt.WertEinheit=fap.IstMenge;
			ucAusschussGesamt.WertEinheit=fap.Ausschuss;
			ucNacharbeitGesamt.WertEinheit=fap.Nacharbeit;
			ucMehrarbeitGesamt.WertEinheit=fap.Mehrarbeit;
			ucZeitGesamt.WertEinheit=fap.IstZeit;
			ucZeitMaschineGesamt.WertEinheit=fap.IstZeitMaschine;
			ucRüstzeitGesamt.WertEinheit=fap.RüstzeitIst;

			// Finished quantity is locked once the target is reached or while no resource is
			// chosen. Scrap, rework, extra quantity and setup time only need one of the two
			// resources.
			ucZurückgemeldet.Protected=fap.SollMenge<=fap.IstMenge||(ucMitarbeiter.Ressource==null && ucMaschine.Ressource==null);
			ucAusschuss.Protected=ucMitarbeiter.Ressource==null && ucMaschine.Ressource==null;
			ucNacharbeit.Protected=ucMitarbeiter.Ressource==null && ucMaschine.Ressource==null;
			ucMehrarbeit.Protected=ucMitarbeiter.Ressource==null && ucMaschine.Ressource==null;
			ucRüstzeit.Protected=ucMitarbeiter.Ressource==null && ucMaschine.Ressource==null;
			// A worker time needs a worker, and a machine time needs a machine.
			ucZeit.Protected=(ucMitarbeiter.Ressource==null) ;
			ucZeitMaschine.Protected=ucMaschine.Ressource==null;
			OkButton.Enabled=ucMitarbeiter.Ressource != null || ucMaschine.Ressource!=null;
			// This runs after the protection states are set, and it may change both combo
			// selections and their protection.
			ErfassenFür();

			// Example: a worker was picked manually at index 2 in an unlocked combo, and then the
			// machine changes. ErfassenFür clears the worker selection because nothing matches,
			// and index 2 is restored here.
			if(!this.cbMeldenfürMitarbeiter.Protected)
				this.cbMeldenfürMitarbeiter.SelectedIndex=memberindex;
			if(!this.cbMeldenfürMaschine.Protected)
				this.cbMeldenfürMaschine.SelectedIndex=maschineindex;
		}

		private void buCommit_Click(object sender, EventArgs e)
		{

			FAPositionenLeeren();

			try
			{
				// The transaction opens before validation, so a rejected entry also passes through
				// Rollback in the catch block.
				User.Current.Datenbankverbindung.BeginTransaction();

				#region Mitarbeiter / Maschine Pflichtfelder prüfen
				// A worker is always required here, even though OkButton is enabled by a machine
				// alone.
				if (ucMitarbeiter.Ressource==null)
					throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!"));
				// A "report for" worker is only demanded when the combo has entries. With an empty
				// combo the record later stores 0.
				if (ucMitarbeiter.Ressource != null
					&& cbMeldenfürMitarbeiter.Items.Count>0
					&& cbMeldenfürMitarbeiter.SelectedIndex==-1)
					throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter wählen für den zurückgemeldet werden soll!"));

				// A machine is only required when the step offers machines to report for.
				if (ucMaschine.Ressource==null && cbMeldenfürMaschine.Items.Count>0)
					throw new ApplicationException(Sprachtools.Translate("Bitte eine Maschine für die BDE - Meldung auswählen!"));
				// The same rule applies to the machine combo.
				if (ucMaschine.Ressource != null
					&& cbMeldenfürMaschine.Items.Count>0
					&& cbMeldenfürMaschine.SelectedIndex==-1)
					throw new ApplicationException(Sprachtools.Translate("Bitte eine Maschine wählen für die zurückgemeldet werden soll!"));
				#endregion //Mitarbeiter / Maschine Pflichtfelder prüfen

				// Working times are only required while the target is not yet reached. Once
				// SollMenge <= IstMenge, quantities such as scrap can be reported without a time.
				if(ucZurückgemeldet.WertEinheit.Wert>0 || ucNacharbeit.WertEinheit.Wert>0 ||ucAusschuss.Wert>0 ||ucMehrarbeit.Wert>0)
				{
					if(!(fap.SollMenge<=fap.IstMenge))
					{
						if (ucZeit.Wert==0.0m && ucMitarbeiter.Ressource!=null)
						{
							ucZeit.SetErrorprovider(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für den Mitarbeiter an!"));
							throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für den Mitarbeiter an!"));
						}
						// A machine time is only demanded when a machine is picked, so a
						// worker-only report needs no machine time.
						if (ucZeitMaschine.Wert==0.0m && ucMaschine.Ressource!=null)
						{
							ucZeitMaschine.SetErrorprovider(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für die Maschine an!"));
							throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für die Maschine an!"));
						}
					}
				}
				// At least one of quantity, rework, scrap, extra quantity or setup time must be
				// non-zero. Working times alone are rejected.
				if(ucZurückgemeldet.WertEinheit.Wert==0 && ucNacharbeit.WertEinheit.Wert==0 &&ucAusschuss.Wert==0 &&ucMehrarbeit.Wert==0 &&ucRüstzeit.Wert==0)
				{
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie aus, was Sie über die BDE zurückmelden möchten!"));
				}

				DateTime rdatum = User.Current.Datenbankverbindung.GetDateTime();

				//Mitarbeiter: BDE-Meldungen
				if(ucMitarbeiter.Ressource!=null)
				{
					// One record is written per chosen resource, and each is tied to the same
					// step.
					BDE_Meldung bdem = new BDE_Meldung(fap);
					bdem.RessourcenHeaderID = ucMitarbeiter.Ressource.RessourcenHeaderID;
					// 0 means no "report for" worker was chosen, which is allowed only when the
					// combo has no items.
					bdem.RessourcenHeaderIDSoll = cbMeldenfürMitarbeiter.SelectedItem!=null ? ((Arbeitskraft)cbMeldenfürMitarbeiter.SelectedItem).RessourcenHeaderID : 0;
					// Both records carry the same quantities. Example: 10 finished with a worker
					// and a machine writes two records of 10 each, while MengenMelden below books
					// the 10 once.
					bdem.Menge = ucZurückgemeldet.WertEinheit;
					bdem.Nacharbeit = ucNacharbeit.WertEinheit;
					bdem.Ausschuss = ucAusschuss.WertEinheit;
					bdem.Mehrarbeit = ucMehrarbeit.WertEinheit;
					bdem.IstZeit = ucZeit.WertEinheit;
					bdem.Save();
				}

				//Maschine: BDE-Meldungen
				if(ucMaschine.Ressource!=null)
				{
					BDE_Meldung bdem = new BDE_Meldung(fap);
					bdem.RessourcenHeaderID = ucMaschine.Ressource.RessourcenHeaderID;
					bdem.RessourcenHeaderIDSoll = cbMeldenfürMaschine.SelectedItem!=null ? ((Maschine)cbMeldenfürMaschine.SelectedItem).RessourcenHeaderID : 0;
					bdem.Menge = ucZurückgemeldet.WertEinheit;
					bdem.Nacharbeit = ucNacharbeit.WertEinheit;
					bdem.Ausschuss = ucAusschuss.WertEinheit;
					bdem.Mehrarbeit = ucMehrarbeit.WertEinheit;
					// The machine record gets the machine time, and the worker record gets the
					// worker time.
					bdem.IstZeitMaschine = ucZeitMaschine.WertEinheit;
					bdem.Save();


				}
				// Quantities are booked once for the whole report, with both resources, after the
				// per-resource BDE records are written.
				fap.MengenMelden(ucZurückgemeldet.WertEinheit, ucAusschuss.WertEinheit, ucMehrarbeit.WertEinheit, ucNacharbeit.WertEinheit, (Arbeitskraft)ucMitarbeiter.Ressource , (Maschine)ucMaschine.Ressource  , false);


				// Zero times are skipped so that no empty time bookings are created.
				if (ucZeit.Wert!=0.0m)
					fap.ZeitErfassen( ucZeit.WertEinheit,  (Arbeitskraft)ucMitarbeiter.Ressource,  null, false);

				// The machine time is booked with no worker, so it does not count as worker time.
				if (ucZeitMaschine.Wert!=0.0m)
					fap.ZeitErfassen( ucZeitMaschine.WertEinheit,  null,  (Maschine)ucMaschine.Ressource, false);

				if (ucRüstzeit.Wert!=0.0m)
				{
					// Setup time is booked once for worker and machine together. The last argument
					// marks it as setup time.
					fap.ZeitErfassen( ucRüstzeit.WertEinheit,  (Arbeitskraft)ucMitarbeiter.Ressource,    (Maschine)ucMaschine.Ressource ,   true);
				}

				//Bei Ausschuss in Sollfertig muss IstMenge reduziert werden, damit die Sollmenge erneut zurückgemeldet werden kann
				if (fap.SollMenge<=fap.IstMenge && ucAusschuss.Wert!=0.0m)
				{
					// Worked example: Soll 100, Ist 100, scrap 5 gives Ist 95 and status
					// Ausschuss, so 5 can be reported again. The check reads IstMenge after
					// MengenMelden has run, so it sees the total that includes this report.
					fap.IstMenge-=ucAusschuss.WertEinheit;
					// The status is stored as the enum's int value.
					fap.Status=(int)ArbeitsgangStatus.Ausschuss;
				}
				fap.SetModified();
				// fap's changed quantities and status are written inside the same transaction.
				fap.SaveMengen();

				// OK is set before Commit. If Commit throws, the catch block replaces it with
				// Abort.
				DialogResult = DialogResult.OK;
				// The totals and protection are refreshed from fap after the booking. Example: Ist
				// 60 plus 10 reported shows 60 + 10 = 70 in the total.
				UpdateControls();

				// Commit comes last, so a failure in SaveMengen or UpdateControls still rolls back
				// the BDE records and the booked times.
				User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				// Any validation or save error lands here. Everything written since
				// BeginTransaction is undone. Abort then makes Dialog_Closing keep the dialog open
				// with the entries intact.
				User.Current.Datenbankverbindung.Rollback();
				// For validation failures the message is the translated text passed to
				// ApplicationException.
				MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler);
				// Dialog_Closing keeps the dialog open on Abort, so the entries stay for
				// correction.
				DialogResult = DialogResult.Abort;
			}
		}

		private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel closes without saving; the shown code writes data only from buCommit_Click.
			if (DialogResult == DialogResult.Cancel)
				return;

			// Abort is set only by the failed commit path, so the user can correct the entries
			// instead of losing them.
			if (DialogResult == DialogResult.Abort)
			{
				e.Cancel = true;			//Nochmal editieren
				return;
			}

			// With no worker and no machine chosen, OK must not close the dialog.
			if (!OkButton.Enabled)
				e.Cancel = true;
		}

		/// <summary>
		/// Either picker changing leads to the same full refresh, since protection depends on both.
		/// </summary>
		private void ucMitarbeiter_AuswahlGeändert(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Like the worker picker, this recomputes all protection states and both combo selections.
		/// </summary>
		private void ucMaschine_AuswahlGeändert(object sender, EventArgs e)
		{
			UpdateControls();
		}


		#region Hintergrundkram

		/// <summary>
		/// Disposes the designer container if there is one, then hands off to the base dialog.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out three areas: entry fields on the left in groupBox1, the protected totals on the
		/// right under "Ist", and the worker and machine pickers with their "report for" combos
		/// below.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ucMehrarbeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZurückgemeldetGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucRüstzeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucNacharbeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZeitMaschineGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAusschussGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMehrarbeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laZeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucNacharbeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucZeitMaschine = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laZeitMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucRüstzeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laRüstzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZurückgemeldet = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucFremdvergabe = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZurückgemeldet = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laFremdvergabe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laNacharbeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucZeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laSollmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAusschuss = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.gbRessMitarbeiter = new System.Windows.Forms.GroupBox();
			this.ucMitarbeiter = new PPS.Ressourcen.RessourcenPicker();
			this.laMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMeldenfürMaschnine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.gbRessMaschine = new System.Windows.Forms.GroupBox();
			this.laMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMaschine = new PPS.Ressourcen.RessourcenPicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMeldenfürMaschine = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buttonPanel.SuspendLayout();
			this.gbStatus.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbRessMitarbeiter.SuspendLayout();
			this.gbRessMaschine.SuspendLayout();
			this.SuspendLayout();
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(348, 8);
			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(260, 8);
			//
			// buttonPanel
			//
			this.buttonPanel.Location = new System.Drawing.Point(0, 487);
			this.buttonPanel.Size = new System.Drawing.Size(434, 40);
			//
			// gbStatus
			//
			this.gbStatus.Controls.Add(this.groupBox2);
			this.gbStatus.Controls.Add(this.groupBox1);
			this.gbStatus.Controls.Add(this.gbRessMitarbeiter);
			this.gbStatus.Controls.Add(this.gbRessMaschine);
			this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStatus.Location = new System.Drawing.Point(0, 0);
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.Size = new System.Drawing.Size(434, 487);
			this.gbStatus.TabIndex = 0;
			this.gbStatus.TabStop = false;
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.ucMehrarbeitGesamt);
			this.groupBox2.Controls.Add(this.ucZurückgemeldetGesamt);
			this.groupBox2.Controls.Add(this.ucRüstzeitGesamt);
			this.groupBox2.Controls.Add(this.ucNacharbeitGesamt);
			this.groupBox2.Controls.Add(this.ucZeitMaschineGesamt);
			this.groupBox2.Controls.Add(this.ucZeitGesamt);
			this.groupBox2.Controls.Add(this.ucAusschussGesamt);
			this.groupBox2.Location = new System.Drawing.Point(272, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(152, 312);
			this.groupBox2.TabIndex = 46;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Ist";
			//
			// ucMehrarbeitGesamt
			//
			this.ucMehrarbeitGesamt.ComboboxProtected = true;
			this.ucMehrarbeitGesamt.EinheitenListe = null;
			this.ucMehrarbeitGesamt.Location = new System.Drawing.Point(8, 112);
			this.ucMehrarbeitGesamt.Name = "ucMehrarbeitGesamt";
			this.ucMehrarbeitGesamt.Protected = true;
			this.ucMehrarbeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucMehrarbeitGesamt.TabIndex = 3;
			this.ucMehrarbeitGesamt.TabStop = false;
			this.ucMehrarbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrarbeitGesamt.TextboxProtected = true;
			this.ucMehrarbeitGesamt.TextboxProtectedSperre = false;
			//
			// ucZurückgemeldetGesamt
			//
			this.ucZurückgemeldetGesamt.ComboboxProtected = true;
			this.ucZurückgemeldetGesamt.EinheitenListe = null;
			this.ucZurückgemeldetGesamt.Location = new System.Drawing.Point(8, 16);
			this.ucZurückgemeldetGesamt.Name = "ucZurückgemeldetGesamt";
			this.ucZurückgemeldetGesamt.Protected = true;
			this.ucZurückgemeldetGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucZurückgemeldetGesamt.TabIndex = 0;
			this.ucZurückgemeldetGesamt.TabStop = false;
			this.ucZurückgemeldetGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZurückgemeldetGesamt.TextboxProtected = true;
			this.ucZurückgemeldetGesamt.TextboxProtectedSperre = false;
			//
			// ucRüstzeitGesamt
			//
			this.ucRüstzeitGesamt.ComboboxProtected = true;
			this.ucRüstzeitGesamt.EinheitenListe = null;
			this.ucRüstzeitGesamt.Location = new System.Drawing.Point(8, 144);
			this.ucRüstzeitGesamt.Name = "ucRüstzeitGesamt";
			this.ucRüstzeitGesamt.Protected = true;
			this.ucRüstzeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucRüstzeitGesamt.TabIndex = 4;
			this.ucRüstzeitGesamt.TabStop = false;
			this.ucRüstzeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstzeitGesamt.TextboxProtected = true;
			this.ucRüstzeitGesamt.TextboxProtectedSperre = false;
			//
			// ucNacharbeitGesamt
			//
			this.ucNacharbeitGesamt.ComboboxProtected = true;
			this.ucNacharbeitGesamt.EinheitenListe = null;
			this.ucNacharbeitGesamt.Location = new System.Drawing.Point(8, 80);
			this.ucNacharbeitGesamt.Name = "ucNacharbeitGesamt";
			this.ucNacharbeitGesamt.Protected = true;
			this.ucNacharbeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucNacharbeitGesamt.TabIndex = 2;
			this.ucNacharbeitGesamt.TabStop = false;
			this.ucNacharbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeitGesamt.TextboxProtected = true;
			this.ucNacharbeitGesamt.TextboxProtectedSperre = false;
			//
			// ucZeitMaschineGesamt
			//
			this.ucZeitMaschineGesamt.ComboboxProtected = true;
			this.ucZeitMaschineGesamt.EinheitenListe = null;
			this.ucZeitMaschineGesamt.Location = new System.Drawing.Point(8, 208);
			this.ucZeitMaschineGesamt.Name = "ucZeitMaschineGesamt";
			this.ucZeitMaschineGesamt.Protected = true;
			this.ucZeitMaschineGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucZeitMaschineGesamt.TabIndex = 6;
			this.ucZeitMaschineGesamt.TabStop = false;
			this.ucZeitMaschineGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeitMaschineGesamt.TextboxProtected = true;
			this.ucZeitMaschineGesamt.TextboxProtectedSperre = false;
			//
			// ucZeitGesamt
			//
			this.ucZeitGesamt.ComboboxProtected = true;
			this.ucZeitGesamt.EinheitenListe = null;
			this.ucZeitGesamt.Location = new System.Drawing.Point(8, 176);
			this.ucZeitGesamt.Name = "ucZeitGesamt";
			this.ucZeitGesamt.Protected = true;
			this.ucZeitGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucZeitGesamt.TabIndex = 5;
			this.ucZeitGesamt.TabStop = false;
			this.ucZeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeitGesamt.TextboxProtected = true;
			this.ucZeitGesamt.TextboxProtectedSperre = false;
			//
			// ucAusschussGesamt
			//
			this.ucAusschussGesamt.ComboboxProtected = true;
			this.ucAusschussGesamt.EinheitenListe = null;
			this.ucAusschussGesamt.Location = new System.Drawing.Point(8, 48);
			this.ucAusschussGesamt.Name = "ucAusschussGesamt";
			this.ucAusschussGesamt.Protected = true;
			this.ucAusschussGesamt.Size = new System.Drawing.Size(136, 24);
			this.ucAusschussGesamt.TabIndex = 1;
			this.ucAusschussGesamt.TabStop = false;
			this.ucAusschussGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschussGesamt.TextboxProtected = true;
			this.ucAusschussGesamt.TextboxProtectedSperre = false;
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ucMehrarbeit);
			this.groupBox1.Controls.Add(this.laZeit);
			this.groupBox1.Controls.Add(this.ucNacharbeit);
			this.groupBox1.Controls.Add(this.laAusschuss);
			this.groupBox1.Controls.Add(this.ucZeitMaschine);
			this.groupBox1.Controls.Add(this.laZeitMaschine);
			this.groupBox1.Controls.Add(this.ucRüstzeit);
			this.groupBox1.Controls.Add(this.laRüstzeit);
			this.groupBox1.Controls.Add(this.laZurückgemeldet);
			this.groupBox1.Controls.Add(this.ucFremdvergabe);
			this.groupBox1.Controls.Add(this.ucZurückgemeldet);
			this.groupBox1.Controls.Add(this.laFremdvergabe);
			this.groupBox1.Controls.Add(this.laNacharbeit);
			this.groupBox1.Controls.Add(this.ucZeit);
			this.groupBox1.Controls.Add(this.laSollmenge);
			this.groupBox1.Controls.Add(this.ucSollmenge);
			this.groupBox1.Controls.Add(this.ucAusschuss);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 312);
			this.groupBox1.TabIndex = 45;
			this.groupBox1.TabStop = false;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(8, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 23);
			this.label2.TabIndex = 40;
			this.label2.Text = "Mehrmenge";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucMehrarbeit
			//
			this.ucMehrarbeit.ComboboxProtected = false;
			this.ucMehrarbeit.EinheitenListe = null;
			this.ucMehrarbeit.Location = new System.Drawing.Point(108, 112);
			this.ucMehrarbeit.Name = "ucMehrarbeit";
			this.ucMehrarbeit.Protected = false;
			this.ucMehrarbeit.Size = new System.Drawing.Size(140, 24);
			this.ucMehrarbeit.TabIndex = 3;
			this.ucMehrarbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrarbeit.TextboxProtected = false;
			this.ucMehrarbeit.TextboxProtectedSperre = false;
			//
			// laZeit
			//
			this.laZeit.Location = new System.Drawing.Point(8, 176);
			this.laZeit.Name = "laZeit";
			this.laZeit.Size = new System.Drawing.Size(96, 23);
			this.laZeit.TabIndex = 13;
			this.laZeit.Text = "Zeit (Lohn)";
			this.laZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucNacharbeit
			//
			this.ucNacharbeit.ComboboxProtected = false;
			this.ucNacharbeit.EinheitenListe = null;
			this.ucNacharbeit.Location = new System.Drawing.Point(108, 80);
			this.ucNacharbeit.Name = "ucNacharbeit";
			this.ucNacharbeit.Protected = false;
			this.ucNacharbeit.Size = new System.Drawing.Size(140, 24);
			this.ucNacharbeit.TabIndex = 2;
			this.ucNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeit.TextboxProtected = false;
			this.ucNacharbeit.TextboxProtectedSperre = false;
			//
			// laAusschuss
			//
			this.laAusschuss.Location = new System.Drawing.Point(8, 48);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(96, 23);
			this.laAusschuss.TabIndex = 7;
			this.laAusschuss.Text = "Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucZeitMaschine
			//
			this.ucZeitMaschine.ComboboxProtected = false;
			this.ucZeitMaschine.EinheitenListe = null;
			this.ucZeitMaschine.Location = new System.Drawing.Point(108, 208);
			this.ucZeitMaschine.Name = "ucZeitMaschine";
			this.ucZeitMaschine.Protected = false;
			this.ucZeitMaschine.Size = new System.Drawing.Size(140, 24);
			this.ucZeitMaschine.TabIndex = 6;
			this.ucZeitMaschine.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeitMaschine.TextboxProtected = false;
			this.ucZeitMaschine.TextboxProtectedSperre = false;
			//
			// laZeitMaschine
			//
			this.laZeitMaschine.Location = new System.Drawing.Point(8, 208);
			this.laZeitMaschine.Name = "laZeitMaschine";
			this.laZeitMaschine.Size = new System.Drawing.Size(112, 23);
			this.laZeitMaschine.TabIndex = 33;
			this.laZeitMaschine.Text = "Zeit (Maschine)";
			this.laZeitMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucRüstzeit
			//
			this.ucRüstzeit.ComboboxProtected = false;
			this.ucRüstzeit.EinheitenListe = null;
			this.ucRüstzeit.Location = new System.Drawing.Point(108, 144);
			this.ucRüstzeit.Name = "ucRüstzeit";
			this.ucRüstzeit.Protected = false;
			this.ucRüstzeit.Size = new System.Drawing.Size(140, 24);
			this.ucRüstzeit.TabIndex = 4;
			this.ucRüstzeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstzeit.TextboxProtected = false;
			this.ucRüstzeit.TextboxProtectedSperre = false;
			//
			// laRüstzeit
			//
			this.laRüstzeit.Location = new System.Drawing.Point(8, 144);
			this.laRüstzeit.Name = "laRüstzeit";
			this.laRüstzeit.Size = new System.Drawing.Size(112, 23);
			this.laRüstzeit.TabIndex = 38;
			this.laRüstzeit.Text = "Rüstzeit";
			this.laRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laZurückgemeldet
			//
			this.laZurückgemeldet.Location = new System.Drawing.Point(8, 16);
			this.laZurückgemeldet.Name = "laZurückgemeldet";
			this.laZurückgemeldet.Size = new System.Drawing.Size(96, 23);
			this.laZurückgemeldet.TabIndex = 4;
			this.laZurückgemeldet.Text = "Zurückmelden";
			this.laZurückgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucFremdvergabe
			//
			this.ucFremdvergabe.ComboboxProtected = true;
			this.ucFremdvergabe.EinheitenListe = null;
			this.ucFremdvergabe.Location = new System.Drawing.Point(108, 280);
			this.ucFremdvergabe.Name = "ucFremdvergabe";
			this.ucFremdvergabe.Protected = true;
			this.ucFremdvergabe.Size = new System.Drawing.Size(140, 24);
			this.ucFremdvergabe.TabIndex = 8;
			this.ucFremdvergabe.TabStop = false;
			this.ucFremdvergabe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucFremdvergabe.TextboxProtected = true;
			this.ucFremdvergabe.TextboxProtectedSperre = false;
			//
			// ucZurückgemeldet
			//
			this.ucZurückgemeldet.ComboboxProtected = false;
			this.ucZurückgemeldet.EinheitenListe = null;
			this.ucZurückgemeldet.Location = new System.Drawing.Point(108, 18);
			this.ucZurückgemeldet.Name = "ucZurückgemeldet";
			this.ucZurückgemeldet.Protected = false;
			this.ucZurückgemeldet.Size = new System.Drawing.Size(140, 24);
			this.ucZurückgemeldet.TabIndex = 0;
			this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZurückgemeldet.TextboxProtected = false;
			this.ucZurückgemeldet.TextboxProtectedSperre = false;
			//
			// laFremdvergabe
			//
			this.laFremdvergabe.Location = new System.Drawing.Point(8, 280);
			this.laFremdvergabe.Name = "laFremdvergabe";
			this.laFremdvergabe.Size = new System.Drawing.Size(112, 23);
			this.laFremdvergabe.TabIndex = 35;
			this.laFremdvergabe.Text = "Fremdvergabe";
			this.laFremdvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laNacharbeit
			//
			this.laNacharbeit.Location = new System.Drawing.Point(8, 80);
			this.laNacharbeit.Name = "laNacharbeit";
			this.laNacharbeit.Size = new System.Drawing.Size(112, 23);
			this.laNacharbeit.TabIndex = 10;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucZeit
			//
			this.ucZeit.ComboboxProtected = false;
			this.ucZeit.EinheitenListe = null;
			this.ucZeit.Location = new System.Drawing.Point(108, 176);
			this.ucZeit.Name = "ucZeit";
			this.ucZeit.Protected = false;
			this.ucZeit.Size = new System.Drawing.Size(140, 24);
			this.ucZeit.TabIndex = 5;
			this.ucZeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeit.TextboxProtected = false;
			this.ucZeit.TextboxProtectedSperre = false;
			//
			// laSollmenge
			//
			this.laSollmenge.Location = new System.Drawing.Point(8, 248);
			this.laSollmenge.Name = "laSollmenge";
			this.laSollmenge.Size = new System.Drawing.Size(96, 23);
			this.laSollmenge.TabIndex = 19;
			this.laSollmenge.Text = "Sollmenge";
			this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucSollmenge
			//
			this.ucSollmenge.ComboboxProtected = true;
			this.ucSollmenge.EinheitenListe = null;
			this.ucSollmenge.Location = new System.Drawing.Point(108, 248);
			this.ucSollmenge.Name = "ucSollmenge";
			this.ucSollmenge.Protected = true;
			this.ucSollmenge.Size = new System.Drawing.Size(140, 24);
			this.ucSollmenge.TabIndex = 7;
			this.ucSollmenge.TabStop = false;
			this.ucSollmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollmenge.TextboxProtected = true;
			this.ucSollmenge.TextboxProtectedSperre = false;
			//
			// ucAusschuss
			//
			this.ucAusschuss.ComboboxProtected = false;
			this.ucAusschuss.EinheitenListe = null;
			this.ucAusschuss.Location = new System.Drawing.Point(108, 48);
			this.ucAusschuss.Name = "ucAusschuss";
			this.ucAusschuss.Protected = false;
			this.ucAusschuss.Size = new System.Drawing.Size(140, 24);
			this.ucAusschuss.TabIndex = 1;
			this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschuss.TextboxProtected = false;
			this.ucAusschuss.TextboxProtectedSperre = false;
			//
			// gbRessMitarbeiter
			//
			this.gbRessMitarbeiter.Controls.Add(this.ucMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.laMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.lbMeldenfürMaschnine);
			this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMitarbeiter);
			this.gbRessMitarbeiter.Location = new System.Drawing.Point(8, 320);
			this.gbRessMitarbeiter.Name = "gbRessMitarbeiter";
			this.gbRessMitarbeiter.Size = new System.Drawing.Size(416, 80);
			this.gbRessMitarbeiter.TabIndex = 44;
			this.gbRessMitarbeiter.TabStop = false;
			this.gbRessMitarbeiter.Text = "Arbeitskraft";
			//
			// ucMitarbeiter
			//
			this.ucMitarbeiter.Location = new System.Drawing.Point(108, 16);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(300, 22);
			this.ucMitarbeiter.TabIndex = 0;
			this.ucMitarbeiter.Typ = null;
			this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
			//
			// laMitarbeiter
			//
			this.laMitarbeiter.Location = new System.Drawing.Point(8, 16);
			this.laMitarbeiter.Name = "laMitarbeiter";
			this.laMitarbeiter.Size = new System.Drawing.Size(80, 23);
			this.laMitarbeiter.TabIndex = 21;
			this.laMitarbeiter.Text = "Arbeitskraft";
			this.laMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lbMeldenfürMaschnine
			//
			this.lbMeldenfürMaschnine.Location = new System.Drawing.Point(8, 48);
			this.lbMeldenfürMaschnine.Name = "lbMeldenfürMaschnine";
			this.lbMeldenfürMaschnine.Size = new System.Drawing.Size(80, 24);
			this.lbMeldenfürMaschnine.TabIndex = 39;
			this.lbMeldenfürMaschnine.Text = "Melden für";
			this.lbMeldenfürMaschnine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbMeldenfürMitarbeiter
			//
			this.cbMeldenfürMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMitarbeiter.Location = new System.Drawing.Point(108, 48);
			this.cbMeldenfürMitarbeiter.Name = "cbMeldenfürMitarbeiter";
			this.cbMeldenfürMitarbeiter.SelectedID = 0;
			this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(300, 23);
			this.cbMeldenfürMitarbeiter.TabIndex = 1;
			//
			// gbRessMaschine
			//
			this.gbRessMaschine.Controls.Add(this.laMaschine);
			this.gbRessMaschine.Controls.Add(this.ucMaschine);
			this.gbRessMaschine.Controls.Add(this.label1);
			this.gbRessMaschine.Controls.Add(this.cbMeldenfürMaschine);
			this.gbRessMaschine.Location = new System.Drawing.Point(8, 400);
			this.gbRessMaschine.Name = "gbRessMaschine";
			this.gbRessMaschine.Size = new System.Drawing.Size(416, 80);
			this.gbRessMaschine.TabIndex = 43;
			this.gbRessMaschine.TabStop = false;
			this.gbRessMaschine.Text = "Maschine";
			//
			// laMaschine
			//
			this.laMaschine.Location = new System.Drawing.Point(8, 16);
			this.laMaschine.Name = "laMaschine";
			this.laMaschine.Size = new System.Drawing.Size(64, 23);
			this.laMaschine.TabIndex = 29;
			this.laMaschine.Text = "Maschine";
			this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucMaschine
			//
			this.ucMaschine.Location = new System.Drawing.Point(108, 16);
			this.ucMaschine.Name = "ucMaschine";
			this.ucMaschine.Ressource = null;
			this.ucMaschine.RessourcenNummer = "";
			this.ucMaschine.Size = new System.Drawing.Size(300, 22);
			this.ucMaschine.TabIndex = 0;
			this.ucMaschine.Typ = null;
			this.ucMaschine.AuswahlGeändert += new System.EventHandler(this.ucMaschine_AuswahlGeändert);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 24);
			this.label1.TabIndex = 40;
			this.label1.Text = "Melden für";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbMeldenfürMaschine
			//
			this.cbMeldenfürMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMaschine.Location = new System.Drawing.Point(108, 48);
			this.cbMeldenfürMaschine.Name = "cbMeldenfürMaschine";
			this.cbMeldenfürMaschine.SelectedID = 0;
			this.cbMeldenfürMaschine.Size = new System.Drawing.Size(300, 23);
			this.cbMeldenfürMaschine.TabIndex = 1;
			//
			// BDKDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 527);
			this.Controls.Add(this.gbStatus);
			this.Name = "BDKDialog";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbStatus, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbStatus.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbRessMitarbeiter.ResumeLayout(false);
			this.gbRessMaschine.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion //Hintergrundkram
	}
}
