/*
 * Abstract base that holds the shared state of a resource booking: its own time span, the
 * production order's dates, order type and status, display color and labels, change flags,
 * identifiers and the resources involved. It declares no behavior, so derived classes read and
 * write these protected fields directly.
 */
using System;
using System.Collections;
using System.Drawing;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
	/// <summary>
	/// Basisklasse für alle Ressourcenbelegungen in der PPS
	/// </summary>
		public abstract class RessourcenBelegungBase
		{
			// Attribute
			protected DateTime 	dateVon; 
			protected DateTime 	dateBis;
			protected DateTime 	fa_angebotBis;
			protected DateTime 	fa_dateBis;
			protected DateTime 	fa_dateVon;
			protected DateTime 	fa_liefertermin;
			protected DB_Connection		dbConn;
			protected Bearbeitungstyp		bearbeitungstyp;
			protected FertigungsauftragTyp fertigungsauftragtyp;
			protected FertigungsauftragStatus faStatus;
			protected Color 	color;
			protected bool 		ismodified;
			protected bool 		isnew;
			protected int		auftragID;
			protected int		posID = 0;
			protected int		ressourcenbelegungID;
			protected string 	balkenbezeichnung;
			protected string	labelbezeichnung;
			/// <summary>
			/// Created empty with every instance, so derived code can add resources without first
			/// checking for null.
			/// </summary>
			protected ArrayList involvedRessourcen = new ArrayList();            
		}
}
