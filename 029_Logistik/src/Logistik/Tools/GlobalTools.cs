/*
 * Provides shared UI helpers for the vehicle logbook screens and a collector for trip-time
 * conflict messages. GUITools builds SQL text from the schema table objects and runs it over the
 * current user's database connection, to find previous logbook entries, refresh list view rows and
 * show due vehicle reminders. FahrtenbuchEvents keeps one static buffer: between BeginCacheEvents
 * and EndCacheEvents, Notification appends messages to it instead of showing each one at once, and
 * EndCacheEvents then presents them together.
 */
namespace Logistik.Tools
{
	using System;
	using System.Text;
	using System.Drawing;
	using System.Windows.Forms;

	using DatabaseLibrary;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Interfaces;

	using global::Logistik.Fahrtenbücher;
	using global::Logistik.Fuhrpark;


	public abstract class GUITools
	{
		#region Tools Rest
		/// <summary>
		/// Schema objects whose TableName and ColumnName values are concatenated into the query
		/// strings below.
		/// </summary>
		private static Fenvito.Dal.Schema.FahrtenbuchTable		ftab	= Fenvito.Dal.Schema.Tables.Fahrtenbuch;
		private static Fenvito.Dal.Schema.FahrzeugTable			fztab	= Fenvito.Dal.Schema.Tables.Fahrzeug;
		private static Fenvito.Dal.Schema.FahrzeugrouteTable		rtab	= Fenvito.Dal.Schema.Tables.Fahrzeugroute;
		private static Fenvito.Dal.Schema.FahrzeugerinnerungTable	eritab	= Fenvito.Dal.Schema.Tables.Fahrzeugerinnerung;
		private static Fenvito.Dal.Schema.FahrzeugereignisseTable	ergtab	= Fenvito.Dal.Schema.Tables.Fahrzeugereignisse;
		private static Fenvito.Dal.Schema.FahrtenbuchreiseTable		reitab	= Fenvito.Dal.Schema.Tables.Fahrtenbuchreise;
		private static Fenvito.Dal.Schema.FahrtenbuchreisezuordnungTable
																	reizutab= Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;
		private static Fenvito.Dal.Schema.MandantTable			mtab	= Fenvito.Dal.Schema.Tables.Mandant;
		private static Fenvito.Dal.Schema.WaehrungTable			wtab	= Fenvito.Dal.Schema.Tables.Waehrung;
		/// <summary>
		/// Read anew on every access, so each query goes to the connection of whoever is
		/// User.Current at that moment.
		/// </summary>
		private static DB_Connection dbConn => User.Current.Datenbankverbindung;

		#endregion


		/// <summary>
		/// Asks FBToolkit for the vehicle's due reminder IDs and, if there are any, shows them
		/// modally over the main window; reminders are updated only when the dialog closes with OK,
		/// using its Erledigt and DontShow results.
		/// </summary>
		public static void CheckandShowErinnerung(int FahrzeugID)
		{
			System.Collections.Generic.List<int> list = FBToolkit.CheckErinnerung(FahrzeugID);
			if(list.Count==0) return;
			using(ErinnerungFälligDlg dlg = new ErinnerungFälligDlg(FahrzeugID, list))
			{
				if(dlg.ShowDialog(ZephirBaseForm4.MainWindow)==DialogResult.OK)
				{
					FBToolkit.ErinnerungenUpdaten(dlg.Erledigt, dlg.DontShow);
				}
			}
		}


		/// <summary>
		/// Ergänzung 3.00.xx: Sichern beim Start der Eingabe den letzten und den davor liegenden Eintrag
		/// Da in letzter Sekunde der Bearbeitungsmodus gewechselt werden kann ....
		/// </summary>
		public static void LetztenEintragSetzen(Fahrzeug FZ, ListViewItem LVI, ref Fahrtenbuch LetzterEintrag, ref Fahrtenbuch Voraktuell)
		{
			if(FZ == null) return;
			// letzteT fremder eintrag
			int letztTID = Convert.ToInt32(dbConn.gettext(
				"SELECT " +
				ftab.FahrtenbuchID.ColumnName +
				" FROM " + ftab.TableName +
				" where " +
				ftab.FahrzeugID.ColumnName + " = "+ FZ.ID.ToString()+
				" and " +
				ftab.bStorniert.ColumnName + " = 0" +
				" order by " + ftab.DatetimeAnkunft.ColumnName + " desc limit 1"));
			// An ID of 0 or less means no entry was found, so LetzterEintrag becomes null.
			if(letztTID > 0)
				LetzterEintrag = new Fahrtenbuch(User.Current, letztTID);
			else
				LetzterEintrag = null;
			// wenn neue eingabe  ende sofort anbieten
			if(LVI == null)
			{
				if(LetzterEintrag != null )
					Voraktuell = LetzterEintrag;
				return;
			}
			// A Tag of 0 marks a row for a new entry; as with no row, the newest entry becomes the
			// predecessor, and if there is none Voraktuell keeps whatever the caller passed in.
			if ((int)LVI.Tag == 0) // neuer ? mit letztem beginnen
			{
				if(LetzterEintrag != null )
					Voraktuell = LetzterEintrag;
				return;
			}
			int ID = (int)LVI.Tag;
			// For an existing row the predecessor is the newest non-cancelled entry of the same
			// vehicle arriving strictly before that row's arrival, so editing the newest entry
			// yields the one before it. If the vehicle has no entry at all, Voraktuell becomes
			// LetzterEintrag, which is null.
			if(ID != 0 && letztTID != 0)
			{
				//der davor liegende Eintrag 
				letztTID = Convert.ToInt32(dbConn.gettext(
					"select " +
					ftab.FahrtenbuchID.ColumnName+
					" from "+ftab.TableName+
					" where "+
					ftab.FahrzeugID.ColumnName+" = "+FZ.ID.ToString()+
					" and " +
					ftab.bStorniert.ColumnName + " = 0"+
					" and " +
					ftab.DatetimeAnkunft.ColumnName + 
					" < (select " + ftab.DatetimeAnkunft.ColumnName + " from "+ftab.TableName+
					" where " + ftab.FahrtenbuchID.ColumnName+" = "+ID.ToString()+") order by "+
					ftab.DatetimeAnkunft.ColumnName+" desc limit 1"));
				if(letztTID > 0)
					Voraktuell = new Fahrtenbuch(User.Current, letztTID);
				else
					Voraktuell = null;
			}
			else
				Voraktuell = LetzterEintrag;
		}


		/// <summary>
		/// Refreshes every row from the database by the entry ID in its Tag, with one query per
		/// value per row; each row needs at least twelve subitems, since SubItems 10 and 11 receive
		/// distance and odometer end.
		/// </summary>
		public static void UpdateAllLVIs(ListView LV)
		{
			for(int i = 0; i< LV.Items.Count; i++)
			{
				LV.Items[i].SubItems[10].Text = dbConn.gettext(
					"select " + ftab.fpEntfernung.ColumnName + " from " + ftab.TableName + 
					" where " +
					ftab.FahrtenbuchID.ColumnName + " = " + ((int)LV.Items[i].Tag).ToString());
				LV.Items[i].SubItems[11].Text = dbConn.gettext(
					"select " + ftab.fpKmStandEnde.ColumnName + " from " + ftab.TableName + 
					" where " +
					ftab.FahrtenbuchID.ColumnName + " = " + ((int)LV.Items[i].Tag).ToString());

				// A booked entry gets image 0; an unbooked one keeps its current image.
				if(dbConn.gettext(
					"select " + ftab.bVerbucht.ColumnName + " from " + ftab.TableName + 
					" where " +
					ftab.FahrtenbuchID.ColumnName + " = " + ((int)LV.Items[i].Tag).ToString()) != "0")			
					LV.Items[i].ImageIndex = 0;
				// Any value other than "0", including an empty result, is treated as cancelled and
				// struck out.
				if(dbConn.gettext(
					"select " + ftab.bStorniert.ColumnName + " from " + ftab.TableName + 
					" where " +
					ftab.FahrtenbuchID.ColumnName + " = " + ((int)LV.Items[i].Tag).ToString()) == "0")
					LV.Items[i].Font = new Font(LV.Font, FontStyle.Regular);
				else
					LV.Items[i].Font = new Font(LV.Font, FontStyle.Strikeout);
			}
		}
	} // GUITools



	public sealed class FahrtenbuchEvents
	{
		private FahrtenbuchEvents(){}

		#region EventStack
		/// <summary>
		/// Null means no caching is active; Messages and Notification check this.
		/// </summary>
		private static StringBuilder	buffer = null;

		public static string Messages
		{
			get
			{
				if(buffer != null)
					return buffer.ToString();
				else
					return "";
			}
		}
		public static void BeginCacheEvents()
		{
			buffer = new StringBuilder();
		}
		public static bool EndCacheEvents(Form Parent)
		{
			return EndCacheEvents(Parent, true);
		}
		/// <summary>
		/// Throws if caching was never begun. With messages to show, the user is asked whether to
		/// return to trip entry and Yes returns true; the buffer is then kept, so caching
		/// continues. Otherwise the buffer is dropped and false is returned, also whenever Show is
		/// false.
		/// </summary>
		public static bool EndCacheEvents(Form Parent, bool Show)
		{
			if(buffer == null)
				throw new InvalidOperationException(Sprachtools.Translate("BeginCacheEvents muss vor dem aufruf von EndCacheEvents aufgerufen werden."));

			if(Show && buffer.Length > 0)
			{
				DialogResult res = MessageBox.Show(ZephirBaseForm4.MainWindow, 
					Sprachtools.Translate("{0}\n\nWollen Sie zur Reiseeingabe zurückkehren?", buffer.ToString()), 
					Sprachtools.Translate("Fahrtzeitkonflikt"), MessageBoxButtons.YesNo, 
					MessageBoxIcon.Error);
				if(res == DialogResult.Yes)
					return true;
				else
					return false;
			}
			else
			{
				buffer = null;
				return false;
			}
		} 
		/// <summary>
		/// While caching, the trimmed message is queued on its own line; otherwise it is shown at
		/// once over the main window with the S_Achtung caption.
		/// </summary>
		public static void Notification(string Message)
		{
			if(buffer != null)
				buffer.Append(Message.Trim() + Environment.NewLine);
			else
				MessageBox.Show(ZephirBaseForm4.MainWindow,Message, Sprachtools.S_Achtung);
		}
		#endregion
	}
}
