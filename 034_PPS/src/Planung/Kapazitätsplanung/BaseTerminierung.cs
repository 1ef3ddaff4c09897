/*
 * Holds the shared state of a scheduling run (a rough plan, a technology, a production order and
 * that order's positions) for subclasses. It offers two helpers over that state: one derives the
 * plan's overall start and end from its positions, and the other finds an order position's target
 * quantity.
 */
using System;
using System.Collections;

using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung
{
	public class BaseTerminierung
	{
		protected GrobplanungDK planung;
		protected PPS.Planung.Technologien.Technologie tech;
		protected PPS.Fertigungsaufträge.Fertigungsauftrag fa;
		protected ArrayList faPositionen = new ArrayList();

		public GrobplanungDK Planung
		{
			get{return planung;}
		}
		
		public BaseTerminierung()
		{}
	
		protected void StartUndEndeBestimmen()
		{
			// Starting from the extreme values lets any position win the first comparison. With no
			// positions, Start stays MaxValue and Ende stays MinValue.
			planung.Start = System.DateTime.MaxValue;
			planung.Ende = System.DateTime.MinValue;
			foreach(GrobplanungPosition gpos in planung.Positionen)
			{
				if (planung.Start > gpos.Start) planung.Start = gpos.Start;
				if (planung.Ende < gpos.Ende) planung.Ende = gpos.Ende;
			}
		}

		protected Decimal MengeBestimmen(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tp)
		{
			// The first order position whose TechPosID equals the technology position's PosID
			// supplies the quantity. If none matches, an exception with a translated message is
			// thrown.
			foreach(PPS.Fertigungsaufträge.FertigungsauftragPosition fapos in faPositionen)
				if (fapos.TechPosID == tp.PosID) return fapos.SollMenge.Wert;
			throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist inkonsistent! Es wird empfohlen den Fertigungsauftrag zu löschen und anschliessend neu anzulegen!"));
		}
	}
}
