/*
 * Lets the user pick which single objects of an IArtikelPosition, KonsignationslistenPosition,
 * KommissionierlistenPosition, or of an Artikel's stock at a LagerPlatz, get a transfer quantity
 * (ÜberführungsMenge), either by toggling row state images or by typing a quantity per row.
 * Initialisiere picks the mode from the ChargenNrVerw, ZeichnungsNrVerw and SerienNrVerw settings
 * (or the position's handling flags), loads the rows into ucObjekte and sets each row's state
 * image or quantity text. In quantity mode one shared DecimalTextBox is laid over the selected
 * row: ShowTextBox sets its bounds and ValidateTextBox writes the accepted value to the row's
 * object. OnClosing checks the entered quantities, and OnClosed writes the choices back to the
 * objects or rebuilds selektion, restoring the old selection on cancel. Edit mode of the
 * position's IBeleg may be entered on Load and is then left again in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Inventur;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Kommissionierlisten;
using WaWi.Belege.Konsignation;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Format = WindowsControlLibrary.Misc.Format;
using Etikettendruck = BelegeModul.Etikettendruck;

namespace WaWi.Belege.Serials
{
	/// <summary>
	/// Summary description for ObjektUeberfuehrungsDialog.
	/// </summary>
	public class ObjektÜberführungsDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// Target document; only the first constructor sets it, so it is non-null only when artikel
		/// is null.
		/// </summary>
		private IBeleg zielBeleg;
		/// <summary>
		/// Position whose objects are shown; the KonsignationslistenPosition and
		/// KommissionierlistenPosition constructors take it from their Artikelposition, and the
		/// Artikel constructor leaves it null.
		/// </summary>
		private IArtikelPosition pos;
		private LagerPlatz lagerplatz;
		private DecimalTextBox textBox;
		/// <summary>
		/// Row whose object the overlay textBox is editing; ValidateTextBox writes the accepted
		/// value to this row's Tag.
		/// </summary>
		private ListViewItem currentItem;
		private KommissionierlistenPosition kommipos;
		private KonsignationslistenPosition konsigpos;
        /// <summary>
        /// When set, the dialog works on LagerEinzelobjekt rows and selektion instead of position
        /// objects; most methods branch on artikel == null.
        /// </summary>
        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        /// <summary>
        /// Stock selection read in LeosMengenZuordnung and rebuilt in OnClosed when the result is
        /// OK.
        /// </summary>
        public ZuordnungLagerbuchungselektion selektion;
        /// <summary>
        /// Set only when the Load handler entered edit mode, so OnClosed leaves edit mode only in
        /// that case.
        /// </summary>
        private bool editierModusAktiviert;
        /// <summary>
        /// Separate list holding the same ZuordnungLagerbuchungLeo references as
        /// selektion.leoobjektliste at construction; a cancel puts it back in place of the list
        /// OnClosed would otherwise rebuild.
        /// </summary>
        private List<ZuordnungLagerbuchungLeo> alteselektionsliste = new List<ZuordnungLagerbuchungLeo>();
        private decimal alteübergabemenge;
        /// <summary>
        /// The four Index constants are positions in stateImageList; rows with an index below
        /// IndexEmpty (0 or 1) are the only ones any toggle code changes.
        /// </summary>
        private const int IndexChecked = 1;
		private const int IndexEmpty = 2;
		private const int IndexÜberführt = 3;
		private const int IndexUnchecked = 0;
		/// <summary>
		/// Number format for the quantity editor, built in Initialisiere from the configured
		/// decimal places.
		/// </summary>
		private string formatStringMenge;
		private IContainer components;
		private Button buAbbrechen;
		private Button buOK;
		private Button buAllesAuswählen;
		private Button buNichtsAuswählen;
		private Button buAuswahlUmkehren;
		private ZephirLabel lbAusgewählte;
		private ImageList stateImageList;
		private ZephirLabel laSelektion;
		private PositionsObjekteControl ucObjekte;
		private Button buEtikettendruck;

		
		/// <summary>
		/// Chosen in Initialisiere: true toggles state images, false edits quantities in textBox;
		/// OnClosing and OnClosed branch on it.
		/// </summary>
		private bool useCheckBoxes = true;

		/// <summary>
		/// Some constructors
		/// </summary>
		/// <param name="Pos"></param>
		/// <param name="ZielBeleg"></param>

		public ObjektÜberführungsDialog(IArtikelPosition Pos, IBeleg ZielBeleg)
		{
			InitializeComponent();
			// Without a current user the dialog only gets its designer layout: no data is loaded
			// and none of the list event handlers are attached.
			if (User.Current == null)
				return;
			pos = Pos;
			zielBeleg = ZielBeleg;
			Initialisiere();
		}

		public ObjektÜberführungsDialog(KonsignationslistenPosition Pos)
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			konsigpos = Pos;
			pos = konsigpos.Artikelposition;
			zielBeleg = null;
			Initialisiere();
		}

		public ObjektÜberführungsDialog(KommissionierlistenPosition Pos)
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			kommipos = Pos;
			pos = kommipos.Artikelposition;
			zielBeleg = null;
			Initialisiere();
		}

		/// <summary>
		/// alteübergabemenge is assigned inside the loop, so it stays 0 when the selection starts
		/// with no entries.
		/// </summary>
		public ObjektÜberführungsDialog(WaWi.Artikel.Artikelstamm.Artikel Artikel, LagerPlatz Lagerplatz, ZuordnungLagerbuchungselektion Übergabeselektion)
        {
            InitializeComponent();
            if (User.Current == null)
                return;
            artikel = Artikel;
            selektion = Übergabeselektion;
            foreach (ZuordnungLagerbuchungLeo zuordnung in selektion.leoobjektliste)
            {
                alteselektionsliste.Add(zuordnung);
                alteübergabemenge = Übergabeselektion.umlagerungsmenge;
            }
            lagerplatz = Lagerplatz;
            zielBeleg = null;
            Initialisiere();
		}

		private void FocusTextBox()
		{
			textBox.Focus();
		}

		/// <summary>
		/// Must run after the mode-relevant fields are set, because the load call and every branch
		/// below read pos, konsigpos, kommipos, artikel and lagerplatz.
		/// </summary>
		private void Initialisiere()
		{
            // Example: with MengenangabenNKS 3 the format becomes "n3".
            formatStringMenge = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
            // Gives the new-item row the IndexEmpty image, so the toggle code, which only changes
            // indices below IndexEmpty, never touches it.
            ucObjekte.ObjekteListView.NeuItem.StateImageIndex = 2;
            bool benutzeMengenspalte;
            // Quantity mode is used when batch or drawing numbers are managed but serial numbers
            // are not, e.g. ChargenNrVerw set and SerienNrVerw Keine; anything with serial
            // handling, or no number handling at all, gets checkbox mode.
            if (artikel != null && (artikel.BasisArtikel.ChargenNrVerw != ChargenNrVerw.Keine || artikel.BasisArtikel.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine) && artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.Keine)
                benutzeMengenspalte = true;
            else
                benutzeMengenspalte = pos != null && (pos.ChargenBehandlung != ChargenBehandlung.Keine || pos.ZeichnungsnummerBehandlung != ZeichnungsnummerBehandlung.Keine) && pos.SerialBehandlung == SerialBehandlung.Keine;
            ucObjekte.lvObjekte.ÜberführungsMengespalte = benutzeMengenspalte; 


            // Kopfüberschrift und Objekte aus der DB laden
            if (konsigpos != null)
				ucObjekte.Laden(konsigpos);
			else if (kommipos != null)
				ucObjekte.Laden(kommipos);
			else if (pos != null)
				ucObjekte.Laden(pos);
			else if (artikel != null && lagerplatz != null)
            {
                // After loading the stock rows, the previous selection's quantities are copied
                // onto the matching objects before the row loop below reads them.
                ucObjekte.Laden(artikel, lagerplatz);
                LeosMengenZuordnung();
            }
            if (benutzeMengenspalte)
            {
                // Im Falle von Chargenartiklel
                textBox = new DecimalTextBox();
                textBox.Visible = false;
                textBox.Validated += textBox_Validated;
                textBox.Format = formatStringMenge;
                ucObjekte.ObjekteListView.Controls.Add(textBox);

                ucObjekte.ObjekteListView.dummycontrol = textBox;

                // Wählen ist für diese Liste unwichtig
                lbAusgewählte.Visible = false;
                buAllesAuswählen.Hide();
                buAuswahlUmkehren.Hide();
                buNichtsAuswählen.Hide();
                laSelektion.Hide();

                // TextBox für Bearbeitung nehmen
                useCheckBoxes = false;
                ucObjekte.ObjekteListView.benutzecheckboxen = false;
            }
            else
            {
                // ListView für Checken nehmen
                useCheckBoxes = true;
                ucObjekte.ObjekteListView.benutzecheckboxen = true;
                ucObjekte.ObjekteListView.StateImageList = stateImageList;
            }


            // IstBeistellung is true only when a target document exists and its BelegTyp is
            // BeistellungsanforderungLieferant.
            ucObjekte.IstBeistellung = zielBeleg != null && zielBeleg.BelegTyp == BelegTyp.BeistellungsanforderungLieferant;

            // ListViewItems anpassen: je nach Anwendung Checkbox-Status oder Überführungsmenge setzen
            foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
            {
                // Position-object rows: in checkbox mode the image reflects the object's state; in
                // quantity mode its current ÜberführungsMenge goes into the quantity column.
                if (artikel == null)
                {
                    IPositionsEinzelObjekt objekt = item.Tag as IPositionsEinzelObjekt;
                    if (objekt != null)
                    {

                        if (useCheckBoxes)
                        {
                        // A row whose MaxÜberführungsmenge is 0 gets IndexÜberführt; since that is
                        // not below IndexEmpty, the user can never toggle it.
                        if (PositionsEinzelObjekt.MaxÜberführungsmenge(objekt, pos.Beleg.BelegTyp) == 0)
                        {
                            // Zu überführende Menge ist 0 --> Überführen nicht möglich
                            item.StateImageIndex = IndexÜberführt;
                        }
                        else if (objekt.ÜberführungsMenge == 0)
                        {
                            // Objekt noch nicht überführt
                            if (konsigpos != null && konsigpos.BelegTyp.IsEinkaufbeleg())
                                item.StateImageIndex = (((objekt as FolgePositionsObjekt).Verbrauchsliste != null) && ((FolgePositionsObjekt)objekt).Verbrauchsliste.menge == 1) ? IndexUnchecked : IndexEmpty;
                            else
                                item.StateImageIndex = IndexUnchecked;
                        }
                        else
                        {
                            // Objekt bereits überführt
                            item.StateImageIndex = IndexChecked;
                        }
                    } // Überführungsmenge in den Datentextwert schreiben, falls nicht Checkbox artig ausgewählt wird 
                        else
                        {
                            // KonsignationslistenPosition and KommissionierlistenPosition rows
                            // keep the column text ucObjekte.Laden produced.
                            if ((konsigpos == null) && (kommipos==null))
                                item.SubItems[ucObjekte.ObjekteListView.SpaltenIndexÜbfMenge].Text = Format.NKSMinAnzeige(objekt.ÜberführungsMenge);
                        }
                    }
				}
				else
				{
                    // Stock-object rows: a non-zero ÜberführungsMenge, including the full Menge
                    // prefilled by LeosMengenZuordnung, shows as checked or as quantity text.
                    LagerEinzelobjekt lagerobjekt = item.Tag as LagerEinzelobjekt;
                    if (lagerobjekt != null)
                    {
                        if (useCheckBoxes)
                        {


                            if (lagerobjekt.ÜberführungsMenge == 0)
                            {
                                // Objekt noch nicht überführt
                                    item.StateImageIndex = IndexUnchecked;
                            }
                            else
                            {
                                // Objekt bereits überführt
                                    item.StateImageIndex = (lagerobjekt.ÜberführungsMenge == 0) ? IndexUnchecked : IndexChecked;
                                }
                            }
                            else // Überführungsmenge in den Datentextwert schreiben, falls nicht Checkbox artig ausgewählt wird
                            {
                                item.SubItems[ucObjekte.ObjekteListView.SpaltenIndexÜbfMenge].Text = Format.NKSMinAnzeige(lagerobjekt.ÜberführungsMenge); // nimmt sich den schon vorher bestimmten Eingabewert
                            }
                        }
				}
			}
            // Fehlende Listview-Eventhandler registrieren
            ucObjekte.ObjekteListView.Click += lvObjekte_Click;
            ucObjekte.ObjekteListView.GotFocus += lvObjekte_GotFocus;
            ucObjekte.ObjekteListView.ItemActivate += lvObjekte_ItemActivate;
            ucObjekte.ObjekteListView.ItemAdded += ObjekteListView_ItemAdded;
            ucObjekte.ObjekteListView.ItemCheck += ObjekteListView_ItemCheck;
            ucObjekte.ObjekteListView.KeyDown += ObjekteListView_KeyDown;
            ucObjekte.ObjekteListView.SelectedIndexChanged += lvObjekte_SelectedIndexChanged;
		}

        /// <summary>
        /// Matches each saved assignment to a row by comparing leo.ID with leoID, giving n×m
        /// comparisons. The column text is written only when SpaltenGeschützt for chÜbfMenge is 0.
        /// </summary>
        private void LeosMengenZuordnung()
        {
            foreach (ZuordnungLagerbuchungLeo zuordnung in selektion.leoobjektliste)
            {
                foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
                {
                    // In item mode every item Tag except the new-item row is a stock item.
                    LagerEinzelobjekt leo = item.Tag as LagerEinzelobjekt;
                    if (leo != null && leo.ID == zuordnung.leoID)
                    {
                        leo.ÜberführungsMenge = zuordnung.Umlagerungsmenge;
                        if (ucObjekte.ObjekteListView.SpaltenGeschützt[ucObjekte.ObjekteListView.chÜbfMenge.Index] == 0)
                            item.SubItems[ucObjekte.ObjekteListView.chÜbfMenge.Index].Text = Format.NKSMinAnzeige(zuordnung.Umlagerungsmenge);
                    }
                }
            }
            // Falls die erste Zuordnung erstellt wird
            if (selektion.leoobjektliste.Count == 0)
            foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
            {
                LagerEinzelobjekt leo = item.Tag as LagerEinzelobjekt;
                    if (leo != null && leo.ÜberführungsMenge == 0)
                        leo.ÜberführungsMenge = leo.Menge;
            }
        }

        /// <summary>
        /// Counts rows with IndexChecked for lbAusgewählte. The transfer label uses
        /// pos.ZuÜberführendeSeriennummern, not this count, and is skipped when pos is null, as in
        /// Artikel mode.
        /// </summary>
        private void RefreshCheckedItems()
        {
            int cnt = 0;
            foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
            {
                if (item.StateImageIndex == IndexChecked)
                {
                    cnt++;
                }
            }

            if (pos != null)
                ucObjekte.laÜberführungsmenge.Text = Sprachtools.Translate("Überführungsmenge: {0} {1} ({2})", pos.ZuÜberführendeSeriennummern, pos.BasisArtikel != null ? pos.BasisArtikel.VKEinheit : "", Sprachtools.Translate("Lagereinheit"));
            lbAusgewählte.Text = Sprachtools.Translate("{0} Objekte zur Überführung ausgewählt", cnt);

        }

        /// <summary>
        /// An editor left with invalid input blocks moving to another row, because ValidateTextBox
        /// returns false and the method returns. At this point currentItem still holds the row
        /// edited before.
        /// </summary>
        private void ShowTextBox()
        {
            if (currentItem == ucObjekte.ObjekteListView.NeuItem || (textBox.Visible && !ValidateTextBox()))
                return;

            currentItem = ucObjekte.ObjekteListView.SelectedItems[0];
            IPositionsEinzelObjekt objekt = null;
            LagerEinzelobjekt leoobjekt = null;
                
            // The Tag type depends on the mode: IPositionsEinzelObjekt when artikel is null,
            // LagerEinzelobjekt otherwise; the direct casts rely on that.
            if (artikel == null)
                objekt = (IPositionsEinzelObjekt) currentItem.Tag;
            else
                leoobjekt = (LagerEinzelobjekt)currentItem.Tag;

			// Only reached with a target document, which exists only when artikel is null, so
			// objekt is set. The range runs from 0 to RechnungsrestMenge in either sign; e.g. a
			// rest of -2 gives Min -2 and Max 0. The proposed value is the rest when no quantity
			// is set yet.
			if (zielBeleg != null && zielBeleg.BelegTyp.IsRechnungsbeleg())
            {
                textBox.MaxValue = Math.Max(objekt.RechnungsrestMenge, 0);
                textBox.MinValue = Math.Min(objekt.RechnungsrestMenge, 0);
                textBox.Value = (objekt.ÜberführungsMenge == 0) ? objekt.RechnungsrestMenge : objekt.ÜberführungsMenge;
            }
			else
			{
				if (artikel == null)
				{
					if (konsigpos != null && konsigpos.BelegTyp.IsEinkaufbeleg())
					{
						// Bounds come from the Verbrauchsliste menge, or 0 when there is no list;
						// a larger existing quantity is cut to that menge.
						VerbrauchsobjektListe verbrauchsliste = (objekt as FolgePositionsObjekt).Verbrauchsliste;
						decimal verbrauchsmenge = (verbrauchsliste != null) ? verbrauchsliste.menge : 0;
						textBox.MaxValue = Math.Max(verbrauchsmenge, 0);
						textBox.MinValue = Math.Min(verbrauchsmenge, 0);
						textBox.Value = (objekt.ÜberführungsMenge <= verbrauchsmenge) ? objekt.ÜberführungsMenge : verbrauchsmenge;
                        
					}
					else
					{
						// Example: GetMaxLieferMenge 10, RestMenge 4 and ÜberführungsMenge 0 give
						// a value of 10, which is cut to 4, with the range 0..4.
						decimal maxmenge = objekt.Position.GetMaxLieferMenge(LieferbarkeitsTyp.Total, false, false);
						decimal value = (objekt.ÜberführungsMenge == 0) ? maxmenge : objekt.ÜberführungsMenge;
						maxmenge = Math.Min(maxmenge, objekt.RestMenge);
						value = Math.Min(value, objekt.RestMenge);

						textBox.MaxValue = Math.Max(maxmenge, 0);
						textBox.MinValue = Math.Min(maxmenge, 0);
						textBox.Value = value;


					}
				}
				else 
				{
					// Stock objects may take 0 up to their own Menge; the value shown is the
					// quantity already assigned.
					textBox.MaxValue = Math.Max(leoobjekt.Menge, 0);
					textBox.MinValue = Math.Min(leoobjekt.Menge, 0);
					textBox.Value = leoobjekt.ÜberführungsMenge; 
				}
			} // Schreiben übernimmt in diesem Falle ValidateTextBox()!!
				
			// Position objects get the proposed value at once, so a freshly opened row already
			// counts before validation. Stock objects are written only by ValidateTextBox.
			if (artikel == null)
				objekt.ÜberführungsMenge = textBox.Value;

            

            // Moves the editor over the quantity cell of the selected row before it is shown.
            ucObjekte.ObjekteListView.UpdateTextBoxLocation(textBox);
            textBox.Visible = true;
		}

        /// <summary>
        /// Returns false and leaves the editor visible when ValidateAndAcceptChanges rejects the
        /// input. On success it hides the editor, writes the value to currentItem's object and
        /// cell, and refreshes the transfer label.
        /// </summary>
        private bool ValidateTextBox()
        {
            if (textBox.ValidateAndAcceptChanges())
            {
                textBox.Visible = false;
                if (artikel == null)
                {
                    IPositionsEinzelObjekt objekt = (IPositionsEinzelObjekt)currentItem.Tag;
                    objekt.ÜberführungsMenge = textBox.Value;
                    currentItem.SubItems[ucObjekte.ObjekteListView.SpaltenIndexÜbfMenge].Text = Format.NKSMinAnzeige(objekt.ÜberführungsMenge);
                }
                else
                {
                    LagerEinzelobjekt leoobjekt = (LagerEinzelobjekt)currentItem.Tag;
                    leoobjekt.ÜberführungsMenge = textBox.Value;
                    currentItem.SubItems[ucObjekte.ObjekteListView.SpaltenIndexÜbfMenge].Text = Format.NKSMinAnzeige(leoobjekt.ÜberführungsMenge); 
                }

				if (pos != null)
					ucObjekte.laÜberführungsmenge.Text = Sprachtools.Translate("Überführungsmenge: {0} {1} ({2})", pos.ZuÜberführendeSeriennummern, pos.BasisArtikel != null ? pos.BasisArtikel.VKEinheit : "", Sprachtools.Translate("Lagereinheit"));
				return true;
			}
			return false;
		}

		#region UI events -----------------------------------------------------------------------

		/// <summary>
		/// The three selection buttons change only rows whose image index is below IndexEmpty, so
		/// IndexEmpty and IndexÜberführt rows keep their state.
		/// </summary>
		private void buAllesAuswählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in  ucObjekte.ObjekteListView.Items)
			{
				if (item.StateImageIndex < IndexEmpty) // Unchecked oder Checked
				{
					item.StateImageIndex = IndexChecked;
				}
			}
			RefreshCheckedItems();
		}

		private void buAuswahlUmkehren_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in  ucObjekte.ObjekteListView.Items)
			{
				if (item.StateImageIndex < IndexEmpty) // Unchecked oder Checked
				{
					item.StateImageIndex = (item.StateImageIndex == IndexChecked) ? IndexUnchecked : IndexChecked;
				}
			}
			RefreshCheckedItems();
		}

		/// <summary>
		/// Passes a list with pos only when pos has single objects; otherwise the print dialog gets
		/// an empty list.
		/// </summary>
		private void buEtikettendruck_Click(object sender, System.EventArgs e)
		{
			List<IArtikelPosition> positionen = new List<IArtikelPosition>();
			using (Etikettendruck etiDruck = new Etikettendruck())
			{
				if (pos != null && pos.EinzelObjekte != null && pos.EinzelObjekte.Count > 0) 
					positionen.Add(pos);
				etiDruck.ArtikelPositionen = positionen;
				if (etiDruck.ShowDialog(this) == DialogResult.OK)
				{
					etiDruck.AusgewaehltePositionenDrucken(this);
				}
			}
		}

		private void buNichtsAuswählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
			{
				if (item.StateImageIndex < IndexEmpty) // Unchecked oder Checked
				{
					item.StateImageIndex = IndexUnchecked;
				}
			}
			RefreshCheckedItems();
		}

		/// <summary>
		/// Only for position mode: enters edit mode on pos.Beleg if it is not already in it. It is
		/// skipped for a KommissionierlistenPosition and for a KonsignationslistenPosition whose
		/// verbrauchsobjektliste has a non-zero menge.
		/// </summary>
		private void HandleObjektÜberführungsDialogLoadEvent (object sender, System.EventArgs e)
		{
			if (artikel == null)
			{
				try
				{
					if (pos != null && pos.Beleg != null && !pos.Beleg.Editiermodus) 
					{
						if (!((konsigpos != null && konsigpos.verbrauchsobjektliste != null && konsigpos.verbrauchsobjektliste.menge != 0) ||
							(kommipos != null))) 
						{
							pos.Beleg.QueryEditmode(true);
							editierModusAktiviert = true;
						}
					}
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}
		}

		private void lvObjekte_Click(object sender, System.EventArgs e)
		{
            if (useCheckBoxes)
            {
                // Hit-tests the click at the cursor position; the label is refreshed even when the
                // click hits no row.
                Point p = ucObjekte.ObjekteListView.PointToClient(Cursor.Position);
                ListViewItem item = ucObjekte.ObjekteListView.GetItemAt(p.X, p.Y);
                if (item != null)
                {
                    if (item.StateImageIndex < IndexEmpty) // Unchecked oder Checked
                    {
                        item.StateImageIndex = (item.StateImageIndex == IndexChecked) ? IndexUnchecked : IndexChecked;
                    }
                }
                RefreshCheckedItems();
            }
        }

		/// <summary>
		/// Sends focus back to a visible editor, so clicking the list does not pull focus away from
		/// the quantity being typed.
		/// </summary>
		private void lvObjekte_GotFocus(object sender, System.EventArgs e)
		{
			if (textBox != null)
			{
				if (textBox.Visible) 
					textBox.Focus();
			}
		}

		private void lvObjekte_ItemActivate(object sender, System.EventArgs e)
		{
			// Keeps the new-item row at IndexEmpty (2) after activation, so it never looks
			// checkable.
			ucObjekte.ObjekteListView.NeuItem.StateImageIndex = 2;
		}

		/// <summary>
		/// In quantity mode, selecting any row other than the new-item row opens the editor on it.
		/// </summary>
		private void lvObjekte_SelectedIndexChanged(object sender, System.EventArgs e)
		{
                ucObjekte.ObjekteListView.NeuItem.StateImageIndex = IndexEmpty;  
			if (ucObjekte.ObjekteListView.SelectedItems.Count > 0)
			{
				if (ucObjekte.ObjekteListView.SelectedItems[0] != ucObjekte.ObjekteListView.NeuItem)
				{
					if ((ucObjekte.ObjekteListView.SelectedItems.Count > 0) && !useCheckBoxes)
						ShowTextBox();
				}
				RefreshCheckedItems();
			}
		}

		/// <summary>
		/// Keeps the editor over its cell when the list scrolls.
		/// </summary>
		private void ObjektListView_IsScrolled(object sender, ScrollEventArgs e)
		{
			ucObjekte.ObjekteListView.UpdateTextBoxLocation(textBox);
		}

		private void ObjekteListView_ItemAdded(object sender, ListViewEditEventArgs e)
		{
            // In checkbox mode a newly added row starts checked (1 is IndexChecked), so OK would
            // give it a quantity.
            if (useCheckBoxes)
                e.Item.StateImageIndex = 1;
        }

		/// <summary>
		/// Triggered when an listview item is checked or unchecked
		/// </summary>
		private void ObjekteListView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			RefreshCheckedItems();
		}

		private void ObjekteListView_KeyDown(object sender, KeyEventArgs e)
		{
			// Space toggles the first selected row under the same rule as a click, changing only
			// indices below IndexEmpty.
			if (e.KeyData == Keys.Space)
			{
				if (ucObjekte.ObjekteListView.SelectedIndices.Count > 0)
				{
					ListViewItem item = ucObjekte.ObjekteListView.SelectedItems[0];
					if (item.StateImageIndex < IndexEmpty) // Unchecked oder Checked
					{
						item.StateImageIndex = (item.StateImageIndex == IndexChecked) ? IndexUnchecked : IndexChecked;
						RefreshCheckedItems();
					}
				}
			}
		}

		private void ObjektÜberführungsDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so OnClosing then runs its non-OK
			// branch.
			if (e.KeyChar == 27/*ESC*/)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		#endregion

		#region Overrides -----------------------------------------------------------------------

		/// <summary>
		/// Writing back happens only after OnClosing has accepted the close. In checkbox mode every
		/// row except the new-item row is set. In quantity mode with artikel null nothing is
		/// written here, because ValidateTextBox already stored each value.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			try
			{
				if (DialogResult == DialogResult.OK)
				{
                    if (useCheckBoxes)
                    {
                        if (artikel != null)
                        {
                            selektion.leoobjektliste.Clear();
                            selektion.umlagerungsmenge = 0;
                        }
                        foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
                        {
                            if (item != ucObjekte.ObjekteListView.NeuItem)
                            {
                                if (artikel == null)
                                    ((IPositionsEinzelObjekt)item.Tag).ÜberführungsMenge = (item.StateImageIndex == IndexChecked) ? Math.Sign(pos.Menge) : 0;
                                else
                                {
                                    if (item.StateImageIndex == IndexChecked)
                                    {
                                        // In Artikel checkbox mode each checked stock object
                                        // becomes an assignment of quantity 1, so umlagerungsmenge
                                        // ends up equal to the number of checked rows.
                                        ZuordnungLagerbuchungLeo zuordnung = new ZuordnungLagerbuchungLeo(User.Current);
                                        zuordnung.SelektionsID = selektion.ZuordnungLagerbuchungselektionID;
                                        zuordnung.LeoID = ((LagerEinzelobjekt)item.Tag).ID;
                                        zuordnung.Umlagerungsmenge = 1;
                                        selektion.leoobjektliste.Add(zuordnung);
                                        selektion.umlagerungsmenge += 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (artikel != null)
                        {
                            selektion.leoobjektliste.Clear();
                            selektion.umlagerungsmenge = 0;
                            // Rebuilds the selection from every stock object with a positive
                            // quantity; umlagerungsmenge becomes their sum, e.g. 2.5 and 1 give
                            // 3.5.
                            foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
                            {
                                if (item != ucObjekte.ObjekteListView.NeuItem)
                                {
                                    LagerEinzelobjekt leo = (LagerEinzelobjekt)item.Tag;
                                    if (leo.ÜberführungsMenge > 0)
                                    {
                                        ZuordnungLagerbuchungLeo zuordnung = new ZuordnungLagerbuchungLeo(User.Current);
                                        zuordnung.SelektionsID = selektion.ZuordnungLagerbuchungselektionID;
                                        zuordnung.LeoID = leo.ID;
                                        zuordnung.Umlagerungsmenge = leo.ÜberführungsMenge;
                                        selektion.leoobjektliste.Add(zuordnung);
                                        selektion.umlagerungsmenge += leo.ÜberführungsMenge;
                                    }
                                }
                            }
                        }                        
                    }
                }
				else
				{
					if (artikel != null)
					{
						// On cancel the list saved in the constructor replaces the current one,
						// together with the old total.
						selektion.leoobjektliste = alteselektionsliste;
						selektion.umlagerungsmenge = alteübergabemenge;
					}
				}
			}
			finally
			{
				// Runs even if writing back throws, so edit mode entered in the Load handler is
				// always left.
				if (artikel == null)
				{
					if (editierModusAktiviert)
					{
						IBeleg beleg = pos.Beleg;
						beleg.LeaveEditmode(true, beleg);
					}
				}
			}
			base.OnClosed(e);
		}

		/// <summary>
		/// Setting e.Cancel keeps the dialog open and skips OnClosed's writing back.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				decimal cnt;
				cnt = 0;
				// Checked rows are counted only in position mode; cnt matters only for the
				// KonsignationslistenPosition limit below.
				if (useCheckBoxes)
				{
					foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
					{
						if ((item != ucObjekte.ObjekteListView.NeuItem) && (artikel == null))
						{
							if (item.StateImageIndex == IndexChecked) cnt++;
						}
					}
				}
				else
				{
					foreach (ListViewItem item in ucObjekte.ObjekteListView.Items)
					{
						if (item != ucObjekte.ObjekteListView.NeuItem)
						{
							decimal Menge;
							decimal ÜberführungsMenge;
							IPositionsEinzelObjekt objekt = item.Tag as IPositionsEinzelObjekt;
							// A row whose Tag is not an IPositionsEinzelObjekt is taken to be a
							// LagerEinzelobjekt.
							if (objekt == null) // es folgt ein Artikelobjekt
							{
								LagerEinzelobjekt lagerobjekt = item.Tag as LagerEinzelobjekt;
								Menge = lagerobjekt.Menge;
								ÜberführungsMenge = lagerobjekt.ÜberführungsMenge;
							}
							else
							{
								Menge = objekt.Menge;
								ÜberführungsMenge = objekt.ÜberführungsMenge;
							}
							// Example: Menge 5 with ÜberführungsMenge 6 shows the message and
							// cancels at the first offending row; smaller quantities are summed
							// into cnt.
							if (ÜberführungsMenge > Menge)
							{
								MessageBox.Show(this, Sprachtools.Translate("Die zu überführende Menge (Üb.menge={0}) ist größer als die dazugehörige Objektmenge (Gs.menge={1}).", ÜberführungsMenge, Menge),
										Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								e.Cancel = true;
								base.OnClosing(e);
								return;
							}
							cnt += ÜberführungsMenge;
						}
					}
				}
				// For a purchase-type KonsignationslistenPosition the total of checked rows or
				// entered quantities must not exceed the verbrauchsobjektliste menge.
				if (konsigpos != null && konsigpos.BelegTyp.IsEinkaufbeleg() && (cnt > konsigpos.verbrauchsobjektliste.menge))
				{
					MessageBox.Show(this, Sprachtools.Translate("Die zu überführende Menge darf für diese Position nicht größer sein als ihre Verbrauchsmenge von {0}.", konsigpos.verbrauchsobjektliste.menge),
							Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					e.Cancel = true;
				}
			}
			else
			{
                // On any result other than OK, objects created while the dialog was open may be
                // deleted. The serials table is taken from the first new object's position
                // collection, and it is updated once after all deletes.
                if (ucObjekte.NeueEinzelObjekte != null)
                {
                    DialogResult result = MessageBox.Show(this,
                        ucObjekte.NeueEinzelObjekte.Count == 1 ?
                        Sprachtools.Translate("Möchten Sie das neu angelegte Nummernobjekt wieder löschen?") :
                        Sprachtools.Translate("Möchten Sie die neu angelegten Nummernobjekte wieder löschen?"),
                        Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        ZephirDataTable serialstable = (ucObjekte.NeueEinzelObjekte[0].Position.EinzelObjekte as IPositionsObjektCollection).SerialsTable;
                        foreach (IPositionsEinzelObjekt item in ucObjekte.NeueEinzelObjekte)
                        {
                            item.Delete();
                        }
                        serialstable.Update();
                    }
                }
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Validating the textBox through focus loss also commits its value to the current row.
		/// </summary>
		private void textBox_Validated(object sender, System.EventArgs e)
		{
			ValidateTextBox();
		}

		#endregion

		#region Dispose/InitializeComponent -----------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the base class handles the rest.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjektÜberführungsDialog));
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.buAllesAuswählen = new System.Windows.Forms.Button();
			this.buNichtsAuswählen = new System.Windows.Forms.Button();
			this.buAuswahlUmkehren = new System.Windows.Forms.Button();
			this.stateImageList = new System.Windows.Forms.ImageList(this.components);
			this.lbAusgewählte = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucObjekte = new PositionsObjekteControl();
			this.laSelektion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buEtikettendruck = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(545, 344);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 7;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buOK
			// 
			this.buOK.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.buOK.DialogResult = DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(457, 344);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 6;
			this.buOK.Text = "OK";
			// 
			// buAllesAuswählen
			// 
			this.buAllesAuswählen.FlatStyle = FlatStyle.Popup;
			this.buAllesAuswählen.Location = new System.Drawing.Point(152, 8);
			this.buAllesAuswählen.Name = "buAllesAuswählen";
			this.buAllesAuswählen.Size = new System.Drawing.Size(76, 23);
			this.buAllesAuswählen.TabIndex = 1;
			this.buAllesAuswählen.Text = "Alle";
			this.buAllesAuswählen.Click += new System.EventHandler(this.buAllesAuswählen_Click);
			// 
			// buNichtsAuswählen
			// 
			this.buNichtsAuswählen.FlatStyle = FlatStyle.Popup;
			this.buNichtsAuswählen.Location = new System.Drawing.Point(234, 8);
			this.buNichtsAuswählen.Name = "buNichtsAuswählen";
			this.buNichtsAuswählen.Size = new System.Drawing.Size(76, 23);
			this.buNichtsAuswählen.TabIndex = 2;
			this.buNichtsAuswählen.Text = "Keine";
			this.buNichtsAuswählen.Click += new System.EventHandler(this.buNichtsAuswählen_Click);
			// 
			// buAuswahlUmkehren
			// 
			this.buAuswahlUmkehren.FlatStyle = FlatStyle.Popup;
			this.buAuswahlUmkehren.Location = new System.Drawing.Point(316, 8);
			this.buAuswahlUmkehren.Name = "buAuswahlUmkehren";
			this.buAuswahlUmkehren.Size = new System.Drawing.Size(76, 23);
			this.buAuswahlUmkehren.TabIndex = 3;
			this.buAuswahlUmkehren.Text = "Umkehren";
			this.buAuswahlUmkehren.Click += new System.EventHandler(this.buAuswahlUmkehren_Click);
			// 
			// stateImageList
			// 
			this.stateImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
			this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.stateImageList.Images.SetKeyName(0, "");
			this.stateImageList.Images.SetKeyName(1, "");
			this.stateImageList.Images.SetKeyName(2, "");
			this.stateImageList.Images.SetKeyName(3, "");
			// 
			// lbAusgewählte
			// 
			this.lbAusgewählte.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.lbAusgewählte.Location = new System.Drawing.Point(8, 346);
			this.lbAusgewählte.Name = "lbAusgewählte";
			this.lbAusgewählte.Size = new System.Drawing.Size(384, 23);
			this.lbAusgewählte.TabIndex = 5;
			this.lbAusgewählte.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucObjekte
			// 
			this.ucObjekte.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.ucObjekte.IstBeistellung = false;
			this.ucObjekte.IstEinkauf = false;
			this.ucObjekte.Location = new System.Drawing.Point(0, 32);
			this.ucObjekte.Name = "ucObjekte";
			this.ucObjekte.Protected = false;
			this.ucObjekte.Size = new System.Drawing.Size(635, 306);
			this.ucObjekte.TabIndex = 4;
			// 
			// laSelektion
			// 
			this.laSelektion.Location = new System.Drawing.Point(8, 8);
			this.laSelektion.Name = "laSelektion";
			this.laSelektion.Size = new System.Drawing.Size(80, 23);
			this.laSelektion.TabIndex = 0;
			this.laSelektion.Text = "Selektion";
			this.laSelektion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buEtikettendruck
			// 
			this.buEtikettendruck.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.buEtikettendruck.Location = new System.Drawing.Point(350, 344);
			this.buEtikettendruck.Name = "buEtikettendruck";
			this.buEtikettendruck.Size = new System.Drawing.Size(101, 24);
			this.buEtikettendruck.TabIndex = 8;
			this.buEtikettendruck.Text = "Etikettendruck";
			this.buEtikettendruck.UseVisualStyleBackColor = true;
			this.buEtikettendruck.Click += new System.EventHandler(this.buEtikettendruck_Click);
			// 
			// ObjektÜberführungsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(635, 375);
			this.Controls.Add(this.buEtikettendruck);
			this.Controls.Add(this.laSelektion);
			this.Controls.Add(this.ucObjekte);
			this.Controls.Add(this.lbAusgewählte);
			this.Controls.Add(this.buAllesAuswählen);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buNichtsAuswählen);
			this.Controls.Add(this.buAuswahlUmkehren);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(651, 387);
			this.Name = "ObjektÜberführungsDialog";
			this.Text = "Serien/Chargen überführen";
			this.Load += new System.EventHandler(this.HandleObjektÜberführungsDialogLoadEvent);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ObjektÜberführungsDialog_KeyPress);
			this.ResumeLayout(false);

		}
		#endregion

    }
}
