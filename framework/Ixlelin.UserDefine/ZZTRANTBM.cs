/*
 * Collects the fields of a stock movement in one TRANTBMEntity through the properties;
 * IncreaseTransaction or DecreaseTransaction then saves the entity and adjusts the matching
 * STKRTBM balance. Both go through Post, and the two differ only in the IO_CODE written and in the
 * sign of the change to STK_QTY; TRANS_QTY itself is saved as given. Post uses the inherited Trans
 * and ZZLOGON_ID, so the caller sets them first.
 */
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
		/// <summary>
		/// This value is held outside the entity until Post copies it in.
		/// </summary>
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
		/// <summary>
		/// Only the stock change is negated. With TRANS_QTY 6 the TRANTBM row keeps 6 with IO_CODE
		/// OUT, and STK_QTY drops by 6, as the posting test expects.
		/// </summary>
		public void DecreaseTransaction() { Post("OUT", -TRANS_QTY); }

		private void Post(string cIO_CODE, decimal dQty)
		{
			_Entity.IO_CODE = cIO_CODE;
			_Entity.UID_CODE = _UID_CODE;
			// The audit fields are written on every post and overwrite any values the caller set.
			_Entity.ZADD_USER = ZZLOGON_ID;
			_Entity.ZADD_DATE = DateTime.Now;
			Trans.SaveChanges(_Entity);

			// The stock row is keyed by item, warehouse and TRANS_UDFX1, 3 and 4. TRANS_UDFX2, 5
			// and 6 and the batch fields are not copied, so movements that differ only in those
			// fields share one balance.
			STKRTBMEntity objStock = new STKRTBMEntity();
			objStock.ITEM_NO = ITEM_NO;
			objStock.WH_CODE = WH_CODE;
			objStock.TRANS_UDFX1 = TRANS_UDFX1;
			objStock.TRANS_UDFX3 = TRANS_UDFX3;
			objStock.TRANS_UDFX4 = TRANS_UDFX4;
			Trans.RetrieveEntity(objStock);
			// The signed change is added to whatever RetrieveEntity loaded. The posting test
			// expects a balance of 100 for A1001 to become 106 after an increase of 6, and an item
			// with no earlier stock to end at -6.
			objStock.STK_QTY += dQty;
			Trans.SaveChanges(objStock);
		}
	}
}
