/*
 * Maps attributed entity classes onto SQLite tables and reads and writes them through one
 * connection. EntityMap reflects each entity type once into a table name and a column-to-property
 * map. Condition and CriteriaRetrieve build a parameterised SELECT from that map and share one
 * value list, so each @pN name is the index of its value. StreamContext opens the connection,
 * turns value lists into parameters, reads the primary key columns from the table itself, and uses
 * them to load, insert or update, and delete one entity. QueryRows runs a statement whose values
 * were stored earlier in StreamContext.Statements under that exact text.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;
using Ixlelin.Framework.Util;

namespace Dot.StreamObject
{
	/// <summary>
	/// Maps an entity property to a table column. TableName "VARIABLE" marks a property that is
	/// no column; Name is the grid column name and defaults to ColumnName.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		private string _TableName = "";
		private string _ColumnName = "";
		private string _Name = "";

		public string TableName { get{ return _TableName;} set{ _TableName = value;} }
		public string ColumnName { get{ return _ColumnName;} set{ _ColumnName = value;} }
		/// <summary>
		/// Name falls back to ColumnName while _Name is empty, so assigning "" restores the
		/// fallback; ColumnName "ITEM_NO" with no Name gives Name "ITEM_NO".
		/// </summary>
		public string Name { get{ return _Name == "" ? _ColumnName : _Name;} set{ _Name = value;} }
	}

	/// <summary>
	/// Base of the entities: Verified tells whether the entity was loaded from or saved to its table.
	/// </summary>
	public class EntityObject
	{
		private bool _Verified = false;

		public bool Verified { get{ return _Verified;} set{ _Verified = value;} }
	}

	/// <summary>
	/// The table and the mapped columns of an entity type.
	/// </summary>
	internal class EntityMap
	{
		/// <summary>
		/// One map per entity type, shared by every caller; Of locks it, so each type is reflected
		/// once and later calls reuse the stored map.
		/// </summary>
		private static Dictionary<Type, EntityMap> _Maps = new Dictionary<Type, EntityMap>();
		public string TableName = "";
		public Dictionary<string, PropertyInfo> Columns = new Dictionary<string, PropertyInfo>();

		public static EntityMap Of(Type oType)
		{
			lock (_Maps)
			{
				EntityMap oMap;
				if (!_Maps.TryGetValue(oType, out oMap))
				{
					oMap = new EntityMap();
					// Each property with a mapping other than VARIABLE adds its column; TableName
					// is overwritten by each one, so the table taken is that of the last mapped
					// property returned.
					foreach (PropertyInfo oProperty in oType.GetProperties())
					{
						AttributeMapping oMapping = (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
						if (oMapping == null || oMapping.TableName == "VARIABLE") continue;
						oMap.TableName = oMapping.TableName;
						// A second property mapped to the same column name replaces the first in
						// the map.
						oMap.Columns[oMapping.ColumnName] = oProperty;
					}
					_Maps[oType] = oMap;
				}
				return oMap;
			}
		}

		/// <summary>
		/// The column of "TABLE.COLUMN" or "COLUMN"; a name that is no mapped column is refused.
		/// </summary>
		public string Column(string cName)
		{
			// "MMRHDTM.WH_CODE" gives iDot 7, prefix "MMRHDTM" and column "WH_CODE"; "WH_CODE"
			// gives iDot -1, so Substring(0) keeps the whole name and the table check is skipped.
			int iDot = cName.IndexOf('.');
			string cColumn = cName.Substring(iDot + 1);
			if ((iDot >= 0 && cName.Substring(0, iDot) != TableName) || !Columns.ContainsKey(cColumn))
			{
				// The returned name is concatenated into SQL text, so only names found in Columns
				// reach a statement.
				throw new ArgumentException("Not a column of " + TableName + ": " + cName);
			}
			return cColumn;
		}
	}

	/// <summary>
	/// A where clause: its own terms are ANDed; its nested groups are ORed with each other.
	/// </summary>
	public class Condition
	{
		private EntityMap _Map;
		/// <summary>
		/// The value list shared with the criteria and every nested group, so parameter numbers
		/// never repeat within one where clause.
		/// </summary>
		private List<object> _Values;
		private List<string> _Terms = new List<string>();
		private List<Condition> _Groups = new List<Condition>();

		internal Condition(EntityMap oMap, List<object> oValues)
		{
			_Map = oMap;
			_Values = oValues;
		}

		/// <summary>
		/// An overload with two parameters that adds a term; it compares nothing and returns
		/// nothing.
		/// </summary>
		public void Equals(string cColumn, object oValue) { Add(cColumn, " = ", oValue); }
		public void GreaterThan(string cColumn, object oValue) { Add(cColumn, " > ", oValue); }
		public void LessThan(string cColumn, object oValue) { Add(cColumn, " < ", oValue); }
		/// <summary>The column contains the text.</summary>
		public void Expression(string cColumn, string cText) { Add(cColumn, " LIKE ", "%" + cText + "%"); }

		/// <summary>
		/// The group shares this map and value list; its own terms are ANDed inside it, and it is
		/// ORed with this condition's other groups.
		/// </summary>
		public Condition NewCondition()
		{
			Condition objCondition = new Condition(_Map, _Values);
			_Groups.Add(objCondition);
			return objCondition;
		}

		private void Add(string cColumn, string cOperator, object oValue)
		{
			// A null or empty column name adds neither a term nor a value.
			if (String.IsNullOrEmpty(cColumn)) return;
			string cName = _Map.Column(cColumn);
			// The value is added first so that Count - 1 is its index: the first term of a
			// criteria gets @p0, the next @p1.
			_Values.Add(oValue);
			_Terms.Add(cName + cOperator + "@p" + (_Values.Count - 1));
		}

		internal string ToSql()
		{
			// Terms "A = @p0" and "B = @p1" with groups "(C = @p2)" and "(D = @p3)" give "(A = @p0
			// AND B = @p1 AND ((C = @p2) OR (D = @p3)))"; groups that render empty are dropped,
			// and an empty result means no WHERE.
			List<string> oParts = new List<string>(_Terms);
			List<string> oGroups = new List<string>();
			foreach (Condition objCondition in _Groups)
			{
				string cGroup = objCondition.ToSql();
				if (cGroup != "") oGroups.Add(cGroup);
			}
			if (oGroups.Count > 0) oParts.Add("(" + String.Join(" OR ", oGroups.ToArray()) + ")");
			return oParts.Count == 0 ? "" : "(" + String.Join(" AND ", oParts.ToArray()) + ")";
		}
	}

	/// <summary>
	/// A query of one entity type: Top rows (0 = all), the root condition and the order.
	/// </summary>
	public class CriteriaRetrieve
	{
		/// <summary>
		/// Zero or less adds no LIMIT, so every row is returned.
		/// </summary>
		private int _Top = 0;
		private List<string> _Orders = new List<string>();
		private Condition _Root;
		internal Type EntityType;
		internal EntityMap Map;
		internal List<object> Values = new List<object>();

		public CriteriaRetrieve(Type oType)
		{
			EntityType = oType;
			Map = EntityMap.Of(oType);
		}

		public int Top { get{ return _Top;} set{ _Top = value;} }

		public Condition NewCondition()
		{
			// Each call replaces the root, but values added through an earlier root stay in
			// Values, so numbering continues after them.
			_Root = new Condition(Map, Values);
			return _Root;
		}

		public void OrderBy(string cColumn, bool bAsc)
		{
			// The column is checked against the map before it is put into the ORDER BY text.
			_Orders.Add(Map.Column(cColumn) + (bAsc ? " ASC" : " DESC"));
		}

		internal string ToSql()
		{
			string cWhere = _Root == null ? "" : _Root.ToSql();
			// With a LIKE on ITEM_NO, ascending order and Top 10 this gives "SELECT * FROM PARTBLM
			// WHERE (ITEM_NO LIKE @p0) ORDER BY ITEM_NO ASC LIMIT 10".
			return "SELECT * FROM " + Map.TableName
				+ (cWhere == "" ? "" : " WHERE " + cWhere)
				+ (_Orders.Count == 0 ? "" : " ORDER BY " + String.Join(", ", _Orders.ToArray()))
				+ (_Top > 0 ? " LIMIT " + _Top : "");
		}
	}

	/// <summary>
	/// One connection to the database named by appSettings[DbName]. Writeable begins a
	/// transaction; Commit and RollBack end it and begin the next; Close drops uncommitted work.
	/// </summary>
	public class StreamContext
	{
		private static CultureInfo Invariant = CultureInfo.InvariantCulture;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		/// <summary>The parameters of the statements that ZZQLite made, by statement text.</summary>
		internal Dictionary<string, List<object>> Statements = new Dictionary<string, List<object>>();

		public StreamContext(string DbName)
		{
			// The setting named DbName holds the connection string; the connection stays open
			// until Close.
			_Connection = new SqliteConnection(ConfigurationManager.AppSettings[DbName]);
			_Connection.Open();
		}

		public bool Writeable
		{
			get{ return _Transaction != null;}
			// True begins a transaction only when none is open; false does nothing, so writing
			// ends only at Close.
			set{ if (value && _Transaction == null) _Transaction = _Connection.BeginTransaction(); }
		}

		public void Commit()
		{
			// Writeable must have been set first, since _Transaction is used unchecked; a new
			// transaction is begun at once, so the context stays writeable.
			_Transaction.Commit();
			_Transaction = _Connection.BeginTransaction();
		}

		public void RollBack()
		{
			// Without an open transaction there is nothing to undo, and the context stays
			// read-only.
			if (_Transaction == null) return;
			_Transaction.Rollback();
			_Transaction = _Connection.BeginTransaction();
		}

		public void Close()
		{
			// Work not committed is rolled back before the connection closes.
			if (_Transaction != null) _Transaction.Rollback();
			_Transaction = null;
			_Connection.Close();
		}

		internal SqliteCommand Command(string cSql, List<object> oValues)
		{
			SqliteCommand oCommand = _Connection.CreateCommand();
			oCommand.CommandText = cSql;
			// Every statement joins the open transaction, or none when the context is not
			// writeable.
			oCommand.Transaction = _Transaction;
			for (int i = 0; oValues != null && i < oValues.Count; i++)
			{
				object oValue = oValues[i];
				// DateTime.MinValue, the value of a DateTime property never set, is sent as NULL;
				// other dates are sent as yyyy-MM-dd HH:mm:ss text with invariant digits.
				if (oValue is DateTime) oValue = (DateTime)oValue == DateTime.MinValue ? null : ((DateTime)oValue).ToString("yyyy-MM-dd HH:mm:ss", Invariant);
				// Decimals are sent as double values.
				if (oValue is decimal) oValue = (double)(decimal)oValue;
				// The name @pi matches the numbering of Condition, ZZQLite and KeyWhere; a null
				// value becomes DBNull.
				oCommand.Parameters.AddWithValue("@p" + i, oValue ?? DBNull.Value);
			}
			return oCommand;
		}

		/// <summary>The rows of a statement as named text values, for the framework's own tables.</summary>
		internal List<VContexts> Rows(string cSql, params object[] oValues)
		{
			List<VContexts> oRows = new List<VContexts>();
			using (SqliteCommand oCommand = Command(cSql, new List<object>(oValues)))
			using (SqliteDataReader oReader = oCommand.ExecuteReader())
			{
				while (oReader.Read())
				{
					VContexts oRow = new VContexts();
					// Each column is stored under its result name, so an aliased column is read by
					// its alias.
					for (int i = 0; i < oReader.FieldCount; i++) oRow[oReader.GetName(i)] = XConvert.Text(oReader.GetValue(i));
					oRows.Add(oRow);
				}
			}
			return oRows;
		}

		/// <summary>The PRIMARY KEY columns of a table, in key order.</summary>
		internal List<string> KeyColumns(string cTable)
		{
			// In SQLite's table_info rows, pk is 0 for columns outside the primary key and
			// otherwise the column's 1-based position in the key.
			List<VContexts> oRows = Rows("PRAGMA table_info(" + cTable + ")");
			oRows.RemoveAll(o => o.getInteger("pk") == 0);
			oRows.Sort((a, b) => a.getInteger("pk").CompareTo(b.getInteger("pk")));
			return oRows.ConvertAll(o => o["name"]);
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
		{
			return RetrieveEntitys<EntityObject>(objCriteria);
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			List<T> oEntitys = new List<T>();
			using (SqliteCommand oCommand = Command(objCriteria.ToSql(), objCriteria.Values))
			using (SqliteDataReader oReader = oCommand.ExecuteReader())
			{
				while (oReader.Read())
				{
					// The instance is made from the criteria's EntityType, not from T, so that
					// type needs a parameterless constructor and must be a T.
					T oEntity = (T)Activator.CreateInstance(objCriteria.EntityType);
					Fill(oEntity, objCriteria.Map, oReader);
					oEntitys.Add(oEntity);
				}
			}
			return oEntitys;
		}

		/// <summary>The first entity the criteria finds, or null.</summary>
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			List<EntityObject> oEntitys = RetrieveEntitys(objCriteria);
			// All matching rows are read and the rest dropped, unless the criteria's Top limits
			// them.
			return oEntitys.Count == 0 ? null : oEntitys[0];
		}

		/// <summary>Loads the row with the entity's key values into it; Verified tells whether it was found.</summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			EntityMap oMap = EntityMap.Of(objEntity.GetType());
			List<object> oValues = new List<object>();
			using (SqliteCommand oCommand = Command("SELECT * FROM " + oMap.TableName + " WHERE " + KeyWhere(objEntity, oMap, oValues), oValues))
			using (SqliteDataReader oReader = oCommand.ExecuteReader())
			{
				// Verified is cleared before reading, so a missing row leaves it false and the
				// entity's values unchanged; Fill sets it true on a hit.
				objEntity.Verified = false;
				if (oReader.Read()) Fill(objEntity, oMap, oReader);
			}
		}

		/// <summary>Updates a Verified entity by its key and inserts any other.</summary>
		public void SaveChanges(EntityObject objEntity)
		{
			EntityMap oMap = EntityMap.Of(objEntity.GetType());
			List<string> oKeys = KeyColumns(oMap.TableName);
			List<object> oValues = new List<object>();
			List<string> oNames = new List<string>();
			foreach (KeyValuePair<string, PropertyInfo> oColumn in oMap.Columns)
			{
				// An update leaves the key columns out of SET; KeyWhere then appends their values,
				// so with columns A and B and key K the text is "SET A = @p0, B = @p1 WHERE K =
				// @p2".
				if (objEntity.Verified && oKeys.Contains(oColumn.Key)) continue;
				oValues.Add(oColumn.Value.GetValue(objEntity, null));
				oNames.Add(oColumn.Key);
			}
			string cSql;
			if (objEntity.Verified)
			{
				// IndexOf finds each name's position, which is its value's index, since the names
				// come from dictionary keys and are unique.
				cSql = "UPDATE " + oMap.TableName + " SET " + String.Join(", ", oNames.ConvertAll(c => c + " = @p" + oNames.IndexOf(c)).ToArray())
					+ " WHERE " + KeyWhere(objEntity, oMap, oValues);
			}
			else
			{
				cSql = "INSERT INTO " + oMap.TableName + " (" + String.Join(", ", oNames.ToArray()) + ") VALUES ("
					+ String.Join(", ", oNames.ConvertAll(c => "@p" + oNames.IndexOf(c)).ToArray()) + ")";
			}
			using (SqliteCommand oCommand = Command(cSql, oValues)) oCommand.ExecuteNonQuery();
			// Once saved, the entity is Verified, so a later SaveChanges updates the row instead
			// of inserting again.
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			EntityMap oMap = EntityMap.Of(objEntity.GetType());
			List<object> oValues = new List<object>();
			// The row is found by the current key values; Verified is left as it was.
			using (SqliteCommand oCommand = Command("DELETE FROM " + oMap.TableName + " WHERE " + KeyWhere(objEntity, oMap, oValues), oValues))
			{
				oCommand.ExecuteNonQuery();
			}
		}

		private string KeyWhere(EntityObject objEntity, EntityMap oMap, List<object> oValues)
		{
			List<string> oTerms = new List<string>();
			foreach (string cKey in KeyColumns(oMap.TableName))
			{
				// Each key column must be mapped on the entity, or the dictionary lookup throws.
				oValues.Add(oMap.Columns[cKey].GetValue(objEntity, null));
				oTerms.Add(cKey + " = @p" + (oValues.Count - 1));
			}
			return String.Join(" AND ", oTerms.ToArray());
		}

		private static void Fill(EntityObject objEntity, EntityMap oMap, IDataRecord oRecord)
		{
			for (int i = 0; i < oRecord.FieldCount; i++)
			{
				PropertyInfo oProperty;
				// Result columns not in the map and NULL columns are skipped, so those properties
				// keep their current values.
				if (!oMap.Columns.TryGetValue(oRecord.GetName(i), out oProperty) || oRecord.IsDBNull(i)) continue;
				object oValue = oRecord.GetValue(i);
				// Dates stored as text are parsed with the invariant culture, matching the pattern
				// that Command writes.
				if (oProperty.PropertyType == typeof(DateTime) && !(oValue is DateTime)) oValue = DateTime.Parse(Convert.ToString(oValue, Invariant), Invariant);
				// ChangeType turns SQLite's Int64 and double values into the property's int or
				// decimal; a value out of the target's range throws.
				oProperty.SetValue(objEntity, Convert.ChangeType(oValue, oProperty.PropertyType, Invariant), null);
			}
			objEntity.Verified = true;
		}
	}

	/// <summary>
	/// Reads the rows of a statement that ZZQLite made, with that statement's parameters; Top
	/// (0 = all) is the most rows it gives.
	/// </summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private string _CommandText = "";
		private int _Top = 0;
		private int _Count = 0;
		/// <summary>
		/// True until Open has read a row.
		/// </summary>
		private bool _EOF = true;
		private SqliteCommand _Command;
		private SqliteDataReader _Reader;

		public QueryRows(StreamContext objTrans)
		{
			_Trans = objTrans;
		}

		public string CommandText { get{ return _CommandText;} set{ _CommandText = value;} }
		public int Top { get{ return _Top;} set{ _Top = value;} }
		public bool EOF { get{ return _EOF;} }

		public void Open()
		{
			List<object> oValues;
			// Values are found by the exact statement text; text not stored gives null, and the
			// command then has no parameters.
			_Trans.Statements.TryGetValue(_CommandText, out oValues);
			_Command = _Trans.Command(_CommandText, oValues);
			_Reader = _Command.ExecuteReader();
			_Count = 0;
			// Open reads the first row at once, so EOF tells straight away whether there is any
			// row.
			MoveNext();
		}

		public void MoveNext()
		{
			// The Top check comes before Read: with Top 2, Open reads row 1, MoveNext reads row 2,
			// and the next MoveNext ends without reading.
			_EOF = (_Top > 0 && _Count >= _Top) || !_Reader.Read();
			_Count++;
		}

		public object this[int iColumn]
		{
			// A NULL column is given as "" rather than DBNull.
			get{ return _Reader.IsDBNull(iColumn) ? "" : _Reader.GetValue(iColumn); }
		}

		public void Close()
		{
			// Only the reader and the command are released; the context's connection stays open.
			_Reader.Close();
			_Command.Dispose();
		}
	}
}
