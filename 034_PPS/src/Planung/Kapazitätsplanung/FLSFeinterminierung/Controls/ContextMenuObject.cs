using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls
{
    /// <summary>
    /// Datenklassen für das Kontextmenu bei Rechtsklick
    /// </summary>
    public class ContextMenuObject
    {
        /// <summary>
        /// Liste von verwandten ZuordnungsObjekten.
        /// Bildet eine Kette
        /// </summary>
        public List<feinzuordnung> VerwandteObjekte = new List<feinzuordnung>();

        /// <summary>
        /// Das angeklickte Balkenobjekt
        /// </summary>
        public feinzuordnung Zuordnung;
        /// <summary>
        /// Drawing object of the clicked bar, kept next to the planning record it shows.
        /// </summary>
        public FLSZeichenObjekte ZeichenObjekt;
        public feinzuordnung Vorgänger;
        public feinzuordnung Nachfolger;
        public int AgFapID;
        /// <summary>
        /// Bei einer Freizeit, die Grenzen des Popups setzen
        /// </summary>
        public DateTime Bis = DateTime.MinValue;
        /// <summary>
        /// Left at DateTime.MinValue when no time was clicked, like Von and Bis.
        /// </summary>
        public DateTime GeklickterZeitpunktLokal = DateTime.MinValue;
        public DateTime Von = DateTime.MinValue;

        /// <summary>
        /// Starts empty rather than null, so callers can use it as text without a check.
        /// </summary>
        public string Bezeichnung = "";
    }
}
