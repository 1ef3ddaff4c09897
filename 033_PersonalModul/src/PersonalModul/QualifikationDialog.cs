/*
 * Edits one Qualifikation in a modal dialog. The constructor binds the five lookup combo boxes to
 * their tables and fills the language list from the current user's language table. MaskenLaden
 * then copies the object's values into the controls. Choosing a kind reloads the type, designation
 * and graduation lists for that kind's key, and new entries typed into those lists are inserted
 * under the same key. On an OK close, OnClosing validates the input, writes it back and calls
 * Save; a missing field or an ApplicationException keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul;

public class QualifikationDialog : ZephirBaseDialog
{
	private Qualifikation qualifikation;

	/// <summary>
	/// True while MaskenLaden fills the controls, so that ContentChange_Dauer ignores date-picker
	/// change events during the load.
	/// </summary>
	private bool isloading;

	private IContainer components;

	private GroupBox groupBox1;

	private ZephirLabel label9;

	private ZephirLabel label7;

	private ZephirLabel label5;

	private ZephirLabel label6;

	private ZephirLabel label4;

	protected ZephirTextBox tbDauer;

	public EditableComboBox cobBewertung;

	public EditableComboBox cobAbschluss;

	private ZephirLabel label2;

	private ZephirLabel label3;

	public EditableComboBox cobQualiart;

	public EditableComboBox cobQualityp;

	private ZephirLabel label1;

	private ZephirLabel label8;

	public EditableComboBox cobBez;

	public ZephirDatePicker ucdateBis;

	public ZephirDatePicker ucdateVon;

	private ZephirTextBox tbBemerkungen;

	private Button buOK;

	private Button buAbbrechen;

	private ZephirDBComboBox cobSprache;

	public QualifikationDialog(Qualifikation Quali)
	{
		qualifikation = Quali;
		InitializeComponent();
		// Without a current user nothing is loaded or shown; the guard also protects the
		// User.Current dereference when the language query is built.
		if (Benutzerverwaltung.User.Current == null)
		{
			return;
		}
		// An empty kind hides the language picker until cobQualiart_SelectedIndexChanged decides
		// between language and type.
		if (string.IsNullOrEmpty(Quali.QualifikationsArt))
		{
			cobSprache.Visible = false;
		}
		cobQualiart.SetContent("qualifikationsart", qualifikation.dbConn, "Qualifikationsart", "QualiArtID", "aArt");
		cobQualityp.SetContent("qualifikationstyp", qualifikation.dbConn, "Qualifikationstyp", "QualiTypID", "aTyp");
		cobAbschluss.SetContent("qualifikationsabschluss", qualifikation.dbConn, "Qualifikationsabschluss", "QualiAbschlussID", "aAbschluss");
		cobBewertung.SetContent("qualifikationsbewertung", qualifikation.dbConn, "Qualifikationsbewertung", "QualiBewertungID", "aBewertung");
		cobBez.SetContent("qualifikationsbezeichnung", qualifikation.dbConn, "Qualifikationsbezeichnung", "QualiBezID", "aBezeichnung");

		cobSprache.Query = "SELECT glSprachID,aSprache FROM " + Benutzerverwaltung.User.Current.Sprache.SprachListeTabelle;

		cobSprache.Fill();
		// The dependent lists start filtered by QualiArtID with key -1;
		// cobQualiart_SelectedIndexChanged replaces that key with the chosen kind's key.
		cobBez.WhereSpalte = "QualiArtID";
		cobBez.WhereWert = "-1";
		cobAbschluss.WhereSpalte = "QualiArtID";
		cobAbschluss.WhereWert = "-1";
		cobQualityp.WhereSpalte = "QualiArtID";
		cobQualityp.WhereWert = "-1";
		label7.Text = Sprachtools.TranslateDom(Domain.personal, "Abschluss");
		MaskenLaden();
	}

	private void MaskenLaden()
	{
		isloading = true;
		tbDauer.Protected = true;
		// The kind is set first because a change of its selection runs
		// cobQualiart_SelectedIndexChanged, which clears and reloads the dependent lists; setting
		// them afterwards keeps their values.
		cobQualiart.Text = qualifikation.QualifikationsArt;
		cobBez.Text = qualifikation.Bezeichnung;
		cobAbschluss.Text = qualifikation.Abschluss;
		ucdateVon.ZephirValue = qualifikation.DateVon;
		ucdateBis.ZephirValue = qualifikation.DateBis;
		tbDauer.Text = qualifikation.Dauer;
		tbBemerkungen.Text = qualifikation.Bemerkung;
		cobBewertung.Text = qualifikation.Bewertung;
		// Kind key 1 uses the language list instead of the type list, matching the visibility
		// toggled when the kind changes.
		if (cobQualiart.GetSelectedValueDBKey() == 1)
		{
			cobSprache.SelectedValue = qualifikation.SprachID;
		}
		else
		{
			cobQualityp.Text = qualifikation.QualifikationsTyp;
		}
		isloading = false;
	}

	private void cobAbschluss_NeuerEintrag(object sender, NeuerEintragEventArgs e)
	{
		// The new row gets the next free id and the selected kind's key. Single quotes are doubled
		// for the SQL literal, so O'Neil becomes 'O''Neil', and a null name is stored as an empty
		// string.
		int key = cobQualiart.GetSelectedValueDBKey();
		int key2 = qualifikation.dbConn.NextAvailableID("Qualifikationsabschluss", "QualiAbschlussID");
		string sql = "INSERT INTO qualifikationsabschluss(QualiAbschlussID,QualiArtID,aAbschluss)VALUES(" + key2.ToString() + "," + key + ",'" + (e.Name ?? string.Empty).Replace("'", "''") + "')";
		qualifikation.dbConn.nonquery(sql);
	}

	private void cobBez_NeuerEintrag(object sender, NeuerEintragEventArgs e)
	{
		int key = cobQualiart.GetSelectedValueDBKey();
		int key2 = qualifikation.dbConn.NextAvailableID("Qualifikationsbezeichnung", "QualiBezID");
		string sql = "INSERT INTO qualifikationsbezeichnung(QualiBezID,QualiArtID,aBezeichnung)VALUES(" + key2.ToString() + "," + key + ",'" + (e.Name ?? string.Empty).Replace("'", "''") + "')";
		qualifikation.dbConn.nonquery(sql);
	}

	private void cobQualiart_SelectedIndexChanged(object sender, EventArgs e)
	{
		// The dependent selections are cleared before reloading, so no entry of the previous kind
		// stays selected. WhereWert follows the new key as well.
		cobQualityp.SelectedIndex = -1;
		cobAbschluss.SelectedIndex = -1;
		cobBez.SelectedIndex = -1;
		int key = cobQualiart.GetSelectedValueDBKey();

		cobQualityp.SetContent("QualifikationsTyp", qualifikation.dbConn, "Qualifikationstyp", "QualiTypID", "aTyp", "WHERE QualiArtID=" + key.ToString());
		cobBez.SetContent("QualifikationsBezeichnung", qualifikation.dbConn, "Qualifikationsbezeichnung", "QualiBezID", "aBezeichnung", "WHERE QualiArtID=" + key.ToString());
		cobAbschluss.SetContent("Qualifikationsabschluss", qualifikation.dbConn, "Qualifikationsabschluss", "QualiAbschlussID", "aAbschluss", "WHERE QualiArtID=" + key.ToString());

		cobBez.WhereWert = key.ToString();
		cobAbschluss.WhereWert = key.ToString();
		cobQualityp.WhereWert = key.ToString();
		// For example, key 1 shows cobSprache and hides cobQualityp; any other key does the
		// reverse.
		cobSprache.Visible = key == 1;
		cobQualityp.Visible = key != 1;
	}

	private void cobQualityp_NeuerEintrag(object sender, NeuerEintragEventArgs e)
	{
		int key = cobQualiart.GetSelectedValueDBKey();
		int key2 = qualifikation.dbConn.NextAvailableID("Qualifikationstyp", "QualiTypID");
		string sql = "INSERT INTO qualifikationstyp(QualiTypID,QualiArtID,aTyp)VALUES(" + key2.ToString() + "," + key + ",'" + (e.Name ?? string.Empty).Replace("'", "''") + "')";
		qualifikation.dbConn.nonquery(sql);
	}

	/// <summary>
	/// Both dates are pushed into qualifikation and Dauer is read back, so the object computes the
	/// duration. tbDauer is protected and only shows that result.
	/// </summary>
	private void ContentChange_Dauer(object sender, EventArgs e)
	{
		if (!isloading)
		{
			qualifikation.DateVon = ucdateVon.ZephirValue;
			qualifikation.DateBis = ucdateBis.ZephirValue;
			tbDauer.Text = qualifikation.Dauer;
		}
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		// Only OK closes are checked; any other result closes without writing anything.
		if (base.DialogResult != DialogResult.OK)
		{
			return;
		}
		if (!ValidateAllControls(this))
		{
			e.Cancel = true;
			return;
		}
		// Kind and rating are always required. Designation and graduation are required only when
		// enabled, and language or type only when visible.
		if (cobQualiart.SelectedIndex == -1 || cobBewertung.SelectedIndex == -1 || (cobBez.Enabled && cobBez.SelectedID == -1) || (cobAbschluss.Enabled && cobAbschluss.SelectedID == -1) || (cobSprache.Visible && cobSprache.SelectedIndex == -1) || (cobQualityp.Visible && cobQualityp.SelectedIndex == -1))
		{
			ZephirEvents.Notification(Sprachtools.Translate("Füllen Sie bitte alle Eingabefelder aus."));
			e.Cancel = true;
		}
		else
		{
			try
			{
				// Values are written into qualifikation as they pass. If the date check later
				// throws, the object already holds the new values even though the close is
				// cancelled.
				qualifikation.QualifikationsArt = cobQualiart.SelectedZJsonItem.JSON.ToString();
				if (cobQualiart.GetSelectedValueDBKey() == 1)
				{
					qualifikation.Sprache = cobSprache.Text;
					qualifikation.SprachID = ((cobSprache.SelectedValue == null) ? (-1) : ((int)cobSprache.SelectedValue));
				}
				else
				{
					qualifikation.QualifikationsTyp = cobQualityp.SelectedZJsonItem.JSON.ToString();
				}
				qualifikation.Bezeichnung = cobBez.SelectedZJsonItem.JSON.ToString();
				qualifikation.Abschluss = cobAbschluss.SelectedZJsonItem.JSON.ToString();
				qualifikation.DateVon = ucdateVon.ZephirValue;
				qualifikation.DateBis = ucdateBis.ZephirValue;
				qualifikation.Bemerkung = tbBemerkungen.Text;
				// A start date later than the end date throws before Save. The catch below shows
				// the message and keeps the dialog open.
				if (qualifikation.DateVon != null && qualifikation.DateBis != null && qualifikation.DateVon.Date > qualifikation.DateBis.Date)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum liegt vor dem Anfangsdatum."));
				}
				qualifikation.Bewertung = cobBewertung.SelectedZJsonItem.JSON.ToString();
				// An ApplicationException from Save also cancels the close; other exception types
				// are not caught here.
				qualifikation.Save();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
				e.Cancel = true;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.cobSprache = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
		this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.ucdateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.ucdateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbDauer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.cobBewertung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
		this.cobAbschluss = new WindowsControlLibrary.SpecialControls.EditableComboBox();
		this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.cobQualiart = new WindowsControlLibrary.SpecialControls.EditableComboBox();
		this.cobQualityp = new WindowsControlLibrary.SpecialControls.EditableComboBox();
		this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.cobBez = new WindowsControlLibrary.SpecialControls.EditableComboBox();
		this.buOK = new System.Windows.Forms.Button();
		this.buAbbrechen = new System.Windows.Forms.Button();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.cobSprache);
		this.groupBox1.Controls.Add(this.tbBemerkungen);
		this.groupBox1.Controls.Add(this.label9);
		this.groupBox1.Controls.Add(this.label7);
		this.groupBox1.Controls.Add(this.ucdateBis);
		this.groupBox1.Controls.Add(this.ucdateVon);
		this.groupBox1.Controls.Add(this.label5);
		this.groupBox1.Controls.Add(this.label6);
		this.groupBox1.Controls.Add(this.label4);
		this.groupBox1.Controls.Add(this.tbDauer);
		this.groupBox1.Controls.Add(this.cobBewertung);
		this.groupBox1.Controls.Add(this.cobAbschluss);
		this.groupBox1.Controls.Add(this.label2);
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Controls.Add(this.cobQualiart);
		this.groupBox1.Controls.Add(this.cobQualityp);
		this.groupBox1.Controls.Add(this.label1);
		this.groupBox1.Controls.Add(this.label8);
		this.groupBox1.Controls.Add(this.cobBez);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox1.Location = new System.Drawing.Point(0, 0);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(569, 331);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		// 
		// cobSprache
		// 
		this.cobSprache.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobSprache.FormattingEnabled = true;
		this.cobSprache.Location = new System.Drawing.Point(104, 51);
		this.cobSprache.Name = "cobSprache";
		this.cobSprache.Nulldatensatzzulassen = false;
		this.cobSprache.Query = "";
		this.cobSprache.Size = new System.Drawing.Size(459, 23);
		this.cobSprache.Sorted = true;
		this.cobSprache.TabIndex = 10;
		// 
		// tbBemerkungen
		// 
		this.tbBemerkungen.AcceptsReturn = true;
		this.tbBemerkungen.AcceptsTab = true;
		this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
		this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbBemerkungen.Location = new System.Drawing.Point(104, 233);
		this.tbBemerkungen.MaxLength = 100;
		this.tbBemerkungen.Multiline = true;
		this.tbBemerkungen.Name = "tbBemerkungen";
		this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.tbBemerkungen.Size = new System.Drawing.Size(459, 80);
		this.tbBemerkungen.TabForwardHandling = false;
		this.tbBemerkungen.TabIndex = 9;
		// 
		// label9
		// 
		this.label9.Location = new System.Drawing.Point(16, 51);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(52, 23);
		this.label9.TabIndex = 1;
		this.label9.Text = "Typ";
		this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// label7
		// 
		this.label7.Location = new System.Drawing.Point(16, 119);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(82, 22);
		this.label7.TabIndex = 3;
		this.label7.Text = "<>";
		this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// ucdateBis
		// 
		this.ucdateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.ucdateBis.Location = new System.Drawing.Point(256, 185);
		this.ucdateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.ucdateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
		this.ucdateBis.Name = "ucdateBis";
		this.ucdateBis.Size = new System.Drawing.Size(88, 21);
		this.ucdateBis.TabIndex = 6;
		this.ucdateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.ucdateBis.Uhrzeitmöglich = false;
		this.ucdateBis.ContentChanged += new System.EventHandler(ContentChange_Dauer);
		// 
		// ucdateVon
		// 
		this.ucdateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.ucdateVon.Location = new System.Drawing.Point(104, 185);
		this.ucdateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.ucdateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
		this.ucdateVon.Name = "ucdateVon";
		this.ucdateVon.Size = new System.Drawing.Size(88, 21);
		this.ucdateVon.TabIndex = 5;
		this.ucdateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.ucdateVon.Uhrzeitmöglich = false;
		this.ucdateVon.ContentChanged += new System.EventHandler(ContentChange_Dauer);
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(195, 185);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(55, 21);
		this.label5.TabIndex = 5;
		this.label5.Text = "bis";
		this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(16, 185);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(82, 22);
		this.label6.TabIndex = 4;
		this.label6.Text = "Dauer von";
		this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(349, 185);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(56, 21);
		this.label4.TabIndex = 6;
		this.label4.Text = "Dauer";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// tbDauer
		// 
		this.tbDauer.BackColor = System.Drawing.SystemColors.Window;
		this.tbDauer.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbDauer.Location = new System.Drawing.Point(411, 185);
		this.tbDauer.MaxLength = 32767;
		this.tbDauer.Name = "tbDauer";
		this.tbDauer.Size = new System.Drawing.Size(152, 21);
		this.tbDauer.TabIndex = 7;
		// 
		// cobBewertung
		// 
		this.cobBewertung.BackColor = System.Drawing.SystemColors.Window;
		this.cobBewertung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobBewertung.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cobBewertung.ItemHeight = 15;
		this.cobBewertung.Location = new System.Drawing.Point(104, 153);
		this.cobBewertung.Name = "cobBewertung";
		this.cobBewertung.SelectedID = 0;
		this.cobBewertung.Size = new System.Drawing.Size(264, 23);
		this.cobBewertung.Sorted = true;
		this.cobBewertung.TabIndex = 4;
		this.cobBewertung.ZJsonSupport = true;
		// 
		// cobAbschluss
		// 
		this.cobAbschluss.BackColor = System.Drawing.SystemColors.Window;
		this.cobAbschluss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobAbschluss.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cobAbschluss.ID0_zulässig = true;
		this.cobAbschluss.ItemHeight = 15;
		this.cobAbschluss.Location = new System.Drawing.Point(104, 119);
		this.cobAbschluss.Name = "cobAbschluss";
		this.cobAbschluss.SelectedID = 0;
		this.cobAbschluss.Size = new System.Drawing.Size(459, 23);
		this.cobAbschluss.Sorted = true;
		this.cobAbschluss.TabIndex = 3;
		this.cobAbschluss.ZJsonSupport = true;
		this.cobAbschluss.NeuerEintrag += new WindowsControlLibrary.SpecialControls.NeuerEintragEventHandler(cobAbschluss_NeuerEintrag);
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(16, 233);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(82, 22);
		this.label2.TabIndex = 8;
		this.label2.Text = "Bemerkung";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(16, 154);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(82, 22);
		this.label3.TabIndex = 7;
		this.label3.Text = "Bewertung";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// cobQualiart
		// 
		this.cobQualiart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobQualiart.ID0_zulässig = true;
		this.cobQualiart.ItemHeight = 15;
		this.cobQualiart.Location = new System.Drawing.Point(104, 17);
		this.cobQualiart.Name = "cobQualiart";
		this.cobQualiart.SelectedID = 0;
		this.cobQualiart.Size = new System.Drawing.Size(264, 23);
		this.cobQualiart.Sorted = true;
		this.cobQualiart.TabIndex = 0;
		this.cobQualiart.ZJsonSupport = true;
		this.cobQualiart.SelectedIndexChanged += new System.EventHandler(cobQualiart_SelectedIndexChanged);
		// 
		// cobQualityp
		// 
		this.cobQualityp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobQualityp.ID0_zulässig = true;
		this.cobQualityp.ItemHeight = 15;
		this.cobQualityp.Location = new System.Drawing.Point(104, 51);
		this.cobQualityp.Name = "cobQualityp";
		this.cobQualityp.SelectedID = 0;
		this.cobQualityp.Size = new System.Drawing.Size(459, 23);
		this.cobQualityp.Sorted = true;
		this.cobQualityp.TabIndex = 1;
		this.cobQualityp.ZJsonSupport = true;
		this.cobQualityp.NeuerEintrag += new WindowsControlLibrary.SpecialControls.NeuerEintragEventHandler(cobQualityp_NeuerEintrag);
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(16, 16);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(82, 22);
		this.label1.TabIndex = 0;
		this.label1.Text = "Qualifikation";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// label8
		// 
		this.label8.Location = new System.Drawing.Point(16, 87);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(82, 22);
		this.label8.TabIndex = 2;
		this.label8.Text = "Bezeichnung";
		this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// cobBez
		// 
		this.cobBez.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobBez.ID0_zulässig = true;
		this.cobBez.ItemHeight = 15;
		this.cobBez.Location = new System.Drawing.Point(104, 85);
		this.cobBez.Name = "cobBez";
		this.cobBez.SelectedID = 0;
		this.cobBez.Size = new System.Drawing.Size(459, 23);
		this.cobBez.Sorted = true;
		this.cobBez.TabIndex = 2;
		this.cobBez.ZJsonSupport = true;
		this.cobBez.NeuerEintrag += new WindowsControlLibrary.SpecialControls.NeuerEintragEventHandler(cobBez_NeuerEintrag);
		// 
		// buOK
		// 
		this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buOK.Location = new System.Drawing.Point(391, 337);
		this.buOK.Name = "buOK";
		this.buOK.Size = new System.Drawing.Size(80, 24);
		this.buOK.TabIndex = 1;
		this.buOK.Text = "OK";
		// 
		// buAbbrechen
		// 
		this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buAbbrechen.Location = new System.Drawing.Point(479, 337);
		this.buAbbrechen.Name = "buAbbrechen";
		this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
		this.buAbbrechen.TabIndex = 2;
		this.buAbbrechen.Text = "Abbrechen";
		// 
		// QualifikationDialog
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
		this.CancelButton = this.buAbbrechen;
		this.ClientSize = new System.Drawing.Size(569, 372);
		this.Controls.Add(this.buAbbrechen);
		this.Controls.Add(this.buOK);
		this.Controls.Add(this.groupBox1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Name = "QualifikationDialog";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Qualifikation";
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.ResumeLayout(false);

	}
}
