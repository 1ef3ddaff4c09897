using DatabaseLibrary;

namespace FiBuModul.FiBuEinrichtung
{
	public partial class FiBuParameter
	{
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
