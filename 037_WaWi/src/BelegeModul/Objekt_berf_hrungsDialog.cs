/*
 * Lets the user choose which serial or batch objects of an article position are carried over into
 * a target document, either by toggling state images or by typing a quantity per object. The
 * constructor loads the objects and picks one of two modes: quantity entry when batch or
 * drawing-number handling is active and serials are suppressed, check boxes in every other case.
 * Load locks the source document. OnClosed writes the ticks into each object only on OK and always
 * releases the lock. In quantity mode, ShowTextBox and ValidateTextBox write quantities into the
 * objects while the user edits, and closing does not reset them.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls;
namespace BelegeModul
{
using WindowsControlLibrary.Base;
	using System;
	using WindowsControlLibrary.Misc;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;


	using WindowsControlLibrary;
	using WindowsControlLibrary.Belege;
	using WaWi.Belege.Serials;

	public class ObjektÜberführungsDialog : ZephirBaseDialog
	{
		/// <summary>
		/// State image indices. Only 0 and 1 are toggled by the buttons, clicks and Space. Rows
		/// with 2 (the new-entry row) or 3 (nothing left to transfer) are never changed by them.
		/// </summary>
		private const int IndexEmpty		= 2;
		private const int IndexÜberführt	= 3;
		private const int IndexUnchecked	= 0;
		private const int IndexChecked		= 1;
		private IArtikelPosition pos;
		private IBeleg zielBeleg;
		/// <summary>
		/// Created only in quantity-entry mode and null in check-box mode, which is why
		/// lvObjekte_GotFocus tests for null.
		/// </summary>
		private DecimalTextBox textBox;
		/// <summary>
		/// Row whose quantity the text box is editing. ValidateTextBox writes back into this row's
		/// object.
		/// </summary>
		private ListViewItem currentItem;
		private bool useCheckBoxes = true;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAllesAuswählen;
		private System.Windows.Forms.Button buNichtsAuswählen;
		private System.Windows.Forms.Button buAuswahlUmkehren;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbAusgewählte;
		private System.Windows.Forms.ImageList stateImageList;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSelektion;
		private WaWi.Belege.Serials.PositionsObjekteControl ucObjekte;

		
		public ObjektÜberführungsDialog(IArtikelPosition pos, IBeleg zielBeleg)
		{
			InitializeComponent();
		
			this.pos = pos;
			this.zielBeleg = zielBeleg;

			// ImageListe setzen
			this.ucObjekte.ObjekteListView.NeuItem.StateImageIndex = IndexEmpty;

			// Objektliste laden
			ucObjekte.Laden(pos);
			// Both conditions must hold for quantity entry: batch or drawing-number handling is
			// not Keine, and serial handling is Unterdrücken.
			if (pos.ChargenBehandlung != ChargenUndSerialnummernBehandlung.Keine || pos.ZeichnungsnummerBehandlung != ChargenUndSerialnummernBehandlung.Keine)
			{
				// Eingabe der Menge
				if (pos.SerialBehandlung == ChargenSerialBehandlung.Unterdrücken)
				{
					// Chargen und Zeichnungsnummern - unterdrückte Serialnummern
					this.textBox = new DecimalTextBox();
					// Stays hidden until a row is selected. It is added to the list view's
					// controls so that UpdateTextBoxLocation can place it over the quantity cell.
					this.textBox.Visible = false;
					this.textBox.Validated += new EventHandler(this.textBox_Validated);
					// Decimal places come from the settings, e.g. MengenangabenNKS 3 gives the
					// format "n3".
					this.textBox.Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
					ucObjekte.ObjekteListView.Controls.Add(this.textBox);

					// Checkboxen deaktivieren
					this.lbAusgewählte.Visible = false;
					// Selection buttons and the counter label only make sense with check boxes, so
					// they are hidden in this mode.
					this.buAllesAuswählen.Hide();
					this.buAuswahlUmkehren.Hide();
					this.buNichtsAuswählen.Hide();
					this.laSelektion.Hide();
					this.useCheckBoxes = false;
				}
				else
				{
					// serienpflichtige Artikel - Checkboxen aktivieren
					this.useCheckBoxes = true;
					this.ucObjekte.ObjekteListView.StateImageList = this.stateImageList;
				}
			}
			else
			{
				this.useCheckBoxes = true;
				this.ucObjekte.ObjekteListView.StateImageList = this.stateImageList;
			}

			ucObjekte.IstBeistellung = zielBeleg.BelegTyp == BelegTyp.Beistellabbuchung;

			foreach (ListViewItem lvi in ucObjekte.ObjekteListView.Items)
			{
				IPositionsEinzelObjekt obj = lvi.Tag as IPositionsEinzelObjekt;
				if (obj != null)
				{
					// Initialisierung der angezeigten Menge
					if (this.useCheckBoxes)
					{
						// Checkboxen
						if (PositionsEinzelObjekt.MaxÜberführungsmenge(obj, pos.Beleg.BelegTyp) == 0)
						{
							lvi.StateImageIndex = IndexÜberführt;
						}
						else if (obj.ÜberführungsMenge != 0)
						{
							lvi.StateImageIndex = IndexChecked;
						}
						else
						{
							lvi.StateImageIndex = IndexUnchecked;
						}
					}
					else
					{
						// chargenpflichtig
						lvi.SubItems[ucObjekte.ObjekteListView.SpaltenIndexMenge].Text = obj.RestMenge.ToString();
					}
				}
			}

			// Eventhandler
			this.ucObjekte.ObjekteListView.GotFocus += new EventHandler(lvObjekte_GotFocus);
			// RefreshCheckedItems is not called in the constructor, so the counter label stays
			// empty until the first selection, click or key press.
			this.ucObjekte.ObjekteListView.SelectedIndexChanged += new EventHandler(lvObjekte_SelectedIndexChanged);
			this.ucObjekte.ObjekteListView.ItemActivate += new EventHandler(lvObjekte_ItemActivate);
			this.ucObjekte.ObjekteListView.Click += new EventHandler(lvObjekte_Click);
			this.ucObjekte.ObjekteListView.ItemCheck += new ItemCheckEventHandler(ObjekteListView_ItemCheck);
			this.ucObjekte.ObjekteListView.ItemAdded += new ListViewEditEventHandler(ObjekteListView_ItemAdded);
			this.ucObjekte.ObjekteListView.KeyDown+= new KeyEventHandler(ObjekteListView_KeyDown);
		}


		protected override void OnClosed(EventArgs e)
		{
			// Objekte setzen
			try
			{
				// Only check-box mode needs this step, and only on OK. Quantity mode has already
				// written its values during editing.
				if (this.DialogResult == DialogResult.OK && this.useCheckBoxes)
				{
					// Checkboxen -> Überführungsmenge setzen
					foreach (ListViewItem lvi in ucObjekte.ObjekteListView.Items)
					{
						// The new-entry row is skipped, so only object rows reach the cast.
						if (lvi != ucObjekte.ObjekteListView.NeuItem)
						{
							IPositionsEinzelObjekt obj = (IPositionsEinzelObjekt)lvi.Tag;
							// Checked rows get the sign of the position quantity, e.g. Menge -5
							// gives -1 and 4 gives 1. Unchecked and transferred rows both get 0.
							obj.ÜberführungsMenge = (lvi.StateImageIndex == IndexChecked) ? Math.Sign(pos.Menge) : 0;
						}
					}
				}
			}
			finally
			{
				// UnlockBeleg
				pos.Beleg.LeaveEditmode(true);
			}
		
			base.OnClosed (e);
		}


		private void buAllesAuswählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in this.ucObjekte.ObjekteListView.Items)
			{
				// Changes only rows with index 0 or 1. The new-entry row and transferred rows keep
				// their images.
				if (lvi.StateImageIndex < IndexEmpty)
				{
					lvi.StateImageIndex = IndexChecked;
				}
			}
			RefreshCheckedItems();
		}


		private void buNichtsAuswählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in this.ucObjekte.ObjekteListView.Items)
			{
				if (lvi.StateImageIndex < IndexEmpty)
				{
					lvi.StateImageIndex = IndexUnchecked;
				}
			}
			RefreshCheckedItems();
		}


		private void buAuswahlUmkehren_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in this.ucObjekte.ObjekteListView.Items)
			{
				if (lvi.StateImageIndex < IndexEmpty)
				{
					if (lvi.StateImageIndex == IndexChecked)
					{
						lvi.StateImageIndex = IndexUnchecked;
					}
					else
					{
						lvi.StateImageIndex = IndexChecked;
					}				
				}
			}
			RefreshCheckedItems();
		}


		/// <summary>
		/// Zeigt die TextBox für neue Menge eben.
		/// </summary>
		private void ShowTextBox()
		{
			// Checks the row that was being edited before, not the newly selected row.
			if (currentItem == ucObjekte.ObjekteListView.NeuItem) return;
			if (this.textBox.Visible)
			{
				// eben editierte Überführungsmenge festschreiben
				if (!ValidateTextBox()) return;
			}

			// neue Postition
			currentItem = this.ucObjekte.ObjekteListView.SelectedItems[0];
			// Maximale Überführungsmenge errechnen
			IPositionsEinzelObjekt obj = (IPositionsEinzelObjekt)currentItem.Tag;

			// Invoice targets are limited by the remaining invoice quantity. All other targets use
			// the general remaining quantity.
			if (BelegTypen.IsRechnungsbeleg(zielBeleg.BelegTyp))
			{
				// The range always includes 0 and extends toward the sign of the remainder. For
				// example, a remainder of 5 allows 0..5, and -3 allows -3..0.
				this.textBox.MaxValue = Math.Max(obj.RechnungsrestMenge, 0);
				this.textBox.MinValue = Math.Min(obj.RechnungsrestMenge, 0);
				if (obj.ÜberführungsMenge == 0)
				{
					this.textBox.Value = obj.RechnungsrestMenge;
				}
				else
				{
					this.textBox.Value = obj.ÜberführungsMenge;
				}
			}
			else
			{
				this.textBox.MaxValue = Math.Max(obj.RestMenge, 0);
				this.textBox.MinValue = Math.Min(obj.RestMenge, 0);
				if (obj.ÜberführungsMenge == 0)
				{
					this.textBox.Value = obj.RestMenge;
				}
				else
				{
					this.textBox.Value = obj.ÜberführungsMenge;
				}
			}
			// The prefilled value is stored at once, so selecting a row marks its remaining
			// quantity for transfer even without typing.
			obj.ÜberführungsMenge = this.textBox.Value;

			// Menge einblenden
			this.ucObjekte.ObjekteListView.UpdateTextBoxLocation(this.textBox);	
			this.textBox.Visible = true;
		}
		

		/// <summary>
		/// Aktiviert das Editfeld.
		/// </summary>
		private void FocusTextBox()
		{
			this.textBox.Focus();
		}


		/// <summary>
		/// Validiert die Werte in der TextBox.
		/// </summary>
		/// <returns>TRUE, wenn die Prüfungen erfolgreich durchlaufen wurden, andernfalls FALSE</returns>
		private bool ValidateTextBox()
		{
			// If the entry is rejected, the box stays visible and the object keeps its previous
			// quantity.
			if (this.textBox.ValidateAndAcceptChanges())
			{
				this.textBox.Visible = false;

				// Objekt aktualisieren
				IPositionsEinzelObjekt obj = (IPositionsEinzelObjekt)currentItem.Tag;
				obj.ÜberführungsMenge = this.textBox.Value;	
				
				// The cell shows the value written to the object, so display and object stay in
				// step.
				currentItem.SubItems[ucObjekte.ObjekteListView.SpaltenIndexMenge].Text = obj.ÜberführungsMenge.ToString();
				return true;
			}
			else
			{
				return false;
			}
		}


		private void lvObjekte_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The new-entry row is reset to the empty image on every selection change, which keeps
			// it out of toggling and counting.
			this.ucObjekte.ObjekteListView.NeuItem.StateImageIndex = IndexEmpty;

			if (this.ucObjekte.ObjekteListView.SelectedItems.Count == 0) return;

			if (this.ucObjekte.ObjekteListView.SelectedItems[0] != this.ucObjekte.ObjekteListView.NeuItem &&
				this.ucObjekte.ObjekteListView.SelectedItems.Count > 0 &&
				!this.useCheckBoxes)
			{
				ShowTextBox();
			}

			RefreshCheckedItems();
		}


		private void lvObjekte_ItemActivate(object sender, EventArgs e)
		{
			// Resets the new-entry row's image for the same reason as on selection change.
			this.ucObjekte.ObjekteListView.NeuItem.StateImageIndex = IndexEmpty;
		}


		private void textBox_Validated(object sender, EventArgs e)
		{
			// Commits the typed quantity when the box loses focus and validation succeeds.
			ValidateTextBox();
		}


		private void lvObjekte_GotFocus(object sender, EventArgs e)
		{
			if (this.textBox != null)
			{
				if(this.textBox.Visible)
				{
					// Sonst kann man an der Textbox vorbeinavigieren		
					this.textBox.Focus();
				}
			}
		}


		private void lvObjekte_Click(object sender, EventArgs e)
		{
			if (this.useCheckBoxes)
			{
				// Test ob die Einträge geprüft werden.
				System.Drawing.Point p = this.ucObjekte.ObjekteListView.PointToClient(Cursor.Position);
				ListViewItem lvi = this.ucObjekte.ObjekteListView.GetItemAt(p.X, p.Y);
				if (lvi != null)
				{
					if (lvi.StateImageIndex < IndexEmpty)
					{
						if (lvi.StateImageIndex == IndexChecked)
						{
							lvi.StateImageIndex = IndexUnchecked;
						}
						else
						{
							lvi.StateImageIndex = IndexChecked;
						}
					
					}		
				}
				// Runs even when the click hits no row.
				RefreshCheckedItems();
			}
		}


		/// <summary>
		/// Aktualisiert die Anzeige der ausgewählten Objekte.
		/// </summary>
		private void ObjekteListView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			RefreshCheckedItems();
		}


		/// <summary>
		/// Zeigt an wie viele Objekte ausgewählt sind.
		/// </summary>
		private void RefreshCheckedItems()
		{
			// Zähler
			int anzahl = 0;
			// Items abarbeiten und ChekedItems zählen
			foreach (ListViewItem lvi in this.ucObjekte.ObjekteListView.Items)
			{
				// Only checked rows count. Transferred rows and the new-entry row are not
				// included.
				if (lvi.StateImageIndex == IndexChecked) anzahl++;
			}
			this.lbAusgewählte.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} Objekte zur Überführung ausgewählt", anzahl);
		}


		/// <summary>
		/// Fügt dem Item das hinzugefügt wurde die Indexbmp an, um es beim Vorrücken abhaken zu können
		/// </summary>
		private void ObjekteListView_ItemAdded(object sender, ListViewEditEventArgs e)
		{
			if (this.useCheckBoxes)
			{
				// In check-box mode, objects added through the new-entry row start checked.
				e.Item.StateImageIndex = IndexChecked;
			}		
		}


		/// <summary>
		/// Setzt das Häkchen in der Liste für Serien und Chargen
		/// </summary>
		private void ObjekteListView_KeyDown(object sender, KeyEventArgs e)
		{	
			// KeyData includes modifier keys, so only a plain Space toggles the first selected
			// row.
			if (e.KeyData == Keys.Space && this.ucObjekte.ObjekteListView.SelectedIndices.Count > 0)
			{
				ListViewItem lvi = this.ucObjekte.ObjekteListView.SelectedItems[0];
				if (lvi.StateImageIndex < IndexEmpty)
				{
					if (lvi.StateImageIndex == IndexChecked)
					{
						lvi.StateImageIndex = IndexUnchecked;
					}
					else
					{
						lvi.StateImageIndex = IndexChecked;
					}				
					RefreshCheckedItems();
				}
			}
		}


		private void ObjektÜberführungsDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				// Setting DialogResult on the modal dialog closes it, and OnClosed then releases
				// the lock.
				this.DialogResult = DialogResult.Cancel;
			}
		}


		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The text box belongs to the list
			// view's controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjektÜberführungsDialog));
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.buAllesAuswählen = new System.Windows.Forms.Button();
			this.buNichtsAuswählen = new System.Windows.Forms.Button();
			this.buAuswahlUmkehren = new System.Windows.Forms.Button();
			this.stateImageList = new System.Windows.Forms.ImageList(this.components);
			this.lbAusgewählte = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucObjekte = new WaWi.Belege.Serials.PositionsObjekteControl();
			this.laSelektion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(518, 318);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 7;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buOK
			// 
			this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buOK.DialogResult = DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(430, 318);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 6;
			this.buOK.Text = "OK";
			// 
			// buAllesAuswählen
			// 
			this.buAllesAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buAllesAuswählen.Location = new System.Drawing.Point(136, 8);
			this.buAllesAuswählen.Name = "buAllesAuswählen";
			this.buAllesAuswählen.Size = new System.Drawing.Size(72, 23);
			this.buAllesAuswählen.TabIndex = 1;
			this.buAllesAuswählen.Text = "Alle";
			this.buAllesAuswählen.Click += new System.EventHandler(this.buAllesAuswählen_Click);
			// 
			// buNichtsAuswählen
			// 
			this.buNichtsAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buNichtsAuswählen.Location = new System.Drawing.Point(216, 8);
			this.buNichtsAuswählen.Name = "buNichtsAuswählen";
			this.buNichtsAuswählen.Size = new System.Drawing.Size(72, 23);
			this.buNichtsAuswählen.TabIndex = 2;
			this.buNichtsAuswählen.Text = "Keine";
			this.buNichtsAuswählen.Click += new System.EventHandler(this.buNichtsAuswählen_Click);
			// 
			// buAuswahlUmkehren
			// 
			this.buAuswahlUmkehren.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buAuswahlUmkehren.Location = new System.Drawing.Point(296, 8);
			this.buAuswahlUmkehren.Name = "buAuswahlUmkehren";
			this.buAuswahlUmkehren.Size = new System.Drawing.Size(72, 23);
			this.buAuswahlUmkehren.TabIndex = 3;
			this.buAuswahlUmkehren.Text = "Umkehren";
			this.buAuswahlUmkehren.Click += new System.EventHandler(this.buAuswahlUmkehren_Click);
			// 
			// stateImageList
			// 
			this.stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
			this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.stateImageList.Images.SetKeyName(0, "");
			this.stateImageList.Images.SetKeyName(1, "");
			this.stateImageList.Images.SetKeyName(2, "");
			this.stateImageList.Images.SetKeyName(3, "");
			// 
			// lbAusgewählte
			// 
			this.lbAusgewählte.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lbAusgewählte.Location = new System.Drawing.Point(8, 320);
			this.lbAusgewählte.Name = "lbAusgewählte";
			this.lbAusgewählte.Size = new System.Drawing.Size(384, 23);
			this.lbAusgewählte.TabIndex = 5;
			this.lbAusgewählte.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;			
			// 
			// ucObjekte
			// 
			this.ucObjekte.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ucObjekte.IstBeistellung = false;
			this.ucObjekte.IstEinkauf = false;
			this.ucObjekte.Location = new System.Drawing.Point(0, 32);
			this.ucObjekte.Name = "ucObjekte";
			this.ucObjekte.Protected = false;
			this.ucObjekte.Size = new System.Drawing.Size(608, 280);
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
			// ObjektÜberführungsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(608, 349);
			this.Controls.Add(this.laSelektion);
			this.Controls.Add(this.ucObjekte);
			this.Controls.Add(this.lbAusgewählte);
			this.Controls.Add(this.buAllesAuswählen);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buNichtsAuswählen);
			this.Controls.Add(this.buAuswahlUmkehren);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "ObjektÜberführungsDialog";
			this.Text = "Serien/Chargen überführen";
			this.Load += new EventHandler(HandleObjektÜberführungsDialogLoadEvent);
			this.KeyPress += new KeyPressEventHandler(ObjektÜberführungsDialog_KeyPress);
			this.ResumeLayout(false);

		}
		#endregion


		private void HandleObjektÜberführungsDialogLoadEvent(object sender, EventArgs e)
		{
			try
			{
				// Beleg sperren
				pos.Beleg.QueryEditmode(true);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}
	}
}
