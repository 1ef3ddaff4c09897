using BuchungModul;
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Stammdaten;
using WindowsControlLibrary.Interfaces;

namespace ReWeModul.Buchung.Data{
	public partial class Standardbuchung: ILockableDatensatz, IStandardbuchung{
		
#if false // user, dbConn, kontoArtHaben, kontoArtSoll, Herkunft, aktZahlung, aktPosition, opZahlungZuordnung, aufteilen, BuchungID, OPBuchungID, urBelegID, ZahlungID, OPs, ZahlungsArt, AktStSchl: the fuller copies stand in Standardbuchung.cs
		private User user;
		private DB_Connection dbConn;
		private KontoArt kontoArtHaben;
		private KontoArt kontoArtSoll;
		public Herkunft Herkunft;
		public Zahlung aktZahlung;
		private Zahlungsposition aktPosition;
		private OPZahlungZuordnung opZahlungZuordnung;
		private bool aufteilen = false;
		
		private int BuchungID;
		public int OPBuchungID;
		private int urBelegID;
		public int ZahlungID;
	
		public List<int> OPs;
		
		public ZahlungsArt ZahlungsArt { get; set; }
		public Steuerschlüssel AktStSchl { get; set; }
#endif
		
		private void OffenePostenLöschen()
		{
			//wenn Sachkonto auf beiden Seiten, keine Prüfung erforderlich
			if(this.kontoArtSoll != KontoArt.Sachkonto || this.kontoArtHaben != KontoArt.Sachkonto){
				try{
					object OPID = dbConn.getScalar("SELECT OPID FROM offene_posten WHERE BuchungID="+ this.BuchungID);
					// A null result means the booking has no open item; nothing is deleted and no
					// error is raised.
					if(OPID!=null){
						OffenePosten Op = new OffenePosten(this.user, Convert.ToInt32(OPID));
						//wenn es sich um einen offenen Posten handelt, Buchung löschen
						if(Op.OPStatus == OPStatus.offen){
							Op.OPLöschen(this);
							
							//Belegstatus auf nicht verbucht setzen
							if(Op.AktBuchung.urBelegID != 0){
								IBeleg b = new Beleg_aus_DB(Op.AktBuchung.urBelegID);
								
								try
								{
									try{
										// The document must be in edit mode before Verbucht can be
										// changed and saved.
										b.QueryEditmode();
										
										b.Verbucht = false;
										
										b.Save();
									}catch (ApplicationException ex)
									{
										throw ex;
									}
								}
								finally
								{
									// Edit mode is left even when saving fails, so the document is
									// not left locked.
									b.LeaveEditmode();
								}
							}
						}else{
							throw new ApplicationException(Sprachtools.Translate("Es sind bereits Folgebelege vorhanden!"));
						}
					}
				}
				catch (Exception ex){
					throw ex;
				}
			}
		}
		
		public bool OPBuchung(RestbetragDialogResult restbetrag, ZahlungsArt zahlungsart, decimal OPrestbetrag, bool bezahlt){
			return OPBuchung(restbetrag, zahlungsart, OPrestbetrag, bezahlt, null);
		}

		public bool OPBuchung(RestbetragDialogResult restbetrag, ZahlungsArt zahlungsart, decimal OPrestbetrag, bool bezahlt, IBeleg Beleg)
		{
			var ops = new List<OffenePosten>();
			try {
				// With Option2, no open items are loaded and an empty list is passed on to the
				// booking.
				if (restbetrag != RestbetragDialogResult.Option2) {
					foreach (var opID in this.OPs) {
						var op = new OffenePosten(this.user, opID);
						// Goods bookings and goods credit notes keep their own tax key; all others
						// have it looked up for the open item.
						if (op.AktBuchung.Herkunft != Herkunft.Waren && op.AktBuchung.Herkunft != Herkunft.Waren_Gutschrift) {
							op.AktBuchung.AktStSchl = SteuerschlüsselSuche(op);
						}
						ops.Add(op);
					}
				}
			}
			catch (Exception ex) {
				// Resets the split flag so a failed load does not carry it into the next booking.
				this.aufteilen = false;
				throw ex;
			}
			return (OPDatevBuchung(restbetrag, zahlungsart, OPrestbetrag, bezahlt, Beleg, ops));
		}

		private void OPDatenZurückSetzen()
		{
			this.ZahlungID = 0;
			this.OPBuchungID = 0;
			this.aktZahlung = null;

			this.aktPosition = null;
			this.opZahlungZuordnung = null;
			this.aktZahlung = null;
		}
	}
}
