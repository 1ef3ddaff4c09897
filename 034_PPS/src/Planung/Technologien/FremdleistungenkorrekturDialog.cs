/*
 * Lists technology positions whose linked external-service article number equals the number of
 * their own technology, and lets the user open the owning technology or production order to
 * correct it. NeuLaden wraps ListViewZeichnen in a progress bar. ListViewZeichnen reads every
 * matching row through Query(0) and sorts each row into tool technologies, production-order
 * technologies or assembly technologies. For the assembly entries it then follows the embedding
 * table upward to build a path. lvPositionen_ItemActivate opens the selected record in edit mode,
 * then re-runs Query for that technology and drops the row if it no longer matches.
 */
using PPS.Ressourcen.Werkzeug;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Technologien
{
	public class FremdleistungenkorrekturDialog : ZephirBaseForm2
	{
		#region Attribute
		private System.ComponentModel.IContainer components;

		private ZephirListView lvPositionen;
		private ZephirLabel label;
		/// <summary>
		/// For production-order rows the Tag of this column's subitem holds the order id, and for
		/// technology rows it stays null. Both the menu text and the choice of editor depend on
		/// this.
		/// </summary>
		private ColumnHeader chTyp;
		private ColumnHeader chTecNr;
		private ColumnHeader chBez;
		private ColumnHeader chArbeitsgang;
		private ColumnHeader chPfad;
		/// <summary>
		/// Context menu entry created in the constructor. It shares the ItemActivate handler and is
		/// shown only while a row is selected.
		/// </summary>
		private MenuItem miBearbeiten2;
		#endregion Attribute

		#region Properties
		/// <summary>
		/// The dialog is not bound to a single record, so no record is supplied to the base form.
		/// </summary>
		protected override IDatensatz Datensatz => null;
		#endregion Properties

		public FremdleistungenkorrekturDialog() : base(CallaTia.LizenzTyp.WindowsFormPlus, "50")
		{
			InitializeComponent();

			// Without a logged-in user the form stays empty: no base initialisation, toolbar setup
			// or loading takes place.
			if (User.Current == null)
				return;

			InitZephirBaseClass(null, null, false);

			// Toolstrip-Buttons deaktivieren
			foreach (ToolStripItem button in toolStripBase.Items)
				button.Enabled = false;
			// Only refresh, close and help stay usable from the start; tsBearbeiten is switched on
			// later by the selection handler.
			tsRefresh.Enabled = tsRefresh.Visible = true;
			tsBeenden.Enabled = tsBeenden.Visible = true;
			tsHilfe.Enabled = tsHilfe.Visible = true;

			this.miBearbeiten2 = new MenuItem(Sprachtools.Translate("Technologie öffnen"));
			this.miBearbeiten2.Click += new EventHandler(this.lvPositionen_ItemActivate);
			this.miBearbeiten2.Visible = false;

			this.lvPositionen.ContextMenu.MenuItems.Add(this.miBearbeiten2);

			HandBuchTyp = HandBuchTyp.Verwaltung;

			// Positionen laden
			NeuLaden();
		}

		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			// tsHilfe and every unhandled item fall through to the base implementation; refresh,
			// edit and close are handled here.
			if (e.ClickedItem == tsRefresh)
				NeuLaden();
			else if (e.ClickedItem == tsBearbeiten)
				lvPositionen_ItemActivate(null, null);
			else if (e.ClickedItem == tsHilfe)
				base.OnToolstripItemClick(e);
			else if (e.ClickedItem == tsBeenden)
				Close();
			else
				base.OnToolstripItemClick(e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The refresh key reloads the list and is reported as handled.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Aktualisieren))
			{
				NeuLaden();
				return true;
			}

			else if (keyData == (Keys.Control | Keys.Q))
			{
				// Any key other than refresh and Ctrl+Q returns false without calling the base, so
				// the base form's shortcut handling does not run for it.
				return base.ProcessCmdKey(ref msg, keyData);
			}
			else
				return false;
		}

		/// <summary>
		/// Left empty because the button states are set by the constructor and
		/// lvPositionen_SelectedIndexChanged.
		/// </summary>
		protected override void UpdateButtons()
		{

		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void lvPositionen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvPositionen.SelectedItems.Count > 0)
			{
				this.tsBearbeiten.Enabled = true;
				miBearbeiten2.Visible = true;
				// The Tag test matches the one in lvPositionen_ItemActivate, so the menu text
				// names the editor that will actually open.
				if (this.lvPositionen.SelectedItems[0].SubItems[this.chTyp.Index].Tag != null)
					miBearbeiten2.Text = Sprachtools.Translate("Fertigungsaufrag öffnen");
				else
					miBearbeiten2.Text = Sprachtools.Translate("Technologie öffnen");
			}
			else
			{
				this.tsBearbeiten.Enabled = false;
				this.miBearbeiten2.Visible = false;
			}
		}

		private void lvPositionen_ItemActivate(object sender, System.EventArgs e)
		{
			if (this.lvPositionen.SelectedItems.Count > 0)
			{
				// The index is kept so that a neighbouring row can be selected if this row is
				// removed below.
				int index = this.lvPositionen.SelectedIndices[0];
				ListViewItem lvItem = this.lvPositionen.SelectedItems[0];

				// Ob Fertigungsauftrag oder Technologie geöffnet werden soll
				if (lvItem.SubItems[this.chTyp.Index].Tag != null)
				{
					PPS.Fertigungsaufträge.Fertigungsauftrag faEdit = null;
					try
					{
						// The progress bar is disposed just before ShowDialog so it does not stay
						// over the modal editor. The extra calls in catch and finally cover
						// failures that happen before that point.
						ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));

						int faId = (int)lvItem.SubItems[this.chTyp.Index].Tag;
						if (DatensatzToolkit.IsValidID(faId))
						{
							faEdit = new PPS.Fertigungsaufträge.Fertigungsauftrag(faId);
							// Edit mode is entered here and always left in finally, even when the
							// editor throws.
							faEdit.QueryEditmode();
							using (var dlg = new PPS.Fertigungsaufträge.FertigungsauftragEditForm(faEdit))
							{
								ProgressDialogAsync.DisposeProgressbar();
								dlg.ShowDialog(this);
							}
						}
					}
					catch (Exception ex)
					{
						ProgressDialogAsync.DisposeProgressbar();
						MessageBox.Show(this, Sprachtools.Translate("Fehler beim Öffnen des Fertigungsauftrages. {0}", ex.Message));
					}
					finally
					{
						ProgressDialogAsync.DisposeProgressbar();
						if (faEdit != null)
							faEdit.LeaveEditmode();
					}
				}
				else
				{
					Technologie techEdit = null;
					try
					{
						ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Technologie wird geladen..."));

						// lvItem.Tag holds the technology id for every row, as set in
						// ListViewZeichnen.
						techEdit = new Technologie((int)lvItem.Tag);
						techEdit.QueryEditmode();

						if (techEdit != null)
							using (TechnologieEditForm editForm = new TechnologieEditForm(techEdit))
							{
								ProgressDialogAsync.DisposeProgressbar();
								editForm.ShowDialog(this);
							}
					}
					catch (Exception ex)
					{
						ProgressDialogAsync.DisposeProgressbar();
						// Technology errors go to ZephirEvents.Notification, while
						// production-order errors are shown in a message box.
						ZephirEvents.Notification(ex.Message);
					}
					finally
					{
						ProgressDialogAsync.DisposeProgressbar();
						if (techEdit != null)
							techEdit.LeaveEditmode();
					}
				}

				// Prüfen ob der Datensatz noch vorhanden ist
				using (IDataReaderEx reader = (IDataReaderEx)Query((int)lvItem.Tag))
					if (!reader.Read())
					{
						// Datensatz löschen
						this.lvPositionen.Items.RemoveAt(index);
						// Keeps the selection on a valid row. For example, removing index 2 of 3
						// rows leaves 2 rows, so index 1 gets selected. Removing the only row
						// gives -1, and nothing is selected.
						index = Math.Min(index, this.lvPositionen.Items.Count - 1);
						if (index >= 0)
							this.lvPositionen.Items[index].Selected = true;
					}
			}
		}

		private void NeuLaden()
		{
			try
			{
				// The finally block disposes the progress bar even if ListViewZeichnen throws.
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Suche nach Technologien..."));
				ListViewZeichnen();
			}
			finally
			{
				ProgressDialogAsync.DisposeProgressbar();
			}
		}

		private void ListViewZeichnen()
		{
			// So kompliziert wird die Zeichnung, da Arbeitsgänge mit Fremdleistungen in Baugruppen-Technologien eingebettet
			// sein können, die dort komplett dargestellt werden müssen, bzw. die FA's, in denen sie verwendet werden, nicht
			// verloren gehen dürfen.
			List<BaugruppenTechnologieEntry> bgtes = new List<BaugruppenTechnologieEntry>();
			// Diese Listen enthalten direkte Treffer, also Werkzeugtechnologien (unveränderte Baugruppentechnologien)
			List<ListViewItem> tecWerkzeug = new List<ListViewItem>();
			// und Fertigungsaufträge enthalten. Beide Listen können unabhängig von den BG-Techs in das ListView eingefügt werden, da sich in diesen Listen jede Kombination aus TechNr und Pfad maximal 1 mal befindet.
			List<ListViewItem> tecFA = new List<ListViewItem>();

			lvPositionen.Items.Clear();

			// Fremdleistungen ermitteln - in SQL keine Subquerys, das stellte sich als zu langsam heraus
			bool gefunden;
			using (IDataReaderEx reader = (IDataReaderEx)Query(0))
				while (reader.Read())
				{
					// The array is sized to the column count so that every SubItems index used
					// below exists.
					ListViewItem lvItem = new ListViewItem(new string[lvPositionen.Columns.Count]);
					lvItem.SubItems[chTecNr.Index].Text = reader.GetNullsafeString("aartikelnummer");
					// Produces text such as the operation name followed by " (Position 3)".
					lvItem.SubItems[chArbeitsgang.Index].Text = reader.GetNullsafeString("abezeichnung") + " (Position " + reader.GetNullsafeInt("posnummer").ToString() + ")";
					lvItem.SubItems[chBez.Index].Text = reader.GetNullsafeString("tbezeichnung");
					// Every row carries its technology id in Tag; it is used later both for
					// opening the technology and for the re-check query.
					lvItem.Tag = reader.GetInt32("technologieid");

					// Rows with a copy number above zero and no order are held back. They reach
					// the list only if the embedding walk below ends at a technology with copy
					// number zero.
					if (reader.GetInt32("kopienummer") > 0 && reader.IsDBNull("auftragid")) // Baugruppentechnologie?
					{
						// Baugruppentechnologien müssen gefilter werden, die messen später noch zugeordnet werden
						BaugruppenTechnologieEntry bgte = new BaugruppenTechnologieEntry(reader.GetInt32("technologieid"), reader.GetDateTime("dateVeraendertAm"));
						bgte.Tag = lvItem;
						bgtes.Add(bgte);
					}
					else if (reader.GetInt32("kopienummer") == 0 && reader.IsDBNull("auftragid")) // Werkzeug-Technologie?
					{
						// Baugruppenpfad und FA sind hier leer per Definition (bzw. 6)
						lvItem.SubItems[chTyp.Index].Text = "Technologie";
						tecWerkzeug.Add(lvItem);
					}
					else if (!reader.IsDBNull("auftragid")) // Fertigungsauftrags-Technologie?
					{
						// The order-type abbreviation is placed directly before the order number.
						lvItem.SubItems[chTyp.Index].Text = WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetAuftragArtKürzel(reader.GetNullsafeInt("eArt")) + reader.GetNullsafeString("aAuftragnummer");
						lvItem.SubItems[chTyp.Index].Tag = reader.GetInt32("auftragid");
						tecFA.Add(lvItem);
					}
				}

			// Nun der Baugruppen-Stammbaum der Technologien, die bisher keinen einbettden Eintrag in Werkzeugtechnologien haben.
			// Die einbettende Tech ist kleiner als die eingebettete Tech. Daher sollte es mit dem gleichen Verfahren wie
			// bei der Entfernung von Arbeitsgängen (entferne letzte einbettende Tech) sehr viel schneller gehen.
			gefunden = true;
			// Each round climbs one embedding level. The walk stops after 50 rounds, after a round
			// without any match, or when no entries remain. Entries still unresolved at that point
			// are never shown.
			for (int i = 0; i < 50 && bgtes.Count > 0; i++) // iterativ ist einfacher als rekursiv
			{
				gefunden = false;

				// The entries and the query result are both ordered by embedded technology id, so
				// the loop below merges them in a single pass.
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
						"SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid "
						+ "FROM techposmatzuordnung tpmz "
						+ "JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND t.barchiv = 0 AND tpmz.technologieid IN "
						+ LetzteEinbettendeTechnologien(bgtes) // Durch Sortierung von bgtes ist auch das Ergebnis schon nach inklud. aufsteigend sortiert
						+ " JOIN techposition tp on tpmz.techposid = tp.positionId "
						+ "ORDER BY tpmz.technologieid"))
				{
					// i2 points at the entry currently being compared with the reader's
					// technologieid column.
					int i2 = 0;
					while (reader.Read() && i2 < bgtes.Count)
					{
						// Ob die gefundene Technologie in der aktuell bearbeiteten liegt
						int einbettendeTech = reader.GetInt32("technologieid");
						BaugruppenTechnologieEntry bgte = bgtes[i2];
						// Entries whose current id is below the row's id had no embedding row in
						// this round, so they are dropped. A row whose id is below the current
						// entry's id matches nothing and is simply skipped.
						while (einbettendeTech > bgte.LetzteEinbettendeTechnologie)
						{
							bgtes.RemoveAt(i2);
							if (i2 >= bgtes.Count)
								break;
							bgte = bgtes[i2];
						}
						if (i2 >= bgtes.Count)
							break;

						if (einbettendeTech == bgte.LetzteEinbettendeTechnologie)
						{
							// In dem Fall ownPos sollte nicht null sein, da Technologien in anderen Technologien referenziert sind.
							string ownPos = "Tech. " + reader.GetString("aTechnologienummer") + ", Pos. " + reader.GetString("posnummer");
							// The new level is prepended, so the path reads from the outermost
							// technology down to the innermost.
							if (bgte.Pfad == "")
								bgte.Pfad = ownPos;
							else
								bgte.Pfad = ownPos + " / " + bgte.Pfad;
							// The parent technology becomes the id searched for in the next round.
							bgte.LetzteEinbettendeTechnologie = reader.GetInt32("obertechnologieid");

							// Copy number zero marks the top of the chain. The entry is moved to
							// the tool list with its finished path, and i2 stays in place because
							// removing the entry shifts the next one into that slot.
							if (reader.GetInt32("kopienummer") == 0)
							{
								ListViewItem lvItem = (ListViewItem)bgte.Tag;
								lvItem.SubItems[this.chTyp.Index].Text = "Technologie";
								lvItem.SubItems[this.chPfad.Index].Text = bgte.Pfad;
								tecWerkzeug.Add(lvItem);
								bgtes.RemoveAt(i2);
							}
							else
							{
								i2++; // Position der Tech in der aktuellen Liste, falls sie nicht entfernt wurde.
							}

							gefunden = true;
						}
					}
				}
				if (!gefunden || bgtes.Count == 0)
					break;
				// Re-sorting is needed because the updated parent ids no longer follow the
				// previous order.
				bgtes.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
			}

			// listView mit allen gesputschied befüllen.
			lvPositionen.Items.AddRange(tecWerkzeug.ToArray());
			// Tool technologies, including resolved assembly entries, are listed first and
			// production-order technologies after them.
			lvPositionen.Items.AddRange(tecFA.ToArray());
		}

		private string LetzteEinbettendeTechnologien(List<BaugruppenTechnologieEntry> bgtes)
		{
			// "(0)" keeps the SQL IN clause valid when there are no entries. For example, entries
			// at ids 12 and 40 give "(12,40)"; repeated ids are repeated in the list.
			if (bgtes == null || bgtes.Count == 0)
				return "(0)";
			string retVal = "(" + bgtes[0].LetzteEinbettendeTechnologie.ToString();
			for (int i = 1; i < bgtes.Count; i++)
				retVal += "," + bgtes[i].LetzteEinbettendeTechnologie.ToString();
			return retVal + ")";
		}

		/// <summary>
		/// An id of 0 loads every matching position. Any other id adds a filter to the operation
		/// join, so only that technology's rows are returned, which the existence check in
		/// lvPositionen_ItemActivate relies on.
		/// </summary>
		private IDataReader Query(int id)
		{
			// leichte Redundanz des Queries für Speedvorteil
			return User.Current.Datenbankverbindung.getResultReaderEx(
					@"SELECT DISTINCT tp.posnummer, tp.positionid, tp.komponentid, tp.technologieid, fltp.aartikelnummer, t.kopienummer, t.dateVeraendertAm, fa.auftragid,
						t.abezeichnung AS tbezeichnung, a.abezeichnung, fa.eart, fa.aauftragnummer
					FROM techposition tp
						JOIN arbeitsgang a ON a.arbeitsgangid = tp.komponentid "
					+ (id==0?"": " AND tp.technologieid = " + id.ToString() + " ")
					+ @"JOIN fremdleistungtechposzuo fltp on fltp.techposid = tp.positionid
						JOIN technologie t on t.technologieid = tp.technologieid AND t.barchiv = 0 AND t.atechnologienummer = fltp.aartikelnummer
						LEFT JOIN fertigungsauftrag fa on fa.technologieid = t.technologieid
						ORDER BY tp.technologieid");
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit dispose, and the base form is
			// always disposed afterwards.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FremdleistungenkorrekturDialog));
			this.lvPositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chTecNr = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chPfad = new System.Windows.Forms.ColumnHeader();
			this.label = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(8, 352);
			this.buAbbrechen.Size = new System.Drawing.Size(504, 23);
			this.buAbbrechen.Text = "Beenden";
			this.buAbbrechen.Visible = false;
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(448, 352);
			this.buErweitern.Visible = false;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buOK.Location = new System.Drawing.Point(8, 352);
			this.buOK.Size = new System.Drawing.Size(248, 23);
			this.buOK.Text = "Korrigieren";
			this.buOK.Visible = false;
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTyp,
            this.chTecNr,
            this.chBez,
            this.chArbeitsgang,
            this.chPfad});
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(8, 120);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = false;
			this.lvPositionen.Size = new System.Drawing.Size(626, 270);
			this.lvPositionen.TabIndex = 47;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			this.lvPositionen.ItemActivate += new System.EventHandler(this.lvPositionen_ItemActivate);
			this.lvPositionen.SelectedIndexChanged += new System.EventHandler(this.lvPositionen_SelectedIndexChanged);
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ / FA-Nummer";
			this.chTyp.Width = 120;
			// 
			// chTecNr
			// 
			this.chTecNr.Text = "Tech.-Nr.";
			this.chTecNr.Width = 120;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 150;
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 200;
			// 
			// chPfad
			// 
			this.chPfad.Text = "Baugruppenpfad";
			this.chPfad.Width = 200;
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(8, 56);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(608, 56);
			this.label.TabIndex = 49;
			this.label.Text = resources.GetString("label.Text");
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FremdleistungenkorrekturDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(642, 401);
			this.Controls.Add(this.lvPositionen);
			this.Controls.Add(this.label);
			this.MaximumSize = new System.Drawing.Size(2000, 1600);
			this.MinimumSize = new System.Drawing.Size(650, 428);
			this.Name = "FremdleistungenkorrekturDialog";
			this.Text = "Korrektur Fremdleistungen";
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.label, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.lvPositionen, 0);
			this.Controls.SetChildIndex(this.toolStripBase, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
