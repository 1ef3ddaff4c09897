using DatabaseLibrary;

namespace FiBuModul.FiBuEinrichtung
{
	public partial class FiBuParameter
	{
		/// <summary>
		/// Die Teilnehmernummer für die Zusammenfassende Meldung (Spalte ZMNummer der Parameterzeile); leer: keine.
		/// </summary>
		public string ZM_Teilnehmernummer
		{
			get
			{
				object nr = dbConn.getScalar("SELECT ZMNummer FROM fibuparameter WHERE FiBuParameterID=@id", new Parameter("@id", ID));
				return nr == null || nr is System.DBNull || nr.ToString() == "0" ? "" : nr.ToString();
			}
			set
			{
				int nr;
				dbConn.nonquery("UPDATE fibuparameter SET ZMNummer=@nr WHERE FiBuParameterID=@id",
					new Parameter("@nr", int.TryParse(value, out nr) ? nr : 0), new Parameter("@id", ID));
			}
		}

		/// <summary>
		/// Beim Wechsel des Kontenrahmens: kopiert die Steuerschlüssel (außer dem Nullschlüssel, Nummer 0) des
		/// bisherigen Kontenrahmens (this.SKR) in den Kontenrahmen ZielSKR. Die Konten der Kopien bleiben leer,
		/// da sie zum bisherigen Kontenrahmen gehören; der Aufrufer weist danach die Standardkonten des neuen zu.
		/// </summary>
		private void Clone_Steuerschlüssel(SachKontoRahmen ZielSKR)
		{
			if (ZielSKR == null || SKR == null || ZielSKR.ID == SKR.ID)
				return;

			const string spalten = "Nummer,aBezeichnung,eKontenrahmenart,eSchluesselart,DATEV,fpSteuersatz,bAktiv,NummerOriginal,"
				+ "KostenstelleID,KostentraegerID,eBerechnungsbasis,fpMaxBetrag,fpMinBetrag,fpMinBetragsFaktor,aBeschreibung,OrtID";

			dbConn.nonquery("INSERT INTO steuerschluessel (" + spalten + ",SKRNummer,VersionHash,"
				+ "ErloesKonto,KostenKonto,MwStKonto,VstKonto,MwStNFKonto,SkontoKonto,SteuerVerkaufskonto,SteuerEinkaufskonto,Befreiungskonto)"
				+ " SELECT " + spalten + ",@ZielSKR,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL"
				+ " FROM steuerschluessel WHERE Nummer<>0 AND SKRNummer=@QuellSKR ORDER BY SteuerschluesselID",
				new Parameter("ZielSKR", ZielSKR.ID), new Parameter("QuellSKR", SKR.ID));
		}
	}
}
