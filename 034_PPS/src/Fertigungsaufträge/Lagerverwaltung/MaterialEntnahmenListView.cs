/*
 * Shows the material withdrawals of one material assignment of a production order position as an
 * editable list, with completed and planned entries told apart by icon. Init supplies the order,
 * position, assignment and already planned quantity and hooks the add, edit and delete events, and
 * FillListView loads rows that each carry their EntnahmeEinlagerungZuo in Tag. Adding and editing
 * open MaterialEntnahmeDialog with the withdrawal proposal, which is looked up on first use, and
 * with the flags from SetzeVorgabeParameter. Only planned entries can be edited or deleted, and
 * the two properties collect or sum those planned entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;

using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public class MaterialEntnahmenListView : EditableListView
	{
		private ColumnHeader chEntnommen;
		private ColumnHeader chMenge;
		private ColumnHeader chLager;
		private ColumnHeader chDatum;
		private ColumnHeader chSeriennr;
		private ColumnHeader chChargennr;
		private ColumnHeader chReststücknr;
		private PPS.Fertigungsaufträge.Fertigungsauftrag aktFertigungsauftrag;
		private PPS.Fertigungsaufträge.FertigungsauftragPosition aktFertigungsauftragposition;
		private MatZuordnungBase aktMaterialZuordnung;
		/// <summary>
		/// Cache for AktEntnahmeVorschlag; it stays null until the first add or edit needs a
		/// proposal.
		/// </summary>
		private Entnahmevorschlag aktEntnahmevorschlag = null;
		/// <summary>
		/// The three flags default to true, are set by SetzeVorgabeParameter and are passed
		/// unchanged to every dialog this list opens.
		/// </summary>
		private bool sollist = true;
		private bool bde = true;
		private bool entnommene = true;
		/// <summary>
		/// Passed unchanged to each MaterialEntnahmeDialog; this class does no arithmetic with it.
		/// </summary>
		private WertEinheit bereitsGeplanteSollmenge;
        private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		public MaterialEntnahmenListView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must run before any edit event, because the event handlers and every field they read are
		/// set only here.
		/// </summary>
		public void Init(Fertigungsauftrag fa, FertigungsauftragPosition fap, MatZuordnungBase matposzuo, WertEinheit bereitsGeplanteSollmenge)
		{
			// Only the first null argument, in the order order, position, assignment, is named in
			// the message.
			if (fa == null || fap == null || matposzuo == null)
			{
				string objektname = string.Empty;
				if (fa == null)
				{
					objektname = Sprachtools.Translate("Fertigungsauftrag");
				}
				else if (fap == null)
				{
					objektname = Sprachtools.Translate("Fertigungsauftragposition");
				}
				else if (matposzuo == null)
				{
					objektname = Sprachtools.Translate("Materialpositionszuordnung");
				}
				string message = Sprachtools.Translate("Materialentnahmeliste: Objekt {0} darf nicht leer sein.",objektname);
				throw new ArgumentNullException(message);
			}
			aktFertigungsauftrag = fa;
			aktFertigungsauftragposition = fap;
			aktMaterialZuordnung = matposzuo;
			this.bereitsGeplanteSollmenge = bereitsGeplanteSollmenge;
			// Each call to Init adds these three handlers again.
			this.ItemHinzufügen +=new ListViewEditEventHandler(MaterialEntnahmenListView_ItemHinzufügen);
			this.ItemBearbeiten +=new ListViewEditEventHandler(MaterialEntnahmenListView_ItemBearbeiten);
			this.ItemLöschen +=new ListViewEditEventHandler(MaterialEntnahmenListView_ItemLöschen);
		}
		#region daten auslesen

		private void ZuordnungEinfügen(EntnahmeEinlagerungZuo entnahmezuordnung)
		{
			if (entnahmezuordnung == null)
			{
				throw new ArgumentNullException("Entnahme-Einlagerung-Zuordnung", "Parameter ist erforderlich und wurde nicht gesetzt.");
			}
			// One empty string per column, so every SubItems index used below exists.
			ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
			// Image 0 marks a completed withdrawal and image 1 a planned one, matching the image
			// list keys set in InitializeComponent.
			lvi.ImageIndex = entnahmezuordnung.WurdeDurchgeführt ? 0 : 1;
			// The number of decimals comes from the PPS quantity setting: with 3 decimals the
			// format is "n3", so 1234.5 shows as 1,234.500. A null quantity shows as "0".
			lvi.SubItems[chMenge.Index].Text = (entnahmezuordnung.Menge !=null)
				? entnahmezuordnung.Menge.ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) : "0";
			lvi.SubItems[chLager.Index].Text = entnahmezuordnung.LagerPlatzBezeichnungKomplett;
			// Date and short time of the entry time are joined with a space; with no entry time
			// the cell stays empty.
			lvi.SubItems[chDatum.Index].Text = (entnahmezuordnung.Eintrag != null)
				? entnahmezuordnung.Eintrag.Date.ToShortDateString() + " " + entnahmezuordnung.Eintrag.Date.ToShortTimeString() : "";
			lvi.Tag = entnahmezuordnung;
			if(!entnahmezuordnung.WurdeDurchgeführt){
				// Planned rows go in at index 0, before every completed row.
				this.Items.Insert(0,lvi);
            }
			else if(this.Items.Count < 2){
				this.Items.Add(lvi);
            }
			else{
				// Once two or more rows exist, new completed rows go in at index 1, directly after the
				// first row, not at the end. With rows A, B, C, a new row D gives A, D, B, C.
				this.Items.Insert(1,lvi);
            }
		}

		/// <summary>
		/// Rewrites quantity, storage place, date, icon and tag of an existing row in place. The
		/// row keeps its position, and the serial and batch cells are left as they are.
		/// </summary>
		private void ZuordnungAktualisieren(ListViewItem lvi, EntnahmeEinlagerungZuo entnahmezuordnung)
		{
			if (lvi == null)
			{
				throw new ArgumentNullException("Listview-Item", "Parameter ist erforderlich und wurde nicht gesetzt.");
			}
			if (entnahmezuordnung == null)
			{
				throw new ArgumentNullException("Entnahme-Einlagerung-Zuordnung", "Parameter ist erforderlich und wurde nicht gesetzt.");
			}
			lvi.ImageIndex = entnahmezuordnung.WurdeDurchgeführt ? 0 : 1;
			lvi.SubItems[chMenge.Index].Text = (entnahmezuordnung.Menge != null)
				? entnahmezuordnung.Menge.ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) : "0";
			lvi.SubItems[chLager.Index].Text = entnahmezuordnung.LagerPlatzBezeichnungKomplett;
			lvi.SubItems[chDatum.Index].Text = (entnahmezuordnung.Eintrag != null)
				? entnahmezuordnung.Eintrag.Date.ToShortDateString() + " " + entnahmezuordnung.Eintrag.Date.ToShortTimeString() : "";
			lvi.Tag = entnahmezuordnung;
		}

		/// <summary>
		/// The data object is deleted first, so if Delete throws, the row stays in the list.
		/// </summary>
		private void ZuordnungLöschen(EntnahmeEinlagerungZuo entnahmezuordnung, ListViewItem item)
		{
			entnahmezuordnung.Delete();
			this.DeleteItem(item);
		}

		/// <summary>
		/// Deletes rows from the top until it reaches the first completed one. This relies on
		/// planned rows coming before completed ones, which is the order ZuordnungEinfügen keeps.
		/// </summary>
		public void GeplanteZuordnungenLöschen()
		{
			foreach (ListViewItem lvi in this.Items)
			{
				if (lvi.Tag is EntnahmeEinlagerungZuo)
				{
					EntnahmeEinlagerungZuo entnahmezuordnung = (EntnahmeEinlagerungZuo)lvi.Tag;
					if (entnahmezuordnung.WurdeDurchgeführt)
					{
						//wenn der erste durchgeführt wird, dann wurden auch alle folgenden durchgeführt
						break;
					}
					//wenn der erste nicht durchgeführt wird, dann sind auch alle Folgenden nicht durchgeführt
					this.ZuordnungLöschen(entnahmezuordnung, lvi);
				}
			}
		}
        #endregion

		public void SetzeVorgabeParameter(bool sollist, bool bde, bool entnommene)
		{
			this.sollist = sollist;
			this.bde = bde;
			this.entnommene = entnommene;
		}

		/// <summary>
		/// Appends rows in list order without clearing existing ones, so callers that reload call
		/// Empty first. Unlike ZuordnungEinfügen, it also fills the serial and batch columns. An
		/// empty list adds nothing.
		/// </summary>
		public void FillListView(System.Collections.Generic.List<EntnahmeEinlagerungZuo> entnommenesMaterial)
		{
			if (entnommenesMaterial == null)
			{
				throw new ArgumentNullException();
			}
			foreach (EntnahmeEinlagerungZuo entnahmezuordnung in entnommenesMaterial)
			{
				ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
				lvi.ImageIndex = entnahmezuordnung.WurdeDurchgeführt ? 0 : 1;
				lvi.SubItems[chMenge.Index].Text = (entnahmezuordnung.Menge != null)
					? entnahmezuordnung.Menge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) : "0";
				lvi.SubItems[chLager.Index].Text = entnahmezuordnung.LagerPlatzBezeichnungKomplett;
				lvi.SubItems[chDatum.Index].Text = (entnahmezuordnung.Eintrag != null)
					? entnahmezuordnung.Eintrag.Date.ToShortDateString() + " " + entnahmezuordnung.Eintrag.Date.ToShortTimeString() : "";
                lvi.SubItems[chSeriennr.Index].Text = entnahmezuordnung.Serial;
				lvi.SubItems[chChargennr.Index].Text = entnahmezuordnung.Charge;
				lvi.Tag = entnahmezuordnung;
				this.Items.Add(lvi);
			}
		}

		public void GetEntnahmeVorschlag()
		{
		}

		/// <summary>
		/// Lazily picks the first proposal whose MatPosID equals the assignment's ID. If none
		/// exists, it runs the automatic disposition for the order position and searches again with
		/// LoadAuchNullmenge. It throws if disposition returns false. If the second search also
		/// finds nothing, it returns null and the next access repeats the whole lookup.
		/// </summary>
		private Entnahmevorschlag AktEntnahmeVorschlag
		{
			get
			{
				if (aktEntnahmevorschlag == null)
				{
					EntnahmevorschlagCollection col = EntnahmevorschlagCollection.Load(aktMaterialZuordnung);
					foreach (Entnahmevorschlag ent in col)
					{
						// The null check keeps the first match: later matches in the collection
						// are ignored.
						if (ent.MatPosID == aktMaterialZuordnung.MatZuOrdnungID && aktEntnahmevorschlag == null)
						{
							aktEntnahmevorschlag = ent;
						}
					}
					if (aktEntnahmevorschlag == null)
					{
						if (!AutoDispo.Disponieren(aktFertigungsauftrag, aktFertigungsauftragposition, null, true))
						{
							throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
						}
						col = EntnahmevorschlagCollection.LoadAuchNullmenge(aktMaterialZuordnung);
						foreach (Entnahmevorschlag ent in col)
						{
							if (ent.MatPosID == aktMaterialZuordnung.MatZuOrdnungID && aktEntnahmevorschlag == null)
							{
								aktEntnahmevorschlag = ent;
							}
						}
					}
				}
				return aktEntnahmevorschlag;
			}
		}


		#region EVENTS

		private void MaterialEntnahmenListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// The dialog books the chosen quantities through the order's slip itself on OK; the list then
			// shows the withdrawals of the position as they stand.
			using (MaterialEntnahmeDialog dlg = new MaterialEntnahmeDialog
				(aktFertigungsauftrag, aktFertigungsauftragposition, aktMaterialZuordnung, AktEntnahmeVorschlag, bereitsGeplanteSollmenge))
			{
				dlg.SetzeVorgabeParameter(sollist, bde, entnommene);
				// On OK the whole list is rebuilt from the stored withdrawals of the order and
				// assignment, so rows added by the dialog appear with their current state.
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.Empty();
					this.FillListView(EntnahmeEinlagerungZuo.GetEntnommenesMaterial(aktFertigungsauftrag, aktMaterialZuordnung));
				}
			}
			// Raised whether the dialog was confirmed or cancelled.
			this.OnStateChanged();
		}

		private void MaterialEntnahmenListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// Every row's Tag is expected to be an EntnahmeEinlagerungZuo. Completed withdrawals
			// return at once, so only planned ones reach the dialog.
			EntnahmeEinlagerungZuo entnahmezuordnung = (EntnahmeEinlagerungZuo)e.Item.Tag;
			if (entnahmezuordnung.WurdeDurchgeführt)
			{
				return;
			}
			using (MaterialEntnahmeDialog dlg = new MaterialEntnahmeDialog
				(aktFertigungsauftrag, aktFertigungsauftragposition, aktMaterialZuordnung, AktEntnahmeVorschlag
				, entnahmezuordnung, bereitsGeplanteSollmenge))
			{
				dlg.SetzeVorgabeParameter(sollist, bde, entnommene);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// Only this row is refreshed, from the same object the dialog edited, rather
					// than reloading the list.
					this.ZuordnungAktualisieren(e.Item, entnahmezuordnung);
				}
			}
			this.OnStateChanged();
		}

		private void MaterialEntnahmenListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			EntnahmeEinlagerungZuo entnahmezuordnung = (EntnahmeEinlagerungZuo)e.Item.Tag;
			if (entnahmezuordnung.WurdeDurchgeführt)
			{
				return;
			}
			// Completed withdrawals return earlier, so only planned ones get the confirmation
			// prompt.
			if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diese geplante Entnahme wirklich löschen?")
				, Sprachtools.Translate("Geplante Entnahme löschen"), MessageBoxButtons.OKCancel)
				== DialogResult.OK)
			{
				try
				{
					this.ZuordnungLöschen(entnahmezuordnung, e.Item);
				}
				catch (DatabaseLibrary.Base.ZephirIllegalOperationException zioex)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(zioex);
				}
			}
			this.OnStateChanged();
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			// With no selection, or a row without an EntnahmeEinlagerungZuo tag, the edit and
			// delete menu items keep their previous enabled state.
			if (this.SelectedItems.Count == 0)
			{
				return;
			}
			if (!(this.SelectedItems[0].Tag is EntnahmeEinlagerungZuo))
			{
				return;
			}
			EntnahmeEinlagerungZuo entnahmezuordnung = (EntnahmeEinlagerungZuo)this.SelectedItems[0].Tag;
			// Edit and delete are offered only for planned withdrawals, matching the early returns
			// in the two handlers.
			this.MiBearbeiten.Enabled = !entnahmezuordnung.WurdeDurchgeführt;
			this.MiLöschen.Enabled = !entnahmezuordnung.WurdeDurchgeführt;
		}
		#endregion EVENTS

		#region properties

		/// <summary>
		/// Returns a new list on each access, in display order, holding only entries that are not
		/// yet completed.
		/// </summary>
		public List<EntnahmeEinlagerungZuo> GeplanteEntnahmen
		{
			get
			{
				List<EntnahmeEinlagerungZuo> geplanteEntnahmen = new List<EntnahmeEinlagerungZuo>();
				foreach (ListViewItem lvi in this.Items)
				{
					if (lvi.Tag is EntnahmeEinlagerungZuo)
					{
						EntnahmeEinlagerungZuo entnahmezuordnung = (EntnahmeEinlagerungZuo)lvi.Tag;
						if (!entnahmezuordnung.WurdeDurchgeführt)
						{
							//addiert alle noch nicht durchgeführten auf
							geplanteEntnahmen.Add(entnahmezuordnung);
						}
					}
				}
				return geplanteEntnahmen;
			}
		}
		/// <summary>
		/// Sums the quantities of planned rows only, starting from zero in the unit of the
		/// position's target quantity. With planned rows of 5 and 3 and a completed row of 10, the
		/// result is 8.
		/// </summary>
		public WertEinheit GesamtEntnahmeMenge
		{
			get
			{
				//es sollen nur geplante aufaddiert werden
				WertEinheit gesplanterzugang = new WertEinheit(0, aktFertigungsauftragposition.SollMenge.AktEinheit);
				foreach (ListViewItem lvi in this.Items)
				{
					if (lvi.Tag is EntnahmeEinlagerungZuo)
					{
						EntnahmeEinlagerungZuo entnahmezuordnung = (EntnahmeEinlagerungZuo)lvi.Tag;
						if (!entnahmezuordnung.WurdeDurchgeführt)
						{
							//addiert alle noch nicht durchgeführten auf
							gesplanterzugang += entnahmezuordnung.Menge;
						}
					}
				}
				return gesplanterzugang;
			}
		}
		#endregion properties

		#region Wie von Designer erstellt
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// imageList1 belongs to components, so disposing the container also releases the row
			// icons.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialEntnahmenListView));
            this.chEntnommen = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chLager = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chSeriennr = new System.Windows.Forms.ColumnHeader();
            this.chChargennr = new System.Windows.Forms.ColumnHeader();
            this.chReststücknr = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // chEntnommen
            // 
            this.chEntnommen.Text = "Status";
            this.chEntnommen.Width = 84;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 128;
            // 
            // chLager
            // 
            this.chLager.Text = "Lager";
            this.chLager.Width = 268;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Durchführungsdatum";
            this.chDatum.Width = 131;
            // 
            // chSeriennr
            // 
            this.chSeriennr.Text = "Seriennr.";
            this.chSeriennr.Width = 120;
            // 
            // chChargennr
            // 
            this.chChargennr.Text = "Chargennr.";
            this.chChargennr.Width = 120;
            // 
            // chReststücknr
            // 
            this.chReststücknr.Text = "Reststücknr.";
            this.chReststücknr.Width = 120;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "überführt.bmp");
            this.imageList1.Images.SetKeyName(1, "entnahme.gif");
            this.imageList1.Images.SetKeyName(2, "down.gif");
            this.imageList1.Images.SetKeyName(3, "up.gif");
            // 
            // MaterialEntnahmenListView
            // 
            this.BackColor = System.Drawing.Color.Beige;
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEntnommen,
            this.chMenge,
            this.chLager,
            this.chDatum,
            this.chSeriennr,
            this.chChargennr,
            this.chReststücknr});
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SmallImageList = this.imageList1;
            this.UseCompatibleStateImageBehavior = false;
            this.ResumeLayout(false);

		}
		#endregion Vom Komponenten-Designer generierter Code
		#endregion Wie von Designer erstellt
	}
}
