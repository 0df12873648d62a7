/*
 * Maintains detail rows of the MMRDTLM table, each belonging to a header row in MMRHDTM through
 * MM_NO and identified by its own MM_DT key. Initialize copies the session context (ZZLiveBlock,
 * Trans, ZZLOGON_ID) from the BLogic base into the helper objects, so it must run before any other
 * method. Verify checks required fields and master-table codes, and AddNew and Update stop when it
 * has collected any error. Retrieves, AddNew and Update then fill display fields from the header,
 * item master and stock tables, and UserDefine posts a whole header by pushing each detail line
 * into stock transactions. Most failures are added to the entity's Exceptions list, but
 * header-state failures throw LogisticException instead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;
using Ixlelin.UserDefine;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// The processing methods of the "UID08024B" UI.
	/// Version initial date	: 2010/9/1
	/// </summary>
	public class UID08024BM : BLogic
	{
		/// <summary>
		/// Serves as the source tag for every ZZTrace.Debug call and as the UID_CODE handed to
		/// ZZTRANTBM when posting.
		/// </summary>
		private const string ZFILE_NAME = "UID08024BM";
		private const string IXLELIN_EDITION = "MIN";
		
		/// <summary>
		/// These three fields are shared scratch state: every lookup in every method overwrites
		/// them, so their values are only meaningful until the next lookup in the same call.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		private Condition objCondition;
		
		/// <summary>
		/// Supplies per-field screen defaults; the constructor sets UID_CODE so getDefault resolves
		/// values for this screen.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Adds row-level access filters to conditions; TABLE_NAME selects whose rules apply, so
		/// each lookup sets it just before calling AccessCondition.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		/// <summary>
		/// Answers per-action rights checks; the methods below ask for ACCESS, ADDNEW, UPDATE or
		/// DELETE before doing anything else.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Reads user settings; Retrieves uses it for the ZZOrderByAsc sort direction.
		/// </summary>
		private ZZSetting _Setting = new ZZSetting();
		/// <summary>
		/// Turns audit timestamps into display strings for the entity.
		/// </summary>
		private XConvert _Convert = new XConvert();
		
		public UID08024BM()
		{
			// Only the screen code is set here; the session values come later in Initialize.
			objDefault.UID_CODE = "UID08024B";
		}
		
		/// <summary>
		/// Must be called after the base-class ZZLiveBlock, Trans and ZZLOGON_ID are set, because
		/// each helper keeps its own copy and would otherwise work without a transaction or logon.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = ZZLiveBlock;
			objDefault.Trans = Trans;
			objDefault.ZZLOGON_ID = ZZLOGON_ID;
			
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			
			_DataPermission.ZZLiveBlock = ZZLiveBlock;
			_DataPermission.Trans = Trans;
			// TABLE_NAME is set to the detail table before DataAccessRight so the loaded access
			// rights are those for MMRDTLM.
			_DataPermission.TABLE_NAME = "MMRDTLM";
			_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
			_DataPermission.DataAccessRight();
			
			_DocsPermission.ZZLiveBlock = ZZLiveBlock;
			_DocsPermission.Trans = Trans;
			
			_Setting.ZZLOGON_ID = ZZLOGON_ID;
			_Setting.Trans = Trans;
		}
		#region VerifyProcess
		/// <summary>
		/// Collects every problem instead of stopping at the first, so the user sees all missing
		/// and unknown fields at once, and returns the same instance it was given. Lookups that
		/// succeed replace the entered code with the value stored in the master row.
		/// </summary>
		public UID08024BE Verify(UID08024BE _Entity)
		{
			//正规化
			_Entity.MM_DT = _Entity.MM_DT.Trim();
			
			// Each required field that is missing adds a DataMiss error with an empty detail and
			// processing carries on; MM_NO, ITEM_NO, TRANS_QTY, UNIT_PRICE and REFX_NO are the
			// required ones.
			if (Util.IsNullOrEmpty(_Entity.MM_NO))
			{
				_Entity.Exceptions.Add(new LogisticException("MM_NO", "DataMiss",""));
			}
			
			if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss",""));
			}
			
			if (Util.IsNullOrEmpty(_Entity.TRANS_QTY))
			{
				_Entity.Exceptions.Add(new LogisticException("TRANS_QTY", "DataMiss",""));
			}
			
			if (Util.IsNullOrEmpty(_Entity.UNIT_PRICE))
			{
				_Entity.Exceptions.Add(new LogisticException("UNIT_PRICE", "DataMiss",""));
			}
			
			if (Util.IsNullOrEmpty(_Entity.REFX_NO))
			{
				_Entity.Exceptions.Add(new LogisticException("REFX_NO", "DataMiss",""));
			}
			
			// The header check runs only when MM_NO was given, so a blank MM_NO yields a single
			// DataMiss error rather than also a DataNotFd.
			if (!Util.IsNullOrEmpty(_Entity.MM_NO)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				_DataPermission.TABLE_NAME = "MMRHDTM";
				// Adds the MMRHDTM access filter, so a header the user may not see is reported as
				// not found just like a missing one.
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("MM_NO", "DataNotFd", _Entity.MM_NO));
				}
				else
				{
					MMRHDTMEntity tEntity = (MMRHDTMEntity)objEntityContainer[0];
					// A row counts only when its Verified flag is set; an unverified row gets the
					// same DataNotFd error as an empty result.
					if (tEntity.Verified)
					{
						_Entity.MM_NO = tEntity.MM_NO;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("MM_NO", "DataNotFd", _Entity.MM_NO));
					}
				}
			}
			
			// The item number must exist in PARTBLM, filtered by the user's access rules for that
			// table.
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
				}
				else
				{
					PARTBLMEntity tEntity = (PARTBLMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
					}
				}
			}
			
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
				}
				else
				{
					PARTBLMEntity tEntity = (PARTBLMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
					}
				}
			}
			
			// UOM_CODE is optional: it is checked against UOMTBLM only when filled in.
			if (!Util.IsNullOrEmpty(_Entity.UOM_CODE)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
				_DataPermission.TABLE_NAME = "UOMTBLM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
				}
				else
				{
					UOMTBLMEntity tEntity = (UOMTBLMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.UOM_CODE = tEntity.UOM_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
					}
				}
			}
			
			// TRANS_UDFX1 is matched as a location code within the entity's WH_CODE, so location
			// A1 in warehouse W1 passes only if that exact pair exists; A1 under another warehouse
			// gives DataNotFd. On success both codes are copied back from the stored row.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX1)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(WHLOCTMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("LOC_CODE", _Entity.TRANS_UDFX1);
				objCondition.Equals("WH_CODE", _Entity.WH_CODE);
				_DataPermission.TABLE_NAME = "WHLOCTM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1", "DataNotFd", _Entity.TRANS_UDFX1));
				}
				else
				{
					WHLOCTMEntity tEntity = (WHLOCTMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.TRANS_UDFX1 = tEntity.LOC_CODE;
                        _Entity.WH_CODE = tEntity.WH_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1", "DataNotFd", _Entity.TRANS_UDFX1));
					}
				}
			}
			
			// TRANS_UDFX3, when given, must be a COLOR_CODE in COLORTM.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX3)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(COLORTMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("COLOR_CODE", _Entity.TRANS_UDFX3);
				_DataPermission.TABLE_NAME = "COLORTM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3", "DataNotFd", _Entity.TRANS_UDFX3));
				}
				else
				{
					COLORTMEntity tEntity = (COLORTMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.TRANS_UDFX3 = tEntity.COLOR_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3", "DataNotFd", _Entity.TRANS_UDFX3));
					}
				}
			}
			
			// TRANS_UDFX4, when given, must be a SIZE_CODE in SIZECDM.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(SIZECDMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("SIZE_CODE", _Entity.TRANS_UDFX4);
				_DataPermission.TABLE_NAME = "SIZECDM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4", "DataNotFd", _Entity.TRANS_UDFX4));
				}
				else
				{
					SIZECDMEntity tEntity = (SIZECDMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.TRANS_UDFX4 = tEntity.SIZE_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4", "DataNotFd", _Entity.TRANS_UDFX4));
					}
				}
			}

			return _Entity;
		}
		/// <summary>
		/// Returns a new list in input order, but each element is the same instance the
		/// single-entity Verify mutated.
		/// </summary>
		public List<UID08024BE> Verify(List<UID08024BE> _Entitys)
		{
			List<UID08024BE> tEntitys = new List<UID08024BE>();
			foreach (UID08024BE _Entity in _Entitys)
			{
				tEntitys.Add(Verify(_Entity));
			}
			return tEntitys;
		}
		#endregion
		#region DefaultProcess
		/// <summary>
		/// Each field first goes through objDefault.getDefault with its current value, then header
		/// and item data are overlaid. Lookups that find nothing leave values as they are and add
		/// no errors, unlike Verify.
		/// </summary>
		public UID08024BE Default(UID08024BE _Entity)
		{
			_Entity.MM_DT = objDefault.getDefault("MM_DT", _Entity.MM_DT);
			_Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
			_Entity.TRANS_CODE = objDefault.getDefault("TRANS_CODE", _Entity.TRANS_CODE);
			_Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
			_Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
			_Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
			_Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
			_Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
			_Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
			_Entity.TRANS_UDFX1 = objDefault.getDefault("TRANS_UDFX1", _Entity.TRANS_UDFX1);
			_Entity.TRANS_UDFX3 = objDefault.getDefault("TRANS_UDFX3", _Entity.TRANS_UDFX3);
			_Entity.TRANS_UDFX4 = objDefault.getDefault("TRANS_UDFX4", _Entity.TRANS_UDFX4);
			_Entity.TRANS_QTY = objDefault.getDefault("TRANS_QTY", _Entity.TRANS_QTY);
			_Entity.UNIT_PRICE = objDefault.getDefault("UNIT_PRICE", _Entity.UNIT_PRICE);
			_Entity.STK_QTY = objDefault.getDefault("STK_QTY", _Entity.STK_QTY);
			_Entity.REFX_NO = objDefault.getDefault("REFX_NO", _Entity.REFX_NO);
			_Entity.TRANS_RMK = objDefault.getDefault("TRANS_RMK", _Entity.TRANS_RMK);
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.MM_NO=" + _Entity.MM_NO);
			// When a header is found, its REFX_NO, TRANS_CODE, TRANS_DATE and WH_CODE overwrite
			// both defaults and typed values, so a detail always shows its header's context.
			if (!Util.IsNullOrEmpty(_Entity.MM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				_DataPermission.TABLE_NAME = "MMRHDTM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "MMRHDTM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					MMRHDTMEntity tEntity = (MMRHDTMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.MM_NO = tEntity.MM_NO;
						_Entity.REFX_NO = tEntity.REFX_NO;
						_Entity.TRANS_CODE = tEntity.TRANS_CODE;
						_Entity.TRANS_DATE = tEntity.TRANS_DATE;
						_Entity.WH_CODE = tEntity.WH_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
			// Runs after defaulting, so an ITEM_NO supplied only by a default still pulls in the
			// item names and unit of measure.
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					PARTBLMEntity tEntity = (PARTBLMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
						_Entity.ITEM_NAME01 = tEntity.ITEM_NAME01;
						_Entity.ITEM_NAME02 = tEntity.ITEM_NAME02;
						_Entity.UOM_CODE = tEntity.UOM_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			return _Entity;
		}
		/// <summary>
		/// Same pattern as the Verify list overload: a new list holding the mutated input
		/// instances.
		/// </summary>
		public List<UID08024BE> Default(List<UID08024BE> _Entitys)
		{
			List<UID08024BE> tEntitys = new List<UID08024BE>();
			foreach (UID08024BE _Entity in _Entitys)
			{
				tEntitys.Add(Default(_Entity));
			}
			return tEntitys;
		}
		#endregion
		#region SearchProcess
		/// <summary>
		/// Builds a grid of search results from the stored query QID08024B plus the user's filters;
		/// without the ACCESS right it returns at once with NotAccessRight and no grid.
		/// </summary>
		public UID08024BE Search(XEventArgs objEventArgs, UID08024BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08024B", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID08024B", "NotAccessRight", ""));
				return _Entity;
			}
			ZZSQLStatement sqlstm = new ZZSQLStatement();
			
			sqlstm.Trans = Trans;
			sqlstm.UID_CODE = "UID08024B";
			sqlstm.ZZLiveBlock = ZZLiveBlock;
			
			// One row more than the page size is fetched so the caller can tell whether more rows
			// exist: Top 20 reads up to 21 rows.
			sqlstm.Restrict = objEventArgs.Top + 1;	//取得多一筆
			
			sqlstm.Process("QID08024B");
			
			ZZQLite oZZQLite = sqlstm.oZZQLite;
			// Each of the three T/V pairs from the event data is added as a where clause, T naming
			// the filter and V its value.
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			// Make builds SQLStatement from the clauses, so it must come after every
			// AddXWhereClause and before the statement is read.
			oZZQLite.Make();
			
			QueryRows qRows 	= new QueryRows(Trans);
			qRows.CommandText 	= oZZQLite.SQLStatement;
			qRows.Top 			= sqlstm.Restrict;
			qRows.Open();
			
			Wxf myWxf = new Wxf();
			

			// Columns are declared in AttributeMappings order before any row is added; the row
			// loop reads qRows by the same running index, so query column order and mapping order
			// must agree.
			myWxf.XDeclareStart();
			foreach (AttributeMapping myAttrMap in oZZQLite.AttributeMappings)
			{
				myWxf.XDeclare(myAttrMap);
			}
			myWxf.XDeclareFinal();
			
			ZZCOLUMN zCol = new ZZCOLUMN();
			zCol.Trans = Trans;

			//搜尋結果填充網格
			for (; !qRows.EOF ; qRows.MoveNext())
			{
				// The key string is rebuilt for each row: every column that ZZCOLUMN marks as a
				// primary-key column contributes ZZGeneral.Base64Encoder of "name=value", and
				// parts are joined with "|". With key columns MM_NO=M1 and MM_DT=5 the result is
				// enc(MM_NO=M1)|enc(MM_DT=5); a single key column gives no separator.
				string PK_COLUMN = "";
				myWxf.AddNew();
				int iCol = 0;
				foreach (AttributeMapping myAttrMap in oZZQLite.AttributeMappings)
				{
					Object tmpValue = qRows[iCol];
					myWxf[myAttrMap.Name] = tmpValue;
					// Column metadata is looked up per cell, once for each column of each row, to
					// fill PK_COLUMN_BIT.
					zCol.getDefault(myAttrMap.TableName, myAttrMap.ColumnName);
					if (zCol.PK_COLUMN_BIT)
					{
						if (PK_COLUMN != "")
							PK_COLUMN += "|";
						PK_COLUMN += ZZGeneral.Base64Encoder(myAttrMap.ColumnName + "=" + tmpValue);
					}
					iCol++;
				}
				// PK_DATA must be set before Update stores the row, so each grid row carries its
				// own key string.
				myWxf.PK_DATA = PK_COLUMN;
				myWxf.Update();
			}
			
			// The reader is closed only after all rows are copied into the grid.
			qRows.Close();
			
			_Entity.Wxf = myWxf;
			return _Entity;
		}
		#endregion
		#region RetrieveProcess
		/// <summary>
		/// Loads one detail row for record navigation ordered by MM_DT; the sort direction comes
		/// from the ZZOrderByAsc setting, defaulting to YES, and UDEF_CODE chooses the navigation
		/// mode.
		/// </summary>
		public UID08024BE Retrieves(XEventArgs objEventArgs, UID08024BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08024B", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID08024B", "NotAccessRight", ""));
				return _Entity;
			}
			List<UID08024BE> tEntitys = new List<UID08024BE>();
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(MMRDTLMEntity));
			// Top is the number of rows per query, but only the first returned row is shown below.
			objRetrieveEntity.Top = objEventArgs.Top;	//一次查詢筆數
			objCondition = objRetrieveEntity.NewCondition();
			bool iOrderByAsc = _Setting.getBoolean("ZZOrderByAsc","YES");

			switch (objEventArgs.UDEF_CODE)
			{
				// FIRST sorts in the configured direction; LAST sorts in the opposite one, so in
				// both cases the wanted record comes first.
				case "FIRST":
					objRetrieveEntity.OrderBy("MM_DT", iOrderByAsc);
					break;
				case "LAST":
					objRetrieveEntity.OrderBy("MM_DT", !iOrderByAsc);
					break;
				case "NEXT":
					// NEXT uses P_DATA as the cursor when it is set and the current MM_DT
					// otherwise. Ascending with MM_DT 0005 and empty P_DATA yields MM_DT greater
					// than 0005 in ascending order, so 0006 comes first.
					if (_Entity.P_DATA == "")
					{
						if (iOrderByAsc)
							objCondition.GreaterThan("MM_DT", _Entity.MM_DT);
						else
							objCondition.LessThan("MM_DT", _Entity.MM_DT);
					}
					else
					{
						if (iOrderByAsc)
							objCondition.GreaterThan("MM_DT", _Entity.P_DATA);
						else
							objCondition.LessThan("MM_DT", _Entity.P_DATA);
					}
					objRetrieveEntity.OrderBy("MM_DT", iOrderByAsc);
					break;
				// PREV applies the opposite comparison and reverses the sort so the nearest
				// earlier record comes first: ascending with MM_DT 0005 yields MM_DT less than
				// 0005 sorted descending, so 0004 leads.
				case "PREV":
					if (iOrderByAsc)
					{
						objCondition.LessThan("MM_DT", _Entity.MM_DT);
						objRetrieveEntity.OrderBy("MM_DT", !iOrderByAsc);
					}
					else
					{
						objCondition.GreaterThan("MM_DT", _Entity.MM_DT);
						objRetrieveEntity.OrderBy("MM_DT", !iOrderByAsc);
					}
					break;
				// CANCEL adds no filter and reloads the first record in the configured order.
				case "CANCEL":
                    objRetrieveEntity.OrderBy("MM_DT", iOrderByAsc);
					break;
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...["+objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...["+objEventArgs.Data["LOOKUP_DATA"]);
					// LOOKUP takes one or more column names separated by ';' and matches each
					// against the same LOOKUP_DATA value.
					string wLOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string wLOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
					wLOOKUP_COLUMN_NAME += ";";
					string[] cols = wLOOKUP_COLUMN_NAME.Split(';');
					for (int j = 0 ; j < cols.Length; j++)
					{
						string columnName = cols[j];
						// When the event data holds more than one entry, each column expression
						// goes into its own nested condition; otherwise it is added straight to
						// the root condition.
						if (objEventArgs.Data.Count > 1)
						{
							Condition condColumn = objCondition.NewCondition();
							condColumn.Expression(columnName, wLOOKUP_DATA);
						}
						else
						{
							objCondition.Expression(columnName, wLOOKUP_DATA);
						}
					}
					objRetrieveEntity.OrderBy("MM_DT", iOrderByAsc);
					break;
				case "ACTIVETAB":
					// ACTIVETAB and the default mode reload the exact MM_DT when one is set, or
					// the first record in order when it is empty.
					if (_Entity.MM_DT != "")
					{
						objCondition.Equals("MM_DT", _Entity.MM_DT);
					}
					objRetrieveEntity.OrderBy("MM_DT", iOrderByAsc);
					break;
				default:
					if (_Entity.MM_DT != "")
					{
						objCondition.Equals("MM_DT", _Entity.MM_DT);
					}
					objRetrieveEntity.OrderBy("MM_DT", iOrderByAsc);
					break;
			}
			
			// Access rules are added after the navigation condition, and a given MM_NO further
			// limits results to that header's lines.
			_DataPermission.AccessCondition(objCondition);
			if (!Util.IsNullOrEmpty(_Entity.MM_NO)) {
			objCondition.Equals("MM_NO", _Entity.MM_NO);
			}
			List<MMRDTLMEntity> b_objEntityContainer = Trans.RetrieveEntitys<MMRDTLMEntity>(objRetrieveEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...["+b_objEntityContainer.Count);
			// With no rows, NEXT reports DataEOF, PREV reports DataBOF and FIRST or LAST report
			// DataBlank, each returning at once; LOOKUP, ACTIVETAB and other modes add no error.
			if (b_objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataEOF", "DataEOF"));
				return _Entity;
			}
			else if (b_objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataBOF", "DataBOF"));
				return _Entity;
			}
			else if (b_objEntityContainer.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataBlank", "DataBlank"));
				return _Entity;
			}
			else if (b_objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
				//無資料
			}
			else if (b_objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
			}
			else if (b_objEntityContainer.Count == 0)
			{
				// Only CANCEL with no rows marks the entity Verified; every other empty case
				// leaves DATA_STATUS_CODE as it was.
				switch (objEventArgs.UDEF_CODE) {//CANCEL-搜尋無結果-則清空狀態
					case "CANCEL":
						_Entity.DATA_STATUS_CODE = "Verified";
						break;
				}
			}
			else
			{
				// Only the first row is used; its fields, audit data and security codes are copied
				// onto the entity before the overlays below.
				MMRDTLMEntity dtlEntity = b_objEntityContainer[0];

				ZZTrace.IXLELIN_DEBUG_LOG = true;//For Debugging - 顯示此訊息
				_Entity.MM_NO = dtlEntity.MM_NO;
				_Entity.MM_DT = dtlEntity.MM_DT;
				_Entity.SERIAL_NO = dtlEntity.SERIAL_NO;
				_Entity.ITEM_NO = dtlEntity.ITEM_NO;
				_Entity.UOM_CODE = dtlEntity.UOM_CODE;
				_Entity.TRANS_UDFX1 = dtlEntity.TRANS_UDFX1;
				_Entity.TRANS_UDFX3 = dtlEntity.TRANS_UDFX3;
				_Entity.TRANS_UDFX4 = dtlEntity.TRANS_UDFX4;
				_Entity.TRANS_QTY = dtlEntity.TRANS_QTY;
				_Entity.UNIT_PRICE = dtlEntity.UNIT_PRICE;
				_Entity.REFX_NO = dtlEntity.REFX_NO;
				_Entity.TRANS_RMK = dtlEntity.TRANS_RMK;
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(dtlEntity.ZADD_DATE);
				_Entity.UZADD_USER = dtlEntity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(dtlEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = dtlEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1 = dtlEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = dtlEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = dtlEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = dtlEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = dtlEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = dtlEntity.ZSECURITY_CODE6;
				
	ZZTrace.Debug(ZFILE_NAME, "_Entity.MM_NO=" + _Entity.MM_NO);
			// The header overlay runs before the stock lookup because it sets the WH_CODE that the
			// stock condition uses.
			if (!Util.IsNullOrEmpty(_Entity.MM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				_DataPermission.TABLE_NAME = "MMRHDTM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "MMRHDTM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					MMRHDTMEntity tEntity = (MMRHDTMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.MM_NO = tEntity.MM_NO;
						_Entity.REFX_NO = tEntity.REFX_NO;
						_Entity.TRANS_CODE = tEntity.TRANS_CODE;
						_Entity.TRANS_DATE = tEntity.TRANS_DATE;
						_Entity.WH_CODE = tEntity.WH_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					PARTBLMEntity tEntity = (PARTBLMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
						_Entity.ITEM_NAME01 = tEntity.ITEM_NAME01;
						_Entity.ITEM_NAME02 = tEntity.ITEM_NAME02;
						_Entity.UOM_CODE = tEntity.UOM_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_UDFX4=" + _Entity.TRANS_UDFX4);
			// Stock is read from STKRTBM only when TRANS_UDFX4 is set, matching on item, location,
			// color, size and warehouse together; a match fills STK_QTY.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(STKRTBMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				objCondition.Equals("TRANS_UDFX1", _Entity.TRANS_UDFX1);
				objCondition.Equals("TRANS_UDFX3", _Entity.TRANS_UDFX3);
				objCondition.Equals("TRANS_UDFX4", _Entity.TRANS_UDFX4);
				objCondition.Equals("WH_CODE", _Entity.WH_CODE);
				
				_DataPermission.TABLE_NAME = "STKRTBM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "STKRTBM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					STKRTBMEntity tEntity = (STKRTBMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
						_Entity.TRANS_UDFX1 = tEntity.TRANS_UDFX1;
						_Entity.TRANS_UDFX3 = tEntity.TRANS_UDFX3;
						_Entity.TRANS_UDFX4 = tEntity.TRANS_UDFX4;
						_Entity.WH_CODE = tEntity.WH_CODE;
						_Entity.STK_QTY = tEntity.STK_QTY;
					}
					else
					{
					}
				}
				else
				{
				}
			}
				
				// DATA_STATUS_CODE becomes Verified only when a row was actually loaded.
				_Entity.DATA_STATUS_CODE = "Verified";
			}
			return _Entity;
		}
		#endregion
		#region AddNewProcess
		/// <summary>
		/// Requires the ADDNEW right. If the entity is not already in ADDNEW state, its header must
		/// exist and must not be posted, and either failure throws rather than being added to
		/// Exceptions.
		/// </summary>
		public UID08024BE AddNew(UID08024BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08024B", ZZLOGON_ID, "ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID08024B", "NotAddnewRight", ""));
				return _Entity;
			}

			if(_Entity.ATVT_CODE != "ADDNEW") {
				CriteriaRetrieve criMMRHDTM = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objCondition = criMMRHDTM.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				EntityObject entMMRHDTM = Trans.RetrieveEntity(criMMRHDTM);
				if(entMMRHDTM != null) {
					MMRHDTMEntity MMRHDTM_Entity = (MMRHDTMEntity)entMMRHDTM;
					// A header whose ODTP_STATUS is C counts as posted; UserDefine sets that
					// status, after which no lines may be added, changed or deleted.
					if(MMRHDTM_Entity.ODTP_STATUS == "C") {
							throw new LogisticException("MM_NO", "Posted", _Entity.MM_NO);
					}
				} else {
					throw new LogisticException("MM_NO", "DataNotFd", _Entity.MM_NO);
				}
			}
			// The state is set before Verify, so a second AddNew on the same entity skips the
			// header check above.
			_Entity.ATVT_CODE = "ADDNEW";

			// Any Verify error stops the insert, and the entity goes back with its collected
			// errors.
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) return _Entity;
			
			MMRDTLMEntity insEntity 	= new MMRDTLMEntity();

			// Issues the next serial for MMRDTLM lines under this MM_NO; LAST_NO becomes SERIAL_NO
			// and DT_NO becomes the new row's MM_DT key.
			ZZHDKeyLib hdKeyLib	= new ZZHDKeyLib();
			hdKeyLib.Trans 		= Trans;
			hdKeyLib.LNK_COLUMN("MM_NO", _Entity.MM_NO);
			hdKeyLib.LNK_COLUMN_VALUE = _Entity.MM_NO;
			hdKeyLib.PREFIX_CODE 	= "UID08024B";
			hdKeyLib.getSerial("MMRDTLM");
			int hdKeyMAX 			= hdKeyLib.LAST_NO;
			_Entity.MM_DT = hdKeyLib.DT_NO;
			insEntity.MM_DT 		= _Entity.MM_DT;
			// Loading by the new MM_DT tells whether that key is already taken; a Verified result
			// means a row exists, so DataExist is reported and nothing is saved.
			Trans.RetrieveEntity(insEntity);

			if (insEntity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataExist", _Entity.MM_DT));
				return _Entity;
			}
			
			insEntity.ZADD_DATE		= System.DateTime.Now;
			insEntity.ZADD_USER		= ZZLOGON_ID;

			
			// TABLE_NAME is set back to MMRDTLM and the rights reloaded, because Verify left it
			// pointing at the last master table it checked; the new row is stamped with the
			// current user's security codes and right.
			_DataPermission.TABLE_NAME = "MMRDTLM";
			_DataPermission.DataAccessRight();
			insEntity.ZSECURITY_CODE1 	= _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			insEntity.ZSECURITY_CODE2 	= _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			insEntity.ZSECURITY_CODE3 	= _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			insEntity.ZSECURITY_CODE4 	= _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			insEntity.ZSECURITY_CODE5 	= _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			insEntity.ZSECURITY_CODE6 	= _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			insEntity.ZSECURITY_RIGHT	= _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			_Entity.UZADD_DATE				= _Convert.ToDateTimeString(insEntity.ZADD_DATE);
			_Entity.UZADD_USER				= insEntity.ZADD_USER;
			_Entity.UZCHG_DATE				= _Convert.ToDateTimeString(insEntity.ZCHG_DATE);
			_Entity.UZCHG_USER				= insEntity.ZCHG_USER;
			
			_Entity.USECURITY_CODE1 		= insEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 		= insEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 		= insEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 		= insEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 		= insEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 		= insEntity.ZSECURITY_CODE6;
			
			insEntity.MM_NO = _Entity.MM_NO;
			insEntity.MM_DT = _Entity.MM_DT;
			insEntity.ITEM_NO = _Entity.ITEM_NO;
			insEntity.UOM_CODE = _Entity.UOM_CODE;
			insEntity.TRANS_UDFX1 = _Entity.TRANS_UDFX1;
			insEntity.TRANS_UDFX3 = _Entity.TRANS_UDFX3;
			insEntity.TRANS_UDFX4 = _Entity.TRANS_UDFX4;
			insEntity.TRANS_QTY = _Entity.TRANS_QTY;
			insEntity.UNIT_PRICE = _Entity.UNIT_PRICE;
			insEntity.REFX_NO = _Entity.REFX_NO;
			insEntity.TRANS_RMK = _Entity.TRANS_RMK;
			// The serial is written to both the stored row and the returned entity so the screen
			// shows the number that was saved.
			insEntity.SERIAL_NO = hdKeyMAX;
			_Entity.SERIAL_NO = hdKeyMAX;
			
			// The insert happens here; the lookups that follow only refresh display fields and
			// cannot undo it.
			Trans.SaveChanges(insEntity);		
			
			//EVENT
			ZZTrace.Debug(ZFILE_NAME, "_Entity.MM_NO=" + _Entity.MM_NO);
			// After saving, the same header, item and stock overlays as Retrieves run, so the
			// screen shows the full context of the new line.
			if (!Util.IsNullOrEmpty(_Entity.MM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				_DataPermission.TABLE_NAME = "MMRHDTM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "MMRHDTM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					MMRHDTMEntity tEntity = (MMRHDTMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.MM_NO = tEntity.MM_NO;
						_Entity.REFX_NO = tEntity.REFX_NO;
						_Entity.TRANS_CODE = tEntity.TRANS_CODE;
						_Entity.TRANS_DATE = tEntity.TRANS_DATE;
						_Entity.WH_CODE = tEntity.WH_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					PARTBLMEntity tEntity = (PARTBLMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
						_Entity.ITEM_NAME01 = tEntity.ITEM_NAME01;
						_Entity.ITEM_NAME02 = tEntity.ITEM_NAME02;
						_Entity.UOM_CODE = tEntity.UOM_CODE;
					}
					else
					{
					}
				}
				else
				{
				}
			}
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_UDFX4=" + _Entity.TRANS_UDFX4);
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(STKRTBMEntity));
				objRetrieveEntity.Top = 1;
				
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				objCondition.Equals("TRANS_UDFX1", _Entity.TRANS_UDFX1);
				objCondition.Equals("TRANS_UDFX3", _Entity.TRANS_UDFX3);
				objCondition.Equals("TRANS_UDFX4", _Entity.TRANS_UDFX4);
				objCondition.Equals("WH_CODE", _Entity.WH_CODE);
				
				_DataPermission.TABLE_NAME = "STKRTBM";
				_DataPermission.AccessCondition(objCondition);
				
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "STKRTBM"+objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					STKRTBMEntity tEntity = (STKRTBMEntity)objEntityContainer[0];
					if (tEntity.Verified)
					{
						_Entity.ITEM_NO = tEntity.ITEM_NO;
						_Entity.TRANS_UDFX1 = tEntity.TRANS_UDFX1;
						_Entity.TRANS_UDFX3 = tEntity.TRANS_UDFX3;
						_Entity.TRANS_UDFX4 = tEntity.TRANS_UDFX4;
						_Entity.WH_CODE = tEntity.WH_CODE;
						_Entity.STK_QTY = tEntity.STK_QTY;
					}
					else
					{
					}
				}
				else
				{
				}
			}
				
			
			
			// The entity is marked Verified once the insert and overlays are done, even if an
			// overlay found nothing.
			_Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
		}
		#endregion
		#region UpdateProcess
		/// <summary>
		/// Requires the UPDATE right and an existing, unposted header; those header failures throw.
		/// A missing MM_DT is added to Exceptions before Verify, so it is reported together with
		/// Verify's errors.
		/// </summary>
		public UID08024BE Update(UID08024BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08024B", ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID08024B", "NotUpdateRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "UPDATE";
			if(_Entity.ATVT_CODE != "ADDNEW") {
				CriteriaRetrieve criMMRHDTM = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objCondition = criMMRHDTM.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				EntityObject entMMRHDTM = Trans.RetrieveEntity(criMMRHDTM);
				if(entMMRHDTM != null) {
					MMRHDTMEntity MMRHDTM_Entity = (MMRHDTMEntity)entMMRHDTM;
					if(MMRHDTM_Entity.ODTP_STATUS == "C") {
							throw new LogisticException("MM_NO", "Posted", _Entity.MM_NO);
					}
				} else {
					throw new LogisticException("MM_NO", "DataNotFd", _Entity.MM_NO);
				}
			}

			
			if (_Entity.MM_DT == "")
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataMiss", ""));
			}
			
			_Entity = Verify(_Entity);
			
			if (_Entity.Exceptions.Count > 0) return _Entity;

			// The row is loaded by MM_DT through UpdateCondition, so a row the user may not update
			// is reported as DataNotFd just like a missing one.
			objRetrieveEntity = new CriteriaRetrieve(typeof(MMRDTLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("MM_DT", _Entity.MM_DT);
			_DataPermission.UpdateCondition(objCondition);
			EntityObject updEntity = Trans.RetrieveEntity(objRetrieveEntity);

			if (updEntity != null)
			{
				MMRDTLMEntity tmpEntity = (MMRDTLMEntity)updEntity;
				if (tmpEntity.Verified)
				{
					// Only the change audit fields are stamped; ZADD_DATE, ZADD_USER and SERIAL_NO
					// keep their stored values.
					tmpEntity.ZCHG_DATE = System.DateTime.Now;
					tmpEntity.ZCHG_USER = ZZLOGON_ID;
					tmpEntity.MM_NO = _Entity.MM_NO;
					tmpEntity.MM_DT = _Entity.MM_DT;
					tmpEntity.ITEM_NO = _Entity.ITEM_NO;
					tmpEntity.UOM_CODE = _Entity.UOM_CODE;
					tmpEntity.TRANS_UDFX1 = _Entity.TRANS_UDFX1;
					tmpEntity.TRANS_UDFX3 = _Entity.TRANS_UDFX3;
					tmpEntity.TRANS_UDFX4 = _Entity.TRANS_UDFX4;
					tmpEntity.TRANS_QTY = _Entity.TRANS_QTY;
					tmpEntity.UNIT_PRICE = _Entity.UNIT_PRICE;
					tmpEntity.REFX_NO = _Entity.REFX_NO;
					tmpEntity.TRANS_RMK = _Entity.TRANS_RMK;
					
					// Saving comes before the overlays, so the stored row holds what was entered
					// even though the overlays may then change displayed values.
					Trans.SaveChanges(tmpEntity);

					//EVENT
					ZZTrace.Debug(ZFILE_NAME, "_Entity.MM_NO=" + _Entity.MM_NO);
					if (!Util.IsNullOrEmpty(_Entity.MM_NO))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(MMRHDTMEntity));
						objRetrieveEntity.Top = 1;
						
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("MM_NO", _Entity.MM_NO);
						_DataPermission.TABLE_NAME = "MMRHDTM";
						_DataPermission.AccessCondition(objCondition);
						
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "MMRHDTM"+objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							MMRHDTMEntity tEntity = (MMRHDTMEntity)objEntityContainer[0];
							if (tEntity.Verified)
							{
								_Entity.MM_NO = tEntity.MM_NO;
								_Entity.REFX_NO = tEntity.REFX_NO;
								_Entity.TRANS_CODE = tEntity.TRANS_CODE;
								_Entity.TRANS_DATE = tEntity.TRANS_DATE;
								_Entity.WH_CODE = tEntity.WH_CODE;
							}
							else
							{
							}
						}
						else
						{
						}
					}
					
					ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
					if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
						objRetrieveEntity.Top = 1;
						
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
						_DataPermission.TABLE_NAME = "PARTBLM";
						_DataPermission.AccessCondition(objCondition);
						
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							PARTBLMEntity tEntity = (PARTBLMEntity)objEntityContainer[0];
							if (tEntity.Verified)
							{
								_Entity.ITEM_NO = tEntity.ITEM_NO;
								_Entity.ITEM_NAME01 = tEntity.ITEM_NAME01;
								_Entity.ITEM_NAME02 = tEntity.ITEM_NAME02;
								_Entity.UOM_CODE = tEntity.UOM_CODE;
							}
							else
							{
							}
						}
						else
						{
						}
					}
					
					ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_UDFX4=" + _Entity.TRANS_UDFX4);
					if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(STKRTBMEntity));
						objRetrieveEntity.Top = 1;
						
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
						objCondition.Equals("TRANS_UDFX1", _Entity.TRANS_UDFX1);
						objCondition.Equals("TRANS_UDFX3", _Entity.TRANS_UDFX3);
						objCondition.Equals("TRANS_UDFX4", _Entity.TRANS_UDFX4);
						objCondition.Equals("WH_CODE", _Entity.WH_CODE);
						
						_DataPermission.TABLE_NAME = "STKRTBM";
						_DataPermission.AccessCondition(objCondition);
						
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "STKRTBM"+objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							STKRTBMEntity tEntity = (STKRTBMEntity)objEntityContainer[0];
							if (tEntity.Verified)
							{
								_Entity.ITEM_NO = tEntity.ITEM_NO;
								_Entity.TRANS_UDFX1 = tEntity.TRANS_UDFX1;
								_Entity.TRANS_UDFX3 = tEntity.TRANS_UDFX3;
								_Entity.TRANS_UDFX4 = tEntity.TRANS_UDFX4;
								_Entity.WH_CODE = tEntity.WH_CODE;
								_Entity.STK_QTY = tEntity.STK_QTY;
							}
							else
							{
							}
						}
						else
						{
						}
					}
						
					// Audit and security values returned to the screen come from the stored row,
					// not from the input.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(tmpEntity.ZADD_DATE);
					_Entity.UZADD_USER = tmpEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(tmpEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = tmpEntity.ZCHG_USER;

					_Entity.USECURITY_CODE1 = tmpEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = tmpEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = tmpEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = tmpEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = tmpEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = tmpEntity.ZSECURITY_CODE6;
					
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataNotFd", ""));
			}
			return _Entity;
		}
		#endregion
		#region DeleteProcess
		/// <summary>
		/// Requires the DELETE right; a missing MM_DT returns before any header or row lookup.
		/// </summary>
		public UID08024BE Delete(UID08024BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08024B", ZZLOGON_ID, "DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID08024B", "NotDeleteRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "DELETE";

			if (_Entity.MM_DT == "")
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataMiss", ""));
				return _Entity;
			}
			// The header must exist and not be posted; otherwise this throws instead of adding an
			// error.
			if(_Entity.ATVT_CODE != "ADDNEW") {
				CriteriaRetrieve criMMRHDTM = new CriteriaRetrieve(typeof(MMRHDTMEntity));
				objCondition = criMMRHDTM.NewCondition();
				objCondition.Equals("MM_NO", _Entity.MM_NO);
				EntityObject entMMRHDTM = Trans.RetrieveEntity(criMMRHDTM);
				if(entMMRHDTM != null) {
					MMRHDTMEntity MMRHDTM_Entity = (MMRHDTMEntity)entMMRHDTM;
					if(MMRHDTM_Entity.ODTP_STATUS == "C") {
							throw new LogisticException("MM_NO", "Posted", _Entity.MM_NO);
					}
				} else {
					throw new LogisticException("MM_NO", "DataNotFd", _Entity.MM_NO);
				}
			}
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(MMRDTLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("MM_DT", _Entity.MM_DT);
			// DeleteCondition applies the delete-specific access rules, so a row outside them is
			// reported as DataNotFd.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject delEntity = Trans.RetrieveEntity(objRetrieveEntity);
			if (delEntity != null)
			{
				if (delEntity.Verified)
				{
					Trans.DeleteEntity(delEntity);
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataNotFd",""));
					return _Entity;
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("MM_DT", "DataNotFd",""));
			}
			return _Entity;
		}
		#endregion
		#region UserDefineProcess
		/// <summary>
		/// Posts a header: marks it C and sends every detail line into stock transactions. It
		/// checks the UPDATE right, then throws for an empty MM_NO, a missing header or one already
		/// posted.
		/// </summary>
		public UID08024BE UserDefine(XEventArgs objEventArgs, UID08024BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08024B", ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID08024B", "NotUpdateRight", ""));
				return _Entity;
			}
			if (_Entity.MM_NO == "")
			{
				throw new LogisticException("MM_NO", "DataMiss", "");
			}
			CriteriaRetrieve criEntity = new CriteriaRetrieve(typeof(MMRHDTMEntity));
			criEntity.Top = 1;
			Condition cond = criEntity.NewCondition();
			cond.Equals("MM_NO",_Entity.MM_NO);
			List<EntityObject> entEntity = Trans.RetrieveEntitys(criEntity);
			if (entEntity == null || entEntity.Count == 0)
			{
				throw new LogisticException("MM_NO", "DataNotFd", _Entity.MM_NO);
			}
			else
			{
				MMRHDTMEntity MMRHDTM_Entity = (MMRHDTMEntity)entEntity[0];
				if (MMRHDTM_Entity.ODTP_STATUS == "C") {
					throw new LogisticException("MM_NO", "Posted", _Entity.MM_NO);
				}
				// The header is marked and saved before any detail is processed, and a repeat call
				// on the same MM_NO then throws Posted.
				MMRHDTM_Entity.ODTP_STATUS = "C";
				Trans.SaveChanges(MMRHDTM_Entity);
					
				// Every detail line of the header is read, with no row limit.
				CriteriaRetrieve criMMRDTLM = new CriteriaRetrieve(typeof(MMRDTLMEntity));
				cond = criMMRDTLM.NewCondition();
				cond.Equals("MM_NO",_Entity.MM_NO);
				List<EntityObject> entMMRDTLM = Trans.RetrieveEntitys(criMMRDTLM);
				ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....11");
				for(int i=0;i<entMMRDTLM.Count;i++){
					MMRDTLMEntity MMRDTLM_Entity = (MMRDTLMEntity)entMMRDTLM[i];
						ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....2");
					ZZTrace.Debug(ZFILE_NAME, MMRDTLM_Entity.MM_DT);
					//single table
					CriteriaRetrieve criTRANCDM = new CriteriaRetrieve(typeof(TRANCDMEntity));
					cond = criTRANCDM.NewCondition();
					cond.Equals("TRANS_CODE",MMRHDTM_Entity.TRANS_CODE);
					EntityObject entTRANCDM = Trans.RetrieveEntity(criTRANCDM);
					TRANCDMEntity TRANCDM_Entity;
					if (entTRANCDM != null) {
						TRANCDM_Entity = (TRANCDMEntity)entTRANCDM;
					} else {
						throw new LogisticException("TRANS_CODE", "DataNotFd", MMRHDTM_Entity.TRANS_CODE);
					}

					// Each line gets its own ZZTRANTBM: the header supplies transaction code, date
					// and warehouse, while the detail supplies quantities, currency, rate, price,
					// reference, UDFX1 to UDFX6 and item. BAT_DT and BAT_NO record which line it
					// came from.
					ZZTRANTBM objTRANTBM = new ZZTRANTBM();
					objTRANTBM.TRANS_CODE = MMRHDTM_Entity.TRANS_CODE;
					objTRANTBM.TRANS_DATE = MMRHDTM_Entity.TRANS_DATE;
					objTRANTBM.WH_CODE 	  = MMRHDTM_Entity.WH_CODE;
					objTRANTBM.ZZLOGON_ID = ZZLOGON_ID;
					objTRANTBM.ZZLiveBlock 	= 	ZZLiveBlock;
					objTRANTBM.UID_CODE 	= 	ZFILE_NAME;
					objTRANTBM.TRANS_TP_CODE 	= 	"MM";
					objTRANTBM.Trans = Trans;
					objTRANTBM.BAT_DT = MMRDTLM_Entity.MM_DT;
					objTRANTBM.BAT_NO = MMRDTLM_Entity.MM_NO;
					objTRANTBM.TRANS_QTY = MMRDTLM_Entity.TRANS_QTY;
					objTRANTBM.TRANS_QTY2 = MMRDTLM_Entity.TRANS_QTY2;
					objTRANTBM.CCY_CODE = MMRDTLM_Entity.CCY_CODE;
					objTRANTBM.XCHG_RATE = MMRDTLM_Entity.XCHG_RATE;
					objTRANTBM.UNIT_PRICE = MMRDTLM_Entity.UNIT_PRICE;
					objTRANTBM.REFX_NO = MMRDTLM_Entity.REFX_NO;
					objTRANTBM.TRANS_UDFX1 = MMRDTLM_Entity.TRANS_UDFX1;
					objTRANTBM.TRANS_UDFX2 = MMRDTLM_Entity.TRANS_UDFX2;
					objTRANTBM.TRANS_UDFX3 = MMRDTLM_Entity.TRANS_UDFX3;
					objTRANTBM.TRANS_UDFX4 = MMRDTLM_Entity.TRANS_UDFX4;
					objTRANTBM.TRANS_UDFX5 = MMRDTLM_Entity.TRANS_UDFX5;
					objTRANTBM.TRANS_UDFX6 = MMRDTLM_Entity.TRANS_UDFX6;
					objTRANTBM.ITEM_NO = MMRDTLM_Entity.ITEM_NO;
				ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....A");
					// SIGN_CODE D sends the line through IncreaseTransaction; any other value,
					// including empty, sends it through DecreaseTransaction. A line with TRANS_QTY
					// 10 under a D code therefore increases, and under any other code decreases.
					if (TRANCDM_Entity.SIGN_CODE == "D") {
						objTRANTBM.IncreaseTransaction();
					} else {
						objTRANTBM.DecreaseTransaction();
					}
				ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....B");
				ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....B");
			}
			ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....");
			}
		
			// The entity comes back unchanged; success is signalled only by the absence of a
			// thrown exception or rights error.
			return _Entity;
		}
		#endregion
	}
}
