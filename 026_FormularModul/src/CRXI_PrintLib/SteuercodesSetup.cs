/*
 * Provides a Windows Forms editor for stored printer control-code sets. A search panel on the left
 * lists the sets, and a tab control on the right shows the selected set's codes and the printers
 * assigned to it. Selecting a list item builds a CC_Custom object in the field cc. Maske_Laden
 * copies that object into the controls, and Speichern copies the controls back and calls Save. The
 * toolbar overrides (Neu, Kopieren, Löschen, Verwerfen, Bearbeiten) share cc, cur_status and the
 * isLoading flag, which keeps selection events raised by the code itself from prompting or leaving
 * edit mode. Maske_Schützen locks fields in three levels, and a test print sends a chosen report
 * file through the set's processor.
 */
using FormularModul.CRXI_PrintLib;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Printing;
using System.IO;
using WindowsControlLibrary.SpecialControls;


namespace CRXI_PrintLib
{
	/// <summary>
	/// Passes a licence type and the string "45" to the base form; this file does not interpret
	/// either value.
	/// </summary>
	public class SteuercodesSetup : ZephirBaseForm
	{
		private System.Windows.Forms.GroupBox gbDetails;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		#region Vom Designer verwaltete Elemente
		/// <summary>
		/// The set being shown or edited, or null when nothing is selected. Kopieren, Löschen,
		/// Verwerfen and Speichern dereference it without a null check.
		/// </summary>
		private CC cc;
		/// <summary>
		/// Holds one of STAT_NOTHING, STAT_BASE, STAT_SAVE or STAT_CHANGE. UpdateButtons turns it
		/// into the enabled state of the toolbar buttons.
		/// </summary>
		private int cur_status;
		/// <summary>
		/// Holds every installed printer name, sorted, and is filled once in the user constructor;
		/// the values are all null. Maske_Laden works on a clone, so this master list stays
		/// complete.
		/// </summary>
		private System.Collections.SortedList avlPrinter;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbBoldOn;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbBoldOff;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private CCSuchPanel ccSuchPanel1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbFont5;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbFont4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbFont2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbFont3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbFont1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbUnidir;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbBidir;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbDraftQ;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbLetterQ;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbUnderlineOff;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbUnderlineOn;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbItalicOff;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbItalicOn;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbCust3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbCust2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbCust1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbSlot3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbSlot2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbSlot1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbCust6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbCust5;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbCust4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbEpilog;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbProlog;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private WindowsControlLibrary.BaseControls.ZephirLabel label27;
		private WindowsControlLibrary.BaseControls.ZephirLabel label28;
		private System.Windows.Forms.GroupBox gbCC;
		private System.Windows.Forms.ColumnHeader chPrinter1;
		private System.Windows.Forms.ColumnHeader chPrinter2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label29;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbBaseCC;
		private WindowsControlLibrary.BaseControls.ZephirLabel label30;
		private WindowsControlLibrary.BaseControls.ZephirLabel label31;
		private WindowsControlLibrary.BaseControls.ZephirLabel label32;
		private WindowsControlLibrary.BaseControls.ZephirLabel label33;
		private WindowsControlLibrary.BaseControls.ZephirLabel label34;
		private WindowsControlLibrary.BaseControls.ZephirLabel label35;
		private WindowsControlLibrary.BaseControls.ZephirLabel label36;
		private WindowsControlLibrary.BaseControls.ZephirLabel label37;
		private WindowsControlLibrary.BaseControls.ZephirLabel label38;
		private WindowsControlLibrary.BaseControls.ZephirLabel label39;
		private WindowsControlLibrary.BaseControls.ZephirLabel label40;
		private WindowsControlLibrary.BaseControls.ZephirLabel label41;
		private WindowsControlLibrary.BaseControls.ZephirLabel label42;
		private WindowsControlLibrary.BaseControls.ZephirLabel label43;
		private WindowsControlLibrary.BaseControls.ZephirLabel label44;
		private WindowsControlLibrary.BaseControls.ZephirLabel label45;
		private WindowsControlLibrary.BaseControls.ZephirLabel label46;
		private WindowsControlLibrary.BaseControls.ZephirLabel label47;
		private WindowsControlLibrary.BaseControls.ZephirLabel label48;
		private WindowsControlLibrary.BaseControls.ZephirLabel label49;
		private WindowsControlLibrary.BaseControls.ZephirLabel label51;
		private WindowsControlLibrary.BaseControls.ZephirLabel label52;
		private WindowsControlLibrary.BaseControls.ZephirLabel label53;
		private WindowsControlLibrary.BaseControls.ZephirLabel label54;
		private WindowsControlLibrary.BaseControls.ZephirLabel label55;
		private WindowsControlLibrary.BaseControls.ZephirLabel label57;
		private WindowsControlLibrary.BaseControls.ZephirLabel label58;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label59;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbName;
		private Button btPrtTest;
		private ZephirLabel label60;
		private ZephirLabel label62;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbOfsX;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbOfsY;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbDpiY;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox itbDpiX;
		private ZephirLabel label61;
		private ZephirLabel label63;
		private ZephirLabel label64;
		private ZephirLabel label65;
		private ZephirLabel label66;
		private ZephirLabel label67;
		private ZephirLabel label68;
		private ZephirLabel label69;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbPaper2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbPaper3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbPaper1;
		private TabPage tpCC;
		private TabPage tpPrtAssign;
        private ZephirLabel label8;
        private ZephirLabel label7;
	    private ZephirListView zlvAsgPrinter;
	    private ZephirListView zlvAvlPrinter;
	    private ZephirButton zbAlleDrucker;
	    private ZephirButton zbKeineDrucker;
	    private ZephirButton zbPlusDrucker;
	    private ZephirButton zbMinusDrucker;
	    private ZephirLabel label50;
		private ZephirComboBox cbCodepage;
		private Button button1;
		private ZephirTextBox ztbTestfileName;
		private DecimalTextBox dtbC5;
		private DecimalTextBox dtbC3;
		private DecimalTextBox dtbC1;
		private ZephirLabel label137;
		private ZephirLabel label56;
		private ZephirLabel label70;
		private DecimalTextBox dtbC4;
		private DecimalTextBox dtbC2;
		private ZephirLabel label72;
		private ZephirLabel label73;

		private System.ComponentModel.Container components = null;
		#endregion
		#region Formular Handling
		/// <summary>
		/// Builds only the controls. It sets no user, database connection, search or printer list,
		/// so the record actions and Maske_Laden's printer lists need the other constructor.
		/// </summary>
		public SteuercodesSetup() : base(CallaTia.LizenzTyp.Small,"45")
		{
			InitializeComponent();
			// With multiple selection off, the move handlers can rely on SelectedItems[0] being
			// the single chosen printer.
			this.zlvAsgPrinter.MultiSelect = false;
			this.zlvAvlPrinter.MultiSelect = false;
		}

		public SteuercodesSetup(Benutzerverwaltung.User user) : base(CallaTia.LizenzTyp.Small,"45")
		{
			InitializeComponent();
			this.zlvAsgPrinter.MultiSelect = false;
			this.zlvAvlPrinter.MultiSelect = false;
			Font	f = null;


			// If constructing the Tahoma font throws, the same 12-pixel bold style is taken from
			// Arial instead.
			try
			{
				f = new Font ("Tahoma", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
			}
			catch 
			{
				f = new Font ("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
			}
			// Only direct children of gbDetails are visited, and the test-file path box keeps the
			// form's regular font.
			foreach (Control  o in gbDetails.Controls)
			{
				if (	(o is ZephirTextBox  && o.Name != "ztbTestfileName") || 
					(o is IntegerTextBox ) ||
					(o is ZephirComboBox)
					)
				{
					o.Font= f;
				}
			}
			//Datenbank-Anbindung
			this.user = user;
			// Kopieren and Speichern use this connection for their name lookups.
			dbConn = user.Datenbankverbindung;
			//Objekte und Events verdrahten
			InitZephirBaseClass(ccSuchPanel1,tabControl1,false);
			// With STAT_NOTHING, UpdateButtons disables all five buttons without reading cc, which
			// is still null here.
			cur_status = STAT_NOTHING;
			UpdateButtons();
			ccSuchPanel1.User = user;
			ccSuchPanel1.SuchfeldFokussieren();
			ccSuchPanel1.tbSuche.Text = Sprachtools.Translate("*");
			ccSuchPanel1.StopTimer();
			Trace.WriteLine("CC1");
			ccSuchPanel1.SucheBeginnen();			
			// The selection and activation handlers are attached only after the first search has
			// been started.
			ccSuchPanel1.lvCC.SelectedIndexChanged += new System.EventHandler(this.lvCC_SelectedIndexChanged);
			ccSuchPanel1.lvCC.ItemActivate += new System.EventHandler(this.lvCC_ItemActivate);
			ChangedHandlerInstallieren(gbDetails);
			avlPrinter = new System.Collections.SortedList();
			foreach (string printer in PrinterSettings.InstalledPrinters)
			{ 
				avlPrinter.Add (printer, null);
			}
			Trace.WriteLine("CC2");
		}
		#endregion
		#region Hilfsroutinen zur Bildschirmsteuerung
		protected override void Neu()
		{
			// Unsaved changes to the current set are offered for saving first. If Speicherabfrage
			// returns false, no new set is created.
			if (cc != null && cc.Modified && !Speicherabfrage()) return;
            // While isLoading is set, the selection change raised below skips both the save prompt
            // and Editiermodus(false) in lvCC_SelectedIndexChanged.
            isLoading = true;
            cc = new CC_Custom("Neu",false);

            ListViewItem	lviTmp = new ListViewItem("Neu");
            lviTmp.SubItems.Add("");
            // The Tag -1 marks the unsaved placeholder row. Speichern replaces it with the stored
            // ID, and Verwerfen looks the row up by this tag to remove it.
            lviTmp.Tag = -1;
            ccSuchPanel1.lvCC.Items.Add(lviTmp);
            // Selecting the row raises lvCC_SelectedIndexChanged. That handler keeps cc instead of
            // rebuilding it whenever cc.IsNew is true, and then sets STAT_CHANGE.
            lviTmp.Selected = true;
            lviTmp.Focused = true;
            Editiermodus(true);
            // Level 0 unlocks every field for the new set.
            Maske_Schützen(0);
            isLoading = false;
		}

		protected override void Kopieren()
		{
			string	strName = "Kopie von " + cc.Name ;

			string	strTmp;

			// Prefixes are added until no stored row has the name. For example, if "Kopie von
			// Epson" exists, the next candidate is "Kopie von Kopie von Epson". Quotes are doubled
			// for the SQL literal.
			while (true)
			{
				strTmp = dbConn.gettext("SELECT CCID FROM Steuerbefehle WHERE aName LIKE '" + strName.Replace("'", "''") + "'");
				if (strTmp == null || strTmp == "") break;
				strName = "Kopie von " + strName;
			}


			// Inserts a row built from the row with CCID = cc.ID. Among the listed columns, only
			// aName is given its own value.
			dbConn.InsertSelect("Steuerbefehle", "Steuerbefehle", 
				"CCID=" + cc.ID.ToString(), new Parameter ("tCodes"), 
				new Parameter ("aBaseCC"), new Parameter ("Codepage"), new Parameter ("aName",strName),
				new Parameter ("tBeschreibung"), new Parameter ("tDruckerzuordnung")  );
			// cc is replaced by an object for the copy's name. Its list row carries the copy's ID
			// as Tag, and selecting that row shows it.
			cc = new CC_Custom (strName, true);
			ListViewItem	lviTmp = new ListViewItem(strName);
			lviTmp.SubItems.Add (cc.BaseCC.Name);
			lviTmp.Tag = cc.ID;
			ccSuchPanel1.lvCC.Items.Add(lviTmp);
			lviTmp.Selected = true;
			lviTmp.Focused = true;
		}

		protected override void Löschen()
		{
			if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Datensatz wirklich löschen?"),
				Sprachtools.Translate(" Löschen"),
				MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			// An unsaved new set has no stored row, so discarding it is enough to remove the
			// placeholder.
			if (cc.IsNew)
			{
				Verwerfen();
				return;
			}
			ZephirListView	lvCC = ccSuchPanel1.lvCC;
			// The row is found by ID before deletion so that its position can be reused for the
			// next selection.
			ListViewItem	lviTmp = lvCC.FindByTag(cc.ID);
			int				iNdx = -1;
			if (lviTmp != null) 
			{
				iNdx = lviTmp.Index;
				lvCC.Items.Remove(lviTmp);
			}

			cc.Delete();
			// If the row was missing or the list is now empty, the mask is cleared and nothing is
			// selected.
			if (iNdx == -1 || lvCC.Items.Count==0)
			{
				cc = null;
                Maske_Laden(null);
			}
			else
			{
				// Clamps to the last row. For example, after deleting index 2 of three rows, two
				// remain, so iNdx becomes 1. Selecting that row raises the selection handler,
				// which loads that set.
				if (iNdx > lvCC.Items.Count-1) iNdx = lvCC.Items.Count-1;
				lvCC.Items[iNdx].Selected = true;
			}
		}

		protected override void Verwerfen()
		{
			// Locks every field before the reload below.
			Maske_Schützen(2);
			if (cc.IsNew)
			{
				ListViewItem	lviTmp = ccSuchPanel1.lvCC.FindByTag(-1);

				if (lviTmp != null) 
				{
					// isLoading stops the selection event caused by removing the row from
					// prompting or leaving edit mode. With no row selected, that event only clears
					// the mask.
					isLoading = true;
					ccSuchPanel1.lvCC.Items.Remove(lviTmp);
					isLoading = false;
				}
				cc = null;
			}
			else
				cc.Reject();
			// With cc null this clears every field. Otherwise it shows the values restored by
			// Reject.
			Maske_Laden(cc);
			return;	
		}

		protected override bool Speichern()
		{
			string	strTmp;

			// A printer language must be chosen; the error icon stays on the combo until one is.
			if (cbBaseCC.SelectedIndex == -1)
			{
				errorProvider1.SetError(cbBaseCC, Sprachtools.Translate("Bitte eine Druckersprache auswählen."));
				return	false;
			}
			else
				errorProvider1.SetError(cbBaseCC, null);

			// The uniqueness query runs only for new or renamed sets, so saving under an unchanged
			// name does not find its own row.
			if (cc.IsNew || cc.Name != ztbName.Text)
			{
				strTmp = dbConn.gettext("SELECT CCID FROM Steuerbefehle WHERE aName LIKE '" + ztbName.Text.Replace("'", "''") + "'");
				if (strTmp != null && strTmp != "") 
				{
					errorProvider1.SetError(ztbName, Sprachtools.Translate("Diese Druckerbezeichnung existiert schon."));
					return false;
				}
				else
					cc.Name = ztbName.Text;
			}
			errorProvider1.SetError(ztbName, null);

			// Without a base language, the style, quality, slot, paper, offset and DPI fields are
			// not written to cc.
			if (cc.BaseCC != null)
			{
				cc.Bold_On	= ztbBoldOn.Text;
				cc.Bold_Off	= ztbBoldOff.Text;
				cc.Italic_On	= ztbItalicOn.Text;
				cc.Italic_Off	= ztbItalicOff.Text;
				cc.Underline_On	= ztbUnderlineOn.Text;
				cc.Underline_Off	= ztbUnderlineOff.Text;
				cc.Bidir	= ztbBidir.Text;
				cc.Unidir	= ztbUnidir.Text;
				cc.DraftQ	= ztbDraftQ.Text;
				cc.LetterQ	= ztbLetterQ.Text;
				cc.Slot1	= ztbSlot1.Text;
				cc.Slot2	= ztbSlot2.Text;
				cc.Slot3	= ztbSlot3.Text;
				cc.Paper1 = ztbPaper1.Text;
				cc.Paper2 = ztbPaper2.Text;
				cc.Paper3 = ztbPaper3.Text;
				// If reading any of the four integer values throws, the save stops and returns
				// false without showing a message.
				try
				{
				cc.OffsetX  = itbOfsX.Value;
				cc.OffsetY  = itbOfsY.Value;
				cc.DpiX  = itbDpiX.Value;
				cc.DpiY  = itbDpiY.Value;
				}
				catch
				{
					return false;
				}
			}

			cc.Prolog	= ztbProlog.Text;
			cc.Epilog	= ztbEpilog.Text;

			cc.Font1	= ztbFont1.Text;
			cc.Font2	= ztbFont2.Text;
			cc.Font3	= ztbFont3.Text;
			cc.Font4	= ztbFont4.Text;
			cc.Font5	= ztbFont5.Text;
			// The decimal scale fields are narrowed to float for cc.
			cc.Font1_Scale	= Convert.ToSingle (dtbC1.Value);
			cc.Font2_Scale	= Convert.ToSingle (dtbC2.Value);
			cc.Font3_Scale	= Convert.ToSingle (dtbC3.Value);
			cc.Font4_Scale	= Convert.ToSingle (dtbC4.Value);
			cc.Font5_Scale	= Convert.ToSingle (dtbC5.Value);

			cc.Cust1	= ztbCust1.Text;
			cc.Cust2	= ztbCust2.Text;
			cc.Cust3	= ztbCust3.Text;
			cc.Cust4	= ztbCust4.Text;
			cc.Cust5	= ztbCust5.Text;
			cc.Cust6	= ztbCust6.Text;

			cc.Comment = ztbBeschreibung.Text;
            // Assigned printer names are joined with '\n' and the trailing separator is trimmed.
            // For example, rows "A" and "B" become "A\nB\n", which is stored as "A\nB".
            strTmp = "";
            foreach (ListViewItem  lvi in zlvAsgPrinter.Items)
            {
                strTmp += lvi.Text + '\n';
            }
            cc.AsgPrinter = strTmp.TrimEnd('\n');
            ListViewItem	lviTmp;
            // For a new set, the placeholder row tagged -1 is retagged with the freshly stored ID,
            // so later FindByTag(cc.ID) calls find it.
            if (cc.IsNew)
            {
                cc.Save();
                lviTmp = ccSuchPanel1.lvCC.FindByTag(-1);
                lviTmp.Tag = cc.ID;
            }
            else
            {
                cc.Save();
                lviTmp = ccSuchPanel1.lvCC.FindByTag(cc.ID);
            }
            // The row text and the language column are refreshed from the name box and the combo
            // text.
            if (lviTmp != null)
            {
                lviTmp.Text = ztbName.Text;
                lviTmp.SubItems[1].Text = cbBaseCC.Text;
            }
            // UpdateButtons raises this to STAT_CHANGE if cc still reports Modified after Save.
            cur_status = STAT_SAVE;
			UpdateButtons();
			return true;
		}

		protected override void Bearbeiten()
		{
			if (cc == null) return;
			Editiermodus(true);
			cur_status = STAT_SAVE;
			UpdateButtons();
			// A set named like its own base language gets level 1. That locks the name, language,
			// style, quality and slot fields, while codepage, fonts, scales, paper, user codes,
			// prolog, epilog, offsets, DPI, description and printer lists stay editable.
			if (cc.BaseCC != null && cc.Name == cc.BaseCC.Name)
			{
				Maske_Schützen(1);
			}
			else
			{
				Maske_Schützen(0);
			}			
		}

		protected override void UpdateButtons()
		{
			// cc is read only when cur_status is STAT_SAVE, so the other states need no current
			// set.
			if (cur_status == STAT_SAVE && cc.Modified == true)
				cur_status = STAT_CHANGE;

			// NOTHING disables all buttons. BASE allows edit, copy and delete. SAVE allows only
			// delete. CHANGE allows delete, save and discard. Any other value leaves the buttons
			// as they are.
			switch (cur_status)
			{
				case STAT_NOTHING:
					buBearbeiten.Enabled	= false;
					buKopieren.Enabled		= false;
					buLöschen.Enabled		= false;
					buSpeichern.Enabled		= false;
					buVerwerfen.Enabled		= false;
					break;

				case STAT_BASE:
					buBearbeiten.Enabled	= true;
					buKopieren.Enabled		= true;
					buLöschen.Enabled		= true;
					buSpeichern.Enabled		= false;
					buVerwerfen.Enabled		= false;
					break;

				case STAT_SAVE:
					buBearbeiten.Enabled	= false;
					buKopieren.Enabled		= false;
					buLöschen.Enabled		= true;
					buSpeichern.Enabled		= false;
					buVerwerfen.Enabled		= false;
					break;

				case STAT_CHANGE:
					buBearbeiten.Enabled	= false;
					buKopieren.Enabled		= false;
					buLöschen.Enabled		= true;
					buSpeichern.Enabled		= true;
					buVerwerfen.Enabled		= true;
					break;
			}
		}

		protected override void Editiermodus(bool editable)
		{
			editiermodus = editable;
			// Leaving edit mode (Speichern, Verwerfen) goes back to the set shown (STAT_BASE), or to
			// STAT_NOTHING when none is left, before the buttons are updated.
			if (!editiermodus)
				cur_status = cc == null ? STAT_NOTHING : STAT_BASE;
			UpdateButtons();
		}
		#endregion
		#region Datensatz-Handling
		/// <summary>
		/// Exposes cc to the base form as its current record.
		/// </summary>
		protected override IDatensatz	Datensatz
			{
				get 
				{
					return cc;
				}
			}

		/// <summary>
		/// Reloads the mask from the current set; a null cc clears it.
		/// </summary>
		protected override void MaskenLaden()
		{
            Maske_Laden(cc); 
		}

        /// <summary>
        /// Ladet alle Werte der aktuellen CC in die Bildschirmmaske
        /// </summary>
        /// <param name="Codes">Die CC die angezeigt werden soll</param>
        public void Maske_Laden(CC Codes)
        {
            // The previous flag is saved and restored in finally. A call made while isLoading is
            // already true, such as the one from Verwerfen's removal path, therefore leaves it
            // true afterwards.
            bool	b = isLoading;

            try
            {
                isLoading = true;
                if (Codes == null)
                {
                    // An index of -1 makes both combo handlers return before touching cc, so
                    // clearing works while cc is null.
                    cbBaseCC.SelectedIndex = -1;
                    cbCodepage.SelectedIndex = -1;
					// Only direct ZephirTextBox children are emptied, and that includes the
					// test-file path.
					foreach (Control o in gbDetails.Controls)
					{
						ZephirTextBox  ml = o as ZephirTextBox ;

						if (ml != null)
						{
							ml.Text = "";
						}
					}
                    errorProvider1.SetError(ztbName, null);
                    errorProvider1.SetError(cbBaseCC, null);
                    zlvAsgPrinter.Items.Clear();
                    zlvAvlPrinter.Items.Clear();
					// The test print and the file picker stay disabled until a set is shown.
					btPrtTest.Enabled = false;
					ztbTestfileName.Protected = true;
					button1.Enabled = false;
                    Maske_Schützen(2);
                }
                else
                {
                    if (Codes.BaseCC != null)
                    {
                        // Maps the language name to its position in cbBaseCC, using the same order
                        // as the cases in cbBaseCC_SelectedIndexChanged. A missing or unknown
                        // language leaves no selection.
                        switch (Codes.BaseCC.Name)
                        {
                            case "DPL24C PLUS": 
                                cbBaseCC.SelectedIndex = 0;
                                break;

                            case "Epson FX/LX":
                                cbBaseCC.SelectedIndex = 1;
                                break;

                            case "ESC/P2":
                                cbBaseCC.SelectedIndex = 2;
                                break;

                            case "PCL III":
                                cbBaseCC.SelectedIndex = 3;
                                break;

                            default:
                                cbBaseCC.SelectedIndex = -1;
                                break;
                        }
                    }
                    else
                    {
                        cbBaseCC.SelectedIndex = -1;
                    }
                    // When CP850 is true, index 1 ("850 (DOS Multilingual)") is selected;
                    // otherwise index 0 ("ISO 8859-1/ECMA94").
                    cbCodepage.SelectedIndex = Codes.CP850 ? 1 : 0;
                    ztbName.Text = Codes.Name;
                    itbOfsX.Value = Codes.OffsetX;
                    itbOfsY.Value = Codes.OffsetY;
                    ztbEpilog.Text = Codes.Epilog;
                    ztbProlog.Text = Codes.Prolog;
                    ztbFont1.Text = Codes.Font1;
                    ztbFont2.Text = Codes.Font2;
                    ztbFont3.Text = Codes.Font3;
                    ztbFont4.Text = Codes.Font4;
                    ztbFont5.Text = Codes.Font5;
                    dtbC1.Value = Convert.ToDecimal(Codes.Font1_Scale);
                    dtbC2.Value = Convert.ToDecimal(Codes.Font2_Scale);
                    dtbC3.Value = Convert.ToDecimal(Codes.Font3_Scale);
                    dtbC4.Value = Convert.ToDecimal(Codes.Font4_Scale);
                    dtbC5.Value = Convert.ToDecimal(Codes.Font5_Scale);
                    ztbCust1.Text = Codes.Cust1;
                    ztbCust2.Text = Codes.Cust2;
                    ztbCust3.Text = Codes.Cust3;
                    ztbCust4.Text = Codes.Cust4;
                    ztbCust5.Text = Codes.Cust5;
                    ztbCust6.Text = Codes.Cust6;
                    ztbPaper1.Text = Codes.Paper1;
                    ztbPaper2.Text = Codes.Paper2;
                    ztbPaper3.Text = Codes.Paper3;
					btPrtTest.Enabled = true;
					ztbTestfileName.Protected = false;
					button1.Enabled = true;

                    // Fills the command and slot fields, and with bCustom true also DPI and
                    // offsets. Its fill-if-empty lines change only fields that are still empty
                    // after the assignments above.
                    Maske_Laden2(Codes, true);
                    // Reads cc rather than Codes. Every call in this file with a non-null argument
                    // passes cc, so both refer to the same set.
                    ztbBeschreibung.Text = cc.Comment;
					zlvAsgPrinter.Items.Clear();
					zlvAvlPrinter.Items.Clear();

                    // For example, with installed printers {A, B, C} and a stored list "B\nX", the
                    // assigned list shows B and X and the available list shows A and C.
                    SortedList	avlClone = (SortedList)avlPrinter.Clone();
                    if (cc.AsgPrinter != null && cc.AsgPrinter != "")
                    {
                        string[]	strTmp = cc.AsgPrinter.Split('\n');
                        foreach (string s in strTmp)
                        {
                            // Blank entries are skipped, so empty lines
                            // from the stored list are never shown. The lookup below uses the
                            // untrimmed entry, while the list item shows the trimmed one.
                            if (s.Trim().Length > 0)
                            {
                                ListViewItem	lvi = new ListViewItem(s.Trim());
                                zlvAsgPrinter.Items.Add (lvi);
                                if (avlClone.ContainsKey(s)) avlClone.Remove (s);
                            }
                        }
                    }
                    // Whatever was not removed as assigned is offered as available, in sorted
                    // order.
                    foreach (string s in avlClone.Keys)
                    {
                        ListViewItem	lvi = new ListViewItem(s);
                        zlvAvlPrinter.Items.Add (lvi);
                    }
                }
            }
            finally
            {
                isLoading = b;
            }
            // Column widths are reset after both lists have been rebuilt.
            chPrinter1.Width = 260;
            chPrinter2.Width =  260;
        }

        /// <summary>
        /// Copies the language-specific commands of Codes into the mask. Maske_Laden passes the set
        /// itself, and a language change passes a fresh base-language object.
        /// </summary>
        public void Maske_Laden2(CC Codes, bool bCustom)
        {
            ztbBoldOn.Text = Codes.Bold_On;
            ztbBoldOff.Text = Codes.Bold_Off;
            ztbItalicOff.Text = Codes.Italic_Off;
            ztbItalicOn.Text = Codes.Italic_On;
            ztbUnderlineOff.Text = Codes.Underline_Off;
            ztbUnderlineOn.Text = Codes.Underline_On;
            ztbUnidir.Text = Codes.Unidir;
            ztbBidir.Text = Codes.Bidir;
            ztbLetterQ.Text = Codes.LetterQ;
            ztbDraftQ.Text = Codes.DraftQ;
            ztbSlot1.Text = Codes.Slot1;
            ztbSlot2.Text = Codes.Slot2;
            ztbSlot3.Text = Codes.Slot3;
            // With bCustom false, as after a language change, DPI and offsets keep whatever values
            // are already entered.
            if (bCustom)
            {
                itbDpiX.Value = Codes.DpiX;
                itbDpiY.Value = Codes.DpiY;
                itbOfsX.Value = Codes.OffsetX;
                itbOfsY.Value = Codes.OffsetY;
            }

            // These fields take the value from Codes only when empty. After choosing a language,
            // an empty Prolog receives that language's default, while a filled one is kept.
            if (ztbProlog.Text == "") ztbProlog.Text = Codes.Prolog;
            if (ztbEpilog.Text == "") ztbEpilog.Text = Codes.Epilog;
            if (ztbFont1.Text == "") ztbFont1.Text = Codes.Font1;
            if (ztbFont2.Text == "") ztbFont2.Text = Codes.Font2;
            if (ztbFont3.Text == "") ztbFont3.Text = Codes.Font3;
            if (ztbFont4.Text == "") ztbFont4.Text = Codes.Font4;
            if (ztbFont5.Text == "") ztbFont5.Text = Codes.Font5;

            if (ztbCust1.Text == "") ztbCust1.Text = Codes.Cust1;
            if (ztbCust2.Text == "") ztbCust2.Text = Codes.Cust2;
            if (ztbCust3.Text == "") ztbCust3.Text = Codes.Cust3;
            if (ztbCust4.Text == "") ztbCust4.Text = Codes.Cust4;
            if (ztbCust5.Text == "") ztbCust5.Text = Codes.Cust5;
            if (ztbCust6.Text == "") ztbCust6.Text = Codes.Cust6;
            if (ztbPaper1.Text == "") ztbPaper1.Text = Codes.Paper1;
            if (ztbPaper2.Text == "") ztbPaper2.Text = Codes.Paper2;
            if (ztbPaper3.Text == "") ztbPaper3.Text = Codes.Paper3;
        }

		/// <summary>
		/// Levels: 0: nichts gesperrt
		/// 1: Befehle der Druckersprache gesperrt, übrige Angaben frei
		/// 2: alles gesperrt
		/// </summary>
		/// <param name="Level">Siehe Beschreibung</param>
        public void Maske_Schützen(int Level)
        {
            // Level 0 sets neither flag, 1 sets only bAlleSperre, and 2 or more sets both. For
            // example, level 1 locks the name but leaves Prolog editable.
            bool	bAnlegenSperre, bAlleSperre;
            bAlleSperre		= (Level > 0);
            bAnlegenSperre	= (Level > 1);

            // Layout is suspended while the many Protected flags change and resumed at the end.
            this.SuspendLayout();
            ztbName.Protected			= bAlleSperre;
            cbBaseCC.Protected			= bAlleSperre;
            cbCodepage.Protected		= bAnlegenSperre;
            ztbBoldOn.Protected			= bAlleSperre;
            ztbBoldOff.Protected		= bAlleSperre;
            ztbItalicOff.Protected		= bAlleSperre;
            ztbItalicOn.Protected		= bAlleSperre;
            ztbUnderlineOff.Protected	= bAlleSperre;
            ztbUnderlineOn.Protected	= bAlleSperre;
            ztbUnidir.Protected			= bAlleSperre;
            ztbBidir.Protected			= bAlleSperre;
            ztbLetterQ.Protected		= bAlleSperre;
            ztbDraftQ.Protected			= bAlleSperre;
            ztbEpilog.Protected			= bAnlegenSperre;
            ztbProlog.Protected			= bAnlegenSperre;
            ztbFont1.Protected			= bAnlegenSperre;
            ztbFont2.Protected			= bAnlegenSperre;
            ztbFont3.Protected			= bAnlegenSperre;
            ztbFont4.Protected			= bAnlegenSperre;
            ztbFont5.Protected			= bAnlegenSperre;
            dtbC1.Protected				= bAnlegenSperre;
            dtbC2.Protected				= bAnlegenSperre;
            dtbC3.Protected				= bAnlegenSperre;
            dtbC4.Protected				= bAnlegenSperre;
            dtbC5.Protected				= bAnlegenSperre;
            ztbSlot1.Protected			= bAlleSperre;
            ztbSlot2.Protected			= bAlleSperre;
            ztbSlot3.Protected			= bAlleSperre;
            ztbPaper1.Protected			= bAnlegenSperre;
            ztbPaper2.Protected			= bAnlegenSperre;
            ztbPaper3.Protected			= bAnlegenSperre;
            ztbCust1.Protected			= bAnlegenSperre;
            ztbCust2.Protected			= bAnlegenSperre;
            ztbCust3.Protected			= bAnlegenSperre;
            ztbCust4.Protected			= bAnlegenSperre;
            ztbCust5.Protected			= bAnlegenSperre;
            ztbCust6.Protected			= bAnlegenSperre;
            itbOfsX.Protected			= bAnlegenSperre;
            itbOfsY.Protected			= bAnlegenSperre;
            itbDpiX.Protected			= bAnlegenSperre;
            itbDpiY.Protected			= bAnlegenSperre;
            ztbBeschreibung.Protected	= bAnlegenSperre;
            zlvAsgPrinter.Protected 	= bAnlegenSperre;
            zlvAvlPrinter.Protected 	= bAnlegenSperre;
            zbAlleDrucker.Protected		= bAnlegenSperre;
            zbKeineDrucker.Protected	= bAnlegenSperre;
            zbPlusDrucker.Protected	    = bAnlegenSperre;
            zbMinusDrucker.Protected	= bAnlegenSperre;
            this.ResumeLayout();
        }
		#endregion
		#region Ereignisse von Kontrollelementen

		private void lvCC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only user-driven selection changes prompt to save pending changes. If the prompt
			// returns false, the handler stops and cc stays as it was.
			if (!isLoading && cc != null && cc.Modified == true && !Speicherabfrage())
				return;
			// A user selection leaves edit mode, which sets STAT_BASE or STAT_NOTHING.
			if (!isLoading)
				Editiermodus(false);

			// With no row selected, the mask is cleared and every button is disabled.
			if (ccSuchPanel1.lvCC.SelectedItems.Count == 0)
			{
				Maske_Laden(null);
				cur_status = STAT_NOTHING;
				UpdateButtons();
				return;
			}
			// cc is rebuilt from the selected row's text unless it is an unsaved new set, which is
			// kept so that its placeholder row can be shown.
			if (cc == null || (cc != null && !cc.IsNew))
            {
                cc = new CC_Custom(ccSuchPanel1.lvCC.SelectedItems[0].Text,true);
            }
			Maske_Laden(cc);

            // A new set stays in STAT_CHANGE, so Save and Discard remain available.
            if (cc != null && cc.IsNew)
                cur_status = STAT_CHANGE;
            else
			cur_status = STAT_BASE;
			UpdateButtons();
		}

		private void lvCC_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating a row opens the selected set for editing.
			if (ccSuchPanel1.lvCC.SelectedItems.Count > 0) 
			{
				Bearbeiten();
			}
		}

        private void cbBaseCC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
	        // Index changes made while the combo is locked leave cc.BaseCC untouched.
	        if (cbBaseCC.Protected) return;
	        CC	baseCC;
			// The indices follow the combo's item order and the mapping in Maske_Laden. Index -1
			// changes nothing.
			switch (cbBaseCC.SelectedIndex)
			{
				case 0:
					baseCC = new CC_DPL24C_PLUS ();
					break;
				case 1:
					baseCC = new CC_Epson_FX_LX();
					break;
				case 2:
					baseCC = new CC_ESC_P2();
					break;
				case 3:
					baseCC = new CC_PCL_III();
					break;
				default:
					return;
			}
	        // The fresh language object becomes the base, and its defaults fill the command fields
	        // and any empty fields.
	        cc.BaseCC = baseCC;
	        Maske_Laden2(baseCC,false);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// A missing file shows a notification and puts focus back in the path box.
			if (!File.Exists(ztbTestfileName.Text))
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte geben sie eine gültige Testdatei an."));
				ztbTestfileName.Focus();
				return;
			}
			CrystalDecisions.CrystalReports.Engine.ReportDocument	rd = new ReportDocument();
			rd.Load(ztbTestfileName.Text);

			ArrayList avPrinter = null;
            ZFormatEngine engine = null;
            try
            {
                engine = new ZFormatEngine(rd);
                // The printers offered are the ones PrinterSupport reports for the engine's
                // processor.
                if (engine.Processor != null) avPrinter = PrinterSupport.GetAvailablePrinters(engine.Processor);
                if (avPrinter.Count > 0)
		    	{
			    	// If the report's own printer is not among them, the first compatible printer
			    	// is used.
			    	if(!avPrinter.Contains(rd.PrintOptions.PrinterName)) rd.PrintOptions.PrinterName = (string)avPrinter[0];
		    		engine.PrintToPrinter(1, true, 0, 0);
			    	// Returning here still runs the finally block, so the report is closed and
			    	// disposed.
			    	return;
		    	}
            }
            catch (Exception exxc)
            {
                Trace.WriteLine(exxc.Message);
                string	s;
                // An exception from the source "Esc_Converter" names the processor and shows the
                // exception's HelpLink as the error text. Any other exception shows HelpLink as
                // the name of a control code that was not found.
                if (exxc.Source == "Esc_Converter")
                {
                    s = "Im Steuercode '"+ engine.Processor.Name +"' wurde folgender Fehler gefunden:\r" + exxc.HelpLink;
                }
                else
                {
                    s = "Der Steuercode '"+ exxc.HelpLink +"' konnte nicht gefunden werden.\rÜberprüfen sie bitte die Steuercode-Verwaltung.";
                }
                MessageBox.Show(s, Sprachtools.Translate(" Formulardruck"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            finally
            {
                // Runs on every path out of the try block, including the returns and the error
                // message.
                rd.Close();
                rd.Dispose();
            }
            // This is reached only when the try block ends without printing, which happens when
            // the compatible printer list is empty.
            MessageBox.Show(Sprachtools.Translate("Es wurde kein kompatibler Drucker für dieses Formular gefunden.\r" +
				"Bitte prüfen Sie ob dem Steuercode '{0}' ein Drucker zugeordnet wurde.\r",
				engine.Processor.Name),	Sprachtools.Translate(" Formulardruck"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

        private void zlvAvlPrinter_ItemActivate(object sender, EventArgs e)
        {
            // The guard checks the other list, but Maske_Schützen always gives both lists the same
            // Protected value.
            if (zlvAsgPrinter.Protected) return;
            // Drucker in die Zielliste einfügen
            ListViewItem	lvi = zlvAvlPrinter.SelectedItems[0];
            zlvAvlPrinter.Items.Remove(lvi);
            zlvAsgPrinter.Items.Add(lvi);
			// Marking the set as modified lets UpdateButtons raise STAT_SAVE to STAT_CHANGE, which
			// enables Save and Discard.
			cc.SetModified();
			UpdateButtons();
		}

        private void zlvAsgPrinter_ItemActivate(object sender, EventArgs e)
        {
            if (zlvAvlPrinter.Protected) return;
            ListViewItem	lvi = zlvAsgPrinter.SelectedItems[0];
            zlvAsgPrinter.Items.Remove(lvi);
            zlvAvlPrinter.Items.Add(lvi);
			cc.SetModified();
			UpdateButtons();
		}

        private void zbKeineDrucker_Click(object sender, EventArgs e)
        {
            // Moves every assigned printer back to the available list, then marks the set as
            // modified.
            if (zlvAvlPrinter.Protected) return;
            foreach (ListViewItem	lvi in zlvAsgPrinter.Items)
            {
                zlvAsgPrinter.Items.Remove(lvi);
                zlvAvlPrinter.Items.Add(lvi);
            }
			cc.SetModified();
			UpdateButtons();
		}

        private void zbAlleDrucker_Click(object sender, EventArgs e)
        {
            // Moves every available printer to the assigned list, then marks the set as modified.
            if (zlvAsgPrinter.Protected) return;
            foreach (ListViewItem lvi in zlvAvlPrinter.Items)
            {
                zlvAvlPrinter.Items.Remove(lvi);
                zlvAsgPrinter.Items.Add(lvi);
            }
	        cc.SetModified();
			UpdateButtons();
        }

        private void zbPlusDrucker_Click(object sender, EventArgs e)
        {
	        if (zlvAvlPrinter.Protected) return;
            // Reuses the activation handler, which moves SelectedItems[0], so it is called only
            // when a row is selected.
            if (zlvAvlPrinter.SelectedIndices.Count > 0) zlvAvlPrinter_ItemActivate(sender, e);
        }

        private void zbMinusDrucker_Click(object sender, EventArgs e)
        {
	        if (zlvAsgPrinter.Protected) return;
			// Reuses the activation handler of the assigned list, so it is called only when a row
			// is selected.
			if (zlvAsgPrinter.SelectedIndices.Count > 0) zlvAsgPrinter_ItemActivate(sender, e);
        }

		private void cbCodepage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index -1, which is set when the mask is cleared, returns before cc is touched. Index
			// 1 selects code page 850 and index 0 selects ISO 8859-1.
			switch (cbCodepage.SelectedIndex)
			{
				default:
					return;
				case 0:
					cc.CP850 = false;
					break;
				case 1:
					cc.CP850 = true;
					break;
			}
		}

		private void button1_Click_1(object sender, EventArgs e)
		{
			// The dialog offers only .rpt files. A confirmed choice is written into the path that
			// the test print reads.
			using (OpenFileDialog	ofdTestfile = new OpenFileDialog())
			{
				ofdTestfile.DefaultExt = "rpt";
				ofdTestfile.Filter = "Crystal Reports (*.rpt)|*.rpt";
				ofdTestfile.RestoreDirectory = true;
				ofdTestfile.ShowReadOnly = true;
				if (ofdTestfile.ShowDialog() == DialogResult.OK)
				{
					ztbTestfileName.Text = ofdTestfile.FileName;
				}
			}
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal is the designer container disposed, and the base form is
			// disposed in every case.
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SteuercodesSetup));
			this.ztbBoldOn = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ztbBoldOff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.gbDetails = new System.Windows.Forms.GroupBox();
			this.dtbC4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbC2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label72 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label73 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbC5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbC3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbC1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label137 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label56 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label70 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ztbTestfileName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbCodepage = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.itbOfsX = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itbOfsY = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.ztbPaper2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbPaper3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbPaper1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label68 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label69 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label66 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label67 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label64 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label65 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.itbDpiY = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itbDpiX = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label61 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label63 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label62 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label60 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.btPrtTest = new System.Windows.Forms.Button();
			this.ztbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label59 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label58 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label57 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label55 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label54 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label46 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ztbName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbBaseCC = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ztbCust6 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbCust5 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbCust4 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbCust3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbCust2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbCust1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbSlot3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbSlot2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbSlot1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbFont5 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbFont4 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbFont2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbFont3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbFont1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbEpilog = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbProlog = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbUnidir = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbBidir = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbDraftQ = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbLetterQ = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbUnderlineOff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbUnderlineOn = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbItalicOff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbItalicOn = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label52 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label48 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label47 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpCC = new System.Windows.Forms.TabPage();
			this.tpPrtAssign = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zbAlleDrucker = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zbKeineDrucker = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zbPlusDrucker = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zbMinusDrucker = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zlvAsgPrinter = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPrinter2 = new System.Windows.Forms.ColumnHeader();
			this.zlvAvlPrinter = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPrinter1 = new System.Windows.Forms.ColumnHeader();
			this.ccSuchPanel1 = new CCSuchPanel();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.gbDetails.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpCC.SuspendLayout();
			this.tpPrtAssign.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(984, 50);
			// 
			// buKopieren
			// 
			this.buKopieren.Visible = true;
			// 
			// ztbBoldOn
			// 
			this.ztbBoldOn.BackColor = System.Drawing.Color.Beige;
			this.ztbBoldOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBoldOn.Location = new System.Drawing.Point(176, 72);
			this.ztbBoldOn.Name = "ztbBoldOn";
			this.ztbBoldOn.Protected = true;
			this.ztbBoldOn.ReadOnly = true;
			this.ztbBoldOn.Size = new System.Drawing.Size(96, 21);
			this.ztbBoldOn.TabIndex = 1;
			this.ztbBoldOn.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = " Fettdruck  EIN";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(376, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = " Fettdruck  AUS";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ztbBoldOff
			// 
			this.ztbBoldOff.BackColor = System.Drawing.Color.Beige;
			this.ztbBoldOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBoldOff.Location = new System.Drawing.Point(512, 72);
			this.ztbBoldOff.Name = "ztbBoldOff";
			this.ztbBoldOff.Protected = true;
			this.ztbBoldOff.ReadOnly = true;
			this.ztbBoldOff.Size = new System.Drawing.Size(96, 21);
			this.ztbBoldOff.TabIndex = 3;
			this.ztbBoldOff.TabStop = false;
			// 
			// gbDetails
			// 
			this.gbDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbDetails.Controls.Add(this.label68);
			this.gbDetails.Controls.Add(this.label66);
			this.gbDetails.Controls.Add(this.label64);
			this.gbDetails.Controls.Add(this.label15);
			this.gbDetails.Controls.Add(this.label11);
			this.gbDetails.Controls.Add(this.label9);
			this.gbDetails.Controls.Add(this.label5);
			this.gbDetails.Controls.Add(this.label3);
			this.gbDetails.Controls.Add(this.label1);
			this.gbDetails.Controls.Add(this.label21);
			this.gbDetails.Controls.Add(this.label19);
			this.gbDetails.Controls.Add(this.label16);
			this.gbDetails.Controls.Add(this.label28);
			this.gbDetails.Controls.Add(this.label26);
			this.gbDetails.Controls.Add(this.label23);
			this.gbDetails.Controls.Add(this.label13);
			this.gbDetails.Controls.Add(this.label14);
			this.gbDetails.Controls.Add(this.label6);
			this.gbDetails.Controls.Add(this.label4);
			this.gbDetails.Controls.Add(this.label2);
			this.gbDetails.Controls.Add(this.label10);
			this.gbDetails.Controls.Add(this.label12);
			this.gbDetails.Controls.Add(this.label58);
			this.gbDetails.Controls.Add(this.label57);
			this.gbDetails.Controls.Add(this.label55);
			this.gbDetails.Controls.Add(this.label54);
			this.gbDetails.Controls.Add(this.label53);
			this.gbDetails.Controls.Add(this.dtbC4);
			this.gbDetails.Controls.Add(this.dtbC2);
			this.gbDetails.Controls.Add(this.label72);
			this.gbDetails.Controls.Add(this.label73);
			this.gbDetails.Controls.Add(this.dtbC5);
			this.gbDetails.Controls.Add(this.dtbC3);
			this.gbDetails.Controls.Add(this.dtbC1);
			this.gbDetails.Controls.Add(this.label137);
			this.gbDetails.Controls.Add(this.label56);
			this.gbDetails.Controls.Add(this.label70);
			this.gbDetails.Controls.Add(this.ztbTestfileName);
			this.gbDetails.Controls.Add(this.button1);
			this.gbDetails.Controls.Add(this.label50);
			this.gbDetails.Controls.Add(this.cbCodepage);
			this.gbDetails.Controls.Add(this.itbOfsX);
			this.gbDetails.Controls.Add(this.itbOfsY);
			this.gbDetails.Controls.Add(this.ztbPaper2);
			this.gbDetails.Controls.Add(this.ztbPaper3);
			this.gbDetails.Controls.Add(this.ztbPaper1);
			this.gbDetails.Controls.Add(this.itbDpiY);
			this.gbDetails.Controls.Add(this.itbDpiX);
			this.gbDetails.Controls.Add(this.label61);
			this.gbDetails.Controls.Add(this.label63);
			this.gbDetails.Controls.Add(this.label62);
			this.gbDetails.Controls.Add(this.label60);
			this.gbDetails.Controls.Add(this.btPrtTest);
			this.gbDetails.Controls.Add(this.ztbBeschreibung);
			this.gbDetails.Controls.Add(this.label59);
			this.gbDetails.Controls.Add(this.label17);
			this.gbDetails.Controls.Add(this.label22);
			this.gbDetails.Controls.Add(this.label20);
			this.gbDetails.Controls.Add(this.label45);
			this.gbDetails.Controls.Add(this.label44);
			this.gbDetails.Controls.Add(this.label18);
			this.gbDetails.Controls.Add(this.label42);
			this.gbDetails.Controls.Add(this.label40);
			this.gbDetails.Controls.Add(this.label27);
			this.gbDetails.Controls.Add(this.label25);
			this.gbDetails.Controls.Add(this.label24);
			this.gbDetails.Controls.Add(this.label37);
			this.gbDetails.Controls.Add(this.label36);
			this.gbDetails.Controls.Add(this.label35);
			this.gbDetails.Controls.Add(this.ztbName);
			this.gbDetails.Controls.Add(this.label30);
			this.gbDetails.Controls.Add(this.label29);
			this.gbDetails.Controls.Add(this.cbBaseCC);
			this.gbDetails.Controls.Add(this.ztbCust6);
			this.gbDetails.Controls.Add(this.ztbCust5);
			this.gbDetails.Controls.Add(this.ztbCust4);
			this.gbDetails.Controls.Add(this.ztbCust3);
			this.gbDetails.Controls.Add(this.ztbCust2);
			this.gbDetails.Controls.Add(this.ztbCust1);
			this.gbDetails.Controls.Add(this.ztbSlot3);
			this.gbDetails.Controls.Add(this.ztbSlot2);
			this.gbDetails.Controls.Add(this.ztbSlot1);
			this.gbDetails.Controls.Add(this.ztbFont5);
			this.gbDetails.Controls.Add(this.ztbFont4);
			this.gbDetails.Controls.Add(this.ztbFont2);
			this.gbDetails.Controls.Add(this.ztbFont3);
			this.gbDetails.Controls.Add(this.ztbFont1);
			this.gbDetails.Controls.Add(this.ztbEpilog);
			this.gbDetails.Controls.Add(this.ztbProlog);
			this.gbDetails.Controls.Add(this.ztbUnidir);
			this.gbDetails.Controls.Add(this.ztbBidir);
			this.gbDetails.Controls.Add(this.ztbDraftQ);
			this.gbDetails.Controls.Add(this.ztbLetterQ);
			this.gbDetails.Controls.Add(this.ztbUnderlineOff);
			this.gbDetails.Controls.Add(this.ztbUnderlineOn);
			this.gbDetails.Controls.Add(this.ztbItalicOff);
			this.gbDetails.Controls.Add(this.ztbItalicOn);
			this.gbDetails.Controls.Add(this.ztbBoldOff);
			this.gbDetails.Controls.Add(this.ztbBoldOn);
			this.gbDetails.Controls.Add(this.label69);
			this.gbDetails.Controls.Add(this.label67);
			this.gbDetails.Controls.Add(this.label65);
			this.gbDetails.Controls.Add(this.label46);
			this.gbDetails.Controls.Add(this.label43);
			this.gbDetails.Controls.Add(this.label41);
			this.gbDetails.Controls.Add(this.label39);
			this.gbDetails.Controls.Add(this.label38);
			this.gbDetails.Controls.Add(this.label34);
			this.gbDetails.Controls.Add(this.label33);
			this.gbDetails.Controls.Add(this.label32);
			this.gbDetails.Controls.Add(this.label31);
			this.gbDetails.Controls.Add(this.label52);
			this.gbDetails.Controls.Add(this.label51);
			this.gbDetails.Controls.Add(this.label49);
			this.gbDetails.Controls.Add(this.label48);
			this.gbDetails.Controls.Add(this.label47);
			this.gbDetails.Location = new System.Drawing.Point(0, 0);
			this.gbDetails.Name = "gbDetails";
			this.gbDetails.Size = new System.Drawing.Size(666, 623);
			this.gbDetails.TabIndex = 1;
			this.gbDetails.TabStop = false;
			// 
			// dtbC4
			// 
			this.dtbC4.BackColor = System.Drawing.Color.Beige;
			this.dtbC4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbC4.Location = new System.Drawing.Point(608, 216);
			this.dtbC4.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            65536});
			this.dtbC4.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147418112});
			this.dtbC4.Name = "dtbC4";
			this.dtbC4.Protected = true;
			this.dtbC4.ProtectedSperre = true;
			this.dtbC4.ReadOnly = true;
			this.dtbC4.Size = new System.Drawing.Size(42, 21);
			this.dtbC4.TabIndex = 130;
			this.dtbC4.TabStop = false;
			this.dtbC4.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147352576});
			// 
			// dtbC2
			// 
			this.dtbC2.BackColor = System.Drawing.Color.Beige;
			this.dtbC2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbC2.Location = new System.Drawing.Point(608, 192);
			this.dtbC2.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            65536});
			this.dtbC2.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147418112});
			this.dtbC2.Name = "dtbC2";
			this.dtbC2.Protected = true;
			this.dtbC2.ProtectedSperre = true;
			this.dtbC2.ReadOnly = true;
			this.dtbC2.Size = new System.Drawing.Size(42, 21);
			this.dtbC2.TabIndex = 128;
			this.dtbC2.TabStop = false;
			this.dtbC2.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147352576});
			// 
			// label72
			// 
			this.label72.Location = new System.Drawing.Point(592, 216);
			this.label72.Name = "label72";
			this.label72.Size = new System.Drawing.Size(19, 21);
			this.label72.TabIndex = 131;
			this.label72.Text = "f4";
			this.label72.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label73
			// 
			this.label73.Location = new System.Drawing.Point(592, 192);
			this.label73.Name = "label73";
			this.label73.Size = new System.Drawing.Size(19, 21);
			this.label73.TabIndex = 129;
			this.label73.Text = "f2";
			this.label73.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbC5
			// 
			this.dtbC5.BackColor = System.Drawing.Color.Beige;
			this.dtbC5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbC5.Location = new System.Drawing.Point(296, 240);
			this.dtbC5.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            65536});
			this.dtbC5.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147418112});
			this.dtbC5.Name = "dtbC5";
			this.dtbC5.Protected = true;
			this.dtbC5.ProtectedSperre = true;
			this.dtbC5.ReadOnly = true;
			this.dtbC5.Size = new System.Drawing.Size(42, 21);
			this.dtbC5.TabIndex = 126;
			this.dtbC5.TabStop = false;
			this.dtbC5.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147352576});
			// 
			// dtbC3
			// 
			this.dtbC3.BackColor = System.Drawing.Color.Beige;
			this.dtbC3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbC3.Location = new System.Drawing.Point(296, 216);
			this.dtbC3.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            65536});
			this.dtbC3.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147418112});
			this.dtbC3.Name = "dtbC3";
			this.dtbC3.Protected = true;
			this.dtbC3.ProtectedSperre = true;
			this.dtbC3.ReadOnly = true;
			this.dtbC3.Size = new System.Drawing.Size(42, 21);
			this.dtbC3.TabIndex = 124;
			this.dtbC3.TabStop = false;
			this.dtbC3.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147352576});
			// 
			// dtbC1
			// 
			this.dtbC1.BackColor = System.Drawing.Color.Beige;
			this.dtbC1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbC1.Location = new System.Drawing.Point(296, 192);
			this.dtbC1.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            65536});
			this.dtbC1.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147418112});
			this.dtbC1.Name = "dtbC1";
			this.dtbC1.Protected = true;
			this.dtbC1.ReadOnly = true;
			this.dtbC1.Size = new System.Drawing.Size(42, 21);
			this.dtbC1.TabIndex = 122;
			this.dtbC1.TabStop = false;
			this.dtbC1.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147352576});
			// 
			// label137
			// 
			this.label137.Location = new System.Drawing.Point(280, 240);
			this.label137.Name = "label137";
			this.label137.Size = new System.Drawing.Size(19, 21);
			this.label137.TabIndex = 127;
			this.label137.Text = "f5";
			this.label137.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label56
			// 
			this.label56.Location = new System.Drawing.Point(280, 216);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(19, 21);
			this.label56.TabIndex = 125;
			this.label56.Text = "f3";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label70
			// 
			this.label70.Location = new System.Drawing.Point(280, 192);
			this.label70.Name = "label70";
			this.label70.Size = new System.Drawing.Size(19, 21);
			this.label70.TabIndex = 123;
			this.label70.Text = "f1";
			this.label70.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ztbTestfileName
			// 
			this.ztbTestfileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ztbTestfileName.BackColor = System.Drawing.Color.Beige;
			this.ztbTestfileName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbTestfileName.Location = new System.Drawing.Point(136, 591);
			this.ztbTestfileName.Name = "ztbTestfileName";
			this.ztbTestfileName.Protected = true;
			this.ztbTestfileName.ReadOnly = true;
			this.ztbTestfileName.Size = new System.Drawing.Size(440, 21);
			this.ztbTestfileName.TabIndex = 115;
			this.ztbTestfileName.TabStop = false;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.button1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.button1.Location = new System.Drawing.Point(576, 591);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(32, 21);
			this.button1.TabIndex = 114;
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// label50
			// 
			this.label50.Location = new System.Drawing.Point(350, 40);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(72, 23);
			this.label50.TabIndex = 112;
			this.label50.Text = "Code-Seite";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbCodepage
			// 
			this.cbCodepage.BackColor = System.Drawing.Color.Beige;
			this.cbCodepage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCodepage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbCodepage.Items.AddRange(new object[] {
            "ISO 8859-1/ECMA94",
            "850 (DOS Multilingual)"});
			this.cbCodepage.Location = new System.Drawing.Point(432, 40);
			this.cbCodepage.Name = "cbCodepage";
			this.cbCodepage.Protected = true;
			this.cbCodepage.Size = new System.Drawing.Size(176, 23);
			this.cbCodepage.TabIndex = 111;
			this.cbCodepage.TabStop = false;
			this.cbCodepage.SelectedIndexChanged += new System.EventHandler(this.cbCodepage_SelectedIndexChanged);
			// 
			// itbOfsX
			// 
			this.itbOfsX.BackColor = System.Drawing.Color.Beige;
			this.itbOfsX.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbOfsX.Location = new System.Drawing.Point(136, 480);
			this.itbOfsX.MaxLength = 5;
			this.itbOfsX.MaxValue = 1000;
			this.itbOfsX.MinValue = -1000;
			this.itbOfsX.Name = "itbOfsX";
			this.itbOfsX.Protected = true;
			this.itbOfsX.ReadOnly = true;
			this.itbOfsX.Size = new System.Drawing.Size(64, 21);
			this.itbOfsX.TabIndex = 96;
			this.itbOfsX.TabStop = false;
			// 
			// itbOfsY
			// 
			this.itbOfsY.BackColor = System.Drawing.Color.Beige;
			this.itbOfsY.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbOfsY.Location = new System.Drawing.Point(136, 504);
			this.itbOfsY.MaxLength = 5;
			this.itbOfsY.MaxValue = 1000;
			this.itbOfsY.MinValue = -1000;
			this.itbOfsY.Name = "itbOfsY";
			this.itbOfsY.Protected = true;
			this.itbOfsY.ReadOnly = true;
			this.itbOfsY.Size = new System.Drawing.Size(64, 21);
			this.itbOfsY.TabIndex = 97;
			this.itbOfsY.TabStop = false;
			// 
			// ztbPaper2
			// 
			this.ztbPaper2.BackColor = System.Drawing.Color.Beige;
			this.ztbPaper2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbPaper2.Location = new System.Drawing.Point(136, 384);
			this.ztbPaper2.Name = "ztbPaper2";
			this.ztbPaper2.Protected = true;
			this.ztbPaper2.ReadOnly = true;
			this.ztbPaper2.Size = new System.Drawing.Size(472, 21);
			this.ztbPaper2.TabIndex = 106;
			this.ztbPaper2.TabStop = false;
			// 
			// ztbPaper3
			// 
			this.ztbPaper3.BackColor = System.Drawing.Color.Beige;
			this.ztbPaper3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbPaper3.Location = new System.Drawing.Point(136, 408);
			this.ztbPaper3.Name = "ztbPaper3";
			this.ztbPaper3.Protected = true;
			this.ztbPaper3.ReadOnly = true;
			this.ztbPaper3.Size = new System.Drawing.Size(472, 21);
			this.ztbPaper3.TabIndex = 109;
			this.ztbPaper3.TabStop = false;
			// 
			// ztbPaper1
			// 
			this.ztbPaper1.BackColor = System.Drawing.Color.Beige;
			this.ztbPaper1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbPaper1.Location = new System.Drawing.Point(136, 360);
			this.ztbPaper1.Name = "ztbPaper1";
			this.ztbPaper1.Protected = true;
			this.ztbPaper1.ReadOnly = true;
			this.ztbPaper1.Size = new System.Drawing.Size(472, 21);
			this.ztbPaper1.TabIndex = 103;
			this.ztbPaper1.TabStop = false;
			// 
			// label68
			// 
			this.label68.Location = new System.Drawing.Point(40, 408);
			this.label68.Name = "label68";
			this.label68.Size = new System.Drawing.Size(96, 21);
			this.label68.TabIndex = 108;
			this.label68.Text = " Papierformat 3";
			this.label68.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label69
			// 
			this.label69.Location = new System.Drawing.Point(14, 408);
			this.label69.Name = "label69";
			this.label69.Size = new System.Drawing.Size(31, 21);
			this.label69.TabIndex = 110;
			this.label69.Text = "[P3]";
			this.label69.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label66
			// 
			this.label66.Location = new System.Drawing.Point(40, 384);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(96, 21);
			this.label66.TabIndex = 105;
			this.label66.Text = " Papierformat 2";
			this.label66.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label67
			// 
			this.label67.Location = new System.Drawing.Point(14, 384);
			this.label67.Name = "label67";
			this.label67.Size = new System.Drawing.Size(31, 21);
			this.label67.TabIndex = 107;
			this.label67.Text = "[P2]";
			this.label67.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label64
			// 
			this.label64.Location = new System.Drawing.Point(40, 360);
			this.label64.Name = "label64";
			this.label64.Size = new System.Drawing.Size(96, 21);
			this.label64.TabIndex = 102;
			this.label64.Text = " Papierformat 1";
			this.label64.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label65
			// 
			this.label65.Location = new System.Drawing.Point(14, 360);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(31, 21);
			this.label65.TabIndex = 104;
			this.label65.Text = "[P1]";
			this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itbDpiY
			// 
			this.itbDpiY.BackColor = System.Drawing.Color.Beige;
			this.itbDpiY.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbDpiY.Location = new System.Drawing.Point(408, 504);
			this.itbDpiY.MaxLength = 4;
			this.itbDpiY.MaxValue = 1200;
			this.itbDpiY.MinValue = 0;
			this.itbDpiY.Name = "itbDpiY";
			this.itbDpiY.Protected = true;
			this.itbDpiY.ReadOnly = true;
			this.itbDpiY.Size = new System.Drawing.Size(40, 21);
			this.itbDpiY.TabIndex = 101;
			this.itbDpiY.TabStop = false;
			this.toolTip.SetToolTip(this.itbDpiY, "Wenn der Wert \"0\" ist, gilt die Auflösung des Druckertreibers.");
			// 
			// itbDpiX
			// 
			this.itbDpiX.BackColor = System.Drawing.Color.Beige;
			this.itbDpiX.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itbDpiX.Location = new System.Drawing.Point(408, 480);
			this.itbDpiX.MaxLength = 4;
			this.itbDpiX.MaxValue = 1200;
			this.itbDpiX.MinValue = 0;
			this.itbDpiX.Name = "itbDpiX";
			this.itbDpiX.Protected = true;
			this.itbDpiX.ReadOnly = true;
			this.itbDpiX.Size = new System.Drawing.Size(40, 21);
			this.itbDpiX.TabIndex = 100;
			this.itbDpiX.TabStop = false;
			this.toolTip.SetToolTip(this.itbDpiX, "Wenn der Wert \"0\" ist, gilt die Auflösung des Druckertreibers.");
			// 
			// label61
			// 
			this.label61.Location = new System.Drawing.Point(304, 504);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(104, 21);
			this.label61.TabIndex = 99;
			this.label61.Text = "Auflösung Y [dpi]";
			this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label63
			// 
			this.label63.Location = new System.Drawing.Point(304, 480);
			this.label63.Name = "label63";
			this.label63.Size = new System.Drawing.Size(104, 21);
			this.label63.TabIndex = 98;
			this.label63.Text = "Auflösung X [dpi]";
			this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label62
			// 
			this.label62.Location = new System.Drawing.Point(14, 504);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(120, 21);
			this.label62.TabIndex = 95;
			this.label62.Text = "Offset Y [Druckeinh.]";
			this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label60
			// 
			this.label60.Location = new System.Drawing.Point(14, 480);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(120, 21);
			this.label60.TabIndex = 91;
			this.label60.Text = "Offset X [Druckeinh.]";
			this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btPrtTest
			// 
			this.btPrtTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btPrtTest.BackColor = System.Drawing.Color.LightBlue;
			this.btPrtTest.Enabled = false;
			this.btPrtTest.Location = new System.Drawing.Point(16, 591);
			this.btPrtTest.Name = "btPrtTest";
			this.btPrtTest.Size = new System.Drawing.Size(112, 21);
			this.btPrtTest.TabIndex = 90;
			this.btPrtTest.Text = "Druckertest";
			this.btPrtTest.UseVisualStyleBackColor = false;
			this.btPrtTest.Click += new System.EventHandler(this.button1_Click);
			// 
			// ztbBeschreibung
			// 
			this.ztbBeschreibung.AcceptsReturn = true;
			this.ztbBeschreibung.AcceptsTab = true;
			this.ztbBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.ztbBeschreibung.BackColor = System.Drawing.Color.Beige;
			this.ztbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBeschreibung.Location = new System.Drawing.Point(136, 535);
			this.ztbBeschreibung.MaxLength = 65000;
			this.ztbBeschreibung.Multiline = true;
			this.ztbBeschreibung.Name = "ztbBeschreibung";
			this.ztbBeschreibung.Protected = true;
			this.ztbBeschreibung.ReadOnly = true;
			this.ztbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.ztbBeschreibung.Size = new System.Drawing.Size(472, 53);
			this.ztbBeschreibung.TabForwardHandling = false;
			this.ztbBeschreibung.TabIndex = 89;
			this.ztbBeschreibung.TabStop = false;
			// 
			// label59
			// 
			this.label59.Location = new System.Drawing.Point(14, 528);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(88, 21);
			this.label59.TabIndex = 88;
			this.label59.Text = "Beschreibung";
			this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(376, 192);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(72, 21);
			this.label17.TabIndex = 34;
			this.label17.Text = " Schriftart 2";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(376, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 21);
			this.label6.TabIndex = 10;
			this.label6.Text = " Unterstreichen  AUS";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(376, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 21);
			this.label4.TabIndex = 6;
			this.label4.Text = " Kursivdruck  AUS";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(40, 192);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 21);
			this.label15.TabIndex = 24;
			this.label15.Text = " Schriftart 1";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(40, 168);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(128, 21);
			this.label11.TabIndex = 20;
			this.label11.Text = " Bidirektionaler Druck";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(40, 144);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 21);
			this.label9.TabIndex = 16;
			this.label9.Text = " Briefqualität";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(40, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 21);
			this.label5.TabIndex = 8;
			this.label5.Text = " Unterstreichen  EIN";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(40, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = " Kursivdruck  EIN";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label58
			// 
			this.label58.Location = new System.Drawing.Point(350, 168);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(33, 21);
			this.label58.TabIndex = 87;
			this.label58.Text = "[UD]";
			this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label57
			// 
			this.label57.Location = new System.Drawing.Point(350, 144);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(33, 21);
			this.label57.TabIndex = 86;
			this.label57.Text = "[EQ]";
			this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label55
			// 
			this.label55.Location = new System.Drawing.Point(350, 120);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(35, 21);
			this.label55.TabIndex = 84;
			this.label55.Text = "[U0]";
			this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label54
			// 
			this.label54.Location = new System.Drawing.Point(350, 96);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(35, 21);
			this.label54.TabIndex = 83;
			this.label54.Text = "[K0]";
			this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label53
			// 
			this.label53.Location = new System.Drawing.Point(350, 72);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(35, 21);
			this.label53.TabIndex = 82;
			this.label53.Text = "[F0]";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(40, 264);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(64, 21);
			this.label21.TabIndex = 35;
			this.label21.Text = " Einzug 2";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(376, 264);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(64, 21);
			this.label22.TabIndex = 37;
			this.label22.Text = " Einzug 3";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(376, 240);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(64, 21);
			this.label20.TabIndex = 33;
			this.label20.Text = " Einzug 1";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label46
			// 
			this.label46.Location = new System.Drawing.Point(14, 264);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(31, 21);
			this.label46.TabIndex = 75;
			this.label46.Text = "[E2]";
			this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(350, 264);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(32, 21);
			this.label45.TabIndex = 74;
			this.label45.Text = "[E3]";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(350, 240);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(32, 21);
			this.label44.TabIndex = 73;
			this.label44.Text = "[E1]";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(376, 216);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(72, 21);
			this.label18.TabIndex = 29;
			this.label18.Text = " Schriftart 4";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(40, 240);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(72, 21);
			this.label19.TabIndex = 31;
			this.label19.Text = " Schriftart 5";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(40, 216);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(72, 21);
			this.label16.TabIndex = 27;
			this.label16.Text = " Schriftart 3";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(14, 240);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(31, 21);
			this.label43.TabIndex = 72;
			this.label43.Text = "[S5]";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(350, 216);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(32, 21);
			this.label42.TabIndex = 71;
			this.label42.Text = "[S4]";
			this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label41
			// 
			this.label41.Location = new System.Drawing.Point(14, 216);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(31, 21);
			this.label41.TabIndex = 70;
			this.label41.Text = "[S3]";
			this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(350, 192);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(32, 21);
			this.label40.TabIndex = 69;
			this.label40.Text = "[S2]";
			this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(14, 192);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(31, 21);
			this.label39.TabIndex = 68;
			this.label39.Text = "[S1]";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(40, 336);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(72, 21);
			this.label28.TabIndex = 47;
			this.label28.Text = " Benutzer 5";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(40, 312);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(72, 21);
			this.label26.TabIndex = 43;
			this.label26.Text = " Benutzer 3";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(40, 288);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(72, 21);
			this.label23.TabIndex = 39;
			this.label23.Text = " Benutzer 1";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(376, 336);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(72, 21);
			this.label27.TabIndex = 49;
			this.label27.Text = " Benutzer 6";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(376, 312);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(72, 21);
			this.label25.TabIndex = 45;
			this.label25.Text = " Benutzer 4";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(376, 288);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(72, 21);
			this.label24.TabIndex = 41;
			this.label24.Text = " Benutzer 2";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(14, 336);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(31, 21);
			this.label38.TabIndex = 67;
			this.label38.Text = "[B5]";
			this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(350, 336);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(32, 21);
			this.label37.TabIndex = 66;
			this.label37.Text = "[B6]";
			this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(350, 312);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(32, 21);
			this.label36.TabIndex = 65;
			this.label36.Text = "[B4]";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(350, 288);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(32, 21);
			this.label35.TabIndex = 64;
			this.label35.Text = "[B2]";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(14, 312);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(31, 21);
			this.label34.TabIndex = 63;
			this.label34.Text = "[B3]";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(14, 288);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(31, 21);
			this.label33.TabIndex = 62;
			this.label33.Text = "[B1]";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(40, 432);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 21);
			this.label13.TabIndex = 51;
			this.label13.Text = " Prolog";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(14, 432);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(31, 21);
			this.label32.TabIndex = 61;
			this.label32.Text = "[PR]";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(40, 456);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 21);
			this.label14.TabIndex = 53;
			this.label14.Text = " Epilog";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(14, 456);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(31, 21);
			this.label31.TabIndex = 60;
			this.label31.Text = "[EP]";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ztbName
			// 
			this.ztbName.BackColor = System.Drawing.Color.Beige;
			this.ztbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbName.Location = new System.Drawing.Point(176, 16);
			this.ztbName.Name = "ztbName";
			this.ztbName.Protected = true;
			this.ztbName.ReadOnly = true;
			this.ztbName.Size = new System.Drawing.Size(431, 21);
			this.ztbName.TabIndex = 59;
			this.ztbName.TabStop = false;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(14, 16);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(120, 21);
			this.label30.TabIndex = 58;
			this.label30.Text = "Druckerbezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(14, 40);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(128, 23);
			this.label29.TabIndex = 57;
			this.label29.Text = "Befehlssprache";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBaseCC
			// 
			this.cbBaseCC.BackColor = System.Drawing.Color.Beige;
			this.cbBaseCC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBaseCC.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbBaseCC.Items.AddRange(new object[] {
            "DPL24C PLUS",
            "EPSON FX/LX",
            "ESC/P2",
            "PCL III"});
			this.cbBaseCC.Location = new System.Drawing.Point(176, 40);
			this.cbBaseCC.Name = "cbBaseCC";
			this.cbBaseCC.Protected = true;
			this.cbBaseCC.Size = new System.Drawing.Size(112, 23);
			this.cbBaseCC.TabIndex = 56;
			this.cbBaseCC.TabStop = false;
			this.cbBaseCC.SelectedIndexChanged += new System.EventHandler(this.cbBaseCC_SelectedIndexChanged);
			// 
			// ztbCust6
			// 
			this.ztbCust6.BackColor = System.Drawing.Color.Beige;
			this.ztbCust6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbCust6.Location = new System.Drawing.Point(448, 336);
			this.ztbCust6.Name = "ztbCust6";
			this.ztbCust6.Protected = true;
			this.ztbCust6.ReadOnly = true;
			this.ztbCust6.Size = new System.Drawing.Size(160, 21);
			this.ztbCust6.TabIndex = 50;
			this.ztbCust6.TabStop = false;
			// 
			// ztbCust5
			// 
			this.ztbCust5.BackColor = System.Drawing.Color.Beige;
			this.ztbCust5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbCust5.Location = new System.Drawing.Point(136, 336);
			this.ztbCust5.Name = "ztbCust5";
			this.ztbCust5.Protected = true;
			this.ztbCust5.ReadOnly = true;
			this.ztbCust5.Size = new System.Drawing.Size(136, 21);
			this.ztbCust5.TabIndex = 48;
			this.ztbCust5.TabStop = false;
			// 
			// ztbCust4
			// 
			this.ztbCust4.BackColor = System.Drawing.Color.Beige;
			this.ztbCust4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbCust4.Location = new System.Drawing.Point(448, 312);
			this.ztbCust4.Name = "ztbCust4";
			this.ztbCust4.Protected = true;
			this.ztbCust4.ReadOnly = true;
			this.ztbCust4.Size = new System.Drawing.Size(160, 21);
			this.ztbCust4.TabIndex = 46;
			this.ztbCust4.TabStop = false;
			// 
			// ztbCust3
			// 
			this.ztbCust3.BackColor = System.Drawing.Color.Beige;
			this.ztbCust3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbCust3.Location = new System.Drawing.Point(136, 312);
			this.ztbCust3.Name = "ztbCust3";
			this.ztbCust3.Protected = true;
			this.ztbCust3.ReadOnly = true;
			this.ztbCust3.Size = new System.Drawing.Size(136, 21);
			this.ztbCust3.TabIndex = 44;
			this.ztbCust3.TabStop = false;
			// 
			// ztbCust2
			// 
			this.ztbCust2.BackColor = System.Drawing.Color.Beige;
			this.ztbCust2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbCust2.Location = new System.Drawing.Point(448, 288);
			this.ztbCust2.Name = "ztbCust2";
			this.ztbCust2.Protected = true;
			this.ztbCust2.ReadOnly = true;
			this.ztbCust2.Size = new System.Drawing.Size(160, 21);
			this.ztbCust2.TabIndex = 42;
			this.ztbCust2.TabStop = false;
			// 
			// ztbCust1
			// 
			this.ztbCust1.BackColor = System.Drawing.Color.Beige;
			this.ztbCust1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbCust1.Location = new System.Drawing.Point(136, 288);
			this.ztbCust1.Name = "ztbCust1";
			this.ztbCust1.Protected = true;
			this.ztbCust1.ReadOnly = true;
			this.ztbCust1.Size = new System.Drawing.Size(136, 21);
			this.ztbCust1.TabIndex = 40;
			this.ztbCust1.TabStop = false;
			// 
			// ztbSlot3
			// 
			this.ztbSlot3.BackColor = System.Drawing.Color.Beige;
			this.ztbSlot3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbSlot3.Location = new System.Drawing.Point(448, 264);
			this.ztbSlot3.Name = "ztbSlot3";
			this.ztbSlot3.Protected = true;
			this.ztbSlot3.ReadOnly = true;
			this.ztbSlot3.Size = new System.Drawing.Size(160, 21);
			this.ztbSlot3.TabIndex = 38;
			this.ztbSlot3.TabStop = false;
			// 
			// ztbSlot2
			// 
			this.ztbSlot2.BackColor = System.Drawing.Color.Beige;
			this.ztbSlot2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbSlot2.Location = new System.Drawing.Point(136, 264);
			this.ztbSlot2.Name = "ztbSlot2";
			this.ztbSlot2.Protected = true;
			this.ztbSlot2.ReadOnly = true;
			this.ztbSlot2.Size = new System.Drawing.Size(136, 21);
			this.ztbSlot2.TabIndex = 36;
			this.ztbSlot2.TabStop = false;
			// 
			// ztbSlot1
			// 
			this.ztbSlot1.BackColor = System.Drawing.Color.Beige;
			this.ztbSlot1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbSlot1.Location = new System.Drawing.Point(448, 240);
			this.ztbSlot1.Name = "ztbSlot1";
			this.ztbSlot1.Protected = true;
			this.ztbSlot1.ReadOnly = true;
			this.ztbSlot1.Size = new System.Drawing.Size(160, 21);
			this.ztbSlot1.TabIndex = 34;
			this.ztbSlot1.TabStop = false;
			// 
			// ztbFont5
			// 
			this.ztbFont5.BackColor = System.Drawing.Color.Beige;
			this.ztbFont5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbFont5.Location = new System.Drawing.Point(136, 240);
			this.ztbFont5.Name = "ztbFont5";
			this.ztbFont5.Protected = true;
			this.ztbFont5.ReadOnly = true;
			this.ztbFont5.Size = new System.Drawing.Size(136, 21);
			this.ztbFont5.TabIndex = 32;
			this.ztbFont5.TabStop = false;
			// 
			// ztbFont4
			// 
			this.ztbFont4.BackColor = System.Drawing.Color.Beige;
			this.ztbFont4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbFont4.Location = new System.Drawing.Point(448, 216);
			this.ztbFont4.Name = "ztbFont4";
			this.ztbFont4.Protected = true;
			this.ztbFont4.ReadOnly = true;
			this.ztbFont4.Size = new System.Drawing.Size(136, 21);
			this.ztbFont4.TabIndex = 30;
			this.ztbFont4.TabStop = false;
			// 
			// ztbFont2
			// 
			this.ztbFont2.BackColor = System.Drawing.Color.Beige;
			this.ztbFont2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbFont2.Location = new System.Drawing.Point(448, 192);
			this.ztbFont2.Name = "ztbFont2";
			this.ztbFont2.Protected = true;
			this.ztbFont2.ReadOnly = true;
			this.ztbFont2.Size = new System.Drawing.Size(136, 21);
			this.ztbFont2.TabIndex = 26;
			this.ztbFont2.TabStop = false;
			// 
			// ztbFont3
			// 
			this.ztbFont3.BackColor = System.Drawing.Color.Beige;
			this.ztbFont3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbFont3.Location = new System.Drawing.Point(136, 216);
			this.ztbFont3.Name = "ztbFont3";
			this.ztbFont3.Protected = true;
			this.ztbFont3.ReadOnly = true;
			this.ztbFont3.Size = new System.Drawing.Size(136, 21);
			this.ztbFont3.TabIndex = 28;
			this.ztbFont3.TabStop = false;
			// 
			// ztbFont1
			// 
			this.ztbFont1.BackColor = System.Drawing.Color.Beige;
			this.ztbFont1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbFont1.Location = new System.Drawing.Point(136, 192);
			this.ztbFont1.Name = "ztbFont1";
			this.ztbFont1.Protected = true;
			this.ztbFont1.ReadOnly = true;
			this.ztbFont1.Size = new System.Drawing.Size(136, 21);
			this.ztbFont1.TabIndex = 25;
			this.ztbFont1.TabStop = false;
			// 
			// ztbEpilog
			// 
			this.ztbEpilog.BackColor = System.Drawing.Color.Beige;
			this.ztbEpilog.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbEpilog.Location = new System.Drawing.Point(136, 456);
			this.ztbEpilog.Name = "ztbEpilog";
			this.ztbEpilog.Protected = true;
			this.ztbEpilog.ReadOnly = true;
			this.ztbEpilog.Size = new System.Drawing.Size(472, 21);
			this.ztbEpilog.TabIndex = 54;
			this.ztbEpilog.TabStop = false;
			this.toolTip.SetToolTip(this.ztbEpilog, "Wird nach einem Druckauftrag gesendet.");
			// 
			// ztbProlog
			// 
			this.ztbProlog.BackColor = System.Drawing.Color.Beige;
			this.ztbProlog.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbProlog.Location = new System.Drawing.Point(136, 432);
			this.ztbProlog.Name = "ztbProlog";
			this.ztbProlog.Protected = true;
			this.ztbProlog.ReadOnly = true;
			this.ztbProlog.Size = new System.Drawing.Size(472, 21);
			this.ztbProlog.TabIndex = 52;
			this.ztbProlog.TabStop = false;
			this.toolTip.SetToolTip(this.ztbProlog, "Wird vor einem Druckauftrag gesendet.");
			// 
			// ztbUnidir
			// 
			this.ztbUnidir.BackColor = System.Drawing.Color.Beige;
			this.ztbUnidir.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbUnidir.Location = new System.Drawing.Point(512, 168);
			this.ztbUnidir.Name = "ztbUnidir";
			this.ztbUnidir.Protected = true;
			this.ztbUnidir.ReadOnly = true;
			this.ztbUnidir.Size = new System.Drawing.Size(96, 21);
			this.ztbUnidir.TabIndex = 23;
			this.ztbUnidir.TabStop = false;
			// 
			// ztbBidir
			// 
			this.ztbBidir.BackColor = System.Drawing.Color.Beige;
			this.ztbBidir.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBidir.Location = new System.Drawing.Point(176, 168);
			this.ztbBidir.Name = "ztbBidir";
			this.ztbBidir.Protected = true;
			this.ztbBidir.ReadOnly = true;
			this.ztbBidir.Size = new System.Drawing.Size(96, 21);
			this.ztbBidir.TabIndex = 21;
			this.ztbBidir.TabStop = false;
			// 
			// ztbDraftQ
			// 
			this.ztbDraftQ.BackColor = System.Drawing.Color.Beige;
			this.ztbDraftQ.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbDraftQ.Location = new System.Drawing.Point(512, 144);
			this.ztbDraftQ.Name = "ztbDraftQ";
			this.ztbDraftQ.Protected = true;
			this.ztbDraftQ.ReadOnly = true;
			this.ztbDraftQ.Size = new System.Drawing.Size(96, 21);
			this.ztbDraftQ.TabIndex = 19;
			this.ztbDraftQ.TabStop = false;
			// 
			// ztbLetterQ
			// 
			this.ztbLetterQ.BackColor = System.Drawing.Color.Beige;
			this.ztbLetterQ.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbLetterQ.Location = new System.Drawing.Point(176, 144);
			this.ztbLetterQ.Name = "ztbLetterQ";
			this.ztbLetterQ.Protected = true;
			this.ztbLetterQ.ReadOnly = true;
			this.ztbLetterQ.Size = new System.Drawing.Size(96, 21);
			this.ztbLetterQ.TabIndex = 17;
			this.ztbLetterQ.TabStop = false;
			// 
			// ztbUnderlineOff
			// 
			this.ztbUnderlineOff.BackColor = System.Drawing.Color.Beige;
			this.ztbUnderlineOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbUnderlineOff.Location = new System.Drawing.Point(512, 120);
			this.ztbUnderlineOff.Name = "ztbUnderlineOff";
			this.ztbUnderlineOff.Protected = true;
			this.ztbUnderlineOff.ReadOnly = true;
			this.ztbUnderlineOff.Size = new System.Drawing.Size(96, 21);
			this.ztbUnderlineOff.TabIndex = 11;
			this.ztbUnderlineOff.TabStop = false;
			// 
			// ztbUnderlineOn
			// 
			this.ztbUnderlineOn.BackColor = System.Drawing.Color.Beige;
			this.ztbUnderlineOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbUnderlineOn.Location = new System.Drawing.Point(176, 120);
			this.ztbUnderlineOn.Name = "ztbUnderlineOn";
			this.ztbUnderlineOn.Protected = true;
			this.ztbUnderlineOn.ReadOnly = true;
			this.ztbUnderlineOn.Size = new System.Drawing.Size(96, 21);
			this.ztbUnderlineOn.TabIndex = 9;
			this.ztbUnderlineOn.TabStop = false;
			// 
			// ztbItalicOff
			// 
			this.ztbItalicOff.BackColor = System.Drawing.Color.Beige;
			this.ztbItalicOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbItalicOff.Location = new System.Drawing.Point(512, 96);
			this.ztbItalicOff.Name = "ztbItalicOff";
			this.ztbItalicOff.Protected = true;
			this.ztbItalicOff.ReadOnly = true;
			this.ztbItalicOff.Size = new System.Drawing.Size(96, 21);
			this.ztbItalicOff.TabIndex = 7;
			this.ztbItalicOff.TabStop = false;
			// 
			// ztbItalicOn
			// 
			this.ztbItalicOn.BackColor = System.Drawing.Color.Beige;
			this.ztbItalicOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbItalicOn.Location = new System.Drawing.Point(176, 96);
			this.ztbItalicOn.Name = "ztbItalicOn";
			this.ztbItalicOn.Protected = true;
			this.ztbItalicOn.ReadOnly = true;
			this.ztbItalicOn.Size = new System.Drawing.Size(96, 21);
			this.ztbItalicOn.TabIndex = 5;
			this.ztbItalicOn.TabStop = false;
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(14, 168);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(31, 21);
			this.label52.TabIndex = 81;
			this.label52.Text = "[BD]";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(14, 144);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(31, 21);
			this.label51.TabIndex = 80;
			this.label51.Text = "[BQ]";
			this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(14, 120);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(31, 21);
			this.label49.TabIndex = 78;
			this.label49.Text = "[U1]";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label48
			// 
			this.label48.Location = new System.Drawing.Point(14, 96);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(31, 21);
			this.label48.TabIndex = 77;
			this.label48.Text = "[K1]";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label47
			// 
			this.label47.Location = new System.Drawing.Point(14, 72);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(31, 21);
			this.label47.TabIndex = 76;
			this.label47.Text = "[F1]";
			this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(376, 144);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 21);
			this.label10.TabIndex = 18;
			this.label10.Text = " Entwurfsqualität";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(376, 168);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(136, 21);
			this.label12.TabIndex = 22;
			this.label12.Text = " Unidirektionaler Druck";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.ControlGuid = new System.Guid("1dbe521c-07e2-4b07-9a0a-72f03ccfaa91");
			this.tabControl1.Controls.Add(this.tpCC);
			this.tabControl1.Controls.Add(this.tpPrtAssign);
			this.tabControl1.Location = new System.Drawing.Point(308, 50);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(674, 651);
			this.tabControl1.TabIndex = 55;
			// 
			// tpCC
			// 
			this.tpCC.Controls.Add(this.gbDetails);
			this.tpCC.Location = new System.Drawing.Point(4, 24);
			this.tpCC.Name = "tpCC";
			this.tpCC.Size = new System.Drawing.Size(666, 623);
			this.tpCC.TabIndex = 0;
			this.tpCC.Text = "Steuercodes";
			// 
			// tpPrtAssign
			// 
			this.tpPrtAssign.Controls.Add(this.groupBox1);
			this.tpPrtAssign.Location = new System.Drawing.Point(4, 24);
			this.tpPrtAssign.Name = "tpPrtAssign";
			this.tpPrtAssign.Size = new System.Drawing.Size(666, 623);
			this.tpPrtAssign.TabIndex = 1;
			this.tpPrtAssign.Text = "Druckerzuordnung";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.zbAlleDrucker);
			this.groupBox1.Controls.Add(this.zbKeineDrucker);
			this.groupBox1.Controls.Add(this.zbPlusDrucker);
			this.groupBox1.Controls.Add(this.zbMinusDrucker);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.zlvAsgPrinter);
			this.groupBox1.Controls.Add(this.zlvAvlPrinter);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(666, 623);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// zbAlleDrucker
			// 
			this.zbAlleDrucker.Image = ((System.Drawing.Image)(resources.GetObject("zbAlleDrucker.Image")));
			this.zbAlleDrucker.Location = new System.Drawing.Point(278, 296);
			this.zbAlleDrucker.Name = "zbAlleDrucker";
			this.zbAlleDrucker.Size = new System.Drawing.Size(28, 64);
			this.zbAlleDrucker.TabIndex = 121;
			this.zbAlleDrucker.Click += new System.EventHandler(this.zbAlleDrucker_Click);
			// 
			// zbKeineDrucker
			// 
			this.zbKeineDrucker.Image = ((System.Drawing.Image)(resources.GetObject("zbKeineDrucker.Image")));
			this.zbKeineDrucker.Location = new System.Drawing.Point(278, 88);
			this.zbKeineDrucker.Name = "zbKeineDrucker";
			this.zbKeineDrucker.Size = new System.Drawing.Size(28, 64);
			this.zbKeineDrucker.TabIndex = 120;
			this.zbKeineDrucker.Click += new System.EventHandler(this.zbKeineDrucker_Click);
			// 
			// zbPlusDrucker
			// 
			this.zbPlusDrucker.Image = ((System.Drawing.Image)(resources.GetObject("zbPlusDrucker.Image")));
			this.zbPlusDrucker.Location = new System.Drawing.Point(278, 232);
			this.zbPlusDrucker.Name = "zbPlusDrucker";
			this.zbPlusDrucker.Size = new System.Drawing.Size(28, 56);
			this.zbPlusDrucker.TabIndex = 119;
			this.zbPlusDrucker.Click += new System.EventHandler(this.zbPlusDrucker_Click);
			// 
			// zbMinusDrucker
			// 
			this.zbMinusDrucker.Image = ((System.Drawing.Image)(resources.GetObject("zbMinusDrucker.Image")));
			this.zbMinusDrucker.Location = new System.Drawing.Point(278, 160);
			this.zbMinusDrucker.Name = "zbMinusDrucker";
			this.zbMinusDrucker.Size = new System.Drawing.Size(28, 64);
			this.zbMinusDrucker.TabIndex = 118;
			this.zbMinusDrucker.Click += new System.EventHandler(this.zbMinusDrucker_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(312, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(120, 21);
			this.label8.TabIndex = 116;
			this.label8.Text = "zugeordnete Drucker";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 21);
			this.label7.TabIndex = 115;
			this.label7.Text = "verfügbare Drucker";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zlvAsgPrinter
			// 
			this.zlvAsgPrinter.AllowColumnReorder = true;
			this.zlvAsgPrinter.BackColor = System.Drawing.Color.Beige;
			this.zlvAsgPrinter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPrinter2});
			this.zlvAsgPrinter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvAsgPrinter.FullRowSelect = true;
			this.zlvAsgPrinter.GridLines = true;
			this.zlvAsgPrinter.HideSelection = false;
			this.zlvAsgPrinter.Location = new System.Drawing.Point(312, 48);
			this.zlvAsgPrinter.Name = "zlvAsgPrinter";
			this.zlvAsgPrinter.Protected = true;
			this.zlvAsgPrinter.Size = new System.Drawing.Size(264, 352);
			this.zlvAsgPrinter.TabIndex = 114;
			this.zlvAsgPrinter.UseCompatibleStateImageBehavior = false;
			this.zlvAsgPrinter.View = System.Windows.Forms.View.Details;
			this.zlvAsgPrinter.ItemActivate += new System.EventHandler(this.zlvAsgPrinter_ItemActivate);
			// 
			// chPrinter2
			// 
			this.chPrinter2.Text = "Drucker";
			this.chPrinter2.Width = 260;
			// 
			// zlvAvlPrinter
			// 
			this.zlvAvlPrinter.AllowColumnReorder = true;
			this.zlvAvlPrinter.BackColor = System.Drawing.Color.Beige;
			this.zlvAvlPrinter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPrinter1});
			this.zlvAvlPrinter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlvAvlPrinter.FullRowSelect = true;
			this.zlvAvlPrinter.GridLines = true;
			this.zlvAvlPrinter.HideSelection = false;
			this.zlvAvlPrinter.Location = new System.Drawing.Point(8, 48);
			this.zlvAvlPrinter.Name = "zlvAvlPrinter";
			this.zlvAvlPrinter.Protected = true;
			this.zlvAvlPrinter.Size = new System.Drawing.Size(264, 352);
			this.zlvAvlPrinter.TabIndex = 113;
			this.zlvAvlPrinter.UseCompatibleStateImageBehavior = false;
			this.zlvAvlPrinter.View = System.Windows.Forms.View.Details;
			this.zlvAvlPrinter.ItemActivate += new System.EventHandler(this.zlvAvlPrinter_ItemActivate);
			// 
			// chPrinter1
			// 
			this.chPrinter1.Text = "Drucker";
			this.chPrinter1.Width = 260;
			// 
			// ccSuchPanel1
			// 
			this.ccSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.ccSuchPanel1.AutomatischeSuche = true;
			this.ccSuchPanel1.Location = new System.Drawing.Point(0, 50);
			this.ccSuchPanel1.Name = "ccSuchPanel1";
			this.ccSuchPanel1.ProtectedSperre = true;
			this.ccSuchPanel1.Size = new System.Drawing.Size(304, 657);
			this.ccSuchPanel1.SucheBeimStart = true;
			this.ccSuchPanel1.TabIndex = 0;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// SteuercodesSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(984, 704);
			this.Controls.Add(this.ccSuchPanel1);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(912, 700);
			this.Name = "SteuercodesSetup";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Nadeldruckerverwaltung";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.ccSuchPanel1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.gbDetails.ResumeLayout(false);
			this.gbDetails.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tpCC.ResumeLayout(false);
			this.tpPrtAssign.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
