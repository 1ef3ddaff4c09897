/*
 * Edits one FilterCondition in a dialog. The constructor hands the report's table joins to the
 * field picker and stacks the eight value panels. Maskenladen then copies the condition into the
 * controls, and Anzeigeanpassen shows the panel that fits the chosen field's FeldTyp. Values are
 * kept as strings in Von/Bis, with display texts in Bezeichnung1/Bezeichnung2. On closing with OK,
 * OnClosing calls WerteSpeichern, which writes the controls back into suchBedingung; it keeps the
 * dialog open if no field is chosen or a non-Gleich condition has no values. Anzeigeanpassen sets
 * enumTyp, dict and picker, and WerteSpeichern reads them to decide how to read the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;

using DatabaseLibrary;
using Fenvito.Berichtsgenerator;
using WindowsControlLibrary.Globalization;
using ComboBox = System.Windows.Forms.ComboBox;

namespace WaWi.Berichtsgenerator {
	/// <summary>
	/// Dialog zum Bearbeiten einer Suchbedingung.
	/// </summary>
	public class SuchbedingungDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		System.ComponentModel.IContainer components = null;
		WindowsControlLibrary.BaseControls.ZephirLabel label1;
		System.Windows.Forms.GroupBox groupBox1;
		System.Windows.Forms.Panel paString;
		System.Windows.Forms.Panel paDatum;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		System.Windows.Forms.Panel paWert;
		WindowsControlLibrary.SpecialControls.DecimalTextBox tbWertVon;
		WindowsControlLibrary.SpecialControls.DecimalTextBox tbWertBis;
		System.Windows.Forms.Panel paTrueFalse;
		Panel paKategorie;
		private KategorienPicker ucKategorie;
		private DatenbankfeldPicker ucDatenbankfeld;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbTrueFalseCond;
		private WindowsControlLibrary.KategorienControls.KategorienComboBox cobKategorienTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private Panel paInteger;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbIntegerVon;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbIntegerBis;
		private System.Windows.Forms.Panel gbBedingungstypen;
		/// <summary>
		/// Set by Anzeigeanpassen for enum field types. BedingungenAnpassen calls its static
		/// GetValues through reflection, and while it is non-null WerteSpeichern reads the
		/// selection as an EnumWrapper.
		/// </summary>
		private System.Type enumTyp;
		/// <summary>
		/// Set for object field types and placed into paPickerDummy; its DatensatzID carries the
		/// condition value.
		/// </summary>
		private WindowsControlLibrary.Interfaces.IBasePicker picker;
		/// <summary>
		/// Set for object-list field types; its pairs become cobEnumeration items, and the key is
		/// stored as Von.
		/// </summary>
		private Dictionary<int, string> dict;
		/// <summary>
		/// The condition passed to the constructor; Maskenladen reads from it and WerteSpeichern
		/// writes back into this field.
		/// </summary>
		private FilterCondition suchBedingung;
		/// <summary>
		/// True only while Maskenladen runs. During that time the field-picker and category-type
		/// handlers neither clear Von/Bis nor overwrite ucKategorie's KategorienTyp.
		/// </summary>
		private bool isLoading = false;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbStringVon;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbStringBis;
		private System.Windows.Forms.Panel paEnumeration;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.KategorienControls.KategorienComboBox cobEnumeration;
		private System.Windows.Forms.Panel paPickerDummy;
		private System.Windows.Forms.Label label13;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBedingungstyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbANDNot;
		private System.Windows.Forms.Panel paBereich;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbORNot;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox1;

		public SuchbedingungDlg(FilterCondition SuchBedingung)
		{
			InitializeComponent();
			// damit Designer arbeitet.
		   	if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                    	return;
			suchBedingung = SuchBedingung;
			ucDatenbankfeld.Datenbankfelder = suchBedingung.BenutzerReport.TableJoins;		
			ucKategorie.User = WindowsControlLibrary.Benutzerverwaltung.User.Current;		
			cobKategorienTyp.Fill();
            // All value panels are moved to the origin so they overlap in gbBedingungstypen, and
            // ShowPanel makes exactly one of them visible.
            panels.Add(paPickerDummy);
			panels.Add(paEnumeration);
			panels.Add(paString);
			panels.Add(paDatum);
			panels.Add(paKategorie);
			panels.Add(paTrueFalse);
			panels.Add(paWert);
			panels.Add(paInteger);
			foreach (Panel panel in panels) {
				panel.Location = Point.Empty;
			}
			// Shown as a default, because Anzeigeanpassen returns without choosing a panel when no
			// field is set.
			ShowPanel(paString);
			// The items must exist before Maskenladen assigns the stored ConditionType as
			// SelectedItem, or that selection cannot match.
			cobBedingungstyp.Items.AddRange(ConditionType.GetValues());
			Maskenladen();
			// Sets the label from the negation flags loaded by Maskenladen; if both stay
			// unchecked, no CheckedChanged handler runs to set it.
			if (cbANDNot.Checked || this.cbORNot.Checked)
				this.lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist nicht gesetzt");
			else
				this.lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist gesetzt");
			// gespeicherte Bedingung anzeigen
            if (!string.IsNullOrEmpty(suchBedingung.Bezeichnung1))
            {
                // Selects the first enumeration item whose ToString equals the stored Bezeichnung1
                // (case-sensitive String.Compare). With no match, the selection made by
                // Anzeigeanpassen stays.
                int inx = 0;
                foreach (Object o in cobEnumeration.Items)
                {
                    if (String.Compare(o.ToString(), suchBedingung.Bezeichnung1) == 0)
                    {
                        cobEnumeration.SelectedIndex = inx;
                        break;
                    }
                    else
                        inx++;
                }
            }
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
				this.Height = 260;
		}

		// Zweitkonstruktor: wird von anderen Modulen aufrufbar, daher die Moduldefinition als zweiter Parameter
        public SuchbedingungDlg(FilterCondition SuchBedingung, Modul Modul)
		{
			InitializeComponent();
			// damit Designer arbeitet.
		   	if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
            suchBedingung = SuchBedingung;
			ucDatenbankfeld.Datenbankfelder = suchBedingung.BenutzerReport.TableJoins;		
			ucKategorie.User = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			cobKategorienTyp.Fill();

            panels.Add(paPickerDummy);
			panels.Add(paEnumeration);
			panels.Add(paString);
			panels.Add(paDatum);
			panels.Add(paKategorie);
			panels.Add(paTrueFalse);
			panels.Add(paWert);
			panels.Add(paInteger);
			foreach (Panel panel in panels) {
				panel.Location = Point.Empty;
			}
			ShowPanel(paString);
			cobBedingungstyp.Items.AddRange(ConditionType.GetValues());
			Maskenladen();
			lbTrueFalseCond.Text = (this.cbANDNot.Checked || this.cbORNot.Checked) ? Sprachtools.Translate("Bedingung: Wert ist nicht gesetzt") : lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist gesetzt");
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
				this.Height = 260;
			// This runs after Maskenladen, so it replaces any type Anzeigeanpassen chose for
			// Kunden, Lieferanten and Artikel; other modules keep the loaded type.
			if (Modul == Modul.Kunden) {
				ucKategorie.KategorienTyp = KategorienTyp.KundenKategorien;
			} else if (Modul == Modul.Lieferanten) {
				ucKategorie.KategorienTyp = KategorienTyp.LieferantenKategorien;
			} else if (Modul == Modul.Artikel) {
				ucKategorie.KategorienTyp = KategorienTyp.ArtikelKategorien;
			}
        }

		/// <summary>
		/// True only for ImBereich; it decides whether the "Bis" inputs are shown.
		/// </summary>
		private bool Feld2Anzeigen {
			get {
				return (
					(cobBedingungstyp.SelectedItem as ConditionType) == ConditionType.ImBereich);
			}
		}
		
		// Klappt nur, wenn die Panel-Bedingung richtig gesetzt wird, sonst kommt hier 0 falsch zurück.
		public int KategorieID {
			// Returns 0 whenever the category panel is hidden, for example for a Decimal field,
			// even if ucKategorie still holds an ID.
			get {
				if (paKategorie.Visible && ucKategorie.KategorienTyp != KategorienTyp.None)
					return ucKategorie.KategorienID;
				else
					return 0;
			}
		}
		
		/// <summary>
		/// Works in two passes. The first sorts the field type by ID range into enum, picker,
		/// dictionary or boolean, and for those fixes the condition type to Gleich. The second
		/// shows the matching panel and loads the stored Von/Bis into it. Called from Maskenladen,
		/// when the condition type changes and when the field changes.
		/// </summary>
		private void Anzeigeanpassen() {
			if (ucDatenbankfeld.BenutzerlistenFeld == null) return;
			if (suchBedingung.Von == "")
				enumTyp = null;

			// Drops the list and the members from the previous field; only the enum and dict
			// branches fill the combo again.
			cobEnumeration.Items.Clear();
			cobEnumeration.ValueMember = "";
			cobEnumeration.DisplayMember = "";

			paBereich.Visible = ((cobBedingungstyp.SelectedItem as ConditionType) == ConditionType.ImBereich);
			// Reset on every call so that only the current field's kind is non-null;
			// WerteSpeichern branches on which one is set.
			dict = null; picker = null;
			FeldTyp feldTyp = ucDatenbankfeld.BenutzerlistenFeld.Typ;
			int typ = feldTyp.ID;
			// If setting Gleich changes the selection, cobBedingungstyp_SelectedIndexChanged
			// re-enters this method. The nested call finds Gleich already selected, so the
			// recursion stops after one level.
			if ((typ >= FeldTyp.MinEnumType) && (typ <= FeldTyp.MaxEnumType)) {
				enumTyp = FeldTypConverter.GetEnumByFeldTyp(ucDatenbankfeld.BenutzerlistenFeld.Typ);
				cobBedingungstyp.SelectedItem = ConditionType.Gleich;
				cobBedingungstyp.Protected = true;
			} else if ((typ >= FeldTyp.MinObjectType) && (typ <= FeldTyp.MaxObjectType) && (feldTyp != FeldTyp.Kategorie)) {
				picker = FeldTypConverter.GetPickerByFeldTyp(ucDatenbankfeld.BenutzerlistenFeld.Typ);
                // Puts the new picker where paPickerDummy's first child is; the first child starts
                // out as the placeholder label13.
                ObjectSupport.SwapControls(paPickerDummy.Controls[0], (Control)picker);
				cobBedingungstyp.SelectedItem = ConditionType.Gleich;
				cobBedingungstyp.Protected = true;
			} else if ((typ >= FeldTyp.MinObjectListType) && (typ <= FeldTyp.MaxObjectListType)) {
				dict = FeldTypConverter.GetDictByFeldTyp(ucDatenbankfeld.BenutzerlistenFeld.Typ);
				cobBedingungstyp.SelectedItem = ConditionType.Gleich;
				cobBedingungstyp.Protected = true;
			} else if ((feldTyp == FeldTyp.Boolean) || (feldTyp == FeldTyp.BooleanEx)) {
				cobBedingungstyp.SelectedItem = ConditionType.Gleich;
				cobBedingungstyp.Protected = true;
			} else {
				cobBedingungstyp.Protected = false;
			}

			// The order of checks matters: plain types come before Kategorie, then enum, dict and
			// picker. It mirrors the chain in WerteSpeichern.
			if ((feldTyp == FeldTyp.Datum) || (feldTyp == FeldTyp.DatumEx)) {
				ShowPanel(paDatum);
				// Parsed with the current culture, which matches the ToShortDateString that
				// WerteSpeichern uses to write the value.
				dateVon.ZephirValue = (suchBedingung.Von == "") ?  null : new ZephirDate(DateTime.Parse(suchBedingung.Von));
				dateBis.ZephirValue = (suchBedingung.Bis == "") ? null : new ZephirDate(DateTime.Parse(suchBedingung.Bis));
				// The second date and its fixed/dynamic toggle appear only for ImBereich.
				this.dateBis.Visible = this.Feld2Anzeigen;
				this.checkBox2.Visible = this.Feld2Anzeigen;
			} else if ((feldTyp == FeldTyp.String) || (feldTyp == FeldTyp.StringEx)) {
				ShowPanel(paString);
				tbStringVon.Text = suchBedingung.Von;
				tbStringBis.Text = suchBedingung.Bis;
                tbStringBis.Visible = this.Feld2Anzeigen;
            } else if ((feldTyp == FeldTyp.Decimal) || (feldTyp == FeldTyp.DecimalEx)) {
				ShowPanel(paWert);
				tbWertVon.Text = (suchBedingung.Von == "") ? "" : Decimal.Parse(suchBedingung.Von).ToString();
				tbWertBis.Text = (suchBedingung.Bis == "") ? "" : Decimal.Parse(suchBedingung.Bis).ToString();
                tbWertBis.Visible = this.Feld2Anzeigen;
            } else if ((feldTyp == FeldTyp.Integer) || (feldTyp == FeldTyp.IntegerEx)) {
				ShowPanel(paInteger);
				// Parsing and reformatting normalises the stored text, e.g. a stored "007" shows
				// as "7".
				tbIntegerVon.Text = (suchBedingung.Von == "") ? "" : Int32.Parse(suchBedingung.Von).ToString();
				tbIntegerBis.Text = (suchBedingung.Bis == "") ? "" : Int32.Parse(suchBedingung.Bis).ToString();
                this.tbIntegerBis.Visible = this.Feld2Anzeigen;
            } else if ((feldTyp == FeldTyp.Boolean) || (feldTyp == FeldTyp.BooleanEx)) {
				ShowPanel(paTrueFalse);
			} else if (feldTyp == FeldTyp.Kategorie) {
				ShowPanel(paKategorie);
				cobBedingungstyp.SelectedItem = ConditionType.Gleich;
				cobBedingungstyp.Protected = true;
				// An empty Von means category ID 0.
				ucKategorie.KategorienID = (suchBedingung.Von == "") ?  0 : Int32.Parse(suchBedingung.Von);
				// With no type preset, the report module chooses the category type: Artikel,
				// Lieferanten/Einkaufsbelege, or Kunden/Verkaufsbelege, with customer categories
				// as the fallback.
				if (ucKategorie.KategorienTyp == KategorienTyp.None) {
					if (suchBedingung.BenutzerReport.Modul == Modul.Artikel) {
						ucKategorie.KategorienTyp = KategorienTyp.ArtikelKategorien;
					} else if (suchBedingung.BenutzerReport.Modul == Modul.Lieferanten || suchBedingung.BenutzerReport.Modul == Modul.Einkaufsbelege) {
						ucKategorie.KategorienTyp = KategorienTyp.LieferantenKategorien;
					} else if (suchBedingung.BenutzerReport.Modul == Modul.Kunden || suchBedingung.BenutzerReport.Modul == Modul.Verkaufsbelege) {
						ucKategorie.KategorienTyp = KategorienTyp.KundenKategorien;
					}
					else {
						ucKategorie.KategorienTyp = KategorienTyp.KundenKategorien;
					}
				}
                if (ucKategorie.KategorienTyp == null)
                    ucKategorie.KategorienTyp = KategorienTyp.AdressKategorien;
                // Keeps the type combo in step. Outside loading, its change handler writes the
                // same type back to ucKategorie.
                cobKategorienTyp.SelectedKategorienTyp = ucKategorie.KategorienTyp;
			} else if (enumTyp != null) {
				BedingungenAnpassen();
				ShowPanel(paEnumeration);
			} else if (dict != null) {
				cobEnumeration.ValueMember = "Key";
				cobEnumeration.DisplayMember = "Value";
				// A default pair has a null Value, which is how the check below notices that no
				// key matched.
				KeyValuePair<int, string> gesuchteKVP = new KeyValuePair<int,string>();
				foreach (KeyValuePair<int, string> kvp in dict) {
					cobEnumeration.Items.Add(kvp);
					// Keys are matched against Von as text, e.g. Von "3" selects the pair with key
					// 3.
					if (kvp.Key.ToString() == suchBedingung.Von)
						gesuchteKVP = kvp;
				}
				ShowPanel(paEnumeration);
				if ((suchBedingung.Von != "") && (gesuchteKVP.Value != null))
					cobEnumeration.SelectedItem = gesuchteKVP;
			} else if (picker != null) {
				ShowPanel(paPickerDummy);
				if (suchBedingung.Von != "")
					picker.DatensatzID = Int32.Parse(suchBedingung.Von);
				else
					picker.DatensatzID = 0;
			} else {
				// A FeldTyp outside every handled group ends in this exception; WerteSpeichern
				// throws for the same case.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Fills cobEnumeration with the values of enumTyp. enumTyp must declare a public static
		/// parameterless GetValues that returns EnumWrapper[], or the reflective call fails. For
		/// BelegTypenEnum, the entries come straight from BelegTypenEnum.GetValues: two IDs are
		/// left out and several entries get translated labels. The stored ID is then selected.
		/// </summary>
		private void BedingungenAnpassen() {
            // bei "Einschränkung" Einkaufsbelege bzw. Verkaufsbelege wird erweitert um E.Rechnung bzw. A.Rechnung
            WindowsControlLibrary.Base.EnumWrapper[] wrappers = (WindowsControlLibrary.Base.EnumWrapper[])enumTyp.GetMethod("GetValues").Invoke(null, new object[] { });

            if (enumTyp.FullName == "WindowsControlLibrary.Belege.BelegTypenEnum")
            {
                foreach (BelegTypenEnum w in BelegTypenEnum.GetValues())
                {
                    if (w.ID != 1073741833 && w.ID != 9)
                    {
                        switch (w.ID)
                        {
                            case 536870917:
                                w.Bezeichnung = Sprachtools.Translate("A.Rechnung");
                                break;
							case 7:
								w.Bezeichnung = Sprachtools.Translate("A.Gutschrift");
								break;
							case 536870920:
								w.Bezeichnung = Sprachtools.Translate("A.Proformarechnung");
								break;
							case 16:
								w.Bezeichnung = Sprachtools.Translate("A.Stornierung");
								break;
                            case -1073741814:
                                w.Bezeichnung = Sprachtools.Translate("E.Vorlagebeleg");
                                break;
                            case 1610612741:
                                w.Bezeichnung = Sprachtools.Translate("E.Rechnung");
                                break;
                            case 1073741831:
                                w.Bezeichnung = Sprachtools.Translate("E.Gutschrift");
                                break;
                            case 1610612744:
                                w.Bezeichnung = Sprachtools.Translate("E.Proformarechnung");
                                break;
							case 1073741839:
								w.Bezeichnung = Sprachtools.Translate("E.Stornierung");
                                break;
							case -2147483638:
								w.Bezeichnung = Sprachtools.Translate("A.Vorlagebeleg");
								break;
                        }
                        cobEnumeration.Items.Add(w);
                    }
                }
            }
            else
            {
                foreach (WindowsControlLibrary.Base.EnumWrapper w in wrappers)
                {
                    cobEnumeration.Items.Add(w);
                }
            }
			// A Von that is not an integer, including an empty one, leaves nothing selected; Von
			// "5" selects the wrapper with ID 5.
			int b_int;
			if (Int32.TryParse(suchBedingung.Von, out b_int))
				foreach (WindowsControlLibrary.Base.EnumWrapper w in cobEnumeration.Items)
					if (w.ID == b_int) { cobEnumeration.SelectedItem = w; break; }
		}

		/// <summary>
		/// The field is set first so that Anzeigeanpassen knows the type, and isLoading keeps
		/// AuswahlGeändert from clearing Von/Bis meanwhile. Setting the condition type may already
		/// trigger Anzeigeanpassen; the explicit call ensures it runs even when the selection did
		/// not change.
		/// </summary>
		private void Maskenladen() {
			isLoading = true;
			ucDatenbankfeld.BenutzerlistenFeld = suchBedingung.BenutzerlistenFeld;
			cbANDNot.Checked = suchBedingung.NichtVerknüpfung;
            cbORNot.Checked = suchBedingung.OderNichtVerknüpfung;
            checkBox1.Checked = suchBedingung.OptionBool1;
            checkBox2.Checked = suchBedingung.OptionBool2;
            cobBedingungstyp.SelectedItem = suchBedingung.ConditionType;
            Anzeigeanpassen();
			isLoading = false;
		}

		/// <summary>
		/// Holds only the value panels; paBereich is not in it and its visibility is set
		/// separately.
		/// </summary>
		IList panels = new ArrayList();
		/// <summary>
		/// Shows the given panel, hides every other listed one and resizes the container to fit,
		/// e.g. paString at 312x56 makes gbBedingungstypen 312x56.
		/// </summary>
		private void ShowPanel(Panel Panel) {
			Panel.Show();
			foreach (Panel panel in panels)
				if (panel != Panel)
					panel.Hide();

			gbBedingungstypen.Size = Panel.Size;
		}

		/// <summary>
		/// Copies the controls into suchBedingung, reading the value the same way Anzeigeanpassen
		/// displayed it. Returns false when the condition is not Gleich and both Von and Bis are
		/// empty; OnClosing then keeps the dialog open. The fields have already been written even
		/// when it returns false.
		/// </summary>
		private bool WerteSpeichern() {
			suchBedingung.BenutzerlistenFeld = ucDatenbankfeld.BenutzerlistenFeld;
			suchBedingung.NichtVerknüpfung = cbANDNot.Checked;
            suchBedingung.OderNichtVerknüpfung = cbORNot.Checked;
            suchBedingung.ConditionType = cobBedingungstyp.SelectedItem as ConditionType;
            suchBedingung.OptionBool1 = this.checkBox1.Checked;
            suchBedingung.OptionBool2 = this.checkBox2.Checked;
            FeldTyp feldTyp = ucDatenbankfeld.BenutzerlistenFeld.Typ;
            string bez;
            if ((feldTyp == FeldTyp.Datum) || (feldTyp == FeldTyp.DatumEx)) {
                // For plain types, the display text and the value are the same string.
                suchBedingung.Bezeichnung1 = suchBedingung.Von = (dateVon.ZephirValue == null) ? "" : dateVon.ZephirValue.Date.ToShortDateString();
                suchBedingung.Bezeichnung2 = suchBedingung.Bis = (dateBis.ZephirValue == null) ? "" : dateBis.ZephirValue.Date.ToShortDateString();
            } else if ((feldTyp == FeldTyp.String) || (feldTyp == FeldTyp.StringEx)) {
                suchBedingung.Bezeichnung1 = suchBedingung.Von = bez = tbStringVon.Text;
                suchBedingung.Bezeichnung2 = suchBedingung.Bis = bez = tbStringBis.Text;
            } else if ((feldTyp == FeldTyp.Decimal) || (feldTyp == FeldTyp.DecimalEx)) {
                suchBedingung.Bezeichnung1 = suchBedingung.Von = bez = tbWertVon.Text;
                suchBedingung.Bezeichnung2 = suchBedingung.Bis = bez = tbWertBis.Text;
            } else if ((feldTyp == FeldTyp.Integer) || (feldTyp == FeldTyp.IntegerEx)) {
                suchBedingung.Bezeichnung1 = suchBedingung.Von = bez = tbIntegerVon.Text;
                suchBedingung.Bezeichnung2 = suchBedingung.Bis = bez = tbIntegerBis.Text;
			} else if (feldTyp == FeldTyp.Kategorie) {
				suchBedingung.Von = ucKategorie.KategorienID.ToString();
				suchBedingung.Bis = "";
				suchBedingung.Bezeichnung1 = ucKategorie.Kategorie.Bezeichnung;
				suchBedingung.Bezeichnung2 = "";
			} else if ((feldTyp == FeldTyp.Boolean) || (feldTyp == FeldTyp.BooleanEx)) {
				// A boolean condition stores no value; the negation checkboxes alone select
				// "gesetzt" or "nicht gesetzt".
				suchBedingung.Von = "";
				suchBedingung.Bis = "";
				suchBedingung.Bezeichnung1 = "";
				suchBedingung.Bezeichnung2 = "";
			} else if (enumTyp != null) {
                if (cobEnumeration.SelectedItem != null)
                {
                    EnumWrapper value = (EnumWrapper)cobEnumeration.SelectedItem;
                    suchBedingung.Von = value.ID.ToString();
                    suchBedingung.Bezeichnung1 = value.Bezeichnung;
                }
                else
                {
                    suchBedingung.Von = "";
                    suchBedingung.Bezeichnung1 = "";
                }
				suchBedingung.Bezeichnung2 = "";
			} else if (dict != null) {
                if (cobEnumeration.SelectedItem != null)
                {
                    KeyValuePair<int, string> value = (KeyValuePair<int, string>)cobEnumeration.SelectedItem;
                    suchBedingung.Von = value.Key.ToString();
                    suchBedingung.Bezeichnung1 = value.Value;
                }
                else
                {
                    suchBedingung.Von = "";
                    suchBedingung.Bezeichnung1 = "";
                }
				suchBedingung.Bezeichnung2 = "";
			} else if (picker != null) {
				suchBedingung.Von = picker.DatensatzID.ToString();
				suchBedingung.Bis = "";
				suchBedingung.Bezeichnung1 = picker.Bezeichnung;  
				suchBedingung.Bezeichnung2 = "";
			} else {
                throw new NotSupportedException();
			}
			// Conditions other than a range keep no upper bound.
			if ((cobBedingungstyp.SelectedItem as ConditionType) != ConditionType.ImBereich) {
				suchBedingung.Bis = "";
				suchBedingung.Bezeichnung2 = "";
			}
            // For example, Gleich with empty text returns true, while ImBereich with both bounds
            // empty returns false.
            return (suchBedingung.ConditionType == ConditionType.Gleich)
				   || !(suchBedingung.Von == "" && suchBedingung.Bis == "");
		}
		
		/// <summary>
		/// The two negation checkboxes exclude each other. Checking this one unchecks cbORNot,
		/// whose handler sets "gesetzt"; the line after it then sets "nicht gesetzt", so the label
		/// ends up right.
		/// </summary>
		private void cbANDNot_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbANDNot.Checked)
			{
				if (this.cbORNot.Checked)
					this.cbORNot.Checked = false;
				this.lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist nicht gesetzt");
			}
			else	
				this.lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist gesetzt");
		}

		private void cbORNot_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbORNot.Checked)
			{
				if (this.cbANDNot.Checked)
					this.cbANDNot.Checked = false;
				this.lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist nicht gesetzt");
			}
			else	
				this.lbTrueFalseCond.Text = Sprachtools.Translate("Bedingung: Wert ist gesetzt");
		}

		/// <summary>
		/// The toggle text follows the state, which WerteSpeichern stores as OptionBool1.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e) {
			this.checkBox1.Text = this.checkBox1.Checked ? Sprachtools.Translate("dynam. Datum") : Sprachtools.Translate("festes Datum");
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e) {
			this.checkBox2.Text = this.checkBox2.Checked ? Sprachtools.Translate("dynam. Datum") : Sprachtools.Translate("festes Datum");
		}

		/// <summary>
		/// This reloads the inputs from suchBedingung's stored Von/Bis, so edits typed since the
		/// dialog opened are replaced on each condition-type change.
		/// </summary>
		private void cobBedingungstyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Anzeigeanpassen();
		}

		private void cobKategorienTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// During Maskenladen the type comes from Anzeigeanpassen and must not be overwritten
			// here.
			if (!isLoading)
				ucKategorie.KategorienTyp = cobKategorienTyp.SelectedKategorienTyp;
		}

		/// <summary>
		/// Validates only when closing with OK; cancelling the event keeps the dialog open with the
		/// user's input.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
            if (DialogResult == DialogResult.OK) {
                if (ucDatenbankfeld.BenutzerlistenFeld == null) {
                    e.Cancel = true;
                    return;
                }
                if (!WerteSpeichern()) {
                    e.Cancel = true;
                    return;
                }
            }
		}

		/// <summary>
		/// Clearing the stored values before reloading keeps a value of the old field type out of
		/// the new parsers, e.g. text reaching Int32.Parse.
		/// </summary>
		private void ucDatenbankfeld_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!isLoading) {
				suchBedingung.Von = suchBedingung.Bezeichnung1 = "";
				suchBedingung.Bis = suchBedingung.Bezeichnung2 = "";
				Anzeigeanpassen();
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbORNot = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.paBereich = new System.Windows.Forms.Panel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbANDNot = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cobBedingungstyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.gbBedingungstypen = new System.Windows.Forms.Panel();
            this.paPickerDummy = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.paEnumeration = new System.Windows.Forms.Panel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobEnumeration = new WindowsControlLibrary.KategorienControls.KategorienComboBox();
            this.paString = new System.Windows.Forms.Panel();
            this.tbStringVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbStringBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.paDatum = new System.Windows.Forms.Panel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.paWert = new System.Windows.Forms.Panel();
            this.tbWertVon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbWertBis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.paTrueFalse = new System.Windows.Forms.Panel();
            this.lbTrueFalseCond = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.paKategorie = new System.Windows.Forms.Panel();
            this.ucKategorie = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobKategorienTyp = new WindowsControlLibrary.KategorienControls.KategorienComboBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.paInteger = new System.Windows.Forms.Panel();
            this.tbIntegerVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbIntegerBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucDatenbankfeld = new WaWi.Berichtsgenerator.DatenbankfeldPicker();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.paBereich.SuspendLayout();
            this.gbBedingungstypen.SuspendLayout();
            this.paPickerDummy.SuspendLayout();
            this.paEnumeration.SuspendLayout();
            this.paString.SuspendLayout();
            this.paDatum.SuspendLayout();
            this.paWert.SuspendLayout();
            this.paTrueFalse.SuspendLayout();
            this.paKategorie.SuspendLayout();
            this.paInteger.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(258, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(170, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 583);
            this.buttonPanel.Size = new System.Drawing.Size(344, 40);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Feldname";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbORNot);
            this.groupBox1.Controls.Add(this.paBereich);
            this.groupBox1.Controls.Add(this.cbANDNot);
            this.groupBox1.Controls.Add(this.cobBedingungstyp);
            this.groupBox1.Controls.Add(this.gbBedingungstypen);
            this.groupBox1.Controls.Add(this.ucDatenbankfeld);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 583);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbORNot
            // 
            this.cbORNot.Location = new System.Drawing.Point(174, 51);
            this.cbORNot.Name = "cbORNot";
            this.cbORNot.Size = new System.Drawing.Size(128, 21);
            this.cbORNot.TabIndex = 12;
            this.cbORNot.Text = "ODER/Nicht";
            this.cbORNot.CheckedChanged += new System.EventHandler(this.cbORNot_CheckedChanged);
            // 
            // paBereich
            // 
            this.paBereich.Controls.Add(this.zephirLabel2);
            this.paBereich.Controls.Add(this.zephirLabel3);
            this.paBereich.Location = new System.Drawing.Point(16, 120);
            this.paBereich.Name = "paBereich";
            this.paBereich.Size = new System.Drawing.Size(64, 56);
            this.paBereich.TabIndex = 11;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(0, 0);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(98, 21);
            this.zephirLabel2.TabIndex = 0;
            this.zephirLabel2.Text = "Von";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(0, 32);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(98, 21);
            this.zephirLabel3.TabIndex = 0;
            this.zephirLabel3.Text = "Bis";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbANDNot
            // 
            this.cbANDNot.Location = new System.Drawing.Point(19, 51);
            this.cbANDNot.Name = "cbANDNot";
            this.cbANDNot.Size = new System.Drawing.Size(128, 21);
            this.cbANDNot.TabIndex = 10;
            this.cbANDNot.Text = "UND/Nicht";
            this.cbANDNot.CheckedChanged += new System.EventHandler(this.cbANDNot_CheckedChanged);
            // 
            // cobBedingungstyp
            // 
            this.cobBedingungstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBedingungstyp.Location = new System.Drawing.Point(114, 89);
            this.cobBedingungstyp.Name = "cobBedingungstyp";
            this.cobBedingungstyp.SelectedID = 0;
            this.cobBedingungstyp.Size = new System.Drawing.Size(200, 23);
            this.cobBedingungstyp.TabIndex = 9;
            this.cobBedingungstyp.SelectedIndexChanged += new System.EventHandler(this.cobBedingungstyp_SelectedIndexChanged);
            // 
            // gbBedingungstypen
            // 
            this.gbBedingungstypen.Controls.Add(this.paPickerDummy);
            this.gbBedingungstypen.Controls.Add(this.paEnumeration);
            this.gbBedingungstypen.Controls.Add(this.paString);
            this.gbBedingungstypen.Controls.Add(this.paDatum);
            this.gbBedingungstypen.Controls.Add(this.paWert);
            this.gbBedingungstypen.Controls.Add(this.paTrueFalse);
            this.gbBedingungstypen.Controls.Add(this.paKategorie);
            this.gbBedingungstypen.Controls.Add(this.paInteger);
            this.gbBedingungstypen.Location = new System.Drawing.Point(16, 120);
            this.gbBedingungstypen.Name = "gbBedingungstypen";
            this.gbBedingungstypen.Size = new System.Drawing.Size(312, 480);
            this.gbBedingungstypen.TabIndex = 8;
            // 
            // paPickerDummy
            // 
            this.paPickerDummy.Controls.Add(this.label13);
            this.paPickerDummy.Dock = System.Windows.Forms.DockStyle.Top;
            this.paPickerDummy.Location = new System.Drawing.Point(0, 392);
            this.paPickerDummy.Name = "paPickerDummy";
            this.paPickerDummy.Size = new System.Drawing.Size(312, 48);
            this.paPickerDummy.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label13.Location = new System.Drawing.Point(98, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(200, 21);
            this.label13.TabIndex = 0;
            this.label13.Text = "< Picker Dummy > ";
            // 
            // paEnumeration
            // 
            this.paEnumeration.Controls.Add(this.label12);
            this.paEnumeration.Controls.Add(this.cobEnumeration);
            this.paEnumeration.Dock = System.Windows.Forms.DockStyle.Top;
            this.paEnumeration.Location = new System.Drawing.Point(0, 336);
            this.paEnumeration.Name = "paEnumeration";
            this.paEnumeration.Size = new System.Drawing.Size(312, 56);
            this.paEnumeration.TabIndex = 8;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 21);
            this.label12.TabIndex = 0;
            this.label12.Text = "Typ";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobEnumeration
            // 
            this.cobEnumeration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobEnumeration.Location = new System.Drawing.Point(98, 0);
            this.cobEnumeration.Name = "cobEnumeration";
            this.cobEnumeration.SelectedID = 0;
            this.cobEnumeration.Size = new System.Drawing.Size(200, 23);
            this.cobEnumeration.TabIndex = 1;
            // 
            // paString
            // 
            this.paString.Controls.Add(this.tbStringVon);
            this.paString.Controls.Add(this.tbStringBis);
            this.paString.Dock = System.Windows.Forms.DockStyle.Top;
            this.paString.Location = new System.Drawing.Point(0, 280);
            this.paString.Name = "paString";
            this.paString.Size = new System.Drawing.Size(312, 56);
            this.paString.TabIndex = 7;
            // 
            // tbStringVon
            // 
            this.tbStringVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbStringVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStringVon.Location = new System.Drawing.Point(98, 0);
            this.tbStringVon.MaxLength = 32767;
            this.tbStringVon.Name = "tbStringVon";
            this.tbStringVon.Size = new System.Drawing.Size(200, 21);
            this.tbStringVon.TabIndex = 4;
            // 
            // tbStringBis
            // 
            this.tbStringBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbStringBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStringBis.Location = new System.Drawing.Point(98, 32);
            this.tbStringBis.MaxLength = 32767;
            this.tbStringBis.Name = "tbStringBis";
            this.tbStringBis.Size = new System.Drawing.Size(200, 21);
            this.tbStringBis.TabIndex = 4;
            // 
            // paDatum
            // 
            this.paDatum.Controls.Add(this.checkBox2);
            this.paDatum.Controls.Add(this.checkBox1);
            this.paDatum.Controls.Add(this.dateVon);
            this.paDatum.Controls.Add(this.dateBis);
            this.paDatum.Dock = System.Windows.Forms.DockStyle.Top;
            this.paDatum.Location = new System.Drawing.Point(0, 224);
            this.paDatum.Name = "paDatum";
            this.paDatum.Size = new System.Drawing.Size(312, 56);
            this.paDatum.TabIndex = 7;
            // 
            // checkBox2
            // 
            this.checkBox2.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox2.Location = new System.Drawing.Point(194, 32);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(104, 21);
            this.checkBox2.TabIndex = 5;
            this.checkBox2.Text = "festes Datum";
            this.checkBox2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox1.Location = new System.Drawing.Point(194, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(104, 21);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "festes Datum";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(98, 0);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 21);
            this.dateVon.TabIndex = 1;
            this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVon.Uhrzeitmöglich = false;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(98, 32);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(88, 21);
            this.dateBis.TabIndex = 3;
            this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBis.Uhrzeitmöglich = false;
            // 
            // paWert
            // 
            this.paWert.Controls.Add(this.tbWertVon);
            this.paWert.Controls.Add(this.tbWertBis);
            this.paWert.Dock = System.Windows.Forms.DockStyle.Top;
            this.paWert.Location = new System.Drawing.Point(0, 168);
            this.paWert.Name = "paWert";
            this.paWert.Size = new System.Drawing.Size(312, 56);
            this.paWert.TabIndex = 7;
            // 
            // tbWertVon
            // 
            this.tbWertVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbWertVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertVon.Location = new System.Drawing.Point(98, 0);
            this.tbWertVon.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbWertVon.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbWertVon.Name = "tbWertVon";
            this.tbWertVon.Size = new System.Drawing.Size(200, 21);
            this.tbWertVon.TabIndex = 1;
            this.tbWertVon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbWertBis
            // 
            this.tbWertBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbWertBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWertBis.Location = new System.Drawing.Point(98, 32);
            this.tbWertBis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbWertBis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbWertBis.Name = "tbWertBis";
            this.tbWertBis.Size = new System.Drawing.Size(200, 21);
            this.tbWertBis.TabIndex = 3;
            this.tbWertBis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // paTrueFalse
            // 
            this.paTrueFalse.Controls.Add(this.lbTrueFalseCond);
            this.paTrueFalse.Dock = System.Windows.Forms.DockStyle.Top;
            this.paTrueFalse.Location = new System.Drawing.Point(0, 112);
            this.paTrueFalse.Name = "paTrueFalse";
            this.paTrueFalse.Size = new System.Drawing.Size(312, 56);
            this.paTrueFalse.TabIndex = 7;
            // 
            // lbTrueFalseCond
            // 
            this.lbTrueFalseCond.Location = new System.Drawing.Point(95, 3);
            this.lbTrueFalseCond.Name = "lbTrueFalseCond";
            this.lbTrueFalseCond.Size = new System.Drawing.Size(102, 21);
            this.lbTrueFalseCond.TabIndex = 0;
            this.lbTrueFalseCond.Text = "<wert ist gesetzt>";
            this.lbTrueFalseCond.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // paKategorie
            // 
            this.paKategorie.Controls.Add(this.ucKategorie);
            this.paKategorie.Controls.Add(this.label9);
            this.paKategorie.Controls.Add(this.cobKategorienTyp);
            this.paKategorie.Controls.Add(this.label8);
            this.paKategorie.Dock = System.Windows.Forms.DockStyle.Top;
            this.paKategorie.Location = new System.Drawing.Point(0, 56);
            this.paKategorie.Name = "paKategorie";
            this.paKategorie.Size = new System.Drawing.Size(312, 56);
            this.paKategorie.TabIndex = 7;
            // 
            // ucKategorie
            // 
            this.ucKategorie.Location = new System.Drawing.Point(98, 32);
            this.ucKategorie.Name = "ucKategorie";
            this.ucKategorie.Size = new System.Drawing.Size(200, 21);
            this.ucKategorie.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(98, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "Gruppe";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobKategorienTyp
            // 
            this.cobKategorienTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKategorienTyp.Location = new System.Drawing.Point(98, 0);
            this.cobKategorienTyp.Name = "cobKategorienTyp";
            this.cobKategorienTyp.SelectedID = 0;
            this.cobKategorienTyp.Size = new System.Drawing.Size(200, 23);
            this.cobKategorienTyp.TabIndex = 1;
            this.cobKategorienTyp.SelectedIndexChanged += new System.EventHandler(this.cobKategorienTyp_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(98, 21);
            this.label8.TabIndex = 2;
            this.label8.Text = "Kategorie";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // paInteger
            // 
            this.paInteger.Controls.Add(this.tbIntegerVon);
            this.paInteger.Controls.Add(this.tbIntegerBis);
            this.paInteger.Dock = System.Windows.Forms.DockStyle.Top;
            this.paInteger.Location = new System.Drawing.Point(0, 0);
            this.paInteger.Name = "paInteger";
            this.paInteger.Size = new System.Drawing.Size(312, 56);
            this.paInteger.TabIndex = 7;
            // 
            // tbIntegerVon
            // 
            this.tbIntegerVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbIntegerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIntegerVon.Location = new System.Drawing.Point(98, 0);
            this.tbIntegerVon.MaxLength = 11;
            this.tbIntegerVon.Name = "tbIntegerVon";
            this.tbIntegerVon.Size = new System.Drawing.Size(200, 21);
            this.tbIntegerVon.TabIndex = 1;
            // 
            // tbIntegerBis
            // 
            this.tbIntegerBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbIntegerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIntegerBis.Location = new System.Drawing.Point(98, 32);
            this.tbIntegerBis.MaxLength = 11;
            this.tbIntegerBis.Name = "tbIntegerBis";
            this.tbIntegerBis.Size = new System.Drawing.Size(200, 21);
            this.tbIntegerBis.TabIndex = 3;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(16, 88);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(98, 23);
            this.zephirLabel1.TabIndex = 0;
            this.zephirLabel1.Text = "Bedingung";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucDatenbankfeld
            // 
            this.ucDatenbankfeld.Location = new System.Drawing.Point(114, 24);
            this.ucDatenbankfeld.Name = "ucDatenbankfeld";
            this.ucDatenbankfeld.Size = new System.Drawing.Size(200, 21);
            this.ucDatenbankfeld.TabIndex = 1;
            this.ucDatenbankfeld.AuswahlGeändert += new System.EventHandler(this.ucDatenbankfeld_AuswahlGeändert);
            // 
            // SuchbedingungDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(344, 623);
            this.Controls.Add(this.groupBox1);
            this.Name = "SuchbedingungDlg";
            this.Text = "Sucheinschränkung";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.paBereich.ResumeLayout(false);
            this.gbBedingungstypen.ResumeLayout(false);
            this.paPickerDummy.ResumeLayout(false);
            this.paEnumeration.ResumeLayout(false);
            this.paString.ResumeLayout(false);
            this.paString.PerformLayout();
            this.paDatum.ResumeLayout(false);
            this.paWert.ResumeLayout(false);
            this.paWert.PerformLayout();
            this.paTrueFalse.ResumeLayout(false);
            this.paKategorie.ResumeLayout(false);
            this.paInteger.ResumeLayout(false);
            this.paInteger.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
