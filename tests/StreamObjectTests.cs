/*
 * Integration tests for the StreamObject data layer, run against the database that DbTest sets up
 * and that the Sql helper queries directly. Each test opens a StreamContext, builds criteria or
 * entities, and checks the rows read or written. The tests cover condition grouping, column
 * validation, row limits and ordering, insert and update through SaveChanges, deletion, and commit
 * versus close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Xunit;

namespace Ixlelin.Tests
{
	public class StreamObjectTests : DbTest
	{
		/// <summary>
		/// Reduces each line to the tail of its MM_DT key so the expected order reads compactly;
		/// "MM26120000010002" becomes "010002".
		/// </summary>
		private static string Keys(IEnumerable<MMRDTLMEntity> oLines) { return String.Join(",", oLines.Select(o => o.MM_DT.Substring(10)).ToArray()); }

		[Fact]
		public void ConditionAndsItsTermsAndOrsItsGroups()
		{
			StreamContext objTrans = Context();
			CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(MMRDTLMEntity));
			Condition objCondition = objCriteria.NewCondition();
			// This equality is ANDed with the groups below. The groups are ORed with one another,
			// so either item number can match within this document.
			objCondition.Equals("MMRDTLM.MM_NO", "MM2612000001");
			objCondition.NewCondition().Expression("ITEM_NO", "A1001");
			objCondition.NewCondition().Expression("MMRDTLM.ITEM_NO", "B200");
			// A group with an empty column still leaves exactly the two item matches in the
			// expected result.
			objCondition.NewCondition().Expression("", "nothing");
			objCriteria.OrderBy("MM_DT", true);
			Assert.Equal("010001,010003", Keys(objTrans.RetrieveEntitys<MMRDTLMEntity>(objCriteria)));
			objTrans.Close();
		}

		[Fact]
		public void ColumnThatIsNotMappedIsRefused()
		{
			Condition objCondition = new CriteriaRetrieve(typeof(MMRDTLMEntity)).NewCondition();
			// Both an unknown column and a column qualified with another table's name are rejected
			// when the term is added.
			Assert.Throws<ArgumentException>(() => objCondition.Equals("ITEM_NAME01", "x"));
			Assert.Throws<ArgumentException>(() => objCondition.Equals("PARTBLM.ITEM_NO", "x"));
		}

		[Fact]
		public void TopAndOrderByLimitAndSort()
		{
			StreamContext objTrans = Context();
			CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(MMRDTLMEntity));
			objCriteria.Top = 2;
			// Descending on MM_DT, with Top cutting the result to the first two rows.
			objCriteria.OrderBy("MM_DT", false);
			Assert.Equal("020001,010003", Keys(objTrans.RetrieveEntitys<MMRDTLMEntity>(objCriteria)));
			objTrans.Close();
		}

		[Fact]
		public void SaveChangesInsertsThenUpdatesByKeyAndDeleteRemoves()
		{
			StreamContext objTrans = Context();
			MMRDTLMEntity objLine = new MMRDTLMEntity();
			objLine.MM_DT = "MM26120000010002";
			objTrans.RetrieveEntity(objLine);
			Assert.True(objLine.Verified);
			Assert.Equal(20m, objLine.TRANS_QTY);
			Assert.Equal(new DateTime(2026, 12, 1, 9, 5, 0), objLine.ZADD_DATE);

			MMRDTLMEntity objNew = new MMRDTLMEntity();
			objNew.MM_DT = "MM26120000010009";
			objTrans.RetrieveEntity(objNew);
			// A key with no row leaves Verified false.
			Assert.False(objNew.Verified);
			objNew.MM_NO = "MM2612000001";
			objNew.TRANS_QTY = 2.5m;
			objTrans.SaveChanges(objNew);
			objNew.TRANS_QTY = 7m;
			// The second save updates the same key rather than inserting, so the table gains only
			// one row, which makes five in all.
			objTrans.SaveChanges(objNew);
			Assert.Equal("7", Sql("SELECT TRANS_QTY FROM MMRDTLM WHERE MM_DT = 'MM26120000010009'"));
			Assert.Equal("5", Sql("SELECT COUNT(*) FROM MMRDTLM"));

			objTrans.DeleteEntity(objLine);
			Assert.Equal("0", Sql("SELECT COUNT(*) FROM MMRDTLM WHERE MM_DT = 'MM26120000010002'"));
			objTrans.Close();
		}

		[Fact]
		public void CommitKeepsWorkAndCloseDropsUncommittedWork()
		{
			StreamContext objTrans = Context();
			objTrans.Writeable = true;
			UOMTBLMEntity objUnit = new UOMTBLMEntity();
			objUnit.UOM_CODE = "BOX";
			objTrans.SaveChanges(objUnit);
			objTrans.Commit();
			UOMTBLMEntity objOther = new UOMTBLMEntity();
			objOther.UOM_CODE = "KG";
			objTrans.SaveChanges(objOther);
			objTrans.Close();
			// Only BOX survives, because Close discards the KG save made after Commit.
			Assert.Equal("BOX", Sql("SELECT group_concat(UOM_CODE) FROM UOMTBLM WHERE UOM_CODE IN ('BOX', 'KG')"));
		}
	}
}
