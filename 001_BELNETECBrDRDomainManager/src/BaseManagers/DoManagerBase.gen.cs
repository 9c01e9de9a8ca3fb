using System;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Schema;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Payload.General;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.BridgeBuilder;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.FilterExpressions;
using BELNETEC.BrDR.Domain.Messages;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.BridgeRating;


using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Xml;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Class DoManagerBase
    /// </summary>
    public abstract class DoManagerBase
    {
        #region Operations


		/// <summary>
		/// ctor
		/// </summary>
		public DoManagerBase()
			{
			// Runs from the base constructor, so an override executes before the derived class's
			// own constructor body and field initializers.
			PreInit();
			}

		/// <summary>
		/// PreInit
		/// 
		/// Event to allow inits before doing anything. This should be used to register unit test events
		/// or other static events that need to be set in order to control the flow.
		/// </summary>
		protected virtual void PreInit()
			{
			}

		/// <summary>
		/// PostCreatePayloadCache
		/// </summary>
		protected virtual bool PostCreatePayloadCache(PayloadCacheBase payloadCacheBase)
			{
			// The default accepts every cache; overrides return false to stop Create.
			return true;
			}		/// <summary>
		/// PreCreate
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool PreCreate()
			{
			// The default always allows creation; overrides return false to abort Create with
			// null.
			return true;
			}
			/// <summary>
		/// PostCreate
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool PostCreate(DoObjectBase doObjectBase)
			{
			// The default always accepts the new object; false makes Create return null.
			return true;
			}
			/// <summary>
		/// PreRetrieve
		/// </summary>
		/// <returns>DoObjectBase</returns>
		protected virtual DoObjectBase PreRetrieve(object obj)
			{
			// The default returns null for every overload.
			return null;
			}
		protected virtual DoObjectBase PreRetrieve(object obj1, object obj2)
			{
			return null;
			}
		protected virtual DoObjectBase PreRetrieve(object obj1, object obj2, object obj3)
			{
			return null;
			}
			/// <summary>
		/// PreDelete
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool PreDelete(object obj)
			{
			// The default always allows deletion.
			return true;
			}
			/// <summary>
		/// PreDelete
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool PreDelete(object obj1, object obj2)
			{
			return true;
			}
		protected virtual bool PreDelete(object obj1, object obj2, object obj3)
			{
			return true;
			}
			/// <summary>
		/// PreSave
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool PreSave(object obj, bool bIsNew)
			{
			// The default always allows saving, whether the object is new or not.
			return true;
			}
			/// <summary>
		/// PostSave
		/// </summary>
		protected virtual void PostSave(object obj, bool bIsNew)
			{}
			/// <summary>
		/// PostRetrieve
		/// </summary>
		protected virtual void PostRetrieve(object obj)
			{}
			/// <summary>
		/// PostDelete
		/// </summary>
		protected virtual void PostDelete(object obj)
			{ }
		protected virtual void PostDelete(object obj1, object obj2)
			{ }
		protected virtual void PostDelete(object obj1, object obj2, object obj3)
			{ }
			/// <summary>
		/// PostDelete
		/// </summary>
		protected virtual void PostDelete()
			{ }



		protected string sourceFilePath => GetType().Name;
		protected int GetLineNumber([System.Runtime.CompilerServices.CallerLineNumber] int iLineNumber = 0) => iLineNumber;

		/// <summary>
		/// GetDelimitedName
		/// </summary>
		protected string GetDelimitedName(string sName)
			{
			// For an Access OLE DB connection the name is upper-cased before it is delimited; for
			// other connections the case is kept.
			if (SysDatabase.DatabaseConnectionType == BrDatabaseConnectionType.AccessOledb)
				{
				return SysDatabase.IdentifierDelimiterStart + sName.ToUpper() + SysDatabase.IdentifierDelimiterEnd;
				}
			return SysDatabase.IdentifierDelimiterStart + sName + SysDatabase.IdentifierDelimiterEnd;
			}
		/// <summary>
		/// MakeupName
		/// </summary>
		protected string MakeupName(string sName, int iObjectNum, int iMaxLength)
			{
			// The suffix is "~" plus the number, for example "~12". With name "Girder", number 12
			// and max length 7, "Girder~12" (9 characters) is too long, so the result is "Gi~12".
			string sSuffix = "~" + iObjectNum.ToString();
			string sNewName = String.Empty;

			// If the suffix is longer than iMaxLength, Substring gets a negative length and
			// throws.
			if (sName.Length + sSuffix.Length <= iMaxLength)
				{
				sNewName = sName + sSuffix;
				}
			else
				{
				sNewName = sName.Substring(0, iMaxLength - sSuffix.Length) + sSuffix;
				}
			return sNewName;
			}
		/// <summary>
		/// Remove illegal characters from a string.
		/// </summary>
		protected string RemoveIllegalChars(string sString)
			{
			// Every listed character is removed wherever it occurs, not just at the ends.
			string[] sIllegalArray = {"'","\"","'", "`"};
			string sTmp = String.Empty;

			for (int i = 0; i < sIllegalArray.Length; i++)
				{
				sString = sString.Replace(sIllegalArray[i].ToString(), string.Empty);
				}

			return sString;
			}

		/// <summary>
		/// Event handler for repository errors.
		/// Just write to the error log.
		/// Pass this event to the repository services.
		/// </summary>
		protected void OnRepositoryErrorAction(ErrorType errorType, string sMessage, Exception exception, string sMemberName, string sSourceFilePath, int iSourceLineNumber)
			{
			// Forwards repository errors to the error log unchanged, with caller member, file and
			// line.
			SysError.Add(errorType, sMessage, exception, sMemberName, sSourceFilePath, iSourceLineNumber);
			}


        #endregion
    }
}
