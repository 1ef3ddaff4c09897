/*
 * Shows the positions of one document as rows of a list view and lays child controls over rows
 * that need free text. Each short-text position gets a label, or a checkbox once a target document
 * has been set. Each position with charge or serial numbers is followed by an empty extra row
 * carrying a label with those numbers. SetAktuellerBeleg chooses the columns for the document type
 * and calls FillListview, which builds every row through UpdateListViewItem. Because the overlays
 * are placed in pixels from row indices, scrolling, arrow keys and UpdateItem reposition them
 * through UpdateControls and UpdateLabel. Ctrl+plus/minus and drag and drop reorder the document's
 * position list, renumber it and rebuild the whole view.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.BugReporterDialoge;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using FiBuModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
	/// <summary>
	/// The rows keep a fixed relation to Beleg.Positionen: a position's row index is its list index
	/// plus the number of extra serial/charge rows before it, and every offset computation below
	/// relies on this.
	/// </summary>
	[DesignerCategory("Form")]
	public class BelegPositionenListView : ZephirListView
    {
		#region	ListView-Spalten
		/// <summary>
		/// The column headers are created and ordered in InitializeComponent. Cells are always
		/// reached through a header's Index, so reordering the AddRange list changes no logic here.
		/// </summary>
		private ColumnHeader chPos;
		protected ColumnHeader chArt;
		private ColumnHeader chArtikelNr;
		private ColumnHeader chBez1;
		protected ColumnHeader chMenge;
		private ColumnHeader chEinheit;
		private ColumnHeader chEPreis;
		private ColumnHeader chRabatt;
		private ColumnHeader chGPreis;
		private ColumnHeader chBez2;
		private ColumnHeader chProjektNr;
		protected ColumnHeader chWarenrestMenge;
		private ColumnHeader chLieferadresse;
		private ColumnHeader chRohertrag;
		private ColumnHeader chMarge;
        /// <summary>
        /// Supplies the row icons that UpdateListViewItem chooses through ImageIndex 0, 1 and 2; an
        /// index of -1 shows no icon.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
		private ColumnHeader chKostenstelle;
		private ColumnHeader chKostenträger;
		private ColumnHeader chSteuerschlüssel;
		private ColumnHeader chFiBuKonto;
        protected ColumnHeader chRetoureMenge;
        protected ColumnHeader chRechnungsrestMenge;
        private ColumnHeader chArtikelNr2;
        private ColumnHeader chZeichnungsnummer;
        private ColumnHeader chVersion;
        private ColumnHeader chBestellnummer;
        private ColumnHeader chTeilsummenzugehörigkeit;
        private ColumnHeader chLiefertermin;
        private ColumnHeader chBestTermin;
        #endregion
        #region Properties
        /// <summary>
        /// Read-only from outside; only SetAktuellerBeleg and FillListview assign the document
        /// behind it.
        /// </summary>
        public IBeleg Beleg
        {
            get
            {
                return beleg;
            }
        }
        /// <summary>
        /// A non-null target turns on Überführungsmodus, under which EnsureLabelInitialized creates
        /// checkboxes instead of labels. Overlays that already exist keep their kind, so this must
        /// be called before the document is filled.
        /// </summary>
        public void SetÜberführungszielBeleg(IBeleg zielBeleg)
        {
            this.zielBeleg = zielBeleg;
        }
        private bool Überführungsmodus
        {
            get { return (zielBeleg != null); }
        }
        /// <summary>
        /// A width of -1 makes the Windows list view size the column to its widest cell text.
        /// </summary>
        public void SetPosNummernAutoSize()
        {
            chPos.Width = -1;
        }
        #endregion
        #region Fields
        private IBeleg zielBeleg;
        private IBeleg beleg;
        /// <summary>
        /// When true, UpdateListViewItem fills the partial-invoice percentage and remaining
        /// quantity columns even if the document itself is no partial invoice.
        /// </summary>
        protected bool abschlagsModus;
        /// <summary>
        /// Number of days passed to Util.AddDays_WorkWeek in the reminder check; it is reread from
        /// the WaWi settings on every SetAktuellerBeleg.
        /// </summary>
        private int liefererinnerungVorFrist;
        /// <summary>
        /// Fetched once from the database connection in the constructor. Every due and reminder
        /// check compares against it, so it does not advance while the control lives, and it stays
        /// default when no user is logged in.
        /// </summary>
        private DateTime currentDate;
        /// <summary>
        /// Row offset at the last overlay update; the scroll and key handlers skip UpdateControls
        /// while the offset is unchanged.
        /// </summary>
        private int lastScrollBarOffsetY;
        /// <summary>
        /// The overlay currently painted in highlight colours; it is set back to the list colours
        /// before another overlay is highlighted.
        /// </summary>
        private Control lastItem;
        /// <summary>
        /// Replaced by the current size in OnSizeChanged whenever the width or the height exceeds
        /// the stored one.
        /// </summary>
        private Size oldSize;
        /// <summary>
        /// Decimal places for the total price; the value is 2 until SetAktuellerBeleg reads
        /// NksPreise from the document.
        /// </summary>
        private int nks = 2;
        /// <summary>
        /// Text-position overlays shown by the last UpdateControls, keyed by position; overlays
        /// still left in it after an update are hidden.
        /// </summary>
        private Hashtable visibleLabels = new Hashtable();
        /// <summary>
        /// Collects the overlays that UpdateLabel shows during one update; it replaces
        /// visibleLabels at the end of that update.
        /// </summary>
        private Hashtable newVisibleLabels = new Hashtable();
        /// <summary>
        /// Serial/charge labels keyed by row index; they are disposed and rebuilt on every fill and
        /// every update.
        /// </summary>
        private Hashtable serienNrLabel = new Hashtable();
        /// <summary>
        /// Maps each text position to its one overlay control; EnsureLabelInitialized adds entries
        /// and ClearAllItems empties the map.
        /// </summary>
        private Hashtable labelPositionsZuordnung = new Hashtable();
        /// <summary>
        /// Last tooltip text and row, so the tooltip is only reset when one of them changes.
        /// </summary>
        private string strOldtext = "";
        private int iOldIndex = -1;
        #endregion

		public BelegPositionenListView()
		{
		    // Enables the standard click and double-click handling of the control.
		    SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);

			InitializeComponent();

            // required while designer is active, in which case Benutzerverwaltung.User.Current is null
            if (User.Current == null) return;

            // mechanism to simply set the types from which the column values are taken to adjust alignment
            ZephirColumnTypes[] types = new ZephirColumnTypes[Columns.Count];

            // Columns without an entry keep the array's default value, which is enum value 0.
            types[chPos.Index] = ZephirColumnTypes.NKSetc0;
            types[chEPreis.Index] = ZephirColumnTypes.Doubleetc2;
            types[chGPreis.Index] = ZephirColumnTypes.Doubleetc2;
            types[chMarge.Index] = ZephirColumnTypes.Doubleetc2;
            types[chMenge.Index] = ZephirColumnTypes.Doubleetc2;
            types[chRabatt.Index] = ZephirColumnTypes.Doubleetc2;
            types[chRechnungsrestMenge.Index] = ZephirColumnTypes.Doubleetc2;
            types[chRetoureMenge.Index] = ZephirColumnTypes.Doubleetc2;
            types[chRohertrag.Index] = ZephirColumnTypes.Doubleetc2;
            types[chLiefertermin.Index] = ZephirColumnTypes.DateTime;
            types[chBestTermin.Index] = ZephirColumnTypes.DateTime;

            SetColumnTypes(types);

            // Zephir-Spezifisches styling
			base.HeaderStyle = ColumnHeaderStyle.Nonclickable;

            // Aus irgendwelchen Gründen ist VB bei der Namensgebung zu doof:
            this.chWarenrestMenge.Name = "chWarenrestMenge";
            this.chRetoureMenge.Name = "chRetoureMenge";
            // The server date is read once here, not per check, so all rows are judged against the
            // same day.
            if (Benutzerverwaltung.User.Current != null)
                currentDate = User.Current.Datenbankverbindung.GetDate();

		}

		/// <summary>
		/// Das ist die einzige Möglichkeit beides zu initialisieren!  
		/// </summary>
		public void SetAktuellerBeleg(IBeleg beleg)
		{
			BelegTyp belegTyp;
            belegTyp = beleg.BelegTyp;

			this.beleg = beleg; // das muss genau vor FillListView passieren
			// damit nicht alle spalten am wort formatiert werden

            nks = ((BelegBase)Beleg).NksPreise;
			
			// Rows, every overlay control and the text-position map are cleared before the columns
			// change, so FillListview creates fresh overlays for the new document.
			ClearAllItems();
			// Margin and gross profit columns are shown only for sales documents;
			// UpdateListViewItem hides them again row by row for other types.
			if (BelegTypen.IsVerkaufbeleg(belegTyp))
			{
				base.ShowColumn(chMarge);
				base.ShowColumn(chRohertrag);
			}
			else
			{
				base.HideColumn(chMarge);
				base.HideColumn(chRohertrag);
			}

			// The confirmed-date column is shown only for the four order types listed here.
			if(belegTyp == BelegTyp.AuftragEingang ||
				belegTyp == BelegTyp.RahmenauftragEingang ||
				belegTyp == BelegTyp.AuftragAusgang ||
				belegTyp == BelegTyp.RahmenauftragAusgang)
			{
				base.ShowColumn(chBestTermin);
			}
			else
			{
				base.HideColumn(chBestTermin);
			}

			// The invoice-rest column is shown only for types outside this list: not invoices, not
			// main documents, and none of the named third-party order, delivery note and framework
			// order types.
			if (!BelegTypen.IsRechnungsbeleg(belegTyp)
                && !BelegTypen.IsHauptbeleg(belegTyp)
				&& belegTyp != BelegTyp.FremdauftragEingang 
				&& belegTyp != BelegTyp.FremdauftragAusgang
				&& belegTyp != BelegTyp.LieferscheinAusgang
				&& belegTyp != BelegTyp.LieferscheinEingang
				&& belegTyp != BelegTyp.RahmenauftragAusgang
				&& belegTyp != BelegTyp.RahmenauftragEingang)
			{
				base.ShowColumn(chRechnungsrestMenge);
			}
			else
			{
				base.HideColumn(chRechnungsrestMenge);
			}

			// The header text is set in both branches. Goods issue reads as the possible take-back
			// quantity, goods receipt as the possible return quantity, an outgoing delivery note
			// as the goods quantity, and every other type as Warenrest.
			if ( BelegTypen.IsRechnungsbeleg(belegTyp)
				|| belegTyp == BelegTyp.LieferscheinEingang
				||	belegTyp == BelegTyp.Wareneingang
				||	belegTyp == BelegTyp.Warenausgang)
			{
				base.HideColumn(chWarenrestMenge);
				if(belegTyp == BelegTyp.Warenausgang)
				{
					chWarenrestMenge.Text = "mgl. Rücknahmemenge";
				}
				else if(belegTyp == BelegTyp.Wareneingang)
				{
					chWarenrestMenge.Text = "mgl. Rückgabemenge";
				}
				else
				{
					chWarenrestMenge.Text = "Warenrest";
				}
			}
			else
			{
				base.ShowColumn(chWarenrestMenge);
				if(belegTyp == BelegTyp.LieferscheinAusgang)
				{
					chWarenrestMenge.Text = "Warenmenge";
				}
				else
				{
					chWarenrestMenge.Text = "Warenrest";
				}
			}

			// Reread on each call, so a changed setting applies from the next document on.
			liefererinnerungVorFrist = WaWiEinrichtung.GetEinrichtung().LiefererinnerungVorFrist;

            // These hides run after the earlier show/hide choices, so for project documents they
            // override them: all price, accounting and subtotal columns disappear.
            if (belegTyp == BelegTyp.Projekt)
            {
                base.HideColumn(chBestellnummer);
                base.HideColumn(chBestTermin);
                base.HideColumn(chEPreis);
                base.HideColumn(chFiBuKonto);
                base.HideColumn(chGPreis);
                base.HideColumn(chKostenstelle);
                base.HideColumn(chKostenträger);
                base.HideColumn(chMarge);
                base.HideColumn(chRabatt);
                base.HideColumn(chRechnungsrestMenge);
                base.HideColumn(chRohertrag);
                base.HideColumn(chSteuerschlüssel);
                base.HideColumn(chTeilsummenzugehörigkeit);
            }

            // Purchase requests lose prices, discount, invoice rest, gross profit and subtotals,
            // but the cost-accounting columns keep their earlier state.
            if (belegTyp == BelegTyp.Kaufantrag)
            {
                base.HideColumn(chEPreis);
                base.HideColumn(chGPreis);
                base.HideColumn(chRabatt);
                base.HideColumn(chRechnungsrestMenge);
                base.HideColumn(chRohertrag);
                base.HideColumn(chTeilsummenzugehörigkeit);
            }

			// Fills without a progress dialog; beleg was assigned above, so FillListview and the
			// row builder read the same document.
			this.FillListview(beleg, false);
		}

		protected override void WndProc(ref Message m)
		{
		    // The native processing runs first; the code below only reacts to messages that were
		    // already handled.
		    base.WndProc (ref m);
            
			// A reflected notification carries an NMHDR in lParam. For a double-click the event is
			// raised as one left click at the cursor position, converted to client coordinates.
			if(m.Msg == 0x204e) // OCM_NOTIFY
			{
				Interop.NMHDR hdr = (Interop.NMHDR) m.GetLParam(typeof(Interop.NMHDR));

				if(hdr.code == (-3)) // NM_DBLCLK
				{
					Point p = PointToClient(Control.MousePosition);
					MouseEventArgs args = new MouseEventArgs(MouseButtons.Left,1,p.X,p.Y,0);
					OnDoubleClick(args);
				}
			}
            // IndexChanged findet leider immer vor dem Scrollen statt,
            // also brauchen wir einen Grund zur Aktion
            if (m.Msg == 0x20a // WM_MOUSEWHEEL
                || m.Msg == 0x115 // WM_VSCROLL
                || m.Msg == 0x114) // WM_HSCROLL
            {
                // Overlays are repositioned only when the first visible row really changed. Any
                // exception from UpdateControls is discarded, and the new offset is still stored.
                if (lastScrollBarOffsetY != ScrollBarOffsetY())
                {
                    try
                    {
                        UpdateControls();
                    }
                    catch
                    {
                        // viele Möglichkeiten der Exception
                    }
                    lastScrollBarOffsetY = ScrollBarOffsetY();
                }
            }
		}

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // && binds tighter than ||, so Left and Right always trigger an update, while Up, Down
            // and the page keys trigger one only when the row offset changed.
            if (e.KeyData == Keys.Left || e.KeyData == Keys.Right || // wegen der Spaltenbreiten
                (e.KeyData == Keys.Up || e.KeyData == Keys.Down ||
                e.KeyData == Keys.PageDown || e.KeyData == Keys.PageUp) // wegen der Höhe
                && ScrollBarOffsetY() != lastScrollBarOffsetY)
            {
                UpdateControls();
                lastScrollBarOffsetY = ScrollBarOffsetY();
            }
        }

        public virtual void UpdateControls()
        {
            // ClearAllItems sets this flag, so an update arriving in the middle of a clear does
            // nothing.
            if (isClearing)
                return;
            // With no rows there is nothing to place; the overlays that are still shown are only
            // hidden.
            if (Items.Count == 0)
            {
                foreach (Control control in visibleLabels.Values)
                {
                    control.Visible = false;
                }
                return;
            }

            BeginUpdate();
            try
            {
            newVisibleLabels = new Hashtable();
            // soY is the first visible row; eoY estimates the last one from the control height and
            // is capped at the last row and the last position index. Example: Height 170,
            // ItemHeight 17 and soY 4 give 14, unless fewer rows exist.
            int soY = ScrollBarOffsetY();
            int eoY = Math.Min(soY + Height / ItemHeight, Items.Count-1);
            eoY = Math.Min(eoY, Beleg.Positionen.Count - 1);

			// The old serial labels are disposed before the map is cleared; in the other order
			// they would stay on the control without any reference.
			this.LabelsNichtSchichtbar();
			this.serienNrLabel.Clear();
			int znzaehler = 0;

			// Article data caching is forced on for the loop, and the finally block restores the
			// caller's setting even when the loop throws.
			bool chgonverwalt = Artikel.CacheDataFromDB;
            Artikel.CacheDataFromDB = true;
            try
            {
                // znzaehler counts the serial/charge positions met so far, which shifts the row of
                // every later position. Example: position 0 has serials and position 1 is text, so
                // the rows are 0 article, 1 serial label, 2 text. At i=0 the label goes to row 1;
                // at i=1 the text overlay goes to row 2.
                for (int i = 0; i < Beleg.Positionen.Count; i++)
                {
				    if(Beleg.Positionen[i].PositionsTyp == PositionsTyp.Artikelposition)
				    {
					    IArtikelPosition ap = Beleg.Positionen[i] as IArtikelPosition;
					    if(ap.SerialBehandlung != SerialBehandlung.Keine  
						    || ap.ChargenBehandlung != ChargenBehandlung.Keine)
					    {
						    znzaehler ++;
						    // The counter is raised before the check, so i + znzaehler is the row
						    // of the extra label just below the position. The label is built only
						    // when that row is at or below soY and the position index is within
						    // eoY.
						    if (i + znzaehler >= soY && i <= eoY)
							    Labelbauen(ap, znzaehler);
					    }
				    }

                    if (i + znzaehler >= soY && i <= eoY
				    && Beleg.Positionen[i].PositionsTyp == PositionsTyp.TextKurz)
			            {
                        // The text overlay's row is i + znzaehler. Removing the overlay from the
                        // old map keeps the hide loop below from hiding it again.
                        UpdateLabel(i + znzaehler, (ITextPosition)Beleg.Positionen[i]);
                        visibleLabels.Remove(Beleg.Positionen[i]);
                    }
			
                }
            }
            finally
            {
                Artikel.CacheDataFromDB = chgonverwalt;
            }

            // Whatever is left in the old map was not placed in this pass and is hidden.
            foreach (Control control in visibleLabels.Values)
            {
                control.Visible = false;
            }

            visibleLabels = newVisibleLabels;
            }
            finally
            {
			EndUpdate();
            }
        }

        /// <summary>
        /// Converts a row index to pixels as HeaderHeight + (index − first visible row) ×
        /// ItemHeight. Example: header 20, item height 17, row 6 with offset 4 gives y = 54. A row
        /// scrolled above the header is hidden, but its text is still refreshed. The method returns
        /// null when the position has no overlay.
        /// </summary>
        private Control UpdateLabel(int index, ITextPosition pos)
        {
            Control label = (Control)labelPositionsZuordnung[(object)pos];
            int xLeft = -ScrollBarOffsetX();
            int y = HeaderHeight + (index - ScrollBarOffsetY()) * ItemHeight;
            if (label != null)
            {
                if (y >= HeaderHeight)
                {
                    newVisibleLabels[(object)pos] = (object)label;
                    label.Location = new Point(xLeft, y);
                    label.Visible = true;
                }
                else
                    label.Visible = false;
                label.Text = pos.Text;
            }
            return label;
        }

		public void UpdateItem(IPosition pos)
		{
			// The search starts at the position's own index because extra rows only push rows
			// further down, never up; rows are then matched by database ID.
			int index = Beleg.Positionen.IndexOf(pos);
			for(int i = index; i < Items.Count; i++)
			{
				ListViewItem lvi = Items[i];
				if(lvi.Tag != null)
				{
					IDatabaseRow row = lvi.Tag as IDatabaseRow;
					if(row !=null)
					{
						if(row.ID == pos.ID)
						{
							if(lvi.Tag is IArtikelPosition)
							{
								// Counter 0 is enough for article rows, because UpdateListViewItem
								// only uses the counter for text positions.
								UpdateListViewItem(lvi,pos, 0);
								break;
							}
							else if(lvi.Tag is ITextPosition)
							{
								ITextPosition posi = lvi.Tag as ITextPosition;
                                UpdateLabel(lvi.Index, posi);
								break;
							}
						}
					}
				}
			}
			// Repaints the view so the rewritten cells and the moved overlay become visible.
			Refresh();
		}
        
		protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The previously highlighted overlay gets the list colours back before a new one may
            // be highlighted.
            if (lastItem != null)
            {
                lastItem.ForeColor = ForeColor;
                lastItem.BackColor = BackColor;
            }
            if (SelectedIndices.Count != 0)
            {
                IPosition pos = (IPosition)Items[SelectedIndices[0]].Tag;
                // Text rows are covered by their overlay, so the overlay itself is painted in the
                // system highlight colours to show the selection.
                if (pos is ITextPosition)
                {
                    lastItem = (Control)labelPositionsZuordnung[(object)pos];
                    if (lastItem != null)
                    {
                        lastItem.BackColor =
                            SystemColors.Highlight;
                        lastItem.ForeColor =
                            SystemColors.HighlightText;
                    }
                }
            }
            // The base handler runs last, so its subscribers already see the overlay highlight.
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// These expose the current indices of the type and quantity columns to callers.
        /// </summary>
        public int SpaltenIndexTyp { get { return chArt.Index; } }
        public int SpaltenIndexMenge { get { return chMenge.Index; } }
        public int SpaltenIndexWarenMenge { get { return chWarenrestMenge.Index; } }
        public int SpaltenIndexRechnungsMenge { get { return chRechnungsrestMenge.Index; } }

        /// <summary>
        /// Virtual so that derived views can show a different quantity text in the quantity column.
        /// </summary>
        protected virtual string Mengenanzeige(IArtikelPosition pos)
        {
            return Format.Menge(pos.Menge);
        }

        private bool IsFällig(IArtikelPosition ap)
        {
            // A confirmed due date takes precedence over the normal one.
            var faelligkeitsdatum = (ap.bestFälligkeitsDatum == null) ? ap.FälligkeitsDatum : ap.bestFälligkeitsDatum;
            // The position counts as due only when a normal due date exists and today's date lies
            // past the chosen date.
            if (ap.FälligkeitsDatum != null && currentDate > faelligkeitsdatum.Date)
            {
                // Only incoming and outgoing orders can be due. The open quantity is compared with
                // the invoiced quantity for invoice types and with the called-off quantity for all
                // other types.
                if (((IPosition)ap).Beleg.BelegTyp == BelegTyp.AuftragEingang
                    || ((IPosition)ap).Beleg.BelegTyp == BelegTyp.AuftragAusgang)
                {
                    return BelegTypen.IsRechnungsbeleg(((IPosition)ap).Beleg.BelegTyp) ? ap.Menge != ap.InRechnung : ap.Menge != ap.AbgerufeneMenge;
                }
            }

            return false;
        }

        private bool MaxLiefermengeAnzeigen(IArtikelPosition ap)
        {
			// The lieferbarkeit hint applies only to outgoing orders and delivery notes with stock
			// management whose quantity is not yet fully called off.
			if(Beleg.BelegTyp == BelegTyp.AuftragAusgang
				|| Beleg.BelegTyp == BelegTyp.LieferscheinAusgang)
			{
                if (ap.Bestandsführung == true)
				{
					return (ap.Menge != ap.AbgerufeneMenge);
				}
			}
			return false;
		}

        private bool LiefererinnerungAnzeigen(IArtikelPosition pos)
        {
            // A confirmed due date takes precedence over the mapped delivery deadline.
            var lieferfrist = (pos.bestFälligkeitsDatum == null) ? pos.MappedLieferfrist : pos.bestFälligkeitsDatum;
            if (Beleg.BelegTyp == BelegTyp.AuftragAusgang
                || Beleg.BelegTyp == BelegTyp.Lieferung)
            {
                // A reminder is due when the document is still open and the deadline falls on or
                // before today plus liefererinnerungVorFrist days, as counted by AddDays_WorkWeek;
                // it applies only while part of the quantity is still open.
                if (lieferfrist != null && !Beleg.VorgangAbgeschlossen &&
                    Util.AddDays_WorkWeek(currentDate, liefererinnerungVorFrist) >= lieferfrist.Date)
                {
                    return pos.Menge != pos.AbgerufeneMenge;
                }
            }
            return false;
        }

		/// <summary>
		/// mit dieser methode ausgestatten wird kein Positionswert geändert!
		/// </summary>
        public virtual void FillListview(IBeleg beleg, bool prozessAnzeigen)
        {
            // A null document leaves the view and the stored document unchanged.
            if (beleg == null)
                return;

            // The old serial labels are disposed first, because the loop below builds new ones and
            // adds them under row keys.
            LabelsNichtSchichtbar();
            serienNrLabel.Clear();

            try
            {
                // The selection is remembered by its tag and restored after the rebuild through
                // FindByTag.
                object lastTag = null;

                if (SelectedItems != null && SelectedItems.Count > 0)
                    lastTag = SelectedItems[0].Tag;

                // Caching of cost centres and tax keys stays on for the whole fill; the finally
                // block always sets it back to false.
                Kostenstelle.CacheDataFromDB_Kostenstelle = true;
                Steuerschlüssel.CacheDataFromDB = true;

                // The progress dialog is only started for 250 positions or more, and only when the
                // caller asks for it.
                if (prozessAnzeigen && beleg.Positionen.Count >= 250)
                {
                    ProgressDialogAsync.StartProgressbar(null, WindowsControlLibrary.Globalization.Sprachtools.Translate("Beleg wird geladen."));
                }

                this.beleg = beleg;

                int counter = 0;

                // Only the rows are cleared; text overlays stay in labelPositionsZuordnung and are
                // reused by GetLabelFromPosition.
                Items.Clear();

                for (var index = 0; index < beleg.Positionen.Count; index++)
                {
                    var position = beleg.Positionen[index];
                    System.Windows.Forms.ListViewItem listViewItem =
                        new System.Windows.Forms.ListViewItem(new string[Columns.Count]);
                    // counter equals the number of extra rows added so far, which
                    // UpdateListViewItem needs to find a text position's row.
                    UpdateListViewItem(listViewItem, position, counter);
                    Items.AddOptimiert(listViewItem);
                    if (listViewItem.Tag is IArtikelPosition)
                    {
                        IArtikelPosition tag = (IArtikelPosition) listViewItem.Tag;
                        // Each position with serial or charge handling gets an empty row after it.
                        // The counter is raised before Labelbauen, so the label lands on that new
                        // row, which has a null Tag.
                        if (tag.SerienNrVerwOhneArtikelLaden != SerienNrVerw.Keine
                            || tag.ChargenNrVerwOhneArtikelLaden != ChargenNrVerw.Keine)
                        {
                            counter++;
                            System.Windows.Forms.ListViewItem lvi2 = new System.Windows.Forms.ListViewItem();
                            Labelbauen(tag, counter);
                            Items.AddOptimiert(lvi2);
                        }
                    }
                }

                Items.ShowAddedListViewItems();

                if (lastTag != null)
                {
                    var newItem = FindByTag(lastTag);
                    if (newItem != null)
                        newItem.Selected = true;
                }
            }
            finally
            {
                // The same condition as at the start decides whether a dialog has to be closed.
                if (prozessAnzeigen && beleg.Positionen.Count >= 250)
                {
                    ProgressDialogAsync.DisposeProgressbar();
                }
                Kostenstelle.CacheDataFromDB_Kostenstelle = false;
                Steuerschlüssel.CacheDataFromDB = false;
            }
        }

        public virtual void UpdateListViewItem(System.Windows.Forms.ListViewItem lvi, IPosition pos, int counter)
        {
            // The tag is set before the null check, so a row for a null position ends up with a
            // null Tag.
            lvi.Tag = pos;
            
            if (pos == null)
                return;

            if (pos is IArtikelPosition)
            {
                BelegTyp belegTyp = pos.Beleg.BelegTyp;
                // zum lokalisieren etwaiger Fehler
                int verzeweigung = 0;
                try 
                {
                    var ap = pos as IArtikelPosition;
                    var faelligkeitsdatum = (ap.bestFälligkeitsDatum == null) ? ap.FälligkeitsDatum : ap.bestFälligkeitsDatum;
                    // The first matching case wins: fully processed gives no icon, overdue order
                    // gives icon 1, fully deliverable outgoing position gives 0, due reminder
                    // gives 2, and goods movement not yet posted to stock gives 1.
                    if (BelegTypen.IsRechnungsbeleg(belegTyp) ?
                        ap.Menge == ap.InRechnung : ap.Menge == ap.AbgerufeneMenge)
                        lvi.ImageIndex = -1;
                    else if (
                        (ap.FälligkeitsDatum != null && currentDate > faelligkeitsdatum.Date) 
                        && (belegTyp == BelegTyp.AuftragEingang || belegTyp == BelegTyp.AuftragAusgang) 
                        && (BelegTypen.IsRechnungsbeleg(belegTyp) ? ap.Menge != ap.InRechnung : ap.Menge != ap.AbgerufeneMenge))
                        lvi.ImageIndex = 1;
                    else if (
                        (belegTyp == BelegTyp.AuftragAusgang || belegTyp == BelegTyp.LieferscheinAusgang) 
                        && ap.Bestandsführung 
                        && ap.Menge != ap.AbgerufeneMenge 
                        && ap.GetMaxLieferMenge(LieferbarkeitsTyp.Total, false, false) >= ap.Menge)
                        lvi.ImageIndex = 0;
                    else if (LiefererinnerungAnzeigen(ap))
                        lvi.ImageIndex = 2;
                    else if ((belegTyp == BelegTyp.Wareneingang 
                        || belegTyp == BelegTyp.Warenausgang 
                        || belegTyp == BelegTyp.Lieferung 
                        || belegTyp == BelegTyp.RetoureEingang
                        || belegTyp == BelegTyp.RetoureAusgang)
                        && ap.Bestandsführung
                        && !ap.Lagerbebucht)
                        lvi.ImageIndex = 1;
                    else
                        lvi.ImageIndex = -1;
                    verzeweigung = 1;
                    // The position is treated as not printed when its print view has the
                    // DruckUnterdrücken bit set.
                    bool nichtaufdruckende = !((((IPosition)ap).ArtikelDruckAnsicht & ArtikelDruckAnsicht.DruckUnterdrücken)==0);
                    // With manual numbering the alternative number is shown. Otherwise only
                    // printed positions get a number, and suppressed ones leave the cell as it is.
                    if((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
                    {
                        lvi.SubItems[chPos.Index].Text = ap.BelegPositionsNummerAlternativ;
                    }
                    else if(!nichtaufdruckende)
                    {
                        lvi.SubItems[chPos.Index].Text = ap.BelegPositionsNummer;
                    }
                    // Builds the type code from the position type's abbreviation. '!' marks
                    // serial/charge handling, '*' marks an alternative position, and parentheses
                    // mark suppressed printing, so code K with all three becomes "(K!*)".
                    string t = BelegeToolkit.PositionsTypKürzel(pos.PositionsTyp);
                    if (ap.SerienNrVerwOhneArtikelLaden != SerienNrVerw.Keine || 
                        ap.ChargenNrVerwOhneArtikelLaden != ChargenNrVerw.Keine)
                        t += '!';
                    if (ap.AlternativPosition != AlternativPosition.Normal)
                            t += '*';
                    if (nichtaufdruckende)
                        t = '(' + t + ')';
                    lvi.SubItems[chArt.Index].Text = t;
                    verzeweigung = 2;
                    
                    // For lot consumption the number is read from the loaded article, or "*" when
                    // no article is loaded.
                    if (pos.PositionsTyp == PositionsTyp.LosVerbrauch)
                        lvi.SubItems[chArtikelNr.Index].Text = (ap.Artikel != null) ? ap.Artikel.Artikelnummer : "*";
                    else
                        lvi.SubItems[chArtikelNr.Index].Text = ap.ArtikelNummer;

                    lvi.SubItems[chArtikelNr2.Index].Text = ap.ArtikelNummer2;
                    
                    string zng = ap.Zeichnungsnummer;
                    string version = ap.Version;
                    // With single objects, the first one's drawing number and version are shown,
                    // and ",..." is appended when there are more.
                    if (ap.EinzelObjekte.Count != 0)
                    {
                        zng = ap.EinzelObjekte[0].Zeichnungsnummer;
                        version = ap.EinzelObjekte[0].Version;
                        if (ap.EinzelObjekte.Count > 1)
                        {
                            zng += ",...";
                            version += ",...";
                        }
                    }
                    verzeweigung = 3;
                    lvi.SubItems[chZeichnungsnummer.Index].Text = zng;
                    lvi.SubItems[chVersion.Index].Text = version;

                    // Bits 0 to 8 of the subtotal membership become the characters '1' to '9', and
                    // an unset bit becomes '.'. Example: value 5 sets bits 0 and 2 and gives
                    // "1.3......".
                    char[] tsumzug = new char[9];
                    for (int i = 0; i < 9; i++)
                    {
                        if ((ap.TeilsummenZugehörigkeit & (1 << i)) != 0)
                            tsumzug[i] = (char)(49 + i);
                        else
                            tsumzug[i] = '.';
                    }
                    lvi.SubItems[chTeilsummenzugehörigkeit.Index].Text = new string(tsumzug);

                    verzeweigung = 4;

                    lvi.SubItems[chBestellnummer.Index].Text = ap.Bestellnummer;

                    
                    lvi.SubItems[chBez1.Index].Text = ap.Bezeichnung1;
                    lvi.SubItems[chBez2.Index].Text = ap.Bezeichnung2;
                    lvi.SubItems[chEinheit.Index].Text = ap.Einheit;

                    // Rest kann immer mal negativ werden, wenn der Kunde statt 10 Stück schon 11 haben will
                    lvi.SubItems[chRechnungsrestMenge.Index].Text = Format.Menge(ap.Menge - ap.InRechnung);

                    // In the partial-invoice view, RetoureMenge shows a percentage,
                    // max(AbschlagsMenge, InRechnung) * 100 / PosMengeImHB, left at 0 when Menge
                    // or PosMengeImHB is 0. Example: 3, 2 and 12 give 25. In abschlagsModus the column shows 75
                    // and Warenrest shows Menge minus 3.
                    if (BelegBase.IsAbschlagsrechnung(beleg) || abschlagsModus)
                    {
                        // parent-beleg hat mehrere teilrechnungen
                        decimal retoure = ap.Menge;
                        decimal zielmengeprozent = Math.Max(ap.AbschlagsMenge, ap.InRechnung);
                        if (retoure != 0)
                            retoure = ap.PosMengeImHB != 0 ? FMath.Round(zielmengeprozent * 100 / ap.PosMengeImHB) : 0;
                        if (abschlagsModus)
                        {
                            retoure = 100 - retoure;
                            lvi.SubItems[chWarenrestMenge.Index].Text = Format.Menge(ap.Menge - zielmengeprozent);
                        }
                        else
                        {
                            lvi.SubItems[chWarenrestMenge.Index].Text = Format.Menge(ap.AbschlagsMenge);
                        }

                        lvi.SubItems[chRetoureMenge.Index].Text = retoure.ToString("n2");
                    }
                    else
                    {
                        lvi.SubItems[chWarenrestMenge.Index].Text = Format.Menge(ap.Menge - ap.AbgerufeneMenge);
                        lvi.SubItems[chRetoureMenge.Index].Text = Format.Menge(ap.Menge - ap.RetoureMenge);
                    }

                    // Goes through the virtual Mengenanzeige so that derived views control the
                    // quantity text.
                    lvi.SubItems[chMenge.Index].Text = Mengenanzeige(ap);
                    // The discount is rounded to one decimal place before formatting and gets a
                    // percent sign.
                    lvi.SubItems[chRabatt.Index].Text = Format.NKSMinAnzeige(Math.Round(ap.Rabatt, 1)) + '%';

                    verzeweigung = 5;

                    // An empty date shows an empty cell; otherwise only the date part is shown, in
                    // short format.
                    lvi.SubItems[chLiefertermin.Index].Text = ap.MappedLieferfrist == null ? "" : ap.MappedLieferfrist.Date.ToShortDateString();
                    lvi.SubItems[chBestTermin.Index].Text = ap.bestFälligkeitsDatum == null ? "" : ap.bestFälligkeitsDatum.Date.ToShortDateString();
                    // Purchase documents use the purchase unit-price format and all other types
                    // the sales format.
                    lvi.SubItems[chEPreis.Index].Text = BelegTypen.IsEinkaufbeleg(belegTyp) ?
                        Format.Einzelpreis(ap.EinzelPreis) : Format.EinzelpreisVK(ap.EinzelPreis);
                    // Only normal positions show a total, computed from price, price unit,
                    // quantity and discount, passed through the document's WertAnzeigen and
                    // rounded to nks places. Alternative positions show none.
                    if (ap.AlternativPosition == AlternativPosition.Normal)
                    {
                        lvi.SubItems[chGPreis.Index].Text =
                            Format.Währung(Beleg.WertAnzeigen(Belege.PositionsGesamtpreisBerechnen(ap.EinzelPreis, ap.PreisProMenge,
                                ap.Menge, ap.Rabatt, 12, ap.bVerkaufseinheitAusgewählt), nks));
                    }
                    else
                    {
                        lvi.SubItems[chGPreis.Index].Text = "";
                    }
                    
                    verzeweigung = 6;

                    // Without a delivery address the cell keeps its earlier text.
                    if (ap.Lieferanschrift != null) 
                        lvi.SubItems[chLieferadresse.Index].Text = ap.Lieferanschrift.ToString();

                    // Other types hide the column again for each row, in addition to the choice
                    // made in SetAktuellerBeleg.
                    if(BelegTypen.IsVerkaufbeleg(belegTyp))
                    {
                        lvi.SubItems[chRohertrag.Index].Text = Format.Währung(ap.Rohertrag);
                    }
                    else
                    {
                        base.HideColumn(chRohertrag);
                    }
                    if(BelegTypen.IsVerkaufbeleg(belegTyp))
                    {
                        lvi.SubItems[chMarge.Index].Text = Format.NKSMinAnzeige(Math.Round(ap.Marge, 1)) + '%';
                    }
                    else
                    {
                        base.HideColumn(chMarge);
                    }

                    // Each accounting reference shows an empty cell when it is missing.
                    lvi.SubItems[chSteuerschlüssel.Index].Text = ap.Steuerschlüssel == null ? "" : ap.Steuerschlüssel.StSchlNr.ToString();
                    lvi.SubItems[chKostenstelle.Index].Text = ap.Kostenstelle == null ? "" : ap.Kostenstelle.Bezeichnung;
                    lvi.SubItems[chKostenträger.Index].Text = ap.Kostenträger == null ? "" : ap.Kostenträger.Bezeichnung;
                    lvi.SubItems[chFiBuKonto.Index].Text = ap.FiBuKonto == null ? "" : ap.FiBuKonto.KontoNr.ToString();
                    lvi.SubItems[chProjektNr.Index].Text = (ap.Projekt == null) ? "" : ap.Projekt.Nummer.ToString();
                    
                    verzeweigung = 7;
                    // Flag 2 or 3 appends " X" to the number and flag 1 or 3 appends " #" to the
                    // type, so flag 3 gets both marks.
                    if (ap.FremdleistungFlag == 2 || ap.FremdleistungFlag == 3)
                        lvi.SubItems[chPos.Index].Text += " X";
                    if (ap.FremdleistungFlag == 1 || ap.FremdleistungFlag == 3)
                        lvi.SubItems[chArt.Index].Text += " #";
                }
                catch (NullReferenceException e)
                {
                    // Only null references are caught. The dialog names the last block reached,
                    // leaves the program running, and keeps the row partly filled; other
                    // exceptions propagate.
                    new ErrorDialog(e, "Funktionsbereich: " + verzeweigung) { ExitOnButtonClick = false }.ShowDialog();
                }
            }
            else if (pos is ITextPosition)
            {

                ITextPosition textpos = (ITextPosition)pos;
                // The text position's row is its list index plus the extra rows counted before it;
                // the row is stored on the position for the mouse handlers.
                textpos.Index = beleg.Positionen.IndexOf(pos) + counter;
                Control label = GetLabelFromPosition(textpos, textpos.Index);
                if (label != null)
                {
                    int xLeft = -ScrollBarOffsetX();
                    int y = HeaderHeight + (textpos.Index - ScrollBarOffsetY()) * ItemHeight;
                    label.Location = new Point(xLeft, y);
                    // The overlay spans the whole client width so that it covers every column of
                    // its row.
                    label.Width = ClientSize.Width;
                    label.Text = textpos.Text;
                    label.Tag = textpos;
                }
            }
        }
		#region Import Export

        /// <summary>
        /// Creates a blank row with one empty cell per column, tagged with the position; it is not
        /// added to the list.
        /// </summary>
        public ListViewItem CreateItem(IPosition position, bool loading)
        {
            return new ListViewItem(new string[Columns.Count]) { Tag = position };
        }

		#endregion

        public void RefreshItems()
        {
			// Without a document only a repaint is possible; with one, the whole list is rebuilt.
			if(beleg == null)
			{
				// nur die Ansicht refreshen (zB nach Höhenänderung)
				Refresh();
			}
			else
			{
				// vollkommen neu einlesen
				FillListview(beleg, false);
			}
		}

		public override void Refresh()
		{
			base.Refresh();
		}

        /// <summary>
        /// Only records sizes; no layout is changed here.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
			base.OnSizeChanged(e);

			#region schrumpfende Controls wegen AnchorStyles vergrößern/ Weiteres schrumpfen verhindern
			Size size = Size;
            if (size.Width > oldSize.Width || Size.Height > oldSize.Height)
            {
                oldSize = Size;
            }
            #endregion
		}
        
        #region Mouse-Events der Labels
        void Label_MouseDown(object sender, MouseEventArgs e)
        {
            // Text positions use their stored row index; other positions use their list index.
            IPosition pos = (IPosition)((Control)sender).Tag;
            int indexSelected = (pos is ITextPosition ? ((ITextPosition)pos).Index
                : Beleg.Positionen.IndexOf(pos));
            if (lastItem != null)
            {
                lastItem.ForeColor = ForeColor;
                lastItem.BackColor = BackColor;
            }
            // The clicked overlay is highlighted at once, before the list selection changes.
            lastItem = (Control)labelPositionsZuordnung[(object)pos];
            lastItem.BackColor =
                SystemColors.Highlight;
            lastItem.ForeColor =
                SystemColors.HighlightText;
            // The selection only changes when the overlay's row is not already the first selected
            // row. Afterwards Click is raised, so the overlay behaves like a click on its row.
            if (SelectedIndices.Count == 0 || SelectedIndices[0] != indexSelected)
            {
                Focus();
                if (SelectedIndices.Count <= 1)
                {
                    if (SelectedIndices.Count > 0)
                    {
                        Items[SelectedIndices[0]].Selected = false;
                    }
                    Items[indexSelected].Selected = true;
                    Items[indexSelected].Focused = true;
                }
                else
                {
                    // With several rows selected, MultiSelect is switched off around the selection
                    // and then restored to its former value.
                    bool hold = MultiSelect;
                    MultiSelect = false;
                    Items[indexSelected].Selected = true;
                    Items[indexSelected].Focused = true;
                    MultiSelect = hold;
                }
                OnClick(new EventArgs());

            }
            // A right click opens the list's context menu at the cursor.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu.Show(this, PointToClient(Cursor.Position));
            }
        }
        void Label_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
            {
                // Starts dragging the row behind the overlay; OnDragDrop expects a ListViewItem as
                // data.
                DoDragDrop(FindByTag(((Control)sender).Tag), DragDropEffects.Move);
            }
        }
        void Label_DoubleClick(object sender, EventArgs e)
        {
            IPosition pos = (IPosition)((Control)sender).Tag;
            // Raises the list's double-click and item-activate events so that handlers for rows
            // also serve text overlays.
            OnDoubleClick(new EventArgs());
            OnItemActivate(new EventArgs());
        }
        #endregion
		/// <summary>
		/// Löscht Everything aber setzt den Beleg nicht auf null
		/// </summary>
		public override void Empty()
		{
			// Removes rows and overlays but keeps the document, so RefreshItems can rebuild the
			// list.
			ClearAllItems();
		}
        #region RemoveAllItems

        bool isClearing;
        /// <summary>
        /// Controls.Clear also removes the serial labels along with the text overlays.
        /// BeginUpdate/EndUpdate keep the list from repainting between the steps.
        /// </summary>
        public virtual void ClearAllItems()
        {
            // verhindert, dass während eines Clear noch UpdateControls aufgerufen wird
            isClearing = true;
            BeginUpdate();
            Items.Clear();
            Controls.Clear();
            labelPositionsZuordnung.Clear();
            visibleLabels.Clear();
            EndUpdate();
            isClearing = false;
        }

        #endregion
		/// <summary>
		/// Converts a point to a row index as first visible row + (y − HeaderHeight) / ItemHeight.
		/// Example: header 20, item height 17, offset 5 and y 71 give 5 + 51/17 = 8. A point above
		/// the header can give a negative index.
		/// </summary>
		public int GetItemIndexAt(Point p)
		{
			return ScrollBarOffsetY() + (p.Y - HeaderHeight) / ItemHeight;
		}
		#region Überschriebene Ereignisse

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Reordering needs an editable, enabled list with a selection; otherwise the key goes
			// to the base handling.
			if(Protected == false && base.Enabled && SelectedItems.Count > 0)
			{
				int i = SelectedIndices[0];
				int ii = i;

                IPosition pos = (IPosition)Items[i].Tag;
				if(pos == null)
					return false;

				if(keyData == (Keys.Oemplus | Keys.Control) ||
					keyData == (Keys.Add | Keys.Control))
				{
					// nach unten verschieben
					if(Beleg.Positionen.Count < Items.Count)
					{
						// With extra rows present, the row index no longer equals the list index,
						// so the index is recomputed from the position's number.
						i = pos.BelegPosition - 1; // bei enabled ListView wird nummerierung um 1 erhöht
					}

					if(i < Beleg.Positionen.Count - 1)
					{
						Beleg.Positionen.Remove(pos);
						// Example: with A (serials), B and C the rows are A0, S1, B2, C3. Moving B
						// gives i = 1, B is inserted at 2, and i becomes row 3, where B sits after
						// the refill.
						Beleg.Positionen.Insert(++i, pos); // vor dem nächstem anzeigen eintrag
						i = ii + 1;
						pos.SetPosition();
                        UnselectAll();
					}
					// Positions are renumbered before the refill, so the displayed numbers follow
					// the new order.
					Belege.PositionenNeuNummerieren(Beleg, PosNummerierungsOptionen.Alle); // wichtig, sonst positionsnummern um 1 verfälscht
					FillListview(Beleg,false);

					// If the target row is an extra serial row, which has a null Tag, the row
					// after it is selected.
					if(Items[i].Tag == null) // wenn die darunterliegende Position ein Label ist, die amchste selektieren!
					{
						Items[i+1].Selected = true;
						Items[i+1].Focused = true;
					}
					else
					{
						Items[i].Selected = true;
						Items[i].Focused = true;
					}

					// Returning true consumes the shortcut so that the base list does not process
					// it as well.
					return true;
				}
				else if(keyData == (Keys.OemMinus | Keys.Control) 
					|| keyData == (Keys.Subtract | Keys.Control))
				{
					// nach oben verschieben
					if(i != 0)
					{
						// Moving up uses the same row-to-list correction as moving down.
						if(Beleg.Positionen.Count < Items.Count)
						{
							i = pos.BelegPosition - 1;
						}
						Beleg.Positionen.Remove(pos);
						Beleg.Positionen.Insert(--i, pos);
						pos.SetPosition();
                        UnselectAll();
					}
					Belege.PositionenNeuNummerieren(Beleg, PosNummerierungsOptionen.Alle); // wichtig, sonst positionsnummern um 1 verfälscht
					FillListview(Beleg,false);
					// After the refill the row above the former row is selected, or the one two
					// rows up if the former row now holds an extra row. Row 0 is selected when the
					// move reached the top.
					if(i-1<0)
					{
						Items[0].Selected = true;
						Items[0].Focused = true;
					}
					else if(Items[ii].Tag == null && ii-2>=0) // wenn die darunterliegende Position ein Label ist, die amchste selektieren!
					{
						Items[ii-2].Selected = true;
						Items[ii-2].Focused = true;
					}
					else
					{
						Items[ii-1].Selected = true;
						Items[ii-1].Focused = true;
					}

					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			// Every drag over the list is accepted as a move.
			e.Effect = DragDropEffects.Move;
			base.OnDragOver (e);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag (e);
			// The dragged row itself is the drag data, which OnDragDrop reads back as a
			// ListViewItem.
			DoDragDrop(e.Item,DragDropEffects.Move);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop (e);
			
			Point p = PointToClient(new Point(e.X, e.Y));

			int destIndex = GetItemIndexAt(p);
            if (destIndex < 0) destIndex = 0;

		    // on some ListView items a label is overlayed, which returns null on 
			// when accessing ListView.Items[i].Tag
			// these item must not be count, when dropping something on the listview
			// to find out, where on the beleg it must be dropped
			// the logic is: count the positionen, until the destIndex is reached,
			// ignoring the labels

            int beleg_index = 0;
		    // Example: with A (serials), B and C the rows are A0, S1, B2, C3. A drop on row 3
		    // gives destIndex 2 after A, and the loop stops at list index 2, so the target is C.
		    // When the loop runs to the end, beleg_index is the last index.
		    for (int iBelegPositionen = 0; 
                iBelegPositionen < beleg.Positionen.Count; 
                iBelegPositionen++)
		    {
                beleg_index = iBelegPositionen;
                if ( iBelegPositionen >= destIndex)
		        {
                    break;
		        }
		        IPosition pos = beleg.Positionen[iBelegPositionen];
                IArtikelPosition ap = pos as IArtikelPosition;
                if (ap != null)
		        {
                    if (ap.ChargenBehandlung != ChargenBehandlung.Keine 
                        || ap.SerialBehandlung != SerialBehandlung.Keine)
		            {
                        destIndex--;
		            }
		        }
		    }

            IPosition destPos = null;
            // destPos stays null only when the document has no positions; the dragged position is
            // then appended.
            if (beleg_index < beleg.Positionen.Count)
            {
                destPos = beleg.Positionen[beleg_index];
            }

			ListViewItem lvi = (ListViewItem)e.Data.GetData(typeof(ListViewItem));

		    if (lvi == null) return;
		    
		    int sourceIndex = lvi.Index;
			
			if(sourceIndex > -1)
			{
                IPosition sourcePos = (IPosition)lvi.Tag;
				// Dropping a position onto itself changes nothing; otherwise it is taken out and
				// inserted at the target index.
				if(sourcePos != destPos)
				{
					beleg.Positionen.Remove(sourcePos);

					if(destPos != null)
					{
						beleg.Positionen.Insert(beleg_index,sourcePos);
					}
					else
					{
						beleg.Positionen.Add(sourcePos);
					}

					sourcePos.SetPosition();
					UpdateControls();
					// A printed document only has its indices renumbered; otherwise all numbering
					// is redone.
					if(sourcePos.Beleg.Ausgedruckt)
					{
						Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.NurIndex);
					}
					else
					{
						Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
					}
				}
			}
			// The list is rebuilt even when nothing moved.
			this.FillListview(Beleg, false);
		}
		
		#endregion
        #region Labelaktionen
        /// <summary>
        /// Creates at most one overlay per text position: a checkbox wired to the transfer quantity
        /// in Überführungsmodus, otherwise a label wired to the mouse handlers. It is one pixel
        /// lower than a row, registered in both maps, and placed at row idx.
        /// </summary>
        private void EnsureLabelInitialized(int idx, ITextPosition tp)
        {
            IPosition pos = (IPosition)tp;
            Control label = (Control)labelPositionsZuordnung[(object)pos];

            if (pos is ITextPosition && label == null)
            {
                ITextPosition textpos = (ITextPosition)pos;
                if (Überführungsmodus)
                {
                    CheckBox cb = new CheckBox();

                    cb.CheckedChanged += new EventHandler(cb_CheckedChanged);
                    cb.Click += new EventHandler(cb_Click);
                    label = cb;
                }
                else
                {
                    Label l = new Label();
                    l.MouseDown += Label_MouseDown;
                    l.MouseMove += Label_MouseMove;
                    l.DoubleClick += Label_DoubleClick;
                    label = l;
                }
                label.Size = new Size(ClientSize.Width, ItemHeight - 1);
                Controls.Add(label);
                visibleLabels[(object)pos] = (object)label;
                label.Tag = pos;
                labelPositionsZuordnung.Add(pos, label);
                UpdateLabel(idx, (ITextPosition)pos);
            }
        }

        /// <summary>
        /// Makes sure the overlay exists and places it at index when it is new; an existing overlay
        /// is returned unmoved.
        /// </summary>
        protected Control GetLabelFromPosition(ITextPosition pos, int index)
        {
            EnsureLabelInitialized(index, pos);
            Control label = (Control)labelPositionsZuordnung[(object)pos];
            return label;
        }

        /// <summary>
        /// Lookup only; returns null when no overlay was created for the position.
        /// </summary>
        protected Control GetLabelFromPosition(ITextPosition pos)
        {
            Control label = (Control)labelPositionsZuordnung[(object)pos];
            return label;
        }

        void cb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            IPosition position = (IPosition)cb.Tag;
            // A checked box sets the temporary transfer quantity to 1, and an unchecked box sets
            // it to 0.
            if (cb.Checked)
                position.TempÜberführungsMenge = 1;
            else
                position.TempÜberführungsMenge = 0;
        }

        void cb_Click(object sender, EventArgs e)
        {
            // Gives focus back to the list after a click on a checkbox.
            Focus();
        }

        #endregion
        #region ToolTip
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The same row formula as GetItemIndexAt; rows outside the list, or a missing
            // document, clear the tooltip.
            int itemindex = ScrollBarOffsetY() + (e.Y - HeaderHeight) / ItemHeight;
            
            if (itemindex < 0 || itemindex >= Items.Count || Beleg == null) //kein Eintrag
            {
                toolTip.SetToolTip(this, null);
                toolTip.ShowAlways = false;
                strOldtext = "";
                iOldIndex = -1;
                return;
            }

			IArtikelPosition ap = Items[itemindex].Tag as IArtikelPosition;

            // Hints are shown only for article rows and only while the pointer is within the
            // leftmost 34 pixels.
            if (ap != null
                && e.X < 34)
            {
                string text =
					BelegeToolkit.PositionsTypBezeichnung(((IPosition)ap).PositionsTyp) + "\r\n";
				
				// Being due takes precedence over the reminder hint, so at most one of the two
				// lines appears.
				if(IsFällig(ap))
				{
					text += "Das Fälligkeitsdatum wurde überschritten\r\n";
				}
				else if(LiefererinnerungAnzeigen(ap))
				{
					text += "Liefererinnerung. Die Ware sollte bald geliefert werden\r\n";
				}

				if(MaxLiefermengeAnzeigen(ap))
				{
					// Shows either "complete" or the deliverable amount with its unit; third-party
					// lot orders add a pointer to the delivery details.
					decimal maxliefermenge = ap.GetMaxLieferMenge(LieferbarkeitsTyp.Total, false, false);
					if(maxliefermenge >= ap.Menge)
					{
						text += "Die Position ist komplett lieferbar\r\n";
					}
					else
					{
						text += "Es sind " + maxliefermenge + " " + ap.Einheit + " lieferbar";
                        if (((IPosition)ap).PositionsTyp == PositionsTyp.Fremdlosauftrag)
                        {
                            text += " (siehe Lieferdetails)";
                        }
                        text += "\r\n";
					}
				}

                // The line is only added when a mapped delivery deadline exists, but the date
                // shown prefers the confirmed due date.
                var faelligkeitsdatum = (ap.bestFälligkeitsDatum == null) ? ap.MappedLieferfrist : ap.bestFälligkeitsDatum;
				if(ap.MappedLieferfrist != null)
				{
					if(Beleg.BelegTyp == BelegTyp.AuftragAusgang
						|| Beleg.BelegTyp == BelegTyp.LieferscheinAusgang)
					{
						text += "Lieferfrist: " + faelligkeitsdatum.Date.ToShortDateString() + "\r\n";
					}
					else if(Beleg.BelegTyp == BelegTyp.AuftragEingang 
						|| Beleg.BelegTyp == BelegTyp.LieferscheinEingang)
					{
						text += "Liefertermin: " + faelligkeitsdatum.Date.ToShortDateString() + "\r\n";
					}
				}
				if(ap.InRechnung == ap.Menge)
				{
					text += "Position komplett in Rechnung überführt\r\n";
				}
				if(ap.AbgerufeneMenge == ap.Menge)
				{
					text += "Position komplett in Folgebeleg überführt\r\n";
				}
                if (ap.AlternativPosition != AlternativPosition.Normal)
                {
                    text += "Die Position ist eine " + ap.AlternativPosition.Bezeichnung + "-Position\r\n";
                }
                if (ap.Direktlieferung)
                {
                    text += "Die Position ist als Direktlieferung markiert\r\n";
                }
				if(ap.PositionReservieren)
				{
					text += "Die Position ist als Reserviert markiert\r\n";
				}
				if(ap.ChargenNrVerw != ChargenNrVerw.Keine)
				{
					text += "Die Position hat Chargennummernpflicht\r\n";
				}
				if(ap.SerienNrVerw != SerienNrVerw.Keine)
				{
					text += "Die Position hat Seriennummernpflicht\r\n";
				}
                if (ap.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine)
                {
                    text += "Die Position hat Zeichnungsnummernpflicht\r\n";
                }
                // Lists one line per single object: its quantity if quantities are to be shown,
                // otherwise its serial, charge, drawing number or version, in that order of
                // preference.
                if (PositionsToolkit.HatObjektbehandlung(ap))
                {
                    text += "Serien- Chargennummern:\r\n";
                    if (ap.EinzelObjekte.Count != 0)
                    {
                        // alle vorhandenen Seriennummern einzeln anzeigen
                        foreach (IPositionsEinzelObjekt teNr in ap.EinzelObjekte)
                        {
							if(PositionsToolkit.ObjektMengeAnzeigen(ap))
							{
								text += teNr.Menge + " " + ap.Einheit + " : ";
							}
                            else if (ap.SerienNrVerw != SerienNrVerw.Keine)
                            {
                                text += teNr.Serial + " : ";
                            }
                            else if (ap.ChargenNrVerw != ChargenNrVerw.Keine)
                            {
                                text += teNr.Charge + " : ";
                            }
                            else if (ap.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine)
                            {
                                text += teNr.Zeichnungsnummer + " : ";
                            }
                            else if (teNr.Version != "")
                            {
                                text += teNr.Version;
                            }

                            // Trims the trailing " : " of the current object; earlier lines end in
                            // a line break and stay intact.
                            text = text.TrimEnd(' ', ':');

                            text += "\r\n";
                        }
                    }
                }
                // The tooltip is reset only when the row or the text changed. It is cleared first
                // and then set with ShowAlways so that the new text appears.
                if (text != null && text.Length > 0 && (iOldIndex != itemindex || text != strOldtext))
                {
                    toolTip.SetToolTip(this, null);
                    toolTip.ShowAlways = false;
                    toolTip.SetToolTip(this, text);
                    toolTip.ShowAlways = true;
                    strOldtext = text;
                    iOldIndex = itemindex;
                }
            }
            else   // nix zu sehen
            {
                toolTip.SetToolTip(this, null);
                toolTip.ShowAlways = false;
                strOldtext = "";
                iOldIndex = -1;
            }

        }
        #endregion
        #region Serialsachen
        /// <summary>
        /// Joins all charges after one "C/N: " prefix and all serials after one "S/N: " prefix,
        /// each followed by "; ". " | " separates them when a charge came first, and the trailing
        /// "; " is trimmed. Example: charges A and B give "C/N: A; B".
        /// </summary>
        private String Stringbauen(IArtikelPosition apos)
        {
            String s = "";
            String serinr = "";
            bool chargenflag = false;
            bool chargenbeschriftung = false;
            bool seribeschriftung = false;
            try
            {
                foreach (PositionsEinzelObjekt pseo in apos.EinzelObjekte) //Serialnr vorhanden?
                {
                    if (pseo.Charge != "")
                    {
                        if (!chargenbeschriftung)
                        {
                            s += "C/N: ";
                            chargenbeschriftung = true;
                        }
                        s += pseo.Charge + "; ";
                        chargenflag = true;
                    }

                    if (pseo.Serial != "")
                    {
                        if (!seribeschriftung)
                        {
                            if (chargenflag)
                            {
                                serinr += " | ";
                                chargenflag = false;
                            }
                            serinr += "S/N: ";
                            seribeschriftung = true;
                        }
                        serinr += pseo.Serial + "; ";
                    }
                }
            }
            catch (Exception)
            {
                // If the first pass throws, the objects are read again as FolgePositionsObjekt
                // using the same concatenation.
                foreach (FolgePositionsObjekt pseo in apos.EinzelObjekte) //Serialnr vorhanden?
                {
                    if (pseo.Charge != "")
                    {
                        if (!chargenbeschriftung)
                        {
                            s += "C/N: ";
                            chargenbeschriftung = true;
                        }
                        s = s + pseo.Charge + "; ";
                        chargenflag = true;
                    }

                    if (pseo.Serial != "")
                    {
                        if (!seribeschriftung)
                        {
                            if (chargenflag)
                            {
                                serinr += " | ";
                                chargenflag = false;
                            }
                            serinr += "S/N: ";
                            seribeschriftung = true;
                        }
                        serinr += pseo.Serial + "; ";
                    }
                }
            }
            return (s + serinr).TrimEnd(';', ' ');
        }

        /// <summary>
        /// Always creates a new label for the row after the position, at row list index + counter.
        /// The label is hidden when that row lies above the header and is stored under its row
        /// index in serienNrLabel.
        /// </summary>
        private void Labelbauen(IArtikelPosition ap, int counter)
        {
            Label l = new Label();
            l.Size = new Size(ClientSize.Width, ItemHeight - 1);
            Controls.Add(l);
            l.Text = Stringbauen(ap);
            int x = -ScrollBarOffsetX();
            int y = HeaderHeight + (beleg.Positionen.IndexOf(ap) + counter - ScrollBarOffsetY()) * ItemHeight;
            if (l != null)
            {
                if (y >= HeaderHeight)
                {
                    l.Location = new Point(x, y);
                    l.Visible = true;
                }
                else
                    l.Visible = false;
                serienNrLabel.Add(beleg.Positionen.IndexOf(ap) + counter, l);
            }
        }
        /// <summary>
        /// Removes and disposes every serial label, but leaves clearing the map to the caller.
        /// </summary>
        void LabelsNichtSchichtbar()
        {
            foreach (Label l in serienNrLabel.Values)
            {
                l.Visible = false;
                Controls.Remove(l);
                l.Dispose();
            }
        }
        #endregion
        #region Disposen
        /// <summary>
        /// Disposes the designer container, which owns the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Komponenten-Designer
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegPositionenListView));
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chEPreis = new System.Windows.Forms.ColumnHeader();
            this.chRabatt = new System.Windows.Forms.ColumnHeader();
            this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.chBestTermin = new System.Windows.Forms.ColumnHeader();
            this.chGPreis = new System.Windows.Forms.ColumnHeader();
            this.chProjektNr = new System.Windows.Forms.ColumnHeader();
            this.chLieferadresse = new System.Windows.Forms.ColumnHeader();
            this.chBez2 = new System.Windows.Forms.ColumnHeader();
            this.chWarenrestMenge = new System.Windows.Forms.ColumnHeader();
            this.chRetoureMenge = new System.Windows.Forms.ColumnHeader();
            this.chRechnungsrestMenge = new System.Windows.Forms.ColumnHeader();
            this.chRohertrag = new System.Windows.Forms.ColumnHeader();
            this.chMarge = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.chKostenstelle = new System.Windows.Forms.ColumnHeader();
            this.chKostenträger = new System.Windows.Forms.ColumnHeader();
            this.chSteuerschlüssel = new System.Windows.Forms.ColumnHeader();
            this.chFiBuKonto = new System.Windows.Forms.ColumnHeader();
            this.chArtikelNr2 = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chTeilsummenzugehörigkeit = new System.Windows.Forms.ColumnHeader();
            this.chBestellnummer = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chPos
            // 
            this.chPos.Text = "Pos";
            this.chPos.Width = 40;
            // 
            // chArt
            // 
            this.chArt.Text = "Typ";
            this.chArt.Width = 40;
            // 
            // chArtikelNr
            // 
            this.chArtikelNr.Text = "Art. Nr.";
            this.chArtikelNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chArtikelNr.Width = 100;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bez. 1";
            this.chBez1.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 50;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.Width = 50;
            // 
            // chEPreis
            // 
            this.chEPreis.Text = "Einzelpreis";
            this.chEPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEPreis.Width = 80;
            // 
            // chRabatt
            // 
            this.chRabatt.Text = "Rabatt";
            this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLiefertermin
            // 
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBestTermin
            // 
            this.chBestTermin.Text = "bestätigt zum";
            this.chBestTermin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBestTermin.Width = 85;
            // 
            // chGPreis
            // 
            this.chGPreis.Text = "Gesamtpreis";
            this.chGPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGPreis.Width = 100;
            // 
            // chProjektNr
            // 
            this.chProjektNr.Text = "Projekt-Nr";
            // 
            // chLieferadresse
            // 
            this.chLieferadresse.Text = "Lieferanschrift";
            this.chLieferadresse.Width = 120;
            // 
            // chBez2
            // 
            this.chBez2.Text = "Bez. 2";
            // 
            // chWarenrestMenge
            // 
            this.chWarenrestMenge.Text = "Warenrest";
            this.chWarenrestMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chWarenrestMenge.Width = 50;
            // 
            // chRetoureMenge
            // 
            this.chRetoureMenge.Text = "Retouremenge";
            this.chRetoureMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRetoureMenge.Width = 50;
            // 
            // chRechnungsrestMenge
            // 
            this.chRechnungsrestMenge.Text = "Rechnungsrest";
            this.chRechnungsrestMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRechnungsrestMenge.Width = 50;
            // 
            // chRohertrag
            // 
            this.chRohertrag.Text = "Rohertrag";
            this.chRohertrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chMarge
            // 
            this.chMarge.Text = "Marge";
            this.chMarge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            // 
            // chKostenstelle
            // 
            this.chKostenstelle.Text = "KST";
            // 
            // chKostenträger
            // 
            this.chKostenträger.Text = "KTR";
            // 
            // chSteuerschlüssel
            // 
            this.chSteuerschlüssel.Text = "StSchl";
            this.chSteuerschlüssel.Width = 50;
            // 
            // chFiBuKonto
            // 
            this.chFiBuKonto.Text = "Konto";
            this.chFiBuKonto.Width = 50;
            // 
            // chArtikelNr2
            // 
            this.chArtikelNr2.Text = "Art. Nr. 2";
            this.chArtikelNr2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 100;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            // 
            // chTeilsummenzugehörigkeit
            // 
            this.chTeilsummenzugehörigkeit.Text = "Teilsummen";
            this.chTeilsummenzugehörigkeit.Width = 80;
            // 
            // chBestellnummer
            // 
            this.chBestellnummer.Text = "Bestellnummer";
            // 
            // BelegPositionenListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chArt,
            this.chArtikelNr,
            this.chArtikelNr2,
            this.chBestellnummer,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chBez1,
            this.chBez2,
            this.chRechnungsrestMenge,
            this.chWarenrestMenge,
            this.chRetoureMenge,
            this.chMenge,
            this.chEinheit,
            this.chEPreis,
            this.chRabatt,
            this.chLiefertermin,
            this.chBestTermin,
            this.chGPreis,
            this.chTeilsummenzugehörigkeit,
            this.chProjektNr,
            this.chLieferadresse,
            this.chRohertrag,
            this.chMarge,
            this.chKostenstelle,
            this.chKostenträger,
            this.chSteuerschlüssel,
            this.chFiBuKonto});
            this.SmallImageList = this.imageList;
            this.ResumeLayout(false);

		}
        #endregion
    }
}
