/*
 * Looks up the cost rates of one machine, worker or tool within the work step of a technology
 * position, and adds a tree view with expand and collapse commands and a dialog that builds and
 * shows a pre-calculation for a production order. The four static lookups search the same way:
 * they walk the step's own-performance resources and match the resource by header ID, either
 * directly or as a member of a worker group, wage pool or machine pool. The first hit supplies the
 * rates. If nothing matches, the lookups with a noDlg flag can fall back to the resource's own
 * cost object; otherwise a cost selection dialog asks the user, and cancelling it throws
 * ApplicationException. The pre-calculation dialog either keeps an existing calculation or builds
 * a new one, then feeds both result controls from the order's pre-calculation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;

using PPS;
using PPS.PPSUtils;
using PPS.Einrichtung;


using PPS.Ressourcen;

using PPS.Ressourcen.Mitarbeiter;

using PPS.Ressourcen.Maschinen;

using PPS.Ressourcen.Pool;

using PPS.Planung.Arbeitsgänge;

using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;

using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation.Controls;


using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Kalkulation;


namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Dummy-Klasse für Statische Hilfsmethoden, die die Ressourcenkosten füreinzelne Ressourcen holen sollen
	/// oder den einzelnen Ressourcen im Kostenspeicher "unter" der Technologieposition zuweisen soll
	/// </summary>
	public class NachKalkulation
	{
		/// <summary>
		/// Returns the setup cost for a duration. The duration is converted to the unit with ID 11
		/// and multiplied by the matched setup rate divided by 60. Example: a converted value of 90
		/// and KostenTAmin of 40 give 90 * 40 / 60 = 60. A duration that is not a time unit, or a
		/// resource that is not a machine, worker or tool, throws before any lookup.
		/// </summary>
		public static decimal GetRüstKostenForRessource(WertEinheit dauer, TechnologiePosition techPos, 
			IRessourcenInterface iri, bool noDlg)
		{
			if(dauer.AktEinheit.Kategorie == EinheitKategorie.Zeit)
			{
				if(iri.StrukturTyp == StrukturTyp.Maschine || iri.StrukturTyp == StrukturTyp.Arbeitskraft || 
					iri.StrukturTyp == StrukturTyp.Werkzeuge)
				{
					foreach(EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
					{
						// Entries are checked in collection order and the first match returns, so
						// an earlier pool entry wins over a later direct entry for the same
						// resource. The group and pool checks are only reached for an entry whose
						// own header ID does not match.
						if(er.Ressource.RessourcenHeaderID == iri.RessourcenHeaderID)//fast 1:1 Kopien
						{
							decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
							return val * (er.KostenTAmin/60);
						}
						else if(er.Ressource is ArbeitskraftGruppe)
						{
							foreach(Arbeitskraft ak in (er.Ressource as ArbeitskraftGruppe).ArbeitskraftListe)
								if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
								{
									decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
									return val * (er.KostenTAmin/60);
								}
						}
						else if(er.Ressource is Lohnpool)
						{
							foreach(Arbeitskraft ak in (er.Ressource as Lohnpool).MemberList)
								if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
								{
									decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
									return val * (er.KostenTAmin/60);
								}
						}
						else if(er.Ressource is Maschinenpool)
						{
							foreach(Maschine ak in (er.Ressource as Maschinenpool).MemberList)
								if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
								{
									decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
									return val * (er.KostenTAmin/60);
								}
						}
					}//eventuelle fallbacks
					// Reached only when no entry matched. With noDlg set, the resource's own cost
					// object supplies the rate, here KostenTS, and no user interface is shown.
					if(noDlg)
					{
						decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
						return val * (iri.Kostenobjekt.KostenTS/60);
					}
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
				}
				//kein match gefunden
			
				using(KostenAuswahlDialog dlg = new KostenAuswahlDialog(techPos, iri))
				{
					if(dlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
					{
						decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
						return val * (dlg.KostenTA/60);
					}
					else
						throw new ApplicationException(Sprachtools.Translate("Abbruch der Nachkalkulation!"));
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Methode kann nur temporale Werteinheiten verarbeiten!"));
			}
		}

		/// <summary>
		/// Returns the processing cost for a duration, scaled the same way as the setup cost but
		/// with the wage or machine rate. A direct match chooses between them by IsHumanRessource.
		/// Worker group and wage pool matches always take the wage rate, and machine pool matches
		/// the machine rate. Example: a converted value of 30 and KostenTSminLohn of 60 give 30 *
		/// 60 / 60 = 30.
		/// </summary>
		public static decimal GetBearbeitungsKostenForRessource(WertEinheit dauer, TechnologiePosition techPos, IRessourcenInterface iri, bool noDlg)
		{
			if(dauer.AktEinheit.Kategorie == EinheitKategorie.Zeit)
			{
				if(iri.StrukturTyp == StrukturTyp.Maschine || iri.StrukturTyp == StrukturTyp.Arbeitskraft || 
					iri.StrukturTyp == StrukturTyp.Werkzeuge)//atomare Ressource
				{
					foreach(EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
					{
						if(er.Ressource.RessourcenHeaderID == iri.RessourcenHeaderID)
						{
							decimal kostenTS = er.Ressource.IsHumanRessource ? er.KostenTSminLohn : er.KostenTSminMasch;
							decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
							return val * (kostenTS/60);
						}
						else if(er.Ressource is ArbeitskraftGruppe)
						{
							foreach(Arbeitskraft ak in (er.Ressource as ArbeitskraftGruppe).ArbeitskraftListe)
								if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
								{
									decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
									return val * (er.KostenTSminLohn/60);
								}
						}
						else if(er.Ressource is Lohnpool)
						{
							foreach(Arbeitskraft ak in (er.Ressource as Lohnpool).MemberList)
								if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
								{
									decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
									return val * (er.KostenTSminLohn/60);
								}
						}
						else if(er.Ressource is Maschinenpool)
						{
							foreach(Maschine ak in (er.Ressource as Maschinenpool).MemberList)
								if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
								{
									decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
									return val * (er.KostenTSminMasch/60);
								}
						}
					}//eventueller fallback
					if(noDlg)
					{
						// Here the converted duration is divided by 60 before multiplying, not the
						// rate. Only an Arbeitskraft gets the wage rate; machines and tools both
						// use KostenTPMasch.
						decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert/60;
						if(iri is Arbeitskraft)
							return val * iri.Kostenobjekt.KostenTPLohn;
						else
							return val * iri.Kostenobjekt.KostenTPMasch;
					}
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
				}
				//kein match gefunden
			
				using(KostenAuswahlDialog dlg = new KostenAuswahlDialog(techPos, iri))
				{
					if(dlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
					{
						decimal val = dauer.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
						// The user-entered rate is scaled like a matched rate: the converted
						// duration times KostenTS / 60.
						return val * (dlg.KostenTS/60);
					}
					else
						throw new ApplicationException(Sprachtools.Translate("Abbruch der Nachkalkulation!"));
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Methode kann nur temporale Werteinheiten verarbeiten!"));
			}
		}

		/// <summary>
		/// Returns the fixed cost, which does not depend on a duration, so there is no unit check.
		/// Matching and fallback follow the same order as the setup and processing lookups.
		/// </summary>
		public static decimal GetFixeKostenForRessource(TechnologiePosition techPos, IRessourcenInterface iri, bool noDlg)
		{
			if(iri.StrukturTyp == StrukturTyp.Maschine || iri.StrukturTyp == StrukturTyp.Arbeitskraft || 
				iri.StrukturTyp == StrukturTyp.Werkzeuge)
			{
				foreach(EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
				{
					if(er.Ressource.RessourcenHeaderID == iri.RessourcenHeaderID)
					{
						decimal val = er.KostenFix;
						return val;
					}
					else if(er.Ressource is ArbeitskraftGruppe)
					{
						foreach(Arbeitskraft ak in (er.Ressource as ArbeitskraftGruppe).ArbeitskraftListe)
							if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
							{
								decimal val = er.KostenFix;
								return val;
							}
					}
					else if(er.Ressource is Lohnpool)
					{
						foreach(Arbeitskraft ak in (er.Ressource as Lohnpool).MemberList)
							if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
							{
								decimal val = er.KostenFix;
								return val;
							}
					}
					else if(er.Ressource is Maschinenpool)
					{
						foreach(Maschine ak in (er.Ressource as Maschinenpool).MemberList)
							if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
							{
								decimal val = er.KostenFix;
								return val;
							}
					}
				}//eventuelle fallbacks
				if(noDlg)
				{
					decimal val;
					val = iri.Kostenobjekt.KostenFix;
					return val;
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
			}
			//kein match gefunden
			
			using(KostenAuswahlDialog dlg = new KostenAuswahlDialog(techPos, iri))
			{
				if(dlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
				{
					return dlg.KostenFix;
				}
				else
					throw new ApplicationException(Sprachtools.Translate("Abbruch der Nachkalkulation!"));
			}
		}

		/// <summary>
		/// Returns the raw rates of the first match as an array: index 0 is the fixed cost, 1 the
		/// processing rate, 2 the setup rate. Nothing is scaled by a duration or divided by 60.
		/// There is no noDlg flag, so an unmatched resource always opens the selection dialog.
		/// </summary>
		public static decimal[] GetKostenForRessource(TechnologiePosition techPos, IRessourcenInterface iri)
		{
			decimal[] ret = new decimal[3];
			if(iri.StrukturTyp == StrukturTyp.Maschine || iri.StrukturTyp == StrukturTyp.Arbeitskraft || 
				iri.StrukturTyp == StrukturTyp.Werkzeuge)
			{
				foreach(EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
				{
					if(er.Ressource.RessourcenHeaderID == iri.RessourcenHeaderID)
					{
						// For a direct match, the processing rate is chosen by IsHumanRessource,
						// as in GetBearbeitungsKostenForRessource.
						ret[0] = er.KostenFix;
						ret[1] = er.Ressource.IsHumanRessource ? er.KostenTSminLohn : er.KostenTSminMasch;
						ret[2] = er.KostenTAmin;
						return ret;
					}
					else if(er.Ressource is ArbeitskraftGruppe)
					{
						foreach(Arbeitskraft ak in (er.Ressource as ArbeitskraftGruppe).ArbeitskraftListe)
							if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
							{
								ret[0] = er.KostenFix;
								ret[1] = er.KostenTSminLohn;
								ret[2] = er.KostenTAmin;
								return ret;
							}
					}
					else if(er.Ressource is Lohnpool)
					{
						foreach(Arbeitskraft ak in (er.Ressource as Lohnpool).MemberList)
							if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
							{
								ret[0] = er.KostenFix;
								ret[1] = er.KostenTSminLohn;
								ret[2] = er.KostenTAmin;
								return ret;
							}
					}
					else if(er.Ressource is Maschinenpool)
					{
						foreach(Maschine ak in (er.Ressource as Maschinenpool).MemberList)
							if(ak.RessourcenHeaderID == iri.RessourcenHeaderID)
							{
								ret[0] = er.KostenFix;
								ret[1] = er.KostenTSminMasch;
								ret[2] = er.KostenTAmin;
								return ret;
							}
					}
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Nur atomare Ressourcen (Maschinen, Arbeitskräfte und Werkzeuge) können nachkalkuliert werden!"));
			}
			//kein match gefunden
			
			using(KostenAuswahlDialog dlg = new KostenAuswahlDialog(techPos, iri))
			{
				if(dlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
				{
					ret[0] = dlg.KostenFix;
					ret[1] = dlg.KostenTS;
					ret[2] = dlg.KostenTA;
				}
				else
					throw new ApplicationException(Sprachtools.Translate("Abbruch der Nachkalkulation!"));
			}
			// Reached only after the dialog was confirmed, because cancelling throws.
			return ret;
		}
	}

	/// <summary>
	/// TreeView, welches nur mit der Methode LOAD_Children befüllt wird (ist aber nicht
	/// mehr rekursiv) und für die NachKalkulationen gedacht ist
	/// (ist was für kompliziertere Anwendungen)
	/// </summary>
	[DesignerCategory("Form")]
	public class NachKalkulationTreeView : PPSComponentTreeView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Context menu entries added in the constructor; each expands or collapses the subtree of
		/// the first selected item.
		/// </summary>
		private MenuItem miAufklappen;
		private MenuItem miZuklappen;

		public NachKalkulationTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The entries are appended to the inherited ContextMenu, so it must be non-null once
			// InitializeComponent has run.
			this.miAufklappen = new MenuItem(Sprachtools.Translate("alle aufklappen"),
				new System.EventHandler(this.miAufklappen_Click));
			this.miZuklappen = new MenuItem(Sprachtools.Translate("alle zuklappen"),
				new System.EventHandler(this.miZuklappen_Click));

			this.ContextMenu.MenuItems.Add(this.miAufklappen);
			this.ContextMenu.MenuItems.Add(this.miZuklappen);
		}

		/// <summary>
		/// Acts only on the first selected item, collapsing its whole subtree. With nothing
		/// selected it does nothing.
		/// </summary>
		private void miZuklappen_Click(object sender, EventArgs e)
		{
			if(this.SelectedItems.Count == 0)
				return;
			TreeListViewItem tlvi = this.SelectedItems[0];
			if(tlvi != null)
				tlvi.CollapseAll();
		}

		/// <summary>
		/// Mirrors miZuklappen_Click: it expands the full subtree of the first selected item.
		/// </summary>
		private void miAufklappen_Click(object sender, EventArgs e)
		{
			if(this.SelectedItems.Count == 0)
				return;
			TreeListViewItem tlvi = this.SelectedItems[0];
			if(tlvi != null)
				tlvi.ExpandAll();
		}

		/// <summary>
		/// The minus keys on the main keyboard and the number pad collapse, and the plus keys
		/// expand. keyData includes modifiers, so only unmodified presses match. Returning true
		/// consumes the key so the base view never sees it. The handlers ignore their arguments, so
		/// passing null is enough.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Subtract || keyData == Keys.OemMinus)
			{
				this.miZuklappen_Click(null, null);
				return true;
			}
			else if(keyData == Keys.Add || keyData == Keys.Oemplus)
			{
				this.miAufklappen_Click(null, null);
				return true;
			}
			else
				return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on explicit disposal, before the base class
			// releases its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}

	/// <summary>
	/// Dieser Dialog macht die Vorkalkulation des Arbeitsgangs. Dieser wird ungültig, weil
	/// per default der Zeitdarstellung der Technologie auf Historie gestellt wurde.
	/// </summary>
	public class VorkalkulationDialog : ZephirDialog
	{
		/// <summary>
		/// The production order whose pre-calculation is created or shown. It is set once in the
		/// constructor and read by InitView and MakeVorkalkulation.
		/// </summary>
		Fertigungsauftrag auftrag;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private PPS.Planung.Technologien.Kalkulation.Controls.KalkulationErgebnisControl ucKalkulationErgebnis;
		private PPS.Planung.Technologien.Kalkulation.Controls.KalkulationStaffelErgebnisControl ucKalkulationErgebnisStaffel;

		/// <summary>
		/// Construction itself can throw if the technology chooser is cancelled, so callers must
		/// catch the exception, and no dialog exists in that case.
		/// </summary>
		public VorkalkulationDialog(Fertigungsauftrag auftrag)
		{
			InitializeComponent();
			this.auftrag = auftrag;
			this.Text = Sprachtools.Translate("Vorkalkulation von {0}", this.auftrag.VolleNummer);
			if(this.auftrag.Vorkalkulation != null)
			{
				// Answering No keeps and displays the existing pre-calculation; Yes deletes it
				// once the technology chooser has been confirmed.
				if(MessageBox.Show(this, Sprachtools.Translate("Es existiert bereits eine Vorkalkulation für diesen Fertigungsauftrag! Möchten Sie dass eine neue Vorkalkulation durchgeführt wird?"),
					Sprachtools.Translate("Frage..."), MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.No)
				{
					InitView();
					return;
				}
			}
			MakeVorkalkulation();
			InitView();

			
		}
		/// <summary>
		/// Requires auftrag.Vorkalkulation to be set with at least one entry. The first calculation
		/// in its collection is shown in the detail control, and the whole calculation in the
		/// quantity-scale control.
		/// </summary>
		private void InitView()
		{
			this.ucKalkulationErgebnisStaffel.Init(this.auftrag.Vorkalkulation);
			this.ucKalkulationErgebnis.Init(this.auftrag.Vorkalkulation.KalkulationCollection[0],
				this.auftrag.Vorkalkulation);
		}

		/// <summary>
		/// Builds a new pre-calculation from the order's technology. The old one is deleted only
		/// after the chooser is confirmed, so a cancel leaves it intact. Next, a quantity scale
		/// starting at the order's total quantity is saved, the surcharge factors are copied from
		/// the settings, and the calculation is saved and computed. Finally the order is linked to
		/// the new calculation ID.
		/// </summary>
		private void MakeVorkalkulation()
		{
			Planung.Technologien.Kalkulation.Kalkulation k = 
				new PPS.Planung.Technologien.Kalkulation.Kalkulation(auftrag.Technologie,true);
			
			using(TechnologieChoozerDialog dlg = new TechnologieChoozerDialog(k))
			{
				// This dialog is not shown yet, so the main window is used as the dialog owner.
				if(dlg.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK)
				{
					throw new ApplicationException(Sprachtools.Translate("Abbruch der Kalkulation!"));
				}
			}
			if(auftrag.Vorkalkulation != null)
				auftrag.Vorkalkulation.Delete();
			// The quantity scale is built on the new calculation's collection; MengeAb makes its
			// first tier start at the order's total quantity.
			KalkMengenStaffel kms = new KalkMengenStaffel(k.KalkulationCollection,k);
			kms.MengeAb = auftrag.MengeGesamt;
			kms.Save();
    
			// The four surcharge factors are copied from the global settings at this moment, so
			// later changes to the settings do not alter this calculation.
			k.FaktorFremdleistung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().FremdleistungZuschlag;
			k.FaktorMaterial = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaterialZuschlag;
			k.FaktorPersonal = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().LohnZuschlag;
			k.FaktorRessourcen = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaschineZuschlag;

			k.SaveDateLastKalk();
			k.Status = false; //damit die Kalkulation gespeichert wird
			k.Save();
			k.LeaveEditmode();

			// The computation runs only after the calculation and its quantity scale are saved and
			// edit mode has been left.
			Kalkulator.KalkulierenOptional(kms, k, true, null, null, false);

			// The link is saved on the order so that the following InitView, and later openings of
			// this dialog, find the new calculation.
			auftrag.VorkalkulationID = k.ID;
			auftrag.Save();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Same cleanup as the tree view: the designer container is disposed, then the base
			// dialog.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucKalkulationErgebnis = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationErgebnisControl();
			this.ucKalkulationErgebnisStaffel = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationStaffelErgebnisControl();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(816, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(728, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 551);
			this.buttonPanel.Size = new System.Drawing.Size(902, 40);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucKalkulationErgebnis);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(902, 471);
			this.groupBox1.TabIndex = 1001;
			this.groupBox1.TabStop = false;
			// 
			// ucKalkulationErgebnis
			// 
			this.ucKalkulationErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationErgebnis.Location = new System.Drawing.Point(3, 17);
			this.ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
			this.ucKalkulationErgebnis.Size = new System.Drawing.Size(896, 451);
			this.ucKalkulationErgebnis.TabIndex = 20;
			// 
			// ucKalkulationErgebnisStaffel
			// 
			this.ucKalkulationErgebnisStaffel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucKalkulationErgebnisStaffel.Location = new System.Drawing.Point(0, 0);
			this.ucKalkulationErgebnisStaffel.Name = "ucKalkulationErgebnisStaffel";
			this.ucKalkulationErgebnisStaffel.Size = new System.Drawing.Size(902, 80);
			this.ucKalkulationErgebnisStaffel.TabIndex = 21;
			// 
			// VorkalkulationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(902, 591);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ucKalkulationErgebnisStaffel);
			this.Name = "VorkalkulationDialog";
			this.Text = "Vorkalkulation";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.ucKalkulationErgebnisStaffel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
