/*
 * Describes the layout of eleven database tables as sealed subclasses of
 * DatabaseLibrary.Dal.Table, one class per table, each exposing its columns as public readonly
 * TableColumn fields. Every constructor passes a fixed table name and the caller's alias to the
 * base constructor. It then creates one TableColumn per column, handing it this instance and the
 * column name as stored in the database. Key columns are created first and assigned to the
 * inherited primaryKey field, and four of the classes also set the inherited autoInc flag. The
 * classes share no state, and each instance builds its own set of column objects.
 */
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
	
	
	/// <summary>
	/// Represents the user table.
	/// </summary>
	public sealed class UserTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Key column of the user table. The stored name UserID is also created in
		/// UserGruppenTable, UserbildTable and UserkonfigTable, each time as a separate object
		/// bound to that class's own instance.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn UserID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn AnschriftID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn BereicheID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn PersID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aUserName;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aUsernummer;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aName;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aVName;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aFunktion;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aAbteilung;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aVorTel;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aTel;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aFax;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aVorHandy;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aHandy;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aEmail;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn dateAngelegt;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn dateLtzAenderung;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bGesperrt;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn CurrentIP;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn CurrentPort;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bEingeloggt;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn dateEingeloggt;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn RechteUsrGrpMnd;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn MenuVersID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn MenuBitArray;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn BlobRollenRechte;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Logins;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eTyp;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aSMTPUser;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn BlobSMTPPassword;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eEmailBilder;
		
		/// <summary>
		/// The table name is fixed to user and only the alias comes from the caller. Two instances
		/// built with different aliases therefore describe the same table, and each carries its own
		/// column objects.
		/// </summary>
		public UserTable(string alias) : 
				base("user", alias)
		{
			// The column is created before anything else because the next line stores it in
			// primaryKey. A readonly field is null until the constructor assigns it, so reversing
			// these two lines would store null as the key.
			this.UserID = new global::DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.primaryKey = this.UserID;
			// autoInc is set right after primaryKey and only in tables whose key is a single
			// column: UserID here, UStID in UstpositionenTable, UStVAID in UstvaTable and ID in
			// UstvapositionenTable.
			this.autoInc = true;
			this.AnschriftID = new global::DatabaseLibrary.Dal.TableColumn(this, "AnschriftID");
			this.BereicheID = new global::DatabaseLibrary.Dal.TableColumn(this, "BereicheID");
			this.PersID = new global::DatabaseLibrary.Dal.TableColumn(this, "PersID");
			this.aUserName = new global::DatabaseLibrary.Dal.TableColumn(this, "aUserName");
			this.aUsernummer = new global::DatabaseLibrary.Dal.TableColumn(this, "aUsernummer");
			this.aName = new global::DatabaseLibrary.Dal.TableColumn(this, "aName");
			this.aVName = new global::DatabaseLibrary.Dal.TableColumn(this, "aVName");
			this.aFunktion = new global::DatabaseLibrary.Dal.TableColumn(this, "aFunktion");
			this.aAbteilung = new global::DatabaseLibrary.Dal.TableColumn(this, "aAbteilung");
			this.aVorTel = new global::DatabaseLibrary.Dal.TableColumn(this, "aVorTel");
			this.aTel = new global::DatabaseLibrary.Dal.TableColumn(this, "aTel");
			this.aFax = new global::DatabaseLibrary.Dal.TableColumn(this, "aFax");
			this.aVorHandy = new global::DatabaseLibrary.Dal.TableColumn(this, "aVorHandy");
			this.aHandy = new global::DatabaseLibrary.Dal.TableColumn(this, "aHandy");
			this.aEmail = new global::DatabaseLibrary.Dal.TableColumn(this, "aEmail");
			this.dateAngelegt = new global::DatabaseLibrary.Dal.TableColumn(this, "dateAngelegt");
			this.dateLtzAenderung = new global::DatabaseLibrary.Dal.TableColumn(this, "dateLtzAenderung");
			this.bGesperrt = new global::DatabaseLibrary.Dal.TableColumn(this, "bGesperrt");
			this.CurrentIP = new global::DatabaseLibrary.Dal.TableColumn(this, "CurrentIP");
			this.CurrentPort = new global::DatabaseLibrary.Dal.TableColumn(this, "CurrentPort");
			this.bEingeloggt = new global::DatabaseLibrary.Dal.TableColumn(this, "bEingeloggt");
			this.dateEingeloggt = new global::DatabaseLibrary.Dal.TableColumn(this, "dateEingeloggt");
			// The string passed to TableColumn, not the field name, is the column name. Here the
			// field drops the underscore of the stored name Rechte_UsrGrpMnd, so fields and stored
			// columns cannot be matched by comparing their names.
			this.RechteUsrGrpMnd = new global::DatabaseLibrary.Dal.TableColumn(this, "Rechte_UsrGrpMnd");
			this.MenuVersID = new global::DatabaseLibrary.Dal.TableColumn(this, "MenuVersID");
			this.MenuBitArray = new global::DatabaseLibrary.Dal.TableColumn(this, "MenuBitArray");
			// The field starts with an upper-case letter while the stored name blobRollenRechte
			// starts with a lower-case one. Only the string decides which column this object
			// stands for.
			this.BlobRollenRechte = new global::DatabaseLibrary.Dal.TableColumn(this, "blobRollenRechte");
			// The field is Logins but the stored column is logins, another case where field and
			// stored name differ in letter case.
			this.Logins = new global::DatabaseLibrary.Dal.TableColumn(this, "logins");
			this.eTyp = new global::DatabaseLibrary.Dal.TableColumn(this, "eTyp");
			// The stored name aSMTP_User keeps an underscore that the field name aSMTPUser leaves
			// out.
			this.aSMTPUser = new global::DatabaseLibrary.Dal.TableColumn(this, "aSMTP_User");
			// The stored name blobSMTP_Password differs from the field BlobSMTPPassword in both
			// its first letter and the underscore. Renaming the field leaves the column string
			// untouched.
			this.BlobSMTPPassword = new global::DatabaseLibrary.Dal.TableColumn(this, "blobSMTP_Password");
			this.eEmailBilder = new global::DatabaseLibrary.Dal.TableColumn(this, "eEmailBilder");
		}
	}
	
	/// <summary>
	/// Represents the user_gruppen table.
	/// </summary>
	public sealed class UserGruppenTable : global::DatabaseLibrary.Dal.Table
	{
		public readonly global::DatabaseLibrary.Dal.TableColumn UserID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn GruppenID;
		
		/// <summary>
		/// Exposed as BlobRef, while the constructor binds it to the stored name blobRef.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn BlobRef;
		
		/// <summary>
		/// The table name is fixed to user_gruppen. As in every class here, the alias is passed to
		/// the base unchanged.
		/// </summary>
		public UserGruppenTable(string alias) : 
				base("user_gruppen", alias)
		{
			// This UserID column is a new object tied to this user_gruppen instance. It is
			// distinct from the UserID object that a UserTable instance creates, even though both
			// carry the same stored name.
			this.UserID = new global::DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.primaryKey = this.UserID;
			this.GruppenID = new global::DatabaseLibrary.Dal.TableColumn(this, "GruppenID");
			this.primaryKey = this.GruppenID;
			this.BlobRef = new global::DatabaseLibrary.Dal.TableColumn(this, "blobRef");
		}
	}
	
	/// <summary>
	/// Represents the userbild table.
	/// </summary>
	public sealed class UserbildTable : global::DatabaseLibrary.Dal.Table
	{
		public readonly global::DatabaseLibrary.Dal.TableColumn UserID;
		
		/// <summary>
		/// Exposed as BlobBild and bound below to the stored name blobBild.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn BlobBild;
		
		/// <summary>
		/// The same stored name, VersionHash, also appears in UstpositionenTable and UstvaTable.
		/// Each class creates its own column object for it.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn VersionHash;
		
		/// <summary>
		/// Keyed by UserID like UserTable, but this constructor never assigns autoInc. The flag
		/// keeps whatever value the base class gives it.
		/// </summary>
		public UserbildTable(string alias) : 
				base("userbild", alias)
		{
			this.UserID = new global::DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.primaryKey = this.UserID;
			this.BlobBild = new global::DatabaseLibrary.Dal.TableColumn(this, "blobBild");
			this.VersionHash = new global::DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
		}
	}
	
	/// <summary>
	/// Represents the usereinstellungen table.
	/// </summary>
	public sealed class UsereinstellungenTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// The stored names ProfileID and ProgrammModulID occur again in UserwindowsTable. The
		/// column objects are still separate because each is bound to its own table instance.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn ProfileID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn SettingsKeyID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn ProgrammModulID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Value;
		
		/// <summary>
		/// The table name is fixed to usereinstellungen. The constructor creates ProfileID,
		/// SettingsKeyID and ProgrammModulID before the Value column.
		/// </summary>
		public UsereinstellungenTable(string alias) : 
				base("usereinstellungen", alias)
		{
			this.ProfileID = new global::DatabaseLibrary.Dal.TableColumn(this, "ProfileID");
			this.primaryKey = this.ProfileID;
			this.SettingsKeyID = new global::DatabaseLibrary.Dal.TableColumn(this, "SettingsKeyID");
			this.primaryKey = this.SettingsKeyID;
			this.ProgrammModulID = new global::DatabaseLibrary.Dal.TableColumn(this, "ProgrammModulID");
			this.primaryKey = this.ProgrammModulID;
			this.Value = new global::DatabaseLibrary.Dal.TableColumn(this, "Value");
		}
	}
	
	/// <summary>
	/// Represents the userkonfig table.
	/// </summary>
	public sealed class UserkonfigTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Key column of userkonfig, with the same stored name as UserTable.UserID.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn UserID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn DllLoader;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eNeuPositionsTyp;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bImmerletztenPositionsTyp;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eNeuBelegTypEK;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bImmerletztenBelegTypEK;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eNeuBelegTypVK;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bImmerletztenBelegTypVK;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aFaxdrucker;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn LetztesFbFahrzeug;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn LetzteDokumentBewegung;
		
		/// <summary>
		/// Like UserbildTable, this class is keyed by UserID and leaves autoInc untouched.
		/// </summary>
		public UserkonfigTable(string alias) : 
				base("userkonfig", alias)
		{
			this.UserID = new global::DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.primaryKey = this.UserID;
			this.DllLoader = new global::DatabaseLibrary.Dal.TableColumn(this, "DllLoader");
			this.eNeuPositionsTyp = new global::DatabaseLibrary.Dal.TableColumn(this, "eNeuPositionsTyp");
			this.bImmerletztenPositionsTyp = new global::DatabaseLibrary.Dal.TableColumn(this, "bImmerletztenPositionsTyp");
			this.eNeuBelegTypEK = new global::DatabaseLibrary.Dal.TableColumn(this, "eNeuBelegTypEK");
			this.bImmerletztenBelegTypEK = new global::DatabaseLibrary.Dal.TableColumn(this, "bImmerletztenBelegTypEK");
			this.eNeuBelegTypVK = new global::DatabaseLibrary.Dal.TableColumn(this, "eNeuBelegTypVK");
			this.bImmerletztenBelegTypVK = new global::DatabaseLibrary.Dal.TableColumn(this, "bImmerletztenBelegTypVK");
			this.aFaxdrucker = new global::DatabaseLibrary.Dal.TableColumn(this, "aFaxdrucker");
			this.LetztesFbFahrzeug = new global::DatabaseLibrary.Dal.TableColumn(this, "LetztesFbFahrzeug");
			// This is the last column created. The constructor sets no further key or autoInc
			// value after the UserID key.
			this.LetzteDokumentBewegung = new global::DatabaseLibrary.Dal.TableColumn(this, "LetzteDokumentBewegung");
		}
	}
	
	/// <summary>
	/// Represents the userwindows table.
	/// </summary>
	public sealed class UserwindowsTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// The stored name matches UsereinstellungenTable.ProgrammModulID, but this object belongs
		/// to the userwindows instance that creates it.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn ProgrammModulID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn ProfileID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn SuchDialog;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn XPos;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn YPos;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Width;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Height;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn WindowState;
		
		/// <summary>
		/// ProgrammModulID, ProfileID and SuchDialog are created first. The position, size and
		/// state columns follow after them.
		/// </summary>
		public UserwindowsTable(string alias) : 
				base("userwindows", alias)
		{
			this.ProgrammModulID = new global::DatabaseLibrary.Dal.TableColumn(this, "ProgrammModulID");
			this.primaryKey = this.ProgrammModulID;
			this.ProfileID = new global::DatabaseLibrary.Dal.TableColumn(this, "ProfileID");
			this.primaryKey = this.ProfileID;
			this.SuchDialog = new global::DatabaseLibrary.Dal.TableColumn(this, "SuchDialog");
			this.primaryKey = this.SuchDialog;
			// XPos, YPos, Width, Height and WindowState are plain columns. They are created after
			// the key columns and never assigned to primaryKey or autoInc.
			this.XPos = new global::DatabaseLibrary.Dal.TableColumn(this, "XPos");
			this.YPos = new global::DatabaseLibrary.Dal.TableColumn(this, "YPos");
			this.Width = new global::DatabaseLibrary.Dal.TableColumn(this, "Width");
			this.Height = new global::DatabaseLibrary.Dal.TableColumn(this, "Height");
			this.WindowState = new global::DatabaseLibrary.Dal.TableColumn(this, "WindowState");
		}
	}
	
	/// <summary>
	/// Represents the ustkontozuordnung table.
	/// </summary>
	public sealed class UstkontozuordnungTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Same stored name as the key column UStID of UstpositionenTable. Here it is created
		/// without setting autoInc.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn UStID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn SkID;
		
		/// <summary>
		/// The column layout of this class is identical to UstvakontozuordnungTable, UStID and
		/// SkID. Only the table name given to the base constructor differs.
		/// </summary>
		public UstkontozuordnungTable(string alias) : 
				base("ustkontozuordnung", alias)
		{
			this.UStID = new global::DatabaseLibrary.Dal.TableColumn(this, "UStID");
			this.primaryKey = this.UStID;
			this.SkID = new global::DatabaseLibrary.Dal.TableColumn(this, "SkID");
			this.primaryKey = this.SkID;
		}
	}
	
	/// <summary>
	/// Represents the ustpositionen table.
	/// </summary>
	public sealed class UstpositionenTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Key column of ustpositionen. The constructor flags it with autoInc directly after
		/// assigning primaryKey.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn UStID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aBezeichnung;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn UStZeile;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn UStSpalte;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aDetailliert;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn UstPosition;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eTyp;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Kennzahl;
		
		/// <summary>
		/// The stored names Jahr and eSKR also appear in UstvaTable, and Kennzahl, UStZeile and
		/// UStSpalte appear in UstvapositionenTable. Each class builds separate objects for them.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn Jahr;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn ElsterNummer;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Options;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn VersionHash;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eSKR;
		
		/// <summary>
		/// The table name is fixed to ustpositionen. The key column and its autoInc flag are set
		/// before the remaining twelve columns are created.
		/// </summary>
		public UstpositionenTable(string alias) : 
				base("ustpositionen", alias)
		{
			this.UStID = new global::DatabaseLibrary.Dal.TableColumn(this, "UStID");
			this.primaryKey = this.UStID;
			this.autoInc = true;
			this.aBezeichnung = new global::DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
			this.UStZeile = new global::DatabaseLibrary.Dal.TableColumn(this, "UStZeile");
			this.UStSpalte = new global::DatabaseLibrary.Dal.TableColumn(this, "UStSpalte");
			this.aDetailliert = new global::DatabaseLibrary.Dal.TableColumn(this, "aDetailliert");
			this.UstPosition = new global::DatabaseLibrary.Dal.TableColumn(this, "UstPosition");
			this.eTyp = new global::DatabaseLibrary.Dal.TableColumn(this, "eTyp");
			this.Kennzahl = new global::DatabaseLibrary.Dal.TableColumn(this, "Kennzahl");
			this.Jahr = new global::DatabaseLibrary.Dal.TableColumn(this, "Jahr");
			this.ElsterNummer = new global::DatabaseLibrary.Dal.TableColumn(this, "ElsterNummer");
			this.Options = new global::DatabaseLibrary.Dal.TableColumn(this, "Options");
			this.VersionHash = new global::DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
			this.eSKR = new global::DatabaseLibrary.Dal.TableColumn(this, "eSKR");
		}
	}
	
	/// <summary>
	/// Represents the ustva table.
	/// </summary>
	public sealed class UstvaTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Key column of ustva. The stored name UStVAID is reused in UstvapositionenTable, where it
		/// is an ordinary column rather than the key.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn UStVAID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Periode;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Jahr;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eTyp;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bBerichtigt;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn dateDatum;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn fpUStZahllast;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bVerrechngErstattgsbetrag;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bWiderrufEinzugerm;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn VersionHash;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bGemeldet;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bBerichtigteGemeldet;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn dateGesendet;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn bBelegeEingereicht;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn fpAnrechnung;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eSKR;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn eSteuerart;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn fpVorsteuervortrag;
		
		/// <summary>
		/// The table name is fixed to ustva. Only UStVAID is assigned to primaryKey, and autoInc is
		/// set right after it.
		/// </summary>
		public UstvaTable(string alias) : 
				base("ustva", alias)
		{
			this.UStVAID = new global::DatabaseLibrary.Dal.TableColumn(this, "UStVAID");
			this.primaryKey = this.UStVAID;
			this.autoInc = true;
			// After the key, the constructor creates seventeen further columns in the order the
			// fields are declared. The order does not affect which stored column each object
			// refers to, since the string alone decides that.
			this.Periode = new global::DatabaseLibrary.Dal.TableColumn(this, "Periode");
			this.Jahr = new global::DatabaseLibrary.Dal.TableColumn(this, "Jahr");
			this.eTyp = new global::DatabaseLibrary.Dal.TableColumn(this, "eTyp");
			this.bBerichtigt = new global::DatabaseLibrary.Dal.TableColumn(this, "bBerichtigt");
			this.dateDatum = new global::DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
			this.fpUStZahllast = new global::DatabaseLibrary.Dal.TableColumn(this, "fpUStZahllast");
			this.bVerrechngErstattgsbetrag = new global::DatabaseLibrary.Dal.TableColumn(this, "bVerrechngErstattgsbetrag");
			this.bWiderrufEinzugerm = new global::DatabaseLibrary.Dal.TableColumn(this, "bWiderrufEinzugerm");
			this.VersionHash = new global::DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
			this.bGemeldet = new global::DatabaseLibrary.Dal.TableColumn(this, "bGemeldet");
			this.bBerichtigteGemeldet = new global::DatabaseLibrary.Dal.TableColumn(this, "bBerichtigteGemeldet");
			this.dateGesendet = new global::DatabaseLibrary.Dal.TableColumn(this, "dateGesendet");
			this.bBelegeEingereicht = new global::DatabaseLibrary.Dal.TableColumn(this, "bBelegeEingereicht");
			this.fpAnrechnung = new global::DatabaseLibrary.Dal.TableColumn(this, "fpAnrechnung");
			this.eSKR = new global::DatabaseLibrary.Dal.TableColumn(this, "eSKR");
			this.eSteuerart = new global::DatabaseLibrary.Dal.TableColumn(this, "eSteuerart");
			this.fpVorsteuervortrag = new global::DatabaseLibrary.Dal.TableColumn(this, "fpVorsteuervortrag");
		}
	}
	
	/// <summary>
	/// Represents the ustvakontozuordnung table.
	/// </summary>
	public sealed class UstvakontozuordnungTable : global::DatabaseLibrary.Dal.Table
	{
		public readonly global::DatabaseLibrary.Dal.TableColumn UStID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn SkID;
		
		/// <summary>
		/// The table name is fixed to ustvakontozuordnung. The column layout matches
		/// UstkontozuordnungTable, and this class likewise sets no autoInc.
		/// </summary>
		public UstvakontozuordnungTable(string alias) : 
				base("ustvakontozuordnung", alias)
		{
			this.UStID = new global::DatabaseLibrary.Dal.TableColumn(this, "UStID");
			this.primaryKey = this.UStID;
			this.SkID = new global::DatabaseLibrary.Dal.TableColumn(this, "SkID");
			this.primaryKey = this.SkID;
		}
	}
	
	/// <summary>
	/// Represents the ustvapositionen table.
	/// </summary>
	public sealed class UstvapositionenTable : global::DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Field Id, bound below to the stored name ID, which differs in letter case. It is the key
		/// of ustvapositionen.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn Id;
		
		/// <summary>
		/// Same stored name as UstvaTable.UStVAID. Here it is created after the key and is not
		/// assigned to primaryKey.
		/// </summary>
		public readonly global::DatabaseLibrary.Dal.TableColumn UStVAID;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn aBezeichnung;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn fpBetrag;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn UStZeile;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn UStSpalte;
		
		public readonly global::DatabaseLibrary.Dal.TableColumn Kennzahl;
		
		/// <summary>
		/// The table name is fixed to ustvapositionen. The key ID is created and flagged with
		/// autoInc before the other six columns.
		/// </summary>
		public UstvapositionenTable(string alias) : 
				base("ustvapositionen", alias)
		{
			// The string "ID" is what binds this object to the stored column. The field name Id is
			// only the C# handle for it.
			this.Id = new global::DatabaseLibrary.Dal.TableColumn(this, "ID");
			this.primaryKey = this.Id;
			this.autoInc = true;
			this.UStVAID = new global::DatabaseLibrary.Dal.TableColumn(this, "UStVAID");
			this.aBezeichnung = new global::DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
			this.fpBetrag = new global::DatabaseLibrary.Dal.TableColumn(this, "fpBetrag");
			this.UStZeile = new global::DatabaseLibrary.Dal.TableColumn(this, "UStZeile");
			this.UStSpalte = new global::DatabaseLibrary.Dal.TableColumn(this, "UStSpalte");
			// Kennzahl, like UStZeile and UStSpalte above, shares its stored name with a column in
			// UstpositionenTable. This object is still separate, bound to the ustvapositionen
			// instance.
			this.Kennzahl = new global::DatabaseLibrary.Dal.TableColumn(this, "Kennzahl");
		}
	}
}
#pragma warning restore 1591
