/*
 * Provides a position list in which the user enters, row by row, how much of each position of a
 * source document goes into a target document (zielBeleg) or, in loading mode, into a shipment
 * position. FillListview loads the rows and, in loading mode, creates the BelegVerladungÜbernahme
 * helper. OnItemActivate checks the activated row and then either opens an object or number dialog
 * or shows a single inline DecimalTextBox over the transfer-quantity column. The Validating
 * handlers check the entered value against the allowed maximum and store it in
 * TempÜberführungsMenge or in the helper. ZuVerladungModusWechseln must run before FillListview,
 * or the helper is not created.
 */
#define TRACE
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Belege.Base;
using WaWi.Belege.Verkauf;
using WaWi.Belege.Serials;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Artikelstamm;
using WaWi.Pakete;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Belege.BaseGUI
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
	using ÜberführungLogDlg = BelegeModul.ÜberführungLogDlg;
	[DesignerCategory("Form")]
	public class ÜberführungsListView : BelegPositionenListView 
	{
		/// <summary>
		/// Created by FillListview only in loading mode and with a non-null document, and null
		/// otherwise; it holds the shipment quantities and the quantities chosen for takeover.
		/// </summary>
		private BelegVerladungÜbernahme belegVerladungÜbernahme;

		/// <summary>
		/// Row the editor was last opened for, with -1 for none; OnTextBoxValidating compares
		/// against it only while it is a valid row index.
		/// </summary>
		private int lastSelectedIndex=-1;
		
		/// <summary>
		/// One editor shared by every row; UpdateTextBoxLocation moves it over the
		/// transfer-quantity cell of the selected row.
		/// </summary>
		private DecimalTextBox textBox;
		/// <summary>
		/// Target shipment position given to ZuVerladungModusWechseln and passed on to each new
		/// BelegVerladungÜbernahme.
		/// </summary>
		private IVersendungPosition zielVerladungPos;
		private IBeleg currentBeleg;
		private ZephirEinrichtung einrichtung;
		/// <summary>
		/// When false, OnItemActivate outside loading mode returns before it opens the editor or
		/// the object dialog.
		/// </summary>
		private bool enablePositionsTextBoxen=true;
		/// <summary>
		/// Set to true only by ZuVerladungModusWechseln; nothing in this class sets it back.
		/// </summary>
		private bool verladungModus=false;
       	/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ÜberführungsListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without a current user, as in the designer, the editor and the settings are not
			// created, so textBox and einrichtung stay null.
			if (User.Current == null)
				return;

			// The editor starts hidden and is added to Controls so it is drawn over the list rows.
			textBox=new DecimalTextBox();
			textBox.Hide();
			textBox.TextAlign=HorizontalAlignment.Right;
			Controls.Add(textBox);
			this.FontHeight=10;
			// Validating checks the value, Validated hides the editor, and a right-click opens the
			// quantity dialog.
			textBox.Validating+=new CancelEventHandler(OnTextBoxValidating);
			textBox.Validated+=new EventHandler(textBox_Validated);
			textBox.MouseDown+=new MouseEventHandler(textBox_MouseDown);
			einrichtung=ZephirEinrichtung.GetEinrichtung();
			// Builds the format from the configured number of decimals; with 3 the format is "n3",
			// so 2.5 shows with three decimals and culture-specific separators.
			textBox.Format="n"+einrichtung.MengenangabenNKS.ToString();
			// Keeps the editor aligned with its row while the list scrolls.
			this.IsScrolled+=new ZephirListView.ScrollEventHandler(ÜberführungsListView_IsScrolled);
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IBeleg CurrentBeleg
		{
			get{return currentBeleg;}
			set{currentBeleg=value;}
		}
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IBeleg Zielbeleg
		{
			get{return zielBeleg;}
			set{zielBeleg=value;}
		}
        public BelegVerladungÜbernahme BelegVerladungÜbernahme
        {
            get { return belegVerladungÜbernahme; }
        }
		public bool EnablePositionsTextBoxen
		{
			get{return enablePositionsTextBoxen;}
			set{enablePositionsTextBoxen=value;}
		}
        /// <summary>
		/// Beleg in die Listview einlesen wobei die passenden Spalten im passenden Belegtyp angepasst werden.
		/// </summary>
		/// <param name="Beleg">Einzulsender Beleg.</param>
		/// <param name="ProzessAnzeigen">ProgressControl and/aus.</param>
		public override void FillListview(IBeleg Beleg, bool ProzessAnzeigen)
		{
			// Defaults: transferred positions stay visible and the selected item is focused.
			this.FillListview(Beleg,ProzessAnzeigen,false,true);
		}
        public override void FillListview(IBeleg Beleg, bool ProzessAnzeigen, bool ÜberführteAusblenden, bool SelektiertesItemFokussieren)
		{
            // Cleared first so a helper built for an earlier document is never reused.
            belegVerladungÜbernahme = null;
            if (verladungModus && Beleg != null)
			    belegVerladungÜbernahme = new BelegVerladungÜbernahme(Beleg,zielVerladungPos);
			base.FillListview(Beleg,ProzessAnzeigen,ÜberführteAusblenden,SelektiertesItemFokussieren);
			// Placed after the base rebuild so the editor lines up with the new rows.
			UpdateControls(base.ScrollBarOffsetY());
			
			if (verladungModus)
			{
				//Die Überführungsmenge wird nicht in der Verladung angezeigt
				foreach(ListViewItem lvi in this.Items)
				{
					// Rows with fewer subitems than the column index are skipped, avoiding an
					// index error.
					if (lvi.SubItems.Count>this.chÜberführungsmenge.Index)
					{
						IPosition pos=lvi.Tag as IPosition;
						if (pos!=null && pos is IArtikelPosition)
						{
							lvi.SubItems[this.chÜberführungsmenge.Index].Text="";	
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns the maximum transferable quantity, which is used to prefill the editor. For a
		/// delivery-note target and a stock-tracked article it also reads the stock and shows a
		/// dialog when stock is short. Events are cached between Begin and EndCacheEvents so any
		/// messages are shown together for the form.
		/// </summary>
		private decimal MengeGleichRestmenge(IArtikelPosition Pos)
		{
			ZephirEvents.BeginCacheEvents();
			IBeleg FromBeleg=Pos.Beleg;
			Artikel art=Pos.Artikel;
			BelegTyp To=zielBeleg.BelegTyp;
            // Partial-invoice targets use MaxAbschlagsMenge, which also takes the source type key;
            // all others use MaxÜberführungsMenge.
            decimal max = BelegBase.IsAbschlagsrechnung(zielBeleg) ? BelegBase.MaxAbschlagsMenge(FromBeleg.BelegTyp, FromBeleg.TypSchlüssel, To, zielBeleg.TypSchlüssel, Pos, true) : BelegBase.MaxÜberführungsMenge(FromBeleg.BelegTyp, To, zielBeleg.TypSchlüssel, Pos,true);
            
            if (To==BelegTyp.LIEFERSCHEIN && art != null && art.BasisArtikel.Bestandführung == true)
			{
				DB_Connection con=User.Current.Datenbankverbindung;
				object o=null;

				// Ordinary positions take the stock stored on the article variant.
				if(Pos.PositionsTyp!=PositionsTyp.BeistellungEigenArtikel)
				{
					string cmd=String.Format("SELECT fpBestand FROM varianten "
						+" WHERE VariantenID={0}",art.VariantenID);
					o=con.getScalar(cmd);
				} 
				else if (FromBeleg.Geschäftspartner!=null)
				{
					StringBuilder sb=new StringBuilder("SELECT SUM(fpMenge) FROM lagereinzelobjekte");
					sb.Append(" WHERE fapID IS NULL AND xNullmengeFlag=0");
					sb.AppendFormat(" AND VariantenID={0}",art.VariantenID);
					sb.AppendFormat(" AND LieferantID={0}",FromBeleg.Geschäftspartner.ID);
					o=con.getScalar(sb.ToString());
				}

				// A null scalar, or a customer-provided position without a business partner,
				// counts as zero stock.
				decimal bestand=(o==null ? decimal.Zero : Convert.ToDecimal(o));
				// Example: max 10, stock 4, negative stock not allowed gives the dialog, but 10 is
				// still returned. A max of zero or less never triggers it.
				if (!art.BasisArtikel.NegativbestandZulassen && max>bestand && max > decimal.Zero)
				{
					using (ÜberführungLogDlg dlg=new ÜberführungLogDlg(Sprachtools.Translate("Die Position kann nicht in {0} {1} übernommen "
						+"werden, da der Lagerbestand nicht ausreicht.",BelegTypenEnum.GetByID((int)To).EinString,BelegTypenEnum.GetByID((int)To).Bezeichnung),ZephirEvents.Messages))
					{
						// The dialog offers only a cancel button.
						dlg.JaButtonAusblenden(true,"Abbrechen");
						dlg.ShowDialog(this.FindForm());
					}
				}
			}

			ZephirEvents.EndCacheEvents(this.FindForm());
			return max;
		}

		/// <summary>
		/// With a target set, the plain position quantity is shown; both branches format the value
		/// through Format.Menge, zero included.
		/// </summary>
		protected override string Positionsmengenanzeige(IArtikelPosition pos)
		{
			if (zielBeleg==null)
				return base.Positionsmengenanzeige (pos);
			else if (pos.Menge!=decimal.Zero)
				return Format.Menge(pos.Menge);
			else
				return Format.Menge(decimal.Zero);
		}

		/// <summary>
		/// With a target set, the pending transfer quantity is shown instead of the base value.
		/// </summary>
		protected override string Überführungsmengenanzeige(IArtikelPosition pos)
		{
			if (zielBeleg==null)
			return base.Überführungsmengenanzeige(pos);
			else if (pos.TempÜberführungsMenge!=decimal.Zero)
				return Format.Menge(pos.TempÜberführungsMenge);
			else
				return Format.Menge(decimal.Zero);
		}
		/// <summary>
		/// Loads the invoice quantities summed per invoice for one purchase-order position, limited
		/// to SALESINVOICENET documents with type key 1 or 3 dated up to now, ordered by date and
		/// then ID. Rows with key 1 raise MinWert to at least their amount and subtract it from
		/// AbrWert, which is floored at zero. Other rows add to both. Example: key 3 with 5, then
		/// key 1 with 2 gives MinWert 5 and AbrWert 3.
		/// </summary>
		private ZephirDataTable PosCollector(int HauptbelegID,int PosID,out decimal MinWert,out decimal AbrWert)
		{
			decimal wert;
			AbrWert=decimal.Zero;
			MinWert=decimal.Zero;
			DB_Connection conn=User.Current.Datenbankverbindung;
			string cmd="SELECT e1.BelegID,eb1.dateAusgang AS DateFB,eb1.Belegnummer,eb1.BelegTyp,eb1.eTypSchluessel,"
				+"b.fpMenge AS MaxMenge,SUM(e1.fpMenge)"
				+" AS fpMenge FROM bestellungartikelpositionen b JOIN einkaufbeleg bb1 ON bb1.BelegID=b.BestellungID"
				+" LEFT JOIN einkaufartikelpositionen e1 ON e1.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID"
				+" LEFT JOIN einkaufbeleg eb1 ON eb1.BelegID=e1.BelegID"
				+" WHERE b.BestellungID="+HauptbelegID.ToString()
				+" AND eb1.Belegtyp="+((int)BelegTyp.SALESINVOICENET).ToString()+" AND eb1.eTypSchluessel IN (1,3)"
				+" AND eb1.dateAusgang<=NOW()"
				+" AND b.belegposition="+PosID.ToString()
				+" GROUP BY e1.BelegID ORDER BY 2,1";
			ZephirDataTable dt = new ZephirDataTable(conn,cmd);
			dt.First();
			while (!dt.EOF)
			{
				wert=dt.GetDecimal("fpMenge");
				if (dt.GetInt32("eTypSchluessel")==1)
				{
                    MinWert = Math.Max(MinWert, wert);
					AbrWert-=wert;
					if (AbrWert<decimal.Zero)
						AbrWert=decimal.Zero;
				}
				else
				{
					AbrWert+=wert;
					MinWert+=wert;
				}
				dt.Next();
			}
			return dt;
		}

		/// <summary>
		/// Re-ticks the checkbox of each text position that has a pending transfer quantity.
		/// counter advances for every position, so it matches the position's index in
		/// Beleg.Positionen. Errors are shown as a notification and not rethrown.
		/// </summary>
		public override void Refresh()
		{
			try
			{
				base.Refresh();
				if (this.Beleg!=null)
				{
					int counter=0;
					foreach (IPosition pos in this.Beleg.Positionen)
					{
						ITextPosition tpos=pos as ITextPosition;
						if (tpos!=null)
						{
							if (tpos.TempÜberführungsMenge!=decimal.Zero)
							{
								((CheckBox)this.GetLabelFromPosition(tpos, counter)).Checked=true;
							}
						}
						counter++;
					}
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc.Message);
			}
		}

		/// <summary>
		/// For follow-up positions, an amount already stored in the helper is returned unchanged.
		/// Otherwise the result is Menge minus the shipped quantity, floored at zero. Example:
		/// Menge 10, 12 shipped sales units, factor 2 gives 6, so 4 is returned. Other position
		/// kinds give a message and zero.
		/// </summary>
		private decimal RestmengeVerladung(IArtikelPosition Pos)
		{
            ÜberführungLogDlg dlg;
            if (Pos is FolgeArtikelPosition)
            {
                decimal w;
                w = 0;
                if (belegVerladungÜbernahme.TryGetValue(Pos.ID, out w))
                    return w;
                decimal menge = belegVerladungÜbernahme.MengeInSendungenVKE((FolgeArtikelPosition)Pos);
                // The shipped quantity is divided by the factor only when the position has a
                // supplier article.
                if (Pos.LieferantenartikelID>0)
                    menge/=belegVerladungÜbernahme.GetFaktorEkZuLager(Pos.LieferantenartikelID);
                // The "fully loaded" dialog is only informational; the floored remainder, zero
                // here, is still returned.
                if (Pos.Menge <= menge) 
                    using (dlg = new ÜberführungLogDlg(Sprachtools.Translate("Die Position wurde schon komplett in Verladungen übernommen.",
                        BelegTypenEnum.GetByID((int)zielBeleg.BelegTyp).EinString,
                        BelegTypenEnum.GetByID((int)zielBeleg.BelegTyp).Bezeichnung), ZephirEvents.Messages))
                    {
                        dlg.JaButtonAusblenden(true, "Abbrechen");
                        dlg.ShowDialog(FindForm());
                    }
                return Math.Max(decimal.Zero, Pos.Menge - menge);
            }
            using (dlg = new ÜberführungLogDlg(Sprachtools.Translate("Es kann nur aus Liefer- oder Rüstscheinen in Verladungen übernommen werden."),
                ZephirEvents.Messages))
            {
                dlg.JaButtonAusblenden(true, "Abbrechen");
                dlg.ShowDialog(FindForm());
            }
            return decimal.Zero;
		}

		public override void UpdateControls(int Position)
		{
			// The base redraw runs first, so the editor is placed against the updated layout.
			base.UpdateControls(Position);
			this.UpdateTextBoxLocation();
		}

        /// <summary>
        /// In loading mode, for follow-up positions the base accepted, the remaining-shipment
        /// column is shown and filled with Menge minus the quantity already in shipments.
        /// </summary>
        public override bool UpdateListViewItem(ListViewItem Lvi, IPosition Pos, int Counter, bool ÜberführteAusblenden)
		{
			bool retcode=base.UpdateListViewItem(Lvi, Pos, Counter, ÜberführteAusblenden);
            if (retcode && verladungModus && Pos != null && Pos is FolgeArtikelPosition && belegVerladungÜbernahme != null)
			{
                this.ShowColumn(this.chRechnungsrestMenge);
                string rechnugnsrestmenge = Format.Menge((Pos as IArtikelPosition).Menge - this.belegVerladungÜbernahme.MengeInSendungenVKE((FolgeArtikelPosition)Pos));
				Lvi.SubItems[this.chRechnungsrestMenge.Index].Text=rechnugnsrestmenge;
			}
			return retcode;
		}

		/// <summary>
		/// x is the width of the columns shown before the transfer column, minus the horizontal
		/// scroll. y is the row's offset from the first visible row times ItemHeight plus the
		/// header. Example: widths 80 and 120, scroll 30 gives x 170; row 5, first visible row 2,
		/// height 17, header 20 gives y 3*17+20-1=70.
		/// </summary>
		private void UpdateTextBoxLocation()
		{
			if (this.SelectedIndices.Count> 0)
			{
				int breite=0, i=0;
				int[] order = this.GetColumnOrder();
				// GetColumnOrder gives display order, so reordered columns are measured as shown;
				// if the column is not found, all widths are summed.
				for (; i<this.Columns.Count && this.Columns[order[i]] != this.chÜberführungsmenge; i++)
					breite+=this.Columns[order[i]].Width;
				textBox.Location=new Point(breite-base.ScrollBarOffsetX(), (SelectedIndices[0]-this.ScrollBarOffsetY())*ItemHeight+HeaderHeight-1);
				textBox.Width=this.chÜberführungsmenge.Width;
			}
		}
		/// <summary>
		/// Stores the flag and relabels the two remainder columns for partial invoices or ordinary
		/// transfers.
		/// </summary>
		public void ZuAbschlagsModusWechseln(bool Wechseln)
		{
			this.abschlagsModus=Wechseln;
			if (this.abschlagsModus)
			{
				chWarenrestMenge.Text=Sprachtools.Translate("Abschlagrest");
				chRetoureMenge.Text=Sprachtools.Translate("%-Abschlagrest");
			}
			else
			{
				chWarenrestMenge.Text=Sprachtools.Translate("Warenrest");
				chRetoureMenge.Text=Sprachtools.Translate("Retourerest");
			}
		}

		/// <summary>
		/// Switches to loading mode and stores the target shipment position; it must come before
		/// FillListview so the helper gets this target.
		/// </summary>
		public void ZuVerladungModusWechseln(IVersendungPosition Ziel)
		{
			verladungModus=true;
			chRechnungsrestMenge.Text=Sprachtools.Translate("Sendungsrest");
			zielVerladungPos=Ziel;
		}
		protected override void OnColumnOrderChanged()
		{
			base.OnColumnOrderChanged();
			this.UpdateTextBoxLocation();
		}

		protected override void OnHeaderTracking()
		{
			base.OnHeaderTracking ();
			this.UpdateTextBoxLocation();
			// Column resizing commits the editor's pending value.
			this.textBox.ValidateAndAcceptChanges();
		}

		/// <summary>
		/// Decides what activating a row does. Protected lists, empty selections and super
		/// positions do nothing. Loading mode handles only follow-up article positions. Normal mode
		/// checks the target document's type rules and the maximum, then opens the object dialog or
		/// the inline editor.
		/// </summary>
		protected override void OnItemActivate(EventArgs e)
		{
            base.OnItemActivate(e);
            if (Protected || this.SelectedIndices.Count == 0)
                return;

            // Without a target, the default type is used so the comparisons below can still run.
            BelegTyp currZielBeleg = this.zielBeleg != null ? this.zielBeleg.BelegTyp : default(BelegTyp);
            ListViewItem lvi = this.Items[this.SelectedIndices[0]];
            IPosition pos = (IPosition)this.Items[this.SelectedIndices[0]].Tag;

            if (pos is SuperPosition)
                return;
            else if (pos is IArtikelPosition)
            {
                IBeleg posBeleg = ((IArtikelPosition)pos).Beleg;
                PositionsTyp posTyp = ((IArtikelPosition)pos).PositionsTyp;
                if (verladungModus)
                {
                    if (pos is FolgeArtikelPosition)
                    {
                        // Only the four own or third-party article position types can be loaded.
                        if (posTyp != PositionsTyp.BeistellungEigenArtikel && posTyp != PositionsTyp.BeistellungFremdArtikel &&
                        posTyp != PositionsTyp.Eigenartikel && posTyp != PositionsTyp.Fremdartikel)
                        {
                            MessageBox.Show(this.FindForm(), Sprachtools.Translate("Es können nur Artikelpositionen übernommen werden."), Sprachtools.Translate("Positionsübernahme"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        if (PositionsToolkit.HatObjektbehandlung((IArtikelPosition)pos))
                        {
                            using (VerladungÜberführungNummernDialog vnd = new VerladungÜberführungNummernDialog((FolgeArtikelPosition)pos, belegVerladungÜbernahme))
                            {
                                if (vnd.ShowDialog(FindForm()) == DialogResult.OK)
                                {
                                    decimal sum = 0;
                                    foreach (Sendung3Position2Nummer n in belegVerladungÜbernahme.ZuÜberführendeNummern((FolgeArtikelPosition)pos))
                                        sum += n.Menge;
                                    // The sum of the chosen numbers is divided by the EK-to-stock
                                    // factor; for example, 6 at factor 2 shows 3.
                                    textBox.Text = ((sum / belegVerladungÜbernahme.GetFaktorEkZuLager(((IArtikelPosition)pos).LieferantenartikelID)).ToString("n" + einrichtung.MengenangabenNKS));
                                    lvi.SubItems[this.chÜberführungsmenge.Index].Text = textBox.Value.ToString("n" + einrichtung.MengenangabenNKS);
                                }
                            }
                            return;
                        }
                        else
                        {
                            // The editor is added again and placed before it is shown.
                            this.Controls.Add(textBox);
                            this.UpdateTextBoxLocation();
                            // Remembers the row for the later validation.
                            lastSelectedIndex = this.SelectedIndices[0];

                            textBox.Show();
                            textBox.Text = RestmengeVerladung((IArtikelPosition)pos).ToString("n" + einrichtung.MengenangabenNKS);
                            textBox.SelectAll();
                            textBox.Focus();
                        }
                    }
                    return;
                }

                if (this.zielBeleg == null)
                    return;
                if (BelegTypen.IsProformarechnung(currZielBeleg))
                {
                    // For proforma targets, a position from a document other than that of the
                    // first existing position only raises a notice; the flow continues.
                    if (zielBeleg.ArtikelPositionen.Count > 0 && zielBeleg.ArtikelPositionen[0].VorgängerPosition.Beleg != posBeleg)
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Position stimmt mit den Positionen in eine Proformarechnung nicht überein."));
                }
                else if (pos is IArtikelPosition)
                {
                    // These two target types accept only their matching customer-provided or
                    // supplier-provided positions.
                    if (currZielBeleg == BelegTyp.RECEIPTS && posTyp != PositionsTyp.BeistellungEigenArtikel)
                    {
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Es können nur Kundenbeistellungen in Beistelleingänge übernommen werden."));
                        return;
                    }
                    else if (currZielBeleg == BelegTyp.INCOMING_GOODSDELIVERYNOTE && posTyp != PositionsTyp.BeistellungFremdArtikel)
                    {
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Es können nur Lieferantenbeistellungen in Beistelllieferscheine übernommen werden."));
                        return;
                    }
                }
                if (!enablePositionsTextBoxen || this.zielBeleg == null || !(pos is IArtikelPosition))
                    return;
                // The maximum decides below between a notice that the position is fully
                // transferred and opening an editor.
                decimal maxÜbf = (BelegBase.IsAbschlagsrechnung(this.zielBeleg) ? BelegBase.MaxAbschlagsMenge(posBeleg.BelegTyp, posBeleg.TypSchlüssel, currZielBeleg, this.zielBeleg.TypSchlüssel, (IArtikelPosition)pos, true) : PositionsToolkit.MaxÜberführungsMenge((IArtikelPosition)pos, currZielBeleg, this.zielBeleg.TypSchlüssel, false));
                if (maxÜbf == decimal.Zero)
                {
                    if (((IArtikelPosition)pos).IstRetourePos && currZielBeleg == BelegTyp.SALESINVOICENET)
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Eine Retoureposition kann nicht in eine Rechnung überführt werden."));
                    else
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Position wurde bereits komplett überführt."));
                }
                else
                {
                    // sameTypGroup is true when both documents are main documents or the target is
                    // a partial invoice. Same-type transfers are otherwise refused, except for
                    // additional offers, order-from-offer, and return targets.
                    bool sameTypGroup = (BelegTypen.IsHauptbeleg(currZielBeleg) && BelegTypen.IsHauptbeleg(this.Beleg.BelegTyp)) ||
                                    (BelegBase.IsAbschlagsrechnung(this.zielBeleg));
                    bool sameBelegTyp = (posBeleg.BelegTyp == currZielBeleg) && (currZielBeleg != BelegTyp.ADDITIONALOFFER);
                    if (!sameTypGroup && sameBelegTyp)
                    {
                        if (!(this.zielBeleg.TypSchlüssel == TypSchlüssel.Auftrag && this.Beleg.TypSchlüssel == TypSchlüssel.Angebot))
                        {
                            if (currZielBeleg != BelegTyp.RETURNDELIVERYNOTE && currZielBeleg != BelegTyp.RETURNRECEIPTNET
                            && currZielBeleg != BelegTyp.RETURNDISPOSITION && currZielBeleg != BelegTyp.RETURNINVENTORYLESS
                            && !BelegTypen.IstRetoureauftrag(currZielBeleg))
                            {
                                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Position kann nicht in den gleichen Belegtyp ({0}) überführt werden.", posBeleg.BelegTyp.TypName()));
                                return;
                            }
                        }
                    }
                    // Positions with serial or lot handling get the object dialog, except within
                    // the same type group or for proforma targets.
                    if (!sameTypGroup && !BelegTypen.IsProformarechnung(currZielBeleg) && PositionsToolkit.HatObjektbehandlung((IArtikelPosition)pos))
                    {
                        using (ObjektÜberführungsDialog objDlg = new ObjektÜberführungsDialog((IArtikelPosition)pos, this.zielBeleg))
                        {
                            if (objDlg.ShowDialog(this.FindForm()) == DialogResult.OK)
                            {
                                // When EK and VK units differ and the VK unit is not chosen, the
                                // number count is divided by the factor and rounded; for example,
                                // 5 numbers at factor 2 give 2.5.
                                pos.TempÜberführungsMenge = ((IArtikelPosition)pos).bEkVkEinheitenUnterschiedlich && !((IArtikelPosition)pos).bVerkaufseinheitAusgewählt ? FMath.Round(((IArtikelPosition)pos).ZuÜberführendeSeriennummern / ((IArtikelPosition)pos).FaktorEkZuLagerZurBerechnung, einrichtung.MengenAngabenMaxNKS) : ((IArtikelPosition)pos).ZuÜberführendeSeriennummern;
                                if (!BelegTypen.IsRetourebeleg(currZielBeleg))
                                {
                                    // Outside return documents, the result is clamped to the
                                    // uncalled rest; for example, Menge 10 with 7 called caps 5 at
                                    // 3.
                                    pos.TempÜberführungsMenge = FMath.Clamp<decimal>(pos.TempÜberführungsMenge, decimal.Zero, ((IArtikelPosition)pos).Menge - ((IArtikelPosition)pos).AbgerufeneMenge);
                                }
                                ((IArtikelPosition)pos).EinzelObjekte.Save();
                                // A zero quantity leaves the cell empty.
                                this.Items[this.SelectedIndices[0]].SubItems[this.chÜberführungsmenge.Index].Text = pos.TempÜberführungsMenge > decimal.Zero ? pos.TempÜberführungsMenge.ToString("n" + einrichtung.MengenangabenNKS) : "";
                                this.Refresh();
                            }
                            // For these number-handling modes the controls are rebuilt whether or
                            // not the dialog returned OK.
                            if (((IArtikelPosition)pos).SerienNrVerwOhneArtikelLaden == SerienNrVerw.LagerPlusVerkauf
                                    || ((IArtikelPosition)pos).ChargenNrVerwOhneArtikelLaden == ChargenNrVerw.LagerPlusVerkauf
                                    || (BelegTypen.IsVerkaufbeleg(posBeleg.BelegTyp) && (((IArtikelPosition)pos).ChargenNrVerwOhneArtikelLaden == ChargenNrVerw.LagerPlusVerkauf
                                    || ((IArtikelPosition)pos).SerienNrVerwOhneArtikelLaden == SerienNrVerw.Verkauf)))
                                this.UpdateControls(this.ScrollBarOffsetY());
                        }
                    }
                    else
                    {
                        this.Controls.Add(textBox);
                        this.UpdateTextBoxLocation();
                        lastSelectedIndex = this.SelectedIndices[0];

                        textBox.Show();
                        // The editor opens prefilled with the maximum, which also runs the stock
                        // check and its dialog.
                        textBox.Text = MengeGleichRestmenge((IArtikelPosition)pos).ToString("n" + einrichtung.MengenangabenNKS);
                        textBox.SelectAll();
                        textBox.Focus();
                    }
                }
            }
		}

		/// <summary>
		/// Runs only when the editor text differs from the row's quantity column. Return targets
		/// and additional offers accept any value. Otherwise a value is accepted if its absolute
		/// value is at most that of the maximum and its sign is not opposite. Sign values are -1, 0
		/// or 1, so -3 against a max of 5 gives |-1-1|=2 and is refused, while 0 passes.
		/// </summary>
		private void OnTextBoxValidating(object sender, CancelEventArgs e)
		{
			if (verladungModus)
			{
				this.OnTextBoxValidatingVerladungModus(sender,e);
				return;
			}
			if (this.lastSelectedIndex!=-1 && this.lastSelectedIndex<this.Items.Count 
				&& this.SelectedIndices.Count > 0)
				if (this.Items[lastSelectedIndex].SubItems[this.SpaltenIndexMenge].Text!=this.textBox.Text)
				{
					IArtikelPosition pos=(IArtikelPosition)this.Items[this.SelectedIndices[0]].Tag;
					//Berechnung des Übf. über Option MaxÜberführungsMenge vornehmen
					decimal Max=BelegBase.IsAbschlagsrechnung(zielBeleg) ? BelegBase.MaxAbschlagsMenge(currentBeleg.BelegTyp, currentBeleg.TypSchlüssel, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, pos, false) : BelegBase.MaxÜberführungsMenge(currentBeleg.BelegTyp, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, pos, false);
					bool b=false;
					if (zielBeleg.BelegTyp == BelegTyp.RETURNINCOMING_GOODS ||
						zielBeleg.BelegTyp == BelegTyp.RETURNRECEIPTNET ||
						zielBeleg.BelegTyp == BelegTyp.RETURNDELIVERYNOTE ||
						zielBeleg.BelegTyp == BelegTyp.ADDITIONALOFFER)
						b=true;
					try
					{
						// Runs before the checks; a ZephirIllegalOperationException it throws goes
						// to the catch below.
						pos.DemandTeilabrufMenge(this.textBox.Value);
						if (b ||
							Math.Abs(this.textBox.Value)<=Math.Abs(Max) &&
							Math.Abs(Math.Sign(this.textBox.Value)-Math.Sign(Max))<2 ||
							zielBeleg.BelegTyp==BelegTyp.PURCHASEORDER
							&& MessageBox.Show(this.FindForm() 
							,Sprachtools.Translate("Die abzurufene Menge ist größer als die in der Bestellung angegebene Menge und wird deshalb auf dem maximal möglichen Wert zurück gesetzt."
							+"\r\rÄndern sie bitte bei einer Überlieferung die Bestellposition(en)."),
								Sprachtools.Translate("Korrektur"),
								MessageBoxButtons.OK,MessageBoxIcon.Information)==DialogResult.Retry)
						{
							// The accepted value is stored first, so the Refresh below already
							// sees it.
							pos.TempÜberführungsMenge=this.textBox.Value;
							this.textBox.Hide();

							this.Refresh();
							this.Items[this.SelectedIndices[0]].SubItems[this.chÜberführungsmenge.Index].Text=pos.TempÜberführungsMenge.ToString();
						}
						else
						{
							// Cancelling keeps focus in the editor. The notice distinguishes a
							// value above the remaining quantity from a stock shortage.
							e.Cancel=true;
							// For purchase orders the correction notice comes from the MessageBox
							// call in the condition, so no second notice is given here.
							if (zielBeleg.BelegTyp!=BelegTyp.PURCHASEORDER)
							{
								if (Math.Abs(this.textBox.Value)>Math.Abs(PositionsToolkit.MaxÜberführungsMenge(pos, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, false)))
									WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Abrufmenge muss kleiner oder gleich der Restmenge sein. Prüfen Sie ggf. wieviel von der angegebenen Position bereits in Folgebelege überführt wurde."));
								else
									WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Für mindestens einen Artikel ist nur ungenügender Lagerbestand vorhanden."));
							}
							// After a refusal the editor is reset to the target document's maximum
							// and selected for a new entry.
							this.textBox.Text=zielBeleg.MaxÜberführungsmenge(pos).ToString("n"+einrichtung.MengenangabenNKS);
							this.textBox.SelectAll();
							this.textBox.Focus();
						}
					}
					catch(DatabaseLibrary.Base.ZephirIllegalOperationException ie)
					{
						// On an illegal operation the editor is likewise reset to the maximum and
						// the exception is reported.
						e.Cancel=true;
						this.textBox.Text=zielBeleg.MaxÜberführungsmenge(pos).ToString("n"+einrichtung.MengenangabenNKS);
						this.textBox.SelectAll();
						this.textBox.Focus();
						WindowsControlLibrary.Misc.ZephirEvents.Notification(ie);
					}
				}
		}
		
		/// <summary>
		/// Positions with object handling only show the value set through the number dialog. For
		/// others, negative input becomes 0 and values above the shipment remainder are cut down to
		/// it; for example, Menge 10, 6 shipped, 7 entered gives 13&gt;10, so 4 is stored.
		/// </summary>
		private void OnTextBoxValidatingVerladungModus(object sender, CancelEventArgs e)
		{
			if (SelectedIndices.Count==0)
				return;
			IArtikelPosition pos=(IArtikelPosition)this.Items[this.SelectedIndices[0]].Tag;
			if (pos is FolgeArtikelPosition)
			{
				if (PositionsToolkit.HatObjektbehandlung(pos))
				{
					this.Items[this.SelectedIndices[0]].SubItems[this.chÜberführungsmenge.Index].Text=this.textBox.Value.ToString("n"+einrichtung.MengenangabenNKS);
					return;
				}
				decimal Menge=(textBox.Value<0?0:textBox.Value);
				decimal menge=belegVerladungÜbernahme.MengeInSendungenVKE((FolgeArtikelPosition)pos);
				if (pos.LieferantenartikelID>0)
					menge/=belegVerladungÜbernahme.GetFaktorEkZuLager(pos.LieferantenartikelID);
			
				if (Menge>0 && pos.Menge < menge+Menge)
				{
					MessageBox.Show(this.FindForm(), Sprachtools.Translate("Die zu übernehmende Menge darf nicht größer sein, als der Sendungsrest."), 
						Sprachtools.Translate("Korrektur"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					Menge=(pos.Menge-menge<0?0:pos.Menge-menge);
				}
				this.Items[this.SelectedIndices[0]].SubItems[this.chÜberführungsmenge.Index].Text=Menge.ToString("n"+einrichtung.MengenangabenNKS);
				// Stored by position ID, where RestmengeVerladung finds it the next time the row
				// is opened.
				belegVerladungÜbernahme.SetZuÜberführendeMenge(pos.ID, Menge);
			}
		}
		/// <summary>
		/// A right-click opens the quantity dialog with the maximum and its share of PosMengeImHB
		/// in percent (25 of 100 gives 25; a zero base gives 0). On OK the chosen quantity goes
		/// into the editor.
		/// </summary>
		private void textBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) 
			{
				decimal max;
				IArtikelPosition pos=(IArtikelPosition)this.Items[this.SelectedIndices[0]].Tag;
				if (BelegBase.IsAbschlagsrechnung(zielBeleg))
				{
					max=BelegBase.MaxAbschlagsMenge(currentBeleg.BelegTyp, currentBeleg.TypSchlüssel, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, pos, false);
				}
				else
				{
					max=BelegBase.MaxÜberführungsMenge(currentBeleg.BelegTyp, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, pos, false);
				}
				using (ÜberführungsMengeDlg dlg=new ÜberführungsMengeDlg((pos.PosMengeImHB==decimal.Zero ? decimal.Zero : (max*100)/pos.PosMengeImHB), max, pos.EinzelPreis, textBox.Value))
				{
					dlg.PosMenge=pos.PosMengeImHB;
					dlg.PosEinheit=pos.EinheitBezeichnung;
					dlg.PosPreis=pos.EinzelPreis*pos.PosMengeImHB;
					dlg.PosWährung=pos.Beleg.Währung.Kurzbez;
					dlg.PostInit();
					if (dlg.ShowDialog(this.FindForm())==DialogResult.OK)
					{
						this.textBox.Value=dlg.ÜbfMenge;
					}
				}
			}
		}
		private void textBox_Validated(object sender, System.EventArgs e)
		{
			// Hidden only after validation succeeds, so a cancelled value keeps the editor open.
			this.textBox.Visible=false;
		}

		private void ÜberführungsListView_IsScrolled(object sender, ZephirListView.ScrollEventArgs e)
		{
			this.UpdateTextBoxLocation();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the base cleanup always runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
