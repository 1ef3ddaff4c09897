/*
 * Shows a three-tab dialog for editing the print setup of one report held in a
 * ReportDocumentHolder: paper, margins and orientation; printer, duplex, copies and file output;
 * and the F9 action plus a quick-print flag. The constructor loads a working PRINTER_PARAMS2 and
 * PrinterSettings pair (pp_curr, ps_curr) from the holder. Control events keep that pair in step
 * with the controls. ApplyData copies the controls into both objects. OK publishes the pair to the
 * holder and to Printers2. Save, Delete and the quick-print check box read and write DruckerParam
 * rows for the current user and form, all filtered by the parameter-name fragment built once in
 * the constructor.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using WindowsControlLibrary.Globalization;
using System.Diagnostics;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
namespace FormularModul {
	public class FormularEinrichtung2 : WindowsControlLibrary.Base.ZephirBaseDialog {
		/// <summary>
		/// The _public pair is exposed through the properties and is set only when OK succeeds; the
		/// _curr pair is what the dialog edits.
		/// </summary>
		private PrinterSettings		ps_public, ps_curr;
		private PRINTER_PARAMS2	pp_public, pp_curr;
		private	ReportDocumentHolder	rdh;
		private string paramName;
		private string sql2;
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// F9 action index as loaded, so btOK_Click writes the user setting only when the selection
		/// differs from it.
		/// </summary>
		private int idxF9;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox comboPaperSize;
		private WindowsControlLibrary.BaseControls.ZephirComboBox comboPaperSource;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton rbHochfmt;
		private System.Windows.Forms.RadioButton rbQuerfmt;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbLinks;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbOben;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbRechts;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbUnten;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label lbDruckerName;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label7;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbPrinters;
		private WindowsControlLibrary.BaseControls.ZephirComboBox zcbDuplex;
		private System.Windows.Forms.Label label8;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbKopien;
		private System.Windows.Forms.Label label9;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox ckbAusgabeDatei;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox ckbSortieren;
		private System.Windows.Forms.Button btEinstellungen;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cbF9Key;
		private System.Windows.Forms.GroupBox gbCustomFormat;
		private System.Windows.Forms.Label labelCustomFormat;
		internal System.Windows.Forms.CheckBox ckbCustomFormat;
		private System.Windows.Forms.GroupBox groupBox5;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox ckbQuick;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.Label lbDruckerNOTvalid;
		private System.Windows.Forms.Label label11;



		public FormularEinrichtung2(ReportDocumentHolder RDH) {
			rdh = RDH;
			pp_public = rdh.PP;
			// The dialog edits the object returned by Clone rather than rdh.PP itself; rdh.PP is
			// reassigned only in btOK_Click.
			pp_curr = pp_public.Clone() as PRINTER_PARAMS2;

			user = User.Current;
			dbConn = user.Datenbankverbindung;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			paramName = RDH.ParamName;
			lbDruckerName.Text = pp_curr.Druckername;
			ps_curr = Printers2.GetPrinterSettings(pp_curr.Druckername);
			// With no stored settings, a new PrinterSettings is used; if it is not valid, the
			// paper combos stay empty, and CheckValid below then disables OK.
			if (ps_curr == null) ps_curr = new PrinterSettings();
			if (ps_curr.IsValid) {
				Printers2.Fill_PrinterName(cbPrinters, pp_curr.Druckername);
				comboPaperSize.Text  = pp_curr.Papiername;
				Printers2.Fill_PaperSize(pp_curr, comboPaperSize);
				comboPaperSource.Text = pp_curr.Papierquelle;
				Printers2.Fill_PaperSource(pp_curr, comboPaperSource);
			}
			else Printers2.Fill_PrinterName(cbPrinters, "");
			InitDuplex();
			ckbQuick.Checked = pp_curr.Schnelldruck;
			ckbSortieren.Checked = pp_curr.Sortieren;
			ckbAusgabeDatei.Checked = pp_curr.Dateidruck;
			rbHochfmt.Checked = !pp_curr.Querformat;
			rbQuerfmt.Checked = pp_curr.Querformat;
			dtbKopien.Value = pp_curr.Kopien;
			// Margins are kept in tenths of a millimetre and shown in millimetres, e.g. RandOben
			// 125 shows as 12.5; ApplyData multiplies by 10 to store it again.
			dtbOben.Value = (decimal) pp_curr.RandOben / 10;
			dtbLinks.Value = (decimal) pp_curr.RandLinks / 10;
			dtbUnten.Value = (decimal) pp_curr.RandUnten / 10;
			dtbRechts.Value = (decimal) pp_curr.RandRechts / 10;
			if (pp_curr.Benutzerdef) {
				ckbCustomFormat.Checked = true;
				gbCustomFormat.Enabled = true;
			}
			// Filter fragment appended to every DruckerParam query: an empty or null name matches
			// NULL or '' rows, otherwise quotes are doubled, so a name A'B becomes
			// aParamName='A''B'.
			sql2 = " AND " + (String.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='"+ RDH.ParamName.Replace("'", "''") + "'");
			// Called directly to give btDelete its starting state, since the check box was set
			// before this filter existed.
			ckbQuick_CheckedChanged(this, EventArgs.Empty);
			idxF9 = User.Current.GetIntValue(typeof(Formularansicht2), "def_F9_Druckaktion", 0);
			// The index maps to the order of cbF9Key's items (0 print, 1 fax, 2 e-mail); 0 is used
			// when no value is stored.
			cbF9Key.SelectedIndex = idxF9;
			CheckValid();
			// Subscribed only after the printer list is filled, so the initial fill does not run
			// the printer-switch reload.
			cbPrinters.SelectedIndexChanged += new EventHandler(cbPrinters_SelectedIndexChanged);
            ZephirDialogHelper.ChangedHandlerInstallieren(this, new EventHandler(IrgendwasWurdeGeändert));
		}
        private void IrgendwasWurdeGeändert(object sender, EventArgs e)
        {
            btSave.Enabled = true;
        }
		public PrinterSettings PrinterSettings { get { return ps_public; } }

		public PRINTER_PARAMS2 PrinterParams { get { return pp_public; } }

		/// <summary>
		/// Rebuilds the duplex list for ps_curr. The position of each entry matters, because
		/// btSave_Click stores SelectedIndex as eDuplex: a duplex printer gives 0 Default, 1
		/// Simplex, 2 Vertical, 3 Horizontal, while a printer without duplex gets a single locked
		/// Simplex entry at index 0.
		/// </summary>
		private void InitDuplex() {
			zcbDuplex.Items.Clear();
			if (!ps_curr.CanDuplex) {
				zcbDuplex.Items.Add(Duplex.Simplex);
				zcbDuplex.SelectedIndex = 0;
				zcbDuplex.Protected = true;
				return;
			}
			zcbDuplex.Items.Add(Duplex.Default);
			zcbDuplex.Items.Add(Duplex.Simplex);
			zcbDuplex.Items.Add(Duplex.Vertical);
			zcbDuplex.Items.Add(Duplex.Horizontal);
			zcbDuplex.SelectedItem = (zcbDuplex.SelectedItem == null) ? ps_curr.Duplex :
				(Duplex) zcbDuplex.SelectedItem;
			zcbDuplex.Protected = false;
		}
		/// <summary>
		/// btOK has DialogResult OK, so the form closes after this handler unless ApplyData fails
		/// and the result is turned into Cancel.
		/// </summary>
		private void btOK_Click(object sender, EventArgs e) {
			if (cbF9Key.SelectedIndex != idxF9)
			    User.Current.SetIntValue(typeof(Formularansicht2), "def_F9_Druckaktion", cbF9Key.SelectedIndex);
			if (ApplyData()) {
				ps_public = ps_curr;
				pp_public = pp_curr;
				pp_public.PrtSet = ps_public;
				// Hands the settings to Printers2 under the printer's name and puts the edited
				// parameters into the holder.
				Printers2.SetPrinterSettings(ps_public.PrinterName, ps_public);
				rdh.PP = pp_public;
			} else DialogResult = DialogResult.Cancel;
		}
		/// <summary>
		/// Copies every control into pp_curr and ps_curr. If any combo has no selection,
		/// SelectedItem is null, the cast or ToString throws, and the method returns false with
		/// only part of the values written.
		/// </summary>
		private bool ApplyData() {
			try {
				pp_curr.Druckername = cbPrinters.SelectedItem.ToString();
				pp_curr.Papiername = comboPaperSize.SelectedItem.ToString();
				pp_curr.Papierquelle = comboPaperSource.SelectedItem.ToString();
				pp_curr.Dplx = (Duplex) zcbDuplex.SelectedItem;
				pp_curr.Dateidruck = ckbAusgabeDatei.Checked;
				pp_curr.Sortieren = ckbSortieren.Checked;
				pp_curr.Querformat = rbQuerfmt.Checked;
				pp_curr.Benutzerdef = ckbCustomFormat.Checked;
				pp_curr.Kopien = Convert.ToInt16(dtbKopien.Value);
				pp_curr.RandOben = Convert.ToInt32(dtbOben.Value * 10);
				pp_curr.RandUnten = Convert.ToInt32(dtbUnten.Value * 10);
				pp_curr.RandLinks = Convert.ToInt32(dtbLinks.Value * 10);
				pp_curr.RandRechts = Convert.ToInt32(dtbRechts.Value * 10);

				// Die aktuellen Print- und PageSettings holen und ändern
				PageSettings pgs = ps_curr.DefaultPageSettings;
				pgs.PaperSize = Printers2.GetPaperSize(ps_curr, (String) comboPaperSize.SelectedItem);
				pgs.PaperSource = Printers2.GetPaperSource(ps_curr, (String) comboPaperSource.SelectedItem);
				ps_curr.Copies = Convert.ToInt16(dtbKopien.Value);
				ps_curr.Duplex = (Duplex) zcbDuplex.SelectedItem;
				ps_curr.PrintToFile = pp_curr.Dateidruck;
				ps_curr.Collate = pp_curr.Sortieren;
				// Orientation and margins reach the page settings only in custom-format mode;
				// otherwise they are stored in pp_curr but the printer's own page defaults stay.
				if (pp_curr.Benutzerdef) {
					pgs.Landscape = pp_curr.Querformat;
					// Converts tenths of a millimetre to hundredths of an inch, e.g. 254 (25.4 mm)
					// becomes 100.
					pgs.Margins.Top = PrinterUnitConvert.Convert(pp_curr.RandOben, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pgs.Margins.Left = PrinterUnitConvert.Convert(pp_curr.RandLinks, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pgs.Margins.Right = PrinterUnitConvert.Convert(pp_curr.RandRechts, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pgs.Margins.Bottom = PrinterUnitConvert.Convert(pp_curr.RandUnten, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
				}
				pp_curr.PrtSet.PrinterName = pp_curr.Druckername;
				return true;
			} catch {
				return false;
			}
		}
		/// <summary>
		/// Loads fresh parameters for the newly chosen printer and refills paper and duplex lists
		/// from them. The margin, orientation and custom-format controls keep their values and are
		/// written into the new pp_curr by the next ApplyData. When Printers2 has no parameters for
		/// the name, the old pair stays, OK is disabled and the warning label is shown.
		/// </summary>
		private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e) {
			lbDruckerName.Text = cbPrinters.Text;
			PRINTER_PARAMS2 pp = Printers2.GetPrinterParams(cbPrinters.Text);
			if(pp == null) {
				btOK.Enabled = false;
				lbDruckerNOTvalid.Visible = true;
				return;
			}
			pp_curr = pp;
			ps_curr = pp_curr.PrtSet;
			dtbKopien.Value = Convert.ToDecimal(ps_curr.Copies);
			ckbAusgabeDatei.Checked = ps_curr.PrintToFile;
			ckbSortieren.Checked = ps_curr.Collate;
			Printers2.Fill_PaperSource(pp_curr, comboPaperSource);
			Printers2.Fill_PaperSize(pp_curr, comboPaperSize);
			InitDuplex();
			btOK.Enabled = true;
			lbDruckerNOTvalid.Visible = false; 
		}
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
			// Index 1 is the printer tab; switching to it first pushes the page-tab values into
			// pp_curr and ps_curr. The result is not checked here.
			if (tabControl1.SelectedIndex == 1) ApplyData();
		}
		private void btEinstellungen_Click(object sender, EventArgs e) {
			using (PrintDialog pd = new PrintDialog()) {
				pd.Document = printDocument1;
				pd.ShowHelp = true;
				pd.PrinterSettings = ps_curr;
				printDocument1.DefaultPageSettings = ps_curr.DefaultPageSettings;
				// Results are taken over only when the dialog was confirmed and ps_curr still
				// names the printer chosen in cbPrinters, so choosing another printer inside the
				// system dialog is not applied.
				if (pd.ShowDialog() == DialogResult.OK && (string) cbPrinters.SelectedItem== ps_curr.PrinterName) {
					PrinterSettings tmp_ps = printDocument1.PrinterSettings;
					PageSettings tmp_pgs = printDocument1.DefaultPageSettings;
					pp_curr.Papierquelle = tmp_pgs.PaperSource.SourceName;
					pp_curr.Papiername = tmp_pgs.PaperSize.PaperName;
					pp_curr.Dateidruck = tmp_ps.PrintToFile;
					pp_curr.Dplx = tmp_ps.Duplex;
					ps_curr.DefaultPageSettings.PaperSource = tmp_pgs.PaperSource;
					ps_curr.DefaultPageSettings.PaperSize = tmp_pgs.PaperSize;
					ps_curr.PrintToFile = pp_curr.Dateidruck;
					ps_curr.Duplex = pp_curr.Dplx;
					comboPaperSource.SelectedItem = pp_curr.Papierquelle;
					comboPaperSize.SelectedItem = pp_curr.Papiername;
					ckbAusgabeDatei.Checked = pp_curr.Dateidruck;
					// Rebuilt last so the duplex list reflects the duplex value just copied from
					// the system dialog.
					InitDuplex();
					}
			}
		}
		/// <summary>
		/// Keeps ps_curr.Copies current as soon as the field is left, not only when ApplyData runs.
		/// </summary>
		private void dtbKopien_Validated(object sender, EventArgs e) {
			ps_curr.Copies = Convert.ToInt16(dtbKopien.Value);
		}

		private void comboPaperSource_SelectedIndexChanged(object sender, EventArgs e) {CheckValid();}

		private void comboPaperSize_SelectedIndexChanged(object sender, EventArgs e) {CheckValid();}

		/// <summary>
		/// OK needs both a paper size and a paper source; an empty text in either disables it.
		/// </summary>
		private void CheckValid() {
			btOK.Enabled = comboPaperSource.Text != "" && comboPaperSize.Text != "";
		}
		/// <summary>
		/// KeyPreview is set on the form, so Escape closes the dialog from any focused control.
		/// </summary>
		private void FormularEinrichtung_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape) {
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}
		private void cbCustomFormat_Click(object sender, EventArgs e) {
			gbCustomFormat.Enabled = ckbCustomFormat.Checked;
		}

		/// <summary>
		/// Writes the controls to the DruckerParam row for this form, user and parameter name,
		/// inserting when none exists. Errors are traced and shown, and the flags after the write
		/// are then left unchanged.
		/// </summary>
		private void btSave_Click(object sender, EventArgs e) {
			int quick = 0;
			try {
				// With quick print checked, ordering by bQuick DESC puts a quick row first;
				// unchecked, only non-quick rows are considered, so a quick row is not overwritten
				// by a normal save.
				String val = dbConn.gettext("SELECT DruckerParamID FROM DruckerParam WHERE FormularID=" +
						rdh.FormID + " AND UserID=" + user.ID + sql2
						+ (ckbQuick.Checked ? " ORDER BY bQuick DESC" : " AND bQuick=0"));
				if (ckbQuick.Checked) {
					// Looks for any quick-print row of this user whose FormularID agrees with
					// rdh.FormID under the same mask on both sides.
					String quickDef = dbConn.gettext("SELECT DruckerParamID FROM DruckerParam WHERE (FormularID & "  + 0x7FFFFC00 + ")=" + (rdh.FormID & 0x7FFFFC00) + " AND UserID=" + user.ID + sql2 + " AND bQuick=1");
					// No other quick row, or it is the row being updated: save as quick. Otherwise
					// the user is asked; Yes clears bQuick on the old row first, and No saves this
					// row with bQuick 0.
					if (quickDef == null || quickDef == val) quick = 1;
					else if (MessageBox.Show(Sprachtools.Translate("Es existiert bereits eine Formularvariante für den Schnelldruck.\nMöchten sie stattdessen diese Variante übernehmen?"),
							Sprachtools.Translate(" Speichern"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						dbConn.UpdateValues("DruckerParam", "DruckerParamID=" + quickDef, new Parameter("bQuick", 0));
						quick = 1;
					}

				}
				if (val == null)
					dbConn.InsertValues("DruckerParam",
						new Parameter("FormularID", rdh.FormID),
						new Parameter("UserID", Benutzerverwaltung.User.Current.ID),
						new Parameter("aDruckerName", cbPrinters.Text),
						new Parameter("aPapierQuelle", comboPaperSource.Text),
						new Parameter("aPapierName", comboPaperSize.Text),
						new Parameter("aParamName", paramName),
						new Parameter("bSortierung", ckbSortieren.Checked  ? 1 : 0),
						new Parameter("Kopien", dtbKopien.Value),
						new Parameter("eDuplex", zcbDuplex.SelectedIndex),
						new Parameter("bCustomFormat", ckbCustomFormat.Checked ? 1 : 0),
						new Parameter("bQuerformat", rbQuerfmt.Checked ? 1 : 0),
						new Parameter("bQuick", quick),
						new Parameter("RandOben", Convert.ToInt32(dtbOben.Value * 10)),
						new Parameter("RandUnten", Convert.ToInt32(dtbUnten.Value * 10)),
						new Parameter("RandLinks", Convert.ToInt32(dtbLinks.Value * 10)),
						new Parameter("RandRechts", Convert.ToInt32(dtbRechts.Value * 10)));
					else dbConn.UpdateValues("DruckerParam", "DruckerParamID=" + val,
						new Parameter("aDruckerName", cbPrinters.Text),
						new Parameter("aPapierQuelle", comboPaperSource.Text),
						new Parameter("aPapierName", comboPaperSize.Text),
						new Parameter("aParamName", paramName),
						new Parameter("bSortierung", ckbSortieren.Checked  ? 1 : 0),
						new Parameter("Kopien", dtbKopien.Value),
						new Parameter("eDuplex", zcbDuplex.SelectedIndex),
						new Parameter("bCustomFormat", ckbCustomFormat.Checked ? 1 : 0),
						new Parameter("bQuerformat", rbQuerfmt.Checked ? 1 : 0),
						new Parameter("bQuick", quick),
						new Parameter("RandOben", Convert.ToInt32(dtbOben.Value * 10)),
						new Parameter("RandUnten", Convert.ToInt32(dtbUnten.Value * 10)),
						new Parameter("RandLinks", Convert.ToInt32(dtbLinks.Value * 10)),
						new Parameter("RandRechts", Convert.ToInt32(dtbRechts.Value * 10)));
				// Only a save that actually set bQuick counts as quick print; such rows cannot be
				// deleted with btDelete.
				pp_curr.Schnelldruck = quick == 1;
				btDelete.Enabled = !pp_curr.Schnelldruck;
				btSave.Enabled = false;
			}
			catch (Exception ex) {
				Trace.WriteLine(ex.Message, "FormEinrichtung");
				MessageBox.Show(ex.Message, Sprachtools.Translate(" Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Delete is offered only for non-quick rows: disabled while quick print is checked,
		/// otherwise enabled when at least one matching row with bQuick 0 exists.
		/// </summary>
		private void ckbQuick_CheckedChanged(object sender, EventArgs e) {
			if (ckbQuick.Checked) {
				btDelete.Enabled = false;
				return;
			}
			String val = "0";
			val = dbConn.gettext("SELECT Count(*) FROM DruckerParam WHERE FormularID=" +
				rdh.FormID + " AND UserID=" + user.ID + sql2 + " AND bQuick=0");
			btDelete.Enabled = val != "0";
		}

		private void btDelete_Click(object sender, EventArgs e) {
			if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie diese Druckparameter wirklich löschen?"),
					WindowsControlLibrary.Globalization.Sprachtools.Translate(" Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				// Removes every non-quick row for this form, user and parameter name; a
				// quick-print row is left in place.
				dbConn.DeleteMultipleRows("DruckerParam", "FormularID=" + rdh.FormID + " AND UserID=" + user.ID + sql2 + " AND bQuick=0");
				btDelete.Enabled = false;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. Code elsewhere depends on three things here: tab order
		/// (tabControl1_SelectedIndexChanged checks index 1), the order of the cbF9Key items
		/// (stored as an index), and btOK's DialogResult of OK.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularEinrichtung2));
			this.btOK = new System.Windows.Forms.Button();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ckbCustomFormat = new System.Windows.Forms.CheckBox();
			this.labelCustomFormat = new System.Windows.Forms.Label();
			this.gbCustomFormat = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbQuerfmt = new System.Windows.Forms.RadioButton();
			this.rbHochfmt = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.dtbUnten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbRechts = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbOben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbLinks = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lbDruckerName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboPaperSource = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.comboPaperSize = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.lbDruckerNOTvalid = new System.Windows.Forms.Label();
			this.btEinstellungen = new System.Windows.Forms.Button();
			this.ckbAusgabeDatei = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ckbSortieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.dtbKopien = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.zcbDuplex = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.cbPrinters = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.cbF9Key = new System.Windows.Forms.ComboBox();
			this.ckbQuick = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.btCancel = new System.Windows.Forms.Button();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.btSave = new System.Windows.Forms.Button();
			this.btDelete = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.gbCustomFormat.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOK
			// 
			this.btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(232, 304);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(80, 24);
			this.btOK.TabIndex = 0;
			this.btOK.Text = "OK";
			this.toolTip.SetToolTip(this.btOK, "Übernimmt die Änderungen nur für diesen Druckvorgang");
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.ControlGuid = new System.Guid("02aa192b-268b-4df3-b41b-3f24045a5d83");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(402, 290);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.ckbCustomFormat);
			this.tabPage1.Controls.Add(this.labelCustomFormat);
			this.tabPage1.Controls.Add(this.gbCustomFormat);
			this.tabPage1.Controls.Add(this.lbDruckerName);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(394, 262);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = " Seite einrichten ";
			// 
			// ckbCustomFormat
			// 
			this.ckbCustomFormat.AutoSize = true;
			this.ckbCustomFormat.Location = new System.Drawing.Point(26, 134);
			this.ckbCustomFormat.Name = "ckbCustomFormat";
			this.ckbCustomFormat.Size = new System.Drawing.Size(109, 19);
			this.ckbCustomFormat.TabIndex = 7;
			this.ckbCustomFormat.Text = "Benutzerformat";
			this.ckbCustomFormat.Click += new System.EventHandler(this.cbCustomFormat_Click);
			// 
			// labelCustomFormat
			// 
			this.labelCustomFormat.Location = new System.Drawing.Point(20, 136);
			this.labelCustomFormat.Name = "labelCustomFormat";
			this.labelCustomFormat.Size = new System.Drawing.Size(2, 21);
			this.labelCustomFormat.TabIndex = 9;
			this.labelCustomFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbCustomFormat
			// 
			this.gbCustomFormat.Controls.Add(this.groupBox2);
			this.gbCustomFormat.Controls.Add(this.groupBox3);
			this.gbCustomFormat.Enabled = false;
			this.gbCustomFormat.Location = new System.Drawing.Point(8, 136);
			this.gbCustomFormat.Name = "gbCustomFormat";
			this.gbCustomFormat.Size = new System.Drawing.Size(376, 120);
			this.gbCustomFormat.TabIndex = 8;
			this.gbCustomFormat.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbQuerfmt);
			this.groupBox2.Controls.Add(this.rbHochfmt);
			this.groupBox2.Location = new System.Drawing.Point(8, 24);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(104, 88);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Ausrichtung";
			// 
			// rbQuerfmt
			// 
			this.rbQuerfmt.AutoSize = true;
			this.rbQuerfmt.Location = new System.Drawing.Point(12, 56);
			this.rbQuerfmt.Name = "rbQuerfmt";
			this.rbQuerfmt.Size = new System.Drawing.Size(87, 19);
			this.rbQuerfmt.TabIndex = 1;
			this.rbQuerfmt.Text = "Querformat";
			// 
			// rbHochfmt
			// 
			this.rbHochfmt.AutoSize = true;
			this.rbHochfmt.Checked = true;
			this.rbHochfmt.Location = new System.Drawing.Point(12, 24);
			this.rbHochfmt.Name = "rbHochfmt";
			this.rbHochfmt.Size = new System.Drawing.Size(89, 19);
			this.rbHochfmt.TabIndex = 0;
			this.rbHochfmt.TabStop = true;
			this.rbHochfmt.Text = "Hochformat";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.dtbUnten);
			this.groupBox3.Controls.Add(this.dtbRechts);
			this.groupBox3.Controls.Add(this.dtbOben);
			this.groupBox3.Controls.Add(this.dtbLinks);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Location = new System.Drawing.Point(120, 24);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(248, 88);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Ränder (mm)";
			// 
			// dtbUnten
			// 
			this.dtbUnten.BackColor = System.Drawing.SystemColors.Window;
			this.dtbUnten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbUnten.Format = "F1";
			this.dtbUnten.Location = new System.Drawing.Point(176, 56);
			this.dtbUnten.MaxValue = new decimal(new int[] {9999, 0, 0, 65536});
			this.dtbUnten.MinValue = new decimal(new int[] {9999, 0, 0, -2147418112});
			this.dtbUnten.Name = "dtbUnten";
			this.dtbUnten.Size = new System.Drawing.Size(64, 21);
			this.dtbUnten.TabIndex = 3;
			this.dtbUnten.Value = new decimal(new int[] {0, 0, 0, 65536});
			// 
			// dtbRechts
			// 
			this.dtbRechts.BackColor = System.Drawing.SystemColors.Window;
			this.dtbRechts.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbRechts.Format = "F1";
			this.dtbRechts.Location = new System.Drawing.Point(176, 24);
			this.dtbRechts.MaxValue = new decimal(new int[] {9999, 0, 0, 65536});
			this.dtbRechts.MinValue = new decimal(new int[] {9999, 0, 0, -2147418112});
			this.dtbRechts.Name = "dtbRechts";
			this.dtbRechts.Size = new System.Drawing.Size(64, 21);
			this.dtbRechts.TabIndex = 1;
			this.dtbRechts.Value = new decimal(new int[] {0, 0, 0, 65536});
			// 
			// dtbOben
			// 
			this.dtbOben.BackColor = System.Drawing.SystemColors.Window;
			this.dtbOben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbOben.Format = "F1";
			this.dtbOben.Location = new System.Drawing.Point(48, 56);
			this.dtbOben.MaxValue = new decimal(new int[] {9999, 0, 0, 65536});
			this.dtbOben.MinValue = new decimal(new int[] {9999, 0, 0, -2147418112});
			this.dtbOben.Name = "dtbOben";
			this.dtbOben.Size = new System.Drawing.Size(64, 21);
			this.dtbOben.TabIndex = 2;
			this.dtbOben.Value = new decimal(new int[] {0, 0, 0, 65536});
			// 
			// dtbLinks
			// 
			this.dtbLinks.BackColor = System.Drawing.SystemColors.Window;
			this.dtbLinks.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbLinks.Format = "F1";
			this.dtbLinks.Location = new System.Drawing.Point(48, 24);
			this.dtbLinks.MaxValue = new decimal(new int[] {9999, 0, 0, 65536});
			this.dtbLinks.MinValue = new decimal(new int[] {9999, 0, 0, -2147418112});
			this.dtbLinks.Name = "dtbLinks";
			this.dtbLinks.Size = new System.Drawing.Size(64, 21);
			this.dtbLinks.TabIndex = 0;
			this.dtbLinks.Value = new decimal(new int[] {0, 0, 0, 65536});
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(128, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 21);
			this.label6.TabIndex = 6;
			this.label6.Text = "Unten";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(128, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(46, 21);
			this.label5.TabIndex = 4;
			this.label5.Text = "Rechts";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(38, 21);
			this.label4.TabIndex = 2;
			this.label4.Text = "Oben";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 21);
			this.label3.TabIndex = 0;
			this.label3.Text = "Links";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbDruckerName
			// 
			this.lbDruckerName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbDruckerName.Location = new System.Drawing.Point(8, 8);
			this.lbDruckerName.Name = "lbDruckerName";
			this.lbDruckerName.Size = new System.Drawing.Size(376, 25);
			this.lbDruckerName.TabIndex = 7;
			this.lbDruckerName.Text = "Druckername";
			this.lbDruckerName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboPaperSource);
			this.groupBox1.Controls.Add(this.comboPaperSize);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 36);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 96);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Papier";
			// 
			// comboPaperSource
			// 
			this.comboPaperSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.comboPaperSource.Location = new System.Drawing.Point(56, 56);
			this.comboPaperSource.Name = "comboPaperSource";
			this.comboPaperSource.Size = new System.Drawing.Size(304, 23);
			this.comboPaperSource.Sorted = true;
			this.comboPaperSource.TabIndex = 1;
			this.comboPaperSource.SelectedIndexChanged += new System.EventHandler(this.comboPaperSource_SelectedIndexChanged);
			// 
			// comboPaperSize
			// 
			this.comboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.comboPaperSize.Location = new System.Drawing.Point(56, 24);
			this.comboPaperSize.Name = "comboPaperSize";
			this.comboPaperSize.Size = new System.Drawing.Size(304, 23);
			this.comboPaperSize.Sorted = true;
			this.comboPaperSize.TabIndex = 0;
			this.comboPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboPaperSize_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 21);
			this.label2.TabIndex = 4;
			this.label2.Text = "Quelle";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 21);
			this.label1.TabIndex = 3;
			this.label1.Text = "Größe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox4);
			this.tabPage2.Location = new System.Drawing.Point(4, 24);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(394, 262);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = " Drucker einrichten ";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.lbDruckerNOTvalid);
			this.groupBox4.Controls.Add(this.btEinstellungen);
			this.groupBox4.Controls.Add(this.ckbAusgabeDatei);
			this.groupBox4.Controls.Add(this.ckbSortieren);
			this.groupBox4.Controls.Add(this.dtbKopien);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.zcbDuplex);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.cbPrinters);
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(376, 248);
			this.groupBox4.TabIndex = 12;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = " Parameter";
			// 
			// lbDruckerNOTvalid
			// 
			this.lbDruckerNOTvalid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbDruckerNOTvalid.ForeColor = System.Drawing.Color.Red;
			this.lbDruckerNOTvalid.Location = new System.Drawing.Point(11, 216);
			this.lbDruckerNOTvalid.Name = "lbDruckerNOTvalid";
			this.lbDruckerNOTvalid.Size = new System.Drawing.Size(353, 22);
			this.lbDruckerNOTvalid.TabIndex = 20;
			this.lbDruckerNOTvalid.Text = "Der Drucker ist z.Z. nicht verfügbar!";
			this.lbDruckerNOTvalid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbDruckerNOTvalid.Visible = false;
			// 
			// btEinstellungen
			// 
			this.btEinstellungen.Location = new System.Drawing.Point(56, 184);
			this.btEinstellungen.Name = "btEinstellungen";
			this.btEinstellungen.Size = new System.Drawing.Size(152, 24);
			this.btEinstellungen.TabIndex = 18;
			this.btEinstellungen.Text = "weitere Einstellungen";
			this.btEinstellungen.Click += new System.EventHandler(this.btEinstellungen_Click);
			// 
			// ckbAusgabeDatei
			// 
			this.ckbAusgabeDatei.AutoSize = true;
			this.ckbAusgabeDatei.Location = new System.Drawing.Point(56, 144);
			this.ckbAusgabeDatei.Name = "ckbAusgabeDatei";
			this.ckbAusgabeDatei.Size = new System.Drawing.Size(171, 19);
			this.ckbAusgabeDatei.TabIndex = 17;
			this.ckbAusgabeDatei.Text = "Ausgabe in Datei umleiten";
			// 
			// ckbSortieren
			// 
			this.ckbSortieren.AutoSize = true;
			this.ckbSortieren.Location = new System.Drawing.Point(56, 120);
			this.ckbSortieren.Name = "ckbSortieren";
			this.ckbSortieren.Size = new System.Drawing.Size(76, 19);
			this.ckbSortieren.TabIndex = 16;
			this.ckbSortieren.Text = "Sortieren";
			// 
			// dtbKopien
			// 
			this.dtbKopien.Format = "F0";
			this.dtbKopien.Location = new System.Drawing.Point(56, 85);
			this.dtbKopien.MaxValue = new decimal(new int[] {100, 0, 0, 0});
			this.dtbKopien.MinValue = new decimal(new int[] {1, 0, 0, 0});
			this.dtbKopien.Name = "dtbKopien";
			this.dtbKopien.Size = new System.Drawing.Size(32, 21);
			this.dtbKopien.TabIndex = 19;
			this.dtbKopien.Value = new decimal(new int[] {1, 0, 0, 0});
			this.dtbKopien.Validated += new System.EventHandler(this.dtbKopien_Validated);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 85);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(47, 21);
			this.label9.TabIndex = 14;
			this.label9.Text = "Kopien";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zcbDuplex
			// 
			this.zcbDuplex.BackColor = System.Drawing.SystemColors.Window;
			this.zcbDuplex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbDuplex.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zcbDuplex.Location = new System.Drawing.Point(56, 56);
			this.zcbDuplex.Name = "zcbDuplex";
			this.zcbDuplex.Size = new System.Drawing.Size(80, 23);
			this.zcbDuplex.TabIndex = 13;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(46, 21);
			this.label8.TabIndex = 12;
			this.label8.Text = "Duplex";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(42, 21);
			this.label7.TabIndex = 5;
			this.label7.Text = "Name";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPrinters
			// 
			this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrinters.Location = new System.Drawing.Point(56, 24);
			this.cbPrinters.Name = "cbPrinters";
			this.cbPrinters.Size = new System.Drawing.Size(304, 23);
			this.cbPrinters.Sorted = true;
			this.cbPrinters.TabIndex = 4;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.groupBox5);
			this.tabPage3.Location = new System.Drawing.Point(4, 24);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(394, 262);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = " Sonstiges";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.label10);
			this.groupBox5.Controls.Add(this.cbF9Key);
			this.groupBox5.Controls.Add(this.ckbQuick);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(376, 248);
			this.groupBox5.TabIndex = 18;
			this.groupBox5.TabStop = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(26, 84);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(265, 30);
			this.label11.TabIndex = 18;
			this.label11.Text = "(Beim Speichern werden die Parameter für den\r\n Standarddruck NICHT überschrieben.)";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(147, 21);
			this.label10.TabIndex = 4;
			this.label10.Text = "Aktion der Drucken-Taste";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbF9Key
			// 
			this.cbF9Key.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbF9Key.Items.AddRange(new object[] {
				"Dokument drucken",
				"Dokument faxen",
				"Dokument als EMail versenden"});
			this.cbF9Key.Location = new System.Drawing.Point(160, 24);
			this.cbF9Key.Name = "cbF9Key";
			this.cbF9Key.Size = new System.Drawing.Size(208, 23);
			this.cbF9Key.TabIndex = 0;
			// 
			// ckbQuick
			// 
			this.ckbQuick.AutoSize = true;
			this.ckbQuick.Location = new System.Drawing.Point(12, 64);
			this.ckbQuick.Name = "ckbQuick";
			this.ckbQuick.Size = new System.Drawing.Size(331, 19);
			this.ckbQuick.TabIndex = 17;
			this.ckbQuick.Text = "Diese Parameter NUR für den Schnelldruck verwenden.";
			this.ckbQuick.CheckedChanged += new System.EventHandler(this.ckbQuick_CheckedChanged);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(320, 304);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(80, 24);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Abbrechen";
			this.toolTip.SetToolTip(this.btCancel, "Änderungen verwerfen");
			// 
			// btSave
			// 
			this.btSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btSave.Location = new System.Drawing.Point(16, 304);
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(80, 24);
			this.btSave.TabIndex = 16;
			this.btSave.Text = "Speichern";
			this.toolTip.SetToolTip(this.btSave, "Speichert diese Einstellungen");
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btDelete
			// 
			this.btDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btDelete.Location = new System.Drawing.Point(104, 304);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(80, 24);
			this.btDelete.TabIndex = 17;
			this.btDelete.Text = "Löschen";
			this.toolTip.SetToolTip(this.btDelete, "Löscht diese Einstellungen, so dass beim nächsten mal wieder die Voreinstellungen vorgeschlagen werden");
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// FormularEinrichtung2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(418, 335);
			this.Controls.Add(this.btDelete);
			this.Controls.Add(this.btSave);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "FormularEinrichtung2";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Formulareinrichtung";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormularEinrichtung_KeyDown);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.gbCustomFormat.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
