/*
 * Shows the positions of a Stückliste as rows of a details list view, and lays a Label over rows
 * that need one wide text cell. Text positions get their Bezeichnung_mit_Marker in a label.
 * Article and supply positions with serial or charge data get an extra row whose label carries the
 * text from Get_SCNrString. SetStückliste must run before InsertItem, which reads the list's
 * current position and builds the row, the optional extra row and their labels. Each label's Tag
 * holds its ListViewItem and each item's Tag holds an ST1 record; the selection, click, delete and
 * text-update code all follow these links, and labels are repositioned at each reflected
 * custom-draw prepaint, using a column order cached until a header drag ends.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Belege;

namespace WaWi.Stückliste
{
    [DesignerCategory("Form")]
    public class StücklisteEditListView : WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView
    {
        const int WM_NOTIFY = 0x004E;
        const int WM_HSCROLL = 0x0114;
        const int WM_USER = 0x0400;
        const int HDM_ORDERTOINDEX = (0x1200+15);
        /// <summary>
        /// WM_NOTIFY notifications sent to the parent come back to this control with
        /// REFLECTED_MESSAGES_BASE added, so WndProc tests for 0x2000 + 0x004E.
        /// </summary>
        const int REFLECTED_MESSAGES_BASE =  (0x2000);
  
        /// <summary>
        /// Set by SetStückliste; InsertItem reads its Current position and DataTable, so it must be
        /// set first.
        /// </summary>
        Stückliste stklst;
        /// <summary>
        /// Label last given selection colours; it is reset to window colours before the next
        /// selection is highlighted.
        /// </summary>
        Label lastItem;
        /// <summary>
        /// Column indexes in display order, as returned by GetColumnOrder; re-read on the next
        /// prepaint after bNewOrder is set.
        /// </summary>
        int[] colOrder;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chLock;
        private System.Windows.Forms.ColumnHeader chMark;
        private System.Windows.Forms.ColumnHeader chDSZ;
        private System.Windows.Forms.ColumnHeader chArt;
        private System.Windows.Forms.ColumnHeader chArtikelNr;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chBeschreibung;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chEinheit;
        private System.Windows.Forms.ColumnHeader chEinzelPreis;
        private System.Windows.Forms.ColumnHeader chRabatt;
        private System.Windows.Forms.ColumnHeader chGesamtPreis;
        private System.Windows.Forms.ColumnHeader chLohnminuten;
        
  
        /// <summary>
        /// Win32 list-view notification codes as they appear in NMHDR.code; WndProc handles
        /// CUSTOMDRAW and DBLCLK.
        /// </summary>
        public enum NotificationMessages
        {
            FIRST       =   (0),
            DBLCLK      =   (FIRST-3),
            CUSTOMDRAW  =   (FIRST-12),
            NCHITTEST   =   (FIRST-14)
        }

        public enum CustomDrawReturnFlags
        {
            DODEFAULT           =   (0x00000000),
            NEWFONT             =   (0x00000002),
            SKIPDEFAULT         =   (0x00000004),
            NOTIFYPOSTPAINT     =   (0x00000010),
            NOTIFYITEMDRAW      =   (0x00000020),
            NOTIFYSUBITEMDRAW   =   (0x00000020),
            NOTIFYPOSTERASE     =   (0x00000040)
        }
  
        /// <summary>
        /// UpdateControls compares the whole stage value with PREPAINT, so item and subitem stages,
        /// which carry the ITEM or SUBITEM bit, never reach the label layout.
        /// </summary>
        public enum CustomDrawDrawStateFlags
        {
            PREPAINT        =   (0x00000001),
            POSTPAINT       =   (0x00000002),
            PREERASE        =   (0x00000003),
            POSTERASE       =   (0x00000004),
            ITEM            =   (0x00010000),
            ITEMPREPAINT    =   ITEM       | PREPAINT,
            ITEMPOSTPAINT   =   ITEM       | POSTPAINT,
            ITEMPREERASE    =   ITEM       | PREERASE,
            ITEMPOSTERASE   =   ITEM       | POSTERASE,
            SUBITEM         =   (0x00020000)
        }

        /// <summary>
        /// Byte-packed mirror of the Win32 RECT, used inside the custom-draw structures read from a
        /// message's lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct RECT 
        {
            public RECT(Rectangle  rectangle) :this()
            {
                left    = rectangle.Left;
                top     = rectangle.Top;
                right   = rectangle.Right;
                bottom  = rectangle.Bottom;
            }
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
  
        [StructLayout(LayoutKind.Sequential, Pack=1 )]
        public struct NMCUSTOMDRAW 
        {
            public NMHDR            hdr;
            public int              dwDrawStage;
            public IntPtr           hdc;
            public StücklisteEditListView.RECT rc;
            public uint             dwItemSpec;
            public uint             uItemState;
            public IntPtr           lItemlParam;
        }
  
        /// <summary>
        /// Marshalled from lParam in UpdateControls, where only nmcd.dwDrawStage is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1 )]
        public struct NMLVCUSTOMDRAW 
        {
            public    StücklisteEditListView.NMCUSTOMDRAW nmcd;
            public    int    clrText;
            public    int    clrTextBk;
            public    int    iSubItem;
            public    int    dwItemType;
            public    int    clrFace;
            public    int    iIconEffect;
            public    int    iIconPhase;
            public    int    iPartId;
            public    int    iStateId;
            public    StücklisteEditListView.RECT    rcText;
            public    uint   uAlign;
        }

        /// <summary>
        /// Single selection matches the label code, which only tracks SelectedItems[0]. The number
        /// formats are loaded only when a current user exists; otherwise the three format fields
        /// stay null.
        /// </summary>
        public StücklisteEditListView()
        {
            InitializeComponent();

            this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.MultiSelect = false;

            if(Benutzerverwaltung.User.Current != null)
            {
                ZephirEinrichtung e = ZephirEinrichtung.GetEinrichtung();

                me_nksf=e.MengenangabenFormat;
                ep_nksf=e.EinzelpreiseFormat;
                // A standard .NET numeric format: with WährungsangabenNKS = 2 it becomes "N2", two
                // decimals with group separators.
                gp_nksf="N"+e.WährungsangabenNKS;
            }
        }

        string me_nksf;
        string ep_nksf;
        string gp_nksf;
  
        /// <summary>
        /// Stores the list and assigns one type per column in the order of InitializeComponent's
        /// AddRange: Pos as Int; S through ZNr.-Vers. as String; Menge as Float; Einheit as String;
        /// Einzelpreis, Rabatt, Gesamtpreis and Lohnmin. as Float.
        /// </summary>
        public void SetStückliste(ref Stückliste StkList)
        {
            this.stklst=StkList;
            this.SetColumnTypes(
                ZephirColumnTypes.Int,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.Float,
                ZephirColumnTypes.String,
                ZephirColumnTypes.Float,
                ZephirColumnTypes.Float,
                ZephirColumnTypes.Float,
                ZephirColumnTypes.Float
                );

        }

        /// <summary>
        /// When true, InsertItem selects and focuses each new main row.
        /// </summary>
        private bool autoselect = true;
        public bool AutoSelect
        {
            get { return autoselect; }
            set { autoselect = value;}
        }

        /// <summary>
        /// Called for each reflected custom-draw notification, but works only at the control-level
        /// PREPAINT stage. It recomputes every overlay label's bounds from its row's current
        /// Bounds, so labels follow scrolling, resizing and column width or order changes.
        /// </summary>
        internal void UpdateControls(ref Message m)
        {
  
            IntPtr lParam=m.LParam;
            NMLVCUSTOMDRAW nmcustomdraw= (NMLVCUSTOMDRAW)Marshal.PtrToStructure(lParam, typeof(NMLVCUSTOMDRAW));
            CustomDrawDrawStateFlags dwDrawState=(CustomDrawDrawStateFlags)nmcustomdraw.nmcd.dwDrawStage;
        	lock(this)
        	{
				if(dwDrawState==CustomDrawDrawStateFlags.PREPAINT)
				{
					// Rows whose top lies below this height are out of view.
					int vh=base.Bounds.Height;

					// The display order is re-read only after a header drag, or on the first
					// paint, because bNewOrder starts true.
					if(this.bNewOrder)
					{
						colOrder=base.GetColumnOrder();
						bNewOrder=false;
					}

					// px becomes the label's left offset: 4 pixels plus the widths of the leading
					// Pos, S, M and DSZ columns in display order, stopping at the first other
					// column. With the default order and widths this is 4+35+20+22+37 = 118; if
					// Art were dragged to second place, only Pos counts and px is 39.
					int px=4;
					for(int n=0; n<4; n++)
					{
						// colOrder must hold at least four entries; InitializeComponent adds
						// sixteen columns.
						ColumnHeader ch=Columns[colOrder[n]];
						string cht=ch.Text;
						if(!cht.EndsWith("Pos") && cht!="S" && cht!="M" && cht!="DSZ")
							break;
						px+=ch.Width;
					}

					foreach(Control c in this.Controls)
					{
						// Label children are the overlays added by InsertItem, each with its
						// ListViewItem in Tag.
						if(c is Label)
						{
							// einzelne änderungen
							Label l=c as Label;
							ListViewItem lvi=(ListViewItem)l.Tag;
							Rectangle r=lvi.Bounds;
							// A row whose top lies less than one row height from the client top,
							// or below the control's height, has its label hidden instead of
							// moved.
							if(r.Y<r.Height || r.Y>vh)
							{
								l.Visible=false;
								continue;
							}
							l.Visible=true;
							// + leicht anpassen
							r.X+=px;
							r.Width-=px;

							if(lvi.Selected)
							{
								r.Y+=1;
								r.Height-=2;
							}
							else
							{
								r.Height-=1;
							}
							l.Bounds=r;
							// An unselected label gets its row colour here. Serial/charge rows
							// always get the SCN colour; other rows get the Sel colour when the
							// bit in sel is set in the row's DSZ value. Otherwise the label keeps
							// its current colour, for example the window colour set when the
							// selection moved away.
							if(!lvi.Selected)
							{
								ST1 st1=(ST1)lvi.Tag;
								if(st1.scn == SCNr.Nr)
								{
									l.BackColor=SL_Color.SCN;
								}
								else
								{
									int sel=0x0040000;
									// BitVector32's int indexer is true only when every bit of the
									// mask is set.
									BitVector32 bv32=new BitVector32(st1.zdr.GetInt32("DSZ"));
									if(bv32[sel])
									{
										l.BackColor=SL_Color.Sel;
									}
								}
							}
						}
					}

				}
			}
        }

        /// <summary>
        /// The base class handles the message first; only reflected WM_NOTIFY messages are
        /// inspected afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc (ref m);

            if(m.Msg==REFLECTED_MESSAGES_BASE+WM_NOTIFY)
            {
                try
                {
                    // The NMHDR header at lParam tells which notification arrived.
                    NMHDR hdr = (NMHDR)m.GetLParam(typeof(NMHDR));
                    switch((NotificationMessages)hdr.code)
                    {
                        case NotificationMessages.CUSTOMDRAW :
                            UpdateControls(ref m);
                            break;
                        case NotificationMessages.DBLCLK :
                        {
                            // A double-click notification becomes OnDoubleClick with a left-button
                            // MouseEventArgs at the current cursor position in client coordinates.
                            Point pos = PointToClient(Control.MousePosition);
                            MouseEventArgs mea = new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0);

                            this.OnDoubleClick(mea);
                        }
                            break;
                    }
                }
                catch
                {
                    ;
                }
            }
        
        }


        /// <summary>
        /// Starts true so the first prepaint loads the column order; set again after each header
        /// drag.
        /// </summary>
        bool bNewOrder=true;
        /// <summary>
        /// Only marks the cached order stale; UpdateControls re-reads it at the next prepaint.
        /// </summary>
        protected override void OnHeaderEndDrag()
        {
            bNewOrder=true;
        }
  
        /// <summary>
        /// Returns the previously highlighted label to window colours, then highlights the label
        /// tagged with the first selected item. A focused list uses the system highlight colours
        /// and an unfocused one the control colour. The base event is raised last, so handlers see
        /// the updated colours.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
			if(lastItem!=null)
			{
				lastItem.ForeColor=SystemColors.WindowText;
				lastItem.BackColor=SystemColors.Window;
			}
            if (SelectedItems.Count  > 0)
            {
                foreach(Control c in this.Controls)
                {
                    if(SelectedItems[0]==c.Tag)
                    {
                        lastItem = c as Label;
						if(this.Focused)
						{
							lastItem.ForeColor=SystemColors.HighlightText;
							lastItem.BackColor=SystemColors.Highlight;
						}
						else
						{
							lastItem.ForeColor=SystemColors.WindowText;
							lastItem.BackColor=SystemColors.Control;
						}
                        break;
                    }
                }
  
            }
            base.OnSelectedIndexChanged(e);
        }

		/// <summary>
		/// On focus entry the selected row's label takes the same highlight colours
		/// OnSelectedIndexChanged uses for a focused list.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			if (SelectedItems.Count  > 0)
			{
				foreach(Control c in this.Controls)
				{
					if(SelectedItems[0]==c.Tag)
					{
						lastItem = c as Label;
						lastItem.ForeColor=SystemColors.HighlightText;
						lastItem.BackColor=SystemColors.Highlight;
						break;
					}
				}
  
			}
			base.OnEnter (e);
		}

		/// <summary>
		/// On focus loss the label switches to the unfocused selection colours, matching
		/// OnSelectedIndexChanged.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			if (SelectedItems.Count  > 0)
			{
				foreach(Control c in this.Controls)
				{
					if(SelectedItems[0]==c.Tag)
					{
						lastItem = c as Label;
						lastItem.ForeColor=SystemColors.WindowText;
						lastItem.BackColor=SystemColors.Control;
						break;
					}
				}
  
			}
			base.OnLeave(e);
		}

		/// <summary>
		/// Builds the serial/charge text for a position. Each object adds "C/N: charge", "S/N:
		/// serial" or both joined by " / ", followed by " ; ", and the last separator is cut off.
		/// Objects (charge A1) and (serial 7) give "C/N: A1 ; S/N: 7". If no object adds text, the
		/// high nibble of SerialChargenType adds "C/N: -" and the low nibble "S/N: -": 0x11 gives
		/// "C/N: - / S/N: -", and 0 gives an empty string.
		/// </summary>
		public string Get_SCNrString(StücklistenPosition stklstpos)
		{
			System.Text.StringBuilder s=new System.Text.StringBuilder();

			int mask;
			SingleObjects so=stklstpos.Objekte;
			if(so!=null && so.Count>0)
			{
				foreach(SingleObject o in so)
				{
					// mask records what this object appended: 1 for a charge, plus 2 for a serial,
					// so " / " appears only when both are present.
					mask=0;
					if(o.Charge!="")
					{
						s.Append("C/N: ");
						s.Append(o.Charge);
						mask=0x01;
					}
					if(o.Serial!="")
					{
						if(mask==0x01)
						{
							s.Append(" / ");
						}
						s.Append("S/N: ");
						s.Append(o.Serial);
						mask+=0x02;
					}
					if(mask>0)
					{
						s.Append(" ; ");
					}
				}
			}
			if(s.Length==0)
			{
				if((stklstpos.SerialChargenType & 0xf0) > 0)
				{
					s.Append("C/N: -");
				}
				if((stklstpos.SerialChargenType & 0x0f) > 0)
				{
					if(s.Length>0)
					{
						s.Append(" / ");
					}
					s.Append("S/N: -");
				}
			}
			else if (s.Length > 3)
			{
				s.Length-=3; // abschneiden von " ; "
			}

			return s.ToString();
		}

		/// <summary>
		/// Adds the row for stklst.Current at index pos, or appends it when pos is -1. Article and
		/// supply positions with serial/charge data also get a second row directly below.
		/// bLockUpdate wraps the work in BeginUpdate/EndUpdate.
		/// </summary>
		public void InsertItem(bool bLockUpdate, int pos)
		{
			if(bLockUpdate)
				this.BeginUpdate();

			StücklistenPosition spos=stklst.Current;
			// get current row !
  
			ListViewItem li = new ListViewItem(spos.Position.ToString() );
			ListViewItem scnli = null;
			if(spos.KalkulationsSperre)
				li.SubItems.Add("*");
			else
				li.SubItems.Add("");
			// Marked rows get the selection colours whatever Protected says; unmarked rows use the
			// protected colours when Protected is set.
			if(spos.Markiert)
			{
				li.SubItems.Add("*");
				li.ForeColor=WindowsControlLibrary.ZephirColors.DefaultFontColor;
				li.BackColor=WindowsControlLibrary.ZephirColors.SelectionColor_A;
			}
			else
			{
				li.SubItems.Add("");
				if(Protected)
				{
					li.ForeColor=WindowsControlLibrary.ZephirColors.ProtectedFontColor;
					li.BackColor=WindowsControlLibrary.ZephirColors.ProtectedBackColor;
				}
				else
				{
					li.ForeColor=WindowsControlLibrary.ZephirColors.DefaultFontColor;
					li.BackColor=WindowsControlLibrary.ZephirColors.DefaultBackColor;
				}
			}

			// ST1 is filled field by field, so it is a value type here and each copy, including
			// the one stored in Tag, is independent.
			ST1 st1;
			st1.zdr=stklst.DataTable.CurrentDataRow;
			st1.cursor=stklst.DataTable.Cursor;
			st1.id=0;
			st1.scn=SCNr.None;

			// Subitems must follow the AddRange column order: S, M, DSZ, Art, then the article
			// columns.
			li.SubItems.Add(spos._DSZ);
			switch(spos.Art)
			{
				case PositionsTyp.Artikel : li.SubItems.Add("A"); break;
				case PositionsTyp.K_Artikel : li.SubItems.Add("K"); break;
				case PositionsTyp.Stückliste : li.SubItems.Add("S"); break;
				case PositionsTyp.Text : li.SubItems.Add("T"); break;
				case PositionsTyp.Kundenbeistellung : li.SubItems.Add("KBS"); break;
				case PositionsTyp.Lieferantenbeistellung : li.SubItems.Add("LBS"); break;
				default :
					li.SubItems.Add("");
					break;
			}

			// A text row leaves the article cells empty except Menge, which shows 1, and gets a
			// label with Bezeichnung_mit_Marker spanning the row.
			if(spos.Art==PositionsTyp.Text)
			{
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("1");
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("");
				li.SubItems.Add("");

				Label l=new Label();
				l.Tag=li;
				l.Text=spos.Bezeichnung_mit_Marker;
				// Provisional position; UpdateControls sets the real bounds at the next prepaint.
				l.Location=new Point(li.Bounds.X+Columns[0].Width+4, li.Bounds.Y);
				l.Click+=new EventHandler(Label_Click);
				l.DoubleClick+=new EventHandler(Label_DoubleClick);
				this.Controls.Add(l);                        
			}
			else
			{ 
				if(spos.Artikelnummer=="")
					li.SubItems.Add("*");
				else
					li.SubItems.Add(spos.Artikelnummer);
				li.SubItems.Add(spos.Bezeichnung);
				li.SubItems.Add(spos.Beschreibung);
				li.SubItems.Add(spos.ZeichnungsNummer);
				li.SubItems.Add(spos.ZeichnungsVersion);
				li.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(spos.Menge));
				li.SubItems.Add(spos.Einheit);
				li.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(spos.Einzelpreis));
				li.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(spos.Rabatt));
				li.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(spos.Gesamtpreis));
				li.SubItems.Add(WindowsControlLibrary.Misc.Format.NKSMinAnzeige(spos.SumLohnminuten));

				// Only article, K_Artikel and supply positions get the serial/charge row, and only
				// when a serial/charge type is set or objects exist.
				if(spos.Art==PositionsTyp.Artikel || spos.Art==PositionsTyp.K_Artikel || spos.Art==PositionsTyp.Kundenbeistellung || spos.Art==PositionsTyp.Lieferantenbeistellung)
				{
					// Zusatzausgaben

					if(spos.SerialChargenType != 0 || (spos.Objekte!=null && spos.Objekte.Count>0))
					{
						// The main row is tagged Next and the extra row Nr; UpdateControls and
						// Label_DoubleClick use Nr to recognise the extra row.
						st1.scn=SCNr.Next;
						scnli = new ListViewItem("");
						scnli.BackColor=SL_Color.SCN;
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("1");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");
						scnli.SubItems.Add("");

						Label l=new Label();

						l.Tag=scnli;
						// The copy gives the extra row the same data row and cursor as its main
						// row.
						ST1 scnst1=st1;
						scnst1.scn=SCNr.Nr;
						scnli.Tag=scnst1;
						l.Text=Get_SCNrString(spos);
						l.Location=new Point(scnli.Bounds.X+Columns[0].Width+4, scnli.Bounds.Y);
						l.Click+=new EventHandler(Label_Click);
						l.DoubleClick+=new EventHandler(Label_DoubleClick);
						this.Controls.Add(l);
					}
				}

			}
			li.Tag=st1;
			//     Selcted Attr.
			//     Indicates whether this item is selected.
			//     true if the item is selected; otherwise, false.
			if(AutoSelect)
				li.Selected=true;
            
			// Appending adds the main row, then the extra row. Inserting puts the extra row at pos
			// first and the main row at pos after it, which pushes the extra row to pos+1. For pos
			// = 3 the main row ends at 3 and its extra row at 4, the adjacency Label_DoubleClick
			// relies on.
			if(pos==-1)
			{
				Items.Add (li);
				if(scnli!=null)
					Items.Add (scnli);
			}
			else
			{
				if(pos==Items.Count)
				{
					Items.Add(li);
					if(scnli!=null)
						Items.Add (scnli);

					System.Diagnostics.Trace.WriteLine("Bingo", "xyx");
				}
				else
				{
					if(scnli!=null)
						Items.Insert(pos, scnli);
					Items.Insert(pos, li);
				}
			}
			if(AutoSelect)
				li.Focused=true;

			if(bLockUpdate)
				this.EndUpdate();

		}

        /// <summary>
        /// ctr is null for items without a label, so a label is disposed only when one is found;
        /// the base then removes the item.
        /// </summary>
        public override bool DeleteItem(object tag)
        {
            ListViewItem lvi = FindByTag(tag);
            Control ctr=this.FindLabelFromItem(lvi);
            this.Controls.Remove(ctr);
            if(ctr!=null)
                ctr.Dispose();
            
            return base.DeleteItem(tag);
        }

        /// <summary>
        /// Clicking a label acts like clicking its row: the list takes focus, the row is selected
        /// and focused, and the list raises Click.
        /// </summary>
        private void Label_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = (ListViewItem)((Label)sender).Tag;
            this.Focus();
			lvi.Selected=true;
            lvi.Focused=true;
            this.OnClick(new EventArgs());
        }

        /// <summary>
        /// A double-click on a serial/charge label is redirected to the main row directly above it.
        /// That row is then selected and ItemActivate is raised as if the row itself had been
        /// activated.
        /// </summary>
        private void Label_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem lvi = (ListViewItem)((Label)sender).Tag;
            if(((ST1)lvi.Tag).scn==SCNr.Nr)
            {
                lvi=this.Items[lvi.Index-1];
            }
            lvi.Selected=true;
            lvi.Focused=true;
            this.OnItemActivate(new EventArgs());
        }


		public interface ITextPosition
		{
			string Text{get;}
		}
		/// <summary>
		/// Replaces the text of the first label tagged with lvi; nothing happens when no such label
		/// exists.
		/// </summary>
		public void UpdateText(ListViewItem lvi, ITextPosition tp)
		{
			foreach (Control c in this.Controls)
			{
				if(c is Label)
				{
					Label l=c as Label;
					if(c.Tag==lvi)
					{
						l.Text=tp.Text;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Linear search over the child controls. It returns null for rows without an overlay, such
		/// as an article row whose only label belongs to its extra row.
		/// </summary>
		public Label FindLabelFromItem(ListViewItem lvi)
		{
			foreach (Control c in this.Controls)
			{
				if(c is Label)
				{
					Label l=c as Label;
					if(l.Tag==lvi)
						return l;
				}
			}
			return null;
		}

		/// <summary>
		/// Labels are removed back to front, because RemoveAt shifts later indexes, and each is
		/// disposed; then all rows are cleared inside one update lock.
		/// </summary>
		public void CleanListView()
		{
			BeginUpdate();
			
			for(int i=this.Controls.Count-1; i>=0; i--)
			{
				if(this.Controls[i] is Label)
				{
					Control c=this.Controls[i];
					this.Controls.RemoveAt(i);
					c.Dispose();
				}
			}
			Items.Clear();
			EndUpdate();
		}

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The AddRange order, not the creation order, fixes the column indexes that SetColumnTypes
        /// and InsertItem's subitem order follow; M is third even though it is created later.
        /// </summary>
        private void InitializeComponent()
        {
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chLock = new System.Windows.Forms.ColumnHeader();
            this.chDSZ = new System.Windows.Forms.ColumnHeader();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chEinzelPreis = new System.Windows.Forms.ColumnHeader();
            this.chRabatt = new System.Windows.Forms.ColumnHeader();
            this.chGesamtPreis = new System.Windows.Forms.ColumnHeader();
            this.chMark = new System.Windows.Forms.ColumnHeader();
            this.chLohnminuten = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chPosition
            // 
            this.chPosition.Text = "Pos";
            this.chPosition.Width = 35;
            // 
            // chLock
            // 
            this.chLock.Text = "S";
            this.chLock.Width = 20;
            // 
            // chDSZ
            // 
            this.chDSZ.Text = "DSZ";
            this.chDSZ.Width = 37;
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 30;
            // 
            // chArtikelNr
            // 
            this.chArtikelNr.Text = "Artikel-Nr";
            this.chArtikelNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chArtikelNr.Width = 100;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bez. 1";
            this.chBezeichnung.Width = 100;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Bez. 2";
            this.chBeschreibung.Width = 100;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungs-Nr.";
            this.chZeichnungsnummer.Width = 100;
            // 
            // chVersion
            // 
            this.chVersion.Text = "ZNr.-Vers.";
            this.chVersion.Width = 70;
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
            // chEinzelPreis
            // 
            this.chEinzelPreis.Text = "Einzelpreis";
            this.chEinzelPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinzelPreis.Width = 75;
            // 
            // chRabatt
            // 
            this.chRabatt.Text = "Rabatt";
            this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRabatt.Width = 65;
            // 
            // chGesamtPreis
            // 
            this.chGesamtPreis.Text = "Gesamtpreis";
            this.chGesamtPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGesamtPreis.Width = 85;
            // 
            // chMark
            // 
            this.chMark.Text = "M";
            this.chMark.Width = 22;
            // 
            // chLohnminuten
            // 
            this.chLohnminuten.Text = "Lohnmin.";
            this.chLohnminuten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLohnminuten.Width = 75;
            // 
            // StückListe
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                              this.chPosition,
                                                                              this.chLock,
                                                                              this.chMark,
                                                                              this.chDSZ,
                                                                              this.chArt,
                                                                              this.chArtikelNr,
                                                                              this.chBezeichnung,
                                                                              this.chBeschreibung,
                                                                              this.chZeichnungsnummer,
                                                                              this.chVersion,
                                                                              this.chMenge,
                                                                              this.chEinheit,
                                                                              this.chEinzelPreis,
                                                                              this.chRabatt,
                                                                              this.chGesamtPreis,
                                                                              this.chLohnminuten});
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Shared background colours: SCN for serial/charge rows and their labels, and Sel for labels
    /// of rows whose DSZ bit is set.
    /// </summary>
    public class SL_Color
    { 
        public SL_Color() { } 
        public static Color SCN = Color.FromArgb(255, 225, 185);
        public static Color Sel = Color.FromArgb(230, 230, 230);
    }
}
