/*
 * Keeps a post book: a search panel lists the entries of the post book chosen in its picker, and
 * two tabs edit the selected entry's addressee data and its document fields and attachments.
 * Choosing a post book loads the user's read, write and delete flags into PostbuchRechte.
 * Selecting a row loads a Postbucheintrag into aktEintrag, and MaskenLaden copies it into the
 * controls. Speichern copies the controls back through DatenAusDialog, saves, may create a
 * Kontakt, reruns the search and selects the row again. Weiterleiten copies an entry and its
 * attachment files into another post book, and Verschieben reassigns the entry itself. The flags
 * inserting, bearbeiten, geladen and isLoading hold back reloads and edit-mode changes while the
 * code itself moves the selection or fills fields.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using MarketingModul;
using WaWi.Geschäftspartner.MarketingModul;
using WaWi.Postbuch;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;


namespace PostbuchModul
{
	public class PostbuchFormular : ZephirBaseForm
	{
		#region Fields
		private System.Windows.Forms.ErrorProvider errorprovider;
		/// <summary>
		/// Entry shown in the mask, or null when no row is selected. Datensatz hands it to the base
		/// form, and most commands return early while it is null.
		/// </summary>
		private Postbucheintrag aktEintrag;
		/// <summary>
		/// Post book from the picker. It is set to null when the user lacks rights to it, which
		/// makes Neu return and turns off every button that needs neu_bearb in UpdateButtons.
		/// </summary>
		private Postbuch aktPostbuch;
		/// <summary>
		/// Address type the entry is edited with. It is set from the combo box, from the loaded
		/// entry and by the business-partner picker. The picker can switch it to Ansprechpartner
		/// even though the combo box never offers that value.
		/// </summary>
		private PostAdresstyp aktAdresstyp;
		/// <summary>
		/// Read, write and delete flags, in that order, for aktPostbuch. They are filled in
		/// ucPostbuchPicker_AuswahlGeändert and stay null until a post book has been chosen there.
		/// </summary>
		private bool[] PostbuchRechte;
		private ZephirDate aktDatum;
		/// <summary>
		/// True while this form itself changes the list selection.
		/// PostbuchListView_SelectedIndexChanged then returns at once, so it neither prompts to
		/// save nor loads another entry.
		/// </summary>
		private bool inserting;
		/// <summary>
		/// True in edit mode. It makes MaskenLaden fill both tabs instead of only the visible one.
		/// </summary>
		private bool bearbeiten;
		/// <summary>
		/// True once the mask has been filled for editing. While it is false, every tab switch
		/// reloads the mask so the newly shown tab gets its fields.
		/// </summary>
		private bool geladen;
		private bool suche;
		private ToolBarButton buWeiterleiten;
		private ToolBarButton buVerschieben;
		private MenuItem miWeiterleiten;
		private MenuItem miVerschieben;
		/// <summary>
		/// Its Postbuch property is the root folder for post book attachments. Each entry's files
		/// sit in a subfolder named after the entry ID.
		/// </summary>
		private DocPfad dp;
        private WaWi.Geschäftspartner.GeschäftspartnerPicker ucGeschäftspartner;
        /// <summary>
        /// List index of the current row. It is set on selection, after a new row is inserted and
        /// when a saved entry is selected again.
        /// </summary>
        private int lastIndex;
        /// <summary>
        /// Address object kept for the type Sonstige, so switching back to Sonstige keeps a
        /// manually typed address while the control still shows this object.
        /// </summary>
        private Anschrift manuelleAnschrift = null;
		#endregion

		#region Components
        private System.ComponentModel.IContainer components;
        private GroupBox gbPost;
        private GroupBox gbBriefdokument;
        private ToolTip toolTip1;
        private ZephirTabControl tcFormular;
        private TabPage tabPost;
        private TabPage tabDokument;
        private ZephirLabel laDatum;
        private ZephirLabel laAnsprechpartner;
        private ZephirLabel laFirma;
        private ZephirLabel laAdresstyp;
        private ZephirLabel laTyp;
        private ZephirLabel laUnserZeichen;
        private ZephirLabel laIhrZeichen;
        private ZephirLabel laBetreff;
        private ZephirLabel laInhalt;
        private ZephirDatePicker dateDatum;
        private EditableComboBox cobDokumenttyp;
        private ZephirComboBox cobAdresstyp;
        private ZephirTextBox tbAnsprechpartner;
        private ZephirTextBox tbFirma;
        private ZephirTextBox tbUnserZeichen;
        private ZephirTextBox tbIhrZeichen;
        private ZephirTextBox tbBetreff;
        private ZephirRichTextBox tbInhalt;
        private AnschriftsFeld ucAnschrift;
		private ZephirRadioButton raPosteingang;
		private ZephirRadioButton raPostausgang;
		private System.Windows.Forms.ImageList imageList1;
		private PersonalModul.PersonalPicker ucPersonal;
        private PersonalModul.Leiharbeiter.LeiharbeiterPicker ucLeiharbeiter;
        private ZephirSplitter splPostbuch;
        private GroupBox gbAnhänge;
        private DocControl docControl1;
        private ZephirCheckBox cbSofortPBEintrag;
        private ZephirLabel lbEmail;
        private EMailTextBox tbEmail;
        private PostSuchPanel ucSuchPanel;
		#endregion

		/// <summary>
		/// Opens the form without a preset search. The empty search text becomes "*" in the full
		/// constructor.
		/// </summary>
		public PostbuchFormular(User user)
			: this(user, false, String.Empty)
		{
		}
		/// <summary>
		/// The order matters here. InitializeComponent creates gbPost, which
		/// InitializeGeschäftspartnerPicker adds its picker to. The event handlers are attached
		/// before the picker's post book is set and the base edit state is left.
		/// </summary>
		public PostbuchFormular(User user, bool suche, string suchstring)
			: base(user, LizenzTyp.Professional, "70")
		{
            this.user = user;
            dbConn = user.Datenbankverbindung; 

			InitializeComponent();
            InitializeGeschäftspartnerPicker();
            this.cbSofortPBEintrag.Protected = true;
			// The start date comes from the database connection's clock, not from the local
			// machine.
			this.aktDatum = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
			this.dateDatum.ZephirValue = aktDatum;
			this.tbUnserZeichen.MaxLength = 12;
			this.tbIhrZeichen.MaxLength = 12;
			this.tbBetreff.MaxLength = 60;
            this.cobDokumenttyp.SetContent("Postdokumenttyp", dbConn, "Postdokumenttyp", "PostdokumenttypID", "aBezeichnung");
            
			// The combo box gets every PostAdresstyp, then Ansprechpartner is removed. That type
			// is reached only by choosing a contact in the business-partner picker.
			this.cobAdresstyp.Items.AddRange(PostAdresstyp.GetValues());
			this.cobAdresstyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobAdresstyp.Items.Remove(PostAdresstyp.Ansprechpartner);

            this.suche = suche;
            InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
			HandBuchTyp = HandBuchTyp.Postbuch;

			// Copying is not offered, so its button is taken off the toolbar and hidden.
			toolBar.Buttons.Remove(buKopieren);
			buKopieren.Visible = false;

			buWeiterleiten = new ToolBarButton("Weiterleiten");
			buWeiterleiten.ToolTipText = Sprachtools.Translate("F5 - Kopiert den markierten Eintrag in das Postbuch eines anderen Bereiches - F5");
			// Copies image 0 of imageList1 into the toolbar's image list. The returned position
			// becomes the button's ImageIndex.
			buWeiterleiten.ImageIndex = AddImageToImageList(imageList1.Images[0]);
			// Forwarding goes to toolbar position 2 and moving to position 3, right after the base
			// buttons in front of them.
			toolBar.Buttons.Insert(2, buWeiterleiten);
			miWeiterleiten = new MenuItem(Sprachtools.Translate("Weiterleiten"), Eintrag_Weiterleiten);

			buVerschieben = new ToolBarButton("Verschieben");
			buVerschieben.ToolTipText = Sprachtools.Translate("Verschiebt den markierten Eintrag in das Postbuch eines anderen Bereiches - F12");
			buVerschieben.ImageIndex = AddImageToImageList(imageList1.Images[1]);
			toolBar.Buttons.Insert(3, buVerschieben);
			miVerschieben = new MenuItem(Sprachtools.Translate("Verschieben"), Eintrag_Verschieben);

			ChangedHandlerInstallieren(tcFormular);
			ucAnschrift.User = user;
            ucSuchPanel.PostbuchListView.SelectedIndexChanged += new EventHandler(PostbuchListView_SelectedIndexChanged);
            ucSuchPanel.PostbuchListView.ItemActivate += new EventHandler(PostbuchListView_ItemActivate);
			tcFormular.SelectedIndexChanged += new EventHandler(tcFormular_SelectedIndexChanged);
			cobAdresstyp.SelectedIndexChanged += new EventHandler(cobAdresstyp_SelectedIndexChanged);
            ucSuchPanel.ucPostbuchPicker.AuswahlGeändert += new EventHandler(ucPostbuchPicker_AuswahlGeändert);
			ucPersonal.AuswahlGeändert += new EventHandler(ucPersonal_AuswahlGeändert);
            ucLeiharbeiter.AuswahlGeändert += new EventHandler(ucLeiharbeiter_AuswahlGeändert);
            ucGeschäftspartner.AuswahlGeändert += new EventHandler(ucGeschäftspartner_AuswahlGeändert);

            // A null or empty search string becomes "*", so the panel starts with an unfiltered
            // search.
            this.ucSuchPanel.tbSuchText.Text = (suchstring != null && suchstring != string.Empty) ? suchstring : new string('*', 1);
            // Preselects post book ID 1. ucPostbuchPicker_AuswahlGeändert grants all three rights
            // for that ID without a database lookup.
            this.ucSuchPanel.ucPostbuchPicker.Postbuch = new Postbuch(this.user, 1);
            this.dp = new DocPfad(user);
			// Binds the attachment control to the table postbuchdokumente and to the attachment
			// root folder from dp.
			this.docControl1.Initialize("postbuchdokumente",1, dp.Postbuch);
            this.docControl1.TreeViewVisible = true;
			// Starts outside edit mode with the buttons set for no selected entry.
			this.BearbeitenVerlassen(true);
			this.UpdateButtons();

			errorprovider = new System.Windows.Forms.ErrorProvider();
		}

		#region Properties
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			// Null while no entry is selected.
			get { return aktEintrag; }
		}
		#endregion

        #region Overrides
		/// <summary>
		/// Handles the two extra buttons here. Every other button goes to the base form.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			#region Button: Weiterleiten
			if (e.Button == buWeiterleiten)
			{
				Weiterleiten();
			}
			#endregion
			#region Button: Verschieben
			else if (e.Button == buVerschieben)
			{
				Verschieben();
			}
			#endregion
			#region Default
			else
			{
				base.OnToolbarButtonClick(e);
			}
			#endregion
		}

		/// <summary>
		/// Creates an empty entry in the chosen post book and opens it for editing. It returns
		/// without change when the user declines the pending-save prompt or no post book is chosen.
		/// Creating is refused with a notice when the write flag is false.
		/// </summary>
		protected override void Neu()
		{
            if (!Speicherabfrage() || aktPostbuch == null)
				return;

			User.Current.RolePermissionEx("70", RoleAccess.Read | RoleAccess.Save | RoleAccess.Write);
			try
			{
				// Creating an entry is gated on index 1 of PostbuchRechte, the Schreibrecht column.
				if (PostbuchRechte[1])
				{
                    
					BearbeitenVerlassen(true);
					aktAdresstyp = null;
					// The entry is created before it is added to the list, because the new row is
					// tagged with its ID.
					aktEintrag = new Postbucheintrag(user);
                    if (this.ucSuchPanel.ucPostbuchPicker.Postbuch != null)
                    {
                        this.aktEintrag.Postbuch = this.ucSuchPanel.ucPostbuchPicker.Postbuch;
                        this.aktPostbuch = this.ucSuchPanel.ucPostbuchPicker.Postbuch;
                    }
                    // Points the attachment control at the new entry's ID, so files added before
                    // the first save belong to it.
                    this.docControl1.Activate(this.aktEintrag.ID, this.aktEintrag.ID.ToString());
					
					inserting = true;
					// Inserted under inserting = true, so the selection change this causes does
					// not reload the mask. lastIndex reads the first selected index, expecting
					// InsertNewItem to have selected the new row.
					ucSuchPanel.PostbuchListView.InsertNewItem(aktEintrag.ID);
					lastIndex = ucSuchPanel.PostbuchListView.SelectedIndices[0];
					inserting = false;
					
					tcFormular.SelectedTab = tabPost;
					UpdateButtons();
					// Gives the address control a blank address, so the previous entry's address
					// is not shown for the new one.
					ucAnschrift.Anschrift = new Anschrift();
					Bearbeiten();
					DatensatzWurdeVerändert();
				}
				else
					ZephirEvents.Notification(Sprachtools.Translate("Sie haben keine Berechtigung dieses Postbuch zu ändern, da Sie nicht über das Schreibrecht verfügen."),
						Sprachtools.Translate("Achtung"));

			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
			}
		}

		/// <summary>
		/// Validates and saves the current entry. It returns false when the save button is disabled
		/// or a check throws ApplicationException; the message is then shown and the list is left
		/// as it was. On success it may add a Kontakt, reruns the search, writes the entry's
		/// columns into its row and selects it.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled)
				return false;

			user.RolePermissionEx("70", RoleAccess.Read | RoleAccess.Save);
            try
            {
                // Read before Save, so the contact step below still knows whether this save
                // created the entry.
                bool neu = aktEintrag.IsNew;
                // Reads the post book's Soforteintrag setting: "0" asks whether to add a contact,
                // "1" adds it without asking, and any other value adds none.
                string strSofortPBEintrag = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(@"SELECT Soforteintrag FROM postbuecher WHERE PostBuchID='" + this.ucSuchPanel.ucPostbuchPicker.Postbuch.ID.ToString() + "'");
                string aKontaktArt = "";
                string aBezeichnung = "";
                string akontaktAbfrage = "";
                Kontakt kon;               
                DatenAusDialog();
				// Every save confirms the entry. This is how a forwarded entry leaves its
				// unconfirmed state.
				aktEintrag.Bestätigt = true;
                aktEintrag.Save();

                // New entries always reach the contact step. Existing entries reach it only when
                // their address type ID is not 4, the type that gets TeilnehmerID 0 below.
                if (neu || aktAdresstyp.ID != 4)
                {
                   //AbfrageKontakt
                    DialogResult diaErg;
                    //Wenn Parameter aus ist
                    if (strSofortPBEintrag == "0")
                    {
                        diaErg = MessageBox.Show(Sprachtools.Translate("Soll dieser Posteintrag als Eintrag in Kontakte übernommen werden?"),
                           Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    //wenn Parameter an
                    else if(strSofortPBEintrag == "1")
                    {
                        diaErg = DialogResult.Yes;
                    }
                    //wenn Parameter nicht gesetzt ist
                    else
                    {
                        diaErg = DialogResult.No;
                    }
                    
                    

					if (diaErg == DialogResult.Yes)
					{

                       kon = new Kontakt();
                       if (kon == null)
                            throw new System.ApplicationException(Sprachtools.Translate("Die E-Mail kann nicht in Kontakte übernommen werden."));

                       kon.PosteintragID = aktEintrag.ID;
                       // With no contact name, or for address type 4, the participant type is the
                       // address type ID plus one. The participant ID is then taken from Firma,
                       // which DatenAusDialog set to the chosen ID as text. For example, address
                       // type ID 1 with Firma "57" gives TeilnehmerTyp 2 and TeilnehmerID 57.
                       if (aktEintrag.Ansprechpartner == "" || aktAdresstyp.ID == 4)
                       {
                           kon.TeilnehmerTyp = TeilnehmerTyp.GetByID(aktAdresstyp.ID + 1);
                           kon.AnsprechpartnerName = aktEintrag.Ansprechpartner;
                           kon.Firma = aktEintrag.Firma;

                           if (aktAdresstyp.ID != 4)
                           {
                               kon.TeilnehmerID = int.Parse(aktEintrag.Firma);
                           }
                           else
                           {
                               kon.TeilnehmerID = 0;
                           }
                       }
                       else
                       {
                           // Otherwise Firma holds a contact ID. The contact's company is looked
                           // up through ansprechpartner.kundenID, and the participant type follows
                           // the company. A customer maps to the KundeInteressent ID plus one, and
                           // any other company type to the LieferantHersteller ID plus one.
                           WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansp = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(user,
                  int.Parse(aktEintrag.Firma));

                           WaWi.Geschäftspartner.Geschäftspartner firma = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(int.Parse(dbConn.gettext(@"SELECT kundenID FROM ansprechpartner WHERE anspID=" + ansp.ID)));
                           ansp.Firma = firma;

                           if (firma.Typ == GeschäftspartnerTyp.Kunde)
                           {
                               kon.TeilnehmerTyp = TeilnehmerTyp.GetByID(PostAdresstyp.KundeInteressent.ID + 1);
                           }
                           else
                           {
                               kon.TeilnehmerTyp = TeilnehmerTyp.GetByID(PostAdresstyp.LieferantHersteller.ID + 1);
                           }
                           kon.AnspID = ansp.ID;


                           // Builds the display name from the parts that are present. For example,
                           // Anrede "Herr", Titel "Dr." and the first and last names give "Herr
                           // Dr. Vorname Nachname". With no title it becomes "Herr Vorname
                           // Nachname".
                           string sansp = "";
                           if (!string.IsNullOrEmpty(ansp.Anrede))
                               sansp += ansp.Anrede + " ";
                           if (!string.IsNullOrEmpty(ansp.Titel))
                               sansp += ansp.Titel + " ";
                           sansp += ansp.Vorname + " " + ansp.Nachname;
                           kon.AnsprechpartnerName = sansp;


                           kon.TeilnehmerID = firma.ID;
                       }

                       kon.Bearbeiter = User.Current;
					   kon.Betreff = tbBetreff.Text;
					   kon.Bemerkungen = tbInhalt.Text;
					   kon.Date = dateDatum.ZephirValue;
					
					   // The contact type is "E-Mail" for document type 3 and "Brief" for type 1.
					   // For any other type it is the type's aBezeichnung when a kontaktart row
					   // carries the same non-empty name, and "Alle" otherwise.
					   if (aktEintrag.Dokumenttyp == 3)
					   {
						   kon.Kontaktart = "E-Mail";
					   }
					   else
						   if (aktEintrag.Dokumenttyp == 1)
						   {
							   kon.Kontaktart = "Brief";
						   }
						   else
						   {
                               IList einträge = dbConn.getSingleColumn("Select aBezeichnung from postdokumenttyp where PostdokumenttypID = " + aktEintrag.Dokumenttyp);
                               if (einträge.Count != 0)
                               {
                                   aBezeichnung = Convert.ToString(einträge[0]);
                               }

							   // Scans every kontaktart row. A match only ever sets aKontaktArt to
							   // aBezeichnung, so the order of the rows does not matter.
							   using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aKontaktArt FROM kontaktart"))
							   {
								   while (dr.Read())
								   {
									   akontaktAbfrage = dr.GetString("aKontaktArt");
									   if (akontaktAbfrage == aBezeichnung && akontaktAbfrage != "")
									   {
                                           aKontaktArt = aBezeichnung;
									   }
								   }
							   }
                               if (aKontaktArt != "")
                               {
                                   kon.Kontaktart = aKontaktArt;
                               }
                               else
                               {
                                   kon.Kontaktart = "Alle";
                               }

						   }


					   kon.Save();
					}

                
                }

                // The search rebuilds the list and the saved entry's row is selected again. Setting
                // inserting keeps the selection handler from reloading or prompting while that happens.
                inserting = true;
                // Rerunning the search rebuilds the list from the database, and MaskenLaden then
                // shows the saved values.
                ucSuchPanel.SucheBeginnen();
				MaskenLaden();
				
                // If the current search filter leaves out the saved entry, a row is inserted for
                // it. That row gets the date here because a found row already has it.
                ListViewItem lvItem = ucSuchPanel.PostbuchListView.FindByTag(aktEintrag.ID);
                if (lvItem == null)
                {
                    lvItem = ucSuchPanel.PostbuchListView.InsertNewItem(aktEintrag.ID);
                    lvItem.SubItems[0].Text = aktEintrag.Datum.Date.ToShortDateString();
                }

                // Fills columns 1 to 8: name, contact, our reference, their reference, subject,
                // document type, address type and post type abbreviation. Staff and temporary
                // workers have no contact, so column 2 is blanked. With no business partner
                // chosen, column 1 keeps its text from the search.
                if (aktAdresstyp == PostAdresstyp.Personal)
                {
                    lvItem.SubItems[1].Text = ucPersonal.Mitarbeiter.VollName;
                    lvItem.SubItems[2].Text = "";
                }
                else if (aktAdresstyp == PostAdresstyp.Leiharbeiter)
                {
                    lvItem.SubItems[1].Text = ucLeiharbeiter.Leiharbeiter.VollName;
                    lvItem.SubItems[2].Text = "";
                }
                else
                {
                    if(ucGeschäftspartner.Geschäftspartner != null)
                        lvItem.SubItems[1].Text = ucGeschäftspartner.Geschäftspartner.Firmenname;
                    lvItem.SubItems[2].Text = tbAnsprechpartner.Text;
                }

                lvItem.SubItems[3].Text = aktEintrag.UnserZeichen;
                lvItem.SubItems[4].Text = aktEintrag.IhrZeichen;
                lvItem.SubItems[5].Text = aktEintrag.Betreff;
                lvItem.SubItems[6].Text = aktEintrag.GetDokumenttypByID(aktEintrag.Dokumenttyp).ToString();
                lvItem.SubItems[7].Text = aktEintrag.Adresstyp.Bezeichnung;
                lvItem.SubItems[8].Text = aktEintrag.Posttyp.Abkürzung;               
                
				// The row is selected while inserting is still true, so the selection handler does
				// not load the entry a second time.
				EintragInListViewAuswählen();
				inserting = false;
				UpdateButtons();
            }
            catch (System.ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
                return false;
            }
            return true;
		}

		/// <summary>
		/// Scrolls to the current entry's row, selects and focuses it, and updates lastIndex. It
		/// does nothing when there is no entry or no row carries the entry's ID.
		/// </summary>
		private void EintragInListViewAuswählen()
		{
            if (aktEintrag != null && ucSuchPanel != null)
            {
                ListViewItem lvItem = ucSuchPanel.PostbuchListView.FindByTag(aktEintrag.ID);
                if (lvItem != null)
                {
                    lastIndex = lvItem.Index;
                    ucSuchPanel.PostbuchListView.EnsureVisible(lastIndex);
                    ucSuchPanel.PostbuchListView.SetFocusSelection(lastIndex, true);
                }
            }
		}

		/// <summary>
		/// Opens the current entry for editing, but only with the write flag and an enabled edit
		/// button. When QueryEditmode returns true, the mask is reloaded once before edit mode is
		/// entered.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktEintrag == null || !buBearbeiten.Enabled)
				return;

			User.Current.RolePermissionEx("70", RoleAccess.Read | RoleAccess.Save);
			try
			{

				if (PostbuchRechte[1])
				{
					if (aktEintrag.QueryEditmode())
						MaskenLaden();
					Editiermodus(true);
					bearbeiten = true;
					// Loaded again after bearbeiten is set, so both tabs are filled and not only
					// the visible one. geladen = true then keeps tab switches from reloading over
					// the user's edits.
					MaskenLaden();
					geladen = true;
					this.dateDatum.Focus();
					UpdateButtons();
				}
				else
					ZephirEvents.Notification(Sprachtools.Translate("Sie haben keine Berechtigung dieses Postbuch zu bearbeiten, da Sie nicht über das Schreibrecht verfügen."),
						Sprachtools.Translate("Achtung"));
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Bearbeiten"));
			}
		}

		/// <summary>
		/// Deletes the current entry after one or two confirmations. Post book 1 skips the
		/// delete-flag check, and every other post book needs PostbuchRechte[2].
		/// </summary>
		protected override void Löschen()
		{
			if (!buLöschen.Enabled)
				return;

			user.RolePermissionEx("70", RoleAccess.Delete);
			if (aktPostbuch.ID != 1 && !PostbuchRechte[2])
			{
				MessageBox.Show(Sprachtools.Translate("Der aktuelle Benutzer ({0}) hat keine Löschrechte für das ausgewähle Postbuch ({1})",
						User.Current.VollName, this.ucSuchPanel.ucPostbuchPicker.Postbuch.Bezeichnung),
					Sprachtools.Translate("Berechtigungsfehler"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
			}

			DialogResult dia = MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Posteintrag wirklich löschen?"),
				Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (dia == DialogResult.Yes)
			{
				try
				{
					string strMeldung = null;
					// Counts the letter documents linked to the entry. 0 needs no second prompt, 1
					// gets the singular warning and any higher count gets the plural warning with
					// that number. For example, 3 gives "Es existieren 3 Briefdokumente…".
					string noOfBriefdocs = dbConn.gettext("SELECT COUNT(*) FROM briefdokumente WHERE PosteintragID=" + aktEintrag.ID);
					if (Int32.Parse(noOfBriefdocs) == 1)
					{
						strMeldung = Sprachtools.Translate(
							"Es existiert 1 Briefdokument, das zu diesem Eintrag gehört. Beim Löschen des Postbucheintrages " +
							"wird dieses auch gelöscht.\n\n" +
							"Löschvorgang trotzdem fortsetzen?");
					}
					else if (Int32.Parse(noOfBriefdocs) > 1)
					{
						strMeldung = Sprachtools.Translate(
							"Es existieren {0} Briefdokumente, die zu diesem Eintrag gehören. Beim Löschen des Postbucheintrages " +
							"werden auch diese gelöscht.\n\n" +
							"Löschvorgang trotzdem fortsetzen?", noOfBriefdocs);
					}

					DialogResult diaErg;
					if (strMeldung != null)
					{
						diaErg = MessageBox.Show(strMeldung, Sprachtools.Translate("Achtung"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					}
					else
					{
						diaErg = DialogResult.Yes;
					}

					if (diaErg == DialogResult.Yes)
					{
						// Leaves edit mode and removes the entry's attachment records through the
						// attachment control before the record itself is deleted.
						BearbeitenVerlassen(true);
						this.docControl1.Activate(this.aktEintrag.ID, string.Empty);
						this.docControl1.KillColumn(this.aktEintrag.ID);
						aktEintrag.Delete(true);
						// The row is removed from the list only when Delete reports the entry as
						// deleted.
						if (aktEintrag.IsDeleted)
						{
							ucSuchPanel.PostbuchListView.DeleteItem(aktEintrag.ID);
						}
					}
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}

		/// <summary>
		/// Discards unsaved changes through Reject and reloads the mask. For an entry that was
		/// never saved, it also removes its placeholder row and the attachments added since it was
		/// created.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled || aktEintrag == null)
				return;

			user.RolePermissionEx("70", RoleAccess.Read | RoleAccess.Save);
			aktEintrag.Reject();
			if (aktEintrag.IsNew)
			{
				ucSuchPanel.PostbuchListView.DeleteItem(aktEintrag.ID);
				// arrNeueDateien alternates between row IDs and file paths. Even positions are
				// postbuchdokumente IDs whose rows are deleted. Odd positions are paths, and the
				// file is deleted only when the path starts with a double backslash. For example,
				// [17, @"\\host\share\a.pdf"] deletes row 17 and the file, while a local path like
				// "C:\a.pdf" stays on disk.
				for (int i = 0; i < docControl1.arrNeueDateien.Count; i++) {
					if((i % 2) != 1) {
						dbConn.DeleteRow("postbuchdokumente", "ID = " + (int)docControl1.arrNeueDateien[i]);
					} else {

                        string s = docControl1.arrNeueDateien[i].ToString();
                        s = s.Substring(0, 2);
                        if (s == @"\\")
                        {
                            WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.Dokumente.KillFile(docControl1.arrNeueDateien[i].ToString());
                        }
					}
				}
			}
			bearbeiten = false;
			UpdateButtons();
			MaskenLaden();
		}

		/// <summary>
		/// Printing is not available from this form. UpdateButtons keeps the print button disabled.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		protected override void Drucken()
        {
		}

		public void Weiterleiten()
		{
			// the role 70 right that Bearbeiten asks, also for F5 and the context menu
			if (aktEintrag == null || !user.RolePermission("70", RoleAccess.Save))
				return;

			// Leaves edit mode before the target dialog opens, so the copy is made from saved
			// state.
			BearbeitenVerlassen(true);
            PostEinrichtungFormular postbuch = new PostEinrichtungFormular(user, true, "");
			if (postbuch.ShowDialog() == DialogResult.OK)
			{
				// Both the target and the current post book are checked with the same rights
				// flags. A missing right on either one stops forwarding.
				if (!Postbuch.PostbuchRechteÜberprüfen(User.Current, postbuch.aktPostbuch.ID, true, true, false)
					||
					!Postbuch.PostbuchRechteÜberprüfen(User.Current, aktPostbuch.ID, true, true, false))
				{
					MessageBox.Show(Sprachtools.Translate("Der aktuelle Benutzer ({0}) hat keine Schreibrechte für das ausgewähle oder aktuelle Postbuch ",
						User.Current.VollName), Sprachtools.Translate("Berechtigungsfehler"),
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				// Forwarding into the same post book is refused.
				if (postbuch.aktPostbuch.ID == aktPostbuch.ID)
				{
                    ZephirEvents.Notification(Sprachtools.Translate("Sie können einen Postbucheintrag nicht an das aktuelle Postbuch weiterleiten."));
					return;
				}

				// bearbeiten must be set before MaskenLaden, so the mask fills both tabs and
				// activates the attachment control. Its DocDataTable then holds the current
				// entry's attachments for the copy loop below.
				bearbeiten = true;
				MaskenLaden();
				geladen = true;
				// The copy is built from the current entry, then put in the target post book and
				// marked unconfirmed. It becomes confirmed when someone saves it there, because
				// Speichern sets Bestätigt.
				Postbucheintrag eintrag = new Postbucheintrag(aktEintrag);
				eintrag.Postbuch = postbuch.aktPostbuch;
				eintrag.Bestätigt = false;
				// Copies each attachment file from the current entry's folder into the copy's
				// folder. A failure on one file is shown and the loop goes on with the next file.
				if (docControl1.DocDataTable is ZephirDataTable anhänge && anhänge.RowCount > 0)
				{
					anhänge.First();
					while (!anhänge.EOF)
					{
						try
						{
							this.AddToEmpfänger(new DocPfad(user).Postbuch + this.aktEintrag.ID + @"\" + anhänge.GetString("aDateiName"), eintrag.ID);
						}
						catch (Exception e)
						{
							ZephirEvents.Notification(e);
						}
						anhänge.Next();
					}
				}
				eintrag.Save();
				eintrag.LeaveEditmode();
				MaskenLaden();
			}
		}

		/// <summary>
		/// Copies one attachment file into the folder named after neuID below the attachment root
		/// and registers it in postbuchdokumente through a temporary DocControl. A neuID of 0
		/// copies nothing, and any error goes back to the caller.
		/// </summary>
		private void AddToEmpfänger(string fileName, int neuID)
		{
			DocPfad docPfad = new DocPfad(user);
			string table = "postbuchdokumente";
			string desinationDirectory = docPfad.Postbuch;
			int destID = neuID;
			try
			{
				if (destID == 0)
					return;

				using (DocControl dc = new DocControl())
				{
					dc.Initialize(table, destID, desinationDirectory);

					dc.Dokumente = new Dokumente(table, destID);
					string dir = desinationDirectory + destID;
					string filename = dir + @"\" + System.IO.Path.GetFileName(fileName);
					// the copy's folder, which Initialize does not make
					Directory.CreateDirectory(dir);

                    //überprüfen, ob es schon eine datei mit dem selben namen gibt

                    if (File.Exists(filename))
                    {
                        DateTime aktDate = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                                                
                        filename = dir + @"\" + System.IO.Path.GetFileNameWithoutExtension(filename) + "_" + aktDate.Year + "-" + aktDate.Month
                            + "-" + aktDate.Day + "_" + aktDate.Hour + "-" + aktDate.Minute + "-" + aktDate.Second + System.IO.Path.GetExtension(filename);
                    }

					File.Copy(fileName, filename);
					// The relative target folder is the ID as text, and the full path points at
					// the copied file. SetDataTable then reads the folder into the table that Add
					// writes out.
					dc.Dokumente.ZielVerzeichnis = destID.ToString();
					dc.Dokumente.Pfad = filename;
					dc.Dokumente.SetFileInformations();
					dc.DocDataTable = dc.Dokumente.SetDataTable(dir);
					dc.Dokumente.Add(dc.DocDataTable); 
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Moves the current entry into another post book by changing its Postbuch and saving. The
		/// entry is put in edit mode before the dialog opens, and LeaveEditmode is called on every
		/// path that ends without an exception, including a cancelled dialog.
		/// </summary>
		public void Verschieben()
		{
			// the role 70 right that Bearbeiten asks, also for F12 and the context menu
			if (aktEintrag == null || !user.RolePermission("70", RoleAccess.Save))
				return;

			BearbeitenVerlassen(true);

            try
            {
                this.aktEintrag.QueryEditmode();
                PostEinrichtungFormular postbuch = new PostEinrichtungFormular(user, true, "");
                if (postbuch.ShowDialog() == DialogResult.OK)
                {
                    if (!Postbuch.PostbuchRechteÜberprüfen(User.Current, postbuch.aktPostbuch.ID, true, true, false)
                        ||
                        !Postbuch.PostbuchRechteÜberprüfen(User.Current, aktPostbuch.ID, true, true, false))
                    {
                        MessageBox.Show(Sprachtools.Translate("Der aktuelle Benutzer ({0}) hat keine Schreibrechte für das ausgewähle oder aktuelle Postbuch",
                            User.Current.VollName), Sprachtools.Translate("Berechtigungsfehler"),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        aktEintrag.LeaveEditmode();
                        return;
                    }
                    if (postbuch.aktPostbuch.ID == aktPostbuch.ID)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Sie können einen Postbucheintrag nicht in das aktuelle Postbuch verschieben."));
                        aktEintrag.LeaveEditmode();
                        return;
                    }
                    // The entry keeps its ID, so its attachment folder and attachment rows still
                    // belong to it after the move.
                    aktEintrag.Postbuch = postbuch.aktPostbuch;
                    aktEintrag.Bestätigt = false;
                    aktEintrag.Save();
                    aktEintrag.LeaveEditmode();
                    // The entry no longer belongs to the listed post book, so its row is removed.
                    ucSuchPanel.PostbuchListView.DeleteItem(aktEintrag.ID);
                }
                else
                    aktEintrag.LeaveEditmode();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }

		}
		#endregion

		/// <summary>
		/// F5 and F12 are handled here before any control sees them, so they work wherever the
		/// focus is. Both keys are consumed; every other key goes to the base form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			#region F5 - Weiterleiten
			if (keyData == Keys.F5)
			{
				Weiterleiten();
				return true;
			}
			#endregion
			#region F12 - Verschieben
			if (keyData == Keys.F12)
			{
				Verschieben();
				return true;
			}
			#endregion
			#region Default
			return base.ProcessCmdKey(ref msg, keyData);
			#endregion 
		}

		protected override void Editiermodus(bool editable)
		{
			// The base form enables the fields first. The contact field is then locked again for
			// business-partner types, because its text comes from the picker.
			base.Editiermodus(editable);
			if (this.aktAdresstyp == PostAdresstyp.KundeInteressent || this.aktAdresstyp == PostAdresstyp.LieferantHersteller ||
				this.aktAdresstyp == PostAdresstyp.Ansprechpartner)
			{
				this.tbAnsprechpartner.Protected = true;
			}
		}

		/// <summary>
		/// Copies aktEintrag into the controls, or empties the mask when it is null. Only the
		/// visible tab is filled unless bearbeiten is set. isLoading stays true while filling, so
		/// cobAdresstyp_SelectedIndexChanged does not call Editiermodus(true).
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktEintrag == null)
			{
				LeereMaskeLaden(tcFormular);
                return;
			}
			isLoading = true;

            aktAdresstyp = aktEintrag.Adresstyp;
            // The check box reflects the entry's own Soforteintrag column, where "1" means
            // checked.
            var soforteintrag = dbConn.gettext("SELECT Soforteintrag FROM posteintraege WHERE PosteintragID =" + aktEintrag.ID);
            if (soforteintrag == "1")
            {
                cbSofortPBEintrag.Checked = true;
            }
            else
            {
                cbSofortPBEintrag.Checked = false;
            }
            if (tcFormular.SelectedTab == tabPost || bearbeiten)
			{
				ShowPicker();

				cobDokumenttyp.SetSelectedValueDBKey(aktEintrag.Dokumenttyp);
				if (aktEintrag.Posttyp == Posttyp.Posteingang)
				{
					raPosteingang.Checked = true;
				}
				else
				{
					raPostausgang.Checked = true;
				}

				#region weitere Parameter setzen
                double d;
				// Firma holds either an ID as text or a free company name, depending on the
				// address type. The number test decides which of the two it is.
				bool isANumber = Double.TryParse(aktEintrag.Firma, out d);
				if (aktAdresstyp == PostAdresstyp.Personal)
				{
					cobAdresstyp.SelectedItem = PostAdresstyp.Personal;
					ucPersonal.PersID = int.Parse(aktEintrag.Firma);
                    tbEmail.Text = ucPersonal.Email;
				}
                else if (aktAdresstyp == PostAdresstyp.Leiharbeiter)
                {
                    cobAdresstyp.SelectedItem = PostAdresstyp.Leiharbeiter;
                    ucLeiharbeiter.LeihArbID = int.Parse(aktEintrag.Firma);
                    tbEmail.Text = ucLeiharbeiter.Email;
                }
                else if (aktAdresstyp == PostAdresstyp.KundeInteressent ||
					(aktAdresstyp == PostAdresstyp.LieferantHersteller))
				{
					// A customer or supplier entry whose Firma is empty or not a number is shown
					// as Sonstige, with that text as the company name. For example, Firma "Muster
					// GmbH" gives Sonstige, while Firma "57" loads business partner 57.
					if (aktEintrag.Firma == "" || !isANumber)
					{
						cobAdresstyp.SelectedItem = PostAdresstyp.Sonstige;
						aktAdresstyp = PostAdresstyp.Sonstige;
						tbFirma.Text = aktEintrag.Firma;
						ucAnschrift.Anschrift = aktEintrag.Anschrift;
						tbAnsprechpartner.Text = aktEintrag.Ansprechpartner;
					}
					else
					{
						try
						{
                            WaWi.Geschäftspartner.Geschäftspartner firma = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(int.Parse(aktEintrag.Firma));
							if (firma.Typ == GeschäftspartnerTyp.Kunde)
							{
								cobAdresstyp.SelectedItem = PostAdresstyp.KundeInteressent;
							}
							else
								if (firma.Typ == GeschäftspartnerTyp.Lieferant)
								{
									cobAdresstyp.SelectedItem = PostAdresstyp.LieferantHersteller;
								}

							this.ucGeschäftspartner.Geschäftspartner = firma;
							ucAnschrift.Anschrift = aktEintrag.Anschrift;
							tbAnsprechpartner.Text = aktEintrag.Ansprechpartner;
                            tbEmail.Text = firma.Email;
						}
						catch (System.ApplicationException)
						{
							cobAdresstyp.SelectedItem = PostAdresstyp.Sonstige;
							tbFirma.Text = aktEintrag.Firma;
							ucAnschrift.Anschrift = aktEintrag.Anschrift;
                            
						}
					}
				}
                else if (this.aktAdresstyp == PostAdresstyp.Ansprechpartner && isANumber != false)
                {
                    try
                    {
                        // For a contact, Firma is the contact ID. The contact's company comes from
                        // ansprechpartner.kundenID and decides whether the combo box shows the
                        // customer or the supplier type.
                        WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansp = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(user, int.Parse(aktEintrag.Firma));

                        WaWi.Geschäftspartner.Geschäftspartner firma = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(int.Parse(dbConn.gettext(@"SELECT kundenID FROM ansprechpartner WHERE anspID=" + ansp.ID)));
                        ansp.Firma = firma;

                        if (firma.Typ == GeschäftspartnerTyp.Kunde)
                        {
                            cobAdresstyp.SelectedItem = PostAdresstyp.KundeInteressent;
                        }
                        else
                        {
                            cobAdresstyp.SelectedItem = PostAdresstyp.LieferantHersteller;
                        }

                        this.ucGeschäftspartner.Ansprechpartner = ansp;
                        this.tbAnsprechpartner.Text = ansp.VollName;
                        ucAnschrift.Anschrift = ansp.Anschrift;
                        tbFirma.Text = firma.Firmenname;
                        tbEmail.Text = ansp.EMail;

                    }
                    catch (System.ApplicationException)
                    {
                        cobAdresstyp.SelectedItem = PostAdresstyp.Sonstige;
                        tbFirma.Text = aktEintrag.Firma;
                        ucAnschrift.Anschrift = aktEintrag.Anschrift;
                    }
                }
				else
				{
					cobAdresstyp.SelectedItem = PostAdresstyp.Sonstige;
					tbFirma.Text = aktEintrag.Firma;
					ucAnschrift.Anschrift = aktEintrag.Anschrift;
                    tbEmail.Text = "";

                   
				}
				#endregion

				#region Datum einfügen, falls Feld leer ist (d.h. Nur nach Insert relevant)
				// The stored date replaces the date picker value only when the entry has one, so a
				// new entry keeps the current date.
				if (aktEintrag.Datum != null)
				{
					dateDatum.ZephirValue = aktEintrag.Datum;
				}
				#endregion

				// The stored contact text overwrites what the branches above put in this field,
				// including the contact's full name.
				tbAnsprechpartner.Text = aktEintrag.Ansprechpartner;
			}

            if (tcFormular.SelectedTab == tabDokument || bearbeiten)
			{
				tbUnserZeichen.Text = aktEintrag.UnserZeichen;
				tbIhrZeichen.Text = aktEintrag.IhrZeichen;
				tbBetreff.Text = aktEintrag.Betreff;
                tbInhalt.Text = aktEintrag.Inhalt;
                docControl1.Activate(aktEintrag.ID, aktEintrag.ID.ToString());
				IList briefInfos;
				// For a linked letter with eRecht "2" whose BearbeiterID is not the current user,
				// the document fields are blanked and locked. The text is replaced by a private
				// notice, and the attachment control is pointed at ID 0 and protected.
				if (aktEintrag.BriefID != 0)
				{
					briefInfos = User.Current.Datenbankverbindung.getSingleRow("SELECT eRecht,BearbeiterID from Briefdokumente where BriefdokumentID=" + aktEintrag.BriefID);
					if ((string) briefInfos[0] == "2")
					{
						if ((string) briefInfos[1] != User.Current.ID.ToString())
						{
							tbUnserZeichen.Text = "";
							tbUnserZeichen.Protected = true;
							tbIhrZeichen.Text = "";
							tbIhrZeichen.Protected = true;
							tbBetreff.Text = "";
							tbBetreff.Protected = true;
							tbInhalt.Text = "Dieser Brief ist Privat.";
							tbInhalt.Protected = true;
							docControl1.Activate(0, "0");
							docControl1.Protected = true;
						}
					}
				}

			}
			isLoading = false;

            // Runs after the fill, because the Sonstige fallback above can change aktAdresstyp
            // after ShowPicker ran.
            RichtigenPickerSichbarMachen();
		}

		#region UpdateButtons
		/// <summary>
		/// Reject permission gates discarding, Delete permission gates deleting. Save is also allowed for an
		/// unconfirmed entry in edit mode, so forwarded entries can be confirmed without other
		/// changes.
		/// </summary>
		protected override void UpdateButtons()
		{
			// Every record button except New needs both a selected entry and a post book.
			bool neu_bearb = aktEintrag != null && aktPostbuch != null;

			bool etwasAgeändert = (neu_bearb && (aktEintrag.Modified || aktEintrag.IsNew));
			buVerwerfen.Enabled = (etwasAgeändert && user.RolePermission("70", RoleAccess.Reject));
            // Save is also enabled for an unchanged entry. For example, a forwarded entry opened
            // for editing with Bestätigt false can be saved, and so confirmed, without any edit.
            buSpeichern.Enabled = (etwasAgeändert || (aktEintrag != null && !aktEintrag.Bestätigt && editiermodus)) &&
				user.RolePermission("70", RoleAccess.Save);

			buNeu.Enabled = user.RolePermission("70", RoleAccess.Write)
							&&
							(user.RolePermission("70", RoleAccess.Save));

			buBearbeiten.Enabled = neu_bearb && !editiermodus
								   &&
								   (user.RolePermission("70", RoleAccess.Save));

			buLöschen.Enabled = neu_bearb && user.RolePermission("70", RoleAccess.Delete);
			// Forwarding and moving are refused during editing, because both leave edit mode and
			// save on their own.
			buWeiterleiten.Enabled = neu_bearb && !editiermodus && user.RolePermission("70", RoleAccess.Save);
			buVerschieben.Enabled = neu_bearb && !editiermodus && user.RolePermission("70", RoleAccess.Save);
			buDrucken.Enabled = false;
		}
		#endregion

		/// <summary>
		/// Adds the forward item to the list's context menu at the user item position, with the
		/// same visibility and enabled state as the toolbar button.
		/// </summary>
		protected override void OnContextMenuAnpassen(ZephirListView lv)
		{
			if (aktEintrag != null)
			{
				miWeiterleiten.Visible = buWeiterleiten.Visible;
				miWeiterleiten.Enabled = buWeiterleiten.Enabled;
                itemMenu.MenuItems.Add(BenutzerContextMenüItemIndex, miWeiterleiten);
			}
		}

        public override ZephirListView ActiveListView
        {
            // The search panel's list is the one the base form works on.
            get { return ucSuchPanel.PostbuchListView; }
        }

		#region Private Methoden
		/// <summary>
		/// Checks the mask, then copies it into aktEintrag. Each failed check focuses the control
		/// in question and throws ApplicationException, which Speichern shows without saving. The
		/// checks run in the order date, document type, address type, then the field that the
		/// address type requires.
		/// </summary>
		private void DatenAusDialog()
		{
			#region Prüfung der Maskeneingabe
			if (dateDatum.ZephirValue == null)
			{
				dateDatum.Focus();
				throw new System.ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum an."));
			}
			if (cobDokumenttyp.Text == string.Empty)
			{
				cobDokumenttyp.Focus();
				throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Dokumenttyp an."));
			}

			if (cobAdresstyp.Text == "")
			{
				cobAdresstyp.Focus();
				throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Adresstyp aus."));
			}

			// Firma receives the chosen ID as text for staff, temporary workers, contacts,
			// customers and suppliers, and the typed company name for anything else. MaskenLaden
			// reads it back with this same rule.
			if (aktAdresstyp == PostAdresstyp.Personal)
			{
				if (ucPersonal.Mitarbeiter == null)
				{
					ucPersonal.Focus();
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Mitarbeiter an."));
				}
				else
				{
					aktEintrag.Firma = ucPersonal.PersID.ToString();
				}
			}
            else if (aktAdresstyp == PostAdresstyp.Leiharbeiter)
            {
                if (ucLeiharbeiter.Leiharbeiter == null)
                {
                    ucLeiharbeiter.Focus();
                    throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Leiharbeiter an."));
                }
                else
                {
                    aktEintrag.Firma = ucLeiharbeiter.LeihArbID.ToString();
                }
            }
			else
				if (aktAdresstyp == PostAdresstyp.Ansprechpartner)
				{
					if (ucGeschäftspartner.Ansprechpartner == null)
					{
						ucGeschäftspartner.Focus();
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Ansprechpartner über den Geschäftspartner aus."));
					}
					else
					{
						aktEintrag.Firma = ucGeschäftspartner.Ansprechpartner.ID.ToString();
					}
				}
				else if (aktAdresstyp == PostAdresstyp.KundeInteressent)
				{
					if (ucGeschäftspartner.Geschäftspartner == null)
					{
						ucGeschäftspartner.Focus();
                        throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Kunden an."));
					}
					else
					{
						aktEintrag.Firma = ucGeschäftspartner.Geschäftspartner.ID.ToString();
					}
				}
				else if (aktAdresstyp == PostAdresstyp.LieferantHersteller)
				{
					if (ucGeschäftspartner.Geschäftspartner == null)
					{
						ucGeschäftspartner.Focus();
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Lieferanten an."));
					}
					else
					{
						aktEintrag.Firma = ucGeschäftspartner.Geschäftspartner.ID.ToString();
					}
				}
			else
			{
				if (tbFirma.Text == string.Empty)
				{
					tbFirma.Focus();
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Firmenbezeichnung an."));
				}
				else
				{
					aktEintrag.Firma = tbFirma.Text;
				}
			}
			#endregion

			#region Daten aus Dialog in Objekt
			// The entry is always moved into the post book chosen in the picker.
			aktEintrag.Postbuch = aktPostbuch;
			aktEintrag.Datum = dateDatum.ZephirValue;
			aktEintrag.Dokumenttyp = cobDokumenttyp.GetSelectedValueDBKey();

			if (raPosteingang.Checked)
			{
				aktEintrag.Posttyp = Posttyp.Posteingang;
			}
			else
			{
				aktEintrag.Posttyp = Posttyp.Postausgang;
			}

			aktEintrag.Adresstyp = aktAdresstyp;
            aktEintrag.Ansprechpartner = tbAnsprechpartner.Text;
			// The address control commits and checks its input before its address is taken.
			ucAnschrift.ValidateAndAcceptChanges();
			aktEintrag.Anschrift = ucAnschrift.Anschrift;
			aktEintrag.UnserZeichen = tbUnserZeichen.Text;
			aktEintrag.IhrZeichen = tbIhrZeichen.Text;
			aktEintrag.Betreff = tbBetreff.Text;
			aktEintrag.Inhalt = tbInhalt.Text;
			#endregion
		}

		/// <summary>
		/// Loads the entry with the given ID from the database into the mask. It takes the picker's
		/// post book and keeps the address type the entry was stored with. When pageflag is set,
		/// the entry also goes straight into edit mode.
		/// </summary>
		private void EintragAusgewählt(int id)
		{
			try
			{
				BearbeitenVerlassen(true);
				aktEintrag = new Postbucheintrag(user, id);
				aktAdresstyp = aktEintrag.Adresstyp;
				aktEintrag.Postbuch = aktPostbuch;
				MaskenLaden();

				if (pageflag)
					aktEintrag.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		/// Clears the mask and the address fields, resets the country to "Deutschland", locks the
		/// attachment control and drops the current entry. The full-form clear runs only when
		/// pageflag is false.
		/// </summary>
		private void KeinEintragAusgewählt()
		{
            this.docControl1.Protected = true;
			BearbeitenVerlassen(true);
			if (!pageflag)
				LeereMaskeLaden(this);

			ucAnschrift.tbStraße.Text = "";
			ucAnschrift.tbPostfach.Text = "";
			ucAnschrift.tbPLZ.Text = "";
			ucAnschrift.tbOrt.Text = "";
			ucAnschrift.cobLand.Text = "Deutschland";
			ucAnschrift.cobBundesland.Text = "";
			this.aktEintrag = null;
			this.bearbeiten = false;
			UpdateButtons();
		}

		/// <summary>
		/// Shows the picker that matches the combo box selection. Ansprechpartner is tested against
		/// aktAdresstyp, because the combo box cannot hold that value. The business-partner picker
		/// is also filtered to customers or suppliers.
		/// </summary>
		private void ShowPicker()
		{
			var adresstyp = (PostAdresstyp) cobAdresstyp.SelectedItem;

			ucPersonal.Visible = adresstyp == PostAdresstyp.Personal;
            ucLeiharbeiter.Visible = adresstyp == PostAdresstyp.Leiharbeiter;
            ucGeschäftspartner.Visible = adresstyp == PostAdresstyp.KundeInteressent || adresstyp == PostAdresstyp.LieferantHersteller || aktAdresstyp == PostAdresstyp.Ansprechpartner;
			tbFirma.Visible = adresstyp == PostAdresstyp.Sonstige;

			if (ucGeschäftspartner.Visible)
			{
				if (adresstyp == PostAdresstyp.KundeInteressent)
				{
					this.ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
				}
				else if (adresstyp == PostAdresstyp.LieferantHersteller)
				{
					this.ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Lieferant;
				}
			}
		}

		/// <summary>
		/// Double-clicking or activating a row opens the entry for editing.
		/// </summary>
		private void PostbuchListView_ItemActivate(object sender, EventArgs e)
		{
			if (aktEintrag == null)
				return;
			Bearbeiten();
		}

		/// <summary>
		/// Ignored while inserting, and when the user keeps unsaved changes at the save prompt.
		/// Each row's Tag holds the entry ID as an int, and an empty selection clears the mask.
		/// </summary>
		private void PostbuchListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting || !Speicherabfrage())
				return;

			try
			{
				if (ucSuchPanel.PostbuchListView.SelectedItems.Count > 0)
				{
					if (!pageflag)
					{
						Editiermodus(false);
						geladen = false;
					}
					lastIndex = ucSuchPanel.PostbuchListView.SelectedIndices[0];
					EintragAusgewählt((int) ucSuchPanel.PostbuchListView.SelectedItems[0].Tag);
				}
				else
					KeinEintragAusgewählt();
				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		/// The condition is true exactly when geladen is false, so an entry that is loaded for
		/// editing is not reloaded over unsaved input.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Hier darf ich keine Abfrage wegen einer aufmachenden MessageBox machen, weil sonst die paints der Steuerelemente
			// nicht richtig funktionieren und der Text in den Feldern unverändert bleibt.
			if ((bearbeiten && !geladen) || !geladen)
				MaskenLaden();
			
			UpdateButtons();
		}

		/// <summary>
		/// Rebuilds the three rights flags for the newly chosen post book. Post book 1 gets all
		/// three. Any other post book needs the user to be assigned to it and to have a
		/// postbuchuser row, and the read flag must be set. Failing any of these clears the picker
		/// and the mask and shows a notice.
		/// </summary>
		private void ucPostbuchPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			PostbuchRechte = new bool[3];			
            this.aktPostbuch = ucSuchPanel.ucPostbuchPicker.Postbuch;

			if (this.aktPostbuch == null)
			{
				LeereMaskeLaden(tcFormular);
				UpdateButtons();
				return;
			}

			if (this.aktPostbuch.ID == 1)
			{				
				PostbuchRechte[0] = true;
				PostbuchRechte[1] = true;
				PostbuchRechte[2] = true;
			}

			if (aktPostbuch.ID != 1 && aktPostbuch.IsPBUser(user))
			{
                string rechteString = "SELECT Leserecht,Schreibrecht,Loeschrecht FROM postbuchuser WHERE PostbuchID="
                    + this.aktPostbuch.ID.ToString() + " AND UserID=" + User.Current.ID.ToString();
                
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(rechteString))
                {
                    if (!dr.Read())
                    {
                        PostbuchRechte[0] = false;
                        PostbuchRechte[1] = false;
                        PostbuchRechte[2] = false;

                        this.aktPostbuch = null;
                        this.ucSuchPanel.ucPostbuchPicker.Postbuch = null;

                        LeereMaskeLaden(tcFormular);
                        UpdateButtons();
                        ZephirEvents.Notification(Sprachtools.Translate("Sie haben keine Berechtigung dieses Postbuch einzusehen da Sie nicht als User zugewiesen wurden."), Sprachtools.Translate("Achtung"));
                        return;
                    }
                    // The flags are read from the user's postbuchuser row for this post book in
                    // the order read, write, delete.
                    PostbuchRechte[0] = dr.GetBoolean("Leserecht");
                    PostbuchRechte[1] = dr.GetBoolean("Schreibrecht");
                    PostbuchRechte[2] = dr.GetBoolean("Loeschrecht");
                }
			}
			else
			{
				if (aktPostbuch.ID != 1)
				{
					this.aktPostbuch = null;
					this.ucSuchPanel.ucPostbuchPicker.Postbuch = null;
					LeereMaskeLaden(tcFormular);
					UpdateButtons();
                    ZephirEvents.Notification(Sprachtools.Translate("Sie haben keine Berechtigung dieses Postbuch einzusehen da Sie nicht als User zugewiesen wurden."), Sprachtools.Translate("Achtung"));
                    return;
				}
			}

            //Abfrage auf Lesezugriff
 			if (!PostbuchRechte[0])
			{				
				this.aktPostbuch = null;
				this.ucSuchPanel.ucPostbuchPicker.Postbuch = null;
				LeereMaskeLaden(tcFormular);
				UpdateButtons();
                ZephirEvents.Notification(Sprachtools.Translate("Sie haben keine Berechtigung dieses Postbuch einzusehen da Sie nicht über das Leserecht verfügen."), Sprachtools.Translate("Achtung"));
                return;
			}

            // A new post book starts with no selected entry and outside edit mode.
            KeinEintragAusgewählt();
            bearbeiten = false;
            UpdateButtons();
            
           //MessageboxForNewEntries
            
            Postbucheinträge liste = new Postbucheinträge(this.user, this.aktPostbuch);
            IList weitergeleitetListe = liste.WeitergeleitetListe;
            int numberOfWeitergeleitet = weitergeleitetListe.Count;
            string msg;

            if (numberOfWeitergeleitet == 0)
                return;

            if(numberOfWeitergeleitet == 1)
                msg = "Es steht 1 neuer Posteintrag aus einem anderen Postbuch zur Bestätigung bereit.";
            else
                msg = "Es stehen " + numberOfWeitergeleitet + " Posteingänge aus anderen Postbücher zur Bestätigung bereit."; 
            
                msg += 
                "\nDie Bestätigung erfolgt durch Bearbeiten und anschließendem Speichern des weitergeleiteten Eintrags.";
 
            MessageBox.Show(msg, Sprachtools.Translate("Weitergeleitete Nachrichten"));
		}

		/// <summary>
		/// A new address type clears every picker, the company name and the contact name before the
		/// matching controls are shown. Staff and temporary workers hide the contact field and
		/// relabel the name field as "Mitarbeiter".
		/// </summary>
		private void cobAdresstyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			aktAdresstyp = (PostAdresstyp) cobAdresstyp.SelectedItem;
            ucPersonal.Mitarbeiter = null;
            ucLeiharbeiter.Leiharbeiter = null;
            ucGeschäftspartner.Geschäftspartner = null;
            ucGeschäftspartner.Ansprechpartner = null;
            tbFirma.Text = string.Empty;
            tbAnsprechpartner.Text = string.Empty;
            RichtigenPickerSichbarMachen();
            if (aktAdresstyp == PostAdresstyp.Personal || aktAdresstyp == PostAdresstyp.Leiharbeiter)
            {
                tbAnsprechpartner.Visible = false;
                tbAnsprechpartner.Text = "";
            }
            else
            {
                tbAnsprechpartner.Visible = true;
            }

            // Sonstige keeps the manual address while the control still shows it, and otherwise
            // starts a blank one. Every other type clears the address until a picker supplies one.
            if ((PostAdresstyp)cobAdresstyp.SelectedItem == PostAdresstyp.Sonstige)
            {
                if(this.ucAnschrift.Anschrift == null || this.ucAnschrift.Anschrift != this.manuelleAnschrift)
                {
                    this.manuelleAnschrift = new Anschrift();
                    this.ucAnschrift.Anschrift = manuelleAnschrift;
                }
            }
            else
            {
                this.ucAnschrift.Anschrift = null;
            }
            if ((PostAdresstyp)cobAdresstyp.SelectedItem == PostAdresstyp.Personal || (PostAdresstyp)cobAdresstyp.SelectedItem == PostAdresstyp.Leiharbeiter)
            {
				this.laFirma.Text = "Mitarbeiter";
			}
			else
			{
				this.laFirma.Text = "Firma";
			}
			ShowPicker();

            
            // The e-mail row is shown only with an entry loaded, the document type text "Email"
            // and a type other than Sonstige.
            if (aktEintrag != null && cobDokumenttyp.Text == "Email" && aktAdresstyp != PostAdresstyp.Sonstige)
            {
                tbEmail.Visible = true;
                lbEmail.Visible = true;
            }
            else
            {
                tbEmail.Visible = false;
                lbEmail.Visible = false;
            }
            // Entering edit mode outside loading also applies the contact field lock from
            // Editiermodus for the new type.
            if(!isLoading)
                Editiermodus(true);
		}

        /// <summary>
        /// When the document type becomes "Email", the e-mail field is filled from whichever person
        /// or company is selected for the current address type. If nothing is selected, the field
        /// keeps its text.
        /// </summary>
        private void cobDokumenttyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (aktEintrag != null && cobDokumenttyp.Text == "Email" && aktAdresstyp != PostAdresstyp.Sonstige)
            {
                tbEmail.Visible = true;
                lbEmail.Visible = true;

                if (aktAdresstyp != null)
                {
                    if (aktAdresstyp == PostAdresstyp.Personal)
                    {
                        if (ucPersonal.Mitarbeiter != null)
                        {
                            tbEmail.Text = ucPersonal.Mitarbeiter.Email;
                            return;
                        }
                    }
                    else if (aktAdresstyp == PostAdresstyp.Leiharbeiter)
                    {
                        if (ucLeiharbeiter.Leiharbeiter != null)
                        {
                            tbEmail.Text = ucLeiharbeiter.Leiharbeiter.Email;
                            return;
                        }
                    }
                    else if (aktAdresstyp == PostAdresstyp.KundeInteressent || aktAdresstyp == PostAdresstyp.LieferantHersteller)
                    {
                        if (ucGeschäftspartner.Geschäftspartner != null)
                        {
                            tbEmail.Text = ucGeschäftspartner.Geschäftspartner.Email;
                            return;
                        }
                    }
                    else if (aktAdresstyp == PostAdresstyp.Ansprechpartner)
                    {
                        if (ucGeschäftspartner.Ansprechpartner != null)
                        {
                            tbEmail.Text = ucGeschäftspartner.Ansprechpartner.EMail;
                            return;
                        }
                    }
                }
            }
            else
            {
                tbEmail.Visible = false;
                lbEmail.Visible = false;
            }
        }

        /// <summary>
        /// Like ShowPicker, but driven only by aktAdresstyp and without setting the
        /// business-partner filter.
        /// </summary>
        private void RichtigenPickerSichbarMachen()
        {
            ucPersonal.Visible = aktAdresstyp == PostAdresstyp.Personal;
            ucLeiharbeiter.Visible = aktAdresstyp == PostAdresstyp.Leiharbeiter;
            ucGeschäftspartner.Visible = aktAdresstyp == PostAdresstyp.LieferantHersteller || aktAdresstyp == PostAdresstyp.KundeInteressent || aktAdresstyp == PostAdresstyp.Ansprechpartner;
            tbFirma.Visible = aktAdresstyp == PostAdresstyp.Sonstige;
        }
		/// <summary>
		/// Context menu entry point. It does nothing without a current entry.
		/// </summary>
		private void Eintrag_Weiterleiten(object sender, EventArgs e)
		{
			if (aktEintrag == null)
				return;

			Weiterleiten();
		}

		private void Eintrag_Verschieben(object sender, EventArgs e)
		{
			if (aktEintrag == null)
				return;

			Verschieben();
		}

		/// <summary>
		/// A staff member without an address leaves the current address unchanged.
		/// </summary>
		void ucPersonal_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucPersonal.Anschrift != null)
			{
				ucAnschrift.Anschrift = ucPersonal.Anschrift;
			}
		}

        void ucLeiharbeiter_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucLeiharbeiter.Leiharbeiter != null)
            {
                ucAnschrift.Anschrift = ucLeiharbeiter.Leiharbeiter.Anschrift;
            }
        }

        /// <summary>
        /// Choosing a contact switches the type to Ansprechpartner and takes the contact's name,
        /// address and e-mail. Choosing only a company sets the customer or supplier type from the
        /// picker's filter and takes the company's address. Clearing both returns to the combo box
        /// type.
        /// </summary>
        void ucGeschäftspartner_AuswahlGeändert(object sender, EventArgs e)
        {
            if (this.ucGeschäftspartner.Ansprechpartner != null)
            {
                this.aktAdresstyp = PostAdresstyp.Ansprechpartner;
                this.tbAnsprechpartner.Text = this.ucGeschäftspartner.Ansprechpartner.VollName;
                this.ucAnschrift.Anschrift = this.ucGeschäftspartner.Ansprechpartner.Anschrift;
                this.tbEmail.Text = this.ucGeschäftspartner.Ansprechpartner.EMail;
            }
            else if (this.ucGeschäftspartner.Geschäftspartner != null)
            {
                if (this.ucGeschäftspartner.GeschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
                {
                    this.aktAdresstyp = PostAdresstyp.KundeInteressent;
                }
                else if (this.ucGeschäftspartner.GeschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
                {
                    this.aktAdresstyp = PostAdresstyp.LieferantHersteller;
                }
                this.tbAnsprechpartner.Clear();
                this.ucAnschrift.Anschrift = this.ucGeschäftspartner.Geschäftspartner.Anschrift;
                this.tbEmail.Text = this.ucGeschäftspartner.Geschäftspartner.Email;
            }
            else
            {
                this.aktAdresstyp = (PostAdresstyp)this.cobAdresstyp.SelectedItem;
                this.tbAnsprechpartner.Clear();
                this.tbEmail.Text = "";
            }
        }
		#endregion

        #region GeschäftspartnerPicker

        /// <summary>
        /// The business-partner picker is built in code, added to gbPost at the same spot as the
        /// staff picker, the temporary-worker picker and the company field, and hidden at first.
        /// The visibility methods show only one of these at a time.
        /// </summary>
        private void InitializeGeschäftspartnerPicker()
        {
            this.ucGeschäftspartner = new WaWi.Geschäftspartner.GeschäftspartnerPicker();

            this.gbPost.Controls.Add(this.ucGeschäftspartner);
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(99, 82);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(357, 24);
            this.ucGeschäftspartner.TabIndex = 14;
            this.ucGeschäftspartner.Visible = false;
        }

        #endregion


        #region Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container created in InitializeComponent, then the base
			// form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PostbuchFormular));
            this.tcFormular = new ZephirTabControl();
            this.tabPost = new TabPage();
            this.gbPost = new GroupBox();
            this.tbEmail = new EMailTextBox();
            this.lbEmail = new ZephirLabel();
            this.cbSofortPBEintrag = new ZephirCheckBox();
            this.raPostausgang = new ZephirRadioButton();
            this.raPosteingang = new ZephirRadioButton();
            this.ucAnschrift = new AnschriftsFeld();
            this.tbAnsprechpartner = new ZephirTextBox();
            this.cobAdresstyp = new ZephirComboBox();
            this.cobDokumenttyp = new EditableComboBox();
            this.dateDatum = new ZephirDatePicker();
            this.laTyp = new ZephirLabel();
            this.laAdresstyp = new ZephirLabel();
            this.laFirma = new ZephirLabel();
            this.laAnsprechpartner = new ZephirLabel();
            this.laDatum = new ZephirLabel();
            this.tbFirma = new ZephirTextBox();
            this.ucLeiharbeiter = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.tabDokument = new TabPage();
            this.gbAnhänge = new GroupBox();
            this.docControl1 = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
            this.splPostbuch = new ZephirSplitter();
            this.gbBriefdokument = new GroupBox();
            this.tbInhalt = new ZephirRichTextBox();
            this.laInhalt = new ZephirLabel();
            this.tbBetreff = new ZephirTextBox();
            this.laBetreff = new ZephirLabel();
            this.tbIhrZeichen = new ZephirTextBox();
            this.tbUnserZeichen = new ZephirTextBox();
            this.laIhrZeichen = new ZephirLabel();
            this.laUnserZeichen = new ZephirLabel();
            this.toolTip1 = new ToolTip(this.components);
            this.imageList1 = new ImageList(this.components);
            this.ucSuchPanel = new PostSuchPanel();
            this.tcFormular.SuspendLayout();
            this.tabPost.SuspendLayout();
            this.gbPost.SuspendLayout();
            this.tabDokument.SuspendLayout();
            this.gbAnhänge.SuspendLayout();
            this.gbBriefdokument.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(264, 432);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "magisch.bmp");
            this.imageList.Images.SetKeyName(1, "magisch akt.bmp");
            this.imageList.Images.SetKeyName(2, "magisch inakt.bmp");
            this.imageList.Images.SetKeyName(3, "drucker.bmp");
            this.imageList.Images.SetKeyName(4, "drucker akt.bmp");
            this.imageList.Images.SetKeyName(5, "drucker inakt.bmp");
            this.imageList.Images.SetKeyName(6, "drucker2.bmp");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(864, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 432);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(184, 432);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tcFormular.ControlGuid = new System.Guid("ab948245-dff1-484c-9952-f6a72c6c7f34");
            this.tcFormular.Controls.Add(this.tabPost);
            this.tcFormular.Controls.Add(this.tabDokument);
            this.tcFormular.Location = new System.Drawing.Point(384, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(480, 400);
            this.tcFormular.TabIndex = 47;
            // 
            // tabPost
            // 
            this.tabPost.Controls.Add(this.gbPost);
            this.tabPost.Location = new System.Drawing.Point(4, 24);
            this.tabPost.Name = "tabPost";
            this.tabPost.Size = new System.Drawing.Size(472, 372);
            this.tabPost.TabIndex = 0;
            this.tabPost.Text = "Post";
            // 
            // gbPost
            // 
            this.gbPost.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.gbPost.Controls.Add(this.tbEmail);
            this.gbPost.Controls.Add(this.lbEmail);
            this.gbPost.Controls.Add(this.cbSofortPBEintrag);
            this.gbPost.Controls.Add(this.raPostausgang);
            this.gbPost.Controls.Add(this.raPosteingang);
            this.gbPost.Controls.Add(this.ucAnschrift);
            this.gbPost.Controls.Add(this.tbAnsprechpartner);
            this.gbPost.Controls.Add(this.cobAdresstyp);
            this.gbPost.Controls.Add(this.cobDokumenttyp);
            this.gbPost.Controls.Add(this.dateDatum);
            this.gbPost.Controls.Add(this.laTyp);
            this.gbPost.Controls.Add(this.laAdresstyp);
            this.gbPost.Controls.Add(this.laFirma);
            this.gbPost.Controls.Add(this.laAnsprechpartner);
            this.gbPost.Controls.Add(this.laDatum);
            this.gbPost.Controls.Add(this.tbFirma);
            this.gbPost.Controls.Add(this.ucLeiharbeiter);
            this.gbPost.Controls.Add(this.ucPersonal);
            this.gbPost.Location = new System.Drawing.Point(0, 0);
            this.gbPost.Name = "gbPost";
            this.gbPost.Size = new System.Drawing.Size(472, 358);
            this.gbPost.TabIndex = 0;
            this.gbPost.TabStop = false;
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(99, 230);
            this.tbEmail.MaxLength = 60;
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(204, 21);
            this.tbEmail.TabIndex = 25;
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Location = new System.Drawing.Point(12, 236);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(39, 15);
            this.lbEmail.TabIndex = 24;
            this.lbEmail.Text = "Email";
            this.lbEmail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbSofortPBEintrag
            // 
            this.cbSofortPBEintrag.AutoSize = true;
            this.cbSofortPBEintrag.Location = new System.Drawing.Point(99, 264);
            this.cbSofortPBEintrag.Name = "cbSofortPBEintrag";
            this.cbSofortPBEintrag.Size = new System.Drawing.Size(352, 19);
            this.cbSofortPBEintrag.TabIndex = 22;
            this.cbSofortPBEintrag.Text = "Alle Einträge in das Postbuch ohne Nachfrage übernehmen";
            this.cbSofortPBEintrag.UseVisualStyleBackColor = true;
            this.cbSofortPBEintrag.Visible = false;
            // 
            // raPostausgang
            // 
            this.raPostausgang.AutoSize = true;
            this.raPostausgang.Location = new System.Drawing.Point(352, 24);
            this.raPostausgang.Name = "raPostausgang";
            this.raPostausgang.Size = new System.Drawing.Size(99, 19);
            this.raPostausgang.TabIndex = 8;
            this.raPostausgang.Text = "Postausgang";
            // 
            // raPosteingang
            // 
            this.raPosteingang.AutoSize = true;
            this.raPosteingang.Location = new System.Drawing.Point(240, 24);
            this.raPosteingang.Name = "raPosteingang";
            this.raPosteingang.Size = new System.Drawing.Size(95, 19);
            this.raPosteingang.TabIndex = 7;
            this.raPosteingang.Text = "Posteingang";
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(11, 140);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(445, 88);
            this.ucAnschrift.TabIndex = 21;
            // 
            // tbAnsprechpartner
            // 
            this.tbAnsprechpartner.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnsprechpartner.Location = new System.Drawing.Point(99, 111);
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            this.tbAnsprechpartner.Size = new System.Drawing.Size(357, 21);
            this.tbAnsprechpartner.TabIndex = 20;
            // 
            // cobAdresstyp
            // 
            this.cobAdresstyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobAdresstyp.Location = new System.Drawing.Point(98, 53);
            this.cobAdresstyp.Name = "cobAdresstyp";
            this.cobAdresstyp.Size = new System.Drawing.Size(136, 23);
            this.cobAdresstyp.TabIndex = 9;
            this.cobAdresstyp.SelectedIndexChanged += new EventHandler(this.cobAdresstyp_SelectedIndexChanged);
            // 
            // cobDokumenttyp
            // 
            this.cobDokumenttyp.IsReadOnly = false;
            this.cobDokumenttyp.Location = new System.Drawing.Point(320, 53);
            this.cobDokumenttyp.Name = "cobDokumenttyp";
            this.cobDokumenttyp.Size = new System.Drawing.Size(136, 23);
            this.cobDokumenttyp.Sorted = true;
            this.cobDokumenttyp.TabIndex = 10;
            this.cobDokumenttyp.SelectedIndexChanged += new EventHandler(this.cobDokumenttyp_SelectedIndexChanged);
            // 
            // dateDatum
            // 
            this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.dateDatum.Location = new System.Drawing.Point(98, 24);
            this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateDatum.Name = "dateDatum";
            this.dateDatum.Size = new System.Drawing.Size(87, 21);
            this.dateDatum.TabIndex = 6;
            // 
            // laTyp
            // 
            this.laTyp.Location = new System.Drawing.Point(240, 53);
            this.laTyp.Name = "laTyp";
            this.laTyp.Size = new System.Drawing.Size(80, 23);
            this.laTyp.TabIndex = 6;
            this.laTyp.Text = "Dokumenttyp";
            this.laTyp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // laAdresstyp
            // 
            this.laAdresstyp.Location = new System.Drawing.Point(12, 53);
            this.laAdresstyp.Name = "laAdresstyp";
            this.laAdresstyp.Size = new System.Drawing.Size(64, 23);
            this.laAdresstyp.TabIndex = 5;
            this.laAdresstyp.Text = "Adresstyp";
            this.laAdresstyp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // laFirma
            // 
            this.laFirma.Location = new System.Drawing.Point(12, 82);
            this.laFirma.Name = "laFirma";
            this.laFirma.Size = new System.Drawing.Size(84, 24);
            this.laFirma.TabIndex = 4;
            this.laFirma.Text = "Firma";
            this.laFirma.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // laAnsprechpartner
            // 
            this.laAnsprechpartner.Location = new System.Drawing.Point(12, 111);
            this.laAnsprechpartner.Name = "laAnsprechpartner";
            this.laAnsprechpartner.Size = new System.Drawing.Size(80, 24);
            this.laAnsprechpartner.TabIndex = 3;
            this.laAnsprechpartner.Text = "Ansprechp.";
            this.laAnsprechpartner.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // laDatum
            // 
            this.laDatum.Location = new System.Drawing.Point(12, 24);
            this.laDatum.Name = "laDatum";
            this.laDatum.Size = new System.Drawing.Size(48, 21);
            this.laDatum.TabIndex = 0;
            this.laDatum.Text = "Datum";
            this.laDatum.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbFirma
            // 
            this.tbFirma.BackColor = System.Drawing.SystemColors.Window;
            this.tbFirma.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirma.Location = new System.Drawing.Point(98, 82);
            this.tbFirma.Name = "tbFirma";
            this.tbFirma.Size = new System.Drawing.Size(357, 21);
            this.tbFirma.TabIndex = 11;
            // 
            // ucLeiharbeiter
            // 
            this.ucLeiharbeiter.Leiharbeiter = null;
            this.ucLeiharbeiter.Location = new System.Drawing.Point(99, 82);
            this.ucLeiharbeiter.Name = "ucLeiharbeiter";
            this.ucLeiharbeiter.Size = new System.Drawing.Size(357, 24);
            this.ucLeiharbeiter.TabIndex = 12;
            this.ucLeiharbeiter.Visible = false;
            // 
            // ucPersonal
            // 
            this.ucPersonal.BewerberAusblenden = false;
            this.ucPersonal.Location = new System.Drawing.Point(99, 82);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Size = new System.Drawing.Size(357, 24);
            this.ucPersonal.TabIndex = 13;
            this.ucPersonal.Visible = false;
            // 
            // tabDokument
            // 
            this.tabDokument.Controls.Add(this.gbAnhänge);
            this.tabDokument.Controls.Add(this.splPostbuch);
            this.tabDokument.Controls.Add(this.gbBriefdokument);
            this.tabDokument.Location = new System.Drawing.Point(4, 24);
            this.tabDokument.Name = "tabDokument";
            this.tabDokument.Size = new System.Drawing.Size(472, 372);
            this.tabDokument.TabIndex = 1;
            this.tabDokument.Text = "Dokument";
            // 
            // gbAnhänge
            // 
            this.gbAnhänge.Controls.Add(this.docControl1);
            this.gbAnhänge.Dock = DockStyle.Fill;
            this.gbAnhänge.Location = new System.Drawing.Point(0, 208);
            this.gbAnhänge.Name = "gbAnhänge";
            this.gbAnhänge.Size = new System.Drawing.Size(472, 164);
            this.gbAnhänge.TabIndex = 3;
            this.gbAnhänge.TabStop = false;
            this.gbAnhänge.Text = "Anhänge";
            // 
            // docControl1
            // 
            this.docControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.docControl1.DocDataTable = null;
            this.docControl1.HalfProtected = false;
            this.docControl1.Location = new System.Drawing.Point(8, 23);
            this.docControl1.Name = "docControl1";
            this.docControl1.Protected = false;
            this.docControl1.Size = new System.Drawing.Size(456, 137);
            this.docControl1.TabIndex = 9;
            // 
            // splPostbuch
            // 
            this.splPostbuch.Dock = DockStyle.Top;
            this.splPostbuch.Location = new System.Drawing.Point(0, 192);
            this.splPostbuch.MinExtra = 50;
            this.splPostbuch.MinSize = 50;
            this.splPostbuch.Name = "splPostbuch";
            this.splPostbuch.Size = new System.Drawing.Size(472, 16);
            this.splPostbuch.TabIndex = 1;
            this.splPostbuch.TabStop = false;
            // 
            // gbBriefdokument
            // 
            this.gbBriefdokument.Controls.Add(this.tbInhalt);
            this.gbBriefdokument.Controls.Add(this.laInhalt);
            this.gbBriefdokument.Controls.Add(this.tbBetreff);
            this.gbBriefdokument.Controls.Add(this.laBetreff);
            this.gbBriefdokument.Controls.Add(this.tbIhrZeichen);
            this.gbBriefdokument.Controls.Add(this.tbUnserZeichen);
            this.gbBriefdokument.Controls.Add(this.laIhrZeichen);
            this.gbBriefdokument.Controls.Add(this.laUnserZeichen);
            this.gbBriefdokument.Dock = DockStyle.Top;
            this.gbBriefdokument.Location = new System.Drawing.Point(0, 0);
            this.gbBriefdokument.Name = "gbBriefdokument";
            this.gbBriefdokument.Size = new System.Drawing.Size(472, 192);
            this.gbBriefdokument.TabIndex = 0;
            this.gbBriefdokument.TabStop = false;
            this.gbBriefdokument.Text = "Dokument";
            // 
            // tbInhalt
            // 
            this.tbInhalt.AcceptsTab = true;
            this.tbInhalt.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)));
            this.tbInhalt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbInhalt.HideSelection = false;
            this.tbInhalt.Location = new System.Drawing.Point(104, 88);
            this.tbInhalt.Name = "tbInhalt";
            this.tbInhalt.Protected = false;
            this.tbInhalt.Size = new System.Drawing.Size(360, 98);
            this.tbInhalt.TabIndex = 7;
            this.tbInhalt.TabStop = false;
            this.tbInhalt.Text = "";
            // 
            // laInhalt
            // 
            this.laInhalt.Location = new System.Drawing.Point(8, 88);
            this.laInhalt.Name = "laInhalt";
            this.laInhalt.Size = new System.Drawing.Size(88, 21);
            this.laInhalt.TabIndex = 6;
            this.laInhalt.Text = "Inhalt";
            this.laInhalt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbBetreff
            // 
            this.tbBetreff.BackColor = System.Drawing.SystemColors.Window;
            this.tbBetreff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetreff.Location = new System.Drawing.Point(104, 56);
            this.tbBetreff.Name = "tbBetreff";
            this.tbBetreff.Size = new System.Drawing.Size(360, 21);
            this.tbBetreff.TabIndex = 5;
            // 
            // laBetreff
            // 
            this.laBetreff.Location = new System.Drawing.Point(8, 56);
            this.laBetreff.Name = "laBetreff";
            this.laBetreff.Size = new System.Drawing.Size(88, 21);
            this.laBetreff.TabIndex = 4;
            this.laBetreff.Text = "Betreff";
            this.laBetreff.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbIhrZeichen
            // 
            this.tbIhrZeichen.BackColor = System.Drawing.SystemColors.Window;
            this.tbIhrZeichen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIhrZeichen.Location = new System.Drawing.Point(344, 24);
            this.tbIhrZeichen.Name = "tbIhrZeichen";
            this.tbIhrZeichen.Size = new System.Drawing.Size(120, 21);
            this.tbIhrZeichen.TabIndex = 3;
            // 
            // tbUnserZeichen
            // 
            this.tbUnserZeichen.BackColor = System.Drawing.SystemColors.Window;
            this.tbUnserZeichen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbUnserZeichen.Location = new System.Drawing.Point(104, 24);
            this.tbUnserZeichen.Name = "tbUnserZeichen";
            this.tbUnserZeichen.Size = new System.Drawing.Size(112, 21);
            this.tbUnserZeichen.TabIndex = 2;
            // 
            // laIhrZeichen
            // 
            this.laIhrZeichen.Location = new System.Drawing.Point(264, 24);
            this.laIhrZeichen.Name = "laIhrZeichen";
            this.laIhrZeichen.Size = new System.Drawing.Size(72, 21);
            this.laIhrZeichen.TabIndex = 1;
            this.laIhrZeichen.Text = "Ihr Zeichen";
            this.laIhrZeichen.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // laUnserZeichen
            // 
            this.laUnserZeichen.Location = new System.Drawing.Point(8, 24);
            this.laUnserZeichen.Name = "laUnserZeichen";
            this.laUnserZeichen.Size = new System.Drawing.Size(88, 21);
            this.laUnserZeichen.TabIndex = 0;
            this.laUnserZeichen.Text = "Unser Zeichen";
            this.laUnserZeichen.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "PostbuchWeiterleit.png");
            this.imageList1.Images.SetKeyName(1, "PostbuchMove.png");
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(376, 376);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // 
            // PostbuchFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(864, 461);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PostbuchFormular";
            this.Text = "Postbuch";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabPost.ResumeLayout(false);
            this.gbPost.ResumeLayout(false);
            this.gbPost.PerformLayout();
            this.tabDokument.ResumeLayout(false);
            this.gbAnhänge.ResumeLayout(false);
            this.gbBriefdokument.ResumeLayout(false);
            this.gbBriefdokument.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion
    }
}
