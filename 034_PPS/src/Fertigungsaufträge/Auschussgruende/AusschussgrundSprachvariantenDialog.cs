/*
 * Edits the multilingual designation of an Ausschussgrund in a language tab control. The
 * constructor first makes sure the reason's MehrsprachenText exists and that its client-language
 * entry carries Bezeichnung as RTF. It then binds that text to tabart1 and installs Neu/Löschen
 * menus on the tabs and their rich text boxes. Selecting the placeholder tabPageNeu at index 0, or
 * choosing Neu, runs NeueSprache, which adds a tab for a picked language unless one already
 * exists. Löschen removes the selected tab, except the client's default language.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using WindowsControlLibrary;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

#endregion

namespace PPS.Fertigungsaufträge.Auschussgruende
{
	public class AusschussgrundSprachvariantenDialog : ZephirDialog
	{
		private Ausschussgrund     ausschussgrund;
		/// <summary>
		/// Marker value of Bezeichnung that Mandantenspracheintragerzeugen swaps for "Neuer
		/// Ausschussgrund" before writing the RTF.
		/// </summary>
		private const string checkFirstTime = "first time";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gbASCGrundBez;
		public WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabart1;

		public AusschussgrundSprachvariantenDialog(Ausschussgrund ASCGrund)
		{
			#region Initialisierung

			InitializeComponent();

			ausschussgrund = ASCGrund;

			tabart1.User = User.Current;
			tabart1.FontVorgabe( SchriftartVoreinstellungen.ArtikelTexte );
			tabart1.tabcontrolsnichtsynchronisieren=false;
			// Position within Texte, so the client-language entry can be addressed by index.
			int i=0;

			string Bezeichnung1 = ausschussgrund.Bezeichnung;
			if(ausschussgrund.ASCGrundBezeichnungSprachvarianten != null)
			{
				foreach(SprachText txt in ausschussgrund.ASCGrundBezeichnungSprachvarianten.Texte)
				{
					if (txt.SprachID == User.Current.Mandant.SprachID)
					{
						// An entry not yet stored (TexteID 0) gets its RTF filled from
						// Bezeichnung, and a stored one is overwritten with it, so either way the
						// entry mirrors Bezeichnung.
						if (txt.TexteID == 0)
						{
							Mandantenspracheintragerzeugen(true,i);
						}
						else
						 {
							 txt.Rtf = Converter.ConvertTextToRtf(ausschussgrund.Bezeichnung);
 						 }
					}
					i++;
				}
			}
			else
			{
				// With no variants, i is still 0, so a new MehrsprachenText(0) is created and its
				// entry at index 0 takes the RTF; that new object must already hold one text.
				Mandantenspracheintragerzeugen(true,i);
			}

			#endregion

			// Bound only after the client-language entry has its RTF; the menu setup below then
			// iterates tabart1.TabPages.
			tabart1.MehrsprachenText = ausschussgrund.ASCGrundBezeichnungSprachvarianten;
			tabart1.SelectedIndexChanged += new EventHandler(tabart1_SelectedIndexChanged);
			tabart1.MouseUp += new MouseEventHandler(MouseWasUpTabart1);

			// The tab menu's existing items are replaced by Neu and Löschen, routed to this
			// dialog's handlers.
			tabart1.sprachTabContextMenu.MenuItems.Clear();
			tabart1.sprachTabContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Neu"), new EventHandler(NeueSprache)));
			tabart1.sprachTabContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(SpracheLöschen)));

			// Called twice with different flags. Only the call with true appends the separator
			// and both items to each rich text box menu.
			AktualisiereContextmenu(true);
			AktualisiereContextmenu(false);
		}

		/// <summary>
		/// Does nothing when AUSCGrundBez1 is false; index must point at the client-language entry
		/// in Texte.
		/// </summary>
		private void Mandantenspracheintragerzeugen(bool AUSCGrundBez1,int index)
		{
			if (AUSCGrundBez1)
			{
				if (ausschussgrund.ASCGrundBezeichnungSprachvarianten == null)
				{
					ausschussgrund.ASCGrundBezeichnungSprachvarianten = new MehrsprachenText(0);
				}

				if(ausschussgrund.Bezeichnung == checkFirstTime)
					ausschussgrund.Bezeichnung = "Neuer Ausschussgrund";
				ausschussgrund.ASCGrundBezeichnungSprachvarianten.Texte[index].Rtf = Converter.ConvertToRtfIfNot(ausschussgrund.Bezeichnung);

 			}
		}

		/// <summary>
		/// Gives every language tab (all but tabPageNeu) the tab context menu, and, when tabArt1 is
		/// set, appends language commands to the text box menu on it.
		/// </summary>
		private void AktualisiereContextmenu(bool tabArt1)
		{
			foreach(TabPage tab in tabart1.TabPages)
			{
				// tabPageNeu is the placeholder that starts adding a language, so it gets no menu.
				if (tab != this.tabart1.tabPageNeu)
				{
					// Each language tab's first control is its editor; only a ZephirRichTextBox
					// gets the extra commands.
					if (tabArt1 && tab.Controls[0] is ZephirRichTextBox)
						AppendMenu(((ZephirRichTextBox)tab.Controls[0]).ContextMenu);

					tab.ContextMenu = this.tabart1.sprachTabContextMenu;
				}
			}
		}



		/// <summary>
		/// Appends a separator plus Neu and Löschen; each call adds them again, so a menu should
		/// pass through here once.
		/// </summary>
		private void AppendMenu(ContextMenu cm)
		{
			cm.MenuItems.Add("-");
			cm.MenuItems.Add(new MenuItem(Sprachtools.Translate("Neu"), new EventHandler(NeueSprache)));
			cm.MenuItems.Add(new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(SpracheLöschen)));
		}


		#region Sprachtabs

		private void NeueSprache(object sender, EventArgs e)
		{
			if (User.Current == null) return;

			bool AGBArt  = false;
			using(WindowsControlLibrary.SpecialControls.Sprachauswahl dlg = new Sprachauswahl(this.tabart1.User.Datenbankverbindung, AGBArt))
				if(dlg.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					// gibt es die Sprache bereits?
					foreach(TabPage tab in this.tabart1.TabPages)
					{
						// Duplicates are found by the SprachID in the Tag of each tab's editor,
						// which must be a SprachText.
						if (tab != this.tabart1.tabPageNeu)
							if (dlg.SprachID == ((SprachText)tab.Controls[0].Tag).SprachID)
							{
								// die Sprache existiert bereits, nur schauen dass der Tab angezeigt wird
								tabart1.SelectedTab = tab;
								return;
							}
					}
					// neue Sprachvariante erzeugen
					this.tabart1.sprachtextneuSyn = new SprachText(this.tabart1.mehrsprachenText, dlg.SprachID, dlg.Sprache);
					// The Syn fields on tabart1 hold the new text and tab only while the tab is
					// wired up; both are cleared again below.
					this.tabart1.tabpageneuSyn = this.tabart1.NeuenSprachTabErzeugen(this.tabart1.sprachtextneuSyn.Sprache, "", this.tabart1.sprachtextneuSyn);
					
					//Contextmenü nachziehen, nicht schön aber alternativ müsste in der 
					//tabelle SPrachvarianten gespeichert werden welche Felder voll und welche leer sind
					//Da diese Information aber für die Verwendung aber nicht zwingend benötigt wird 
					//wird diese Information nicht gespeichert.
					if (tabart1.tabpageneuSyn.Controls[0] is ZephirRichTextBox) 
						AppendMenu(((ZephirRichTextBox)tabart1.tabpageneuSyn.Controls[0]).ContextMenu);

					// Gives the new tab the same tab menu the constructor gave the others, since
					// AktualisiereContextmenu is not rerun.
					this.tabart1.tabpageneuSyn.ContextMenu = this.tabart1.sprachTabContextMenu;

					tabart1.SelectedTab = tabart1.tabpageneuSyn;
					tabart1.SelectedTab.Controls[0].Focus();
					this.tabart1.sprachtextneuSyn = null;
					this.tabart1.tabpageneuSyn = null;
				}
				else
				{
					// On cancel, selection leaves the placeholder at index 0: back to the previous
					// tab, or to index 1 when none beyond the placeholder is recorded.
					if (this.tabart1.lastTabPageIndex > 0) // not first page
						this.tabart1.SelectedIndex = this.tabart1.lastTabPageIndex;
					else
						this.tabart1.SelectedIndex = 1;
				}
		}


		private void SpracheLöschen(object sender, EventArgs e)
		{
			// Index 0 is the placeholder tab, which can't be deleted.
			if (tabart1.SelectedIndex > 0) // not first page
			{
				if (((SprachText)tabart1.TabPages[tabart1.SelectedIndex].Controls[0].Tag).SprachID == tabart1.User.Mandant.SprachID)
				{
					MessageBox.Show(this.FindForm(), Sprachtools.Translate("Standardsprache kann nicht gelöscht werden."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Both handlers are detached while tabs are removed and reselected, so a selection
				// landing on tabPageNeu doesn't open the language picker.
				this.tabart1.SelectedIndexChanged -= new EventHandler(this.tabart1.MehrsprachenTextTab_SelectedIndexChanged);
				this.tabart1.SelectedIndexChanged -= new EventHandler(this.tabart1_SelectedIndexChanged);

				string tbName = this.tabart1.SelectedTab.Text;
				try
				{
					// Tab löschen
					tabart1.TabPages.RemoveAt(tabart1.SelectedIndex);
					// wurde der erste Sprachtab gelöscht?
					if (tabart1.SelectedIndex == 0)
					{
						// "Neuer Sprachtab" einsortieren
						tabart1.TabPages[0] = this.tabart1.tabPageNeu;
						// es gab min. 2 Tabs, also sonst unwichtig
						if (tabart1.TabPages.Count > 1)
							tabart1.SelectedIndex = 1;
					}
					this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1.MehrsprachenTextTab_SelectedIndexChanged);					
					this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1_SelectedIndexChanged);
				}
				catch(EvaluateException exc)
				{
					this.tabart1.SelectedIndexChanged += new EventHandler(this.tabart1.MehrsprachenTextTab_SelectedIndexChanged);
					ZephirEvents.Notification(exc);
				}
			}
		}


		private void MouseWasUpTabart1(object sender, MouseEventArgs  e)
		{
			// A right click over a tab header selects that tab and shows the language menu there;
			// the placeholder at index 0 is skipped and the search stops at the first hit.
			if (e.Button == MouseButtons.Right)   // rechte Maustaste wurde gedrückt...
				if (!tabart1.isProtected)
				{
					Point aktuellePos = new Point(e.X,e.Y);
					for (int i=0; i < tabart1.TabPages.Count; i++)     // TabPages durchlaufen
						if (tabart1.GetTabRect(i).Contains (aktuellePos))  // liegt Maus im Bereich einer TabPage...
						{
							if(i!=0)// nur für die Sprachtabs
							{
								// Selecting the tab first matters because SpracheLöschen acts on
								// SelectedIndex.
								this.Focus();
								tabart1.SelectedIndex = i;
								tabart1.sprachTabContextMenu.Show(tabart1,aktuellePos);
							}
							break;   
						}
				}
		}



		/// <summary>
		/// Choosing the placeholder starts adding a language; NeueSprache then selects another tab
		/// in every outcome except when no user is set.
		/// </summary>
		private void tabart1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabart1.SelectedTab == tabart1.tabPageNeu)
				this.NeueSprache(null, null);
		}
		#endregion





		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout; it must run before the constructor sets tabart1's User and
		/// MehrsprachenText, which start null here. buOK, buAbbrechen and buttonPanel are inherited
		/// from ZephirDialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbASCGrundBez = new System.Windows.Forms.GroupBox();
			this.tabart1 = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
			this.buttonPanel.SuspendLayout();
			this.gbASCGrundBez.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(463, 9);
			this.buAbbrechen.Size = new System.Drawing.Size(93, 27);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(362, 9);
			this.buOK.Size = new System.Drawing.Size(93, 27);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 156);
			this.buttonPanel.Size = new System.Drawing.Size(562, 46);
			// 
			// gbASCGrundBez
			// 
			this.gbASCGrundBez.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbASCGrundBez.Controls.Add(this.tabart1);
			this.gbASCGrundBez.Location = new System.Drawing.Point(3, 12);
			this.gbASCGrundBez.Name = "gbASCGrundBez";
			this.gbASCGrundBez.Size = new System.Drawing.Size(553, 137);
			this.gbASCGrundBez.TabIndex = 1002;
			this.gbASCGrundBez.TabStop = false;
			this.gbASCGrundBez.Text = "Ausschussgrundbezeichnung";
			// 
			// tabart1
			// 
			this.tabart1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabart1.ControlGuid = new System.Guid("11870335-b6f9-499e-9cae-e55055d5cd38");
			this.tabart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabart1.ItemSize = new System.Drawing.Size(52, 18);
			this.tabart1.Location = new System.Drawing.Point(3, 17);
			this.tabart1.MehrsprachenText = null;
			this.tabart1.Name = "tabart1";
			this.tabart1.PaletteMehrsprache = null;
			this.tabart1.Protected = false;
			this.tabart1.SelectedIndex = 0;
			this.tabart1.Size = new System.Drawing.Size(547, 117);
			this.tabart1.TabIndex = 0;
			this.tabart1.Text = "MehrsprachenTextTab";
			this.tabart1.User = null;
			// 
			// AusschussgrundSprachvariantenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(562, 202);
			this.Controls.Add(this.gbASCGrundBez);
			this.Name = "AusschussgrundSprachvariantenDialog";
			this.Text = "Sprachvarianten";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbASCGrundBez, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbASCGrundBez.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
