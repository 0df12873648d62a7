/*
 * Checks the business classes directly against a fresh database from DbTest, without the page: key
 * splitting, access rights and data restriction, settings, defaults, line serials, query filters
 * and stock posting. Each test opens its own StreamContext and closes it at the end.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserDefine;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class BusinessTests : DbTest
	{
		[Fact]
		public void PickupReadsBackTheLineKeyOfPK_DATA()
		{
			UID08024BE objEntity = new UID08024BE();
			objEntity.MM_DT = "MM26120000010002";
			// Every piece must be Base64 because DecodeBase64 decodes all of them. The test
			// expects the entity's PK_DATA to decode to an MM_DT pair, so joining it after an
			// encoded SERIAL_NO pair yields both names.
			Spliter objSpliter = new Spliter(ZZGeneral.Base64Encoder("SERIAL_NO=2") + "|" + objEntity.PK_DATA);
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			Assert.Equal("MM26120000010002", objSpliter["MM_DT"]);
			Assert.Equal("2", objSpliter["SERIAL_NO"]);
		}

		[Fact]
		public void RightsAndDataRestrictionFollowTheUser()
		{
			StreamContext objTrans = Context();
			ZZDocsPermission objRights = new ZZDocsPermission();
			objRights.Trans = objTrans;
			// The right is looked up by screen, user and action. CLERK's lack of UPDATE is what
			// makes the screen refuse his edits.
			Assert.True(objRights.AccessRight("UID08024B", "DEMO", "UPDATE"));
			Assert.False(objRights.AccessRight("UID08024B", "CLERK", "UPDATE"));

			foreach (string cUser in new[] { "CLERK", "DEMO" })
			{
				// A fresh permission object and a fresh criteria are made for each user, so one
				// user's condition is not carried into the other's query.
				ZZDataPermission objData = new ZZDataPermission();
				objData.Trans = objTrans;
				objData.ZZLOGON_ID = cUser;
				objData.TABLE_NAME = "MMRDTLM";
				CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(MMRDTLMEntity));
				objData.AccessCondition(objCriteria.NewCondition());
				// The restriction hides one of the four MMRDTLM rows from CLERK and none from
				// DEMO.
				Assert.Equal(cUser == "CLERK" ? 3 : 4, objTrans.RetrieveEntitys(objCriteria).Count);
			}
			objTrans.Close();
		}

		[Fact]
		public void SettingTakesTheUserRowThenTheGlobalRowThenTheDefault()
		{
			ZZSetting objSetting = new ZZSetting();
			objSetting.Trans = Context();
			objSetting.ZZLOGON_ID = "CLERK";
			// The given default applies only when no stored row exists: CLERK reads false despite
			// the YES default, DEMO reads true despite NO, and only NoSuchSetting falls back to
			// its default.
			Assert.False(objSetting.getBoolean("ZZOrderByAsc", "YES"));
			objSetting.ZZLOGON_ID = "DEMO";
			Assert.True(objSetting.getBoolean("ZZOrderByAsc", "NO"));
			Assert.True(objSetting.getBoolean("NoSuchSetting", "YES"));
			objSetting.Trans.Close();
		}

		[Fact]
		public void DefaultIsGivenOnlyForABlankValue()
		{
			ZZDefault objDefault = new ZZDefault();
			objDefault.Trans = Context();
			objDefault.UID_CODE = "UID08024B";
			// A zero decimal or "" counts as blank and is replaced by the screen's stored default
			// (1 and PCS); any other value, such as 4 or LTR, is returned unchanged.
			Assert.Equal(1m, objDefault.getDefault("TRANS_QTY", 0m));
			Assert.Equal(4m, objDefault.getDefault("TRANS_QTY", 4m));
			Assert.Equal("PCS", objDefault.getDefault("UOM_CODE", ""));
			Assert.Equal("LTR", objDefault.getDefault("UOM_CODE", "LTR"));
			objDefault.Trans.Close();
		}

		[Fact]
		public void SerialKeyFollowsTheHighestLineOfTheDocument()
		{
			ZZHDKeyLib hdKeyLib = new ZZHDKeyLib();
			hdKeyLib.Trans = Context();
			// The document's lines run up to serial 3, so LAST_NO is 4 and DT_NO is the
			// twelve-character MM_NO with 0004 appended. A document with no lines starts at 0001.
			hdKeyLib.LNK_COLUMN("MM_NO", "MM2612000001");
			hdKeyLib.getSerial("MMRDTLM");
			Assert.Equal(4, hdKeyLib.LAST_NO);
			Assert.Equal("MM26120000010004", hdKeyLib.DT_NO);
			hdKeyLib.LNK_COLUMN("MM_NO", "MM2612000009");
			hdKeyLib.getSerial("MMRDTLM");
			Assert.Equal("MM26120000090001", hdKeyLib.DT_NO);
			hdKeyLib.Trans.Close();
		}

		[Fact]
		public void QueryWhereClausesFilterOneColumnOrAnyColumn()
		{
			StreamContext objTrans = Context();
			// A fresh statement is built on each call so that where clauses do not pile up, and
			// rows are counted by walking the cursor to EOF.
			Func<string, string, string, int> Count = (cKind, cColumns, cValue) =>
			{
				ZZSQLStatement objStatement = new ZZSQLStatement();
				objStatement.Trans = objTrans;
				objStatement.UID_CODE = "UID08024B";
				objStatement.ZZLiveBlock = "DEMO";
				objStatement.Process("QID08024B");
				objStatement.oZZQLite.AddXWhereClause(cKind, cColumns, cValue);
				objStatement.oZZQLite.Make();
				QueryRows qRows = new QueryRows(objTrans);
				qRows.CommandText = objStatement.oZZQLite.SQLStatement;
				int iRows = 0;
				for (qRows.Open(); !qRows.EOF; qRows.MoveNext()) iRows++;
				qRows.Close();
				return iRows;
			};
			Assert.Equal(2, Count("", "MMRDTLM.ITEM_NO", "A1001"));
			// With the any-column kind, the ';'-wrapped list names the columns searched, and "pa"
			// matches three lines.
			Assert.Equal(3, Count("ZZLOOKUP_ANY_COLUMN", ";MMRDTLM.ITEM_NO;MMRDTLM.TRANS_RMK;", "pa"));
			// A blank column or a blank value adds no filter, so all four lines are counted.
			Assert.Equal(4, Count("", "", "A1001"));
			Assert.Equal(4, Count("", "ITEM_NO", ""));
			// Filtering on MMRDTLM.ZADD_USER throws ArgumentException.
			Assert.Throws<ArgumentException>(() => Count("", "MMRDTLM.ZADD_USER", "DEMO"));
			objTrans.Close();
		}

		[Fact]
		public void PostingRaisesOrLowersTheStockRowAndMakesMissingOnes()
		{
			StreamContext objTrans = Context();
			foreach (string cItem in new[] { "A1001", "B2001" })
			{
				ZZTRANTBM objTRANTBM = new ZZTRANTBM();
				objTRANTBM.Trans = objTrans;
				objTRANTBM.TRANS_TP_CODE = "MM";
				objTRANTBM.BAT_DT = cItem;
				objTRANTBM.ITEM_NO = cItem;
				objTRANTBM.WH_CODE = "WH01";
				objTRANTBM.TRANS_UDFX1 = "A-01";
				objTRANTBM.TRANS_UDFX3 = "RED";
				objTRANTBM.TRANS_UDFX4 = "M";
				objTRANTBM.TRANS_QTY = 6;
				// Both items share warehouse, location, colour and size, so only ITEM_NO separates
				// their stock rows.
				if (cItem == "A1001") objTRANTBM.IncreaseTransaction(); else objTRANTBM.DecreaseTransaction();
			}
			// A1001 rises from 100 to 106 and B2001 ends at -6; both transactions keep a positive
			// 6 and differ only in IO_CODE.
			Assert.Equal("A1001 106.0,B2001 -6.0", Sql("SELECT group_concat(ITEM_NO || ' ' || STK_QTY) FROM STKRTBM WHERE TRANS_UDFX3 = 'RED'"));
			Assert.Equal("A1001 IN 6.0,B2001 OUT 6.0", Sql("SELECT group_concat(ITEM_NO || ' ' || IO_CODE || ' ' || TRANS_QTY) FROM TRANTBM"));
			objTrans.Close();
		}
	}
}
