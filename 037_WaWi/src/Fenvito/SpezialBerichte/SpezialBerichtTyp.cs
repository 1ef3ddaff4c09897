/*
 * Defines the fixed set of special report types as static instances of an enum-like class, each
 * with an ID, a display name, an RTF short description and a visibility flag. GetValues returns
 * only the visible instances, and GetByID looks one up by its number. BerichtPanel maps the
 * instance's ID to a panel type name, loads that panel from the PPS library, attaches it to the
 * given form and initializes it. The visibility flags are computed from license checks in static
 * initializers, so they are fixed once the type is first initialized.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;
using CallaTia;

namespace WaWi.Berichtsgenerator.SpezialBerichte
{
	/// <summary>
	/// Zusammenfassung für SpezialBerichte.
	/// </summary>
	public partial class SpezialBerichtTyp : EnumWrapper
	{
		/// <summary>
		/// Visible only when the PPS module is not licensed or the ERWEITERUNGEN feature is; the
		/// next report uses the same condition.
		/// </summary>
		public static SpezialBerichtTyp ArbeitsgangBericht = new SpezialBerichtTyp(1, "Arbeitsgang", "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\froman\\fcharset0 Times New Roman;}{\\f1\\fnil\\fcharset0 Arial;}}{\\colortbl;\\red0\\green128\\blue0;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs24 Bericht - Arbeitsgang\\cf0\\b0\\par\\par \\f1\\fs20 Der Bericht listet auf, wie oft ein Arbeitsgang in einem bestimmten Zeitraum durchgef\\'fchrt wurde und welche Kosten hieraus entstanden sind. Es werden alle Durchf\\'fchrungen des Arbeitsganges betrachtet, die zu Fertigungsauftr\\'e4gen geh\\'f6ren, welche wiederum im angegebenen Zeitraum abgeschlossen wurden.\\f0\\fs24 \\par \\cf1\\b\\par }", !Lizenzen.CheckExtendedFeature(ModulIndizies.PPS) || Lizenzen.CheckExtendedFeature(ModulIndizies.ERWEITERUNGEN));
		public static SpezialBerichtTyp NullFixkostenAGBericht = new SpezialBerichtTyp(2, "Technologien mit Arbeitsgängen ohne hinterlegte Kosten", "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\froman\\fcharset0 Times New Roman;}{\\f1\\fnil\\fcharset0 Arial;}}{\\colortbl;\\red0\\green128\\blue0;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs24 Bericht - Technologien mit Arbeitsg\\'e4ngen ohne hinterlegte Kosten\\cf0\\b0\\par\\par \\f1\\fs20 Es werden alle in Technologien verwendeten Arbeitsg\\'e4nge angezeigt, denen weder Fixkosten noch Lohnkosten zugewiesen sind.\\f0\\fs24 \\par \\cf1\\b\\par }", !Lizenzen.CheckExtendedFeature(ModulIndizies.PPS) || Lizenzen.CheckExtendedFeature(ModulIndizies.ERWEITERUNGEN));
		/// <summary>
		/// Always visible, regardless of licenses.
		/// </summary>
		public static SpezialBerichtTyp FLBestellungenBericht = new SpezialBerichtTyp(3, "Lieferungen von Fremdleistungsartikeln", "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\froman\\fcharset0 Times New Roman;}{\\f1\\fnil\\fcharset0 Arial;}}{\\colortbl;\\red0\\green128\\blue0;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs24 Bericht - Lieferungen von Fremdleistungsartikeln\\cf0\\b0\\par\\par \\f1\\fs20 Es werden Bestellungspositionen von Fremdleistungen angezeigt, die an einem, bzw. bis zu einem, bestimmten Tag erwartet werden.\\f0\\fs24 \\par \\cf1\\b\\par }", true);
		
		/// <summary>
		/// RTF markup shown as the report's description, exposed read-only through KurztextRft.
		/// </summary>
		private string kurztextRft;
		/// <summary>
		/// Set once by the constructor; GetValues uses it to filter which reports are offered.
		/// </summary>
		private bool Visible;

		/// <summary>
		/// Erzeugt ein neues SpezialberichtPanel für anzuzeigende SpezialberichteFormulare.
		/// Es wird zurzeit noch nicht abgeprüft ob ein entsprechendes Listenobjekt enthalten ist, deshalb muss es vor anzeigen des Formulars gesetzt werden.
		/// </summary>
		public BerichtPanel BerichtPanel(SpezialBerichteFormular form) 
		{
			// Stays null unless one of the ID comparisons below matches.
			BerichtPanel panel = null;

			// Compares by ID rather than by reference, so an instance obtained through GetByID
			// matches the same branch as the static field.
			if (this.ID == ArbeitsgangBericht.ID) 
			{
				// The panel is created by its full type name from the PPS library, and the result
				// is cast to BerichtPanel.
				panel = (BerichtPanel)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtArbeitsgangPanel");
			}
			else if (this.ID == NullFixkostenAGBericht.ID) 
			{
				panel = (BerichtPanel)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtNullFixkostenAGPanel");
			}
			else if (this.ID == FLBestellungenBericht.ID) 
			{
				panel = (BerichtPanel)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtFLBestellungenPanel");
			}
			else if (this.ID == FertigungsaufträgeBericht.ID) 
			{
				panel = (BerichtPanel)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtFertigungsauftragPanel");
			}
			else if (this.ID == FertigungsuafträgeBewertungBericht.ID) 
			{
				panel = (BerichtPanel)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtBewertungFertigungsauftragPanel");
			}
			else if (this.ID == MaterialbedarfFertigungsaufträge.ID) 
			{
				panel = (BerichtPanel)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtMaterialBedarfPanel");
			}

			// Reached when no branch matched the ID, so an unknown report type fails here rather
			// than returning null.
			if (panel == null) 
			{
				throw new ApplicationException("Der Berichttyp wurde nicht gefunden.");
			}

			// The owner form is attached before InitForm runs, so initialization already has its
			// form.
			panel.SetOwner(form);
			panel.InitForm();

			return panel;
		}

		public string KurztextRft 
		{
			get { return kurztextRft; }
		}

		/// <summary>
		/// Private, so the static fields are the only instances; val and bez go to EnumWrapper as
		/// ID and name.
		/// </summary>
		private SpezialBerichtTyp(int val, string bez, string kurztextRft, Boolean Visible) : base (val, bez) 
		{ 
			this.kurztextRft = kurztextRft;
			this.Visible = Visible;
		}

		public static SpezialBerichtTyp[] GetValues() 
		{
			// All instances known to EnumWrapper, visible or not.
			SpezialBerichtTyp[] iwts = (SpezialBerichtTyp[])EnumWrapper.GetValues(typeof(SpezialBerichtTyp));

			System.Collections.ArrayList al = new System.Collections.ArrayList();

			// Keeps the original order; if no report is visible, the returned array is empty.
			foreach (SpezialBerichtTyp swt in iwts) 
			{
				if (swt.Visible)
					al.Add(swt);
			}

			SpezialBerichtTyp[] list = new SpezialBerichtTyp[al.Count];

			for (int i = 0; i < al.Count; i++) 
			{
				list[i] = (SpezialBerichtTyp)al[i];
			}

			return list;
		}

		public static SpezialBerichtTyp GetByID(int val) 
		{
			return (SpezialBerichtTyp)EnumWrapper.GetByID(typeof(SpezialBerichtTyp), val);
		}
	}
}
