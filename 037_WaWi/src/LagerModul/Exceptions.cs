/*
 * Builds the German error texts for two stock failures, each passed through Sprachtools.Translate
 * before it reaches the FenvitoIllegalOperationException base. LagerbestandWirdNegativException
 * writes its text inside the base-constructor call and looks up current stock figures while doing
 * so. SerialNichtGefundenException sends its arguments to the static MakeMessage, which lists only
 * the tracking fields the basis article manages. Of all the arguments, only the article of the
 * stock exception is kept for later.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Text;

using Fenvito;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary.Base;

using ArtikelModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LagerModul
{
	public class LagerbestandWirdNegativException : FenvitoIllegalOperationException
	{
		// Exception-Parameter
		private Artikel artikel;

		/// <summary>
		/// The text is built before the constructor body runs, so Artikel must not be null.
		/// GetLagerInfo is called twice: once for the place's Lager and once with a null Lager for
		/// the article's total stock. With a null Lagerplatz the text shows the "[leer]" and
		/// "[unbekannt]" placeholders, but the total is still looked up.
		/// </summary>
		public LagerbestandWirdNegativException(Artikel Artikel, LagerPlatz Lagerplatz)
			: base("Der Lagerbestand des Artikels ist zu klein.\r\n" + Sprachtools.Translate(" • Artikel-Nr.: {0}\r\n", Artikel.Artikelnummer) + Sprachtools.Translate(" • Artikel-Bez.: {0}\r\n", Artikel.Bezeichnung) + Sprachtools.Translate(" • Lager: {0}\r\n", Lagerplatz == null ? Sprachtools.Translate("[leer]") : Lagerplatz.FullName) + Sprachtools.Translate(" • Lagerbestand: {0}\r\n", Lagerplatz == null ? Sprachtools.Translate("[unbekannt]") : Lagerverwaltung.GetLagerInfo(Artikel.ID, Lagerplatz.Lager).Bestand.ToString()) + Sprachtools.Translate(" ( Artikelbestand: {0} )", Lagerverwaltung.GetLagerInfo(Artikel.ID, (Lager)null).Bestand))
		{
			artikel = Artikel;
		}

        /// <summary>
        /// This overload uses the caller's text unchanged, ignores Lagerplatz and keeps only the
        /// article.
        /// </summary>
        public LagerbestandWirdNegativException(Artikel Artikel, LagerPlatz Lagerplatz, string Message)
            : base(Message)
        {
            artikel = Artikel;
        }

		#region Properties

		public Artikel Artikel
		{
			get { return artikel; }
		}

		#endregion Properties
	}

	public class SerialNichtGefundenException : FenvitoIllegalOperationException
	{
		/// <summary>
		/// MakeMessage must be static because it runs in the base-constructor call, before the
		/// instance exists.
		/// </summary>
		private static string MakeMessage(Artikel artikel, ILagerObjekt obj, LagerPlatz Lagerplatz, decimal Menge)
		{
            string seriennr;
            string chargennr;
            string zeichnungsnr;
            string zeichnungsvers;
            string keine = Sprachtools.Translate("(Keine)");

			if(obj == null)
			{
				// With no stock object, the text names only the article's designation, and
				// Lagerplatz and Menge are ignored.
				return Sprachtools.Translate("Der Artikel '{0}' konnte nicht in ausreichender Menge gefunden werden.", artikel.Bezeichnung);
			}
			else
			{
                // Each missing tracking value is shown as the translated "(Keine)".
                seriennr = (obj.Serial ?? keine);
                chargennr = (obj.Charge ?? keine);
                zeichnungsnr = (obj.Zeichnungsnummer ?? keine);
                zeichnungsvers = (obj.Version ?? keine);


				
				BasisArtikel b = artikel.BasisArtikel;

				StringBuilder s = new StringBuilder("\r\n");

				s.AppendLine(Sprachtools.Translate(" • Artikel-Nr.: {0}", artikel.Artikelnummer));
				s.AppendLine(Sprachtools.Translate(" • Artikel-Bez.: {0}", artikel.Bezeichnung));
                // The serial, batch and drawing lines appear only when the basis article manages
                // them. Drawing number and version always appear together.
                if (b.SerienNrVerw != SerienNrVerw.Keine)
                    s.AppendLine(Sprachtools.Translate(" • Serien-Nr.: {0}", seriennr));
                if (b.ChargenNrVerw != ChargenNrVerw.Keine)
                    s.AppendLine(Sprachtools.Translate(" • Chargen-Nr.: {0}", chargennr));
                if (b.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine)
                {
                    s.AppendLine(Sprachtools.Translate(" • Zeichnungs-Nr.: {0}", zeichnungsnr));
                    s.AppendLine(Sprachtools.Translate(" • Zeichnungs-Vers.: {0}", zeichnungsvers));
                }
				if(obj.Lieferant != null)
					s.AppendLine(Sprachtools.Translate(" • Lieferant: {0}", obj.Lieferant.Firmenname));
				if(obj.Hersteller != null)
					s.AppendLine(Sprachtools.Translate(" • Hersteller: {0}", obj.Hersteller.Firmenname));
				if(obj.HerstellungsDatum != null)
					s.AppendLine(Sprachtools.Translate(" • Herstellungsdatum: {0}", obj.HerstellungsDatum.Date.ToShortDateString()));
				if(obj.VerfallsDatum != null)
					s.AppendLine(Sprachtools.Translate(" • Verfallsdatum: {0}", obj.VerfallsDatum.Date.ToShortDateString()));
				if(obj.EinkaufsDatum != null)
					s.AppendLine(Sprachtools.Translate(" • EK-Datum: {0}", obj.EinkaufsDatum.Date.ToShortDateString()));
				// Price and both quantities are always listed. For example, with Menge 3 and
				// obj.Menge 5, the text shows Ist-Menge 3 and Soll-Menge 5.
				s.AppendLine(Sprachtools.Translate(" • EK-Preis: {0}", Format.Einzelpreis(obj.EKP)));
				s.AppendLine(Sprachtools.Translate(" • Ist-Menge: {0}", Format.NKSMinAnzeige(Menge)));
				s.AppendLine(Sprachtools.Translate(" • Soll-Menge: {0}", Format.NKSMinAnzeige(obj.Menge)));
				if(Lagerplatz != null)
					s.AppendLine(Sprachtools.Translate(" • Lager: {0}", Lagerplatz.FullName));

			// The builder starts with a line break, so the details begin on a new line below the
			// headline.
			return Sprachtools.Translate("Der Artikel konnte nicht in ausreichender Menge gefunden werden.{0}", s.ToString());
			}
		}

		public SerialNichtGefundenException(Artikel Artikel, ILagerObjekt Obj, LagerPlatz Lagerplatz, decimal Menge)
			: base(MakeMessage(Artikel, Obj, Lagerplatz, Menge))
		{
		}
	}
}
