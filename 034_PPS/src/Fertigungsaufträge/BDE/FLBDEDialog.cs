/*
 * Lets a user record shop-floor quantities (extra quantity, scrap, rework) for one production
 * order position and shows the position's running totals beside them. The constructor runs the
 * designer layout and then Init, which fills the worker lists, sets each entry field to zero in
 * the position's units and hooks up the handlers. Choosing a worker syncs the picker with the
 * drop-down through two guard flags, and each change calls UpdateControls to unlock the entry
 * fields and enable OK. OK runs buCommit_Click inside one database transaction, and Dialog_Closing
 * keeps the dialog open after a failed save.
 */
using System;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using Ressourcen = PPS.Ressourcen;

namespace PPS.Fertigungsaufträge.BDE
{
	public class FLBDEDialog : 
		WindowsControlLibrary.Base.ZephirDialog
	{
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;
		private System.ComponentModel.IContainer components = null;
		private IFertigungsauftragPosition fap;
		private System.Windows.Forms.GroupBox gbStatus;
		private EinheitenControl ucGutmengeGesamt;
		private EinheitenControl ucZurückgemeldet;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZurückgemeldet;
		private EinheitenControl ucAusschussGesamt;
		private EinheitenControl ucAusschuss;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAusschuss;
		private EinheitenControl ucNacharbeitGesamt;
		private EinheitenControl ucNacharbeit;
		private WindowsControlLibrary.BaseControls.ZephirLabel laNacharbeit;
		private EinheitenControl ucSollmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSollmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMitarbeiter;
		private EinheitenControl ucFremdvergabe;
		private WindowsControlLibrary.BaseControls.ZephirLabel laFremdvergabe;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMeldenfürMaschnine;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbMeldenfürMitarbeiter;
		private System.Windows.Forms.GroupBox gbRessMitarbeiter;
		private PPS.Ressourcen.RessourcenPicker ucMitarbeiter;
		private System.Windows.Forms.GroupBox groupBox1;
		private EinheitenControl ucMehrarbeit;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMehrmenge;
		private EinheitenControl ucMehrarbeitGesamt;
		private EinheitenControl ucGutmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laNacharbeitGesamt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAusschussGesamt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMehrmengeGesamt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGutmengeGesamt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGutmenge;
		private System.Windows.Forms.ComboBox cbMitarbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPositionen;
		private EinheitenControl ucPositionen;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Reads the setup object once and caches it in einrichtung; later reads reuse that
		/// instance.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if (this.einrichtung != null)
				{
					return this.einrichtung;
				}
				else
				{
					return this.einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
				}
			}
		}

		private WindowsControlLibrary.BaseControls.ZephirLabel laAusschussgrund;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbAusschussgrund;

		/// <summary>
		/// Guard flags for the picker and the drop-down handlers, which set each other; a cleared
		/// flag marks its handler as running, so the other one does not echo the change back.
		/// </summary>
		private bool ucMitarbeiter_AuswahlGeändert_Active = true;
		private bool cbMitarbeiter_SelectedIndexChanged_Active = true;

		/// <summary>
		/// Init resets ucZurückgemeldet to zero, so the passed quantity must be written after Init
		/// or it would be lost.
		/// </summary>
		public FLBDEDialog(FertigungsauftragPosition fap, decimal menge)
		{
			InitializeComponent();
			this.fap = fap;
			this.Init();

			ucZurückgemeldet.Wert = menge;
		}

		public FLBDEDialog(IFertigungsauftragPosition fap)
		{
			InitializeComponent();
			this.fap = fap;
			this.Init();
		}

		/// <summary>
		/// Einrichten runs first so the decimal-place limits are in place before any quantity is
		/// assigned.
		/// </summary>
		private void Init()
		{
			this.Einrichten();
			// The scrap-reason box is hidden and locked, and nothing in this dialog reads it.
			cbAusschussgrund.Visible = false;
			laAusschussgrund.Visible = false;
			cbAusschussgrund.Protected = true;
			this.Text = Sprachtools.Translate("Betriebsdatenerfassung für {0}", fap.Bezeichnung);

			this.ucSollmenge.WertEinheit = fap.SollMenge;
			this.ucFremdvergabe.WertEinheit = fap.MengeFF;

			this.ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft;

			//Meldefeld Personen soll nur Elemente von benutzten Arbeitskräften enthalten
			foreach(FertigungsauftragPosition p in fap.UnterPositionen)
			{
				// Collects the selectable workers from the sub-positions: a direct worker, every
				// member of a wage pool, or every worker of a worker group. A worker reached by
				// two of these paths is added twice.
				if(p.Typ == FAPositionsTyp.Mitarbeiter)
				{
					Arbeitskraft a = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(p.KomponentenID);
					cbMeldenfürMitarbeiter.Items.Add(a);
				}
				else if(p.Typ == FAPositionsTyp.LohnPool)
				{
					Lohnpool lp = new PPS.Ressourcen.Pool.Lohnpool(p.KomponentenID);

					foreach(Arbeitskraft a in lp.MemberList)
					{
						cbMeldenfürMitarbeiter.Items.Add(a);
					}
				}
				else if(p.Typ == FAPositionsTyp.Arbeitskraftgruppe)
				{
					Ressourcen.Mitarbeiter.ArbeitskraftGruppe mLst = new Ressourcen.Mitarbeiter.ArbeitskraftGruppe(p.KomponentenID);

					foreach(Arbeitskraft a in mLst.ArbeitskraftListe)
					{
						cbMeldenfürMitarbeiter.Items.Add(a);
					}
				}

			}

			// The top drop-down starts with the same workers as the "Melden für" list; the picker
			// handler may add more later.
			foreach(Arbeitskraft arbeitskraft in this.cbMeldenfürMitarbeiter.Items)
			{
				this.cbMitarbeiter.Items.Add(arbeitskraft);
			}

			this.Closing += new System.ComponentModel.CancelEventHandler(this.Dialog_Closing);
			this.OkButton.Click += new System.EventHandler(this.buCommit_Click);

			this.ucZurückgemeldet.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);
			this.ucGutmenge.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);
			// Caps the reported quantity at what is still open, for example target 100 and actual
			// 60 give a maximum of 40.
			this.ucZurückgemeldet.MaxWertEinheit = new WertEinheit(fap.SollMenge - fap.IstMenge);
			this.ucZurückgemeldet.MinValue = 0M;
			this.ucAusschuss.WertEinheit = new WertEinheit(0.0M, fap.Ausschuss.AktEinheit);
			this.ucAusschuss.MinValue = 0.0M;
			this.ucNacharbeit.WertEinheit = new WertEinheit(0.0M, fap.Nacharbeit.AktEinheit);
			this.ucNacharbeit.MinValue = 0.0M;
			this.ucMehrarbeit.WertEinheit = new WertEinheit(0.0M, fap.Mehrarbeit.AktEinheit);
			this.ucMehrarbeit.MinValue =  0.0M;

			this.UpdateControls();

			this.ucMitarbeiter.Select();
			this.ucMitarbeiter.Focus();

			this.ucZurückgemeldet.Leave += new System.EventHandler(this.OnEingabeLeave);
			this.ucAusschuss.Leave += new System.EventHandler(this.OnEingabeLeave);
			this.ucNacharbeit.Leave += new System.EventHandler(this.OnEingabeLeave);
			this.ucMehrarbeit.Leave += new System.EventHandler(this.OnEingabeLeave);
			this.ucGutmenge.Leave += new System.EventHandler(this.OnEingabeLeave);
			this.ucGutmengeGesamt.Leave += new System.EventHandler(this.OnEingabeLeave);
			this.ucSollmenge.Leave += new System.EventHandler(this.OnEingabeLeave);

			this.ucZurückgemeldet.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
			this.ucAusschuss.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
			this.ucNacharbeit.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
			this.ucMehrarbeit.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
			this.ucGutmenge.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
			this.ucGutmengeGesamt.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
			this.ucSollmenge.tbWertleave += new EinheitenControl.tbWertLeaveEvent(this.OnEingabeLeaveWert);
		}

		/// <summary>
		/// Applies the setup's decimal-place count to every EinheitenControl on the dialog,
		/// read-only totals included.
		/// </summary>
		private void Einrichten() 
		{
			this.ucZurückgemeldet.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucAusschuss.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucSollmenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucNacharbeit.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucMehrarbeit.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucSollmenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucFremdvergabe.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucGutmengeGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucPositionen.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucAusschussGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucNacharbeitGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucMehrarbeitGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
			this.ucGutmenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
		}

		/// <summary>
		/// Keeps the "Melden für" box in line with the picked worker. If the worker is in the list,
		/// that entry is selected and the box stays locked; the loop has no break, so the last
		/// match wins. If the worker is missing and the list has entries, the selection is cleared
		/// and the box unlocked, so the user has to choose. With no worker, the box is cleared and
		/// locked.
		/// </summary>
		private void ErfassenFür()
		{
			if(this.ucMitarbeiter.Ressource != null)
			{
				this.cbMeldenfürMitarbeiter.Protected = true;
				bool gefunden = false;
				for(int i = 0;i<this.cbMeldenfürMitarbeiter.Items.Count;i++)
				{
					if(((Arbeitskraft)this.ucMitarbeiter.Ressource).ID == ((Arbeitskraft)this.cbMeldenfürMitarbeiter.Items[i]).ID)
					{
						this.cbMeldenfürMitarbeiter.SelectedItem = this.cbMeldenfürMitarbeiter.Items[i];
						gefunden = true;
					}
				}

				if(!gefunden && this.cbMeldenfürMitarbeiter.Items.Count != 0)
				{
					this.cbMeldenfürMitarbeiter.SelectedIndex = -1;
					this.cbMeldenfürMitarbeiter.Protected = false;
					return;
				}
			}
			else
			{
				this.cbMeldenfürMitarbeiter.Protected = true;
				this.cbMeldenfürMitarbeiter.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Clears the error markers on the four entry fields so that messages from an earlier
		/// failed save do not stay on screen.
		/// </summary>
		private void FAPositionenLeeren()
		{
			this.ucZurückgemeldet.SetErrorprovider("");
			this.ucAusschuss.SetErrorprovider("");
			this.ucNacharbeit.SetErrorprovider("");
			this.ucMehrarbeit.SetErrorprovider("");
		}

		/// <summary>
		/// Refreshes the totals from fap and locks or unlocks the entry fields by whether a worker
		/// is picked. The overall total adds actual, extra and scrap quantities, for example 60 + 5
		/// + 3 = 68.
		/// </summary>
		private void UpdateControls()
		{
			this.ucGutmengeGesamt.WertEinheit = this.fap.IstMenge;
			this.ucAusschussGesamt.WertEinheit = this.fap.Ausschuss;
			this.ucNacharbeitGesamt.WertEinheit = this.fap.Nacharbeit;
			this.ucMehrarbeitGesamt.WertEinheit = this.fap.Mehrarbeit;

			ucPositionen.WertEinheit = fap.IstMenge + fap.Mehrarbeit + fap.Ausschuss;

			// The reported-quantity field stays locked whatever the worker state; it is hidden in
			// the designer layout.
			this.ucZurückgemeldet.Protected = true;
			
			this.ucAusschuss.Protected = this.ucMitarbeiter.Ressource == null;
			this.ucNacharbeit.Protected  = this.ucMitarbeiter.Ressource == null;
			this.ucMehrarbeit.Protected = this.ucMitarbeiter.Ressource == null;

			this.OkButton.Enabled = this.ucMitarbeiter.Ressource != null;
			this.ErfassenFür();
		}

		/// <summary>
		/// All checks throw ApplicationException after the transaction has started, so every
		/// failure, whether a check or a database error, ends in the catch. There the transaction
		/// is rolled back, the message is shown and DialogResult is set to Abort, which
		/// Dialog_Closing turns into "stay open".
		/// </summary>
		private void buCommit_Click(object sender, System.EventArgs e)
		{
			FAPositionenLeeren();
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();

				if(this.ucMitarbeiter.Ressource == null)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!"));

				if(this.ucMitarbeiter.Ressource != null && this.cbMeldenfürMitarbeiter.Items.Count > 0 &&
					this.cbMeldenfürMitarbeiter.SelectedIndex == -1)
				{
					throw new System.ApplicationException(Sprachtools.
					Translate("Bitte einen Mitarbeiter wählen für den zurückgemeldet werden soll!"));
				}
				// Refuses a report in which all four quantities are zero.
				if(this.ucZurückgemeldet.WertEinheit.Wert == 0M && this.ucNacharbeit.WertEinheit.Wert == 0M 
					&& this.ucAusschuss.Wert == 0M && this.ucMehrarbeit.Wert == 0M)
					throw new System.ApplicationException(Sprachtools.Translate("Bitte wählen Sie aus, was Sie über die BDE zurückmelden möchten!"));

				// Rejects the save if the actual quantity plus the new good quantity plus the
				// existing and new extra quantity would fall below zero.
				if(((this.fap.IstMenge + this.ucGutmenge.WertEinheit)+this.fap.Mehrarbeit+this.ucMehrarbeit.WertEinheit).Wert < 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Gutmenge darf 0 nicht unterschreiten."));
				}

				DateTime now = User.Current.Datenbankverbindung.GetDateTime();

				// Only a concrete FertigungsauftragPosition gets a stored BDE_Meldung and leaves
				// edit mode. MengenMelden and SetModified below run for any
				// IFertigungsauftragPosition.
				if(this.fap is FertigungsauftragPosition)
				{
					if(this.ucMitarbeiter.Ressource != null)
					{
						BDE_Meldung meldung = new BDE_Meldung((FertigungsauftragPosition)this.fap);
						meldung.RessourcenHeaderID = this.ucMitarbeiter.Ressource.RessourcenHeaderID;
						// A header ID of 0 is stored when no "Melden für" worker is selected,
						// which the check above allows only when that list is empty.
						meldung.RessourcenHeaderIDSoll = this.cbMeldenfürMitarbeiter.SelectedItem != null ? ((Arbeitskraft)this.cbMeldenfürMitarbeiter.SelectedItem).RessourcenHeaderID : 0;
						meldung.Menge = this.ucZurückgemeldet.WertEinheit;
						meldung.Nacharbeit = this.ucNacharbeit.WertEinheit;
						meldung.Ausschuss = this.ucAusschuss.WertEinheit;
						meldung.Mehrarbeit = this.ucMehrarbeit.WertEinheit;
						meldung.Save();
					}

					((FertigungsauftragPosition)this.fap).LeaveEditmode();
				}
				fap.MengenMelden(this.ucZurückgemeldet.WertEinheit, this.ucAusschuss.WertEinheit, this.ucMehrarbeit.WertEinheit, this.ucNacharbeit.WertEinheit,
					(Arbeitskraft)this.ucMitarbeiter.Ressource, null, false);
				fap.SetModified();
				if(this.fap is FertigungsauftragPosition)
				{
					
					((FertigungsauftragPosition)this.fap).SaveMengen();
				}

				// DialogResult is set to OK before Commit; if Commit throws, the catch replaces it
				// with Abort.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.UpdateControls();
				User.Current.Datenbankverbindung.Commit();
				
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.S_Fehler);
				this.DialogResult = System.Windows.Forms.DialogResult.Abort;
			}
		}

		/// <summary>
		/// Copies the scrap value and its unit into the reported-quantity WertEinheit, then sets
		/// the good quantity to reported + extra − scrap. For example, scrap 3 and extra 2 give
		/// reported 3 and good 3 + 2 − 3 = 2. Any exception is ignored, so the fields keep whatever
		/// had been set up to that point.
		/// </summary>
		private void OnEingabeLeave(object sender, System.EventArgs e)
		{
			try
			{
				this.ucZurückgemeldet.WertEinheit.Wert = this.ucAusschuss.WertEinheit.Wert;
				this.ucZurückgemeldet.WertEinheit.AktEinheit = this.ucAusschuss.WertEinheit.AktEinheit;

				ucGutmenge.WertEinheit = ucZurückgemeldet.WertEinheit + ucMehrarbeit.WertEinheit - ucAusschuss.WertEinheit;
			}
			catch
			{

			}
		}

		/// <summary>
		/// Cancel always closes. Abort, set after a failed save, always stays open. Any other
		/// result closes only while OK is enabled, which means a worker is picked.
		/// </summary>
		private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
			if(this.DialogResult == System.Windows.Forms.DialogResult.Abort)
			{
				e.Cancel = true;
				return;
			}
			if(!this.OkButton.Enabled)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs when the picker's selection changes. Unless the drop-down handler started this
		/// change, it selects the entry with the same ID, or adds the worker and selects it.
		/// Setting SelectedIndex here re-enters cbMitarbeiter_SelectedIndexChanged, which returns
		/// at once because this handler's flag is cleared. UpdateControls runs in both cases.
		/// </summary>
		private void ucMitarbeiter_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(!this.ucMitarbeiter_AuswahlGeändert_Active) return;
			this.ucMitarbeiter_AuswahlGeändert_Active = false;
			if(this.cbMitarbeiter_SelectedIndexChanged_Active)
			{
				if(this.ucMitarbeiter.Ressource == null)
				{
					this.cbMitarbeiter.SelectedIndex = - 1;
				}
				else
				{
					bool bAdd = true;
					for(int i = 0;i<this.cbMitarbeiter.Items.Count;i++)
					{
						if(((Arbeitskraft)this.cbMitarbeiter.Items[i]).ID == ((Arbeitskraft)this.ucMitarbeiter.Ressource).ID)
						{
							this.cbMitarbeiter.SelectedIndex = i;
							bAdd = false;
							break;
						}
					}
					if(bAdd)
					{
						int index = this.cbMitarbeiter.Items.Add(this.ucMitarbeiter.Ressource);
						this.cbMitarbeiter.SelectedIndex = index;
					}
				}
			}

			this.UpdateControls();
			this.ucMitarbeiter_AuswahlGeändert_Active = true;
		}

		/// <summary>
		/// Pushes the drop-down selection into the picker, or null for index -1. If setting
		/// Ressource raises AuswahlGeändert, that handler sees this flag cleared and only refreshes
		/// the controls.
		/// </summary>
		private void cbMitarbeiter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!this.cbMitarbeiter_SelectedIndexChanged_Active ||
				!this.ucMitarbeiter_AuswahlGeändert_Active) return;
			this.cbMitarbeiter_SelectedIndexChanged_Active = false;
			if(this.cbMitarbeiter.SelectedIndex == -1)
			{
				this.ucMitarbeiter.Ressource = null;
			}
			else
			{
				this.ucMitarbeiter.Ressource = (Arbeitskraft)this.cbMitarbeiter.SelectedItem;
			}
			this.cbMitarbeiter_SelectedIndexChanged_Active = true;
		}

		/// <summary>
		/// Adapts the argument-less tbWertleave delegate to the Leave handler.
		/// </summary>
		public void OnEingabeLeaveWert()
		{
			this.OnEingabeLeave(null, null);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// The designer sets the picker's type to Werkzeuge, and Init replaces it with
		/// Arbeitskraft. ucMehrarbeit sits at the same spot as the hidden reported-quantity field
		/// and its label.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laPositionen = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucPositionen = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laNacharbeitGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucGutmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laAusschussGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMehrmengeGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laGutmengeGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMehrarbeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZurückgemeldet = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucGutmengeGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucNacharbeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAusschuss = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAusschussGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucMehrarbeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laFremdvergabe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMehrmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucNacharbeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laSollmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucFremdvergabe = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laZurückgemeldet = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laNacharbeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbRessMitarbeiter = new System.Windows.Forms.GroupBox();
			this.cbMitarbeiter = new System.Windows.Forms.ComboBox();
			this.ucMitarbeiter = new PPS.Ressourcen.RessourcenPicker();
			this.laMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMeldenfürMaschnine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.gbStatus.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbRessMitarbeiter.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbStatus
			// 
			this.gbStatus.Controls.Add(this.groupBox1);
			this.gbStatus.Controls.Add(this.gbRessMitarbeiter);
			this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStatus.Location = new System.Drawing.Point(0, 0);
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.Size = new System.Drawing.Size(584, 303);
			this.gbStatus.TabIndex = 0;
			this.gbStatus.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbAusschussgrund);
			this.groupBox1.Controls.Add(this.laAusschussgrund);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.zephirLabel2);
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.laPositionen);
			this.groupBox1.Controls.Add(this.ucPositionen);
			this.groupBox1.Controls.Add(this.laGutmenge);
			this.groupBox1.Controls.Add(this.laNacharbeitGesamt);
			this.groupBox1.Controls.Add(this.ucGutmenge);
			this.groupBox1.Controls.Add(this.laAusschussGesamt);
			this.groupBox1.Controls.Add(this.laMehrmengeGesamt);
			this.groupBox1.Controls.Add(this.laGutmengeGesamt);
			this.groupBox1.Controls.Add(this.ucMehrarbeitGesamt);
			this.groupBox1.Controls.Add(this.ucZurückgemeldet);
			this.groupBox1.Controls.Add(this.ucGutmengeGesamt);
			this.groupBox1.Controls.Add(this.ucNacharbeitGesamt);
			this.groupBox1.Controls.Add(this.ucAusschuss);
			this.groupBox1.Controls.Add(this.ucAusschussGesamt);
			this.groupBox1.Controls.Add(this.ucMehrarbeit);
			this.groupBox1.Controls.Add(this.laFremdvergabe);
			this.groupBox1.Controls.Add(this.laMehrmenge);
			this.groupBox1.Controls.Add(this.ucSollmenge);
			this.groupBox1.Controls.Add(this.ucNacharbeit);
			this.groupBox1.Controls.Add(this.laSollmenge);
			this.groupBox1.Controls.Add(this.laAusschuss);
			this.groupBox1.Controls.Add(this.ucFremdvergabe);
			this.groupBox1.Controls.Add(this.laZurückgemeldet);
			this.groupBox1.Controls.Add(this.laNacharbeit);
			this.groupBox1.Location = new System.Drawing.Point(8, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(568, 216);
			this.groupBox1.TabIndex = 45;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Rückmeldung";
			// 
			// cbAusschussgrund
			// 
			this.cbAusschussgrund.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAusschussgrund.FormattingEnabled = true;
			this.cbAusschussgrund.Location = new System.Drawing.Point(120, 108);
			this.cbAusschussgrund.Name = "cbAusschussgrund";
			this.cbAusschussgrund.SelectedID = 0;
			this.cbAusschussgrund.Size = new System.Drawing.Size(160, 23);
			this.cbAusschussgrund.TabIndex = 1003;
			// 
			// laAusschussgrund
			// 
			this.laAusschussgrund.AutoSize = true;
			this.laAusschussgrund.Location = new System.Drawing.Point(8, 111);
			this.laAusschussgrund.Name = "laAusschussgrund";
			this.laAusschussgrund.Size = new System.Drawing.Size(101, 15);
			this.laAusschussgrund.TabIndex = 1002;
			this.laAusschussgrund.Text = "Ausschussgrund";
			this.laAusschussgrund.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(9, 164);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(552, 10);
			this.groupBox2.TabIndex = 1001;
			this.groupBox2.TabStop = false;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(400, 9);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(160, 20);
			this.zephirLabel2.TabIndex = 59;
			this.zephirLabel2.Text = "Ist";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(120, 9);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(160, 20);
			this.zephirLabel1.TabIndex = 58;
			this.zephirLabel1.Text = "zu erfassende Daten";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laPositionen
			// 
			this.laPositionen.Location = new System.Drawing.Point(296, 104);
			this.laPositionen.Name = "laPositionen";
			this.laPositionen.Size = new System.Drawing.Size(104, 23);
			this.laPositionen.TabIndex = 57;
			this.laPositionen.Text = "gesamt";
			this.laPositionen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucPositionen
			// 
			this.ucPositionen.ComboboxProtected = true;
			this.ucPositionen.EinheitenListe = null;
			this.ucPositionen.Location = new System.Drawing.Point(400, 104);
			this.ucPositionen.Name = "ucPositionen";
			this.ucPositionen.Protected = true;
			this.ucPositionen.Size = new System.Drawing.Size(160, 24);
			this.ucPositionen.TabIndex = 56;
			this.ucPositionen.TabStop = false;
			this.ucPositionen.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucPositionen.TextboxProtected = true;
			this.ucPositionen.TextboxProtectedSperre = false;
			// 
			// laGutmenge
			// 
			this.laGutmenge.Location = new System.Drawing.Point(8, 56);
			this.laGutmenge.Name = "laGutmenge";
			this.laGutmenge.Size = new System.Drawing.Size(112, 23);
			this.laGutmenge.TabIndex = 54;
			this.laGutmenge.Text = "davon Gutmenge";
			this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laNacharbeitGesamt
			// 
			this.laNacharbeitGesamt.Location = new System.Drawing.Point(296, 136);
			this.laNacharbeitGesamt.Name = "laNacharbeitGesamt";
			this.laNacharbeitGesamt.Size = new System.Drawing.Size(104, 23);
			this.laNacharbeitGesamt.TabIndex = 53;
			this.laNacharbeitGesamt.Text = "Nacharbeit";
			this.laNacharbeitGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucGutmenge
			// 
			this.ucGutmenge.ComboboxProtected = true;
			this.ucGutmenge.EinheitenListe = null;
			this.ucGutmenge.Location = new System.Drawing.Point(120, 56);
			this.ucGutmenge.Name = "ucGutmenge";
			this.ucGutmenge.Protected = true;
			this.ucGutmenge.Size = new System.Drawing.Size(160, 24);
			this.ucGutmenge.TabIndex = 50;
			this.ucGutmenge.TabStop = false;
			this.ucGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutmenge.TextboxProtected = true;
			this.ucGutmenge.TextboxProtectedSperre = false;
			// 
			// laAusschussGesamt
			// 
			this.laAusschussGesamt.Location = new System.Drawing.Point(296, 80);
			this.laAusschussGesamt.Name = "laAusschussGesamt";
			this.laAusschussGesamt.Size = new System.Drawing.Size(104, 23);
			this.laAusschussGesamt.TabIndex = 52;
			this.laAusschussGesamt.Text = "Ausschuss";
			this.laAusschussGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMehrmengeGesamt
			// 
			this.laMehrmengeGesamt.Location = new System.Drawing.Point(296, 56);
			this.laMehrmengeGesamt.Name = "laMehrmengeGesamt";
			this.laMehrmengeGesamt.Size = new System.Drawing.Size(104, 23);
			this.laMehrmengeGesamt.TabIndex = 51;
			this.laMehrmengeGesamt.Text = "Mehrmenge";
			this.laMehrmengeGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGutmengeGesamt
			// 
			this.laGutmengeGesamt.Location = new System.Drawing.Point(296, 32);
			this.laGutmengeGesamt.Name = "laGutmengeGesamt";
			this.laGutmengeGesamt.Size = new System.Drawing.Size(104, 23);
			this.laGutmengeGesamt.TabIndex = 50;
			this.laGutmengeGesamt.Text = "Gutmenge";
			this.laGutmengeGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMehrarbeitGesamt
			// 
			this.ucMehrarbeitGesamt.ComboboxProtected = true;
			this.ucMehrarbeitGesamt.EinheitenListe = null;
			this.ucMehrarbeitGesamt.Location = new System.Drawing.Point(400, 56);
			this.ucMehrarbeitGesamt.Name = "ucMehrarbeitGesamt";
			this.ucMehrarbeitGesamt.Protected = true;
			this.ucMehrarbeitGesamt.Size = new System.Drawing.Size(160, 24);
			this.ucMehrarbeitGesamt.TabIndex = 3;
			this.ucMehrarbeitGesamt.TabStop = false;
			this.ucMehrarbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrarbeitGesamt.TextboxProtected = true;
			this.ucMehrarbeitGesamt.TextboxProtectedSperre = false;
			// 
			// ucZurückgemeldet
			// 
			this.ucZurückgemeldet.ComboboxProtected = true;
			this.ucZurückgemeldet.EinheitenListe = null;
			this.ucZurückgemeldet.Location = new System.Drawing.Point(120, 32);
			this.ucZurückgemeldet.Name = "ucZurückgemeldet";
			this.ucZurückgemeldet.Protected = true;
			this.ucZurückgemeldet.Size = new System.Drawing.Size(160, 24);
			this.ucZurückgemeldet.TabIndex = 1;
			this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZurückgemeldet.TextboxProtected = false;
			this.ucZurückgemeldet.TextboxProtectedSperre = false;
			this.ucZurückgemeldet.Visible = false;
			// 
			// ucGutmengeGesamt
			// 
			this.ucGutmengeGesamt.ComboboxProtected = true;
			this.ucGutmengeGesamt.EinheitenListe = null;
			this.ucGutmengeGesamt.Location = new System.Drawing.Point(400, 32);
			this.ucGutmengeGesamt.Name = "ucGutmengeGesamt";
			this.ucGutmengeGesamt.Protected = true;
			this.ucGutmengeGesamt.Size = new System.Drawing.Size(160, 24);
			this.ucGutmengeGesamt.TabIndex = 0;
			this.ucGutmengeGesamt.TabStop = false;
			this.ucGutmengeGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutmengeGesamt.TextboxProtected = true;
			this.ucGutmengeGesamt.TextboxProtectedSperre = false;
			// 
			// ucNacharbeitGesamt
			// 
			this.ucNacharbeitGesamt.ComboboxProtected = true;
			this.ucNacharbeitGesamt.EinheitenListe = null;
			this.ucNacharbeitGesamt.Location = new System.Drawing.Point(400, 136);
			this.ucNacharbeitGesamt.Name = "ucNacharbeitGesamt";
			this.ucNacharbeitGesamt.Protected = true;
			this.ucNacharbeitGesamt.Size = new System.Drawing.Size(160, 24);
			this.ucNacharbeitGesamt.TabIndex = 2;
			this.ucNacharbeitGesamt.TabStop = false;
			this.ucNacharbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeitGesamt.TextboxProtected = true;
			this.ucNacharbeitGesamt.TextboxProtectedSperre = false;
			// 
			// ucAusschuss
			// 
			this.ucAusschuss.ComboboxProtected = false;
			this.ucAusschuss.EinheitenListe = null;
			this.ucAusschuss.Location = new System.Drawing.Point(120, 80);
			this.ucAusschuss.Name = "ucAusschuss";
			this.ucAusschuss.Protected = false;
			this.ucAusschuss.Size = new System.Drawing.Size(160, 24);
			this.ucAusschuss.TabIndex = 13;
			this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschuss.TextboxProtected = false;
			this.ucAusschuss.TextboxProtectedSperre = false;
			// 
			// ucAusschussGesamt
			// 
			this.ucAusschussGesamt.ComboboxProtected = true;
			this.ucAusschussGesamt.EinheitenListe = null;
			this.ucAusschussGesamt.Location = new System.Drawing.Point(400, 80);
			this.ucAusschussGesamt.Name = "ucAusschussGesamt";
			this.ucAusschussGesamt.Protected = true;
			this.ucAusschussGesamt.Size = new System.Drawing.Size(160, 24);
			this.ucAusschussGesamt.TabIndex = 1;
			this.ucAusschussGesamt.TabStop = false;
			this.ucAusschussGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschussGesamt.TextboxProtected = true;
			this.ucAusschussGesamt.TextboxProtectedSperre = false;
			// 
			// ucMehrarbeit
			// 
			this.ucMehrarbeit.ComboboxProtected = false;
			this.ucMehrarbeit.EinheitenListe = null;
			this.ucMehrarbeit.Location = new System.Drawing.Point(120, 32);
			this.ucMehrarbeit.Name = "ucMehrarbeit";
			this.ucMehrarbeit.Protected = false;
			this.ucMehrarbeit.Size = new System.Drawing.Size(160, 24);
			this.ucMehrarbeit.TabIndex = 11;
			this.ucMehrarbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrarbeit.TextboxProtected = false;
			this.ucMehrarbeit.TextboxProtectedSperre = false;
			// 
			// laFremdvergabe
			// 
			this.laFremdvergabe.Location = new System.Drawing.Point(296, 184);
			this.laFremdvergabe.Name = "laFremdvergabe";
			this.laFremdvergabe.Size = new System.Drawing.Size(104, 23);
			this.laFremdvergabe.TabIndex = 35;
			this.laFremdvergabe.Text = "Fremdvergabe";
			this.laFremdvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMehrmenge
			// 
			this.laMehrmenge.Location = new System.Drawing.Point(8, 32);
			this.laMehrmenge.Name = "laMehrmenge";
			this.laMehrmenge.Size = new System.Drawing.Size(96, 23);
			this.laMehrmenge.TabIndex = 40;
			this.laMehrmenge.Text = "Mehrmenge";
			this.laMehrmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSollmenge
			// 
			this.ucSollmenge.ComboboxProtected = true;
			this.ucSollmenge.EinheitenListe = null;
			this.ucSollmenge.Location = new System.Drawing.Point(120, 184);
			this.ucSollmenge.Name = "ucSollmenge";
			this.ucSollmenge.Protected = true;
			this.ucSollmenge.Size = new System.Drawing.Size(160, 24);
			this.ucSollmenge.TabIndex = 7;
			this.ucSollmenge.TabStop = false;
			this.ucSollmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollmenge.TextboxProtected = true;
			this.ucSollmenge.TextboxProtectedSperre = false;
			// 
			// ucNacharbeit
			// 
			this.ucNacharbeit.ComboboxProtected = false;
			this.ucNacharbeit.EinheitenListe = null;
			this.ucNacharbeit.Location = new System.Drawing.Point(120, 136);
			this.ucNacharbeit.Name = "ucNacharbeit";
			this.ucNacharbeit.Protected = false;
			this.ucNacharbeit.Size = new System.Drawing.Size(160, 24);
			this.ucNacharbeit.TabIndex = 14;
			this.ucNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeit.TextboxProtected = false;
			this.ucNacharbeit.TextboxProtectedSperre = false;
			// 
			// laSollmenge
			// 
			this.laSollmenge.Location = new System.Drawing.Point(8, 184);
			this.laSollmenge.Name = "laSollmenge";
			this.laSollmenge.Size = new System.Drawing.Size(104, 23);
			this.laSollmenge.TabIndex = 19;
			this.laSollmenge.Text = "Sollmenge";
			this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAusschuss
			// 
			this.laAusschuss.Location = new System.Drawing.Point(8, 80);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(112, 23);
			this.laAusschuss.TabIndex = 7;
			this.laAusschuss.Text = "davon Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucFremdvergabe
			// 
			this.ucFremdvergabe.ComboboxProtected = true;
			this.ucFremdvergabe.EinheitenListe = null;
			this.ucFremdvergabe.Location = new System.Drawing.Point(400, 184);
			this.ucFremdvergabe.Name = "ucFremdvergabe";
			this.ucFremdvergabe.Protected = true;
			this.ucFremdvergabe.Size = new System.Drawing.Size(160, 24);
			this.ucFremdvergabe.TabIndex = 8;
			this.ucFremdvergabe.TabStop = false;
			this.ucFremdvergabe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucFremdvergabe.TextboxProtected = true;
			this.ucFremdvergabe.TextboxProtectedSperre = false;
			// 
			// laZurückgemeldet
			// 
			this.laZurückgemeldet.Location = new System.Drawing.Point(8, 32);
			this.laZurückgemeldet.Name = "laZurückgemeldet";
			this.laZurückgemeldet.Size = new System.Drawing.Size(96, 23);
			this.laZurückgemeldet.TabIndex = 4;
			this.laZurückgemeldet.Text = "Zurückgemeldet";
			this.laZurückgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laZurückgemeldet.Visible = false;
			// 
			// laNacharbeit
			// 
			this.laNacharbeit.Location = new System.Drawing.Point(8, 136);
			this.laNacharbeit.Name = "laNacharbeit";
			this.laNacharbeit.Size = new System.Drawing.Size(96, 23);
			this.laNacharbeit.TabIndex = 10;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbRessMitarbeiter
			// 
			this.gbRessMitarbeiter.Controls.Add(this.cbMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.ucMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.laMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.lbMeldenfürMaschnine);
			this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMitarbeiter);
			this.gbRessMitarbeiter.Location = new System.Drawing.Point(8, 8);
			this.gbRessMitarbeiter.Name = "gbRessMitarbeiter";
			this.gbRessMitarbeiter.Size = new System.Drawing.Size(568, 72);
			this.gbRessMitarbeiter.TabIndex = 44;
			this.gbRessMitarbeiter.TabStop = false;
			this.gbRessMitarbeiter.Text = "Arbeitskraft";
			// 
			// cbMitarbeiter
			// 
			this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMitarbeiter.Location = new System.Drawing.Point(188, 16);
			this.cbMitarbeiter.Name = "cbMitarbeiter";
			this.cbMitarbeiter.Size = new System.Drawing.Size(372, 23);
			this.cbMitarbeiter.TabIndex = 40;
			this.cbMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMitarbeiter_SelectedIndexChanged);
			// 
			// ucMitarbeiter
			// 
			this.ucMitarbeiter.Location = new System.Drawing.Point(120, 16);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(67, 22);
			this.ucMitarbeiter.TabIndex = 1;
			this.ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge;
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
			this.lbMeldenfürMaschnine.Location = new System.Drawing.Point(8, 40);
			this.lbMeldenfürMaschnine.Name = "lbMeldenfürMaschnine";
			this.lbMeldenfürMaschnine.Size = new System.Drawing.Size(80, 24);
			this.lbMeldenfürMaschnine.TabIndex = 39;
			this.lbMeldenfürMaschnine.Text = "Melden für";
			this.lbMeldenfürMaschnine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMeldenfürMitarbeiter
			// 
			this.cbMeldenfürMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMitarbeiter.Location = new System.Drawing.Point(120, 40);
			this.cbMeldenfürMitarbeiter.Name = "cbMeldenfürMitarbeiter";
			this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(440, 23);
			this.cbMeldenfürMitarbeiter.TabIndex = 3;
			// 
			// FLBDEDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(584, 343);
			this.Controls.Add(this.gbStatus);
			this.Name = "FLBDEDialog";
			this.Controls.SetChildIndex(this.gbStatus, 0);
			this.gbStatus.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbRessMitarbeiter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
