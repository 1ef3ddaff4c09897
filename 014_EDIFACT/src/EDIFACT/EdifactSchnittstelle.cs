/*
 * Loads the interface definitions linked to one EDIFACT message type and version and arranges them
 * as a two-level tree for a tree list view. The constructor checks its arguments, takes the
 * current user's database connection and runs ElementeLaden at once, so Elemente is filled as soon
 * as the object exists. ElementeLaden joins definitions, EDIFACT interfaces and messages, then
 * walks the rows and puts each definition under a group node named by the part of its internal
 * name before the first backslash.
 */
using System;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für EdifactSchnittstelle.
	/// </summary>
	public class EdifactSchnittstelle
	{

		private IDataReaderEx rd;

		private DB_Connection dbConn;

		/// <summary>
		/// Root node named "root"; its children are the group nodes, and their children are the
		/// individual interface definitions.
		/// </summary>
		private TreeListViewItem elemente;

		public TreeListViewItem Elemente
		{
			get
			{
				return this.elemente;
			}
		}

		/// <summary>
		/// Die Nachricht die hier angezeigt werden soll.
		/// </summary>
		private string nachrichtenTyp="";
		/// <summary>
		/// Die Nachricht die hier angezeigt werden soll.
		/// </summary>
		private string nachrichtenVersion="";

		public EdifactSchnittstelle(string nachrichtenTyp, string nachrichtenVersion)
		{
			// Both values go into the query's WHERE clause, so null is refused before any database
			// work starts.
			if(nachrichtenTyp==null || nachrichtenVersion==null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("EdifactSchnittstelle: Nachrichtentyp/-version darf nicht null sein")); 
			}
			this.nachrichtenTyp = nachrichtenTyp;
			this.nachrichtenVersion = nachrichtenVersion;

			this.dbConn=WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			
			this.ElementeLaden();
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. a'b
		/// becomes a''b.
		/// </summary>
		private static string SqlText(string wert)
		{
			return wert.Replace("'", "''");
		}

		private void ElementeLaden()
		{
			string tabSchnittstellendefinition = Fenvito.Dal.Schema.Tables.Schnittstellendefinition.TableName;
			string tabSchnittstellendefinition_SchnittstellendefinitionID=Fenvito.Dal.Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName;
			string tabEdifactschnittstelle = Fenvito.Dal.Schema.Tables.Edifactschnittstelle.TableName;
			string tabEdifactschnittstelle_SchnittstellenID = Fenvito.Dal.Schema.Tables.Edifactschnittstelle.SchnittstellenID.ColumnName;
			string tabEdifactschnittstelle_NachrichtenTyp = Fenvito.Dal.Schema.Tables.Edifactschnittstelle.aNachrichtentyp.ColumnName;
			string tabEdifactschnittstelle_NachrichtenVersion = Fenvito.Dal.Schema.Tables.Edifactschnittstelle.aNachrichtenversion.ColumnName;
			string tabEdifactmessages_EdifactMsgID = Fenvito.Dal.Schema.Tables.Edifactmessage.EdifactmessagesID.ColumnName;
			string tabEdifactmessages_Typ = Fenvito.Dal.Schema.Tables.Edifactmessage.aTyp.ColumnName;
			string tabEdifactmessages_Version = Fenvito.Dal.Schema.Tables.Edifactmessage.aVersion.ColumnName;
			string tabEdifactmessages = Fenvito.Dal.Schema.Tables.Edifactmessage.TableName;
			string fields = "ide."+Fenvito.Dal.Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID+", ide."+Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBezeichner+", ide."+Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aInternebezeichnung+", ide."+Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBeschreibung;
			// Joins definitions to EDIFACT interfaces by id and interfaces to messages by type and
			// version, then filters on the requested type and version; there is no ORDER BY, so
			// rows arrive in whatever order the database returns.
			string query="SELECT "+fields+" FROM "+tabSchnittstellendefinition+" AS ide, "+tabEdifactschnittstelle+" AS edi, "+tabEdifactmessages+" AS msg WHERE (edi."+tabEdifactschnittstelle_SchnittstellenID+" = ide."+tabSchnittstellendefinition_SchnittstellendefinitionID+") AND (edi."+tabEdifactschnittstelle_NachrichtenTyp+" = msg."+tabEdifactmessages_Typ+") AND (edi."+tabEdifactschnittstelle_NachrichtenVersion+" = msg."+tabEdifactmessages_Version+") AND (msg."+tabEdifactmessages_Typ+" = '"+SqlText(this.nachrichtenTyp)+"') AND (msg."+tabEdifactmessages_Version+" = '"+SqlText(this.nachrichtenVersion)+"')";

			rd=dbConn.getResultReaderEx(query);

			elemente = new TreeListViewItem("root");

			// Grouping prefix of the previous row; it is empty before the first row, so the first
			// row always opens a group.
			string vergleich = "";
			// Position of the current group node in elemente.Items; it grows only when a group
			// node is added, so it always points at the last one.
			int index = -1;

			while(rd.Read())
			{
				string temp = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aInternebezeichnung.ColumnName);

				// The text before the first backslash decides the group: "Kunden\Adresse" gives
				// index 6 and prefix "Kunden"; text without a backslash is its own prefix.
				int hervorhebungsEnde = temp.IndexOf("\\");

				if (hervorhebungsEnde == -1)
				{
					// alles hervorheben!
					hervorhebungsEnde = temp.Length;
				}

				// Only consecutive rows are merged: a prefix that returns after a different one
				// opens a second group node with the same text.
				if (vergleich.Equals("") || !vergleich.Equals(temp.Substring(0,hervorhebungsEnde)))
				{
					//neuer String!
					TreeListViewItem item = new TreeListViewItem(new string[2]);
					item.SubItems[0].Text = temp.Substring(0,hervorhebungsEnde);
									
					elemente.Items.Add(item);

					index++;

					item = new TreeListViewItem(new string[2]);

					item.SubItems[0].Text = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBezeichner.ColumnName);
					item.SubItems[1].Text = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName);
					item.Tag = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBeschreibung.ColumnName);

					elemente.Items[index].Items.Add(item);
				}
				else
				{
					//alter String, also einfach einfügen!

					TreeListViewItem item = new TreeListViewItem(new string[2]);

					item.SubItems[0].Text = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBezeichner.ColumnName);
					item.SubItems[1].Text = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName);
					item.Tag = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBeschreibung.ColumnName);
			
					elemente.Items[index].Items.Add(item);

				}
				vergleich = rd.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aInternebezeichnung.ColumnName).Substring(0,hervorhebungsEnde);
			}
			IDisposable leser = rd;
			if (leser != null)
			{
				leser.Dispose();
			}
		}
	}
}
