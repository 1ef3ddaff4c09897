/*
 * Handles two kinds of booking entry on two tabs: a standard booking between a debit and a credit
 * account, and a payment booked against open items picked from a search list. The constructor
 * wires the pickers, combo boxes and list events, loads empty read-only masks, and picks the
 * starting tab from the origin before calling Neu. Picking a booking in the search list loads it
 * into aktBuchung and the mask. Picking open items loads aktOP. Activating an open item either
 * checks and books the payment when nothing remains, or starts a partial payment. aktBuchung,
 * aktOP and the remainder display are shared by the handlers, and most of them act only while
 * aktBuchung is new.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
#region using Fenvito

using CallaTia;
using WindowsControlLibrary;
using FiBuModul.Base;
using FormularModul;
using BelegeModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
#endregion

using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.GUI;
using ReWeModul.Sitzung;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Kostenstelle;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
namespace BuchungModul
{
	public partial class StandardbuchungFormular : ZephirBaseForm
	{
		//für die Account-Maske
		OffenePosten aktOP;
		OffenePosten tmpOP;
		/// <summary>
		/// Skonto amount for the selected open item; KeinOPAusgewählt sets it back to zero.
		/// </summary>
		decimal skonto;
		/// <summary>
		/// Amount of the selected open item; KeinOPAusgewählt sets it back to zero.
		/// </summary>
		decimal opBetrag;
		ZahlungsArt zahlungsart;
		FiBuParameter fibuParameter;
		Standardbuchung aktBuchung;
		Sitzung aktSitzung;
		IBeleg aktBeleg;
		AufteilenBuchen aktAufteilen;
		/// <summary>
		/// Answer about the remaining amount; OPListView_ItemActivate resets it to keine before
		/// BuchenPrüfen unless it holds nein.
		/// </summary>
		RestbetragDialogResult opBuchungDialogResult;
		Herkunft herkunftBuchung;
		bool extended;
		int originalHeight;
		bool kontenKonstellation;
		/// <summary>
		/// While true, BuchungListView_SelectedIndexChanged ignores selection changes, so adding a
		/// row to the list does not load another booking.
		/// </summary>
		bool inserting = false;
		bool kSTBuchenDialogAufgerufen;
		bool bezahlt;
		/// <summary>
		/// Static, so it is shared by every instance of this form; BuchungAusgewählt sets it
		/// together with aktBuchung and KeineBuchungAusgewählt clears it.
		/// </summary>
		static Standardbuchung statBuchung;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem neueBuchung;
		private System.Windows.Forms.MenuItem neueSitzung;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private BuchungSuchPanel1 ucSuchPanel;
		private System.Windows.Forms.TabPage tabOP;
		private System.Windows.Forms.GroupBox gbPersKonto;
		private System.Windows.Forms.GroupBox gbSachkonto;
		private ZephirLabel label47;
		private ZephirLabel label48;
		private ZephirLabel label50;
		private ZephirLabel label52;
		private ZephirTextBox tbPersKontoArt;
		private ZephirTextBox tbAnzeigePersKonto;
		private ZephirTextBox tbPersKontoBezeichnung;
		private ZephirTextBox tbSachKontoArt;
		private ZephirTextBox tbAnzeigeSachKonto;
		private ZephirTextBox tbSachKontoBezeichnung;
		private SitzungPicker ucSitzung2;
		private ZephirTabControl tcFormular;
		private System.Windows.Forms.ToolBarButton buValuta;
		private System.Windows.Forms.ToolBarButton buSitzungEnde;
		private System.Windows.Forms.ToolBarButton buAufteilen;
		private System.Windows.Forms.ToolBarButton buOhneOP;
		private ZephirTextBox tbBearbeiterOP;
		private ZephirLabel label1;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.GroupBox gbEingabe;
		private System.Windows.Forms.Button buErweiternOP;
		private FiBuModul.BetragAnzeigePicker tbRestbetrag;
		private ZephirLabel label30;
		private ZephirLabel label38;
		private ZephirDatePicker dateBeleg;
		private DecimalTextBox tbZahlungsbetrag;
		private FiBuModul.KontoPicker ucPersKonto;
		private SachKontoPicker ucSachkonto;
		private ZephirLabel label42;
		private ZephirLabel label43;
		private ZephirLabel label44;
		private System.Windows.Forms.GroupBox gbOPInfo;
		private ZephirTextBox tbBeleg2;
		private ZephirLabel label5;
		private EditableComboBox cobBuText;
		private ZephirLabel label41;
		private ZephirTextBox tbBeleg1;
		private ZephirLabel label49;
		private OffenePostenSuchPanel opSuchPanel;
		private ZephirComboBox cobZahlungsart;
		private System.Windows.Forms.ToolBarButton buSkonto;
		private System.Windows.Forms.Button buOPBuchen;
		private ZephirLabel label2;
		private ZephirLabel label7;
		private ZephirLabel label34;
		private ZephirLabel label36;
		private ZephirLabel label37;
		private ZephirLabel label40;
		private ZephirLabel label45;
		private ZephirLabel label46;
		private ZephirLabel label53;
		private ZephirLabel label54;
		private ZephirLabel label55;
		private ZephirLabel label57;
		private FiBuModul.BetragAnzeigePicker tbPVortragVorj;
		private FiBuModul.BetragAnzeigePicker tbPSaldoVorj;
		private FiBuModul.BetragAnzeigePicker tbPVortrag;
		private DecimalTextBox tbPHaben;
		private DecimalTextBox tbPSoll;
		private DecimalTextBox tbPHabenVorj;
		private DecimalTextBox tbPSollVorj;
		private FiBuModul.BetragAnzeigePicker tbSVortragVorj;
		private FiBuModul.BetragAnzeigePicker tbSSaldoVorj;
		private FiBuModul.BetragAnzeigePicker tbSSaldo;
		private FiBuModul.BetragAnzeigePicker tbSVortrag;
		private DecimalTextBox tbSHaben;
		private DecimalTextBox tbSSoll;
		private DecimalTextBox tbSHabenVorj;
		private DecimalTextBox tbSSollVorj;
		private FiBuModul.BetragAnzeigePicker tbPSaldo;
		private ZephirLabel label4;
		private ZephirLabel label56;
		private ZephirDatePicker dateFällig;
		private DecimalTextBox tbSkonto;
		private ZephirLabel label39;
		private System.Windows.Forms.TabPage tabStandard;
		private System.Windows.Forms.GroupBox gbSitzung1;
		private System.Windows.Forms.GroupBox gbKontoSoll;
		private System.Windows.Forms.GroupBox gbKontoHaben;
		private System.Windows.Forms.GroupBox gbBuchung;
		private ZephirTextBox tbBearbeiter;
		private ZephirLabel label51;
		private SitzungPicker ucSitzung1;
		private FiBuModul.BetragAnzeigePicker tbSoVorjVortrag;
		private FiBuModul.BetragAnzeigePicker tbSoVorjSald;
		private FiBuModul.BetragAnzeigePicker tbSoAktJSaldo;
		private FiBuModul.BetragAnzeigePicker tbSoAktJVortrag;
		private DecimalTextBox tbSoAktJHaben;
		private DecimalTextBox tbSoAktJSoll;
		private DecimalTextBox tbSoVorjHaben;
		private DecimalTextBox tbSoVorjSoll;
		private ZephirTextBox tbSoKontoArt;
		private ZephirTextBox tbAnzeigeKontoSoll;
		private ZephirLabel label32;
		private ZephirTextBox tbKontoSollBezeichnung;
		private ZephirLabel label15;
		private ZephirLabel label14;
		private ZephirLabel label13;
		private ZephirLabel label12;
		private ZephirLabel label10;
		private ZephirLabel label6;
		private ZephirLabel label9;
		private FiBuModul.BetragAnzeigePicker tbHaAktJSaldo;
		private FiBuModul.BetragAnzeigePicker tbHaAktJVortrag;
		private FiBuModul.BetragAnzeigePicker tbHaVorjSaldo;
		private FiBuModul.BetragAnzeigePicker tbHaVorjVortrag;
		private DecimalTextBox tbHaVorjHaben;
		private DecimalTextBox tbHaVorjSoll;
		private DecimalTextBox tbHaAktJHaben;
		private DecimalTextBox tbHaAktJSoll;
		private ZephirTextBox tbAnzeigeKontoHaben;
		private ZephirLabel label33;
		private ZephirTextBox tbKontoHabenBezeichnung;
		private ZephirLabel label19;
		private ZephirLabel label18;
		private ZephirLabel label17;
		private ZephirLabel label16;
		private ZephirLabel label20;
		private ZephirLabel label21;
		private ZephirLabel label31;
		private ZephirTextBox tbHaKontoArt;
		private FiBuModul.KontoPicker ucKontoHaben;
		private FiBuModul.KontoPicker ucKontoSoll;
		private ZephirLabel label11;
		private ZephirDatePicker tbBelegdatum;
		private ZephirLabel label35;
		private DecimalTextBox tbBetrag;
		private DecimalTextBox tbSteuer;
		private EditableComboBox cobBuchText;
		private ZephirLabel label29;
		private ZephirCheckBox cbPeriodischbuchen;
		private ZephirLabel label28;
		private ZephirLabel label27;
		private EditableComboBox cobDatevSchlüssel;
		private ZephirLabel label26;
		private ZephirLabel label25;
		private ZephirTextBox tbBelegNr2;
		private ZephirTextBox tbBelegNr1;
		private ZephirLabel label24;
		private ZephirLabel label23;
		private ZephirLabel label22;
		private System.Windows.Forms.Button buStBuchen;
		private FiBuModul.SteuerschlüsselPicker ucStSchl1;
		private FiBuModul.SteuerschlüsselPicker ucStSchl2;
		private ZephirLabel label3;
		private ZephirLabel label8;
		private ZephirLabel label58;
		private BelegPicker ucProforma;
		private ZephirLabel laSV;
		private EditableComboBox cobWährung;
		private DecimalTextBox tbKurs;
		private EditableComboBox cobWährungOP;
		private DecimalTextBox tbKursOP;
		private ZephirLabel laWährung;
		private ZephirLabel laWährungOP;
		private ZephirLabel laWährungBez1;
		private ZephirLabel laWährungBez2;
		private ZephirCheckBox cbDatevexport;
		private System.Windows.Forms.GroupBox gbSitzung2;

		/// <summary>
		/// Opens the form without search mode by passing false for suche to the main constructor.
		/// </summary>
		public StandardbuchungFormular(User user, Herkunft herkunft, Sitzung sitzung) : this (user, herkunft, false, sitzung) {}
		/// <summary>
		/// Items of cobZahlungsart: index 0 ("Z") gives Lastschrift with text "Zahlung ", index 1
		/// ("G") gives Überweisung with text "Gutschrift ".
		/// </summary>
		public string[] ZahlungGutschrift = {"Z", "G"}; 
		/// <summary>
		/// Sets up the form for the given origin. InitializeComponent must run before any control
		/// is touched, and the early return on a missing current user skips all database work when
		/// the form is opened in the designer.
		/// </summary>
		public StandardbuchungFormular(User user, Herkunft herkunft, bool suche, Sitzung sitzung) : base((User) user, LizenzTyp.ReWe, "20")//20=Formular für Buchung
			{
				this.user = user;
				this.herkunftBuchung = herkunft;
				InitializeComponent();
			
				// Feldeigenschaften einstellen.
				if(User.Current == null) return;		//	Wird zum Design benötigt
				// The decimal constructor with scale 6 gives 1000000 / 10^6 = 1.000000, so both
				// exchange-rate fields start at a rate of 1 with six decimal places.
				tbKurs.Value = new decimal(1000000, 0, 0, false, 6);
				tbKursOP.Value = new decimal(1000000, 0, 0, false, 6);

				InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
				
				this.OnInit(herkunft);		
				ucProforma.User = user;
				ucKontoSoll.user = this.user;
				ucKontoHaben.user = this.user;
				ucPersKonto.user = user;
				ucSachkonto.User = user;
				ucSitzung1.User = user;
				ucSitzung2.User = user;
				ucStSchl1.User = user;
				ucStSchl2.User = user;
				ucStSchl1.NullZulässig = true;
				ucStSchl2.NullZulässig = true;
				
				ucSachkonto.Funktion = KontoFunktion.Geldkonto;
				ucPersKonto.SetKontoArt();
				ucKontoSoll.SetKontoArt();
				ucKontoHaben.SetKontoArt();

				ucPersKonto.NurPersonKonto = true;
				opSuchPanel.DataBase = user.Datenbankverbindung;

				this.cobZahlungsart.Items.AddRange(this.ZahlungGutschrift);
				// Both booking-text combo boxes are filled from the same Buchungstext table,
				// sorted by aText.
				cobBuchText.SetContent("Buchungstext", this.dbConn, "Buchungstext", "textID", "aText", "order by aText");
				cobBuText.SetContent("Buchungstext", this.dbConn, "Buchungstext", "textID", "aText", "order by aText");
				cobBuchText.FragenObHinzufügen = false;
				cobBuText.FragenObHinzufügen = false;

				// Only Datev keys with a Nummer greater than zero are offered, sorted by number.
				cobDatevSchlüssel.SetContent("Nummer", this.dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 order by nummer");
				cobDatevSchlüssel.SortInteger = true;

				cobWährung.SetContent("Währung", this.dbConn, "waehrung", "waehrungID", "aKuerzel");
				cobWährung.AllowEmpty = false;
				cobWährungOP.SetContent("Währung", this.dbConn, "waehrung", "waehrungID", "aKuerzel");
				cobWährungOP.AllowEmpty = false;

				// Activating a booking in the search list opens it for editing, and changing the
				// selection loads it; the picker events feed the account and session choices back
				// into the mask.
				ucSuchPanel.BuchungListView.ItemActivate += new EventHandler(BuchungListView_ItemActivate);
				ucSuchPanel.BuchungListView.SelectedIndexChanged +=new EventHandler(BuchungListView_SelectedIndexChanged);
				ucKontoSoll.AuswahlGeändert += new System.EventHandler(KontoSollAusgewählt);
				ucKontoHaben.AuswahlGeändert += new System.EventHandler(KontoHabenAusgewählt);
				ucPersKonto.AuswahlGeändert += new System.EventHandler(PersKontoAusgewählt);
				ucSachkonto.AuswahlGeändert +=new EventHandler(SachKontoAusgewählt);
				ucSitzung1.AuswahlGeändert+=new EventHandler(SitzungAusgewählt1);
				ucSitzung2.AuswahlGeändert+=new EventHandler(SitzungAusgewählt2);
				
				opSuchPanel.OPListView.SelectedIndexChanged += new EventHandler(OPListView_SelectedIndexChanged);
				opSuchPanel.OPListView.ItemActivate += new EventHandler(OPListView_ItemActivate);
				tbBetrag.Enter += new EventHandler(tbBetrag_Enter);
				tbZahlungsbetrag.Validated +=new EventHandler(tbZahlungsbetrag_Validated);

				//alle Tabs auf "read-only" setzen, Page-Changed-Handler installieren.
				foreach(TabPage page in tcFormular.TabPages)
				{
					//Page-Changed-Handler installieren.
					ChangedHandlerInstallieren(page);
					SetEditable(page, false);
				}

				// The mask is emptied before the search field gets focus, so no values from the
				// designer remain visible.
				LeereMaskeLaden(tcFormular);
				ucSuchPanel.SuchfeldFokussieren();

				try 
				{
					//Vorhandene Sitzung zum Suchen heranziehen
					if (sitzung != null) {
						ucSuchPanel.SitzungID = sitzung.ID;
						ucSuchPanel.SucheBeginnen();
					}
				
					fibuParameter = FiBuParameter.GetFibuParameter(user);
					// Setup is refused when the accounting parameters exist but are not set up;
					// the catch below shows the message and disables the New button.
					if(fibuParameter != null && !fibuParameter.Eingerichtet)
						throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
					cbDatevexport.Visible = fibuParameter.DatevSchnittstelle == DatevSchnittstelle.alleBuchungen;
					// For the OP origin the OP tab is chosen and the tab handler is called
					// directly so the toolbar buttons match it; the session is assigned only after
					// Neu has prepared the new booking.
					if(herkunft == Herkunft.OP)
					{
						this.tcFormular.SelectedTab = tabOP;
						this.tcFormular_SelectedIndexChanged(null, null);
						Neu();
						this.ucSitzung2.Sitzung = sitzung;
					}
					else
					{
						this.tcFormular.SelectedTab = tabStandard;
						this.tcFormular_SelectedIndexChanged(null, null);
						Neu();
						this.ucSitzung1.Sitzung = sitzung;
						if(herkunft == Herkunft.SALDENVORTRAG)
						{
							// For balance carry-forward bookings the OP tab is removed, so only
							// the standard tab can be used.
							tcFormular.TabPages.Remove(tabOP);
						}
					}
				}
				catch(Exception e)
				{
					// Any failure while starting up is only shown to the user, and buNeu is
					// disabled so no new booking can be begun on this form.
					MessageBox.Show(e.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.buNeu.Enabled = false;
				}
		}

		/// <summary>
		/// The record the base form works on is the current booking, which is null while no booking
		/// is selected.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get{return aktBuchung;}
		}

		/// <summary>
		/// Each selection change first drops the open items attached to the current booking. Only
		/// for a new booking is the first selected item (its Tag holds the open item ID) loaded
		/// into the mask, with the pro forma picker locked. Edit and skonto stay available only for
		/// exactly one selected item. With nothing selected, KeinOPAusgewählt resets the OP state.
		/// Only ApplicationException is caught and shown as a notification.
		/// </summary>
		private void OPListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(aktBuchung != null)
					aktBuchung.OPs.Clear();
				if(aktBuchung != null && aktBuchung.IsNew)
				{
					if(this.opSuchPanel.OPListView.SelectedItems.Count > 0)
					{
						int opID = (int)opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0]].Tag;

						aktOP = new OffenePosten(user, opID);
						MaskenLaden(aktOP);
						ucProforma.Protected = true;
						
						opSuchPanel.OPListView.EnsureVisible(opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0]].Index);
						if(this.opSuchPanel.OPListView.SelectedItems.Count == 1)
						{
							this.buBearbeiten.Enabled = true;
							this.tbSkonto.Protected = false;
							buSkonto.Enabled = true;
						}
						else
						{
							this.buBearbeiten.Enabled = false;
							this.tbSkonto.Protected = true;
							buSkonto.Enabled = false;
						}
					}
					else
						this.KeinOPAusgewählt();
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Books or splits the payment for a new booking. The payment amount must validate first,
		/// and open items marked ZVSammel are refused with a hint to use 'Zahlungen buchen'. When
		/// the remainder is zero the booking is checked by BuchenPrüfen. Otherwise a partial
		/// payment is allowed only with a single selected item; with several items a warning is
		/// shown and nothing is booked.
		/// </summary>
		private void OPListView_ItemActivate(object sender, System.EventArgs e)
		{
			if(aktBuchung != null && aktBuchung.IsNew)
			{
				if(!tbZahlungsbetrag.ValidateAndAcceptChanges())
					return;
				if(aktOP != null && aktOP.ZVSammel)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden.\nEs ist die Funktion 'Zahlungen buchen' zu verwenden."));
					return;
				}
				if(tbRestbetrag.Betrag == 0)//Wenn OP ausgeglichen, zuerst Skontoabfrage stellen!
				{
					// A payment without an open item (nein, as ZahlungOhneOP sets it) is kept; any other earlier answer is reset to "none".
					if(this.opBuchungDialogResult != RestbetragDialogResult.nein)
						opBuchungDialogResult = RestbetragDialogResult.keine;
					BuchenPrüfen();
					
				}
				else
				{
					if(this.opSuchPanel.OPListView.SelectedItems.Count == 1)
						this.TeilZahlung();
					else
						MessageBox.Show(Sprachtools.Translate("Der Restbetrag darf nicht weiterhin als OP bestehen bleiben,\nda die Herkunft dieses neuen Offenen Postens später sehr schwer nachvollziehbar ist."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void BuchungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selection changes caused by inserting a new row into the list are ignored, and so is the selection
			// of the booking shown, which Mono repeats when the list's handle is made.
			ListView liste = this.ucSuchPanel.BuchungListView;
			if(this.inserting || (aktBuchung != null && liste.SelectedItems.Count == 1 && Equals(liste.SelectedItems[0].Tag, aktBuchung.ID))) return;
			// When Speicherabfrage returns false the selection change is dropped and the booking
			// shown stays loaded.
			if (!Speicherabfrage()) return;
			
			if (this.ucSuchPanel.BuchungListView.SelectedItems.Count != 0)
			{
				OnAutoLeaveEditmode();
				// With pageflag set the form stays in its current edit mode.
				if(!pageflag)
					Editiermodus(false);
				// The row's Tag holds the booking ID; rows with ID 0 load nothing.
				int buchungID = (int) ucSuchPanel.BuchungListView.Items[ucSuchPanel.BuchungListView.SelectedIndices[0]].Tag;
				if(buchungID != 0)
					this.BuchungAusgewählt(buchungID);

			}
			else
				this.KeineBuchungAusgewählt();
			// Runs for both a selection and an empty selection, so the buttons always match the
			// new state.
			this.UpdateButtons();
		}

		private void BuchungListView_ItemActivate(object sender, System.EventArgs e)
		{
			this.Bearbeiten();
		}

		/// <summary>
		/// Shows Aufteilen and Valuta on the standard tab and OhneOP and Skonto on the OP tab. In
		/// edit mode, a booking that is not new hides all four buttons. For a new booking,
		/// switching tabs empties the target masks, carries the session and the document date over
		/// from the other tab, fills in the user's name, and focuses the first field. Any exception
		/// while filling the masks is swallowed.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(tcFormular, "");
			
			// Button Aufteilen nur für Standardbuchung anzeigen
			if(tcFormular.SelectedTab == tabStandard)
			{
				buAufteilen.Visible = true;
				buValuta.Visible = true;
				buOhneOP.Visible = false;
				buSkonto.Visible = false;
			}
			else
			{
				buAufteilen.Visible = false;
				buValuta.Visible = false;
				buOhneOP.Visible = true;
				buSkonto.Visible = true;
			}

			if(!this.editiermodus) return;
			if(aktBuchung != null && aktBuchung.IsNew)
			{
				try
				{
					if(tcFormular.SelectedTab == tabStandard)
					{
						ucSitzung1.Sitzung = aktSitzung;
						tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", user.Vorname, user.Nachname);
						LeereMaskeLaden(gbBuchung);
						tbBelegdatum.Value = dateBeleg.Value;
						LeereMaskeLaden(gbKontoHaben);
						LeereMaskeLaden(gbKontoSoll);
						this.tbBelegdatum.Focus();
					}
					else if(tcFormular.SelectedTab == this.tabOP)
					{
						this.ucSitzung2.Sitzung = aktSitzung;
						tbBearbeiterOP.Text = Sprachtools.Translate("{0} {1}", this.user.Vorname, this.user.Nachname);
						LeereMaskeLaden(gbEingabe);
						this.dateBeleg.Value = tbBelegdatum.Value;
						this.LeereMaskeLaden(gbOPInfo);
						this.LeereMaskeLaden(gbPersKonto);
						this.LeereMaskeLaden(gbSachkonto);
						// Index 0 selects "Z", so a fresh OP entry starts as a payment.
						this.cobZahlungsart.SelectedIndex = 0;
						this.ucPersKonto.Focus();
					}
				}
				catch{}
			}
			else
			{
				buAufteilen.Visible = false;
				buValuta.Visible = false;
				buOhneOP.Visible = false;
				buSkonto.Visible = false;
			}
		}

		/// <summary>
		/// Builds the booking text from the payment type, the open item or person account, and the
		/// payment amount. Example: index 0, an open item of a type other than Gutschrift with
		/// KontoNr 10000 and document number 4711, and an amount of 250 give "Zahlung
		/// 10000/RNr.4711/ZB 250.00" (decimal sign depends on culture). Without an open item, the
		/// account type and number follow the prefix instead.
		/// </summary>
		private void cobZahlungsart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!this.editiermodus) return;
			if(this.cobZahlungsart.SelectedIndex == 0)
			{
				this.cobBuText.Text = Sprachtools.Translate("Zahlung ");
				zahlungsart = ZahlungsArt.Lastschrift;
			}
			else
			{
				this.cobBuText.Text = Sprachtools.Translate("Gutschrift ");
				zahlungsart = ZahlungsArt.Überweisung;
			}
			if(this.aktOP != null)
				this.cobBuText.Text = Sprachtools.Translate("{0}{1}/{2}Nr.{3}", this.cobBuText.Text, aktOP.KontoNr, aktOP.OffenerPostenTyp == OPTyp.Gutschrift ? "G" : "R", aktOP.BelegnummerFürVerwendungszweck);
			else if(this.ucPersKonto.Konto != null)
				this.cobBuText.Text += ucPersKonto.Konto.KontoArt.ToString() + ucPersKonto.Konto.KontoNr;
			this.cobBuText.Text = Sprachtools.Translate("{0}/ZB {1:N2}", this.cobBuText.Text, this.tbZahlungsbetrag.Value);
			// The remainder is worked out only once the booking has both a credit and a debit
			// account.
			if(aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
				this.RestbetragAusrechnen();
		}

		/// <summary>
		/// Maximizes the form and sets the captions for the origin. For carry-forward bookings the
		/// tab turns blue, and the Aufteilen, OhneOP, Skonto and Valuta buttons are taken off the
		/// toolbar, not just hidden. The currency and exchange-rate controls are hidden for every
		/// origin. LoadDefaultButtons runs last, after the removals.
		/// </summary>
		private void OnInit(Herkunft herkunft)
		{
			this.WindowState = FormWindowState.Maximized;
			laSV.Visible = false;
			switch(herkunft)
			{
				case Herkunft.SB:
					this.Text = Sprachtools.Translate("Standardbuchung");
					break;
				case Herkunft.OP:
					this.Text = Sprachtools.Translate("OP - Buchung");
					break;
				case Herkunft.SALDENVORTRAG:
					tabStandard.Text = Sprachtools.Translate("Vortragsbuchung");
					this.Text = Sprachtools.Translate("Vortragsbuchung");
					this.laSV.Visible = true;
					this.tcFormular.SelectedTab = tabStandard;
					toolBar.Buttons.Remove(buAufteilen); // Button "Aufteilen" unsichtbar machen
					toolBar.Buttons.Remove(buOhneOP); // Button "Ohne OP-Verknüpfung" unsichtbar machen
					toolBar.Buttons.Remove(buSkonto); // Button "Skonto" unsichtbar machen
					toolBar.Buttons.Remove(buValuta);
					tabStandard.ForeColor = Color.Blue;
					break;
			}
			cobWährungOP.Visible = false;
			cobWährung.Visible = false;
			tbKurs.Visible = false;
			tbKursOP.Visible = false;
			laWährung.Visible = false;
			laWährungOP.Visible = false;
			
			this.LoadDefaultButtons();
		}
		/// <summary>
		/// Leaves editing, empties the mask unless pageflag is set, and clears the evidence list.
		/// It then drops the current booking, its static copy and the session, so nothing can later
		/// act on the old booking.
		/// </summary>
		private void KeineBuchungAusgewählt()
		{
			this.BearbeitenVerlassen(true);
			if(!pageflag)
				LeereMaskeLaden(tcFormular);
			ucSuchPanel.Buchungnachweis.Items.Clear();
			aktBuchung = null; // Bezug entfernen, damit kein "Rückwärts"-todo geschehen kann!
			statBuchung = null;
			aktSitzung =null;
		}
		/// <summary>
		/// With no open item chosen there is nothing to offset, so the remainder equals the full
		/// payment amount; skonto and the open item amount go back to zero.
		/// </summary>
		private void KeinOPAusgewählt()
		{
			this.skonto = 0;
			this.opBetrag = 0;
			this.tbRestbetrag.Betrag = tbZahlungsbetrag.Value;
			this.aktOP = null;
			this.LeereMaskeLaden(gbOPInfo);
			this.gbOPInfo.Text = "";
			this.gbOPInfo.ForeColor = Color.Black;
			if(aktBuchung != null)
				this.aktBuchung.OPs.Clear();
			buSkonto.Enabled = false;
			buBearbeiten.Enabled = false;
		}
		/// <summary>
		/// Loads the booking with this ID into aktBuchung and its static copy, fills the evidence
		/// list for it, then fills the mask. If loading fails the error is only shown, and
		/// aktBuchung keeps the booking it held before.
		/// </summary>
		private void BuchungAusgewählt(int buchungID)
		{
			try
			{
				aktBuchung = new Standardbuchung(user, buchungID);
				statBuchung = aktBuchung;
				ucSuchPanel.BuchungsnachweisFüllen(buchungID);
				MaskenLaden();
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}
		
	}
}
