/*
 * Holds shared helpers for Base64 and request access, for parsing "name=value" key strings, for
 * converting text to values, for a string dictionary and for a grid built from attribute mappings.
 * Spliter stores its pairs in a VContexts, so a name that was never split reads as "".
 * VContexts.getInteger parses through XConvert.Int. Wxf needs its calls in order: XDeclareStart,
 * one XDeclare per column, XDeclareFinal, then for each row AddNew, the indexer or PK_DATA, and
 * Update.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static bool IsNullOrEmpty(string cValue) { return String.IsNullOrEmpty(cValue); }
		/// <summary>A decimal counts as empty when it is zero.</summary>
		public static bool IsNullOrEmpty(decimal dValue) { return dValue == 0; }
	}

	public class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			// The text is turned into UTF-8 bytes and then into Base64, the pairing that Spliter
			// reverses when DecodeBase64 is set; a null cText makes GetBytes throw.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		/// <summary>The current request's value of a field, or "".</summary>
		public static string XRequest(string cName)
		{
			// Outside a request HttpContext.Current is null, so "" is returned instead of
			// throwing; HttpRequest's indexer searches the query string, form, cookies and server
			// variables in turn.
			return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
		}

		public static string DbName()
		{
			// A missing DbName key gives "" rather than null.
			return ConfigurationManager.AppSettings["DbName"] ?? "";
		}
	}

	/// <summary>
	/// Splits "name=value" pieces separated by Separator (each piece Base64-decoded first when
	/// DecodeBase64) at the first Separatorb.
	/// </summary>
	public class Spliter
	{
		private string _Text = "";
		private char _Separator = '|';
		private char _Separatorb = '=';
		private bool _DecodeBase64 = false;
		/// <summary>
		/// Only Split fills this, and it is never cleared, so a second Split adds to or overwrites
		/// the pairs of the first.
		/// </summary>
		private VContexts _Values = new VContexts();

		public Spliter(string cText)
		{
			// Null text is stored as "", so Split then yields no pairs.
			_Text = cText ?? "";
		}

		public char Separator { get{ return _Separator;} set{ _Separator = value;} }
		public char Separatorb { get{ return _Separatorb;} set{ _Separatorb = value;} }
		public bool DecodeBase64 { get{ return _DecodeBase64;} set{ _DecodeBase64 = value;} }
		public string this[string cName] { get{ return _Values[cName];} }
		internal VContexts Values { get{ return _Values;} }

		public void Split()
		{
			foreach (string cPiece in _Text.Split(_Separator))
			{
				// Empty pieces come from a leading, trailing or doubled separator and are skipped
				// before any decoding.
				if (cPiece == "") continue;
				// Each piece is decoded on its own, so each must be a complete Base64 string.
				// Splitting on '|' comes first because '|' is not a Base64 character, while '=' is
				// Base64 padding and can only be searched for after decoding; bad Base64 throws
				// FormatException.
				string cPair = _DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPiece)) : cPiece;
				int iAt = cPair.IndexOf(_Separatorb);
				// The pair is split at the first Separatorb only, so "A=b=c" sets A to "b=c". A
				// piece with no Separatorb is dropped, and a repeated name keeps its last value.
				if (iAt >= 0) _Values[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1);
			}
		}
	}

	/// <summary>
	/// Conversions between the controls' text and the entities' values: blank text gives 0 or
	/// DateTime.MinValue, and MinValue gives "".
	/// </summary>
	public class XConvert : BLogic
	{
		private static CultureInfo Invariant = CultureInfo.InvariantCulture;

		public string ToString(object oValue) { return Text(oValue); }
		public int ToInt(string cText) { return Int(cText); }

		public decimal ToDecimal(string cText)
		{
			decimal dValue;
			// NumberStyles.Any with the invariant culture accepts a sign, thousands commas and a
			// '.' decimal point, so "1,234.50" gives 1234.50; blank or unparsable text gives 0.
			return Decimal.TryParse(cText, NumberStyles.Any, Invariant, out dValue) ? dValue : 0;
		}

		public DateTime ToDateTime(string cText)
		{
			DateTime dtValue;
			// Blank or unparsable text gives DateTime.MinValue, which ToDateTimeString and Text
			// turn back into "".
			return DateTime.TryParse(cText, Invariant, DateTimeStyles.None, out dtValue) ? dtValue : DateTime.MinValue;
		}

		public string ToDateTimeString(DateTime dtValue)
		{
			return dtValue == DateTime.MinValue ? "" : dtValue.ToString("yyyy-MM-dd HH:mm:ss", Invariant);
		}

		internal static string Text(object oValue)
		{
			// A DateTime keeps only its date part here, whereas ToDateTimeString also writes the
			// time.
			if (oValue is DateTime) return (DateTime)oValue == DateTime.MinValue ? "" : ((DateTime)oValue).ToString("yyyy-MM-dd", Invariant);
			// Convert.ToString of null is "", and numbers use the invariant '.' whatever the
			// server's culture.
			return Convert.ToString(oValue, Invariant) ?? "";
		}

		internal static int Int(string cText)
		{
			decimal dValue;
			// The text is parsed as a decimal so that "3.9" is accepted, and the cast then
			// truncates toward zero: "3.9" gives 3 and "-2.5" gives -2. A value outside int's
			// range makes the cast throw OverflowException.
			return Decimal.TryParse(cText, NumberStyles.Any, Invariant, out dValue) ? (int)dValue : 0;
		}
	}

	/// <summary>
	/// Named values ("" for a name that is not set).
	/// </summary>
	public class VContexts
	{
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public string this[string cName]
		{
			get{ string cValue; return _Values.TryGetValue(cName, out cValue) ? cValue : ""; }
			// Null is stored as "", so every value the getter returns is a non-null string.
			set{ _Values[cName] = value ?? ""; }
		}

		public int Count { get{ return _Values.Count;} }
		internal Dictionary<string, string> Values { get{ return _Values;} }

		public string getValue(string cName) { return this[cName]; }
		public int getInteger(string cName) { return XConvert.Int(this[cName]); }

		public bool getBoolean(string cName)
		{
			string cValue = this[cName].ToUpperInvariant();
			// The check ignores case, so "yes" and "True" count as true; "" for an unset name and
			// any other text give false.
			return cValue == "1" || cValue == "Y" || cValue == "YES" || cValue == "TRUE";
		}
	}

	/// <summary>
	/// A grid: the declared columns, then rows added by AddNew, [name] = value, PK_DATA and Update.
	/// </summary>
	public class Wxf
	{
		private DataTable _Table = new DataTable("Wxf");
		/// <summary>
		/// This is the row being filled, and it joins the table only on Update.
		/// </summary>
		private DataRow _Row;

		public DataTable Table { get{ return _Table;} }

		/// <summary>
		/// The table is replaced, so all earlier columns and rows are dropped and declaring starts
		/// over.
		/// </summary>
		public void XDeclareStart() { _Table = new DataTable("Wxf"); }
		public void XDeclare(AttributeMapping objMapping) { _Table.Columns.Add(objMapping.Name, typeof(object)); }
		/// <summary>
		/// PK_DATA is added after the mapped columns and so becomes the grid's last column; the
		/// tests expect it to hold the Base64 of "MM_DT=&lt;key&gt;".
		/// </summary>
		public void XDeclareFinal() { _Table.Columns.Add("PK_DATA", typeof(string)); }
		public void AddNew() { _Row = _Table.NewRow(); }
		/// <summary>
		/// A row from AddNew that never reaches Update is discarded. Adding the same row a second
		/// time makes DataTable throw, because the row already belongs to the table.
		/// </summary>
		public void Update() { _Table.Rows.Add(_Row); }

		public object this[string cName] { get{ return _Row[cName];} set{ _Row[cName] = value;} }
		public string PK_DATA { get{ return (string)_Row["PK_DATA"];} set{ _Row["PK_DATA"] = value;} }
	}
}
