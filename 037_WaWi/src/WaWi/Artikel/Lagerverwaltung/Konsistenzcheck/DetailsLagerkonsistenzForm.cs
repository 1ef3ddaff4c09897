/*
 * Shows the results of a stock consistency check as a searchable list of articles and lets the
 * user inspect and repair them. The list constructor turns each result into a display object
 * through FillListView and GetValueList, and keeps these in AnzeigeObjekte so Neuladen can filter
 * them later. Selecting a row brings up the detail tab that matches the result's type. For
 * stock-quantity mismatches it sums that variant's movements per document type from the
 * lagerbewegung table and builds repair suggestions. The two repair menu items lock the client,
 * build repair options per entry and hand them to the shared Lagerkonsistenz instance. They then
 * unlock and either reload or close each open LagerKonsistenzForm, depending on the inventory
 * prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using LagerModul.Konsistenzcheck;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

using CallaTia;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	/// <summary>
	/// Base form supplying toolStripBase with its standard buttons, PermSet and dbConn, all of
	/// which this form uses.
	/// </summary>
	public class DetailsLagerkonsistenzForm : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		/// <summary>
		/// Entry of the currently selected stock-quantity mismatch. Set on selection, cleared by
		/// Maske_Leeren, and read by Set_lvReparatur and the tab-change handler, which builds no
		/// suggestions while it is null.
		/// </summary>
		private LagerInkonsistenzAnzeigeObjekt LIAO = null;
		/// <summary>
		/// Display objects from the last FillListView. Neuladen filters this list rather than
		/// lvValues, so rows hidden by a narrow filter come back when the filter is widened.
		/// </summary>
		private List<WindowsControlLibrary.Misc.AnzeigeObjekt> AnzeigeObjekte;
		/// <summary>
		/// Last mouse position inside lvReparatur, updated by MouseMove. The hover handler gets no
		/// coordinates from its EventArgs, so it hit-tests with these.
		/// </summary>
		private int X;
		private int Y;
		/// <summary>
		/// Created on the first hover over a suggestion and owned by components, so Dispose
		/// releases it too.
		/// </summary>
		private ToolTip ttReparatur;
		private System.ComponentModel.IContainer components;
		#region Controls
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcDetails;
		private TabPage tpDetails;
		private ZephirListView lvLBWDetails;
		private ColumnHeader chLBWBewegung;
		private ColumnHeader chLBWTyp;
		private ColumnHeader chMenge;
		private Label label3;
		private Label label2;
		private Label label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLEO;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLV;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLBW;
		private Label label4;
		private TextBox tbArtNr;
		private Label label5;
		private TextBox tbArtBez;
		private ImageList imageList1;
		private TabPage tpReparatur;
		private ZephirListView lvReparatur;
		private ColumnHeader chBez;
		private ColumnHeader chBeschreibung;
		private TabPage tpBestVerf;
		private TabPage tpArtikel;
		private ZephirListView lvValues;
		private ColumnHeader chArtNummer;
		private ColumnHeader chArtBez;
		private TextBox tbSuchbegriff;
		private ComboBox cobSuchart;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbArtikel;
		private Label label6;
		private Label label7;
		private CheckBox cbLager;
		private CheckBox cbBestVer;
		private CheckBox cbArtikel;
		private ZephirListView lvBestelltVerfügt;
		private TextBox textBox2;
		private Label label9;
		private TextBox textBox1;
		private Label label8;
		private ZephirListView zephirListView1;
		private ToolStripSplitButton tsReparieren;
		private ToolStripMenuItem miAll;
		private ToolStripMenuItem miCurrent;
		#endregion

		private ArrayList LockUsers = new ArrayList();
		/// <summary>
		/// One consistency object shared by repair-option building, the repair call and the
		/// inventory prompt. CheckForInventur reads IsInventur and SelektionsName from it after a
		/// repair.
		/// </summary>
		private Lagerkonsistenz lko = new Lagerkonsistenz();

		//Controls Ende
		public DetailsLagerkonsistenzForm(User user) : base(LizenzTyp.ExpressMitFibu, "19")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Without a logged-in user the form stays as the designer built it: no base setup, no
			// search choices and no selection handler.
			if (User.Current == null) return;
			InitZephirBaseClass(null, tcDetails, false);
			// The index of these two entries is the Suchart passed to GetSearchedEntries: 0
			// searches the article number, any other value the description.
			this.cobSuchart.Items.AddRange(new object[] {
															 WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelnummer"),
															 WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelbezeichnung")});
			WindowsControlLibrary.Globalization.Sprachtools.ControlÜbersetzen(this.tpBestVerf);
			WindowsControlLibrary.Globalization.Sprachtools.ControlÜbersetzen(this.tpDetails);
			WindowsControlLibrary.Globalization.Sprachtools.ControlÜbersetzen(this.tpArtikel);

			// Wired here rather than in the designer. It decides which detail tab is shown for a
			// row.
			this.lvValues.SelectedIndexChanged += new EventHandler(lvValues_SelectedIndexChanged);
			
			// Defaults to searching by article number, so Neuladen never passes -1 as the search
			// kind.
			this.cobSuchart.SelectedIndex = 0;

		}
		/// <summary>
		/// Constructor used with the check results. The chained constructor has already built,
		/// translated and wired the controls.
		/// </summary>
		public DetailsLagerkonsistenzForm(List<object> al, User user) : this(user)
		{
			if (User.Current == null) return;
			FillListView(al);
			SetButtons();
			// Only the repair tab remains at first. The selection handler adds back the single tab
			// that fits the chosen entry.
			this.tcDetails.TabPages.Remove(this.tpBestVerf);
			this.tcDetails.TabPages.Remove(this.tpDetails);
			this.tcDetails.TabPages.Remove(this.tpArtikel);
			// Tooltips stay off until Set_lvReparatur has filled the list and switches them on.
			this.lvReparatur.ShowItemToolTips = false;
		}

		#region Fill
		/// <summary>
		/// Rebuilds lvValues with one row per recognised result and tags each row with the original
		/// result object, so later handlers can branch on its type. Unlike GetSearchedEntries, it
		/// applies no checkbox or text filter.
		/// </summary>
		private void FillListView(List<object> al)
		{
			lvValues.Items.Clear();
			List<WindowsControlLibrary.Misc.AnzeigeObjekt> ao = GetValueList(al);
			foreach(WindowsControlLibrary.Misc.AnzeigeObjekt f in ao)
			{
				// Sizing the sub-item array to the column count up front lets the cells be set by
				// column index.
				ListViewItem i = new ListViewItem(new string[this.lvValues.Columns.Count]);
				i.SubItems[this.chArtNummer.Index].Text	= f.ArtikelNr;
				i.SubItems[this.chArtBez.Index].Text	= f.ArtikelBez;
				i.Tag = f.RealObjekt;
				this.lvValues.Items.Add(i);
			}
			AnzeigeObjekte = ao;
		}

		/// <summary>
		/// Converts results of the three known types into display objects and keeps the original in
		/// RealObjekt. Any other type is dropped, and null or empty input gives an empty list
		/// rather than null.
		/// </summary>
		private List<WindowsControlLibrary.Misc.AnzeigeObjekt> GetValueList(List<object> al)
		{
			List<WindowsControlLibrary.Misc.AnzeigeObjekt> aol = new List<WindowsControlLibrary.Misc.AnzeigeObjekt>();
			if( al == null || al.Count == 0) return aol;
			foreach(object t in al)
			{
				if( t is LagerInkonsistenzAnzeigeObjekt)
				{
					WindowsControlLibrary.Misc.AnzeigeObjekt g = new WindowsControlLibrary.Misc.AnzeigeObjekt();
					g.ArtikelBez = ((LagerInkonsistenzAnzeigeObjekt)t).ArtikelBezeichnung;
					g.ArtikelNr = ((LagerInkonsistenzAnzeigeObjekt)t).ArtikelNummer;
					g.RealObjekt = t;
					aol.Add(g);
				}
				else if( t is Lagerkonsistenz.BestelltVerfügtAbweichnung)
				{
					WindowsControlLibrary.Misc.AnzeigeObjekt g = new WindowsControlLibrary.Misc.AnzeigeObjekt();
					// This result type carries only an article ID, so number and description are
					// loaded through the display object.
					g.GetArtikelData(((Lagerkonsistenz.BestelltVerfügtAbweichnung)t).ArtikelID);
					g.RealObjekt = t;
					aol.Add(g);
				}
				else if( t is Lagerkonsistenz.ArtikelLagerwerteAbweichnung)
				{
					WindowsControlLibrary.Misc.AnzeigeObjekt g = new WindowsControlLibrary.Misc.AnzeigeObjekt();
					g.ArtikelBez = ((Lagerkonsistenz.ArtikelLagerwerteAbweichnung)t).ArtikelBezeichnung;
					g.ArtikelNr = ((Lagerkonsistenz.ArtikelLagerwerteAbweichnung)t).Artikelnummer;
					g.RealObjekt = t;
					aol.Add(g);
				}
			}
			return aol;
		}

		/// <summary>
		/// Refills zlv from datasource, keeping only entries whose type checkbox is ticked. An
		/// empty term or a lone "*" keeps all of them. Otherwise the term must occur as a
		/// case-insensitive substring of the number (Suchart 0) or of the description (any other
		/// Suchart). Example: term "ab" with Suchart 0 keeps "AB-100" and "xAbx" but not "A-B".
		/// </summary>
		private void GetSearchedEntries(List<WindowsControlLibrary.Misc.AnzeigeObjekt> datasource, ZephirListView zlv, string suchbegriff, int Suchart)
		{
			// The list is cleared before the null check, so a null datasource leaves it empty.
			zlv.Items.Clear();
			if(datasource != null && zlv != null)
			{
				if(suchbegriff == "" || suchbegriff == "*")
				{
					foreach(WindowsControlLibrary.Misc.AnzeigeObjekt datarow in datasource)
					{
						if(CheckIfEntryIsRight(datarow))
						{
							// Cells are placed by the column layout of lvValues, so zlv needs at
							// least its columns in the same order.
							ListViewItem i = new ListViewItem(new string[this.lvValues.Columns.Count]);
							i.SubItems[this.chArtNummer.Index].Text	= datarow.ArtikelNr;
							i.SubItems[this.chArtBez.Index].Text	= datarow.ArtikelBez;
							i.Tag = datarow.RealObjekt;
							zlv.Items.Add(i);
						}
					}
				}
				else if( Suchart == 0 )
				{
					foreach(WindowsControlLibrary.Misc.AnzeigeObjekt t in datasource)
					{
						if(CheckIfEntryIsRight(t))
						{
							if(t.ArtikelNr.IndexOf(suchbegriff, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
							{
								ListViewItem i = new ListViewItem(new string[this.lvValues.Columns.Count]);
								i.SubItems[this.chArtNummer.Index].Text	= t.ArtikelNr;
								i.SubItems[this.chArtBez.Index].Text	= t.ArtikelBez;
								i.Tag = t.RealObjekt;
								zlv.Items.Add(i);
							}
						}
					}
				}
				else
				{
					foreach(WindowsControlLibrary.Misc.AnzeigeObjekt f in datasource)
					{
						if(CheckIfEntryIsRight(f))
						{
							if(f.ArtikelBez.IndexOf(suchbegriff, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
							{
								ListViewItem i = new ListViewItem(new string[this.lvValues.Columns.Count]);
								i.SubItems[this.chArtNummer.Index].Text	= f.ArtikelNr;
								i.SubItems[this.chArtBez.Index].Text	= f.ArtikelBez;
								i.Tag = f.RealObjekt;
								zlv.Items.Add(i);
							}
						}
					}
				}
			}
		}
		#endregion

		#region override (ZephirBaseForm)
		/// <summary>
		/// Returns no record, because the form shows a list of check results rather than one data
		/// set.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region Buttons

		/// <summary>
		/// Hides every tool-strip item with non-empty text except help, close and repair; items
		/// with empty text keep their visibility. The repair split button is inserted at position 0
		/// only if it is not there yet, and refresh is then forced visible and enabled.
		/// </summary>
		private void SetButtons()
		{
			foreach(ToolStripItem el in this.toolStripBase.Items)
			{
				if(el != this.tsHilfe && el != this.tsBeenden && el != this.tsReparieren)
				{
					if(el.Text != "")
					{
						el.Visible = false;
					}
				}
			}
			if(this.toolStripBase.Items.IndexOf(this.tsReparieren) == -1)
			{
				this.toolStripBase.Items.Insert(0, this.tsReparieren);
				this.tsReparieren.Enabled = true;	
			}
			this.tsRefresh.Enabled = true;
			this.tsRefresh.Visible = true;
		}

		/// <summary>
		/// Chooses, for each entry, which stores to correct by comparing four quantities:
		/// MengeArtikel, MengeLEO, MengeLV and MengeLBW. When three of them agree, only the odd one
		/// is corrected. Otherwise all three non-LBW values are adjusted, except when LBW is
		/// negative and the article forbids negative stock, where LBW is corrected. Each entry
		/// yields exactly one LagerRepairOptions holding the entry and its list.
		/// </summary>
		private List<Lagerkonsistenz.LagerRepairOptions> GetRepairOptions(List<LagerInkonsistenzAnzeigeObjekt> liao)
		{
			List<Lagerkonsistenz.LagerRepairOptions> lro= new List<Lagerkonsistenz.LagerRepairOptions>();
			List<Lagerkonsistenz.Lagerreparaturart> lf;
			foreach(LagerInkonsistenzAnzeigeObjekt l in liao)
			{
				lf = new List<Lagerkonsistenz.Lagerreparaturart>();
				// Example: article 10, LEO 10, LV 10, LBW 8 gives only Lbwkorrigieren; article 10,
				// LEO 10, LV 7, LBW 10 gives only LvAnpassen.
				if(l.MengeArtikel == l.MengeLEO)
				{
					if(l.MengeArtikel == l.MengeLV)
					{
						Trace.WriteLine(">>>>>>>>> REPAIR - MODE LBW");
						lf.Add(Lagerkonsistenz.Lagerreparaturart.Lbwkorrigieren);
						Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
						lro1.liao = l;
						lro1.lr = lf;
						lro.Add(lro1);
						// continue skips the fallback below, so no entry gets a second options
						// object.
						continue;
					}
					else if(l.MengeArtikel == l.MengeLBW)
					{
						Trace.WriteLine(">>>>>>>>> REPAIR - MODE LV");
						lf.Add(Lagerkonsistenz.Lagerreparaturart.LvAnpassen);
						Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
						lro1.liao = l;
						lro1.lr = lf;
						lro.Add(lro1);
						continue;
					}
				}
				else
				{
					// Example: article 5, LEO 8, LV 8, LBW 8 gives BasisartikelAnpassen; article
					// 8, LEO 5, LV 8, LBW 8 gives LeoAnpassen.
					if(l.MengeLV == l.MengeLBW)
					{
						if(l.MengeLV == l.MengeLEO)
						{
							Trace.WriteLine(">>>>>>>>> REPAIR - MODE ART");
							lf.Add(Lagerkonsistenz.Lagerreparaturart.BasisartikelAnpassen);
							Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
							lro1.liao = l;
							lro1.lr = lf;
							lro.Add(lro1);
							continue;
						}
						else if(l.MengeLV == l.MengeArtikel)
						{
							Trace.WriteLine(">>>>>>>>> REPAIR - MODE LEO");
							lf.Add(Lagerkonsistenz.Lagerreparaturart.LeoAnpassen);
							Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
							lro1.liao = l;
							lro1.lr = lf;
							lro.Add(lro1);
							continue;
						}
					}
				}
				// Reached when no three quantities agree. Example: article 10, LEO 10, LV 7, LBW 5
				// gets all three adjustments; with LBW -2 instead, the article lookup below
				// decides between those and an LBW correction.
				if( l.MengeLBW > 0 )
				{
					lf.Add(Lagerkonsistenz.Lagerreparaturart.BasisartikelAnpassen);
					lf.Add(Lagerkonsistenz.Lagerreparaturart.LeoAnpassen);
					lf.Add(Lagerkonsistenz.Lagerreparaturart.LvAnpassen);
					Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
					lro1.liao = l;
					lro1.lr = lf;
					lro.Add(lro1);
				}
				else if ( l.MengeLBW == 0 )
				{
					lf.Add(Lagerkonsistenz.Lagerreparaturart.BasisartikelAnpassen);
					lf.Add(Lagerkonsistenz.Lagerreparaturart.LeoAnpassen);
					lf.Add(Lagerkonsistenz.Lagerreparaturart.LvAnpassen);
					Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
					lro1.liao = l;
					lro1.lr = lf;
					lro.Add(lro1);
				} 
				else if(lko.GetArtikelZuVariante(l.VariantenID).NegativbestandZulassen)
				{
					lf.Add(Lagerkonsistenz.Lagerreparaturart.BasisartikelAnpassen);
					lf.Add(Lagerkonsistenz.Lagerreparaturart.LeoAnpassen);
					lf.Add(Lagerkonsistenz.Lagerreparaturart.LvAnpassen);
					Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
					lro1.liao = l;
					lro1.lr = lf;
					lro.Add(lro1);
				}
				else
				{
					lf.Add(Lagerkonsistenz.Lagerreparaturart.Lbwkorrigieren);
					Lagerkonsistenz.LagerRepairOptions lro1 = new Lagerkonsistenz.LagerRepairOptions();
					lro1.liao = l;
					lro1.lr = lf;
					lro.Add(lro1);
				}
			}
			return lro;
		}
		#endregion
		#region Event
		#region Reparieren
		/// <summary>
		/// Repairs the first selected row only. It needs a selection, edit rights, no other user
		/// logged in and no windows open besides the consistency forms. The checks short-circuit in
		/// that order, so a later check's message box appears only if the earlier checks pass.
		/// </summary>
		private void miCurrent_Click(object sender, EventArgs e)
		{
			if(lvValues.SelectedItems.Count > 0 && PermSet.Edit && CheckThatNoOtherUserIsOn(this) && CheckThatNoOtherWindowIsOpen(this))
			{
				// The lock is set before the try, so the finally block releases it even when the
				// repair throws.
				LockMand();
				try
				{
					List<LagerInkonsistenzAnzeigeObjekt>liao = new List<LagerInkonsistenzAnzeigeObjekt>();
					List<LagerInkonsistenzAnzeigeObjekt>fal = new List<LagerInkonsistenzAnzeigeObjekt>();
					// A row of another result type fails this cast. The catch below then ends the
					// repair without a message, and the finally block still runs.
					liao.Add((LagerInkonsistenzAnzeigeObjekt)lvValues.SelectedItems[0].Tag);
					List<Lagerkonsistenz.LagerRepairOptions> lro = this.GetRepairOptions(liao);
					// The repair call takes one options list per entry, so the single entry's list
					// is wrapped in an outer list.
					List<List<Lagerkonsistenz.LagerRepairOptions>> mlro = new List<List<Lagerkonsistenz.LagerRepairOptions>>();
					mlro.Add(lro);
					// fal takes the lbw list of the last LagerKonsistenzForm among the MDI
					// children; with none open, it stays an empty list.
					foreach(Form f1 in this.MdiParent.MdiChildren)
					{
						if(f1 as LagerKonsistenzForm != null)
						{
							fal = ((LagerKonsistenzForm)f1).lbw;
						}
					}
					this.lko.LagerbeständeReparieren(mlro, fal);
				}
				catch(Exception)
				{
				}
				finally
				{
					UnLockMand();
					// Once unlocked, the inventory prompt decides: if the user starts the
					// inventory, the consistency forms are closed, otherwise they reload their
					// results.
					if(!this.CheckForInventur())
					{
						foreach(Form f1 in this.MdiParent.MdiChildren)
						{
							if(f1 as LagerKonsistenzForm != null)
							{
								((LagerKonsistenzForm)f1).NeuLaden();
							}
						}
					}
					else
					{
						foreach(Form f1 in this.MdiParent.MdiChildren)
						{
							if(f1 as LagerKonsistenzForm != null)
							{
								((LagerKonsistenzForm)f1).LagerKonsistenzSchließen();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Repairs every stock-quantity row currently in lvValues, so the search text and type
		/// checkboxes limit what gets repaired; rows of other result types are skipped.
		/// Preconditions, locking and the follow-up are the same as in miCurrent_Click.
		/// </summary>
		private void miAll_Click(object sender, EventArgs e)
		{
			
			if(PermSet.Edit && CheckThatNoOtherUserIsOn(this) && CheckThatNoOtherWindowIsOpen(this))
			{
				LockMand();
				try
				{
					List<LagerInkonsistenzAnzeigeObjekt>liao = new List<LagerInkonsistenzAnzeigeObjekt>();
					List<LagerInkonsistenzAnzeigeObjekt>fal = new List<LagerInkonsistenzAnzeigeObjekt>();
					List<List<Lagerkonsistenz.LagerRepairOptions>> mlro = new List<List<Lagerkonsistenz.LagerRepairOptions>>();

					foreach(ListViewItem lv1 in this.lvValues.Items)
					{
						if(lv1.Tag as LagerInkonsistenzAnzeigeObjekt != null)
						{
							liao.Add((LagerInkonsistenzAnzeigeObjekt)lv1.Tag);
							// liao serves as a one-element buffer. GetRepairOptions returns a new
							// list on each call, so clearing liao afterwards leaves the collected
							// options intact.
							mlro.Add(this.GetRepairOptions(liao));
							liao.Clear();
						}
					}
					foreach(Form f1 in this.MdiParent.MdiChildren)
					{
						if(f1 as LagerKonsistenzForm != null)
						{
							fal = ((LagerKonsistenzForm)f1).lbw;
						}
					}
					// All collected articles are repaired in one call. Any exception is traced
					// and shown to the user, and the finally block still unlocks and refreshes.
					this.lko.LagerbeständeReparieren(mlro, fal);
				}
				catch(Exception fe)
				{
					Trace.WriteLine(fe.Message, "DetailsLagerKonsistenzForm");
					MessageBox.Show(this, fe.Message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					UnLockMand();
					if(!this.CheckForInventur())
					{
						foreach(Form f1 in this.MdiParent.MdiChildren)
						{
							if(f1 as LagerKonsistenzForm != null)
							{
								((LagerKonsistenzForm)f1).NeuLaden();
							}
						}
					}
					else
					{
						foreach(Form f1 in this.MdiParent.MdiChildren)
						{
							if(f1 as LagerKonsistenzForm != null)
							{
								((LagerKonsistenzForm)f1).LagerKonsistenzSchließen();
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// True when the entry's result type has its checkbox ticked. An entry of any other type,
		/// or with a null RealObjekt, gives false.
		/// </summary>
		private bool CheckIfEntryIsRight(WindowsControlLibrary.Misc.AnzeigeObjekt ao)
		{
			if(ao.RealObjekt as LagerInkonsistenzAnzeigeObjekt != null && this.cbLager.Checked)
				return true;
			if(ao.RealObjekt as Lagerkonsistenz.BestelltVerfügtAbweichnung != null && this.cbBestVer.Checked)
				return true;
			if(ao.RealObjekt as Lagerkonsistenz.ArtikelLagerwerteAbweichnung != null && this.cbArtikel.Checked)
				return true;
			return false;
		}


		/// <summary>
		/// Returns true only when the consistency object reports that an inventory is needed and
		/// the user agrees to start it now. Declining shows where the selection is stored and
		/// returns false, as does the case where no inventory is needed. The callers close the
		/// consistency forms on true.
		/// </summary>
		private bool CheckForInventur()
		{
			if(this.lko.IsInventur)
			{
				
				if(MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Um die Lagerbewegungen zu korrigieren, muss eine Normalinventur mit der Selektion Lagerkorrektur {0} durchgeführt werden, bei der das Häkchen Lagerbewegungen korrigieren gesetzt ist.\nMöchten sie die Inventur jetzt durchführen?", lko.SelektionsName), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
					((IInventurStarter) WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow).InventurFormularStarten();
					return true;
				}
				else
				{
					MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wird eine Selektion mit dem Namen Lagerkorrektur {0} in der Normalinventur hinterlegt!", lko.SelektionsName), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Drops every tab except the repair tab and TP, comparing by caption text rather than by
		/// reference.
		/// </summary>
		private void RemoveTab(TabControl tc, TabPage TP)
		{
			foreach(TabPage til in tc.TabPages)
			{
				if(til.Text != this.tpReparatur.Text && til.Text != TP.Text)
					tc.TabPages.Remove(til);
			}
		}
		/// <summary>
		/// Tests by caption whether tp is already shown, so the caller adds each tab only once.
		/// </summary>
		private bool ChackForTab(TabControl tc, TabPage tp)
		{
			foreach(var til in tc.TabPages)
			{
				if(((TabPage)til).Text == tp.Text) return true;
			}
			return false;
		}
		#endregion

		#region Funktion
		/// <summary>
		/// Shows the detail tab matching the selected row's type next to the repair tab. The detail
		/// tab is brought to front only if the repair tab was not already selected, so a user
		/// reading suggestions stays on them while moving through the rows.
		/// </summary>
		private void lvValues_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool changeTabSelection = false;
			if(lvValues.SelectedItems.Count == 0)
			{
				// With no selection, the mask, LIAO and both detail lists are emptied.
				Maske_Leeren();
				return;
			}

			if(this.tcDetails.SelectedTab != this.tpReparatur)
				changeTabSelection = true;
			if(lvValues.SelectedItems[0].Tag as LagerInkonsistenzAnzeigeObjekt != null)
			{
				this.RemoveTab(this.tcDetails, this.tpDetails);
				LagerInkonsistenzAnzeigeObjekt liao = (LagerInkonsistenzAnzeigeObjekt)lvValues.SelectedItems[0].Tag;
				this.tbArtBez.Text	= liao.ArtikelBezeichnung;
				this.tbArtNr.Text	= liao.ArtikelNummer;
				this.tbLBW.Value	= liao.MengeLBW;
				this.tbLEO.Value	= liao.MengeLEO;
				this.tbLV.Value		= liao.MengeLV;
				this.tbArtikel.Value = liao.MengeArtikel;


				// Einlagerungen and Auslagerungen become the two header totals; the per-type rows
				// come from separate queries.
				Lade_BewegungsDetails(liao.VariantenID, liao.Einlagerungen, liao.Auslagerungen);
				LIAO = liao;
				// Suggestions are rebuilt here only when their tab is on top; otherwise
				// tcDetails_SelectedIndexChanged builds them once that tab is opened. Both rely on
				// LIAO being set just above.
				if(this.tcDetails.SelectedTab == tpReparatur)
				{
					Set_lvReparatur();
				}
				if(!this.ChackForTab(this.tcDetails, this.tpDetails))
					this.tcDetails.TabPages.Add(this.tpDetails);
				if(changeTabSelection)
					this.tcDetails.SelectedTab = tpDetails;
				this.lvValues.Focus();
			}
			else if(lvValues.SelectedItems[0].Tag as Lagerkonsistenz.ArtikelLagerwerteAbweichnung != null)
			{
				// For the other two result types only the tab is switched. No data is loaded into
				// it here, and LIAO keeps its previous entry.
				this.RemoveTab(this.tcDetails, this.tpArtikel);
				if(!this.ChackForTab(this.tcDetails, this.tpArtikel))
					this.tcDetails.TabPages.Add(this.tpArtikel);
				if(changeTabSelection)
					this.tcDetails.SelectedTab = tpArtikel;
				this.lvValues.Focus();
			}
			else if(lvValues.SelectedItems[0].Tag as Lagerkonsistenz.BestelltVerfügtAbweichnung != null)
			{
				this.RemoveTab(this.tcDetails, this.tpBestVerf);
				if(!this.ChackForTab(this.tcDetails, this.tpBestVerf))
					this.tcDetails.TabPages.Add(this.tpBestVerf);
				if(changeTabSelection)
					this.tcDetails.SelectedTab = tpBestVerf;
				this.lvValues.Focus();
			}
		}

		/// <summary>
		/// Also resets LIAO to null, which stops the tab-change handler from building suggestions
		/// for a row that is no longer selected.
		/// </summary>
		private void Maske_Leeren()
		{
			this.tbArtBez.Clear();
			this.tbArtNr.Clear();
			this.tbLBW.Clear();
			this.tbLEO.Clear();
			this.tbLV.Clear();
			this.tbArtikel.Clear();
			this.LIAO = null;
			this.lvLBWDetails.Items.Clear();
			this.lvReparatur.Items.Clear();
		}

		/// <summary>
		/// The member names are written into the SQL as aBelegTyp strings, so renaming a member
		/// changes what GetMenge matches and what GetExclude leaves out.
		/// </summary>
		public enum BewegungsBelegTyp
		{
			Wareneingang, FEAuftrag, Einlagerung, Normalinventur, Warenrücknahme, Rüstschein, Lagerbuchung, Warenrückgabe, Lieferschein, Beistelleingang,
			Beistelllieferschein, EinlagerungWR, EinlagerungKBS, Import, RüstscheinRA, VerbrauchsmeldungLBS, Verladung
		}

		/// <summary>
		/// The integer value (Negativ 0, Positiv 1) is compared with bBewegungTyp in the queries.
		/// </summary>
		public enum BewegungsTyp
		{
			Negativ, Positiv
		}

		/// <summary>
		/// Fills lvLBWDetails with a header row for all receipts (E) followed by one row per
		/// document type with its positive sum, then a header row for all issues (A) followed by
		/// the negative sums. Each of the 17 document types costs two queries, plus two for
		/// undefined types, 36 in all.
		/// </summary>
		private void Lade_BewegungsDetails(int variante, decimal E, decimal A)
		{
			List<decimal> WE_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Beistelleingang);
			List<decimal> BLS_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Beistelllieferschein);
			List<decimal> EL_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Einlagerung);
			List<decimal> EKB_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.EinlagerungKBS);
			List<decimal> EW_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.EinlagerungWR);
			List<decimal> FEA_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.FEAuftrag);
			List<decimal> IM_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Import);
			List<decimal> LB_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Lagerbuchung);
			List<decimal> LS_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Lieferschein);
			List<decimal> NI_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Normalinventur);
			List<decimal> RES_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Rüstschein);
			List<decimal> RESRA_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.RüstscheinRA);
			List<decimal> WEI_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Wareneingang);
			List<decimal> WER_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Warenrückgabe);
			List<decimal> WRU_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Warenrücknahme);
			List<decimal> VBM_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.VerbrauchsmeldungLBS);
			List<decimal> V_pos = this.GetMenge(variante, BewegungsTyp.Positiv, BewegungsBelegTyp.Verladung);
			// Movements whose document type is none of the enum names are gathered here and shown
			// as Undefiniert.
			List<decimal> U_pos = this.GetUndefinierteMenge(variante, BewegungsTyp.Positiv);

			List<decimal> WE_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Beistelleingang);
			List<decimal> BLS_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Beistelllieferschein);
			List<decimal> EL_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Einlagerung);
			List<decimal> EKB_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.EinlagerungKBS);
			List<decimal> EW_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.EinlagerungWR);
			List<decimal> FEA_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.FEAuftrag);
			List<decimal> IM_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Import);
			List<decimal> LB_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Lagerbuchung);
			List<decimal> LS_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Lieferschein);
			List<decimal> NI_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Normalinventur);
			List<decimal> RES_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Rüstschein);
			List<decimal> RESRA_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.RüstscheinRA);
			List<decimal> WEI_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Wareneingang);
			List<decimal> WER_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Warenrückgabe);
			List<decimal> WRU_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Warenrücknahme);
			List<decimal> VBM_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.VerbrauchsmeldungLBS);
			List<decimal> V_neg = this.GetMenge(variante, BewegungsTyp.Negativ, BewegungsBelegTyp.Verladung);
			List<decimal> U_neg = this.GetUndefinierteMenge(variante, BewegungsTyp.Negativ);

			lvLBWDetails.Items.Clear();
			// The initial text is overwritten at once. The header row then gets an empty type cell
			// and the formatted total.
			ListViewItem im1 = new ListViewItem("3");
			ListViewItem im2 = new ListViewItem("3");


			im1.SubItems[0].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lagerzugänge");
			im1.SubItems.Add("");
			// n4 formats with four decimals and group separators of the current culture, e.g.
			// 1234.5 shows as 1,234.5000 in English.
			im1.SubItems.Add(E.ToString("n4"));
			im1.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge aller Lagerzugänge");
			lvLBWDetails.Items.AddOptimiert(im1);
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Beistelleingang"), this.GetGesamtMenge(WE_pos,BewegungsTyp.Positiv, 0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Beistelleingänge ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Beistelllieferschein"), this.GetGesamtMenge(BLS_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Beistelllieferscheine ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagerung"), this.GetGesamtMenge(EL_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die aus dem Wareneingang in ein Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagerung KB"), this.GetGesamtMenge(EKB_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Einlagerung KB ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagerung Warenrücknahme"), this.GetGesamtMenge(EW_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Einlagerung WN ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsauftrag"), this.GetGesamtMenge(FEA_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die in der Fertigung verbaut wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Import"), this.GetGesamtMenge(IM_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Importe ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Lagerbuchung"), this.GetGesamtMenge(LB_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Lagerbuchungen in ein Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferschein"), this.GetGesamtMenge(LS_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Lieferscheine ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Normalinventur"), this.GetGesamtMenge(NI_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch eine Normalinventur ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Rüstschein"), this.GetGesamtMenge(RES_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Rüstscheine in den Warenausgang gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Rüstschein WG"), this.GetGesamtMenge(RESRA_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Rüstschein WG in den Warenausgang gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Wareneingang"), this.GetGesamtMenge(WEI_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge aus allen Wareneingängen"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Warenrückgabe"), this.GetGesamtMenge(WER_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Warenrückgaben die aus dem Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Warenrücknahme"), this.GetGesamtMenge(WRU_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Warenrücknahmen ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Verbrauchsmeldung LB"), this.GetGesamtMenge(VBM_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Verbrauchsmeldungen ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Verladung"), this.GetGesamtMenge(V_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Verladungen ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Undefiniert"), this.GetGesamtMenge(U_pos,BewegungsTyp.Positiv,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Undefinierte Bewegung ins Lager gebucht wurde"));
			im2.SubItems[0].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lagerabgänge");
			im2.SubItems.Add("");
			// Example: A of 12 shows as -12.0000, while A of 0 shows as 0.0000 without a sign.
			if(A == 0) 
			{
				im2.SubItems.Add(A.ToString("n4"));
			}
			else
			{
				im2.SubItems.Add("-" + A.ToString("n4"));
			}
			im2.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge aller Lagerabgänge");
			lvLBWDetails.Items.AddOptimiert(im2);
			// For negative movements GetGesamtMenge subtracts, so stored quantities 4 and 6 appear
			// as -10.
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Beistelleingang"), this.GetGesamtMenge(WE_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Beistelleingänge ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Beistelllieferschein"), this.GetGesamtMenge(BLS_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Beistelllieferscheine ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagerung"), this.GetGesamtMenge(EL_neg, BewegungsTyp.Negativ, 0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die aus dem Wareneingang gebucht wurde"));
			AddLVI("", WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagerung KB"), this.GetGesamtMenge(EKB_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Einlagerung KB ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Einlagerung Warenrücknahme"), this.GetGesamtMenge(EW_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Einlagerung WN ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsauftrag"), this.GetGesamtMenge(FEA_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die aus der Fertigung eingelagert wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Import"), this.GetGesamtMenge(IM_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Importe ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Lagerbuchung"), this.GetGesamtMenge(LB_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Lagerbuchungen aus einem Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferschein"), this.GetGesamtMenge(LS_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Lieferscheine aus dem Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Normalinventur"), this.GetGesamtMenge(NI_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Normalinventuren aus dem Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Rüstschein"), this.GetGesamtMenge(RES_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Rüstscheine aus dem Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Rüstschein WG"), this.GetGesamtMenge(RESRA_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Rüstschein WG in den Warenausgang gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Wareneingang"), this.GetGesamtMenge(WEI_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge aus allen Wareneingängen"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Warenrückgabe"), this.GetGesamtMenge(WER_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Warenrückgaben aus dem Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Warenrücknahme"), this.GetGesamtMenge(WRU_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Warenrücknahmen ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Verbrauchsmeldung LB"), this.GetGesamtMenge(VBM_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Verbrauchsmeldungen ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Verladung"), this.GetGesamtMenge(V_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Verladungen ins Lager gebucht wurde"));
			AddLVI("",WindowsControlLibrary.Globalization.Sprachtools.Translate("Undefiniert"), this.GetGesamtMenge(U_neg,BewegungsTyp.Negativ,0).ToString(), WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge die durch Undefinierte Bewegung aus dem Lager gebucht wurde"));
			lvLBWDetails.Items.ShowAddedListViewItems();
		}

		/// <summary>
		/// Returns every fpMenge of the variant's movements with the given direction and document
		/// type, reading NULL as 0. It returns null when there are none, which GetGesamtMenge
		/// treats as nothing to add. Both enum values are inlined into the SQL text, as an integer
		/// and as a name.
		/// </summary>
		private List<decimal> GetMenge(int variante, BewegungsTyp bt, BewegungsBelegTyp bbt)
		{
			List<decimal> ret = new List<decimal>();
			DatabaseLibrary.DataReaderEx dre = dbConn.getResultReaderEx("SELECT fpMenge FROM lagerbewegung WHERE VariantenID=" + variante.ToString() + " AND bBewegungTyp=" + ((int)bt).ToString() + " AND aBelegTyp='" + bbt.ToString() + "'");
			while(dre.Read())
				ret.Add(dre.IsDBNull("fpMenge") ? 0 : dre.GetDecimal("fpMenge"));
			if(ret.Count == 0) return null;
			return ret;
		}
		private List<decimal> GetUndefinierteMenge(int variante, BewegungsTyp bt)
		{
			List<decimal> ret = new List<decimal>();
			DatabaseLibrary.DataReaderEx dre = dbConn.getResultReaderEx("SELECT fpMenge FROM lagerbewegung WHERE VariantenID=" + variante.ToString() + " AND bBewegungTyp=" + ((int)bt).ToString() + this.GetExclude());
			while(dre.Read())
				ret.Add(dre.IsDBNull("fpMenge") ? 0 : dre.GetDecimal("fpMenge"));
			if(ret.Count == 0) return null;
			return ret;
		}

		/// <summary>
		/// Builds " AND aBelegTyp NOT IN ('Wareneingang',...,'Verladung')" from all enum names. The
		/// trailing comma is overwritten with the closing parenthesis, which needs at least one
		/// enum member.
		/// </summary>
		private string GetExclude()
		{
			StringBuilder sb = new StringBuilder(" AND aBelegTyp NOT IN (");
			foreach(string s in Enum.GetNames(typeof(BewegungsBelegTyp)))
				sb.AppendFormat("'{0}',", s);
			sb[sb.Length - 1] = ')';
			return sb.ToString();
		}
		/// <summary>
		/// Adds each value to the start value d for Positiv and subtracts it otherwise; a null list
		/// returns d unchanged. Example: [3, 2] with Negativ and d 0 gives -5.
		/// </summary>
		private decimal GetGesamtMenge(List<decimal> al, BewegungsTyp bt, decimal d)
		{
			if(al != null)
				foreach(decimal de in al)
				{
					if(bt == BewegungsTyp.Positiv)
					{
						d += de;
					}
					else
					{
						d -= de;
					}
				}
			return d;
		}

		/// <summary>
		/// Drops a row whose quantity text equals "0". A null list prints exactly that, but
		/// movements that cancel out keep their decimal scale, e.g. 5.0000 - 5.0000 prints
		/// "0.0000", and the row is still shown.
		/// </summary>
		private void AddLVI(string c1, string c2, string c3, string ttt)
		{
			if(c3 != 0.ToString())
			{
				ListViewItem i = new ListViewItem(new string[] {c1, c2, c3});
				i.ToolTipText = ttt;
				lvLBWDetails.Items.AddOptimiert(i);
			}
		}

		/// <summary>
		/// Refreshes the suggestions when the repair tab becomes the selected tab.
		/// </summary>
		private void tcDetails_SelectedIndexChanged(object sender, EventArgs e)
		{
			// LIAO is null before any stock-quantity row has been selected, so nothing is built
			// then.
			if(this.tcDetails.SelectedTab == this.tpReparatur)
				if(LIAO != null)
					Set_lvReparatur();
		}

		/// <summary>
		/// Shows at most one suggestion for LIAO, and none when all four quantities agree. Negative
		/// LV or LEO on an article that forbids negative stock calls for an inventory. Otherwise,
		/// when article, LEO and LV agree, the movements are corrected to the stock; else the stock
		/// is corrected to the movements. Each row's tag holds its description for the hover
		/// tooltip.
		/// </summary>
		private void Set_lvReparatur()
		{
			this.lvReparatur.Items.Clear();
			if(LIAO.MengeLBW != LIAO.MengeLV || LIAO.MengeLBW != LIAO.MengeLEO || LIAO.MengeArtikel != LIAO.MengeLBW)
			{
				if(!lko.GetArtikelZuVariante(LIAO.VariantenID).NegativbestandZulassen && (LIAO.MengeLV < 0 || LIAO.MengeLEO < 0))
				{
					ListViewItem li = new ListViewItem();
					li.SubItems[0].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Reparatur durch Inventur");
					li.SubItems.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Führen sie eine Inventur für den Artikel {0} {1} aus.", LIAO.ArtikelNummer, LIAO.ArtikelBezeichnung));
					li.Tag = li.SubItems[1].Text;
					lvReparatur.Items.Add(li);
				}
				else if(LIAO.MengeArtikel == LIAO.MengeLEO && LIAO.MengeArtikel == LIAO.MengeLV)
				{
					ListViewItem li1 = new ListViewItem();
					li1.SubItems[0].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Automatische Reparatur");
					li1.SubItems.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Lagerbewegung wird automatisch auf die Menge der Lagerbestände korrigiert."));
					li1.Tag = li1.SubItems[1].Text;
					lvReparatur.Items.Add(li1);
				}
				else 
				{
					ListViewItem li2 = new ListViewItem();
					li2.SubItems[0].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Automatische Reparatur");
					li2.SubItems.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Lagerbestände werden automatisch auf die Menge der Lagerbewegung korrigiert. Gegebenenfalls muss eine Bestandszählung durchgeführt werden, um nicht mehr vorhandene Lagerobjekte löschen zu können."));
					li2.Tag = li2.SubItems[1].Text;
					lvReparatur.Items.Add(li2);
				} 
			}
			// Switched on even when no suggestion was added, lifting the switch-off made in the
			// list constructor.
			lvReparatur.ShowItemToolTips = true;
		}
		#endregion
		#region Zephir

		/// <summary>
		/// Applies search text, search kind and type checkboxes again to the kept AnzeigeObjekte
		/// without querying anything anew.
		/// </summary>
		protected override void Neuladen()
		{
			this.GetSearchedEntries(this.AnzeigeObjekte, this.lvValues, this.tbSuchbegriff.Text, this.cobSuchart.SelectedIndex);

		}
		protected override void UpdateButtons()
		{
			// the repair stores stock values: lit only with the mask's right to edit, as the analysis' repair
			this.tsReparieren.Enabled = PermSet.Edit;
		}
		#endregion

		private static ArrayList ListOfUsers = new ArrayList();

		/// <summary>
		/// Delegates to the shared lookup and passes the translated text to show when the repair is
		/// refused.
		/// </summary>
		internal static bool CheckThatNoOtherUserIsOn(IWin32Window IWin)
		{
			return WindowsControlLibrary.Misc.Lookup.CheckThatNoOtherUserIsOn(IWin, Sprachtools.Translate("Die Reparatur kann nicht ausgeführt werden"));
		}
 
		/// <summary>
		/// Counts the MDI siblings that are neither consistency form. If there are any, their
		/// captions are listed in one message and false is returned; one such window gets the
		/// singular heading, two or more the plural. ParentForm must be an MDI child, since its
		/// MdiParent is dereferenced.
		/// </summary>
		internal static bool CheckThatNoOtherWindowIsOpen(Form ParentForm)
		{
			int i = 0;
			bool ret = true;
			foreach(Form f in ParentForm.MdiParent.MdiChildren)
			{
				if(!(f as DetailsLagerkonsistenzForm is DetailsLagerkonsistenzForm) && !(f as LagerKonsistenzForm is LagerKonsistenzForm))
				{
					ret = false;
					i++;
				}
			}
			if(!ret)
			{
				string message;
				if(i == 1)
					message = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte schließen Sie das Fenster:") + "\n\n";
				else
					message = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte schließen Sie die Fenster:") + "\n\n";
				foreach(Form f in ParentForm.MdiParent.MdiChildren)
				{
					if(!(f as DetailsLagerkonsistenzForm is DetailsLagerkonsistenzForm) && !(f as LagerKonsistenzForm is LagerKonsistenzForm))
					{
						message = message + f.Text + "\n";
					}
				}
				MessageBox.Show(ParentForm, message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return ret;

		}

		/// <summary>
		/// Sets the lock flag on the current user's client; both repair handlers clear it again in
		/// their finally blocks.
		/// </summary>
		internal static void LockMand()
		{
			User.Current.Mandant.Sperre = true;
		}
		internal static void UnLockMand()
		{
			User.Current.Mandant.Sperre = false;
		}

		/// <summary>
		/// Clicking the button part of the split button opens its menu; the repairs themselves run
		/// from the two menu items.
		/// </summary>
		private void toolStripBase_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if(e.ClickedItem == this.tsReparieren)
			{
				this.tsReparieren.ShowDropDown();
			}
		}
		/// <summary>
		/// Uses the position saved by MouseMove, since MouseHover carries none. The row's tag holds
		/// the suggestion text set in Set_lvReparatur.
		/// </summary>
		private void lvReparatur_MouseHover(object sender, EventArgs e)
		{
			ListViewHitTestInfo lvhti = lvReparatur.HitTest(this.X, this.Y);
			if(lvhti.Item != null)
			{
				if(this.ttReparatur == null)
					this.ttReparatur = new ToolTip(this.components);
				this.ttReparatur.Show((string)lvhti.Item.Tag, this.lvReparatur);
			}
		}

		private void lvReparatur_MouseMove(object sender, MouseEventArgs e)
		{
			this.X = e.X;
			this.Y = e.Y;
		}

		/// <summary>
		/// Disposing the designer container also releases the tooltip created on hover, since it
		/// was added to components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Vom Designer generiert
		/// <summary>
		/// Besides the layout, this wires the tool-strip click, both repair menu items, the tab
		/// change and the repair list's mouse events. The selection handler of lvValues is added in
		/// the constructor instead.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsLagerkonsistenzForm));
			this.tcDetails = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpReparatur = new System.Windows.Forms.TabPage();
			this.lvReparatur = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.tpDetails = new System.Windows.Forms.TabPage();
			this.tbArtikel = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tbArtBez = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbArtNr = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tbLEO = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbLV = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbLBW = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lvLBWDetails = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chLBWBewegung = new System.Windows.Forms.ColumnHeader();
			this.chLBWTyp = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.tpBestVerf = new System.Windows.Forms.TabPage();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.lvBestelltVerfügt = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.tpArtikel = new System.Windows.Forms.TabPage();
			this.zephirListView1 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lvValues = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtNummer = new System.Windows.Forms.ColumnHeader();
			this.chArtBez = new System.Windows.Forms.ColumnHeader();
			this.tbSuchbegriff = new System.Windows.Forms.TextBox();
			this.cobSuchart = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbLager = new System.Windows.Forms.CheckBox();
			this.cbBestVer = new System.Windows.Forms.CheckBox();
			this.cbArtikel = new System.Windows.Forms.CheckBox();
			this.tsReparieren = new System.Windows.Forms.ToolStripSplitButton();
			this.miAll = new System.Windows.Forms.ToolStripMenuItem();
			this.miCurrent = new System.Windows.Forms.ToolStripMenuItem();
			this.tcDetails.SuspendLayout();
			this.tpReparatur.SuspendLayout();
			this.tpDetails.SuspendLayout();
			this.tpBestVerf.SuspendLayout();
			this.tpArtikel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripBase
			// 
			this.toolStripBase.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripBase_ItemClicked);

			// 
			// tsReparieren
			// 
			this.tsReparieren.AutoSize = false;
			this.tsReparieren.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miAll,
			this.miCurrent});
			this.tsReparieren.Image = ((System.Drawing.Image)(WindowsControlLibrary.Properties.Resources.reparieren));
			this.tsReparieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsReparieren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsReparieren.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsReparieren.Name = "tsReparieren";
			this.tsReparieren.Size = new System.Drawing.Size(81, 36);
			this.tsReparieren.Text = "Reparieren";
			this.tsReparieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsReparieren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsReparieren.ToolTipText = "Repariert alle Inkonsistenzen";
			// 
			// miAll
			// 
			this.miAll.Name = "miAll";
			this.miAll.Size = new System.Drawing.Size(100, 22);
			this.miAll.Text = "Alle Reparieren";
			this.miAll.Click += new System.EventHandler(this.miAll_Click);
			// 
			// miCurrent
			// 
			this.miCurrent.Name = "miCurrent";
			this.miCurrent.Size = new System.Drawing.Size(100, 22);
			this.miCurrent.Text = "Aktuellen Eintrag Reparieren";
			this.miCurrent.Click += new System.EventHandler(this.miCurrent_Click);
			// 
			// tcDetails
			// 
			this.tcDetails.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tcDetails.ControlGuid = new System.Guid("c7e4590e-9200-4aeb-89eb-8003343e794e");
			this.tcDetails.Controls.Add(this.tpReparatur);
			this.tcDetails.Controls.Add(this.tpDetails);
			this.tcDetails.Controls.Add(this.tpBestVerf);
			this.tcDetails.Controls.Add(this.tpArtikel);
			this.tcDetails.Location = new System.Drawing.Point(410, 48);
			this.tcDetails.Name = "tcDetails";
			this.tcDetails.SelectedIndex = 0;
			this.tcDetails.ShowToolTips = true;
			this.tcDetails.Size = new System.Drawing.Size(598, 429);
			this.tcDetails.TabIndex = 48;
			this.tcDetails.SelectedIndexChanged += new System.EventHandler(this.tcDetails_SelectedIndexChanged);
			// 
			// tpReparatur
			// 
			this.tpReparatur.Controls.Add(this.lvReparatur);
			this.tpReparatur.Location = new System.Drawing.Point(4, 24);
			this.tpReparatur.Name = "tpReparatur";
			this.tpReparatur.Size = new System.Drawing.Size(590, 401);
			this.tpReparatur.TabIndex = 1;
			this.tpReparatur.Text = "Reparaturvorschläge";
			// 
			// lvReparatur
			// 
			this.lvReparatur.AllowColumnReorder = true;
			this.lvReparatur.BackColor = System.Drawing.SystemColors.Window;
			this.lvReparatur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chBez,
			this.chBeschreibung});
			this.lvReparatur.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvReparatur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvReparatur.FullRowSelect = true;
			this.lvReparatur.GridLines = true;
			this.lvReparatur.HideSelection = false;
			this.lvReparatur.Location = new System.Drawing.Point(0, 0);
			this.lvReparatur.Name = "lvReparatur";
			this.lvReparatur.Protected = false;
			this.lvReparatur.Size = new System.Drawing.Size(590, 401);
			this.lvReparatur.TabIndex = 0;
			this.lvReparatur.UseCompatibleStateImageBehavior = false;
			this.lvReparatur.View = System.Windows.Forms.View.Details;
			this.lvReparatur.MouseHover += new System.EventHandler(this.lvReparatur_MouseHover);
			this.lvReparatur.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvReparatur_MouseMove);
			// 
			// chBez
			// 
			this.chBez.Text = "Vorschlag";
			this.chBez.Width = 125;
			// 
			// chBeschreibung
			// 
			this.chBeschreibung.Text = "Beschreibung";
			this.chBeschreibung.Width = 465;
			// 
			// tpDetails
			// 
			this.tpDetails.Controls.Add(this.tbArtikel);
			this.tpDetails.Controls.Add(this.label6);
			this.tpDetails.Controls.Add(this.label5);
			this.tpDetails.Controls.Add(this.tbArtBez);
			this.tpDetails.Controls.Add(this.label4);
			this.tpDetails.Controls.Add(this.tbArtNr);
			this.tpDetails.Controls.Add(this.label3);
			this.tpDetails.Controls.Add(this.label2);
			this.tpDetails.Controls.Add(this.label1);
			this.tpDetails.Controls.Add(this.tbLEO);
			this.tpDetails.Controls.Add(this.tbLV);
			this.tpDetails.Controls.Add(this.tbLBW);
			this.tpDetails.Controls.Add(this.lvLBWDetails);
			this.tpDetails.Location = new System.Drawing.Point(4, 24);
			this.tpDetails.Name = "tpDetails";
			this.tpDetails.Padding = new System.Windows.Forms.Padding(3);
			this.tpDetails.Size = new System.Drawing.Size(590, 401);
			this.tpDetails.TabIndex = 0;
			this.tpDetails.Text = "Lagermengen";
			// 
			// tbArtikel
			// 
			this.tbArtikel.Format = "n4";
			this.tbArtikel.Location = new System.Drawing.Point(457, 66);
            this.tbArtikel.MaxValue = new decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  65536});
            this.tbArtikel.MinValue = new decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  -2147418112});
            this.tbArtikel.Name = "tbArtikel";
			this.tbArtikel.Size = new System.Drawing.Size(125, 21);
			this.tbArtikel.TabIndex = 12;
            this.tbArtikel.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   262144});
            // 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(297, 69);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(102, 15);
			this.label6.TabIndex = 11;
			this.label6.Text = "Menge laut Artikel";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(297, 11);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 15);
			this.label5.TabIndex = 10;
			this.label5.Text = "Artikel-Bez";
			// 
			// tbArtBez
			// 
			this.tbArtBez.Location = new System.Drawing.Point(367, 8);
			this.tbArtBez.Name = "tbArtBez";
			this.tbArtBez.Size = new System.Drawing.Size(215, 21);
			this.tbArtBez.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(18, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(59, 15);
			this.label4.TabIndex = 8;
			this.label4.Text = "Artikel-Nr.";
			// 
			// tbArtNr
			// 
			this.tbArtNr.Location = new System.Drawing.Point(88, 8);
			this.tbArtNr.Name = "tbArtNr";
			this.tbArtNr.Size = new System.Drawing.Size(193, 21);
			this.tbArtNr.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(18, 69);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(135, 15);
			this.label3.TabIndex = 6;
			this.label3.Text = "Menge laut Lagerobjekt";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(18, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(102, 15);
			this.label2.TabIndex = 5;
			this.label2.Text = "Menge laut Lager";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(297, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 15);
			this.label1.TabIndex = 4;
			this.label1.Text = "Menge laut Lagerbewegung";
			// 
			// tbLEO
			// 
			this.tbLEO.Format = "n4";
			this.tbLEO.Location = new System.Drawing.Point(156, 66);
            this.tbLEO.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
            this.tbLEO.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
            this.tbLEO.Name = "tbLEO";
			this.tbLEO.Size = new System.Drawing.Size(125, 21);
			this.tbLEO.TabIndex = 3;
            this.tbLEO.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  262144});
            // 
			// tbLV
			// 
			this.tbLV.Format = "n4";
			this.tbLV.Location = new System.Drawing.Point(156, 38);
            this.tbLV.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
            this.tbLV.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
            this.tbLV.Name = "tbLV";
			this.tbLV.Size = new System.Drawing.Size(125, 21);
			this.tbLV.TabIndex = 2;
            this.tbLV.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  262144});
            // 
			// tbLBW
			// 
			this.tbLBW.Format = "n4";
			this.tbLBW.Location = new System.Drawing.Point(457, 38);
            this.tbLBW.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
            this.tbLBW.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
            this.tbLBW.Name = "tbLBW";
			this.tbLBW.Size = new System.Drawing.Size(125, 21);
			this.tbLBW.TabIndex = 1;
            this.tbLBW.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   262144});
            // 
			// lvLBWDetails
			// 
			this.lvLBWDetails.AllowColumnReorder = true;
			this.lvLBWDetails.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvLBWDetails.BackColor = System.Drawing.SystemColors.Window;
			this.lvLBWDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chLBWBewegung,
			this.chLBWTyp,
			this.chMenge});
			this.lvLBWDetails.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvLBWDetails.FullRowSelect = true;
			this.lvLBWDetails.GridLines = true;
			this.lvLBWDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvLBWDetails.HideSelection = false;
			this.lvLBWDetails.Location = new System.Drawing.Point(3, 97);
			this.lvLBWDetails.Name = "lvLBWDetails";
			this.lvLBWDetails.Protected = false;
			this.lvLBWDetails.ShowItemToolTips = true;
			this.lvLBWDetails.Size = new System.Drawing.Size(584, 301);
			this.lvLBWDetails.SucheErmöglichen = false;
			this.lvLBWDetails.TabIndex = 0;
			this.lvLBWDetails.UseCompatibleStateImageBehavior = false;
			this.lvLBWDetails.View = System.Windows.Forms.View.Details;
			// 
			// chLBWBewegung
			// 
			this.chLBWBewegung.Text = "Bewegungsart";
			this.chLBWBewegung.Width = 150;
			// 
			// chLBWTyp
			// 
			this.chLBWTyp.Text = "Lagerbewegungstyp";
			this.chLBWTyp.Width = 240;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 140;
			// 
			// tpBestVerf
			// 
			this.tpBestVerf.Controls.Add(this.textBox2);
			this.tpBestVerf.Controls.Add(this.label9);
			this.tpBestVerf.Controls.Add(this.textBox1);
			this.tpBestVerf.Controls.Add(this.label8);
			this.tpBestVerf.Controls.Add(this.lvBestelltVerfügt);
			this.tpBestVerf.Location = new System.Drawing.Point(4, 24);
			this.tpBestVerf.Name = "tpBestVerf";
			this.tpBestVerf.Size = new System.Drawing.Size(590, 401);
			this.tpBestVerf.TabIndex = 2;
			this.tpBestVerf.Text = "Bestellt/Verfügt";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(405, 8);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(171, 21);
			this.textBox2.TabIndex = 4;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(289, 11);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(110, 15);
			this.label9.TabIndex = 3;
			this.label9.Text = "Artikelbezeichnung";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(105, 8);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(165, 21);
			this.textBox1.TabIndex = 2;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(12, 11);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(87, 15);
			this.label8.TabIndex = 1;
			this.label8.Text = "Artikelnummer";
			// 
			// lvBestelltVerfügt
			// 
			this.lvBestelltVerfügt.AllowColumnReorder = true;
			this.lvBestelltVerfügt.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvBestelltVerfügt.BackColor = System.Drawing.SystemColors.Window;
			this.lvBestelltVerfügt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBestelltVerfügt.FullRowSelect = true;
			this.lvBestelltVerfügt.GridLines = true;
			this.lvBestelltVerfügt.HideSelection = false;
			this.lvBestelltVerfügt.Location = new System.Drawing.Point(5, 37);
			this.lvBestelltVerfügt.Margin = new System.Windows.Forms.Padding(5);
			this.lvBestelltVerfügt.Name = "lvBestelltVerfügt";
			this.lvBestelltVerfügt.Protected = false;
			this.lvBestelltVerfügt.Size = new System.Drawing.Size(580, 361);
			this.lvBestelltVerfügt.TabIndex = 0;
			this.lvBestelltVerfügt.UseCompatibleStateImageBehavior = false;
			this.lvBestelltVerfügt.View = System.Windows.Forms.View.Details;
			// 
			// tpArtikel
			// 
			this.tpArtikel.Controls.Add(this.zephirListView1);
			this.tpArtikel.Location = new System.Drawing.Point(4, 24);
			this.tpArtikel.Name = "tpArtikel";
			this.tpArtikel.Size = new System.Drawing.Size(590, 401);
			this.tpArtikel.TabIndex = 3;
			this.tpArtikel.Text = "Artikelmengen";
			// 
			// zephirListView1
			// 
			this.zephirListView1.AllowColumnReorder = true;
			this.zephirListView1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.zephirListView1.BackColor = System.Drawing.SystemColors.Window;
			this.zephirListView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zephirListView1.FullRowSelect = true;
			this.zephirListView1.GridLines = true;
			this.zephirListView1.HideSelection = false;
			this.zephirListView1.Location = new System.Drawing.Point(4, 5);
			this.zephirListView1.Name = "zephirListView1";
			this.zephirListView1.Protected = false;
			this.zephirListView1.Size = new System.Drawing.Size(585, 392);
			this.zephirListView1.TabIndex = 0;
			this.zephirListView1.UseCompatibleStateImageBehavior = false;
			this.zephirListView1.View = System.Windows.Forms.View.Details;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "reparieren.gif");
			// 
			// lvValues
			// 
			this.lvValues.AllowColumnReorder = true;
			this.lvValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lvValues.BackColor = System.Drawing.SystemColors.Window;
			this.lvValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chArtNummer,
			this.chArtBez});
			this.lvValues.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvValues.FullRowSelect = true;
			this.lvValues.GridLines = true;
			this.lvValues.HideSelection = false;
			this.lvValues.Location = new System.Drawing.Point(0, 156);
			this.lvValues.Name = "lvValues";
			this.lvValues.Protected = false;
			this.lvValues.Size = new System.Drawing.Size(404, 321);
			this.lvValues.TabIndex = 49;
			this.lvValues.UseCompatibleStateImageBehavior = false;
			this.lvValues.View = System.Windows.Forms.View.Details;
            // 
			// chArtNummer
			// 
			this.chArtNummer.Text = "Artikelnummer";
			this.chArtNummer.Width = 183;
			// 
			// chArtBez
			// 
			this.chArtBez.Text = "Artikelbezeichnung";
			this.chArtBez.Width = 217;
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.Location = new System.Drawing.Point(85, 74);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(152, 21);
			this.tbSuchbegriff.TabIndex = 50;
			// 
			// cobSuchart
			// 
			this.cobSuchart.FormattingEnabled = true;
			this.cobSuchart.Location = new System.Drawing.Point(243, 74);
			this.cobSuchart.Name = "cobSuchart";
			this.cobSuchart.Size = new System.Drawing.Size(161, 23);
			this.cobSuchart.TabIndex = 51;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10, 77);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(69, 15);
			this.label7.TabIndex = 52;
			this.label7.Text = "Suchbegriff";
			// 
			// cbLager
			// 
			this.cbLager.AutoSize = true;
			this.cbLager.Checked = true;
			this.cbLager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbLager.Location = new System.Drawing.Point(13, 115);
			this.cbLager.Name = "cbLager";
			this.cbLager.Size = new System.Drawing.Size(97, 19);
			this.cbLager.TabIndex = 53;
			this.cbLager.Text = "Lagermenge";
			this.cbLager.UseVisualStyleBackColor = true;
			// 
			// cbBestVer
			// 
			this.cbBestVer.AutoSize = true;
			this.cbBestVer.Checked = true;
			this.cbBestVer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbBestVer.Location = new System.Drawing.Point(128, 115);
			this.cbBestVer.Name = "cbBestVer";
			this.cbBestVer.Size = new System.Drawing.Size(107, 19);
			this.cbBestVer.TabIndex = 54;
			this.cbBestVer.Text = "Bestellt/Verfügt";
			this.cbBestVer.UseVisualStyleBackColor = true;
			// 
			// cbArtikel
			// 
			this.cbArtikel.AutoSize = true;
			this.cbArtikel.Checked = true;
			this.cbArtikel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbArtikel.Location = new System.Drawing.Point(268, 115);
			this.cbArtikel.Name = "cbArtikel";
			this.cbArtikel.Size = new System.Drawing.Size(98, 19);
			this.cbArtikel.TabIndex = 55;
			this.cbArtikel.Text = "Artikelmenge";
			this.cbArtikel.UseVisualStyleBackColor = true;
			// 
			// DetailsLagerkonsistenzForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 479);
			this.Controls.Add(this.cbArtikel);
			this.Controls.Add(this.cbBestVer);
			this.Controls.Add(this.tcDetails);
			this.Controls.Add(this.lvValues);
			this.Controls.Add(this.cobSuchart);
			this.Controls.Add(this.cbLager);
			this.Controls.Add(this.tbSuchbegriff);
			this.Controls.Add(this.label7);
			this.MinimumSize = new System.Drawing.Size(1016, 506);
			this.Name = "DetailsLagerkonsistenzForm";
			this.Text = "Details zur Lagerkonsistenz";
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.tbSuchbegriff, 0);
			this.Controls.SetChildIndex(this.cbLager, 0);
			this.Controls.SetChildIndex(this.cobSuchart, 0);
			this.Controls.SetChildIndex(this.lvValues, 0);
			this.Controls.SetChildIndex(this.tcDetails, 0);
			this.Controls.SetChildIndex(this.cbBestVer, 0);
			this.Controls.SetChildIndex(this.cbArtikel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolStripBase, 0);
			this.tcDetails.ResumeLayout(false);
			this.tpReparatur.ResumeLayout(false);
			this.tpDetails.ResumeLayout(false);
			this.tpDetails.PerformLayout();
			this.tpBestVerf.ResumeLayout(false);
			this.tpBestVerf.PerformLayout();
			this.tpArtikel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
