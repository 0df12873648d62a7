/*
 * Drives the UID08024B line screen end to end through Screen, one request per step against a fresh
 * database, and reads results back from the rendered HTML and from SQL. The seed data gives
 * document MM2612000001 three lines, 0001 to 0003, plus a posted document MM2612000002. It has two
 * users: DEMO, who may change lines, and CLERK, who has fewer rights and one hidden line. Each
 * Event posts the page's own fields back with an event and the status the button leads to, so the
 * current line, lookup and page travel between steps only in those fields.
 */
using System;
using System.Data;
using System.Linq;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	/// <summary>The screen's tasks, each driven as the page drives UID08024BUI.</summary>
	public class ScreenTests : DbTest
	{
		/// <summary>
		/// Each Open is a new first visit that posts only the live block and XMM_NO.
		/// </summary>
		private static Screen Open(string cLiveBlock = "DEMO", string cMM_NO = "MM2612000001") { return new Screen().Open(cLiveBlock, cMM_NO); }
		/// <summary>
		/// MM_DT is the twelve-character MM_NO plus a four-digit serial, so "MM26120000010003"
		/// gives "0003".
		/// </summary>
		private static string Line(Screen objScreen) { return objScreen["Txt_MMRDTLM_MM_DT"].Substring(12); }

		[Fact]
		public void OpenShowsFormToolbarTabLookupListAndFirstLine()
		{
			Screen s = Open();
			Assert.Equal("0001", Line(s));
			Assert.Equal("Bolt M6", s["Txt_VARIABLE_ITEM_NAME01"]);
			Assert.Equal("100", s["Txt_VARIABLE_STK_QTY"]);
			Assert.Contains("<th>Item *</th>", s.Html);
			// In VIEW the quantity is readonly, and the header of a required column carries " *".
			Assert.Matches("name=\"Txt_MMRDTLM_TRANS_QTY\"[^>]* readonly", s.Html);
			Assert.Equal("FIRST,PREV,NEXT,LAST,NEW,EDIT,DELETE,POSTX", s.Buttons);
			Assert.Contains("class=\"cur\" onclick=\"ZZTab(&#39;UID08024B.aspx&#39;)\">Lines</button>", s.Html);
			Assert.Contains("<select name=\"Txt_Quick_Field\">", s.Html);
			Assert.Equal("0001*,0002,0003", s.ListRows);
			Assert.Equal("MM2612000001", s["ZZPanels:UID08024A:XMM_NO"]);
		}

		[Fact]
		public void ListShowsOnePageAtATime()
		{
			// This makes twenty lines in all; with fifteen per page, page 2 holds 0016 to 0020.
			for (int i = 4; i <= 20; i++) Sql("INSERT INTO MMRDTLM (MM_DT, MM_NO, SERIAL_NO) VALUES ('MM2612000001" + i.ToString("0000") + "', 'MM2612000001', " + i + ")");
			Screen s = Open();
			Assert.Equal(15, s.ListRows.Split(',').Length);
			Assert.Contains(" 1 / 2 ", s.Html);
			// ZZEventArgs is blanked so that only the page changes, and the shown line stays 0001.
			s.Post("Wxf_PAGE=2", "ZZEventArgs=", "ZZEventStatus=VIEW");
			Assert.Equal("0016,0017,0018,0019,0020", s.ListRows);
			Assert.Equal("0001", Line(s));
		}

		[Fact]
		public void BrowseMovesThroughTheLines()
		{
			Screen s = Open();
			Assert.Equal("0002", Line(s.Event("RETRIEVE:NEXT", "VIEW")));
			Assert.Equal("0003", Line(s.Event("RETRIEVE:LAST", "VIEW")));
			Assert.Equal("0002", Line(s.Event("RETRIEVE:PREV", "VIEW")));
			Assert.Equal("0001", Line(s.Event("RETRIEVE:FIRST", "VIEW")));
			// An empty RETRIEVE action with status UPDATE puts the shown line into edit mode.
			Assert.Equal("UPDATE", s.Event("RETRIEVE:NEXT", "VIEW").Event("RETRIEVE:", "UPDATE")["ZZVIEW_STATUS_CODE"]);
			s.Event("RETRIEVE:CANCEL", "VIEW");
			Assert.Equal("0001", Line(s));
			Assert.Equal("VIEW", s["ZZVIEW_STATUS_CODE"]);
		}

		[Fact]
		public void BrowsingPastEitherEndSaysSo()
		{
			// At either end the move is refused with a message and the line stays put; on a
			// document without lines, FIRST reports that there are none.
			Screen s = Open().Event("RETRIEVE:PREV", "VIEW");
			Assert.Contains("no previous line", s.Messages);
			Assert.Equal("0001", Line(s));
			s.Event("RETRIEVE:LAST", "VIEW").Event("RETRIEVE:NEXT", "VIEW");
			Assert.Contains("no next line", s.Messages);
			Assert.Equal("0003", Line(s));
			Assert.Contains("no lines", Open("DEMO", "MM2612000009").Event("RETRIEVE:FIRST", "VIEW").Messages);
		}

		[Fact]
		public void LookupFindsByOneColumnAnyColumnOrTheLineKey()
		{
			Screen s = Open().Event("RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Field=MMRDTLM.ITEM_NO", "Txt_Quick_Value=A1002");
			Assert.Equal("0002", Line(s));
			Assert.Equal("0002*", s.ListRows);
			// With no column chosen, the value is taken as a line serial, and the list is not
			// narrowed.
			s.Event("RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Field=", "Txt_Quick_Value=0003");
			Assert.Equal("0003", Line(s));
			Assert.Equal("0001,0002,0003*", s.ListRows);

			// Turning ZZLOOKUP_ANY_COLUMN on makes the any-column search the quick field's preset.
			Sql("UPDATE ZZSETTM SET SETTING_VALUE = 'YES' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
			s = Open();
			Assert.Equal("ZZLOOKUP_ANY_COLUMN", s["Txt_Quick_Field"]);
			s.Event("RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Value=paint");
			Assert.Equal("0003", Line(s));
			Assert.Equal("0003*", s.ListRows);
		}

		[Fact]
		public void PickingARowOfTheListOpensItsLine()
		{
			Screen s = Open();
			// Each list row's click passes this key, and PICKUP sends it back as ZZEventOpts to
			// open that line.
			string cPK_DATA = ZZGeneral.Base64Encoder("MM_DT=MM26120000010003");
			Assert.Contains("&#39;" + cPK_DATA + "&#39;)\"><td>MM26120000010003</td>", s.Html);
			s.Event("RETRIEVE:PICKUP", "VIEW", "ZZEventOpts=" + cPK_DATA);
			Assert.Equal("0003", Line(s));
			Assert.Equal("Paint white", s["Txt_VARIABLE_ITEM_NAME01"]);
			Assert.Equal("0001,0002,0003*", s.ListRows);
		}

		[Fact]
		public void ComingBackToTheTabRestoresLookupAndLine()
		{
			Screen s = Open().Event("RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Field=MMRDTLM.ITEM_NO", "Txt_Quick_Value=A100").Event("RETRIEVE:NEXT", "VIEW");
			// ACTIVETAB with blank quick fields restores the earlier lookup, list and line from
			// the panel store: A100 matched two lines, and NEXT had moved to 0002.
			s.Event("RETRIEVE:ACTIVETAB", "VIEW", "Txt_Quick_Field=", "Txt_Quick_Value=");
			Assert.Equal("A100", s["Txt_Quick_Value"]);
			Assert.Contains("<option value=\"MMRDTLM.ITEM_NO\" selected", s.Html);
			Assert.Equal("0001,0002*", s.ListRows);
			Assert.Equal("0002", Line(s));

			s.Event("RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Field=", "Txt_Quick_Value=0003").Event("RETRIEVE:ACTIVETAB", "VIEW", "Txt_Quick_Field=", "Txt_Quick_Value=");
			Assert.Equal("0003", s["Txt_Quick_Value"]);
			Assert.Equal("0001,0002,0003*", s.ListRows);

			for (int i = 4; i <= 16; i++) Sql("INSERT INTO MMRDTLM (MM_DT, MM_NO, SERIAL_NO) VALUES ('MM2612000001" + i.ToString("0000") + "', 'MM2612000001', " + i + ")");
			// Sixteen lines make two pages. ComeBack posts only the panel store, so the page
			// number shown must come from there.
			s = Open().Post("Wxf_PAGE=2");
			Assert.Contains(" 2 / 2 ", s.ComeBack().Html);
		}

		[Fact]
		public void NewLineFillsHeaderAndItemData()
		{
			// These fields are posted empty so that DEFAULT must fill them: header data from the
			// document, item data from B2001, and quantity 1 from the screen defaults.
			Screen s = Open().Event("DEFAULT", "ADDNEW", "Txt_MMRDTLM_ITEM_NO=B2001", "Txt_VARIABLE_TRANS_CODE=", "Txt_VARIABLE_WH_CODE=",
				"Txt_MMRDTLM_REFX_NO=", "Txt_VARIABLE_ITEM_NAME01=", "Txt_MMRDTLM_UOM_CODE=", "Txt_MMRDTLM_TRANS_QTY=");
			Assert.Equal("RCV|WH01|2026-12-01|PO-7781", s["Txt_VARIABLE_TRANS_CODE"] + "|" + s["Txt_VARIABLE_WH_CODE"] + "|" + s["Txt_VARIABLE_TRANS_DATE"] + "|" + s["Txt_MMRDTLM_REFX_NO"]);
			Assert.Equal("Paint white|LTR|1", s["Txt_VARIABLE_ITEM_NAME01"] + "|" + s["Txt_MMRDTLM_UOM_CODE"] + "|" + s["Txt_MMRDTLM_TRANS_QTY"]);
			Assert.Equal("ADDNEW", s["ZZVIEW_STATUS_CODE"]);
			Assert.Equal("SAVE_ADDNEW,CANCEL", s.Buttons);
		}

		[Fact]
		public void AddingALineGivesTheNextKeyAndShowsStock()
		{
			// The save takes the next serial after 0003; stock 50 belongs to A1002 in colour WHT,
			// size S.
			Screen s = Open().Event("DEFAULT", "ADDNEW", "Txt_MMRDTLM_ITEM_NO=A1002")
				.Event("ADDNEW", "VIEW", "Txt_MMRDTLM_TRANS_UDFX3=WHT", "Txt_MMRDTLM_TRANS_UDFX4=S", "Txt_MMRDTLM_TRANS_QTY=3");
			Assert.Equal("", s.Messages);
			Assert.Equal("0004|4|50|VIEW", Line(s) + "|" + s["Txt_MMRDTLM_SERIAL_NO"] + "|" + s["Txt_VARIABLE_STK_QTY"] + "|" + s["ZZVIEW_STATUS_CODE"]);
			Assert.Equal("A1002|3.0|DEMO", Sql("SELECT ITEM_NO || '|' || TRANS_QTY || '|' || ZADD_USER FROM MMRDTLM WHERE MM_DT = 'MM26120000010004'"));
			Assert.Equal("0001,0002,0003,0004*", s.ListRows);
			// Re-posting the rendered page with no event must not save again, so the count stays
			// 4.
			s.Post();
			Assert.Equal("4", Sql("SELECT COUNT(*) FROM MMRDTLM WHERE MM_NO = 'MM2612000001'"));
		}

		[Fact]
		public void AddingRefusesMissingOrUnknownData()
		{
			// A quantity of 0 counts as missing, just like a blank item.
			Screen s = Open().Event("DEFAULT", "ADDNEW").Event("ADDNEW", "VIEW", "Txt_MMRDTLM_ITEM_NO=", "Txt_MMRDTLM_TRANS_QTY=0");
			Assert.Contains("Item: is missing", s.Messages);
			Assert.Contains("Quantity: is missing", s.Messages);
			// Unknown codes are each named, the status stays ADDNEW so the entries can be
			// corrected, and nothing is written.
			s.Event("ADDNEW", "VIEW", "Txt_MMRDTLM_ITEM_NO=ZZZ", "Txt_MMRDTLM_TRANS_QTY=1", "Txt_MMRDTLM_TRANS_UDFX4=XL");
			Assert.Contains("Item: not found: ZZZ", s.Messages);
			Assert.Contains("Size: not found: XL", s.Messages);
			Assert.Equal("ADDNEW", s["ZZVIEW_STATUS_CODE"]);
			Assert.Equal("3", Sql("SELECT COUNT(*) FROM MMRDTLM WHERE MM_NO = 'MM2612000001'"));
		}

		[Fact]
		public void EditingAndSavingChangesTheLine()
		{
			Screen s = Open().Event("RETRIEVE:NEXT", "VIEW").Event("RETRIEVE:", "UPDATE");
			Assert.Equal("SAVE_UPDATE,CANCEL", s.Buttons);
			Assert.DoesNotMatch("name=\"Txt_MMRDTLM_TRANS_QTY\"[^>]* readonly", s.Html);
			s.Event("UPDATE", "VIEW", "Txt_MMRDTLM_TRANS_QTY=25", "Txt_MMRDTLM_TRANS_RMK=Counted again");
			Assert.Equal("", s.Messages);
			Assert.Equal("25|VIEW", s["Txt_MMRDTLM_TRANS_QTY"] + "|" + s["ZZVIEW_STATUS_CODE"]);
			// SQLite returns the stored decimal as 25.0 while the screen shows 25.
			Assert.Equal("25.0|Counted again|DEMO", Sql("SELECT TRANS_QTY || '|' || TRANS_RMK || '|' || ZCHG_USER FROM MMRDTLM WHERE MM_DT = 'MM26120000010002'"));
		}

		[Fact]
		public void DeletingALineShowsTheNextOne()
		{
			Screen s = Open().Event("RETRIEVE:NEXT", "VIEW").Event("DELETE", "VIEW");
			Assert.Equal("", s.Messages);
			Assert.Equal("0003", Line(s));
			Assert.Equal("0001,0003*", s.ListRows);
			Assert.Equal("0", Sql("SELECT COUNT(*) FROM MMRDTLM WHERE MM_DT = 'MM26120000010002'"));
		}

		[Fact]
		public void PostingMarksTheDocumentAndMovesStockOnce()
		{
			// POSTX marks the header C and writes one IN transaction per line through the stock
			// posting.
			Screen s = Open().Event("POSTX", "VIEW");
			Assert.Equal("", s.Messages);
			Assert.Equal("C", Sql("SELECT ODTP_STATUS FROM MMRHDTM WHERE MM_NO = 'MM2612000001'"));
			Assert.Equal("3", Sql("SELECT COUNT(*) FROM TRANTBM WHERE BAT_NO = 'MM2612000001' AND IO_CODE = 'IN'"));
			Assert.Equal("110.0,70.0,5.0", Sql("SELECT group_concat(STK_QTY) FROM (SELECT STK_QTY FROM STKRTBM ORDER BY ITEM_NO)"));
			// A second POSTX is refused and TRANTBM still holds three rows, so stock moves only
			// once.
			Assert.Contains("document is posted: MM2612000001", s.Event("POSTX", "VIEW").Messages);
			Assert.Equal("3", Sql("SELECT COUNT(*) FROM TRANTBM"));
		}

		[Fact]
		public void PostedDocumentRefusesEveryChange()
		{
			Screen s = Open("DEMO", "MM2612000002");
			foreach (string cEvent in new[] { "UPDATE", "DELETE", "ADDNEW", "POSTX" })
			{
				// Every changing event on a posted document is refused, ADDNEW included.
				Assert.Contains("document is posted: MM2612000002", s.Event(cEvent, "VIEW", "Txt_MMRDTLM_TRANS_QTY=9").Messages);
			}
			Assert.Equal("4.0", Sql("SELECT group_concat(TRANS_QTY) FROM MMRDTLM WHERE MM_NO = 'MM2612000002'"));
			Assert.Equal("0", Sql("SELECT COUNT(*) FROM TRANTBM"));
		}

		[Fact]
		public void SearchGivesTheQueryRowsAsAGrid()
		{
			UID08024BM objLogic = new UID08024BM();
			objLogic.Trans = Context();
			objLogic.ZZLiveBlock = "DEMO";
			objLogic.ZZLOGON_ID = "DEMO";
			objLogic.Initialize();
			XEventArgs objArgs = new XEventArgs();
			// Search reads numbered pairs, T1/V1 then T2/V2, and each further pair narrows the
			// rows.
			objArgs.Top = 10;
			objArgs.Data["T1"] = "MMRDTLM.ITEM_NO";
			objArgs.Data["V1"] = "A1001";
			DataTable oGrid = objLogic.Search(objArgs, new UID08024BE()).Wxf.Table;
			Assert.Equal(2, oGrid.Rows.Count);
			Assert.Equal(ZZGeneral.Base64Encoder("MM_DT=MM26120000020001"), oGrid.Rows[1]["PK_DATA"]);
			objArgs.Data["T2"] = "MM_NO";
			objArgs.Data["V2"] = "MM2612000001";
			oGrid = objLogic.Search(objArgs, new UID08024BE()).Wxf.Table;
			Assert.Equal("MM26120000010001", oGrid.Rows[0]["MM_DT"]);
			Assert.Equal(1, oGrid.Rows.Count);
			objLogic.ZZLiveBlock = "CLERK";
			objLogic.ZZLOGON_ID = "CLERK";
			// Initialize runs again after the user switch so that CLERK's restriction applies;
			// clearing T2 drops the second filter.
			objLogic.Initialize();
			objArgs.Data["T1"] = "MMRDTLM.MM_NO";
			objArgs.Data["V1"] = "MM2612000001";
			objArgs.Data["T2"] = "";
			oGrid = objLogic.Search(objArgs, new UID08024BE()).Wxf.Table;
			Assert.Equal("MM26120000010001,MM26120000010003", String.Join(",", oGrid.Rows.Cast<DataRow>().Select(o => o["MM_DT"])));
			objLogic.Trans.Close();
		}

		[Fact]
		public void RightsRefuseActionsAndRestrictLines()
		{
			Screen s = Open("CLERK");
			// CLERK browses from 0003 to 0001 and skips the hidden 0002, while his list shows
			// those two lines in ascending order.
			Assert.Equal("0003", Line(s));
			Assert.Equal("0001", Line(s.Event("RETRIEVE:NEXT", "VIEW")));
			Assert.Contains("no next line", s.Event("RETRIEVE:NEXT", "VIEW").Messages);
			Assert.Contains("no right to change", s.Event("UPDATE", "VIEW").Messages);
			Assert.Contains("no right to delete", s.Event("DELETE", "VIEW").Messages);
			Assert.Contains("no right to add", s.Event("ADDNEW", "VIEW").Messages);
			// POSTX is checked against the right to change, and neither the header status nor
			// TRANTBM changes.
			Assert.Contains("no right to change", s.Event("POSTX", "VIEW").Messages);
			Assert.Equal("|0", Sql("SELECT ODTP_STATUS || '|' || (SELECT COUNT(*) FROM TRANTBM) FROM MMRHDTM WHERE MM_NO = 'MM2612000001'"));
			Assert.Equal("0001,0003*", Open("CLERK").ListRows);
			// A user with no right to open gets a message and an empty list.
			s = Open("NOBODY");
			Assert.Contains("no right to open", s.Messages);
			Assert.Equal("", s.ListRows);
		}
	}
}
