using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Dot.StreamObject.SysEnv;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
	/// <summary>
	/// Base of the business objects: the request's transaction, live block and logged-on user.
	/// </summary>
	public class BLogic
	{
		private StreamContext _Trans;
		private string _ZZLiveBlock = "";
		private string _ZZLOGON_ID = "";

		public StreamContext Trans { get{ return _Trans;} set{ _Trans = value;} }
		public string ZZLiveBlock { get{ return _ZZLiveBlock;} set{ _ZZLiveBlock = value;} }
		public string ZZLOGON_ID { get{ return _ZZLOGON_ID;} set{ _ZZLOGON_ID = value;} }
	}

	/// <summary>
	/// Settings (table ZZSETTM): the user's row, else the global row (LOGON_ID ''), else the default.
	/// </summary>
	public class ZZSetting : BLogic
	{
		public bool getBoolean(string cSetting_Code, string cDefault)
		{
			string cValue = cDefault;
			foreach (VContexts oRow in Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTM WHERE SETTING_CODE = @p0 AND (LOGON_ID = @p1 OR LOGON_ID = '') ORDER BY LOGON_ID DESC LIMIT 1", cSetting_Code, ZZLOGON_ID))
			{
				cValue = oRow["SETTING_VALUE"];
			}
			return cValue.ToUpperInvariant() == "YES";
		}
	}

	/// <summary>
	/// The screen's configured defaults (table ZZDEFTM), given only for a blank, zero or MinValue value.
	/// </summary>
	public class ZZDefault : BLogic
	{
		private string _UID_CODE = "";
		private XConvert _Convert = new XConvert();

		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }

		public string getDefault(string cColumn, string cValue) { return cValue == "" ? Configured(cColumn) : cValue; }
		public int getDefault(string cColumn, int iValue) { return iValue == 0 ? _Convert.ToInt(Configured(cColumn)) : iValue; }
		public decimal getDefault(string cColumn, decimal dValue) { return dValue == 0 ? _Convert.ToDecimal(Configured(cColumn)) : dValue; }
		public DateTime getDefault(string cColumn, DateTime dtValue) { return dtValue == DateTime.MinValue ? _Convert.ToDateTime(Configured(cColumn)) : dtValue; }

		private string Configured(string cColumn)
		{
			foreach (VContexts oRow in Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFTM WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", _UID_CODE, cColumn))
			{
				return oRow["DEFAULT_VALUE"];
			}
			return "";
		}
	}

	/// <summary>
	/// Captions (table ZZCAPTM): the screen's caption of a label, else the global one (UID_CODE ''),
	/// else the label itself.
	/// </summary>
	public class ZZCaptions
	{
		private string _DbName = "";
		private Dictionary<string, string> _Captions = new Dictionary<string, string>();

		public string DbName { get{ return _DbName;} set{ _DbName = value;} }

		public void LoadCaption()
		{
			StreamContext objTrans = new StreamContext(_DbName);
			try
			{
				foreach (VContexts oRow in objTrans.Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTM"))
				{
					_Captions[oRow["UID_CODE"] + "|" + oRow["LABEL_ID"]] = oRow["CAPTION"];
				}
			}
			finally
			{
				objTrans.Close();
			}
		}

		public string Caption(string cUID_CODE, string cLabel)
		{
			string cCaption;
			if (_Captions.TryGetValue(cUID_CODE + "|" + cLabel, out cCaption)) return cCaption;
			return _Captions.TryGetValue("|" + cLabel, out cCaption) ? cCaption : cLabel;
		}

		public string Caption(string cLabel) { return Caption("", cLabel); }
	}

	/// <summary>
	/// Document rights (table ZZDOCRM): a user holds a right on a screen when its row is there.
	/// </summary>
	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight_Code)
		{
			return Trans.Rows("SELECT RIGHT_CODE FROM ZZDOCRM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRight_Code).Count > 0;
		}
	}

	/// <summary>
	/// Data rights (table ZZDATRM): the security codes a user is restricted to on a table. A user
	/// with no row for the table is not restricted.
	/// </summary>
	public class ZZDataPermission : BLogic
	{
		private string _TABLE_NAME = "";
		private VContexts _ACCESS_AUTH = new VContexts();

		public string TABLE_NAME { get{ return _TABLE_NAME;} set{ _TABLE_NAME = value;} }
		public VContexts ACCESS_AUTH { get{ return _ACCESS_AUTH;} }

		public void DataAccessRight() { _ACCESS_AUTH = Auth(); }
		public void AccessCondition(Condition objCondition) { Restrict(objCondition); }
		public void UpdateCondition(Condition objCondition) { Restrict(objCondition); }
		public void DeleteCondition(Condition objCondition) { Restrict(objCondition); }

		private VContexts Auth()
		{
			foreach (VContexts oRow in Trans.Rows("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT FROM ZZDATRM WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, _TABLE_NAME))
			{
				return oRow;
			}
			return new VContexts();
		}

		private void Restrict(Condition objCondition) { Restrict((cColumn, cCode) => objCondition.Equals(cColumn, cCode)); }

		/// <summary>Hands on each ZSECURITY_CODEn column of the table and the code the user is restricted to there.</summary>
		internal void Restrict(Action<string, string> oEquals)
		{
			VContexts oAuth = Auth();
			for (int i = 1; i <= 6; i++)
			{
				if (oAuth["SECURITY_CODE" + i] != "") oEquals("ZSECURITY_CODE" + i, oAuth["SECURITY_CODE" + i]);
			}
		}
	}

	/// <summary>
	/// The next line number of a document: LAST_NO is the highest SERIAL_NO of the lines with the
	/// link value, plus one; DT_NO is the link value followed by LAST_NO in four digits.
	/// </summary>
	public class ZZHDKeyLib : BLogic
	{
		private string _LNK_COLUMN = "";
		private string _LNK_COLUMN_VALUE = "";
		private string _PREFIX_CODE = "";
		private int _LAST_NO = 0;
		private string _DT_NO = "";

		public string LNK_COLUMN_VALUE { get{ return _LNK_COLUMN_VALUE;} set{ _LNK_COLUMN_VALUE = value;} }
		public string PREFIX_CODE { get{ return _PREFIX_CODE;} set{ _PREFIX_CODE = value;} }
		public int LAST_NO { get{ return _LAST_NO;} }
		public string DT_NO { get{ return _DT_NO;} }

		public void LNK_COLUMN(string cColumn, string cValue)
		{
			_LNK_COLUMN = cColumn;
			_LNK_COLUMN_VALUE = cValue;
		}

		public void getSerial(string cTable)
		{
			VContexts oRow = Trans.Rows("SELECT MAX(SERIAL_NO) AS LAST_NO FROM " + cTable + " WHERE " + _LNK_COLUMN + " = @p0", _LNK_COLUMN_VALUE)[0];
			_LAST_NO = oRow.getInteger("LAST_NO") + 1;
			_DT_NO = _LNK_COLUMN_VALUE + _LAST_NO.ToString("0000");
		}
	}

	/// <summary>
	/// What the table says of a column: PK_COLUMN_BIT, whether it is part of the primary key.
	/// </summary>
	public class ZZCOLUMN : BLogic
	{
		private bool _PK_COLUMN_BIT = false;

		public bool PK_COLUMN_BIT { get{ return _PK_COLUMN_BIT;} }

		public void getDefault(string cTable, string cColumn)
		{
			_PK_COLUMN_BIT = Trans.KeyColumns(cTable).Contains(cColumn);
		}
	}

	/// <summary>
	/// Loads a stored query (table ZZSQLTM, one row a column) into oZZQLite, for the user of
	/// ZZLiveBlock: with no ACCESS right on UID_CODE it gives no rows, else every table of the
	/// query is restricted by the user's data rights, as ZZDataPermission restricts a record.
	/// </summary>
	public class ZZSQLStatement : BLogic
	{
		private string _UID_CODE = "";
		private int _Restrict = 0;
		private ZZQLite _oZZQLite;

		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		public int Restrict { get{ return _Restrict;} set{ _Restrict = value;} }
		public ZZQLite oZZQLite { get{ return _oZZQLite;} }

		public void Process(string cUSQL_CODE)
		{
			_oZZQLite = new ZZQLite(Trans, _Restrict);
			foreach (VContexts oRow in Trans.Rows("SELECT TABLE_NAME, COLUMN_NAME FROM ZZSQLTM WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_CODE))
			{
				AttributeMapping objMapping = new AttributeMapping();
				objMapping.TableName = oRow["TABLE_NAME"];
				objMapping.ColumnName = oRow["COLUMN_NAME"];
				_oZZQLite.AttributeMappings.Add(objMapping);
			}
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = ZZGeneral.DbName();
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			ZZDocsPermission objDocsPermission = new ZZDocsPermission();
			objDocsPermission.Trans = Trans;
			if (!objDocsPermission.AccessRight(_UID_CODE, ZZLOGON_ID, "ACCESS"))
			{
				_oZZQLite.AddNoRowsClause();
				return;
			}
			ZZDataPermission objDataPermission = new ZZDataPermission();
			objDataPermission.Trans = Trans;
			objDataPermission.ZZLOGON_ID = ZZLOGON_ID;
			foreach (string cTable in _oZZQLite.AttributeMappings.Select(o => o.TableName).Distinct())
			{
				objDataPermission.TABLE_NAME = cTable;
				objDataPermission.Restrict((cColumn, cCode) => _oZZQLite.AddTableClause(cTable + "." + cColumn, cCode));
			}
		}
	}

	/// <summary>
	/// A stored query's statement: its columns, where clauses on them, ordered by the first column,
	/// Restrict rows at most (0 = all). Make leaves the values with the transaction for QueryRows.
	/// </summary>
	public class ZZQLite
	{
		private StreamContext _Trans;
		private int _Restrict = 0;
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
		private List<string> _Clauses = new List<string>();
		private List<object> _Values = new List<object>();
		private string _SQLStatement = "";

		internal ZZQLite(StreamContext objTrans, int iRestrict)
		{
			_Trans = objTrans;
			_Restrict = iRestrict;
		}

		public List<AttributeMapping> AttributeMappings { get{ return _AttributeMappings;} }
		public string SQLStatement { get{ return _SQLStatement;} }

		/// <summary>
		/// Kind "" : the column contains the value; "ZZLOOKUP_ANY_COLUMN": any of the ';' columns
		/// does. A blank column or value adds nothing.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			if (cColumns == "" || cValue == "") return;
			List<string> oTerms = new List<string>();
			foreach (string cColumn in cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
			{
				if (cColumn != "") oTerms.Add(Column(cColumn) + " LIKE " + Parameter("%" + cValue + "%"));
			}
			if (oTerms.Count > 0) _Clauses.Add("(" + String.Join(" OR ", oTerms.ToArray()) + ")");
		}

		internal void AddEqualsClause(string cColumn, string cValue)
		{
			_Clauses.Add(Column(cColumn) + " = " + Parameter(cValue));
		}

		/// <summary>A column of a table of the query, which need not be one of its columns, equals the value.</summary>
		internal void AddTableClause(string cTableColumn, string cValue)
		{
			_Clauses.Add(cTableColumn + " = " + Parameter(cValue));
		}

		internal void AddNoRowsClause()
		{
			_Clauses.Add("0 = 1");
		}

		public void Make()
		{
			List<string> oColumns = new List<string>();
			List<string> oTables = new List<string>();
			foreach (AttributeMapping objMapping in _AttributeMappings)
			{
				oColumns.Add(objMapping.TableName + "." + objMapping.ColumnName);
				if (!oTables.Contains(objMapping.TableName)) oTables.Add(objMapping.TableName);
			}
			_SQLStatement = "SELECT " + String.Join(", ", oColumns.ToArray()) + " FROM " + String.Join(", ", oTables.ToArray())
				+ (_Clauses.Count == 0 ? "" : " WHERE " + String.Join(" AND ", _Clauses.ToArray()))
				+ " ORDER BY " + oColumns[0] + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
			_Trans.Statements[_SQLStatement] = new List<object>(_Values);
		}

		private string Column(string cName)
		{
			foreach (AttributeMapping objMapping in _AttributeMappings)
			{
				if (cName == objMapping.ColumnName || cName == objMapping.TableName + "." + objMapping.ColumnName) return objMapping.TableName + "." + objMapping.ColumnName;
			}
			throw new ArgumentException("Not a column of the query: " + cName);
		}

		private string Parameter(object oValue)
		{
			_Values.Add(oValue);
			return "@p" + (_Values.Count - 1);
		}
	}
}
