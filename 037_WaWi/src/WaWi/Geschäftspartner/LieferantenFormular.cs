/*
 * Extends the shared business-partner form with the parts specific to suppliers and manufacturers:
 * the supplier/manufacturer type checkboxes, a conditions tab and a contacts tab. The contacts and
 * conditions tabs are filled lazily by OnMaskenLaden only when they are the selected tab, and the
 * two loaded flags stop them being filled twice until OnResetTabPageFlags clears them. OnSave
 * copies the controls back into the shared partner object `kunde`, first filling any tab not yet
 * loaded so its controls hold the partner's own values before they are written back. Edit, delete
 * and new commands are redirected to the contact control while the contacts tab is active in
 * editing mode. The archival of catalog and master articles on save is driven by the two integer
 * fields.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Design;

using DatabaseLibrary;
using FiBuModul.Base;
using Stammdaten;
using Logistik;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Geschäftspartner
{
    public partial class LieferantenFormular : GeschäftspartnerFormular
    {
        /// <summary>
        /// Set by InitTabKontakte and cleared by OnResetTabPageFlags, so the contacts tab is filled
        /// from the partner once per loaded record.
        /// </summary>
        bool tabKontakteLoaded;
        /// <summary>
        /// Set by InitTabKonditionen, but only once a supplier is selected, and cleared by
        /// OnResetTabPageFlags; OnSave also reads it to decide whether the conditions controls hold
        /// real values.
        /// </summary>
        bool tabKonditionenLoaded;

        /// <summary>
        /// Read only by OnSave: 0 leaves the supplier's catalog articles untouched, 1 archives them
        /// and any other value un-archives them.
        /// </summary>
        int beimSpeichernAuchLieferantenartikelstammArchivieren;
        /// <summary>
        /// Read only by OnSave, and only when the field above is non-zero: the master articles
        /// linked to the catalog articles are given the same archive status only when this is
        /// exactly 1.
        /// </summary>
        int beimSpeichernAuchStammartikelArchivieren;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox11;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox27;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox28;
        private WindowsControlLibrary.BaseControls.ZephirLabel label33;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox29;
        private WindowsControlLibrary.BaseControls.ZephirLabel label43;
        private WindowsControlLibrary.BaseControls.ZephirLabel label44;
        private WindowsControlLibrary.BaseControls.ZephirLabel label127;
        private WindowsControlLibrary.BaseControls.ZephirLabel label128;
        private WindowsControlLibrary.BaseControls.ZephirLabel label129;
        private WindowsControlLibrary.BaseControls.ZephirLabel label130;
        private WindowsControlLibrary.BaseControls.ZephirLabel label131;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox30;
        private WindowsControlLibrary.BaseControls.ZephirLabel label132;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox31;
        private WindowsControlLibrary.BaseControls.ZephirLabel label133;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox26;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox27;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox28;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox29;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox30;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.GroupBox groupBox13;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox32;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox33;
        private WindowsControlLibrary.BaseControls.ZephirLabel label134;
        private WindowsControlLibrary.BaseControls.ZephirLabel label135;
        private WindowsControlLibrary.BaseControls.ZephirLabel label136;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox31;
        private WindowsControlLibrary.BaseControls.ZephirLabel label137;
        private WindowsControlLibrary.BaseControls.ZephirLabel label138;
        private WindowsControlLibrary.BaseControls.ZephirLabel label139;
        private WindowsControlLibrary.BaseControls.ZephirLabel label140;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox34;
        private WindowsControlLibrary.BaseControls.ZephirLabel label141;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox35;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox32;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox33;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox34;
        private WindowsControlLibrary.BaseControls.ZephirLabel label142;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox36;
        private WindowsControlLibrary.BaseControls.ZephirLabel label143;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox35;
        private WindowsControlLibrary.BaseControls.ZephirLabel label144;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox36;
        private WindowsControlLibrary.BaseControls.ZephirLabel label145;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox37;
        private WindowsControlLibrary.BaseControls.ZephirLabel label146;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox37;
        private WindowsControlLibrary.BaseControls.ZephirLabel label147;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox38;
        private WindowsControlLibrary.BaseControls.ZephirLabel label148;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox39;
        private WindowsControlLibrary.BaseControls.ZephirLabel label149;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox38;
        private System.Windows.Forms.GroupBox groupBox16;
        private WindowsControlLibrary.BaseControls.ZephirComboBox zephirComboBox2;
        private System.Windows.Forms.GroupBox groupBox17;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox40;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox41;
        private WindowsControlLibrary.BaseControls.ZephirLabel label150;
        private WindowsControlLibrary.BaseControls.ZephirLabel label151;
        private WindowsControlLibrary.BaseControls.ZephirLabel label152;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox39;
        private WindowsControlLibrary.BaseControls.ZephirLabel label154;
        private WindowsControlLibrary.BaseControls.ZephirLabel label155;
        private WindowsControlLibrary.BaseControls.ZephirLabel label156;
        private WindowsControlLibrary.BaseControls.ZephirLabel label157;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox42;
        private WindowsControlLibrary.BaseControls.ZephirLabel label158;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox43;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox40;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox41;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox42;
        private WindowsControlLibrary.BaseControls.ZephirLabel label159;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox44;
        private WindowsControlLibrary.BaseControls.ZephirLabel label160;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox43;
        private WindowsControlLibrary.BaseControls.ZephirLabel label161;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox44;
        private WindowsControlLibrary.BaseControls.ZephirLabel label162;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox45;
        private WindowsControlLibrary.BaseControls.ZephirLabel label163;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox45;
        private WindowsControlLibrary.BaseControls.ZephirLabel label164;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox46;
        private WindowsControlLibrary.BaseControls.ZephirLabel label165;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox47;
        private WindowsControlLibrary.BaseControls.ZephirLabel label166;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox46;
        private WindowsControlLibrary.BaseControls.ZephirLabel label167;
        private System.Windows.Forms.GroupBox groupBox18;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox48;
        private WindowsControlLibrary.BaseControls.ZephirLabel label168;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox49;
        private WindowsControlLibrary.BaseControls.ZephirLabel label169;
        private WindowsControlLibrary.BaseControls.ZephirLabel label170;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox50;
        private System.Windows.Forms.GroupBox groupBox19;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox51;
        private WindowsControlLibrary.BaseControls.ZephirLabel label171;
        private WindowsControlLibrary.BaseControls.ZephirLabel label172;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox52;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox53;
        private WindowsControlLibrary.BaseControls.ZephirLabel label173;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox54;
        private WindowsControlLibrary.BaseControls.ZephirLabel label174;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox55;
        private WindowsControlLibrary.BaseControls.ZephirLabel label175;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox56;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox57;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox58;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox59;
        private WindowsControlLibrary.BaseControls.ZephirLabel label176;
        private WindowsControlLibrary.BaseControls.ZephirLabel label177;
        private WindowsControlLibrary.BaseControls.ZephirLabel label178;
        private WindowsControlLibrary.BaseControls.ZephirLabel label179;
        private System.Windows.Forms.GroupBox groupBox20;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox60;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox61;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox62;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox63;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox64;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox65;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox66;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox67;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox68;
        private WindowsControlLibrary.BaseControls.ZephirLabel label180;
        private WindowsControlLibrary.BaseControls.ZephirLabel label181;
        private WindowsControlLibrary.BaseControls.ZephirLabel label182;
        private WindowsControlLibrary.BaseControls.ZephirLabel label183;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox69;
        private WindowsControlLibrary.BaseControls.ZephirLabel label184;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLieferant;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbHersteller;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label42;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label48;
        private WindowsControlLibrary.BaseControls.ZephirLabel label49;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox4;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label50;
        private WindowsControlLibrary.BaseControls.ZephirLabel label51;
        private WindowsControlLibrary.BaseControls.ZephirLabel label52;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox1;
        private System.Windows.Forms.TabPage tabPageKontakte;
        private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
        private WaWi.Geschäftspartner.MarketingModul.KontaktControl ucKontaktControl1;
        private System.Windows.Forms.Panel panel1;
        private WindowsControlLibrary.FocusableGroupBox fgbTermine;
        private WaWi.Geschäftspartner.TermineControl.TermineControl ucTermine;
        private WindowsControlLibrary.FocusableGroupBox fgbKategorien;
        private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucKategorienListenAnzeige;
        private System.Windows.Forms.GroupBox groupBox06;
        private WindowsControlLibrary.BaseControls.ZephirLabel label29;
        protected WindowsControlLibrary.BaseControls.ZephirComboBox cobABC;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splTermineUndKontakte;
        private System.Windows.Forms.GroupBox groupBox8;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPreiseNichtAbspeichern;
        protected WindowsControlLibrary.SpecialControls.EditableComboBox cobAngebotsfrist1;
        protected WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        protected WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        protected WindowsControlLibrary.SpecialControls.EditableComboBox cobLieferzeit1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobAuftragsbestätigungsfrist1;
        private WaWi.Belege.BaseGUI.EinkaufKonditionenPanel ucEinkaufKonditionenPanel;
        protected WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcKonditionen;
        private System.Windows.Forms.TabPage tpKonditionAllgemein;
        private System.Windows.Forms.TabPage tpKonditionZuordnung;
        private WindowsControlLibrary.SpecialControls.EditableListView elvKonditionen;
        private System.Windows.Forms.ColumnHeader chGeschäftspartner;
        private System.Windows.Forms.ColumnHeader chEKRabatt;
        private System.Windows.Forms.ColumnHeader chVKRabatt;
        private System.Windows.Forms.ColumnHeader chPreisliste;
        private System.Windows.Forms.ColumnHeader chDatum;

        /// <summary>
        /// Parameterless constructor for the forms designer.
        /// </summary>
        public LieferantenFormular()
        {
            // Throws whenever a user is logged in, so at runtime the form must be built through
            // one of the typed constructors.
            if (User.Current != null)
                throw new InvalidOperationException(Sprachtools.Translate("Designmode only"));

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// Builds the form for the given type without search mode and gives the contact-person list
        /// view its own name.
        /// </summary>
        public LieferantenFormular(FiBuModul.Base.LieferantenTyp Typ, string AnsprechpartnerListViewName)
             : this(Typ, false, "")
        {
            //Bei Namensgleichheit der ListViews in unterschiedlichen Formularen müssen...
            ucSuchPanel.lvAnsp.Name = AnsprechpartnerListViewName;
            // The settings are reset before the columns are rebuilt, so the columns are read again
            // under the new name and not reused from the name the list had before.
            ucSuchPanel.lvAnsp.ResetUserSettingsLoaded();
            ucSuchPanel.lvAnsp.SetListViewColumns();
        }

        /// <summary>
        /// Same as the constructor above, but the contact-person list keeps its default name.
        /// </summary>
        public LieferantenFormular(FiBuModul.Base.LieferantenTyp Typ)
             : this(Typ, false, "")
        {
        }

        /// <summary>
        /// Chains to the four-argument constructor, passing 0 as its last argument.
        /// </summary>
        public LieferantenFormular(FiBuModul.Base.LieferantenTyp LieferantenTyp, bool Suche, string Nummer)
            : this(LieferantenTyp, Suche, Nummer, 0)
        {
        }


        /// <summary>
        /// Archive filter for catalog articles, loaded from the user settings in CheckBoxen and
        /// handed to the purchase-conditions panel; KeinKundeAusgewählt keeps it across a reset of
        /// the selection.
        /// </summary>
        CheckState checkState = CheckState.Indeterminate;

        /// <summary>
        /// Null when no partner is selected or the selected partner is not a Lieferant, which
        /// InitTabKonditionen checks before loading.
        /// </summary>
        public Lieferant AusgewählterLieferant
        {
            get { return AusgewählterGeschäftspartner as Lieferant; }
        }

        /// <summary>
        /// Text placed in the price-list column of the general conditions row, in place of a single
        /// price list.
        /// </summary>
        string alle;

        /// <summary>
        /// Rebuilds the conditions list from the partner's conditions, inside BeginUpdate/EndUpdate
        /// so the list is redrawn once at the end.
        /// </summary>
        private void AktualisierenKonditionen()
        {
            elvKonditionen.BeginUpdate();
            elvKonditionen.Empty();

            // Holds the general row, the condition with no partner; if several such conditions
            // exist, each one replaces the previous and only the last is shown.
            ListViewItem lviAllgemeineKonditionen = null;

            // A condition tied to a partner becomes one row, with the partner name, EK and VK
            // discounts, price list name and expiry date.
            foreach (KundenKondition klk in kunde.Kundenkonditionen)
            {
                if (klk.Kunde != null)
                {
                    // The item is created with one empty text per column, so every SubItems index
                    // taken from a column header below exists.
                    ListViewItem lvi = new ListViewItem(new string[elvKonditionen.Columns.Count]);
                    lvi.SubItems[chGeschäftspartner.Index].Text = klk.Kunde.FirmBez1;
                    lvi.SubItems[chEKRabatt.Index].Text = Format.NKSMinAnzeige(klk.EKRabatt);
                    lvi.SubItems[chVKRabatt.Index].Text = Format.NKSMinAnzeige(klk.VKRabatt);
                    // The price list number of the condition is used as an index into the price
                    // lists of the store setup to get the name shown.
                    lvi.SubItems[chPreisliste.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[klk.Preisliste];
                    lvi.SubItems[chDatum.Index].Text = klk.Ablaufdatum != null ? klk.Ablaufdatum.Date.ToShortDateString() : "";
                    // The condition object is kept in the Tag, so other code can get it back from
                    // a selected row.
                    lvi.Tag = klk;
                    elvKonditionen.Items.Add(lvi);
                }
                else
                {
                    // A condition without a partner is not added yet; it is held back and inserted
                    // after sorting.
                    lviAllgemeineKonditionen = new ListViewItem(new string[elvKonditionen.Columns.Count]);
                    lviAllgemeineKonditionen.SubItems[chGeschäftspartner.Index].Text = "";
                    lviAllgemeineKonditionen.SubItems[chEKRabatt.Index].Text = Format.NKSMinAnzeige(klk.EKRabatt);
                    lviAllgemeineKonditionen.SubItems[chVKRabatt.Index].Text = Format.NKSMinAnzeige(klk.VKRabatt);
                    lviAllgemeineKonditionen.SubItems[chPreisliste.Index].Text = alle;
                    lviAllgemeineKonditionen.SubItems[chDatum.Index].Text = klk.Ablaufdatum != null ? klk.Ablaufdatum.Date.ToShortDateString() : "";
                    lviAllgemeineKonditionen.Tag = klk;

                    // Green text sets the general row apart from the partner rows.
                    lviAllgemeineKonditionen.ForeColor = Color.Green;
                }
            }

            //Einmal nach Kunde sortieren wegen spezieller Sortierung für die Allgemeinen Pos
            if (elvKonditionen.Sorting != SortOrder.None)
                elvKonditionen.SortBy(elvKonditionen.SortColumn, elvKonditionen.SortierungAufsteigend);

            // The general row is inserted after the sort, so sorting does not move it: at index 0
            // when the list is protected, otherwise at index 1.
            if (lviAllgemeineKonditionen != null)
                elvKonditionen.Items.Insert(elvKonditionen.Protected ? 0 : 1, lviAllgemeineKonditionen);

            elvKonditionen.EndUpdate();
        }

        /// <summary>
        /// Sets the archive status of the supplier's catalog articles only, without touching the
        /// linked master articles.
        /// </summary>
        private void Archivierung_Lieferantenartikelstamm(bool Archivieren)
        {
            Archivierung_Lieferantenartikelstamm(Archivieren, false);
        }

        /// <summary>
        /// For each catalog article ID of the partner, loads the catalog article and changes its
        /// archive status only if it differs from the wanted one, inside edit mode and with a save;
        /// when StammartikelGleichBehandeln is true, the linked master article gets the same
        /// status.
        /// </summary>
        private void Archivierung_Lieferantenartikelstamm(bool Archivieren, bool StammartikelGleichBehandeln)
        {
            foreach (int id in Artikel.Lieferantenkatalog.Lieferantenkatalog.GetLieferantenartikelIDs(kunde.ID))
            {
                Artikel.Lieferantenkatalog.Lieferantenkatalog lerant = null;

                //Artikellieferantenkatalog-Artikel archivieren
                try
                {
                    // If loading throws, lerant stays null, no message is shown and the
                    // master-article step below is skipped for this ID.
                    lerant = new Artikel.Lieferantenkatalog.Lieferantenkatalog(id);

                    if (lerant != null && lerant.Archiviert != Archivieren)
                    {
                        lerant.QueryEditmode();
                        lerant.Archiviert = Archivieren;
                        lerant.Save();
                        lerant.LeaveEditmode();
                    }
                }
                catch (Exception err)
                {
                    // A failure is reported with the article's order number and description and
                    // the loop goes on with the next ID, so a single error does not stop the rest.
                    if (lerant != null)
                        MessageBox.Show(this, Sprachtools.Translate("Der Archivierungsstatus für den Katalogartikel '{0} / {1}' kann somit nicht geändert werden.", lerant.Bestellnummer, lerant.Bezeichnung1)
                                             + "\r\n\r\n" + Sprachtools.Translate("Ursache:") + "\r\n" + err.Message, Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                //Artikelstamm archivieren
                if (StammartikelGleichBehandeln)
                {
                    Artikel.Artikelstamm.BasisArtikel art = null;

                    try
                    {
                        // This step also runs when the catalog change above failed after loading,
                        // because lerant is then still set; a StammartikelID of 0 means no linked
                        // master article.
                        if (lerant != null && lerant.StammartikelID != 0)
                        {
                            art = new Artikel.Artikelstamm.BasisArtikel(user, lerant.StammartikelID);
                            if (art.Archiv != Archivieren)
                            {
                                art.QueryEditmode();
                                art.Archiv = Archivieren;
                                art.Save();
                                art.LeaveEditmode();
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // The message names the master article by its default variant; if the
                        // master article could not even be created, art is null and nothing is
                        // shown.
                        if (art != null)
                        {
                            Artikel.Artikelstamm.Artikel varti = art.DefaultVariante;
                            MessageBox.Show(this, Sprachtools.Translate("Der Archivierungsstatus für den Katalogartikel '{0} / {1}' kann somit nicht geändert werden.", varti.Artikelnummer, varti.Bezeichnung)
                                             + "\r\n\r\n" + Sprachtools.Translate("Ursache:") + "\r\n" + err.Message, Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                }


            }
        }

        /// <summary>
        /// Without edit permission for the current role the command is silently ignored.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Bearbeiten))
                return;

            //Falls im Kontakttab Kontakt bearbeiten werden soll
            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageKontakte)
                ucKontaktControl1.EditKontakt(true);
            else
                base.Bearbeiten();
        }

        /// <summary>
        /// Loads the search filters of the suppliers' search panel and the catalog-article archive
        /// filter from the user settings stored for this form type.
        /// </summary>
        private void CheckBoxen()
        {
            ucSuchPanel.Loading = true;

            // Defaults when no setting is stored: customers and prospects shown, archive not
            // included, catalog-article archive filter unchecked.
            ucSuchPanel.CBKunden = User.Current.GetBoolValue(GetType(), "cbKunden", true);
            ucSuchPanel.CBInteressenten = User.Current.GetBoolValue(GetType(), "cbInteressent", true);
            ucSuchPanel.ArchivEinbeziehen = User.Current.GetBoolValue(GetType(), "cbArchiv", false);
            // The setting is stored as an integer and cast back to a CheckState, so the stored
            // value must be one of the enum's values.
            checkState = (CheckState)User.Current.GetIntValue(GetType(), "cbArchivKatalogartikel", (int)CheckState.Unchecked);
            ucEinkaufKonditionenPanel.Checkstate = checkState;
            ucSuchPanel.Loading = false;
        }


        /// <summary>
        /// Factory used by the base form to create a new, empty partner as a Lieferant.
        /// </summary>
        protected override Geschäftspartner GeschäftspartnerErzeugen()
        {
            return new Lieferant();
        }

        /// <summary>
        /// Factory used by the base form to load the partner with the given ID as a Lieferant.
        /// </summary>
        protected override Geschäftspartner GeschäftspartnerLaden(int ID)
        {
            return new Lieferant(ID);
        }



        /// <summary>
        /// Returns the index of the first checked row in the contact-person list, not a database
        /// ID; at least one row must be checked.
        /// </summary>
        public int GetAnsprechpartnerID()
        {
            return ucSuchPanel.lvAnsp.CheckedIndices[0];
        }

        /// <summary>
        /// Fills the conditions tab from the selected supplier; without one it returns before the
        /// loaded flag is set, so the next load tries again.
        /// </summary>
        private void InitTabKonditionen()
        {
            if (AusgewählterLieferant == null)
                return;

            tabKonditionenLoaded = true;

            //Preise nicht speichern Checkbox mit korrektem Wert beschriften
            cbPreiseNichtAbspeichern.Checked = kunde.KeinePreiseSpeichern;

            // The panel gets the archive filter before the supplier, so it can use that filter
            // when the supplier is handed to it.
            ucEinkaufKonditionenPanel.Checkstate = checkState;
            ucEinkaufKonditionenPanel.AusgewählterLieferant = AusgewählterLieferant;

            AktualisierenKonditionen();
        }

        /// <summary>
        /// Binds the contact, appointment and category controls to the current partner and shows
        /// its ABC class; OnSave also calls it, so cobABC holds the partner's value before it is
        /// written back.
        /// </summary>
        private void InitTabKontakte()
        {
            ucKontaktControl1.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
            ucKontaktControl1.TeilnehmerID = kunde.ID;

            ucTermine.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
            ucTermine.TeilnehmerID = kunde.ID;

            ucKategorienListenAnzeige.KategorienListe = kunde.KategorienListe;

            cobABC.Text = kunde.ABC;

            tabKontakteLoaded = true;
        }

        /// <summary>
        /// The base reset of the selection may change the archive filter field, so the value is
        /// saved first and restored afterwards.
        /// </summary>
        protected override void KeinKundeAusgewählt()
        {
            CheckState chk = this.checkState;
            base.KeinKundeAusgewählt();

            this.checkState = chk;
        }


        /// <summary>
        /// Without delete permission the command is ignored; in the contacts tab it deletes the
        /// selected contact and not the partner.
        /// </summary>
        protected override void Löschen()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Löschen))
                return;

            //Falls im Kontakttab ein Kontakt gelöscht werden soll
            if (fgbKontakte.Activated && editiermodus && tcFormular.SelectedTab == tabPageKontakte)
                ucKontaktControl1.DeleteKontakt();
            else
                base.Löschen();
        }

        /// <summary>
        /// Without permission the command is ignored; in the contacts tab a new contact is created,
        /// with the selected contact person filled in beforehand when one is selected.
        /// </summary>
        protected override void Neu()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Neu))
                return;

            //Falls im Kontakttab ein neuer Kontakt angelegt werden soll
            if (fgbKontakte.Activated && editiermodus && this.tcFormular.SelectedTab == tabPageKontakte)
            {
                if (AusgewählterAnsprechpartner != null)
                    ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
                ucKontaktControl1.NeuerKontakt();
            }
            else
            {
                base.Neu();
            }
        }

        /// <summary>
        /// Called when a partner is loaded into the form; only the tab that is selected gets filled
        /// now, other tabs wait for a later call.
        /// </summary>
        protected override void OnMaskenLaden()
        {
            // The focus step comes before the permission check, so it happens even for a user
            // without read rights.
            if (this.tcFormular.SelectedTab == this.tabPageKontakte)
                this.ucSuchPanel.ActiveListView.Focus();

            if (!User.Current.RolePermission(AktRolle, RoleAccess.Lesen))
                return;

            //LieferantenTyp entsprechend anpassen

            cbHersteller.Checked = (kunde.LieferantenTyp == LieferantenTyp.Hersteller) || (kunde.LieferantenTyp == LieferantenTyp.Beides);
            // Beides sets both checkboxes; Hersteller or Lieferant sets only its own, and OnSave
            // maps the boxes back the same way.
            cbLieferant.Checked = (kunde.LieferantenTyp == LieferantenTyp.Lieferant) || (kunde.LieferantenTyp == LieferantenTyp.Beides);

            cobZahlungserf.SetSelectedValueDBKey(kunde.Bonitaet.LiefererfahrungID);

            // The three period combo boxes are filled together with the tab, upper-cased, so they
            // show the partner's stored values.
            if (this.tcFormular.SelectedTab == this.tabPageKonditionen)
            {
                if (!tabKonditionenLoaded)
                {
                    InitTabKonditionen();

                    cobAngebotsfrist1.Text = kunde.Angebotsfrist.ToUpper();
                    cobLieferzeit1.Text = kunde.Lieferzeit.ToUpper();
                    cobAuftragsbestätigungsfrist1.Text = kunde.Auftragsbestätigungsfrist.ToUpper();
                }
            }

            if (this.tcFormular.SelectedTab == this.tabPageKontakte)
            {
                if (!tabKontakteLoaded)
                {
                    InitTabKontakte();
                }
            }

            // Cleared on every load, so the purchase-price tab of the panel is filled again for
            // the partner now shown.
            ucEinkaufKonditionenPanel.tabControlEinkaufspreise_geladen = false;
        }

        /// <summary>
        /// Clears both loaded flags, so the next load refills the contacts and conditions tabs for
        /// the new partner.
        /// </summary>
        protected override void OnResetTabPageFlags()
        {
            tabKonditionenLoaded = false;
            tabKontakteLoaded = false;
        }

        /// <summary>
        /// Writes the form's values into the partner; without edit permission nothing is written
        /// and the archival step is skipped too.
        /// </summary>
        protected override void OnSave()
        {
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Bearbeiten))
                return;

            // Example: only Hersteller checked gives Hersteller; with neither box checked the else
            // branch gives Lieferant, a case StatusWarnung reports while editing.
            if (cbHersteller.Checked && cbLieferant.Checked)
                kunde.LieferantenTyp = LieferantenTyp.Beides;
            else
                kunde.LieferantenTyp = cbHersteller.Checked ? LieferantenTyp.Hersteller : LieferantenTyp.Lieferant;

           // The contacts tab is filled first if needed, so the ABC line below writes back the
           // partner's own value and not the empty or old text of the combo box.
           if (!tabKontakteLoaded)
                InitTabKontakte();

            // If the conditions tab was never shown, the combo boxes are filled from the partner
            // first, so the write-back below keeps the stored periods, now upper-cased, instead of
            // overwriting them.
            if (!tabKonditionenLoaded)
            {
                cobAngebotsfrist1.Text = kunde.Angebotsfrist.ToUpper();
                cobLieferzeit1.Text = kunde.Lieferzeit.ToUpper();
                cobAuftragsbestätigungsfrist1.Text = kunde.Auftragsbestätigungsfrist.ToUpper();
            }

            kunde.Angebotsfrist = cobAngebotsfrist1.Text;
            kunde.Lieferzeit = cobLieferzeit1.Text;
            kunde.Auftragsbestätigungsfrist = cobAuftragsbestätigungsfrist1.Text;

            kunde.Bonitaet.Liefererf = CobZahlungserfahrung.Text;
            kunde.ABC = cobABC.Text;

            // The checkbox is filled only together with the conditions tab, so its value is
            // written back only once that tab was loaded.
            if (tabKonditionenLoaded)
                kunde.KeinePreiseSpeichern = cbPreiseNichtAbspeichern.Checked;

            // Example: 1 and 0 archive the catalog articles only; 2 and 1 un-archive both the
            // catalog articles and their master articles.
            if (beimSpeichernAuchLieferantenartikelstammArchivieren != 0)
            {
                Archivierung_Lieferantenartikelstamm(beimSpeichernAuchLieferantenartikelstammArchivieren == 1, beimSpeichernAuchStammartikelArchivieren == 1);
            }

        }

        /// <summary>
        /// Returns true after a notification when the form is in editing mode and neither supplier
        /// nor manufacturer is checked; otherwise it returns false and shows nothing.
        /// </summary>
        private bool StatusWarnung()
        {
            if (editiermodus && (!cbHersteller.Checked && !cbLieferant.Checked))
            {
                ZephirEvents.Notification(Sprachtools.Translate("Der Geschäftspartner muss mindestens Lieferant oder Hersteller sein."), Sprachtools.S_Achtung);
                return true;
            }

            return false;

        }

    }//class
}//namespace
