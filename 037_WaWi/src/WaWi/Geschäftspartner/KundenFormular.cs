/*
 * Provides the customer form on top of the shared business-partner form: it supplies Kunden
 * objects to the base class and fills the Marketing, Konditionen and Faktura tabs only when the
 * user first opens them. Three flags record which tabs are filled; OnMaskenLaden sets them as tabs
 * are filled, OnResetTabPageFlags clears them, and OnSave first fills any tab still unloaded
 * before it copies control values back into the customer. On the Marketing tab, with the contacts
 * box active in edit mode, the new, edit and delete commands go to the contact control instead of
 * the base form. The conditions list view shows supplier-specific conditions plus at most one
 * general row.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using DatabaseLibrary;

using FiBuModul;
using FiBuModul.Base;

using PersonalModul;

using ProjektModul;

using Stammdaten;

using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner.MarketingModul;
using WaWi.Geschäftspartner.TermineControl;
using WaWi.Geschäftspartner.VerkaufsgebieteModul;


using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;


namespace WaWi.Geschäftspartner
{
    public partial class KundenFormular : GeschäftspartnerFormular
    {

        /// <summary>
        /// Set once the Faktura tab's quick-print combo has been taken from the customer, either by
        /// OnMaskenLaden or by OnSave; cleared by OnResetTabPageFlags.
        /// </summary>
        private bool tabFakturaKundenLoaded = false;

        /// <summary>
        /// Set by InitTabMarketing; while false, opening the Marketing tab or saving fills the
        /// marketing controls from the customer first.
        /// </summary>
        private bool tabMarketingLoaded = false;

        /// <summary>
        /// Set only when InitTabKonditionen runs with NurZumSpeichern false, so a save-only fill
        /// leaves it false and the article price control is still loaded when the tab is opened
        /// later.
        /// </summary>
        private bool tabKonditionenLoaded = false;

        /// <summary>
        /// Text shown in the Preisliste column of the condition that has no supplier, both when the
        /// list is rebuilt and when such a row is edited in place.
        /// </summary>
        string alle;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox19;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox53;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox54;
        private WindowsControlLibrary.BaseControls.ZephirLabel label177;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox55;
        private WindowsControlLibrary.BaseControls.ZephirLabel label178;
        private WindowsControlLibrary.BaseControls.ZephirLabel label179;
        private WindowsControlLibrary.BaseControls.ZephirLabel label180;
        private WindowsControlLibrary.BaseControls.ZephirLabel label181;
        private WindowsControlLibrary.BaseControls.ZephirLabel label182;
        private WindowsControlLibrary.BaseControls.ZephirLabel label183;
        private WindowsControlLibrary.BaseControls.ZephirLabel label184;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox56;
        private WindowsControlLibrary.BaseControls.ZephirLabel label185;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox57;
        private WindowsControlLibrary.BaseControls.ZephirLabel label186;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox51;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox52;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox53;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox54;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox55;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.GroupBox groupBox21;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox58;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox59;
        private WindowsControlLibrary.BaseControls.ZephirLabel label187;
        private WindowsControlLibrary.BaseControls.ZephirLabel label188;
        private WindowsControlLibrary.BaseControls.ZephirLabel label189;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox56;
        private WindowsControlLibrary.BaseControls.ZephirLabel label190;
        private WindowsControlLibrary.BaseControls.ZephirLabel label191;
        private WindowsControlLibrary.BaseControls.ZephirLabel label192;
        private WindowsControlLibrary.BaseControls.ZephirLabel label193;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox60;
        private WindowsControlLibrary.BaseControls.ZephirLabel label194;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox61;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox57;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox58;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox59;
        private WindowsControlLibrary.BaseControls.ZephirLabel label195;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox62;
        private WindowsControlLibrary.BaseControls.ZephirLabel label196;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox60;
        private WindowsControlLibrary.BaseControls.ZephirLabel label197;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox61;
        private WindowsControlLibrary.BaseControls.ZephirLabel label198;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox63;
        private WindowsControlLibrary.BaseControls.ZephirLabel label199;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox62;
        private WindowsControlLibrary.BaseControls.ZephirLabel label200;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox64;
        private WindowsControlLibrary.BaseControls.ZephirLabel label201;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox65;
        private WindowsControlLibrary.BaseControls.ZephirLabel label202;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox63;
        private System.Windows.Forms.GroupBox groupBox22;
        private WindowsControlLibrary.BaseControls.ZephirComboBox zephirComboBox3;
        private System.Windows.Forms.GroupBox groupBox23;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox66;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox67;
        private WindowsControlLibrary.BaseControls.ZephirLabel label203;
        private WindowsControlLibrary.BaseControls.ZephirLabel label204;
        private WindowsControlLibrary.BaseControls.ZephirLabel label205;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox64;
        private WindowsControlLibrary.BaseControls.ZephirLabel label206;
        private WindowsControlLibrary.BaseControls.ZephirLabel label207;
        private WindowsControlLibrary.BaseControls.ZephirLabel label208;
        private WindowsControlLibrary.BaseControls.ZephirLabel label209;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox68;
        private WindowsControlLibrary.BaseControls.ZephirLabel label210;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox69;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox65;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox66;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox67;
        private WindowsControlLibrary.BaseControls.ZephirLabel label211;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox70;
        private WindowsControlLibrary.BaseControls.ZephirLabel label212;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox68;
        private WindowsControlLibrary.BaseControls.ZephirLabel label213;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox69;
        private WindowsControlLibrary.BaseControls.ZephirLabel label214;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox71;
        private WindowsControlLibrary.BaseControls.ZephirLabel label215;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox70;
        private WindowsControlLibrary.BaseControls.ZephirLabel label216;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox72;
        private WindowsControlLibrary.BaseControls.ZephirLabel label217;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox73;
        private WindowsControlLibrary.BaseControls.ZephirLabel label218;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox71;
        private WindowsControlLibrary.BaseControls.ZephirLabel label219;
        private System.Windows.Forms.GroupBox groupBox18;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox47;
        private WindowsControlLibrary.BaseControls.ZephirLabel label168;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox48;
        private WindowsControlLibrary.BaseControls.ZephirLabel label169;
        private WindowsControlLibrary.BaseControls.ZephirLabel label170;
        private WindowsControlLibrary.BaseControls.ZephirLabel label171;
        private WindowsControlLibrary.BaseControls.ZephirLabel label172;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox49;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox50;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox51;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox52;
        private WindowsControlLibrary.BaseControls.ZephirLabel label173;
        private WindowsControlLibrary.BaseControls.ZephirLabel label174;
        private WindowsControlLibrary.BaseControls.ZephirLabel label175;
        private WindowsControlLibrary.BaseControls.ZephirLabel label176;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox48;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox49;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox50;
        private System.Windows.Forms.GroupBox groupBox11;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox27;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox29;
        private WindowsControlLibrary.BaseControls.ZephirLabel label33;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox30;
        private WindowsControlLibrary.BaseControls.ZephirLabel label44;
        private WindowsControlLibrary.BaseControls.ZephirLabel label128;
        private WindowsControlLibrary.BaseControls.ZephirLabel label129;
        private WindowsControlLibrary.BaseControls.ZephirLabel label130;
        private WindowsControlLibrary.BaseControls.ZephirLabel label131;
        private WindowsControlLibrary.BaseControls.ZephirLabel label132;
        private WindowsControlLibrary.BaseControls.ZephirLabel label133;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox31;
        private WindowsControlLibrary.BaseControls.ZephirLabel label134;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox32;
        private WindowsControlLibrary.BaseControls.ZephirLabel label135;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox26;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox27;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox28;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox29;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox30;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its selected index is the customer's price-list number, both when loaded from and when
        /// written back to the customer.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobPreisliste;
        private System.Windows.Forms.GroupBox gbPLZuordnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label53;
        private System.Windows.Forms.Panel paMarketing;
        private System.Windows.Forms.Panel paVertreterKategorien;
        private WindowsControlLibrary.FocusableGroupBox fgbVertreter;
        private WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige ucVertreter;
        private System.Windows.Forms.Panel paKategorien;
        private WindowsControlLibrary.FocusableGroupBox fgbKategorien;
        private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucKategorienListenAnzeige;
        private WindowsControlLibrary.FocusableGroupBox fgbVerkaufsgebiete;
        private WaWi.Geschäftspartner.VerkaufsgebieteModul.VerkaufsgebietPicker ucVerkaufsgebiet;
        private System.Windows.Forms.Panel paTerminKontakt;
        private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
        private WaWi.Geschäftspartner.MarketingModul.KontaktControl ucKontaktControl1;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splKontakteUndTermine;
        private WindowsControlLibrary.FocusableGroupBox fgbTermine;
        private WaWi.Geschäftspartner.TermineControl.TermineControl ucTermine;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splMarketingUndTermine;
        private System.Windows.Forms.GroupBox groupBox06;
        protected WindowsControlLibrary.BaseControls.ZephirComboBox cobABC;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPreiseNichtAbspeichern;
        protected System.Windows.Forms.TabPage tabPageMarketing;
        private WindowsControlLibrary.FocusableGroupBox gbKundenSpezPreise;
        private WaWi.Artikel.Rabatte.Ansichten.VerkaufKundenArtikelpreiseControl ucVerkaufKundenArtikelpreiseControl;
        private System.Windows.Forms.Panel pnlKonditionen;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSchnelldruck;
        private WindowsControlLibrary.BaseControls.ZephirLabel lSchnelldruck;
        protected WindowsControlLibrary.SpecialControls.EditableComboBox cobAngebotsfrist1;
        protected WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        protected WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        protected WindowsControlLibrary.SpecialControls.EditableComboBox cobLieferzeit1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobAuftragsbestätigungsfrist1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcKonditionen;
        private System.Windows.Forms.TabPage tpKonditionAllgemein;
        private System.Windows.Forms.TabPage tpKonditionZuordnung;
        /// <summary>
        /// Rows carry their KundenKondition in Tag; the edit handler finds rows to refresh by
        /// comparing that condition's ID.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.EditableListView elvKonditionen;
        private System.Windows.Forms.ColumnHeader chGeschäftspartner;
        private System.Windows.Forms.ColumnHeader chEKRabatt;
        private System.Windows.Forms.ColumnHeader chVKRabatt;
        private System.Windows.Forms.ColumnHeader chPreisliste;
        private System.Windows.Forms.ColumnHeader chDatum;

        /// <summary>
        /// Casts the base form's selected partner, so it only works while the form holds a Kunden,
        /// which the factory overrides below ensure for partners this form creates or loads.
        /// </summary>
        public Kunden AusgewählterKunde { get { return (Kunden)AusgewählterGeschäftspartner; } }

        /// <summary>
        /// Parameterless form, chained to the four-argument constructor with no search mode and an
        /// empty number.
        /// </summary>
        public KundenFormular()
            : this(false, "", 0, true)
        {

        }

        /// <summary>
        /// Chains to the four-argument constructor with the given search flag and number, passing 0
        /// and true for the remaining arguments.
        /// </summary>
        public KundenFormular(bool Suche, string Nummer)
            : this(Suche, Nummer, 0, true)
        {
        }

        /// <summary>
        /// Rebuilds the conditions list from kunde.Kundenkonditionen. Each condition with a
        /// supplier becomes a row with the supplier name, formatted EK and VK discounts, the
        /// price-list name looked up by its index, and the expiry date. A condition without a
        /// supplier is held back as the general row; since the variable is reassigned, only the
        /// last such condition in the collection is shown. Example: conditions A (supplier X), B
        /// (none), C (none) give one row for A and a green row for C.
        /// </summary>
        private void AktualisierenKonditionen()
        {
            // BeginUpdate and EndUpdate bracket the clear, the adds, the sort and the insert so
            // the control redraws once at the end.
            elvKonditionen.BeginUpdate();
            elvKonditionen.Empty();
            ListViewItem alleListItem = null;
            foreach (var kondition in kunde.Kundenkonditionen)
            {
                ListViewItem listItem;
                if (kondition.Lieferant != null)
                {
                    // Sized to the column count so every SubItems index used below exists.
                    listItem = new ListViewItem(new string[elvKonditionen.Columns.Count]);
                    listItem.SubItems[chGeschäftspartner.Index].Text = kondition.Lieferant.FirmBez1;
                    listItem.SubItems[chEKRabatt.Index].Text = Format.NKSMinAnzeige(kondition.EKRabatt);
                    listItem.SubItems[chVKRabatt.Index].Text = Format.NKSMinAnzeige(kondition.VKRabatt);
                    // Kondition.Preisliste is used as an index into the store's price lists, the
                    // same numbering the Preisliste combo uses.
                    listItem.SubItems[chPreisliste.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[kondition.Preisliste];
                    listItem.SubItems[chDatum.Index].Text = kondition.Ablaufdatum == null ? "" : kondition.Ablaufdatum.Date.ToShortDateString();
                    listItem.Tag = kondition;
                    elvKonditionen.Items.Add(listItem);
                }
                else
                {
                    // Not added inside the loop; it is inserted after sorting so the sort does not
                    // move it.
                    alleListItem = new ListViewItem(new string[elvKonditionen.Columns.Count]);
                    alleListItem.SubItems[chGeschäftspartner.Index].Text = "";
                    alleListItem.SubItems[chEKRabatt.Index].Text = Format.NKSMinAnzeige(kondition.EKRabatt);
                    alleListItem.SubItems[chVKRabatt.Index].Text = Format.NKSMinAnzeige(kondition.VKRabatt);
                    alleListItem.SubItems[chPreisliste.Index].Text = alle;
                    alleListItem.SubItems[chDatum.Index].Text = kondition.Ablaufdatum == null ? "" : kondition.Ablaufdatum.Date.ToShortDateString();
                    alleListItem.Tag = kondition;
                    // Green marks the general condition; the edit handler keeps that colour rule
                    // when it refreshes a row.
                    alleListItem.ForeColor = Color.Green;
                }
            }

            // Re-applies the user's current column sort to the rebuilt rows.
            if (elvKonditionen.Sorting != System.Windows.Forms.SortOrder.None)
                elvKonditionen.SortBy(elvKonditionen.SortColumn, elvKonditionen.SortierungAufsteigend);

            if (alleListItem != null)
            {
                // The general row goes in at position 0 when the list view is Protected and at
                // position 1 otherwise, after the sort has run.
                elvKonditionen.Items.Insert(elvKonditionen.Protected ? 0 : 1, alleListItem);
            }
            elvKonditionen.EndUpdate();
        }

        /// <summary>
        /// Requires write permission; otherwise does nothing. With the contacts box active, the
        /// form in edit mode and the Marketing tab shown, only the selected contact is opened for
        /// editing; in every other case the base form enters edit mode.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Schreibzugriff))
                return;

            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageMarketing)
                ucKontaktControl1.EditKontakt(true);
            else
                base.Bearbeiten();
        }

        /// <summary>
        /// Restores the search panel's three filters from the current user's stored settings, keyed
        /// by this form's type, with defaults of customers on, prospects on and archive off.
        /// </summary>
        private void CheckBoxen()
        {
            // Loading stays set while the three filter values are assigned and is cleared after
            // the last one.
            ucSuchPanel.Loading = true;

            ucSuchPanel.CBKunden = User.Current.GetBoolValue(this.GetType(), "cbKunden", true);
            ucSuchPanel.CBInteressenten = User.Current.GetBoolValue(this.GetType(), "cbInteressent", true);
            ucSuchPanel.ArchivEinbeziehen = User.Current.GetBoolValue(this.GetType(), "cbArchiv", false);

            ucSuchPanel.Loading = false;
        }

        /// <summary>
        /// Factory the base form calls for a new record, so new partners created here are Kunden
        /// and AusgewählterKunde's cast holds.
        /// </summary>
        protected override Geschäftspartner GeschäftspartnerErzeugen()
        {
            return new Kunden();
        }

        /// <summary>
        /// Factory the base form calls to load a record by ID, returning it as a Kunden.
        /// </summary>
        protected override Geschäftspartner GeschäftspartnerLaden(int ID)
        {
            return new Kunden(ID);
        }

        /// <summary>
        /// Fills the Konditionen tab from the customer. With NurZumSpeichern true, which OnSave
        /// passes, it fills only the controls OnSave reads back (price list, no-prices checkbox,
        /// the three period fields) and the conditions list, skipping the article price control and
        /// leaving tabKonditionenLoaded false.
        /// </summary>
        private void InitTabKonditionen(bool NurZumSpeichern)
        {
            // the store's price lists, whose index the customer holds (as the document form fills its combo)
            if (cobPreisliste.Items.Count == 0)
                cobPreisliste.Items.AddRange(LagerEinrichtung.GetEinrichtung().Preislisten);
            // Selects the customer's stored index; this relies on the combo having been filled
            // just above.
            cobPreisliste.SelectedIndex = kunde.Preisliste;
            cbPreiseNichtAbspeichern.Checked = kunde.KeinePreiseSpeichern;

            if (!NurZumSpeichern)
            {
                MaskenLadenKonditionen();
                tabKonditionenLoaded = true;
            }

            // The period texts are shown in upper case, matching what the Leave handlers do after
            // validation.
            cobAngebotsfrist1.Text = kunde.Angebotsfrist.ToUpper();
            cobLieferzeit1.Text = kunde.Lieferzeit.ToUpper();
            cobAuftragsbestätigungsfrist1.Text = kunde.Auftragsbestätigungsfrist.ToUpper();

            // Runs in both modes, so the conditions list is rebuilt on every call.
            AktualisierenKonditionen();
        }

        /// <summary>
        /// Pushes the customer's categories, sales area, representative ID, ABC class and the
        /// contact and appointment controls' participant into the Marketing tab, then marks it
        /// loaded. The appointments control gets an Ansprechpartner ID only when one is selected;
        /// otherwise its previous value is left as it was.
        /// </summary>
        private void InitTabMarketing()
        {
            ucKategorienListenAnzeige.KategorienListe = kunde.KategorienListe;
            ucVerkaufsgebiet.VerkaufsgebietID = kunde.VerkaufsGebietID;
            ucVertreter.FremdID = kunde.ID;
            ucKontaktControl1.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
            ucKontaktControl1.TeilnehmerID = kunde.ID;
            ucTermine.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
            ucTermine.TeilnehmerID = kunde.ID;
            if (AusgewählterAnsprechpartner != null)
                ucTermine.AnsprechpartnerID = AusgewählterAnsprechpartner.ID;
            cobABC.Text = kunde.ABC;
            tabMarketingLoaded = true;
        }

        /// <summary>
        /// Requires delete permission. Under the same Marketing/contacts/edit-mode condition as
        /// Bearbeiten only the selected contact is deleted; otherwise the base form deletes.
        /// </summary>
        protected override void Löschen()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Löschen))
                return;
            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageMarketing)
                ucKontaktControl1.DeleteKontakt();
            else
                base.Löschen();
        }

        /// <summary>
        /// Gives the customer-specific article price control the current customer; called only when
        /// the Konditionen tab is really opened, not for a save-only fill.
        /// </summary>
        private void MaskenLadenKonditionen()
        {
            ucVerkaufKundenArtikelpreiseControl.Kunde = AusgewählterKunde;
        }

        /// <summary>
        /// Requires permission to create. On the Marketing tab with contacts active in edit mode, a
        /// new contact is started, pre-filled with the selected Ansprechpartner if there is one;
        /// otherwise the base form creates a new record.
        /// </summary>
        protected override void Neu()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Neu))
                return;

            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageMarketing)
            {
                if (AusgewählterAnsprechpartner != null)
                    ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
                ucKontaktControl1.NeuerKontakt();
            }
            else
                base.Neu();

            // Runs after either path, so the mandate button is disabled whenever a new entry is
            // started.
            buMandat.Enabled = false;
        }
        
        /// <summary>
        /// Called when the form's fields are loaded; needs read permission. It selects the
        /// payment-experience entry and then fills only the tab that is currently shown, and only
        /// if its flag says it is not yet loaded.
        /// </summary>
        protected override void OnMaskenLaden()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Lesen))
                return;

            // Guards against a missing customer or missing Bonitaet before reading the
            // payment-experience ID.
            if (kunde != null && kunde.Bonitaet != null)
                cobZahlungserf.SetSelectedValueDBKey(kunde.Bonitaet.ZahlungsErfahrungsID);

            if (tcFormular.SelectedTab == tabPageMarketing && !tabMarketingLoaded)
            {
                InitTabMarketing();
                // After the marketing controls are filled, focus is put back on the search panel's
                // active list view.
                ucSuchPanel.ActiveListView.Focus();
            }
            if (tcFormular.SelectedTab == tabPageKonditionen && !tabKonditionenLoaded)
            {
                InitTabKonditionen(false);
            }
            // Unlike the other tabs this has no loaded flag: mandate data is set again each time
            // the Faktura tab is loaded while the customer is in edit mode.
            if (tcFormular.SelectedTab == tabPageFaktura && kunde.Editiermodus)
            {
                Mandatsdatensetzen();
            }
            // The quick-print combo is taken from the customer only once per record.
            if (tcFormular.SelectedTab == tabPageFaktura && !tabFakturaKundenLoaded)
            {
                cobSchnelldruck.SelectedItem = kunde.Rechnungsschnelldruckart;
                tabFakturaKundenLoaded = true;
            }
        }

        /// <summary>
        /// Clears all three tab flags, so the next OnMaskenLaden fills whichever tab is shown.
        /// </summary>
        protected override void OnResetTabPageFlags()
        {
            tabMarketingLoaded = false;
            tabKonditionenLoaded = false;
            tabFakturaKundenLoaded = false;            
        }

        /// <summary>
        /// Needs write permission. Any tab never opened is filled first, so the controls copied
        /// back below hold the customer's own values and not empty defaults. Example: a user edits
        /// only the address and saves; InitTabKonditionen(true) puts the stored price list into the
        /// combo, so Preisliste is written back unchanged.
        /// </summary>
        protected override void OnSave()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Schreibzugriff))
                return;

            if (!tabKonditionenLoaded)
            {
                InitTabKonditionen(true);
            }
            if (!tabMarketingLoaded)
            {
                InitTabMarketing();                
            }
            if (!tabFakturaKundenLoaded)
            {
                cobSchnelldruck.SelectedItem = kunde.Rechnungsschnelldruckart;
                tabFakturaKundenLoaded = true;
            }

            // The period fields are stored as typed; they are upper-cased only by the Leave
            // handlers and when loaded.
            kunde.Angebotsfrist = cobAngebotsfrist1.Text;
            kunde.Lieferzeit = cobLieferzeit1.Text;
            kunde.Auftragsbestätigungsfrist = cobAuftragsbestätigungsfrist1.Text;
            kunde.Preisliste = cobPreisliste.SelectedIndex;
            kunde.KeinePreiseSpeichern = cbPreiseNichtAbspeichern.Checked;
            kunde.VerkaufsGebietID = ucVerkaufsgebiet.VerkaufsgebietID;
            kunde.Bonitaet.Zahlungserf = CobZahlungserfahrung.Text;
            kunde.ABC = cobABC.Text;
            // The combo's selected index is passed as the ID to look up the quick-print type.
            kunde.Rechnungsschnelldruckart = RechnungsSchnelldruck.GetByID(cobSchnelldruck.SelectedIndex);
        }

        /// <summary>
        /// Adds nothing to the base behaviour; discarding is left to the base form.
        /// </summary>
        protected override void Verwerfen()
        {
            base.Verwerfen();
        }

        /// <summary>
        /// Validates the offer period when the field loses focus. IntCharToDays returns -1 for text
        /// it rejects; the message lists the forms accepted (plain days, T, W or M with their
        /// ranges). On failure focus is sent back to the field and the text is left unchanged.
        /// </summary>
        private void cobAngebotsfrist_Leave(object sender, EventArgs e)
        {
            var intWerteDerAngebotsFrist = Geschäftspartner.IntCharToDays(cobAngebotsfrist1.Text);
            if (intWerteDerAngebotsFrist == -1)
            {
                MessageBox.Show(this, Sprachtools.Translate("Wert muss zwischen 0 und 999 \nzwischen 0T und 999T \nzwischen 0W und 156W \nzwischen 0M und 36M liegen"));
                cobAngebotsfrist1.Focus();
                return;
            }
            // Reached only for valid input, so a valid entry such as 2w is shown as 2W.
            cobAngebotsfrist1.Text = cobAngebotsfrist1.Text.ToUpper();
        }

        /// <summary>
        /// Same check as for the offer period, applied to the delivery time: -1 from IntCharToDays
        /// shows the range message and refocuses the field; valid text is upper-cased.
        /// </summary>
        private void cobLieferzeit_Leave(object sender, EventArgs e)
        {
            var intWertDerLieferZeit = Geschäftspartner.IntCharToDays(cobLieferzeit1.Text);
            if (intWertDerLieferZeit == -1)
            {
                MessageBox.Show(this, Sprachtools.Translate("Wert muss zwischen 0 und 999 \nzwischen 0T und 999T \nzwischen 0W und 156W \nzwischen 0M und 36M liegen"));
                cobLieferzeit1.Focus();
                return;
            }
            cobLieferzeit1.Text = cobLieferzeit1.Text.ToUpper();
        }

        /// <summary>
        /// A change of payment method recomputes the mandate data.
        /// </summary>
        private void cobZahlart_SelectedIndexChanged(object sender, EventArgs e)
        {
            Mandatsdatensetzen();
        }

        /// <summary>
        /// Edits the selected condition in a dialog. The guard returns only when the form is
        /// neither in edit mode nor has edit permission. On OK with a result, every condition in
        /// the customer's collection whose ID matches the edited one takes the dialog's values,
        /// then matching rows are refreshed in place instead of rebuilding the list, so their sort
        /// position stays.
        /// </summary>
        private void elvKonditionen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            // The selected item's Tag is read before the dialog opens; its ID is the key used to
            // find both the data and the rows to update.
            var alteKondition = ((KundenKondition)elvKonditionen.SelectedItems[0].Tag);
            using (KonditionenDialog kd = new KonditionenDialog((KundenKondition)elvKonditionen.SelectedItems[0].Tag, false, kunde))
            {
                if (DialogResult.OK == kd.ShowDialog(this) && kd.Kondition != null)
                {
                    foreach (var kondition in kunde.Kundenkonditionen)
                    {
                        if (kondition.ID == alteKondition.ID)
                        {
                            kondition.EKRabatt = kd.Kondition.EKRabatt;
                            kondition.VKRabatt = kd.Kondition.VKRabatt;
                            kondition.Preisliste = kd.Kondition.Preisliste;
                            kondition.Ablaufdatum = kd.Kondition.Ablaufdatum;

                            // Customer and supplier are copied too, so a condition can switch
                            // between supplier-specific and general.
                            kondition.Kunde = kd.Kondition.Kunde;
                            kondition.Lieferant = kd.Kondition.Lieferant;
                        }
                    }
                    foreach (ListViewItem item in elvKonditionen.Items)
                    {
                        if (item.Tag != null && ((KundenKondition)item.Tag).ID == alteKondition.ID)
                        {
                            // A condition without a supplier gets an empty partner cell and the
                            // general price-list text, as AktualisierenKonditionen shows it.
                            item.SubItems[chGeschäftspartner.Index].Text = kd.Kondition.Lieferant == null ? "" : kd.Kondition.Lieferant.FirmBez1;
                            item.SubItems[chEKRabatt.Index].Text = Format.NKSMinAnzeige(kd.Kondition.EKRabatt);
                            item.SubItems[chVKRabatt.Index].Text = Format.NKSMinAnzeige(kd.Kondition.VKRabatt);
                            item.SubItems[chPreisliste.Index].Text = kd.Kondition.Lieferant == null ? alle : LagerEinrichtung.GetEinrichtung().Preislisten[kd.Kondition.Preisliste];
                            item.SubItems[chDatum.Index].Text = kd.Kondition.Ablaufdatum == null ? "" : kd.Kondition.Ablaufdatum.Date.ToShortDateString();
                            // The colour follows the partner cell: empty means general and green,
                            // otherwise black, so a row that gains or loses a supplier changes
                            // colour.
                            if (string.IsNullOrEmpty(item.SubItems[chGeschäftspartner.Index].Text))
                                item.ForeColor = Color.Green;
                            else
                                item.ForeColor = Color.Black;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Adds a condition through the same dialog opened with no condition, under the same guard
        /// as editing. On OK with a result, the new condition is appended to the customer's
        /// collection and the whole list is rebuilt, so it is sorted and, if it has no supplier,
        /// becomes the general row.
        /// </summary>
        private void elvKonditionen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            using (KonditionenDialog kd = new KonditionenDialog(null, false, kunde))
            {
                if (DialogResult.OK == kd.ShowDialog(this) && kd.Kondition != null)
                {
                    kunde.Kundenkonditionen.Add(kd.Kondition);
                    AktualisierenKonditionen();
                }
            }
            
        }
    }
}
