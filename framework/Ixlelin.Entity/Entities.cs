/*
 * Declares the entity classes that StreamContext reads and writes: each public property carries an
 * AttributeMapping with its table and column, and EntityMap.Of collects these once per type into
 * the column map used for SELECT, INSERT, UPDATE and DELETE. No property declared here is marked
 * VARIABLE or sets Name, so each one is a column and its grid name is its column name. Field
 * initialisers give the values an unsaved entity writes: empty strings, zeros, and
 * DateTime.MinValue, which Command sends as NULL. Which columns form each key is read from the
 * table at run time, not from these classes.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>Table MMRHDTM: stock-movement document header.</summary>
	public class MMRHDTMEntity : EntityObject
	{
		/// <summary>
		/// Strings start as "" rather than null, so inserting a new entity writes empty text into
		/// these columns, not NULL.
		/// </summary>
		private string _MM_NO = "";
		private string _REFX_NO = "";
		private string _TRANS_CODE = "";
		/// <summary>
		/// Stays DateTime.MinValue until set; SaveChanges then writes NULL, and Fill leaves it
		/// MinValue when the stored column is NULL.
		/// </summary>
		private System.DateTime _TRANS_DATE;
		private string _WH_CODE = "";
		private string _ODTP_STATUS = "";

		/// <summary>
		/// Each attribute of this class names MMRHDTM, which EntityMap.Of takes as the class's
		/// table.
		/// </summary>
		[AttributeMapping( TableName = "MMRHDTM", ColumnName = "MM_NO" )]
		public string MM_NO { get{ return _MM_NO;} set{ _MM_NO = value;} }
		[AttributeMapping( TableName = "MMRHDTM", ColumnName = "REFX_NO" )]
		public string REFX_NO { get{ return _REFX_NO;} set{ _REFX_NO = value;} }
		[AttributeMapping( TableName = "MMRHDTM", ColumnName = "TRANS_CODE" )]
		public string TRANS_CODE { get{ return _TRANS_CODE;} set{ _TRANS_CODE = value;} }
		[AttributeMapping( TableName = "MMRHDTM", ColumnName = "TRANS_DATE" )]
		public System.DateTime TRANS_DATE { get{ return _TRANS_DATE;} set{ _TRANS_DATE = value;} }
		[AttributeMapping( TableName = "MMRHDTM", ColumnName = "WH_CODE" )]
		public string WH_CODE { get{ return _WH_CODE;} set{ _WH_CODE = value;} }
		[AttributeMapping( TableName = "MMRHDTM", ColumnName = "ODTP_STATUS" )]
		public string ODTP_STATUS { get{ return _ODTP_STATUS;} set{ _ODTP_STATUS = value;} }
	}

	/// <summary>Table MMRDTLM: stock-movement document line.</summary>
	public class MMRDTLMEntity : EntityObject
	{
		/// <summary>
		/// The link value that ZZHDKeyLib.getSerial can filter on when it reads MAX(SERIAL_NO) from
		/// this table.
		/// </summary>
		private string _MM_NO = "";
		private string _MM_DT = "";
		/// <summary>
		/// Read back through Convert.ChangeType from SQLite's Int64; a stored number outside the
		/// int range throws in Fill.
		/// </summary>
		private int _SERIAL_NO = 0;
		private string _ITEM_NO = "";
		private string _UOM_CODE = "";
		/// <summary>
		/// Criteria and updates may name only the mapped UDFX columns; EntityMap.Column refuses any
		/// other name.
		/// </summary>
		private string _TRANS_UDFX1 = "";
		private string _TRANS_UDFX2 = "";
		private string _TRANS_UDFX3 = "";
		private string _TRANS_UDFX4 = "";
		private string _TRANS_UDFX5 = "";
		private string _TRANS_UDFX6 = "";
		/// <summary>
		/// Decimal quantities are written as doubles and converted back to decimal by Fill.
		/// </summary>
		private decimal _TRANS_QTY = 0;
		private decimal _TRANS_QTY2 = 0;
		private decimal _UNIT_PRICE = 0;
		private string _CCY_CODE = "";
		private decimal _XCHG_RATE = 0;
		private string _REFX_NO = "";
		private string _TRANS_RMK = "";
		/// <summary>
		/// Like every DateTime here, an unset value is written as NULL, and dates are stored as
		/// text in the pattern Command uses.
		/// </summary>
		private System.DateTime _ZADD_DATE;
		private string _ZADD_USER = "";
		private System.DateTime _ZCHG_DATE;
		private string _ZCHG_USER = "";
		/// <summary>
		/// ZZDataPermission adds Equals terms on ZSECURITY_CODE1 to ZSECURITY_CODE6, which pass
		/// EntityMap.Column only because this class maps them.
		/// </summary>
		private string _ZSECURITY_CODE1 = "";
		private string _ZSECURITY_CODE2 = "";
		private string _ZSECURITY_CODE3 = "";
		private string _ZSECURITY_CODE4 = "";
		private string _ZSECURITY_CODE5 = "";
		private string _ZSECURITY_CODE6 = "";
		/// <summary>
		/// Starts at 0, so a new entity inserts 0 here unless it is set.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;

		/// <summary>
		/// Every property of this class maps to MMRDTLM; SaveChanges writes all of them, leaving
		/// out the table's key columns on an update.
		/// </summary>
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "MM_NO" )]
		public string MM_NO { get{ return _MM_NO;} set{ _MM_NO = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "MM_DT" )]
		public string MM_DT { get{ return _MM_DT;} set{ _MM_DT = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "SERIAL_NO" )]
		public int SERIAL_NO { get{ return _SERIAL_NO;} set{ _SERIAL_NO = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ITEM_NO" )]
		public string ITEM_NO { get{ return _ITEM_NO;} set{ _ITEM_NO = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "UOM_CODE" )]
		public string UOM_CODE { get{ return _UOM_CODE;} set{ _UOM_CODE = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX1" )]
		public string TRANS_UDFX1 { get{ return _TRANS_UDFX1;} set{ _TRANS_UDFX1 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX2" )]
		public string TRANS_UDFX2 { get{ return _TRANS_UDFX2;} set{ _TRANS_UDFX2 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX3" )]
		public string TRANS_UDFX3 { get{ return _TRANS_UDFX3;} set{ _TRANS_UDFX3 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX4" )]
		public string TRANS_UDFX4 { get{ return _TRANS_UDFX4;} set{ _TRANS_UDFX4 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX5" )]
		public string TRANS_UDFX5 { get{ return _TRANS_UDFX5;} set{ _TRANS_UDFX5 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX6" )]
		public string TRANS_UDFX6 { get{ return _TRANS_UDFX6;} set{ _TRANS_UDFX6 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_QTY" )]
		public decimal TRANS_QTY { get{ return _TRANS_QTY;} set{ _TRANS_QTY = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_QTY2" )]
		public decimal TRANS_QTY2 { get{ return _TRANS_QTY2;} set{ _TRANS_QTY2 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "UNIT_PRICE" )]
		public decimal UNIT_PRICE { get{ return _UNIT_PRICE;} set{ _UNIT_PRICE = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "CCY_CODE" )]
		public string CCY_CODE { get{ return _CCY_CODE;} set{ _CCY_CODE = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "XCHG_RATE" )]
		public decimal XCHG_RATE { get{ return _XCHG_RATE;} set{ _XCHG_RATE = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "REFX_NO" )]
		public string REFX_NO { get{ return _REFX_NO;} set{ _REFX_NO = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_RMK" )]
		public string TRANS_RMK { get{ return _TRANS_RMK;} set{ _TRANS_RMK = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZADD_DATE" )]
		public System.DateTime ZADD_DATE { get{ return _ZADD_DATE;} set{ _ZADD_DATE = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZADD_USER" )]
		public string ZADD_USER { get{ return _ZADD_USER;} set{ _ZADD_USER = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZCHG_DATE" )]
		public System.DateTime ZCHG_DATE { get{ return _ZCHG_DATE;} set{ _ZCHG_DATE = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZCHG_USER" )]
		public string ZCHG_USER { get{ return _ZCHG_USER;} set{ _ZCHG_USER = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_CODE1" )]
		public string ZSECURITY_CODE1 { get{ return _ZSECURITY_CODE1;} set{ _ZSECURITY_CODE1 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_CODE2" )]
		public string ZSECURITY_CODE2 { get{ return _ZSECURITY_CODE2;} set{ _ZSECURITY_CODE2 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_CODE3" )]
		public string ZSECURITY_CODE3 { get{ return _ZSECURITY_CODE3;} set{ _ZSECURITY_CODE3 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_CODE4" )]
		public string ZSECURITY_CODE4 { get{ return _ZSECURITY_CODE4;} set{ _ZSECURITY_CODE4 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_CODE5" )]
		public string ZSECURITY_CODE5 { get{ return _ZSECURITY_CODE5;} set{ _ZSECURITY_CODE5 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_CODE6" )]
		public string ZSECURITY_CODE6 { get{ return _ZSECURITY_CODE6;} set{ _ZSECURITY_CODE6 = value;} }
		[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ZSECURITY_RIGHT" )]
		public int ZSECURITY_RIGHT { get{ return _ZSECURITY_RIGHT;} set{ _ZSECURITY_RIGHT = value;} }
	}

	/// <summary>Table PARTBLM: item.</summary>
	public class PARTBLMEntity : EntityObject
	{
		/// <summary>
		/// Only these four columns are mapped; other columns in a SELECT * row are skipped by Fill.
		/// </summary>
		private string _ITEM_NO = "";
		private string _ITEM_NAME01 = "";
		private string _ITEM_NAME02 = "";
		private string _UOM_CODE = "";

		/// <summary>
		/// Criteria on this entity may name "ITEM_NO" or "PARTBLM.ITEM_NO"; a prefix of another
		/// table is refused.
		/// </summary>
		[AttributeMapping( TableName = "PARTBLM", ColumnName = "ITEM_NO" )]
		public string ITEM_NO { get{ return _ITEM_NO;} set{ _ITEM_NO = value;} }
		[AttributeMapping( TableName = "PARTBLM", ColumnName = "ITEM_NAME01" )]
		public string ITEM_NAME01 { get{ return _ITEM_NAME01;} set{ _ITEM_NAME01 = value;} }
		[AttributeMapping( TableName = "PARTBLM", ColumnName = "ITEM_NAME02" )]
		public string ITEM_NAME02 { get{ return _ITEM_NAME02;} set{ _ITEM_NAME02 = value;} }
		[AttributeMapping( TableName = "PARTBLM", ColumnName = "UOM_CODE" )]
		public string UOM_CODE { get{ return _UOM_CODE;} set{ _UOM_CODE = value;} }
	}

	/// <summary>Table UOMTBLM: unit of measure.</summary>
	public class UOMTBLMEntity : EntityObject
	{
		/// <summary>
		/// The class's single mapped column, so its map, its inserts and its criteria hold this
		/// column alone.
		/// </summary>
		private string _UOM_CODE = "";

		[AttributeMapping( TableName = "UOMTBLM", ColumnName = "UOM_CODE" )]
		public string UOM_CODE { get{ return _UOM_CODE;} set{ _UOM_CODE = value;} }
	}

	/// <summary>Table WHLOCTM: warehouse location.</summary>
	public class WHLOCTMEntity : EntityObject
	{
		/// <summary>
		/// Both codes are strings, so an unset one is written as "" rather than NULL.
		/// </summary>
		private string _WH_CODE = "";
		private string _LOC_CODE = "";

		[AttributeMapping( TableName = "WHLOCTM", ColumnName = "WH_CODE" )]
		public string WH_CODE { get{ return _WH_CODE;} set{ _WH_CODE = value;} }
		[AttributeMapping( TableName = "WHLOCTM", ColumnName = "LOC_CODE" )]
		public string LOC_CODE { get{ return _LOC_CODE;} set{ _LOC_CODE = value;} }
	}

	/// <summary>Table COLORTM: colour.</summary>
	public class COLORTMEntity : EntityObject
	{
		/// <summary>
		/// An unset code is sent as "" and matched as text.
		/// </summary>
		private string _COLOR_CODE = "";

		[AttributeMapping( TableName = "COLORTM", ColumnName = "COLOR_CODE" )]
		public string COLOR_CODE { get{ return _COLOR_CODE;} set{ _COLOR_CODE = value;} }
	}

	/// <summary>Table SIZECDM: size.</summary>
	public class SIZECDMEntity : EntityObject
	{
		/// <summary>
		/// An unset code is sent as "" and matched as text.
		/// </summary>
		private string _SIZE_CODE = "";

		[AttributeMapping( TableName = "SIZECDM", ColumnName = "SIZE_CODE" )]
		public string SIZE_CODE { get{ return _SIZE_CODE;} set{ _SIZE_CODE = value;} }
	}

	/// <summary>Table STKRTBM: stock balance of an item, warehouse, location, colour and size.</summary>
	public class STKRTBMEntity : EntityObject
	{
		/// <summary>
		/// Strings start as "", so a new balance row written without them stores empty text.
		/// </summary>
		private string _ITEM_NO = "";
		private string _WH_CODE = "";
		/// <summary>
		/// Only UDFX1, 3 and 4 are mapped on this class, so a criteria naming TRANS_UDFX2 for it is
		/// refused by EntityMap.Column.
		/// </summary>
		private string _TRANS_UDFX1 = "";
		private string _TRANS_UDFX3 = "";
		private string _TRANS_UDFX4 = "";
		/// <summary>
		/// Starts at 0; like other decimals it is written as a double and read back through
		/// ChangeType.
		/// </summary>
		private decimal _STK_QTY = 0;

		[AttributeMapping( TableName = "STKRTBM", ColumnName = "ITEM_NO" )]
		public string ITEM_NO { get{ return _ITEM_NO;} set{ _ITEM_NO = value;} }
		[AttributeMapping( TableName = "STKRTBM", ColumnName = "WH_CODE" )]
		public string WH_CODE { get{ return _WH_CODE;} set{ _WH_CODE = value;} }
		[AttributeMapping( TableName = "STKRTBM", ColumnName = "TRANS_UDFX1" )]
		public string TRANS_UDFX1 { get{ return _TRANS_UDFX1;} set{ _TRANS_UDFX1 = value;} }
		[AttributeMapping( TableName = "STKRTBM", ColumnName = "TRANS_UDFX3" )]
		public string TRANS_UDFX3 { get{ return _TRANS_UDFX3;} set{ _TRANS_UDFX3 = value;} }
		[AttributeMapping( TableName = "STKRTBM", ColumnName = "TRANS_UDFX4" )]
		public string TRANS_UDFX4 { get{ return _TRANS_UDFX4;} set{ _TRANS_UDFX4 = value;} }
		[AttributeMapping( TableName = "STKRTBM", ColumnName = "STK_QTY" )]
		public decimal STK_QTY { get{ return _STK_QTY;} set{ _STK_QTY = value;} }
	}

	/// <summary>Table TRANCDM: transaction code; SIGN_CODE D adds to stock.</summary>
	public class TRANCDMEntity : EntityObject
	{
		/// <summary>
		/// Both columns are strings; SIGN_CODE is compared as text by whatever reads it.
		/// </summary>
		private string _TRANS_CODE = "";
		private string _SIGN_CODE = "";

		[AttributeMapping( TableName = "TRANCDM", ColumnName = "TRANS_CODE" )]
		public string TRANS_CODE { get{ return _TRANS_CODE;} set{ _TRANS_CODE = value;} }
		[AttributeMapping( TableName = "TRANCDM", ColumnName = "SIGN_CODE" )]
		public string SIGN_CODE { get{ return _SIGN_CODE;} set{ _SIGN_CODE = value;} }
	}

	/// <summary>Table TRANTBM: one stock transaction, keyed by its kind and the posted line.</summary>
	public class TRANTBMEntity : EntityObject
	{
		/// <summary>
		/// Every property of this class maps to TRANTBM, so SaveChanges writes all of them on an
		/// insert.
		/// </summary>
		private string _TRANS_TP_CODE = "";
		/// <summary>
		/// Held as a string, so Fill reads it without the date parsing used for DateTime
		/// properties.
		/// </summary>
		private string _BAT_DT = "";
		private string _BAT_NO = "";
		private string _IO_CODE = "";
		private string _TRANS_CODE = "";
		/// <summary>
		/// DateTime from using System; the same type as System.DateTime in the other classes.
		/// </summary>
		private DateTime _TRANS_DATE;
		private string _WH_CODE = "";
		private string _ITEM_NO = "";
		/// <summary>
		/// Quantities, rate and price are decimals, written as doubles by Command.
		/// </summary>
		private decimal _TRANS_QTY = 0;
		private decimal _TRANS_QTY2 = 0;
		private string _CCY_CODE = "";
		private decimal _XCHG_RATE = 0;
		private decimal _UNIT_PRICE = 0;
		private string _REFX_NO = "";
		private string _TRANS_UDFX1 = "";
		private string _TRANS_UDFX2 = "";
		private string _TRANS_UDFX3 = "";
		private string _TRANS_UDFX4 = "";
		private string _TRANS_UDFX5 = "";
		private string _TRANS_UDFX6 = "";
		/// <summary>
		/// Written as "" on insert unless set.
		/// </summary>
		private string _UID_CODE = "";
		/// <summary>
		/// An unset ZADD_DATE is written as NULL, and a NULL read leaves it at DateTime.MinValue.
		/// </summary>
		private DateTime _ZADD_DATE;
		private string _ZADD_USER = "";

		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_TP_CODE" )]
		public string TRANS_TP_CODE { get{ return _TRANS_TP_CODE;} set{ _TRANS_TP_CODE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "BAT_DT" )]
		public string BAT_DT { get{ return _BAT_DT;} set{ _BAT_DT = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "BAT_NO" )]
		public string BAT_NO { get{ return _BAT_NO;} set{ _BAT_NO = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "IO_CODE" )]
		public string IO_CODE { get{ return _IO_CODE;} set{ _IO_CODE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_CODE" )]
		public string TRANS_CODE { get{ return _TRANS_CODE;} set{ _TRANS_CODE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_DATE" )]
		public DateTime TRANS_DATE { get{ return _TRANS_DATE;} set{ _TRANS_DATE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "WH_CODE" )]
		public string WH_CODE { get{ return _WH_CODE;} set{ _WH_CODE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "ITEM_NO" )]
		public string ITEM_NO { get{ return _ITEM_NO;} set{ _ITEM_NO = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_QTY" )]
		public decimal TRANS_QTY { get{ return _TRANS_QTY;} set{ _TRANS_QTY = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_QTY2" )]
		public decimal TRANS_QTY2 { get{ return _TRANS_QTY2;} set{ _TRANS_QTY2 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "CCY_CODE" )]
		public string CCY_CODE { get{ return _CCY_CODE;} set{ _CCY_CODE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "XCHG_RATE" )]
		public decimal XCHG_RATE { get{ return _XCHG_RATE;} set{ _XCHG_RATE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "UNIT_PRICE" )]
		public decimal UNIT_PRICE { get{ return _UNIT_PRICE;} set{ _UNIT_PRICE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "REFX_NO" )]
		public string REFX_NO { get{ return _REFX_NO;} set{ _REFX_NO = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_UDFX1" )]
		public string TRANS_UDFX1 { get{ return _TRANS_UDFX1;} set{ _TRANS_UDFX1 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_UDFX2" )]
		public string TRANS_UDFX2 { get{ return _TRANS_UDFX2;} set{ _TRANS_UDFX2 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_UDFX3" )]
		public string TRANS_UDFX3 { get{ return _TRANS_UDFX3;} set{ _TRANS_UDFX3 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_UDFX4" )]
		public string TRANS_UDFX4 { get{ return _TRANS_UDFX4;} set{ _TRANS_UDFX4 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_UDFX5" )]
		public string TRANS_UDFX5 { get{ return _TRANS_UDFX5;} set{ _TRANS_UDFX5 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "TRANS_UDFX6" )]
		public string TRANS_UDFX6 { get{ return _TRANS_UDFX6;} set{ _TRANS_UDFX6 = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "UID_CODE" )]
		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "ZADD_DATE" )]
		public DateTime ZADD_DATE { get{ return _ZADD_DATE;} set{ _ZADD_DATE = value;} }
		[AttributeMapping( TableName = "TRANTBM", ColumnName = "ZADD_USER" )]
		public string ZADD_USER { get{ return _ZADD_USER;} set{ _ZADD_USER = value;} }
	}
}
