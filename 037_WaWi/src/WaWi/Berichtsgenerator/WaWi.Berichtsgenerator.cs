/*
 * Edits saved user reports in a Windows Forms window. A search panel lists the reports of one list
 * type. The Allgemein tab edits the name, remarks, print form, visibility, options and search
 * conditions. The Tabellen tab edits the table joins, which are checked by building them into a
 * tree and tagged row by row. The base form runs the record cycle through the overrides here
 * (create, load, copy, take over data, save, delete), and TabLoader fills each tab only when it is
 * shown. Toolbar buttons show the report through its form, import and export report or table
 * definitions and, for the two GDPdU list types only, run a GoBD export of the report's query into
 * a folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Fenvito.Dal.Schema;
using DatabaseLibrary;
using Fenvito.Berichtsgenerator;
using DatabaseLibrary.JSON;
using FiBuModul.Base;
using FormularModul;
using Textmodul;
using ProjektModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Berichtsgenerator
{
	public class BerichtsgeneratorForm : WindowsControlLibrary.Base.ZephirFormular2
	{
		/// <summary>
		/// Set only by the runtime constructor for GDPdUBelege and GDPdUBuchungen; it supplies the
		/// column list shown in lvGDPdU1 and gets those items back, with the user's checks, right
		/// before a GoBD export.
		/// </summary>
		private GDPdUTyp gdpduTyp;

		/// <summary>
		/// List type of the form, first set from the constructor and then replaced each time
		/// cobModul's selection changes, so DatenÜbernehmen and buInfo_Click use the current combo
		/// choice rather than the type the form was opened with.
		/// </summary>
		private WindowsControlLibrary.Berichtsgenerator.Modul modul;

		/// <summary>
		/// Static, so it is shared by all instances; each Drucken call replaces it with a new data
		/// set holding the report-definition table.
		/// </summary>
		internal static System.Data.DataSet dsKonstrukt;

		/// <summary>
		/// Message of the last failed join check; Check_Check clears it on entry, and
		/// VerknüpfungenListeLaden appends it to the tag of every join that could not be placed.
		/// </summary>
		private string JoinError;

		/// <summary>
		/// Role code given by the caller; UpdateButtons and ActiveListView_ItemActivate check the
		/// current user's rights against it.
		/// </summary>
		private string role;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;

		private System.Windows.Forms.TabPage tabAllgemein;

		private SuchbedingungenListe ucSuchbedingungen;

		private SuchVoreinstellungenSuchPanel ucSuchPanel;

		private WindowsControlLibrary.FocusableGroupBox gbSuchparameter;

		private System.Windows.Forms.ImageList imageList1;

		private System.Windows.Forms.TabPage tabTabellen;

		private WindowsControlLibrary.SpecialControls.EditableListView lvTabellen;

		private System.Windows.Forms.ColumnHeader chTable;

		private System.Windows.Forms.ColumnHeader chAlias;

		private System.Windows.Forms.ColumnHeader chJoin;

		private System.Windows.Forms.ColumnHeader chColumn;

		private System.Windows.Forms.ColumnHeader chTag;

		private System.Windows.Forms.GroupBox groupBox1;
	
		private System.Windows.Forms.Button buInfo;

		private WindowsControlLibrary.BaseControls.ZephirComboBox cobModul;

		private FormularModul.FormularPicker ucFormular;

		private DatenbankfeldPicker ucSortierenNach;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAufsteigend;

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;

		private WindowsControlLibrary.BaseControls.ZephirLabel label2;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;

		private WindowsControlLibrary.BaseControls.ZephirLabel label3;

		private WindowsControlLibrary.BaseControls.ZephirLabel laDruckFormular;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;

		private WindowsControlLibrary.BaseControls.ZephirLabel laGehörtZu;

		private System.Windows.Forms.GroupBox gbGDPdU;

		private WindowsControlLibrary.BaseControls.ZephirLabel laDatumVon;

		private WindowsControlLibrary.BaseControls.ZephirLabel laBeschreibung;

		private WindowsControlLibrary.BaseControls.ZephirLabel laAdresse;

		private WindowsControlLibrary.BaseControls.ZephirLabel laFirma;

		private System.Windows.Forms.TextBox tbBeschreibung;

		private System.Windows.Forms.TextBox tbAdresse;

		private System.Windows.Forms.TextBox tbFirma;

		private WindowsControlLibrary.BaseControls.ZephirPanel panelGDPdU1;

		private System.Windows.Forms.ListView lvGDPdU1;

		private WindowsControlLibrary.BaseControls.ZephirLabel laSpalten;

		private System.Windows.Forms.ColumnHeader chGDPdUBelegPositionen;

		private WindowsControlLibrary.BaseControls.ZephirLabel laVersion;

		private System.Windows.Forms.TextBox tbVersion;

		private WindowsControlLibrary.BaseControls.ZephirLabel laSichtbarkeit;

		private WindowsControlLibrary.BaseControls.ZephirLabel laErstelltVon;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbErstelltVon;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbÖffentlich;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbPrivat;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbxUniqueResults;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbxReportDefinitionDrucken;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.GroupBox groupBox3;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbxLimitResults;

		protected System.Windows.Forms.ContextMenu ctxmenuExport;

		private System.Windows.Forms.ToolStripButton tsImport;

		private System.Windows.Forms.ToolStripButton tsGoBD;

		private System.Windows.Forms.ToolStripButton tsAnzeigen;

		private System.Windows.Forms.ToolStripSplitButton tsExport;

		private System.Windows.Forms.ToolStripMenuItem miBerichtExportieren;

		private System.Windows.Forms.ToolStripMenuItem miTabelleExpXML;

		private System.Windows.Forms.ToolStripMenuItem miTabelleExpTTX;

		private WindowsControlLibrary.BaseControls.ZephirLabel laDatumBis;

		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDatumBis;

		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDatumVon;

		/// <summary>
		/// Parameterless constructor for the forms designer; it throws as soon as a user is logged
		/// in, so runtime code must use one of the constructors that take a list type.
		/// </summary>
		public BerichtsgeneratorForm()
			: base(CallaTia.LizenzTyp.Grundmodul, "00")
		{
			InitializeComponent();
			if (User.Current != null)
			{
				throw new InvalidOperationException(Sprachtools.Translate("nur designer"));
			}
		}

		/// <summary>
		/// As the runtime constructor below, titled with the list type (the main window's GoBD and list handlers
		/// pass no name).
		/// </summary>
		public BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul Modul, CallaTia.LizenzTyp LT, string Role)
			: this(Modul, false, LT, Role, Modul.Bezeichnung)
		{
		}

		/// <summary>
		/// Same as the runtime constructor below, opened as a normal editor and not as a selection
		/// dialog, with Name used in the window title.
		/// </summary>
		public BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul Modul, CallaTia.LizenzTyp LT, string Role, string Name)
			: this(Modul, false, LT, Role, Name)
		{
		}

		/// <summary>
		/// The list type Modul chooses the saved reports the search panel lists and the forms offered;
		/// the GoBD types show the export settings of their table set on the Tabellen tab instead of
		/// the joins. Suche opens the form as a selection dialog (the chosen report is BenutzerReport).
		/// </summary>
		public BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul Modul, bool Suche, CallaTia.LizenzTyp LT, string Role, string Name)
			: base(LT, Role)
		{
			InitializeComponent();
			modul = Modul;
			role = Role;
			Text = Sprachtools.Translate("Berichtsgenerator") + " - " + Sprachtools.TranslateVar(Name);
			// The report-specific buttons are added to the base tool strip; tsGoBD is added
			// further down, and only for the GDPdU types.
			toolStripBase.Items.AddRange(new ToolStripItem[] { tsAnzeigen, tsImport, tsExport });
			// The search panel and the condition list are both limited to the same list type.
			ucSuchPanel.Modul = modul;
			ucSuchbedingungen.Modul = modul;
			// The combo box offers every list type; setting SelectedItem to modul afterwards
			// already runs cobModul_SelectedIndexChanged, which sets the form filter of
			// ucFormular.
			foreach (WindowsControlLibrary.Berichtsgenerator.Modul m in WindowsControlLibrary.Berichtsgenerator.Modul.GetValues())
			{
				cobModul.Items.Add(m);
			}
			cobModul.SelectedItem = modul;
			if (modul == WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBelege || modul == WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBuchungen)
			{
				// The table set follows the list type: GDPdUBelege gives BELEGPOSITIONEN,
				// GDPdUBuchungen gives BUCHUNGEN, and the items of its first table become the
				// checkable column list.
				gdpduTyp = new GDPdUTyp(modul == WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBelege ? GDPdUTyp.BELEGPOSITIONEN : GDPdUTyp.BUCHUNGEN);
				foreach (ListViewItem item in gdpduTyp.Tabellen[0].ListViewItems)
				{
					lvGDPdU1.Items.Add(item);
				}
				// The company field starts with the client's first firm name; it stays editable
				// and must not be empty for the GoBD export.
				tbFirma.Text = user.Mandant.Firma1;
				toolStripBase.Items.Add(tsGoBD);
				// lvTabellen and gbGDPdU both fill the whole Tabellen tab, so exactly one of them
				// is left visible.
				lvTabellen.Visible = false;
			}
			else
			{
				gbGDPdU.Visible = false;
			}
			// A single context menu serves both text boxes; its entry opens the language-variant
			// dialog for name and remarks together.
			ContextMenu sprachen = new ContextMenu(new MenuItem[] { new MenuItem(Sprachtools.Translate("Sprachvarianten"), miSprachvarianten_Click) });
			tbBezeichnung.ContextMenu = sprachen;
			tbBemerkungen.ContextMenu = sprachen;
			ucSuchPanel.ActiveListView.SelectedIndexChanged += ActiveListView_SelectedIndexChanged;
			ucSuchPanel.ActiveListView.ItemActivate += ActiveListView_ItemActivate;
			// The tabs are filled by TabLoader when shown; both loaders read BenutzerReport and so
			// need a loaded record.
			TabLoader.Add(tabAllgemein, TabAllgemeinLaden);
			TabLoader.Add(tabTabellen, TabJoinsLaden);
			// Runs last, once modul, the panels and the list-view event handlers are in place.
			InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
		}

		/// <summary>
		/// Current record of the base form cast to a report; it is null while no record is loaded,
		/// which most handlers below check first.
		/// </summary>
		public BenutzerReport BenutzerReport
		{
			get
			{
				return (BenutzerReport)Datensatz;
			}
		}

		/// <summary>
		/// Always sets the attribute named tag, whatever the parameter name suggests; Check_Check
		/// uses it to store a join's tag on its tree node.
		/// </summary>
		private void AddAttribute(XmlDocument XmlDoc, XmlNode XmlNode, string Attribute)
		{
			XmlNode node = XmlDoc.CreateAttribute("tag");
			node.Value = Attribute;
			XmlNode.Attributes.SetNamedItem(node);
		}

		/// <summary>
		/// Opens the given form as an MDI child of the main window, owned by this form.
		/// </summary>
		private void AddToMainWindow(Form F)
		{
			MdiHelper.AddChild(F, this);
		}

		/// <summary>
		/// The creator box is protected each time editing starts, since the creator comes from the
		/// record and is not entered by the user.
		/// </summary>
		protected override void AktionenBeiBearbeiten()
		{
			tbBezeichnung.Focus();
			if (FehlendeRollen().Count != 0)
			{
			}
			tbErstelltVon.Protected = true;
		}

		protected override void AktionenBeiNeu()
		{
			tbBezeichnung.Focus();
		}

		/// <summary>
		/// The choice to hide public reports is kept per user and per form type under the key
		/// BerichtPublicAusblenden, false by default; the null check skips it when the panel does
		/// not exist.
		/// </summary>
		protected override void BenutzereinstellungenLaden()
		{
			base.BenutzereinstellungenLaden();
			if (ucSuchPanel != null)
			{
				ucSuchPanel.PublicAusblenden = User.Current.GetBoolValue(GetType(), "BerichtPublicAusblenden", false);
			}
		}

		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern();
			if (ucSuchPanel != null)
			{
				User.Current.SetBoolValue(GetType(), "BerichtPublicAusblenden", ucSuchPanel.PublicAusblenden);
			}
		}

		/// <summary>
		/// Checks the report's joins and gives each placed join a Level and a Tag. First pass:
		/// exactly one Disjoint join is the main table at level 0, and every other join needs a
		/// non-empty unique alias, a join table and a join column. Second pass: joins are hung
		/// below their parent's alias in an XML tree, pass after pass, until all are placed or a
		/// pass places none. Returns false with JoinError set at the first broken rule.
		/// </summary>
		private bool Check_Check()
		{
			List<TableJoin> offeneVerknüpfungen = new List<TableJoin>(BenutzerReport.TableJoins.Count);
			Dictionary<string, TableJoin> verknüpfungNachAlias = new Dictionary<string, TableJoin>(BenutzerReport.TableJoins.Count);
			JoinError = "";
			TableJoin hauptVerknüpfung = null;
			foreach (TableJoin verknüpfung in BenutzerReport.TableJoins)
			{
				string alias = verknüpfung.Tabelle.Table.Alias;
				if (verknüpfung.JoinType == JoinType.Disjoint)
				{
					if (hauptVerknüpfung != null)
					{
						JoinError = Sprachtools.Translate("Es darf nur eine Hauptabelle (nicht verknüpfte Tabelle) existieren.");
						return false;
					}
					hauptVerknüpfung = verknüpfung;
					hauptVerknüpfung.Level = 0;
					// The main alias is added without the duplicate check; when a child with the
					// same alias came earlier in the list, Dictionary.Add throws here and the
					// caller shows the exception text instead.
					verknüpfungNachAlias.Add(alias, verknüpfung);
				}
				else
				{
					if (string.IsNullOrEmpty(alias))
					{
						JoinError = Sprachtools.Translate("Das Kürzel für die Tabelle '{0}' darf nicht leer sein.", Sprachtools.TranslateVar(verknüpfung.Tabelle.FriendlyName));
						return false;
					}
					if (verknüpfung.JoinTabelle == null)
					{
						JoinError = Sprachtools.Translate("Die Tabelle '{0}' ist mit keiner Tabelle verknüpft.", Sprachtools.TranslateVar(verknüpfung.Tabelle.FriendlyName));
						return false;
					}
					if (verknüpfung.JoinColumn == null)
					{
						JoinError = Sprachtools.Translate("Die Tabelle '{0}' ist mit keinem Tabellenfeld verknüpft.", Sprachtools.TranslateVar(verknüpfung.Tabelle.FriendlyName));
						return false;
					}
					// Aliases identify parents in the tree, so a repeated one is rejected; this
					// also catches a child reusing the main alias when the main join came first.
					if (verknüpfungNachAlias.ContainsKey(alias))
					{
						JoinError = Sprachtools.Translate("Das Kürzel '{0}' darf nicht mehrfach verwendet werden.", alias);
						return false;
					}
					verknüpfungNachAlias.Add(alias, verknüpfung);
					offeneVerknüpfungen.Add(verknüpfung);
				}
			}
			if (hauptVerknüpfung == null)
			{
				JoinError = Sprachtools.Translate("Es muß eine Haupttabelle (nicht verknüpfte Tabelle) existieren.");
				return false;
			}
			// The tree only serves to find parent nodes by alias and is dropped when the method
			// returns; Level and Tag on the joins are what remain.
			XmlDocument verknüpfungsBaum = new XmlDocument();
			XmlNode hauptKnoten = CreateNodeWithAttribute(verknüpfungsBaum, hauptVerknüpfung.Tabelle.Table.Alias);
			verknüpfungsBaum.AppendChild(hauptKnoten);
			// The main join always gets the tag 1; child tags are the parent's tag plus one
			// character, starting at 2.
			hauptVerknüpfung.Tag = "1";
			AddAttribute(verknüpfungsBaum, hauptKnoten, hauptVerknüpfung.Tag);
			// tagNummer keeps counting across all passes, so each placed join ends in a different
			// character, given in the order the joins are placed.
			int tagNummer = 2;
			while (offeneVerknüpfungen.Count > 0)
			{
				int i = 0;
				int platziert = 0;
				// A join is placed only when exactly one node carries its parent's alias;
				// otherwise it waits for a later pass. After RemoveAt, i is not advanced, because
				// the next join has moved into slot i.
				while (i < offeneVerknüpfungen.Count)
				{
					TableJoin kindVerknüpfung = offeneVerknüpfungen[i];
					XmlNodeList elternKnoten = verknüpfungsBaum.SelectNodes("//*[@alias='" + kindVerknüpfung.JoinTabelle.Tabelle.Table.Alias + "']");
					if (elternKnoten == null || elternKnoten.Count != 1)
					{
						i++;
						continue;
					}
					XmlNode kindKnoten = CreateNodeWithAttribute(verknüpfungsBaum, kindVerknüpfung.Tabelle.Table.Alias);
					elternKnoten[0].AppendChild(kindKnoten);
					TableJoin elternVerknüpfung = verknüpfungNachAlias[kindVerknüpfung.JoinTabelle.Tabelle.Table.Alias];
					kindVerknüpfung.Level = elternVerknüpfung.Level + 1;
					// Example: main A has tag 1; with the list [C joined to B, B joined to A], the
					// first pass skips C and gives B the tag 12, and the second pass gives C the
					// tag 12 plus 3, that is 123, at level 2.
					kindVerknüpfung.Tag = elternVerknüpfung.Tag + Zahl_zu_Tag(tagNummer);
					AddAttribute(verknüpfungsBaum, kindKnoten, kindVerknüpfung.Tag);
					offeneVerknüpfungen.RemoveAt(i);
					platziert++;
					tagNummer++;
				}
				// At least one join was placed, so another pass may now find the parents of the
				// rest.
				if (platziert != 0)
				{
					continue;
				}
				// A whole pass placed nothing: the remaining joins point to an alias that is not
				// in the tree, for example to each other in a cycle, and all their names go
				// comma-separated into the message.
				int nummer = 0;
				string tabellenNamen = "";
				foreach (TableJoin unverknüpft in offeneVerknüpfungen)
				{
					nummer++;
					tabellenNamen += Sprachtools.TranslateVar(unverknüpft.Tabelle.FriendlyName);
					if (nummer < offeneVerknüpfungen.Count)
					{
						tabellenNamen += ",";
					}
				}
				JoinError = Sprachtools.Translate("Die Tabelle(n) {0} sind nicht richtig verknüpft.", tabellenNamen);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a table element with the alias attribute but does not append it; the caller
		/// attaches it, and SelectNodes later finds it by that attribute.
		/// </summary>
		private XmlNode CreateNodeWithAttribute(XmlDocument XmlDoc, string Attribute)
		{
			XmlElement tabellenElement = XmlDoc.CreateElement("table");
			XmlNode node = XmlDoc.CreateAttribute("alias");
			node.Value = Attribute;
			tabellenElement.Attributes.SetNamedItem(node);
			return tabellenElement;
		}

		/// <summary>
		/// Creates a report of the current list type, inserts the standard joins and saves it
		/// before the optional filter condition below.
		/// </summary>
		protected override ZephirLockableDatenklasse DatensatzErstellen()
		{
			BenutzerReport benutzerReport = new BenutzerReport(modul);
			StandardJoins.StandardJoinsEinfügen(benutzerReport, true);
			benutzerReport.Save();
			try
			{
				// For purchase and sales documents the first join on a KundenTable gets one
				// condition, equal to the Lieferant or the Kunde partner type; the break leaves
				// any further customer joins without one.
				if (benutzerReport.Modul == WindowsControlLibrary.Berichtsgenerator.Modul.Einkaufsbelege || benutzerReport.Modul == WindowsControlLibrary.Berichtsgenerator.Modul.Verkaufsbelege)
				{
					foreach (TableJoin verknüpfung in benutzerReport.TableJoins)
					{
						KundenTable kundenTable = verknüpfung.Tabelle.Table as KundenTable;
						if (kundenTable == null)
						{
							continue;
						}
						FilterCondition filterCondition = new FilterCondition(benutzerReport);
						filterCondition.BenutzerlistenFeld = verknüpfung.GetBoundBenutzerlistenFeld(kundenTable.eTyp);
						filterCondition.ConditionType = ConditionType.Gleich;
						if (benutzerReport.Modul == WindowsControlLibrary.Berichtsgenerator.Modul.Einkaufsbelege)
						{
							filterCondition.Bezeichnung1 = GeschäftspartnerTyp.Lieferant.Bezeichnung;
							filterCondition.Von = GeschäftspartnerTyp.Lieferant.ID.ToString();
						}
						else
						{
							filterCondition.Bezeichnung1 = GeschäftspartnerTyp.Kunde.Bezeichnung;
							filterCondition.Von = GeschäftspartnerTyp.Kunde.ID.ToString();
						}
						filterCondition.Save();
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors here are only traced, so the saved report is still returned, possibly
				// without the condition.
				Trace.WriteLine(ex.Message);
			}
			return benutzerReport;
		}

		protected override ZephirLockableDatenklasse DatensatzKopieren()
		{
			// The copy is built from the current report through its copy constructor.
			return new BenutzerReport(BenutzerReport);
		}

		protected override ZephirLockableDatenklasse DatensatzLaden(int ID)
		{
			return new BenutzerReport(ID);
		}

		/// <summary>
		/// Copies the controls into the report before the base form saves it.
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			BenutzerReport.Bezeichnung = tbBezeichnung.Text;
			BenutzerReport.Bemerkungen = tbBemerkungen.Text;
			// The base-language variant is rewritten only when its plain text differs from the
			// box, so unchanged RTF formatting survives; variants in other languages are left as
			// they are.
			if (BenutzerReport.BezeichnungSprachvarianten != null)
			{
				foreach (SprachText bezeichnungVariante in BenutzerReport.BezeichnungSprachvarianten.Texte)
				{
					if (bezeichnungVariante.SprachID == User.Current.Sprache.BasisSprachID)
					{
						if (tbBezeichnung.Text != Converter.ConvertRtfToText(bezeichnungVariante.Rtf))
						{
							bezeichnungVariante.Rtf = Converter.ConvertTextToRtf(tbBezeichnung.Text);
						}
						break;
					}
				}
			}
			if (BenutzerReport.BemerkungenSprachvarianten != null)
			{
				foreach (SprachText bemerkungenVariante in BenutzerReport.BemerkungenSprachvarianten.Texte)
				{
					if (bemerkungenVariante.SprachID == User.Current.Sprache.BasisSprachID)
					{
						if (tbBemerkungen.Text != Converter.ConvertRtfToText(bemerkungenVariante.Rtf))
						{
							bemerkungenVariante.Rtf = Converter.ConvertTextToRtf(tbBemerkungen.Text);
						}
						break;
					}
				}
			}
			// Visibility has two states: anything but a checked Öffentlich button saves the report
			// as private.
			if (rbÖffentlich.Checked)
			{
				BenutzerReport.Zugriffsrecht = global::WaWi.Berichtsgenerator.BenutzerReport.ÖFFENTLICH;
			}
			else
			{
				BenutzerReport.Zugriffsrecht = global::WaWi.Berichtsgenerator.BenutzerReport.PRIVAT;
			}
			// GDPdU reports get no print form (FormularID 0) and keep the form's current list
			// type, whatever the combo box shows.
			if (modul == WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBelege || modul == WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBuchungen)
			{
				BenutzerReport.FormularID = 0;
				BenutzerReport.Modul = modul;
				return;
			}
			BenutzerReport.FormularID = ucFormular.FormularID;
			BenutzerReport.Modul = cobModul.SelectedItem as WindowsControlLibrary.Berichtsgenerator.Modul;
		}

		/// <summary>
		/// Shows the report through its form in a display window, but only after the save prompt
		/// has been answered positively.
		/// </summary>
		protected override void Drucken()
		{
			if (BenutzerReport == null || !Speicherabfrage())
			{
				return;
			}
			// A report already shown once is reset before it is shown again; Gedruckt is set again
			// only after the display form has been created.
			if (BenutzerReport.Gedruckt)
			{
				BenutzerReport.Reset();
			}
			// The definition table goes into the shared dsKonstrukt before the form check, so it
			// is replaced even when the form then turns out to be locked.
			dsKonstrukt = new DataSet("Tables");
			dsKonstrukt.Tables.Add(GetSuchBedingungenListe());
			// A FormularID without a row in formulare, 0 for example, gives null here and is
			// treated like a locked form.
			object gesperrt = dbConn.getScalar("SELECT bGesperrt FROM formulare WHERE FormularID=" + BenutzerReport.FormularID.ToString());
			if (gesperrt == null || Convert.ToBoolean(gesperrt))
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Formular ist gesperrt, bitte wählen sie ein Anderes."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			BerichtsAnzeigeForm form = GetAnzeigeFormular();
			BenutzerReport.Gedruckt = true;
			AddToMainWindow(form);
		}

		/// <summary>
		/// Exports the report through the user's database connection; a result of 1 reports
		/// success, -1 reports failure with the exporter's exception text when there is one, and
		/// any other result shows nothing.
		/// </summary>
		private void ExportBericht()
		{
			Fenvito.Berichtsgenerator.XMLExport berichtExport = new Fenvito.Berichtsgenerator.XMLExport();
			// A report that has never been saved (ID 0) is not exported.
			if (BenutzerReport == null || BenutzerReport.ID == 0)
			{
				return;
			}
			int ergebnis = berichtExport.ExportReport(User.Current.Datenbankverbindung, BenutzerReport.ID);
			if (ergebnis == 1)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Report wurde erfolgreich exportiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (ergebnis == -1)
			{
				string meldung = Sprachtools.Translate("Es ist ein Fehler beim Exportieren des Reports aufgetreten.\r\nBitte überprüfen sie, ob sich der Bericht anzeigen läßt und korrigieren sie die ggf. gemeldeten Fehler.");
				if (!string.IsNullOrEmpty(berichtExport.ExceptionMessage))
				{
					meldung = meldung + "\r\n\r\n(" + berichtExport.ExceptionMessage + ")";
				}
				MessageBox.Show(this, meldung, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Writes one tab-separated line per typed field of every join, alias then type name, with
		/// strings given the width 100, into a .ttx file the user picks.
		/// </summary>
		private void ExportTabellenDefinition_TTX()
		{
			if (BenutzerReport == null || BenutzerReport.ID == 0)
			{
				return;
			}
			bool exportiert = false;
			try
			{
				StringBuilder definition = new StringBuilder();
				foreach (TableJoin verknüpfung in BenutzerReport.TableJoins)
				{
					// Joins without a table or a field list are skipped, and so are fields without
					// a type.
					if (verknüpfung.Tabelle == null || verknüpfung.Tabelle.Fields == null)
					{
						continue;
					}
					foreach (BenutzerlistenFeld feld in verknüpfung.Tabelle.Fields)
					{
						if (feld == null || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Kein)
						{
							continue;
						}
						if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Datum || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.DatumEx)
						{
							definition.AppendFormat("{0}\tDate\r\n", feld.TableColumn.Alias);
						}
						else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Decimal || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.DecimalEx)
						{
							definition.AppendFormat("{0}\tNumber\r\n", feld.TableColumn.Alias);
						}
						else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Integer || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.IntegerEx)
						{
							definition.AppendFormat("{0}\tLong\r\n", feld.TableColumn.Alias);
						}
						else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Blob)
						{
							definition.AppendFormat("{0}\tBLOB\r\n", feld.TableColumn.Alias);
						}
						else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Boolean || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.BooleanEx)
						{
							definition.AppendFormat("{0}\tBoolean\r\n", feld.TableColumn.Alias);
						}
						else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.String || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.StringEx || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Unbekannt)
						{
							definition.AppendFormat("{0}\tString\t100\r\n", feld.TableColumn.Alias);
						}
						else
						{
							// Types inside the object-type range are written as Long like
							// integers; every other type falls back to String with width 100.
							int typ = (int)feld.Typ;
							if (typ >= WindowsControlLibrary.Berichtsgenerator.FeldTyp.MinObjectType && typ <= WindowsControlLibrary.Berichtsgenerator.FeldTyp.MaxObjectType)
							{
								definition.AppendFormat("{0}\tLong\r\n", feld.TableColumn.Alias);
							}
							else
							{
								definition.AppendFormat("{0}\tString\t100\r\n", feld.TableColumn.Alias);
							}
						}
					}
				}
				using (SaveFileDialog saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.Filter = "TTX " + Sprachtools.Translate("Dateien") + " (*.ttx)|*.ttx";
					// The default file name comes from the name box, with colon, backslash and
					// slash turned into underscores before GetValidFilename cleans the rest.
					string dateiname = tbBezeichnung.Text;
					dateiname = dateiname.Replace(':', '_').Replace('\\', '_').Replace('/', '_');
					saveFileDialog.FileName = FileSupport.GetValidFilename(dateiname, '_');
					if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					{
						// A failed write is ignored, so the success message simply does not
						// appear.
						try
						{
							using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
							{
								streamWriter.Write(definition.ToString());
								streamWriter.WriteLine();
							}
							exportiert = true;
						}
						catch
						{
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			if (exportiert)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Tabellendefinition wurde erfolgreich exportiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Builds an empty DataSet with one table named suche whose columns follow the same type
		/// mapping as the TTX export, and writes only its XML schema, no data.
		/// </summary>
		private void ExportTabellenDefinition_XML()
		{
			bool exportiert = false;
			if (BenutzerReport != null && BenutzerReport.ID != 0)
			{
				try
				{
					DataSet dataSet = new DataSet("resultset");
					DataTable table = dataSet.Tables.Add("suche");
					foreach (TableJoin verknüpfung in BenutzerReport.TableJoins)
					{
						if (verknüpfung.Tabelle == null || verknüpfung.Tabelle.Fields == null)
						{
							continue;
						}
						foreach (BenutzerlistenFeld feld in verknüpfung.Tabelle.Fields)
						{
							if (feld == null || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Kein)
							{
								continue;
							}
							if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Datum || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.DatumEx)
							{
								// A second field with the same alias, also one differing only in
								// case, makes Columns.Add throw; the outer catch traces that, and
								// no file or message follows.
								table.Columns.Add(feld.TableColumn.Alias, typeof(DateTime));
							}
							else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Decimal || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.DecimalEx)
							{
								table.Columns.Add(feld.TableColumn.Alias, typeof(decimal));
							}
							else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Integer || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.IntegerEx)
							{
								table.Columns.Add(feld.TableColumn.Alias, typeof(int));
							}
							else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Blob)
							{
								table.Columns.Add(feld.TableColumn.Alias, typeof(byte[]));
							}
							else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Boolean || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.BooleanEx)
							{
								table.Columns.Add(feld.TableColumn.Alias, typeof(bool));
							}
							else if (feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.String || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.StringEx || feld.Typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Unbekannt)
							{
								table.Columns.Add(feld.TableColumn.Alias, typeof(string));
							}
							else
							{
								int typ = (int)feld.Typ;
								if (typ >= WindowsControlLibrary.Berichtsgenerator.FeldTyp.MinObjectType && typ <= WindowsControlLibrary.Berichtsgenerator.FeldTyp.MaxObjectType)
								{
									table.Columns.Add(feld.TableColumn.Alias, typeof(int));
								}
								else
								{
									table.Columns.Add(feld.TableColumn.Alias, typeof(string));
								}
							}
						}
					}
					using (SaveFileDialog saveFileDialog = new SaveFileDialog())
					{
						// Unlike the TTX export, the default file name comes from the report's
						// translated name and not from the text box.
						string dateiname = BenutzerReport.BezeichnungÜbersetzt.Replace(':', '_').Replace('\\', '_').Replace('/', '_');
						saveFileDialog.Filter = "XML Dateien (*.xml)|*.xml";
						saveFileDialog.FileName = FileSupport.GetValidFilename(dateiname, '_');
						Trace.WriteLine(saveFileDialog.FileName);
						if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
						{
							try
							{
								dataSet.WriteXmlSchema(saveFileDialog.FileName);
								exportiert = true;
							}
							catch
							{
							}
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.Message);
				}
			}
			if (exportiert)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Tabellendefinition wurde erfolgreich exportiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Shows the role names from FehlendeRollen that lack the NEW right and returns true when
		/// it did; a null list is computed here, and an empty list returns false with no message.
		/// </summary>
		private bool FehlendeRechteMeldung(ArrayList FehlendeRollen)
		{
			if (FehlendeRollen == null)
			{
				FehlendeRollen = global::WaWi.Berichtsgenerator.BerichtsgeneratorForm.FehlendeRollen();
			}
			if (FehlendeRollen.Count == 0)
			{
				return false;
			}
			string meldung = Sprachtools.Translate("Um Tabellen hinzufügen zu können, benötigen Sie noch die Rechte \r\n'Lesen', 'Schreiben' und 'Erstellen' für folgende Rollen:\r\n\r\n");
			foreach (string FehlendeRolle in FehlendeRollen)
			{
				meldung = meldung + Roles.GetRoleName(FehlendeRolle) + "\r\n";
			}
			MessageBox.Show(this, meldung, Sprachtools.S_ZEPHIR_Sicherheit, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return true;
		}

		/// <summary>
		/// Virtual, so a derived form can supply another display form; it gets the report, the
		/// licence types and the role of this form.
		/// </summary>
		protected virtual BerichtsAnzeigeForm GetAnzeigeFormular()
		{
			return new BerichtsAnzeigeForm(BenutzerReport, lizenzTypen, Rolle);
		}

		/// <summary>
		/// Searches the bound fields of all joins, in join order, for the first whose alias matches
		/// case-insensitively; a match on Alias2 instead sets UseOldAlias on the returned field,
		/// and no match gives null.
		/// </summary>
		protected BoundBenutzerlistenFeld GetField(string FieldName)
		{
			foreach (TableJoin verknüpfung in BenutzerReport.TableJoins)
			{
				foreach (BoundBenutzerlistenFeld feld in BenutzerlistenFeld.ListBoundFields(verknüpfung))
				{
					if (string.Compare(feld.Alias, FieldName, ignoreCase: true) == 0)
					{
						return feld;
					}
					if (string.Compare(feld.Alias2, FieldName, ignoreCase: true) == 0)
					{
						feld.UseOldAlias = true;
						return feld;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the report-definition table for the display form: a leading row, one row per join
		/// sorted by join kind, then rows for name, remarks, form and options, and finally the
		/// formatted search conditions merged in.
		/// </summary>
		private DataTable GetSuchBedingungenListe()
		{
			DataTable suchBedingungenFormatiert = ucSuchbedingungen.GetSuchBedingungenFormatiert();
			DataTable verknüpfungsZeilen = new DataTable("Tables");
			verknüpfungsZeilen.Columns.Add("Table");
			verknüpfungsZeilen.Columns.Add("C1");
			verknüpfungsZeilen.Columns.Add("C2");
			verknüpfungsZeilen.Columns.Add("C3");
			verknüpfungsZeilen.Columns.Add("C4");
			verknüpfungsZeilen.Columns.Add("Tag", typeof(int));
			// The first row carries only the Tag value 3 and no text.
			verknüpfungsZeilen.Rows.Add(new object[6] { null, null, null, null, null, 3 });
			foreach (TableJoin verknüpfung in BenutzerReport.TableJoins)
			{
				object[] zeile = new object[6]
				{
					Sprachtools.TranslateVar(verknüpfung.Tabelle.FriendlyName),
					verknüpfung.Tabelle.Table.Alias,
					null,
					null,
					null,
					null
				};
				// C2 holds the join kind: --- for the main table, IV for inner joins and LV for
				// every other kind.
				if (verknüpfung.JoinType == JoinType.Disjoint)
				{
					zeile[2] = "---";
				}
				else if (verknüpfung.JoinType == JoinType.InnerJoin)
				{
					zeile[2] = "IV";
				}
				else
				{
					zeile[2] = "LV";
				}
				if (verknüpfung.JoinTabelle != null)
				{
					zeile[3] = $"{Sprachtools.TranslateVar(verknüpfung.JoinTabelle.Tabelle.FriendlyName)} [{verknüpfung.JoinTabelle.Tabelle.Table.Alias}]";
					// A join that has a join table but no join column is skipped and gets no row.
					if (verknüpfung.JoinColumn == null)
					{
						continue;
					}
					zeile[4] = verknüpfung.JoinColumn.Alias;
				}
				else
				{
					zeile[3] = "---";
					zeile[4] = "---";
				}
				zeile[5] = 4;
				verknüpfungsZeilen.Rows.Add(zeile);
			}
			// Sorting by C2 then Table orders the join rows by join kind and name; the rows added
			// after ToTable stay behind them in the order they were added.
			DataView defaultView = verknüpfungsZeilen.DefaultView;
			defaultView.Sort = "C2, Table";
			DataTable definition = defaultView.ToTable();
			definition.Rows.Add(new object[6]
			{
				null,
				Sprachtools.Translate("Bezeichnung"),
				BenutzerReport.BezeichnungÜbersetzt,
				null,
				null,
				-1
			});
			string wert = BenutzerReport.BemerkungenÜbersetzt;
			if (!string.IsNullOrEmpty(wert))
			{
				definition.Rows.Add(new object[6]
				{
					null,
					Sprachtools.Translate("Bemerkung"),
					wert,
					null,
					null,
					0
				});
			}
			// The parts decoded from FormularID fill the Kennung text of the form row.
			Tools.DecodeID(BenutzerReport.FormularID, out int ThisModulNr, out int Maske, out int SubMaske, out int Variante);
			wert = dbConn.gettext("SELECT aName FROM formulare WHERE FormularID=" + BenutzerReport.FormularID.ToString());
			// The stored form name is JSON read through ZJson for the user's ISO 639-2/B language
			// code; a missing or empty name leaves the cell empty.
			wert = ((!string.IsNullOrEmpty(wert)) ? new ZJson(User.Current.ISO639_2B, wert).GetString() : "");
			definition.Rows.Add(new object[6]
			{
				null,
				Sprachtools.Translate("Formular"),
				wert,
				Sprachtools.Translate("Kennung"),
				Sprachtools.Translate("Modul: Benutzerlisten; Maske: {0}; Submaske: {1}; Variante: {2}\r\nGehört zu: {3}", Maske, SubMaske, Variante, cobModul.Text),
				1
			});
			wert = "";
			// The options row is added only when at least one of the two options is set; with both
			// set it reads Duplikate ausblenden / Datensätze begrenzen.
			if (BenutzerReport.EindeutigeDatensätze)
			{
				wert = Sprachtools.Translate("Duplikate ausblenden");
			}
			if (BenutzerReport.DatensätzeEinschränken)
			{
				if (wert.Length > 0)
				{
					wert += " / ";
				}
				wert += Sprachtools.Translate("Datensätze begrenzen");
			}
			if (wert.Length > 0)
			{
				definition.Rows.Add(new object[6]
				{
					null,
					Sprachtools.Translate("Optionen"),
					wert,
					null,
					null,
					2
				});
			}
			// The formatted search conditions come last; Merge adds their rows and any columns the
			// definition table lacks.
			definition.Merge(suchBedingungenFormatiert, preserveChanges: true);
			return definition;
		}

		/// <summary>
		/// Imports a report definition as a new report; an open report first goes through the save
		/// prompt and edit mode is left. Returns true with the new ID only when the importer
		/// reports 1; a refused save prompt gives ID 0.
		/// </summary>
		private bool ImportBericht(out int ReportID)
		{
			XMLImport berichtImport = new XMLImport();
			if (BenutzerReport != null)
			{
				if (!Speicherabfrage())
				{
					ReportID = 0;
					return false;
				}
				Editiermodus(false);
			}
			int ergebnis = berichtImport.ImportReport(User.Current.Datenbankverbindung, out ReportID);
			if (ergebnis == 1)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Report wurde erfolgreich importiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return true;
			}
			if (ergebnis == -1)
			{
				string meldung = Sprachtools.Translate("Es ist ein Fehler beim Importieren des Reports aufgetreten.");
				if (!string.IsNullOrEmpty(berichtImport.ExceptionMessage))
				{
					meldung = meldung + "\r\n\r\n(" + berichtImport.ExceptionMessage + ")";
				}
				MessageBox.Show(this, meldung, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return false;
		}

		/// <summary>
		/// Delete means the selected join when the join list has the focus, otherwise the whole
		/// report through the base form; nothing happens while the delete button is disabled.
		/// </summary>
		protected override void Löschen()
		{
			if (!tsLöschen.Enabled)
			{
				return;
			}
			if (lvTabellen.Focused)
			{
				lvTabellen_ItemLöschen(null, null);
			}
			else
			{
				base.Löschen();
			}
		}

		/// <summary>
		/// After a successful save the creator box is refreshed from the saved record.
		/// </summary>
		protected override bool Speichern()
		{
			bool gespeichert = base.Speichern();
			if (gespeichert)
			{
				tbErstelltVon.Text = ((BenutzerReport.ErstelltVon != null) ? BenutzerReport.ErstelltVon.VollName : "");
			}
			return gespeichert;
		}

		/// <summary>
		/// Fills the Allgemein tab from the report; any exception goes to a notification instead of
		/// leaving the form half-built silently.
		/// </summary>
		private void TabAllgemeinLaden()
		{
			try
			{
				tbBezeichnung.Text = BenutzerReport.BezeichnungÜbersetzt;
				tbBemerkungen.Text = BenutzerReport.BemerkungenÜbersetzt;
				if (tbBemerkungen.Text == "" || tbBemerkungen.Text == "")
				{
					tbBemerkungen.Font = WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte.Font;
				}
				tbErstelltVon.Text = ((BenutzerReport.ErstelltVon != null) ? BenutzerReport.ErstelltVon.VollName : "");
				ucSuchbedingungen.BenutzerReport = BenutzerReport;
				ucFormular.FormularID = BenutzerReport.FormularID;
				// Setting the combo box runs cobModul_SelectedIndexChanged, which changes the form
				// filter and the modul field to the report's type.
				cobModul.SelectedItem = BenutzerReport.Modul;
				rbPrivat.Checked = BenutzerReport.Zugriffsrecht == global::WaWi.Berichtsgenerator.BenutzerReport.PRIVAT;
				rbÖffentlich.Checked = !rbPrivat.Checked;
				// Setting these boxes runs their CheckedChanged handlers, which write the same
				// values back into the report.
				cbxUniqueResults.Checked = BenutzerReport.EindeutigeDatensätze;
				cbxLimitResults.Checked = BenutzerReport.DatensätzeEinschränken;
				cbxReportDefinitionDrucken.Checked = BenutzerReport.ReportdefinitionDrucken;
				ucSuchPanel.ActiveListView.Focus();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Fills the Tabellen tab by rechecking and listing the joins; exceptions become
		/// notifications.
		/// </summary>
		private void TabJoinsLaden()
		{
			try
			{
				VerknüpfungenListeLaden();
				ucSuchPanel.ActiveListView.Focus();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Role permissions can only disable buttons that the base form enabled. Import stores a new
		/// report, so with write access it is enabled only with the right that Neu needs (licence and role).
		/// </summary>
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			// Anzeigen needs a record and a chosen form, Export and GoBD only a record.
			tsAnzeigen.Enabled = Datensatz != null && ucFormular.FormularID != 0;
			tsExport.Enabled = Datensatz != null;
			tsGoBD.Enabled = Datensatz != null;
			if (!User.Current.RolePermission(role, RoleAccess.NEW))
			{
				tsNeu.Enabled = false;
			}
			if (!User.Current.RolePermission(role, RoleAccess.DELETE))
			{
				tsLöschen.Enabled = false;
			}
			if (!User.Current.RolePermission(role, RoleAccess.WRITE))
			{
				tsBearbeiten.Enabled = false;
				tsKopieren.Enabled = false;
				tsImport.Enabled = false;
			}
			else
			{
				tsImport.Enabled = HatRecht(RoleAccess.NEW);
			}
		}

		/// <summary>
		/// The search panel redraws the row of the current report.
		/// </summary>
		protected override void UpdateListViewItem(ListViewItem item)
		{
			ucSuchPanel.UpdateListViewItem(item, BenutzerReport);
		}

		/// <summary>
		/// Rechecks the joins and rebuilds the join list, marking each join that could not be
		/// placed and showing its error message in the tag column.
		/// </summary>
		private void VerknüpfungenListeLaden()
		{
			bool verknüpfungenGültig;
			try
			{
				for (int i = 0; i < BenutzerReport.TableJoins.Count; i++)
				{
					// Every tag is reset to the marker ! followed by a space, so that joins
					// Check_Check does not place keep it.
					BenutzerReport.TableJoins[i].Tag = "! ";
				}
				verknüpfungenGültig = Check_Check();
			}
			catch (Exception ex)
			{
				verknüpfungenGültig = false;
				JoinError = Sprachtools.Translate("Ausnahme aufgetreten: {0}", ex.Message);
			}
			// On failure only the joins still carrying the marker get the message appended; placed
			// joins keep their tag. When the first pass fails, no join is placed yet and all of
			// them are marked.
			if (!verknüpfungenGültig)
			{
				for (int j = 0; j < BenutzerReport.TableJoins.Count; j++)
				{
					if (BenutzerReport.TableJoins[j].Tag == "! ")
					{
						BenutzerReport.TableJoins[j].Tag += JoinError;
					}
				}
			}
			lvTabellen.Empty();
			foreach (TableJoin verknüpfung in BenutzerReport.TableJoins)
			{
				TableJoin joinTabelle = verknüpfung.JoinTabelle;
				ListViewItem eintrag = lvTabellen.CreateNewItem(verknüpfung);
				eintrag.SubItems[chAlias.Index].Text = verknüpfung.Tabelle.Table.Alias;
				eintrag.SubItems[chTable.Index].Text = Sprachtools.TranslateVar(verknüpfung.Tabelle.FriendlyName);
				// The join column shows the join type's picto, then the joined table's name with
				// its alias in parentheses, or dashes for the main table.
				eintrag.SubItems[chJoin.Index].Text = $"{JoinType.Picto((int)verknüpfung.JoinType)} {((joinTabelle == null) ? "  - - -" : Sprachtools.TranslateVar(joinTabelle.Tabelle.FriendlyName))} {((joinTabelle == null) ? "" : $"({joinTabelle.Tabelle.Table.Alias})")}";
				eintrag.SubItems[chColumn.Index].Text = ((verknüpfung.JoinColumn == null) ? " - - -" : verknüpfung.JoinColumn.Qualifiedübersetzt);
				eintrag.SubItems[chTag.Index].Text = verknüpfung.Tag;
				// Joins still marked with ! are drawn white on red.
				if (verknüpfung.Tag.StartsWith("!", StringComparison.InvariantCulture))
				{
					eintrag.ForeColor = Color.White;
					eintrag.BackColor = Color.Red;
				}
			}
			lvTabellen.SortBy();
		}

		/// <summary>
		/// Turns a tag number into one character: 2 to 9 stay digits, 10 becomes A (10 + 55 = 65),
		/// 11 becomes B and 35 becomes Z; numbers above 35 give the characters that follow Z.
		/// </summary>
		private string Zahl_zu_Tag(int Zahl)
		{
			if (Zahl > 9)
			{
				return Convert.ToChar(Zahl + 55).ToString();
			}
			return Zahl.ToString();
		}
		
		/// <summary>
		/// Lists which of eight fixed role codes the current user lacks the NEW right for; an empty
		/// list means all of them are granted.
		/// </summary>
		public static ArrayList FehlendeRollen()
		{
			ArrayList rollen = new ArrayList();
			if (!User.Current.RolePermission("2D", RoleAccess.NEW))
			{
				rollen.Add("2D");
			}
			if (!User.Current.RolePermission("2E", RoleAccess.NEW))
			{
				rollen.Add("2E");
			}
			if (!User.Current.RolePermission("2F", RoleAccess.NEW))
			{
				rollen.Add("2F");
			}
			if (!User.Current.RolePermission("AE", RoleAccess.NEW))
			{
				rollen.Add("AE");
			}
			if (!User.Current.RolePermission("2C", RoleAccess.NEW))
			{
				rollen.Add("2C");
			}
			if (!User.Current.RolePermission("37", RoleAccess.NEW))
			{
				rollen.Add("37");
			}
			if (!User.Current.RolePermission("62", RoleAccess.NEW))
			{
				rollen.Add("62");
			}
            if (!User.Current.RolePermission("55", RoleAccess.NEW))
            {
                rollen.Add("55");
            }
            return rollen;
		}

		#region Ereignishandler

		/// <summary>
		/// Activating a report in the search list starts editing, but only with the write right and
		/// an enabled edit button.
		/// </summary>
		private void ActiveListView_ItemActivate(object sender, EventArgs e)
		{
			if (User.Current.RolePermission(role, RoleAccess.WRITE) && tsBearbeiten.Enabled)
			{
				Bearbeiten();
			}
		}

		protected override void ActiveListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The GoBD inputs are not part of the report; their values are copied before the base
			// handler runs and written back afterwards, so they stay as typed when another report
			// is selected.
			string adresse = tbAdresse.Text;
			string version = tbVersion.Text;
			string firma = tbFirma.Text;
			string beschreibung = tbBeschreibung.Text;
			DatabaseLibrary.ZephirDate datumVon = ucDatumVon.ZephirValue;
			DatabaseLibrary.ZephirDate datumBis = ucDatumBis.ZephirValue;
			base.ActiveListView_SelectedIndexChanged(sender, e);
			tbAdresse.Text = adresse;
			tbVersion.Text = version;
			tbFirma.Text = firma;
			tbBeschreibung.Text = beschreibung;
			ucDatumVon.ZephirValue = datumVon;
			ucDatumBis.ZephirValue = datumBis;
		}

		/// <summary>
		/// Tells the user which forms can be picked: module Benutzerlisten with the list type's ID
		/// as Maske.
		/// </summary>
		private void buInfo_Click(object sender, System.EventArgs e)
		{
			string message = Sprachtools.Translate("Formulare mit folgenden Spezifikationen können ausgewählt werden:\r\r" + 
				"Modul:        Benutzerlisten\r" +
				"Maske:       {0}\r" +
				"Submaske: (variabel)\r" +
				"Variante:    (variabel)", modul.ID);
			MessageBox.Show(this, message, Sprachtools.Translate("Formulargruppe"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// The three option boxes write straight into the report instead of waiting for
		/// DatenÜbernehmen; with no record loaded they change nothing.
		/// </summary>
		private void cbxLimitResults_CheckedChanged(object sender, System.EventArgs e)
		{
			if (BenutzerReport != null)
			{
				BenutzerReport.DatensätzeEinschränken = cbxLimitResults.Checked;
			}
		}

		private void cbxReportDefinitionDrucken_CheckedChanged(object sender, System.EventArgs e)
		{
			if (BenutzerReport != null)
			{
				BenutzerReport.ReportdefinitionDrucken = cbxReportDefinitionDrucken.Checked;
			}
		}

		private void cbxUniqueResults_CheckedChanged(object sender, System.EventArgs e)
		{
			if (BenutzerReport != null)
			{
				BenutzerReport.EindeutigeDatensätze = cbxUniqueResults.Checked;
			}
		}

		/// <summary>
		/// Follows the chosen list type: ucFormular is filtered to it and the modul field is
		/// replaced.
		/// </summary>
		private void cobModul_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cobModul.SelectedItem == null)
			{
				return;
			}
			WindowsControlLibrary.Berichtsgenerator.Modul modul = cobModul.SelectedItem as WindowsControlLibrary.Berichtsgenerator.Modul;
			if (modul != null)
			{
				// Only forms of the Benutzerlisten module whose Maske equals the list type's ID
				// are offered, with the general submask.
				ucFormular.FormularFilter = Tools.EncodeID(ModulNummer.Benutzerlisten, (Formular.Maske)modul.ID, Formular.SubMaske.generell, 0);
				this.modul = modul;
			}
		}

		/// <summary>
		/// Edits the first selected join in the join dialog. The guard returns only when the form
		/// is out of edit mode and the edit button is disabled, so either one is enough to allow
		/// changes.
		/// </summary>
		private void lvTabellen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled) return;
			if (lvTabellen.SelectedItems.Count == 0)
			{
				return;
			}
			TableJoin tableJoin = lvTabellen.SelectedItems[0].Tag as TableJoin;
			using (JoinTabelleDialog joinTabelleDialog = new JoinTabelleDialog(BenutzerReport, tableJoin))
			{
				// The alias is read before the dialog, which may rename the table.
				string alterAlias = tableJoin.Tabelle.Table.Alias;
				if (joinTabelleDialog.ShowDialog(this) == DialogResult.OK)
				{
					tableJoin.Save();
					if (alterAlias != tableJoin.Tabelle.Table.Alias)
					{
						// Join columns that still refer to the renamed table by its old alias are
						// moved to the new one, so the joins below it still find their parent.
						for (int i = 0; i < BenutzerReport.TableJoins.Count; i++)
						{
							BoundBenutzerlistenFeld joinColumn = BenutzerReport.TableJoins[i].JoinColumn;
							if (joinColumn != null && joinColumn.TableColumn.Table.Alias == alterAlias)
							{
								joinColumn.TableColumn.Table.OverrideAlias(tableJoin.Tabelle.Table.Alias);
							}
						}
					}
					// Reloading also reruns the join check and recomputes every tag.
					VerknüpfungenListeLaden();
				}
			}
		}

		private void lvTabellen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled) return;
			// The new join is saved and added to the report's list only when the dialog ends with
			// OK; a cancelled dialog leaves the report unchanged.
			TableJoin tableJoin = new TableJoin(BenutzerReport);
			using (JoinTabelleDialog joinTabelleDialog = new JoinTabelleDialog(BenutzerReport, tableJoin))
			{
				if (joinTabelleDialog.ShowDialog(this) == DialogResult.OK)
				{
					tableJoin.Save();
					BenutzerReport.TableJoins.Add(tableJoin);
					VerknüpfungenListeLaden();
				}
			}
		}

		private void lvTabellen_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled) return;
			// After confirmation only the first selected row is deleted, even when several are
			// selected.
			if (lvTabellen.SelectedItems.Count != 0 && MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Verknüpfung wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				TableJoin tableJoin = lvTabellen.SelectedItems[0].Tag as TableJoin;
				// Delete is called on the join right away, apart from saving the report, and then
				// it is removed from the report's list and the list view.
				tableJoin.Delete();
				BenutzerReport.TableJoins.Remove(tableJoin);
				lvTabellen.DeleteItem(tableJoin);
				VerknüpfungenListeLaden();
			}
		}

		private void miBerichtExportieren_Click(object sender, System.EventArgs e)
		{
			ExportBericht();
		}

		/// <summary>
		/// Edits all language variants of name and remarks in one dialog and copies the
		/// base-language texts back into the text boxes.
		/// </summary>
		private void miSprachvarianten_Click(object sender, EventArgs e)
		{
			using (BerichtSprachvariantenDlg berichtSprachvariantenDlg = new BerichtSprachvariantenDlg(BenutzerReport, tbBezeichnung.Text, tbBemerkungen.Text))
			{
				if (berichtSprachvariantenDlg.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// Both tabs prepare their texts before the record is marked as changed; as the
				// boxes then match the base-language texts, DatenÜbernehmen leaves the RTF set by
				// the dialog alone.
				berichtSprachvariantenDlg.tabart1.SpeichernVorbereiten();
				berichtSprachvariantenDlg.tabart2.SpeichernVorbereiten();
				DatensatzWurdeVerändert();
				string bezeichnung = "";
				string bemerkungen = "";
				foreach (SprachText bezeichnungVariante in berichtSprachvariantenDlg.tabart1.MehrsprachenText.Texte)
				{
					if (bezeichnungVariante.SprachID == User.Current.Sprache.BasisSprachID)
					{
						bezeichnung = Converter.ConvertRtfToText(bezeichnungVariante.Rtf);
						if (bezeichnung != tbBezeichnung.Text)
						{
							tbBezeichnung.Text = bezeichnung;
						}
					}
				}
				foreach (SprachText bemerkungenVariante in berichtSprachvariantenDlg.tabart2.MehrsprachenText.Texte)
				{
					if (bemerkungenVariante.SprachID == User.Current.Sprache.BasisSprachID)
					{
						bemerkungen = Converter.ConvertRtfToText(bemerkungenVariante.Rtf);
						if (bemerkungen != tbBemerkungen.Text)
						{
							tbBemerkungen.Text = bemerkungen;
						}
					}
				}
			}
		}

		private void miTabelleExpTTX_Click(object sender, EventArgs e)
		{
			ExportTabellenDefinition_TTX();
		}

		private void miTabelleExpXML_Click(object sender, EventArgs e)
		{
			ExportTabellenDefinition_XML();
		}

		/// <summary>
		/// Lets the base form handle its own buttons first, then handles Anzeigen, GoBD, Import and
		/// the Export split button.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			base.OnToolstripItemClick(e);
			if (e.ClickedItem == tsAnzeigen)
			{
				Drucken();
			}
			else
			{
				if (e.ClickedItem == tsGoBD)
				{
					// The GoBD checks stop at the first missing input and return before
					// UpdateButtons is reached.
					if (BenutzerReport == null)
					{
						MessageBox.Show(this, Sprachtools.Translate("Erstellen Sie zunächst einen Bericht oder wählen Sie einen aus der Tabelle 'Benutzerlisten' aus."), Sprachtools.Translate("Kein Bericht ausgewählt"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// Firma, Adresse and Version must be filled; an empty description gets a
					// default text further down.
					if (tbAdresse.Text == "" || tbFirma.Text == "" || tbVersion.Text == "")
					{
						MessageBox.Show(this, Sprachtools.Translate("Um den Export durchführen zu können, müssen folgende Informationen in der Registerkarte Optionen angeben werden:\r\n\r\nFirma :\tDer Mandantenname (Name des überprüften Unternehmens)\r\nAnschrift:\tHauptadresse des Unternehmens\r\nVersion:\tVersionsnummer des Exports\r\n"), Sprachtools.Translate("Fehlende Angaben"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// Both dates are required; the Tabellen tab is brought to the front and the
					// date pickers are unprotected so that the user can enter them.
					if (ucDatumVon.ZephirValue == null || ucDatumBis.ZephirValue == null)
					{
						MessageBox.Show(this, Sprachtools.Translate("Um den Export durchführen zu können, muss der Zeitraum für jeden Bereicht einzeln angegeben werden."), Sprachtools.Translate("Fehlende Angaben"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						if (tcFormular.SelectedTab != tabTabellen)
						{
							tcFormular.SelectedTab = tabTabellen;
						}
						ucDatumBis.Protected = false;
						ucDatumVon.Protected = false;
						ucDatumVon.Focus();
						return;
					}
					string fortschrittMeldung = "";
					string schlüsselSpalte = "";
					// The key column and the progress text follow the table set, and the table
					// gets the list items with the user's current checks.
					if (gdpduTyp.Typ == GDPdUTyp.BELEGPOSITIONEN)
					{
						schlüsselSpalte = "b_belegID";
						gdpduTyp.Tabellen[0].ListViewItems = lvGDPdU1.Items;
						fortschrittMeldung = Sprachtools.Translate("Exportiere Belegpositionen...");
					}
					if (gdpduTyp.Typ == GDPdUTyp.BUCHUNGEN)
					{
						schlüsselSpalte = "bv_buchungvorgangID";
						gdpduTyp.Tabellen[0].ListViewItems = lvGDPdU1.Items;
						fortschrittMeldung = Sprachtools.Translate("Exportiere Buchungen...");
					}
					// Neither table set matched, so there is nothing to export.
					if (schlüsselSpalte == "")
					{
						return;
					}
					// The key column must be among the report's bound fields, found by alias or
					// old alias.
					BoundBenutzerlistenFeld field = GetField(schlüsselSpalte);
					if (field == null)
					{
						using (WindowsControlLibrary.BugReporterDialoge.ErrorDialog errorDialog = new WindowsControlLibrary.BugReporterDialoge.ErrorDialog(new ApplicationException(Sprachtools.Translate("Tabellenspalte 'b_belegID' nicht gefunden.\r\nDefinition der Table-Joins prüfen."))))
						{
							errorDialog.ExitOnButtonClick = false;
							errorDialog.ShowDialog(this);
						}
					}
					else
					{
						int congType = 1;
						using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
						{
							folderBrowserDialog.Description = Sprachtools.Translate("Zielverzeichnis auswählen");
							folderBrowserDialog.SelectedPath = "C:\\";
							if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
							{
								List<BoundBenutzerlistenFeld> felder = new List<BoundBenutzerlistenFeld>();
								felder.Add(field);
								// The query selects only the key column, with no extra entries, 0
								// and no sort order; the exporter gets its query text.
								Querygenerator querygenerator = new Querygenerator(BenutzerReport, felder, new List<string>(), 0, SortOrder.None);
								string zielverzeichnis = "";
								zielverzeichnis = folderBrowserDialog.SelectedPath;
								// The exporter gets the folder with a trailing backslash.
								if (!zielverzeichnis.EndsWith("\\"))
								{
									zielverzeichnis += "\\";
								}
								string beschreibung = tbBeschreibung.Text;
								if (string.IsNullOrEmpty(beschreibung))
								{
									// The default description names the database date as
									// dd.MM.yyyy and the client's first firm name.
									beschreibung = "Datentraegerueberlassung nach GoBD vom " + user.Datenbankverbindung.GetDate().ToString("dd.MM.yyyy") + " durch " + user.Mandant.Firma1;
								}
								GDPdUExporter exporter = new GDPdUExporter();
								string ergebnis = exporter.GDPdUExport(zielverzeichnis, querygenerator.QueryString, schlüsselSpalte, congType, gdpduTyp, tbVersion.Text, tbFirma.Text, tbAdresse.Text, beschreibung, fortschrittMeldung, BeiKonfliktFragen: true, ucDatumVon.ZephirValue, ucDatumBis.ZephirValue);
								// The main window is selected again once the exporter returns.
								ZephirBaseForm2.MainWindow.Select();
								// The exporter's result text decides the message: one space means
								// abort by the user, two spaces mean no records, an empty text
								// means success, and any other text is shown as the error.
								if (ergebnis == " ")
								{
									MessageBox.Show(this, Sprachtools.Translate("Abbruch durch Benutzer"), Sprachtools.Translate("GoBD-Export"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								else if (ergebnis == "  ")
								{
									MessageBox.Show(this, Sprachtools.Translate("Keine Datensätze gefunden"), Sprachtools.Translate("GoBD-Export"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								else if (ergebnis == "")
								{
									MessageBox.Show(this, Sprachtools.Translate("Export nach '{0}' erfolgreich.", zielverzeichnis), Sprachtools.Translate("GoBD-Export"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									MessageBox.Show(this, ergebnis, Sprachtools.Translate("Fehler GoBD-Export"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
							}
						}
					}
				}
				else if (e.ClickedItem == tsImport)
				{
					// After a successful import the search is run again and the new report is
					// selected when its row is found by ID.
					if (ImportBericht(out var ReportID))
					{
						ucSuchPanel.SucheBeginnen();
						ListViewItem eintrag = ucSuchPanel.ActiveListView.FindByTag(ReportID);
						if (eintrag != null)
						{
							eintrag.Selected = true;
						}
					}
				}
				else if (e.ClickedItem == tsExport && tsExport.ButtonPressed)
				{
					// A click on the main part of the split button opens its menu too, so every
					// export goes through one of the three entries.
					tsExport.ShowDropDown();
				}
			}
			// The buttons are recalculated after each click, except when a GoBD check has returned
			// early.
			UpdateButtons();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The print key shows the report and is then still passed on to the base handling.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken))
			{
				Drucken();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BerichtsgeneratorForm));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.gbSuchparameter = new WindowsControlLibrary.FocusableGroupBox();
			this.ucSuchbedingungen = new SuchbedingungenListe();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbxLimitResults = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbxUniqueResults = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbxReportDefinitionDrucken = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.laSichtbarkeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laErstelltVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbErstelltVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buInfo = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cobModul = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucFormular = new FormularModul.FormularPicker();
			this.ucSortierenNach = new DatenbankfeldPicker();
			this.cbAufsteigend = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laDruckFormular = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laGehörtZu = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbPrivat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbÖffentlich = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.tabTabellen = new System.Windows.Forms.TabPage();
			this.lvTabellen = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chTable = new System.Windows.Forms.ColumnHeader();
			this.chAlias = new System.Windows.Forms.ColumnHeader();
			this.chJoin = new System.Windows.Forms.ColumnHeader();
			this.chColumn = new System.Windows.Forms.ColumnHeader();
			this.chTag = new System.Windows.Forms.ColumnHeader();
			this.gbGDPdU = new System.Windows.Forms.GroupBox();
			this.laVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVersion = new System.Windows.Forms.TextBox();
			this.panelGDPdU1 = new WindowsControlLibrary.BaseControls.ZephirPanel();
			this.lvGDPdU1 = new System.Windows.Forms.ListView();
			this.chGDPdUBelegPositionen = new System.Windows.Forms.ColumnHeader();
			this.laSpalten = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laBeschreibung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAdresse = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laFirma = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBeschreibung = new System.Windows.Forms.TextBox();
			this.tbAdresse = new System.Windows.Forms.TextBox();
			this.tbFirma = new System.Windows.Forms.TextBox();
			this.ucSuchPanel = new SuchVoreinstellungenSuchPanel();
			this.tsImport = new System.Windows.Forms.ToolStripButton();
			this.tsGoBD = new System.Windows.Forms.ToolStripButton();
			this.tsAnzeigen = new System.Windows.Forms.ToolStripButton();
			this.tsExport = new System.Windows.Forms.ToolStripSplitButton();
			this.miBerichtExportieren = new System.Windows.Forms.ToolStripMenuItem();
			this.miTabelleExpXML = new System.Windows.Forms.ToolStripMenuItem();
			this.miTabelleExpTTX = new System.Windows.Forms.ToolStripMenuItem();
			this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucDatumVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucDatumBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tcFormular.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbSuchparameter.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabTabellen.SuspendLayout();
			this.gbGDPdU.SuspendLayout();
			this.panelGDPdU1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(280, 496);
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
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(360, 496);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(200, 496);
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("9dcb0d0a-598a-4a1f-915a-aa06169bb4cf");
			this.tcFormular.Controls.Add(this.tabAllgemein);
			this.tcFormular.Controls.Add(this.tabTabellen);
			this.tcFormular.Location = new System.Drawing.Point(400, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(592, 473);
			this.tcFormular.TabIndex = 47;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.gbSuchparameter);
			this.tabAllgemein.Controls.Add(this.groupBox1);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(584, 445);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Allgemein";
			// 
			// gbSuchparameter
			// 
			this.gbSuchparameter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSuchparameter.Controls.Add(this.ucSuchbedingungen);
			this.gbSuchparameter.ForeColor = System.Drawing.Color.Black;
			this.gbSuchparameter.Location = new System.Drawing.Point(0, 233);
			this.gbSuchparameter.Name = "gbSuchparameter";
			this.gbSuchparameter.Size = new System.Drawing.Size(584, 212);
			this.gbSuchparameter.TabIndex = 1;
			this.gbSuchparameter.TabStop = false;
			this.gbSuchparameter.Text = "Sucheinschränkungen";
			// 
			// ucSuchbedingungen
			// 
			this.ucSuchbedingungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchbedingungen.Location = new System.Drawing.Point(3, 17);
			this.ucSuchbedingungen.Modul = null;
			this.ucSuchbedingungen.Name = "ucSuchbedingungen";
			this.ucSuchbedingungen.Protected = false;
			this.ucSuchbedingungen.Size = new System.Drawing.Size(578, 192);
			this.ucSuchbedingungen.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.laSichtbarkeit);
			this.groupBox1.Controls.Add(this.laErstelltVon);
			this.groupBox1.Controls.Add(this.tbErstelltVon);
			this.groupBox1.Controls.Add(this.buInfo);
			this.groupBox1.Controls.Add(this.cobModul);
			this.groupBox1.Controls.Add(this.ucFormular);
			this.groupBox1.Controls.Add(this.ucSortierenNach);
			this.groupBox1.Controls.Add(this.cbAufsteigend);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.laDruckFormular);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.laGehörtZu);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(584, 233);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbxLimitResults);
			this.groupBox3.Controls.Add(this.cbxUniqueResults);
			this.groupBox3.Controls.Add(this.cbxReportDefinitionDrucken);
			this.groupBox3.Location = new System.Drawing.Point(392, 138);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(180, 87);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Optionen";
			// 
			// cbxLimitResults
			// 
			this.cbxLimitResults.Location = new System.Drawing.Point(8, 39);
			this.cbxLimitResults.Name = "cbxLimitResults";
			this.cbxLimitResults.Size = new System.Drawing.Size(166, 20);
			this.cbxLimitResults.TabIndex = 14;
			this.cbxLimitResults.Text = "Datensätze begrenzen";
			this.toolTip.SetToolTip(this.cbxLimitResults, "Begrenzt die Ergebnismenge auf 990 Datensätze.");
			this.cbxLimitResults.CheckedChanged += new System.EventHandler(this.cbxLimitResults_CheckedChanged);
			// 
			// cbxUniqueResults
			// 
			this.cbxUniqueResults.Location = new System.Drawing.Point(8, 18);
			this.cbxUniqueResults.Name = "cbxUniqueResults";
			this.cbxUniqueResults.Size = new System.Drawing.Size(166, 20);
			this.cbxUniqueResults.TabIndex = 13;
			this.cbxUniqueResults.Text = "Duplikate ausblenden";
			this.toolTip.SetToolTip(this.cbxUniqueResults, "Duplikate aus der Ergebnismenge ausblenden.\r\n(Verlangsamt bei vielen Datensätzen " +
        "die Anzeige!)");
			this.cbxUniqueResults.CheckedChanged += new System.EventHandler(this.cbxUniqueResults_CheckedChanged);
			// 
			// cbxReportDefinitionDrucken
			// 
			this.cbxReportDefinitionDrucken.Location = new System.Drawing.Point(8, 60);
			this.cbxReportDefinitionDrucken.Name = "cbxReportDefinitionDrucken";
			this.cbxReportDefinitionDrucken.Size = new System.Drawing.Size(172, 20);
			this.cbxReportDefinitionDrucken.TabIndex = 15;
			this.cbxReportDefinitionDrucken.Text = "Berichtsdefinition drucken";
			this.toolTip.SetToolTip(this.cbxReportDefinitionDrucken, "Reportdefinition am Ende des Berichts anzeigen.");
			this.cbxReportDefinitionDrucken.CheckedChanged += new System.EventHandler(this.cbxReportDefinitionDrucken_CheckedChanged);
			// 
			// laSichtbarkeit
			// 
			this.laSichtbarkeit.Location = new System.Drawing.Point(8, 200);
			this.laSichtbarkeit.Name = "laSichtbarkeit";
			this.laSichtbarkeit.Size = new System.Drawing.Size(104, 21);
			this.laSichtbarkeit.TabIndex = 10;
			this.laSichtbarkeit.Text = "Sichtbarkeit";
			this.laSichtbarkeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laErstelltVon
			// 
			this.laErstelltVon.Location = new System.Drawing.Point(8, 174);
			this.laErstelltVon.Name = "laErstelltVon";
			this.laErstelltVon.Size = new System.Drawing.Size(96, 21);
			this.laErstelltVon.TabIndex = 9;
			this.laErstelltVon.Text = "erstellt von";
			this.laErstelltVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbErstelltVon
			// 
			this.tbErstelltVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbErstelltVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbErstelltVon.Location = new System.Drawing.Point(112, 174);
			this.tbErstelltVon.Name = "tbErstelltVon";
			this.tbErstelltVon.Size = new System.Drawing.Size(272, 21);
			this.tbErstelltVon.TabIndex = 8;
			// 
			// buInfo
			// 
			this.buInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buInfo.ImageIndex = 2;
			this.buInfo.ImageList = this.imageList1;
			this.buInfo.Location = new System.Drawing.Point(392, 116);
			this.buInfo.Name = "buInfo";
			this.buInfo.Size = new System.Drawing.Size(22, 21);
			this.buInfo.TabIndex = 7;
			this.buInfo.TabStop = false;
			this.buInfo.UseVisualStyleBackColor = true;
			this.buInfo.Click += new System.EventHandler(this.buInfo_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "EMail.ico");
			this.imageList1.Images.SetKeyName(1, "search.gif");
			this.imageList1.Images.SetKeyName(2, "info.gif");
			this.imageList1.Images.SetKeyName(3, "import.ico");
			this.imageList1.Images.SetKeyName(4, "GoBD.ico");
			this.imageList1.Images.SetKeyName(5, "export.ico");
			// 
			// cobModul
			// 
			this.cobModul.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobModul.Location = new System.Drawing.Point(112, 144);
			this.cobModul.Name = "cobModul";
			this.cobModul.SelectedID = 0;
			this.cobModul.Size = new System.Drawing.Size(272, 23);
			this.cobModul.Sorted = true;
			this.cobModul.TabIndex = 6;
			this.cobModul.SelectedIndexChanged += new System.EventHandler(this.cobModul_SelectedIndexChanged);
			// 
			// ucFormular
			// 
			this.ucFormular.FormularFilter = 0;
			this.ucFormular.FormularID = 0;
			this.ucFormular.Location = new System.Drawing.Point(112, 116);
			this.ucFormular.Name = "ucFormular";
			this.ucFormular.Size = new System.Drawing.Size(272, 21);
			this.ucFormular.TabIndex = 5;
			// 
			// ucSortierenNach
			// 
			this.ucSortierenNach.Location = new System.Drawing.Point(112, 84);
			this.ucSortierenNach.Name = "ucSortierenNach";
			this.ucSortierenNach.Size = new System.Drawing.Size(176, 21);
			this.ucSortierenNach.TabIndex = 4;
			this.ucSortierenNach.Visible = false;
			// 
			// cbAufsteigend
			// 
			this.cbAufsteigend.Location = new System.Drawing.Point(296, 84);
			this.cbAufsteigend.Name = "cbAufsteigend";
			this.cbAufsteigend.Size = new System.Drawing.Size(88, 21);
			this.cbAufsteigend.TabIndex = 3;
			this.cbAufsteigend.Text = "Absteigend";
			this.cbAufsteigend.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Bemerkungen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 21);
			this.label2.TabIndex = 0;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.Location = new System.Drawing.Point(112, 18);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(460, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 21);
			this.label3.TabIndex = 0;
			this.label3.Text = "Sortieren nach";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Visible = false;
			// 
			// laDruckFormular
			// 
			this.laDruckFormular.Location = new System.Drawing.Point(8, 116);
			this.laDruckFormular.Name = "laDruckFormular";
			this.laDruckFormular.Size = new System.Drawing.Size(64, 21);
			this.laDruckFormular.TabIndex = 0;
			this.laDruckFormular.Text = "Formular";
			this.laDruckFormular.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBemerkungen.Location = new System.Drawing.Point(112, 44);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(460, 64);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 1;
			// 
			// laGehörtZu
			// 
			this.laGehörtZu.Location = new System.Drawing.Point(8, 144);
			this.laGehörtZu.Name = "laGehörtZu";
			this.laGehörtZu.Size = new System.Drawing.Size(64, 21);
			this.laGehörtZu.TabIndex = 0;
			this.laGehörtZu.Text = "gehört zu";
			this.laGehörtZu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbPrivat);
			this.groupBox2.Controls.Add(this.rbÖffentlich);
			this.groupBox2.Location = new System.Drawing.Point(112, 192);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(272, 33);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			// 
			// rbPrivat
			// 
			this.rbPrivat.AutoSize = true;
			this.rbPrivat.Location = new System.Drawing.Point(16, 10);
			this.rbPrivat.Name = "rbPrivat";
			this.rbPrivat.Protected = true;
			this.rbPrivat.Size = new System.Drawing.Size(54, 19);
			this.rbPrivat.TabIndex = 11;
			this.rbPrivat.TabStop = true;
			this.rbPrivat.Text = "privat";
			// 
			// rbÖffentlich
			// 
			this.rbÖffentlich.AutoSize = true;
			this.rbÖffentlich.Location = new System.Drawing.Point(136, 10);
			this.rbÖffentlich.Name = "rbÖffentlich";
			this.rbÖffentlich.Protected = true;
			this.rbÖffentlich.Size = new System.Drawing.Size(74, 19);
			this.rbÖffentlich.TabIndex = 12;
			this.rbÖffentlich.TabStop = true;
			this.rbÖffentlich.Text = "öffentlich";
			// 
			// tabTabellen
			// 
			this.tabTabellen.Controls.Add(this.lvTabellen);
			this.tabTabellen.Controls.Add(this.gbGDPdU);
			this.tabTabellen.Location = new System.Drawing.Point(4, 24);
			this.tabTabellen.Name = "tabTabellen";
			this.tabTabellen.Size = new System.Drawing.Size(584, 445);
			this.tabTabellen.TabIndex = 1;
			this.tabTabellen.Text = "Tabellen";
			// 
			// lvTabellen
			// 
			this.lvTabellen.AllowColumnReorder = true;
			this.lvTabellen.BackColor = System.Drawing.SystemColors.Window;
			this.lvTabellen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTable,
            this.chAlias,
            this.chJoin,
            this.chColumn,
            this.chTag});
			this.lvTabellen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTabellen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTabellen.FullRowSelect = true;
			this.lvTabellen.GridLines = true;
			this.lvTabellen.HideSelection = false;
			this.lvTabellen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvTabellen.Location = new System.Drawing.Point(3, 17);
			this.lvTabellen.MultiSelect = true;
			this.lvTabellen.Name = "lvTabellen";
			this.lvTabellen.Protected = false;
			this.lvTabellen.Size = new System.Drawing.Size(578, 425);
			this.lvTabellen.SpalteAnpassen = true;
			this.lvTabellen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
			this.lvTabellen.TabIndex = 0;
			this.lvTabellen.UseCompatibleStateImageBehavior = false;
			this.lvTabellen.View = System.Windows.Forms.View.Details;
			this.lvTabellen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvTabellen_ItemLöschen);
			this.lvTabellen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvTabellen_ItemBearbeiten);
			this.lvTabellen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvTabellen_ItemHinzufügen);
			// 
			// chTable
			// 
			this.chTable.Text = "Tabelle";
			this.chTable.Width = 177;
			// 
			// chAlias
			// 
			this.chAlias.Text = "Kürzel";
			this.chAlias.Width = 48;
			// 
			// chJoin
			// 
			this.chJoin.Text = "Verknüpfungstabelle";
			this.chJoin.Width = 169;
			// 
			// chColumn
			// 
			this.chColumn.Text = "Verknüpfungsfeld";
			this.chColumn.Width = 169;
			// 
			// chTag
			// 
			this.chTag.Text = "Kennung";
			this.chTag.Width = 169;
			// 
			// gbGDPdU
			// 
			this.gbGDPdU.Controls.Add(this.ucDatumBis);
			this.gbGDPdU.Controls.Add(this.ucDatumVon);
			this.gbGDPdU.Controls.Add(this.laDatumBis);
			this.gbGDPdU.Controls.Add(this.laVersion);
			this.gbGDPdU.Controls.Add(this.tbVersion);
			this.gbGDPdU.Controls.Add(this.panelGDPdU1);
			this.gbGDPdU.Controls.Add(this.laSpalten);
			this.gbGDPdU.Controls.Add(this.laDatumVon);
			this.gbGDPdU.Controls.Add(this.laBeschreibung);
			this.gbGDPdU.Controls.Add(this.laAdresse);
			this.gbGDPdU.Controls.Add(this.laFirma);
			this.gbGDPdU.Controls.Add(this.tbBeschreibung);
			this.gbGDPdU.Controls.Add(this.tbAdresse);
			this.gbGDPdU.Controls.Add(this.tbFirma);
			this.gbGDPdU.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbGDPdU.Location = new System.Drawing.Point(0, 0);
			this.gbGDPdU.Name = "gbGDPdU";
			this.gbGDPdU.Size = new System.Drawing.Size(584, 445);
			this.gbGDPdU.TabIndex = 1;
			this.gbGDPdU.TabStop = false;
			// 
			// laVersion
			// 
			this.laVersion.Location = new System.Drawing.Point(8, 96);
			this.laVersion.Name = "laVersion";
			this.laVersion.Size = new System.Drawing.Size(88, 24);
			this.laVersion.TabIndex = 12;
			this.laVersion.Text = "Version Export";
			this.laVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVersion
			// 
			this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbVersion.Location = new System.Drawing.Point(104, 96);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(468, 21);
			this.tbVersion.TabIndex = 54;
			// 
			// panelGDPdU1
			// 
			this.panelGDPdU1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelGDPdU1.Controls.Add(this.lvGDPdU1);
			this.panelGDPdU1.Location = new System.Drawing.Point(6, 174);
			this.panelGDPdU1.Name = "panelGDPdU1";
			this.panelGDPdU1.Size = new System.Drawing.Size(572, 264);
			this.panelGDPdU1.TabIndex = 10;
			// 
			// lvGDPdU1
			// 
			this.lvGDPdU1.AllowColumnReorder = true;
			this.lvGDPdU1.BackColor = System.Drawing.SystemColors.Window;
			this.lvGDPdU1.CheckBoxes = true;
			this.lvGDPdU1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chGDPdUBelegPositionen});
			this.lvGDPdU1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvGDPdU1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvGDPdU1.FullRowSelect = true;
			this.lvGDPdU1.GridLines = true;
			this.lvGDPdU1.HideSelection = false;
			this.lvGDPdU1.Location = new System.Drawing.Point(0, 0);
			this.lvGDPdU1.Name = "lvGDPdU1";
			this.lvGDPdU1.Size = new System.Drawing.Size(572, 264);
			this.lvGDPdU1.TabIndex = 57;
			this.lvGDPdU1.UseCompatibleStateImageBehavior = false;
			this.lvGDPdU1.View = System.Windows.Forms.View.Details;
			// 
			// chGDPdUBelegPositionen
			// 
			this.chGDPdUBelegPositionen.Text = "Spalte";
			this.chGDPdUBelegPositionen.Width = 403;
			// 
			// laSpalten
			// 
			this.laSpalten.Location = new System.Drawing.Point(8, 148);
			this.laSpalten.Name = "laSpalten";
			this.laSpalten.Size = new System.Drawing.Size(400, 24);
			this.laSpalten.TabIndex = 9;
			this.laSpalten.Text = "auszugebende Tabellenspalten";
			this.laSpalten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laDatumVon
			// 
			this.laDatumVon.Location = new System.Drawing.Point(8, 120);
			this.laDatumVon.Name = "laDatumVon";
			this.laDatumVon.Size = new System.Drawing.Size(96, 21);
			this.laDatumVon.TabIndex = 6;
			this.laDatumVon.Text = "Datum von";
			this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laBeschreibung
			// 
			this.laBeschreibung.Location = new System.Drawing.Point(8, 72);
			this.laBeschreibung.Name = "laBeschreibung";
			this.laBeschreibung.Size = new System.Drawing.Size(88, 24);
			this.laBeschreibung.TabIndex = 5;
			this.laBeschreibung.Text = "Beschreibung";
			this.laBeschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAdresse
			// 
			this.laAdresse.Location = new System.Drawing.Point(8, 48);
			this.laAdresse.Name = "laAdresse";
			this.laAdresse.Size = new System.Drawing.Size(88, 24);
			this.laAdresse.TabIndex = 4;
			this.laAdresse.Text = "Adresse";
			this.laAdresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laFirma
			// 
			this.laFirma.Location = new System.Drawing.Point(8, 24);
			this.laFirma.Name = "laFirma";
			this.laFirma.Size = new System.Drawing.Size(88, 24);
			this.laFirma.TabIndex = 3;
			this.laFirma.Text = "Firma";
			this.laFirma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBeschreibung.Location = new System.Drawing.Point(104, 72);
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.Size = new System.Drawing.Size(468, 21);
			this.tbBeschreibung.TabIndex = 53;
			// 
			// tbAdresse
			// 
			this.tbAdresse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAdresse.Location = new System.Drawing.Point(104, 48);
			this.tbAdresse.Name = "tbAdresse";
			this.tbAdresse.Size = new System.Drawing.Size(468, 21);
			this.tbAdresse.TabIndex = 52;
			// 
			// tbFirma
			// 
			this.tbFirma.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFirma.Location = new System.Drawing.Point(104, 24);
			this.tbFirma.Name = "tbFirma";
			this.tbFirma.Size = new System.Drawing.Size(468, 21);
			this.tbFirma.TabIndex = 50;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.PublicAusblenden = false;
			this.ucSuchPanel.Size = new System.Drawing.Size(392, 473);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 46;
			// 
			// tsImport
			// 
			this.tsImport.AutoSize = false;
			this.tsImport.Image = ((System.Drawing.Image)(resources.GetObject("tsImport.Image")));
			this.tsImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsImport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsImport.Name = "tsImport";
			this.tsImport.Size = new System.Drawing.Size(70, 36);
			this.tsImport.Text = "Import";
			this.tsImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsImport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsImport.ToolTipText = "Lädt eine Berichtdefinition aus einer ZEPHIR Avenue-Report-Datei";
			// 
			// tsGoBD
			// 
			this.tsGoBD.AutoSize = false;
			this.tsGoBD.Image = global::WaWi.Properties.Resources.Fernglas;
			this.tsGoBD.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsGoBD.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsGoBD.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsGoBD.Name = "tsGoBD";
			this.tsGoBD.Size = new System.Drawing.Size(70, 36);
			this.tsGoBD.Text = "GoBD";
			this.tsGoBD.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsGoBD.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsGoBD.ToolTipText = "Erstellt einen Bericht im GoBD-Format";
			// 
			// tsAnzeigen
			// 
			this.tsAnzeigen.AutoSize = false;
			this.tsAnzeigen.Image = ((System.Drawing.Image)(resources.GetObject("tsAnzeigen.Image")));
			this.tsAnzeigen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsAnzeigen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsAnzeigen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsAnzeigen.Name = "tsAnzeigen";
			this.tsAnzeigen.Size = new System.Drawing.Size(70, 36);
			this.tsAnzeigen.Text = "Anzeigen";
			this.tsAnzeigen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsAnzeigen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsAnzeigen.ToolTipText = "Zeigt die ausgewählte Liste an";
			// 
			// tsExport
			// 
			this.tsExport.AutoSize = false;
			this.tsExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miBerichtExportieren,
            this.miTabelleExpXML,
            this.miTabelleExpTTX});
			this.tsExport.Image = ((System.Drawing.Image)(resources.GetObject("tsExport.Image")));
			this.tsExport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsExport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsExport.Name = "tsExport";
			this.tsExport.Size = new System.Drawing.Size(81, 36);
			this.tsExport.Text = "Export";
			this.tsExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsExport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsExport.ToolTipText = "Schreibt eine Berichtdefinition in eine ZEPHIR Avenue-Report-Datei";
			// 
			// miBerichtExportieren
			// 
			this.miBerichtExportieren.Name = "miBerichtExportieren";
			this.miBerichtExportieren.Size = new System.Drawing.Size(267, 22);
			this.miBerichtExportieren.Text = "Bericht exportieren";
			this.miBerichtExportieren.Click += new System.EventHandler(this.miBerichtExportieren_Click);
			// 
			// miTabelleExpXML
			// 
			this.miTabelleExpXML.Name = "miTabelleExpXML";
			this.miTabelleExpXML.Size = new System.Drawing.Size(267, 22);
			this.miTabelleExpXML.Text = "Tabellendefinition exportieren (XML)";
			this.miTabelleExpXML.Click += new System.EventHandler(this.miTabelleExpXML_Click);
			// 
			// miTabelleExpTTX
			// 
			this.miTabelleExpTTX.Name = "miTabelleExpTTX";
			this.miTabelleExpTTX.Size = new System.Drawing.Size(267, 22);
			this.miTabelleExpTTX.Text = "Tabellendefinition exportieren (TTX)";
			this.miTabelleExpTTX.Click += new System.EventHandler(this.miTabelleExpTTX_Click);
			// 
			// laDatumBis
			// 
			this.laDatumBis.Location = new System.Drawing.Point(198, 120);
			this.laDatumBis.Name = "laDatumBis";
			this.laDatumBis.Size = new System.Drawing.Size(105, 21);
			this.laDatumBis.TabIndex = 55;
			this.laDatumBis.Text = "Datum bis";
			this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucDatumVon
			// 
			this.ucDatumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDatumVon.Location = new System.Drawing.Point(104, 120);
			this.ucDatumVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDatumVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDatumVon.Name = "ucDatumVon";
			this.ucDatumVon.Size = new System.Drawing.Size(88, 21);
			this.ucDatumVon.TabIndex = 56;
			this.ucDatumVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.ucDatumVon.Uhrzeitmöglich = false;
			// 
			// ucDatumBis
			// 
			this.ucDatumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDatumBis.Location = new System.Drawing.Point(307, 120);
			this.ucDatumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDatumBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDatumBis.Name = "ucDatumBis";
			this.ucDatumBis.Size = new System.Drawing.Size(88, 21);
			this.ucDatumBis.TabIndex = 57;
			this.ucDatumBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.ucDatumBis.Uhrzeitmöglich = false;
			// 
			// BerichtsgeneratorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(992, 522);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "BerichtsgeneratorForm";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbSuchparameter.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabTabellen.ResumeLayout(false);
			this.gbGDPdU.ResumeLayout(false);
			this.gbGDPdU.PerformLayout();
			this.panelGDPdU1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
    }
}
