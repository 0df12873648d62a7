using System;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserDefine
{
	/// <summary>
	/// Stock posting: writes one stock transaction (table TRANTBM) and raises or lowers the stock
	/// balance (STKRTBM) of the item, warehouse, location, colour and size by TRANS_QTY.
	/// </summary>
	public class ZZTRANTBM : BLogic
	{
		private TRANTBMEntity _Entity = new TRANTBMEntity();
		private string _UID_CODE = "";

		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		public string TRANS_TP_CODE { get{ return _Entity.TRANS_TP_CODE;} set{ _Entity.TRANS_TP_CODE = value;} }
		public string TRANS_CODE { get{ return _Entity.TRANS_CODE;} set{ _Entity.TRANS_CODE = value;} }
		public DateTime TRANS_DATE { get{ return _Entity.TRANS_DATE;} set{ _Entity.TRANS_DATE = value;} }
		public string WH_CODE { get{ return _Entity.WH_CODE;} set{ _Entity.WH_CODE = value;} }
		public string BAT_NO { get{ return _Entity.BAT_NO;} set{ _Entity.BAT_NO = value;} }
		public string BAT_DT { get{ return _Entity.BAT_DT;} set{ _Entity.BAT_DT = value;} }
		public string ITEM_NO { get{ return _Entity.ITEM_NO;} set{ _Entity.ITEM_NO = value;} }
		public decimal TRANS_QTY { get{ return _Entity.TRANS_QTY;} set{ _Entity.TRANS_QTY = value;} }
		public decimal TRANS_QTY2 { get{ return _Entity.TRANS_QTY2;} set{ _Entity.TRANS_QTY2 = value;} }
		public string CCY_CODE { get{ return _Entity.CCY_CODE;} set{ _Entity.CCY_CODE = value;} }
		public decimal XCHG_RATE { get{ return _Entity.XCHG_RATE;} set{ _Entity.XCHG_RATE = value;} }
		public decimal UNIT_PRICE { get{ return _Entity.UNIT_PRICE;} set{ _Entity.UNIT_PRICE = value;} }
		public string REFX_NO { get{ return _Entity.REFX_NO;} set{ _Entity.REFX_NO = value;} }
		public string TRANS_UDFX1 { get{ return _Entity.TRANS_UDFX1;} set{ _Entity.TRANS_UDFX1 = value;} }
		public string TRANS_UDFX2 { get{ return _Entity.TRANS_UDFX2;} set{ _Entity.TRANS_UDFX2 = value;} }
		public string TRANS_UDFX3 { get{ return _Entity.TRANS_UDFX3;} set{ _Entity.TRANS_UDFX3 = value;} }
		public string TRANS_UDFX4 { get{ return _Entity.TRANS_UDFX4;} set{ _Entity.TRANS_UDFX4 = value;} }
		public string TRANS_UDFX5 { get{ return _Entity.TRANS_UDFX5;} set{ _Entity.TRANS_UDFX5 = value;} }
		public string TRANS_UDFX6 { get{ return _Entity.TRANS_UDFX6;} set{ _Entity.TRANS_UDFX6 = value;} }

		public void IncreaseTransaction() { Post("IN", TRANS_QTY); }
		public void DecreaseTransaction() { Post("OUT", -TRANS_QTY); }

		private void Post(string cIO_CODE, decimal dQty)
		{
			_Entity.IO_CODE = cIO_CODE;
			_Entity.UID_CODE = _UID_CODE;
			_Entity.ZADD_USER = ZZLOGON_ID;
			_Entity.ZADD_DATE = DateTime.Now;
			Trans.SaveChanges(_Entity);

			STKRTBMEntity objStock = new STKRTBMEntity();
			objStock.ITEM_NO = ITEM_NO;
			objStock.WH_CODE = WH_CODE;
			objStock.TRANS_UDFX1 = TRANS_UDFX1;
			objStock.TRANS_UDFX3 = TRANS_UDFX3;
			objStock.TRANS_UDFX4 = TRANS_UDFX4;
			Trans.RetrieveEntity(objStock);
			objStock.STK_QTY += dQty;
			Trans.SaveChanges(objStock);
		}
	}

	/// <summary>Table TRANTBM: one stock transaction, keyed by its kind and the posted line.</summary>
	public class TRANTBMEntity : EntityObject
	{
		private string _TRANS_TP_CODE = "";
		private string _BAT_DT = "";
		private string _BAT_NO = "";
		private string _IO_CODE = "";
		private string _TRANS_CODE = "";
		private DateTime _TRANS_DATE;
		private string _WH_CODE = "";
		private string _ITEM_NO = "";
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
		private string _UID_CODE = "";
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
