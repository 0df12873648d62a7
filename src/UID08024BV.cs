/*
 * Builds and renders one server-side web screen for detail rows keyed by MM_NO: an entry form, a
 * paged list of matching rows, toolbars and a quick-search lookup. OnInit must run first. It reads
 * request status and the live session block, creates the shared StreamContext, and lays out the
 * fixed fields. It then adds one extra field per row returned by ZZCDF and attaches audit captions
 * when the logon has the SECURITY_CODE right. setValue and getValue copy values between the form
 * controls and the UID08024BE entity. Render restricts the list to the MM_NO held under panel key
 * ("UID08024A","XMM_NO"), adds any lookup filter, builds the toolbar and writes the window out.
 */
using System;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Resources;
using System.Security;
using Microsoft.Win32;
using Dot.StreamObject;
using Dot.StreamObject.SysEnv;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Data;
using Ixlelin.Entity;
using Ixlelin.UserDefine;


namespace Ixlelin.UserPanel
{
	public class UID08024BV{

		#region Data Instance
		/// <summary>
		/// Tag passed as the source name to every ZZTrace call in this class.
		/// </summary>
		private const String ZFILE_NAME = "UID08024BV";
		/// <summary>
		/// Handed to the list panel as ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const String IXLELIN_EDITION = "MIN"; 
		/// <summary>
		/// OnInit replaces this with the panel set that dbTab creates, and ZZPanels can replace it
		/// too. getValue and Render write keyed values into whichever set is current, and Render
		/// reads the header number from it.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Given Trans in OnInit. Its AccessRight answer decides whether the security and audit
		/// captions are attached to the form.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Holds request status values by string key. OnInit calls its OnInit and reads the event
		/// and view codes from it. setValue checks its IsPostBack entry. Render writes the view
		/// codes back and hands the whole object to the window as WindowsStatus.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// Holds the quick-search text typed by the user. It is exposed as ZZLookup and is only
		/// applied in Render when both it and _WebOption have text.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		/// <summary>
		/// Holds the chosen search column. Its entries are "table.column" names, plus
		/// "ZZLOOKUP_ANY_COLUMN" when that setting is on. It is exposed as ZZWebOption.
		/// </summary>
		private WebOption _WebOption = new WebOption();
		private Ixlelin.Framework.UI.Window oWindow = new Ixlelin.Framework.UI.Window();
		private WebBTNS objWebBTNS = new WebBTNS();
		/// <summary>
		/// Stays null until OnInit creates it. All form fields, custom fields and dependencies are
		/// added to it before it is handed to the window.
		/// </summary>
		private XForm oXForm; 
		/// <summary>
		/// Created from DbName in OnInit and shared with the converter, permission checker, dbTab,
		/// lookup, toolbars and list panel. Render uses it, so it must not run before OnInit.
		/// </summary>
		private StreamContext Trans;
		/// <summary>
		/// The paged list of rows. It is configured in OnInit; Render sets its filters and calls
		/// Process.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		#region Caption Instance
		 /// <summary>
		 /// These captions reach the form only when the logon holds the SECURITY_CODE right.
		 /// getValue still fills their text either way.
		 /// </summary>
		 private WebCaption objMMRDTLM_USECURITY_CODE1  = new WebCaption();
		 private WebCaption objMMRDTLM_USECURITY_CODE2  = new WebCaption();
		 private WebCaption objMMRDTLM_USECURITY_CODE3  = new WebCaption();
		 private WebCaption objMMRDTLM_USECURITY_CODE4  = new WebCaption();
		 private WebCaption objMMRDTLM_USECURITY_CODE5  = new WebCaption();
		 private WebCaption objMMRDTLM_USECURITY_CODE6  = new WebCaption();
		 private WebCaption objMMRDTLM_UZADD_DATE    = new WebCaption();
		 private WebCaption objMMRDTLM_UZADD_USER    = new WebCaption();
		 private WebCaption objMMRDTLM_UZCHG_DATE    = new WebCaption();
		 private WebCaption objMMRDTLM_UZCHG_USER    = new WebCaption();
		 private WebCaption objMMRDTLM_USECURITY_RIGHT = new WebCaption();
		 private WebCaption objMMRDTLM_USTAGE_CODE = new WebCaption();
		
		 /// <summary>
		 /// Hidden field named Txt_DATA_VFS_UXDIR_CODE. It is always added to the form with a
		 /// status of HIDDEN.
		 /// </summary>
		 private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		 /// <summary>
		 /// Always attached with the fixed text "UID08024B", whatever the permission result.
		 /// </summary>
		 private WebCaption objMMRDTLM_XUID_CODE   = new WebCaption();
		#endregion
		#region Component Collection
		/// <summary>
		/// Receives one component per custom-field row from ZZCDF, in the order the rows are
		/// returned, next to the same component added to the form.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent>();
		#endregion
		#region Variable Instance
		/// <summary>
		/// Public so callers can add errors before Render, which passes this list to the window.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		private String _ATVT_CODE = ""; 
		/// <summary>
		/// Key for captions, panels, dbTab, options, dependencies and custom fields. OnInit sets it
		/// again to the same value.
		/// </summary>
		private String UID_CODE  = "UID08024B";
		private String _DbName = "";
		/// <summary>
		/// Exposed through DATA_STATUS_CODE. Render takes the toolbar data status from the entity,
		/// not from this field.
		/// </summary>
		private String _DATA_STATUS_CODE = "NONE";
		private String _LOGON_LANG  = "";
		private String _ZZLiveBlock    = "";
		private String _ZZEventOpts = "";
		private String _ZZVIEW_STATUS_CODE = "";
		private String _ZZVIEW_STAGEU_CODE = "";
		private String _ZZEventStatus	 = "";
		private String _ZZEventStage   = "";
		private String _ZZEventArgs    = "";
		private String _ZZLOGON_ID   = "";
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// The record exchanged by setValue and getValue. Render also reads its DATA_STATUS_CODE
		/// and PK_DATA. The Entity property can swap it.
		/// </summary>
		private UID08024BE _UID08024BEntity = new UID08024BE();
		/// <summary>
		/// Each field pairs with an entity member in setValue and getValue. The Brw fields are
		/// popup browsers that OnInit attaches to their text boxes.
		/// </summary>
		private WebTextBox       objMMRDTLM_MM_NO = new WebTextBox();
		private WebBrowser  objMMRDTLM_MM_NOBrw = new WebBrowser();
		private WebTextBox       objMMRDTLM_MM_DT = new WebTextBox();
		private WebDigitBox    objMMRDTLM_SERIAL_NO = new WebDigitBox();
		private WebTextBox       objVARIABLE_TRANS_CODE = new WebTextBox();
		private WebTextBox       objVARIABLE_WH_CODE = new WebTextBox();
		private WebDateBox    objVARIABLE_TRANS_DATE = new WebDateBox();
		private WebTextBox       objMMRDTLM_ITEM_NO = new WebTextBox();
		private WebBrowser  objMMRDTLM_ITEM_NOBrw = new WebBrowser();
		private WebTextBox       objVARIABLE_ITEM_NAME01 = new WebTextBox();
		private WebTextBox       objMMRDTLM_UOM_CODE = new WebTextBox();
		private WebBrowser  objMMRDTLM_UOM_CODEBrw = new WebBrowser();
		private WebTextBox       objVARIABLE_ITEM_NAME02 = new WebTextBox();
		private WebTextBox       objMMRDTLM_TRANS_UDFX1 = new WebTextBox();
		private WebBrowser  objMMRDTLM_TRANS_UDFX1Brw = new WebBrowser();
		private WebTextBox       objMMRDTLM_TRANS_UDFX3 = new WebTextBox();
		private WebBrowser  objMMRDTLM_TRANS_UDFX3Brw = new WebBrowser();
		private WebTextBox       objMMRDTLM_TRANS_UDFX4 = new WebTextBox();
		private WebBrowser  objMMRDTLM_TRANS_UDFX4Brw = new WebBrowser();
		private WebFloatBox    objMMRDTLM_TRANS_QTY = new WebFloatBox();
		private WebFloatBox    objMMRDTLM_UNIT_PRICE = new WebFloatBox();
		private WebFloatBox    objVARIABLE_STK_QTY = new WebFloatBox();
		private WebTextBox       objMMRDTLM_REFX_NO = new WebTextBox();
		private WebMemoBox    objMMRDTLM_TRANS_RMK = new WebMemoBox();
		#endregion

		#endregion
		public UID08024BV(){

		}
		#region SetValue
		/// <summary>
		/// Copies each control's text into the entity through XConvert: strings via ToString,
		/// SERIAL_NO via ToInt, TRANS_DATE via ToDateTime, and the three quantities and price via
		/// ToDecimal. It never reads the security or audit captions back.
		/// </summary>
		public void setValue(){
			_UID08024BEntity.MM_NO = _Convert.ToString(objMMRDTLM_MM_NO.Text);
			_UID08024BEntity.MM_DT = _Convert.ToString(objMMRDTLM_MM_DT.Text);
			// On a first request, when IsPostBack is empty, a non-empty lnk_MMRDTLM_MM_DT request
			// value replaces the date from the hidden text box. For example, a link carrying that
			// value on first load sets MM_DT to it. On postback the text box value stands.
			if(_STATUS_DATA["IsPostBack"]==""){
                if(ZZGeneral.XRequest("lnk_MMRDTLM_MM_DT")!=""){
                   _UID08024BEntity.MM_DT = ZZGeneral.XRequest("lnk_MMRDTLM_MM_DT");
                }
			}                
			_UID08024BEntity.SERIAL_NO = _Convert.ToInt(objMMRDTLM_SERIAL_NO.Text);
			_UID08024BEntity.TRANS_CODE = _Convert.ToString(objVARIABLE_TRANS_CODE.Text);
			_UID08024BEntity.WH_CODE = _Convert.ToString(objVARIABLE_WH_CODE.Text);
			_UID08024BEntity.TRANS_DATE = _Convert.ToDateTime(objVARIABLE_TRANS_DATE.Text);
			_UID08024BEntity.ITEM_NO = _Convert.ToString(objMMRDTLM_ITEM_NO.Text);
			_UID08024BEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
			_UID08024BEntity.UOM_CODE = _Convert.ToString(objMMRDTLM_UOM_CODE.Text);
			_UID08024BEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
			_UID08024BEntity.TRANS_UDFX1 = _Convert.ToString(objMMRDTLM_TRANS_UDFX1.Text);
			_UID08024BEntity.TRANS_UDFX3 = _Convert.ToString(objMMRDTLM_TRANS_UDFX3.Text);
			_UID08024BEntity.TRANS_UDFX4 = _Convert.ToString(objMMRDTLM_TRANS_UDFX4.Text);
			_UID08024BEntity.TRANS_QTY = _Convert.ToDecimal(objMMRDTLM_TRANS_QTY.Text);
			_UID08024BEntity.UNIT_PRICE = _Convert.ToDecimal(objMMRDTLM_UNIT_PRICE.Text);
			_UID08024BEntity.STK_QTY = _Convert.ToDecimal(objVARIABLE_STK_QTY.Text);
			_UID08024BEntity.REFX_NO = _Convert.ToString(objMMRDTLM_REFX_NO.Text);
			_UID08024BEntity.TRANS_RMK = _Convert.ToString(objMMRDTLM_TRANS_RMK.Text);
		}
		/// <summary>
		/// Reverse of setValue: writes every entity member back into its control as text. It also
		/// fills the security and audit captions straight from the entity, converting only
		/// USECURITY_RIGHT with ToString.
		/// </summary>
		public void getValue() {

			// Publishes the date under panel key ("UID08024B","XMM_DT") in the shared panel set,
			// before the controls are filled.
			objWebPanels["UID08024B","XMM_DT"] = _Convert.ToString(_UID08024BEntity.MM_DT);
			objMMRDTLM_MM_NO.Text = _Convert.ToString(_UID08024BEntity.MM_NO);
			objMMRDTLM_MM_DT.Text = _Convert.ToString(_UID08024BEntity.MM_DT);
			objMMRDTLM_SERIAL_NO.Text = _Convert.ToString(_UID08024BEntity.SERIAL_NO);
			objVARIABLE_TRANS_CODE.Text = _Convert.ToString(_UID08024BEntity.TRANS_CODE);
			objVARIABLE_WH_CODE.Text = _Convert.ToString(_UID08024BEntity.WH_CODE);
			objVARIABLE_TRANS_DATE.Text = _Convert.ToString(_UID08024BEntity.TRANS_DATE);
			objMMRDTLM_ITEM_NO.Text = _Convert.ToString(_UID08024BEntity.ITEM_NO);
			objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID08024BEntity.ITEM_NAME01);
			objMMRDTLM_UOM_CODE.Text = _Convert.ToString(_UID08024BEntity.UOM_CODE);
			objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID08024BEntity.ITEM_NAME02);
			objMMRDTLM_TRANS_UDFX1.Text = _Convert.ToString(_UID08024BEntity.TRANS_UDFX1);
			objMMRDTLM_TRANS_UDFX3.Text = _Convert.ToString(_UID08024BEntity.TRANS_UDFX3);
			objMMRDTLM_TRANS_UDFX4.Text = _Convert.ToString(_UID08024BEntity.TRANS_UDFX4);
			objMMRDTLM_TRANS_QTY.Text = _Convert.ToString(_UID08024BEntity.TRANS_QTY);
			objMMRDTLM_UNIT_PRICE.Text = _Convert.ToString(_UID08024BEntity.UNIT_PRICE);
			objVARIABLE_STK_QTY.Text = _Convert.ToString(_UID08024BEntity.STK_QTY);
			objMMRDTLM_REFX_NO.Text = _Convert.ToString(_UID08024BEntity.REFX_NO);
			objMMRDTLM_TRANS_RMK.Text = _Convert.ToString(_UID08024BEntity.TRANS_RMK);
			objMMRDTLM_USECURITY_CODE1.Text = _UID08024BEntity.USECURITY_CODE1;
			objMMRDTLM_USECURITY_CODE2.Text = _UID08024BEntity.USECURITY_CODE2;
			objMMRDTLM_USECURITY_CODE3.Text = _UID08024BEntity.USECURITY_CODE3;
			objMMRDTLM_USECURITY_CODE4.Text = _UID08024BEntity.USECURITY_CODE4;
			objMMRDTLM_USECURITY_CODE5.Text = _UID08024BEntity.USECURITY_CODE5;
			objMMRDTLM_USECURITY_CODE6.Text = _UID08024BEntity.USECURITY_CODE6;
			objMMRDTLM_USECURITY_RIGHT.Text = _UID08024BEntity.USECURITY_RIGHT.ToString();
			objMMRDTLM_UZADD_DATE.Text = _UID08024BEntity.UZADD_DATE;
			objMMRDTLM_UZADD_USER.Text = _UID08024BEntity.UZADD_USER;
			objMMRDTLM_UZCHG_DATE.Text = _UID08024BEntity.UZCHG_DATE;
			objMMRDTLM_UZCHG_USER.Text = _UID08024BEntity.UZCHG_USER;
		}
		#endregion

		/// <summary>
		/// Order matters here. The steps are: database name and status first, then Trans, then the
		/// session lookups, panels, window, search options and lookup. After that come the fixed
		/// fields, custom fields, permission-gated captions and dependencies, then the list panel,
		/// and finally the window's own OnInit.
		/// </summary>
		public void OnInit(HttpContext objHttpContext )
		{
			UID_CODE = "UID08024B";
			// Set before anything else because StreamContext, live management, captions, lookup,
			// form and list panel all take this name. Any value set through DbName beforehand is
			// overwritten here.
			DbName = ZZGeneral.DbName();
			// Must run before any status read below, since every following ZZ value comes from
			// this object.
			_STATUS_DATA.OnInit(objHttpContext);
			// Records the screen code and query code in status. The query code matches the
			// USQL_CODE given to the list panel later.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID08024B";
			ZZEventOpts		= _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock 		= _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG 		= _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus 	= _STATUS_DATA["ZZEventStatus"];
			ZZEventStage  	= _STATUS_DATA["ZZEventStage"];
			ZZEventArgs  	= _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE        = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE        = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// Trans can only be built once DbName is known. Everything created after this line
			// that takes Trans shares this one instance.
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME,"...123456...---" + ZZLiveBlock);
			// The logon id comes from the live block named by ZZLiveBlock in status. Language
			// falls back to that block only when status gave an empty LOGON_LANG.
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "") LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			// The converter receives the live block and Trans before setValue or getValue can use
			// it.
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			// dbTab builds the panels for this screen code. They replace objWebPanels and are
			// handed to the window, so later panel reads and writes go to this set.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			// Settings reader used below for the ZZLOOKUP_ANY_COLUMN choice.
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			_Captions.LoadCaption();
			// The column chooser for quick search starts in VIEW status.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			// When ZZLOOKUP_ANY_COLUMN is on (the call passes "YES" as its second argument), an
			// "any column" entry is added first. The chooser is then marked HIDDEN, so searches
			// fall to the any-column branch in Render.
			bool isAny = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (isAny)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";

			}
			// Each entry's value is a "table.column" name that Render passes to AddXWhereClause as
			// the column. These nine match the nine names Render lists for any-column search.
			_WebOption.Add("MMRDTLM.MM_NO", _Captions.Caption(UID_CODE, "lbl_MM_NO"));
			_WebOption.Add("MMRDTLM.MM_DT", _Captions.Caption(UID_CODE, "lbl_MM_DT"));
			_WebOption.Add("MMRDTLM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
			_WebOption.Add("MMRDTLM.UOM_CODE", _Captions.Caption(UID_CODE, "lbl_UOM_CODE"));
			_WebOption.Add("MMRDTLM.TRANS_UDFX1", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1"));
			_WebOption.Add("MMRDTLM.TRANS_UDFX3", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3"));
			_WebOption.Add("MMRDTLM.TRANS_UDFX4", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4"));
			_WebOption.Add("MMRDTLM.REFX_NO", _Captions.Caption(UID_CODE, "lbl_REFX_NO"));
			_WebOption.Add("MMRDTLM.TRANS_RMK", _Captions.Caption(UID_CODE, "lbl_TRANS_RMK"));
			// The lookup runs against query code QDD08024B and carries the option list; the window
			// receives it.
			_WebLookup.UGET_CODE = "QDD08024B";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);
			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			// Processed only after every field is on the form (see the Process call near the end
			// of this method).
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
			// Processed after the fixed fields, so custom fields are added to the form after them.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;

			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			// Each field sets the same properties. Name is the HTML id that the RefreshData calls
			// repeat, Length is the maximum characters, and Index is 102000 to 125000 in steps
			// that follow screen order. NEW_LINE starts a row, so the rows read: MM_NO; MM_DT
			// (hidden) with SERIAL_NO; TRANS_CODE, WH_CODE, TRANS_DATE; ITEM_NO with ITEM_NAME01;
			// UOM_CODE with ITEM_NAME02; UDFX1, UDFX3, UDFX4; TRANS_QTY, UNIT_PRICE, STK_QTY;
			// REFX_NO; TRANS_RMK.
			objMMRDTLM_MM_NO.Name			= "Txt_MMRDTLM_MM_NO";
			objMMRDTLM_MM_NO.OnBlurEvents		= "";
			objMMRDTLM_MM_NO.Length 		= 12;
			objMMRDTLM_MM_NO.Height 		= 0;
			objMMRDTLM_MM_NO.Decimal_Point	= 0;
			objMMRDTLM_MM_NO.STATUS_CODE		= "";
			// Compulsory is true only for MM_NO, ITEM_NO, TRANS_QTY, UNIT_PRICE and REFX_NO among
			// the fixed fields.
			objMMRDTLM_MM_NO.Compulsory 	= true;
			objMMRDTLM_MM_NO.Caption   	    = _Captions.Caption(UID_CODE,"lbl_MM_NO"); 
			objMMRDTLM_MM_NO.COLSPAN		= 1;
			objMMRDTLM_MM_NO.ROWSPAN		= 1;
			objMMRDTLM_MM_NO.Index			= 102000;
			objMMRDTLM_MM_NO.NEW_LINE	   = true;
			objMMRDTLM_MM_NO.NEW_CELL		= true;
			objMMRDTLM_MM_NO.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_MM_NO);
			// The browser supplies the popup source (UGET_CODE) and the column it returns
			// (ACTIVE_FIELD). The field's own UGET_CODE repeats the browser's code, and its blur
			// script passes that code, a mode and the field id to RefreshData.
			objMMRDTLM_MM_NO.Browser = objMMRDTLM_MM_NOBrw;
			objMMRDTLM_MM_NOBrw.UGET_CODE		= "UGET0177A";
			objMMRDTLM_MM_NOBrw.Data_Viewer	= "";
			objMMRDTLM_MM_NOBrw.ACTIVE_FIELD	= "MMRHDTM.MM_NO";
							    objMMRDTLM_MM_NO.OnBlurEvents	= "RefreshData('UGET0177A','XREF','Txt_MMRDTLM_MM_NO');";
			objMMRDTLM_MM_NO.OnBlurEvents	= "RefreshData('UGET0177A','VIEW','Txt_MMRDTLM_MM_NO');";
			objMMRDTLM_MM_NO.UGET_CODE	= "UGET0177A";
			objMMRDTLM_MM_DT.Name			= "Txt_MMRDTLM_MM_DT";
			objMMRDTLM_MM_DT.OnBlurEvents		= "";
			objMMRDTLM_MM_DT.Length 		= 16;
			objMMRDTLM_MM_DT.Height 		= 0;
			objMMRDTLM_MM_DT.Decimal_Point	= 0;
			// Hidden on the form, but setValue still reads it and may replace it from the request
			// link.
			objMMRDTLM_MM_DT.STATUS_CODE		= "HIDDEN";
			objMMRDTLM_MM_DT.Compulsory 	= false;
			objMMRDTLM_MM_DT.Caption   	    = _Captions.Caption(UID_CODE,"lbl_MM_DT"); 
			objMMRDTLM_MM_DT.COLSPAN		= 1;
			objMMRDTLM_MM_DT.ROWSPAN		= 1;
			objMMRDTLM_MM_DT.Index			= 103000;
			objMMRDTLM_MM_DT.NEW_LINE	   = true;
			objMMRDTLM_MM_DT.NEW_CELL		= true;
			objMMRDTLM_MM_DT.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_MM_DT);
			// Digit box limited to 5 characters. setValue turns its text into an integer.
			objMMRDTLM_SERIAL_NO.Name			= "Txt_MMRDTLM_SERIAL_NO";
			objMMRDTLM_SERIAL_NO.OnBlurEvents		= "";
			objMMRDTLM_SERIAL_NO.Length 		= 5;
			objMMRDTLM_SERIAL_NO.Height 		= 0;
			objMMRDTLM_SERIAL_NO.Decimal_Point	= 0;
			objMMRDTLM_SERIAL_NO.STATUS_CODE		= "";
			objMMRDTLM_SERIAL_NO.Compulsory 	= false;
			objMMRDTLM_SERIAL_NO.Caption   	    = _Captions.Caption(UID_CODE,"lbl_SERIAL_NO"); 
			objMMRDTLM_SERIAL_NO.COLSPAN		= 1;
			objMMRDTLM_SERIAL_NO.ROWSPAN		= 1;
			objMMRDTLM_SERIAL_NO.Index			= 104000;
			objMMRDTLM_SERIAL_NO.NEW_LINE	   = false;
			objMMRDTLM_SERIAL_NO.NEW_CELL		= true;
			objMMRDTLM_SERIAL_NO.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_SERIAL_NO);
			objVARIABLE_TRANS_CODE.Name			= "Txt_VARIABLE_TRANS_CODE";
			objVARIABLE_TRANS_CODE.OnBlurEvents		= "";
			objVARIABLE_TRANS_CODE.Length 		= 8;
			objVARIABLE_TRANS_CODE.Height 		= 0;
			objVARIABLE_TRANS_CODE.Decimal_Point	= 0;
			objVARIABLE_TRANS_CODE.STATUS_CODE		= "";
			objVARIABLE_TRANS_CODE.Compulsory 	= false;
			objVARIABLE_TRANS_CODE.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_CODE"); 
			objVARIABLE_TRANS_CODE.COLSPAN		= 1;
			objVARIABLE_TRANS_CODE.ROWSPAN		= 1;
			objVARIABLE_TRANS_CODE.Index			= 105000;
			objVARIABLE_TRANS_CODE.NEW_LINE	   = true;
			objVARIABLE_TRANS_CODE.NEW_CELL		= true;
			objVARIABLE_TRANS_CODE.LINE_REVEAL	= false;
			oXForm.AddObject(objVARIABLE_TRANS_CODE);
			objVARIABLE_WH_CODE.Name			= "Txt_VARIABLE_WH_CODE";
			objVARIABLE_WH_CODE.OnBlurEvents		= "";
			objVARIABLE_WH_CODE.Length 		= 8;
			objVARIABLE_WH_CODE.Height 		= 0;
			objVARIABLE_WH_CODE.Decimal_Point	= 0;
			objVARIABLE_WH_CODE.STATUS_CODE		= "";
			objVARIABLE_WH_CODE.Compulsory 	= false;
			objVARIABLE_WH_CODE.Caption   	    = _Captions.Caption(UID_CODE,"lbl_WH_CODE"); 
			objVARIABLE_WH_CODE.COLSPAN		= 1;
			objVARIABLE_WH_CODE.ROWSPAN		= 1;
			objVARIABLE_WH_CODE.Index			= 107000;
			objVARIABLE_WH_CODE.NEW_LINE	   = false;
			objVARIABLE_WH_CODE.NEW_CELL		= true;
			objVARIABLE_WH_CODE.LINE_REVEAL	= false;
			oXForm.AddObject(objVARIABLE_WH_CODE);
			objVARIABLE_TRANS_DATE.Name			= "Txt_VARIABLE_TRANS_DATE";
			objVARIABLE_TRANS_DATE.OnBlurEvents		= "";
			objVARIABLE_TRANS_DATE.Length 		= 10;
			objVARIABLE_TRANS_DATE.Height 		= 0;
			objVARIABLE_TRANS_DATE.Decimal_Point	= 0;
			objVARIABLE_TRANS_DATE.STATUS_CODE		= "";
			objVARIABLE_TRANS_DATE.Compulsory 	= false;
			objVARIABLE_TRANS_DATE.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_DATE"); 
			objVARIABLE_TRANS_DATE.COLSPAN		= 1;
			objVARIABLE_TRANS_DATE.ROWSPAN		= 1;
			objVARIABLE_TRANS_DATE.Index			= 109000;
			objVARIABLE_TRANS_DATE.NEW_LINE	   = false;
			objVARIABLE_TRANS_DATE.NEW_CELL		= true;
			objVARIABLE_TRANS_DATE.LINE_REVEAL	= false;
			// The title caption is fetched without the screen code, unlike every other caption in
			// this method.
			objVARIABLE_TRANS_DATE.Title	   	= _Captions.Caption( "lbl_Date_Column_Title"); 
			oXForm.AddObject(objVARIABLE_TRANS_DATE);
			objMMRDTLM_ITEM_NO.Name			= "Txt_MMRDTLM_ITEM_NO";
			objMMRDTLM_ITEM_NO.OnBlurEvents		= "";
			objMMRDTLM_ITEM_NO.Length 		= 18;
			objMMRDTLM_ITEM_NO.Height 		= 0;
			objMMRDTLM_ITEM_NO.Decimal_Point	= 0;
			// ITEM_NO, the three UDFX fields, the quantity, price, reference and remark carry
			// "ADDNEW,UPDATE" as STATUS_CODE. The other visible fields carry an empty status.
			objMMRDTLM_ITEM_NO.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_ITEM_NO.Compulsory 	= true;
			objMMRDTLM_ITEM_NO.Caption   	    = _Captions.Caption(UID_CODE,"lbl_ITEM_NO"); 
			objMMRDTLM_ITEM_NO.COLSPAN		= 1;
			objMMRDTLM_ITEM_NO.ROWSPAN		= 1;
			objMMRDTLM_ITEM_NO.Index			= 111000;
			objMMRDTLM_ITEM_NO.NEW_LINE	   = true;
			objMMRDTLM_ITEM_NO.NEW_CELL		= true;
			objMMRDTLM_ITEM_NO.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_ITEM_NO);
			objMMRDTLM_ITEM_NO.Browser = objMMRDTLM_ITEM_NOBrw;
			objMMRDTLM_ITEM_NOBrw.UGET_CODE		= "BXD20089A";
			objMMRDTLM_ITEM_NOBrw.Data_Viewer	= "";
			objMMRDTLM_ITEM_NOBrw.ACTIVE_FIELD	= "PARTBLM.ITEM_NO";
							    objMMRDTLM_ITEM_NO.OnBlurEvents	= "RefreshData('BXD20089A','XREF','Txt_MMRDTLM_ITEM_NO');";
			objMMRDTLM_ITEM_NO.OnBlurEvents	= "RefreshData('BXD20089A','VIEW','Txt_MMRDTLM_ITEM_NO');";
			objMMRDTLM_ITEM_NO.UGET_CODE	= "BXD20089A";
			objVARIABLE_ITEM_NAME01.Name			= "Txt_VARIABLE_ITEM_NAME01";
			objVARIABLE_ITEM_NAME01.OnBlurEvents		= "";
			objVARIABLE_ITEM_NAME01.Length 		= 40;
			objVARIABLE_ITEM_NAME01.Height 		= 0;
			objVARIABLE_ITEM_NAME01.Decimal_Point	= 0;
			objVARIABLE_ITEM_NAME01.STATUS_CODE		= "";
			objVARIABLE_ITEM_NAME01.Compulsory 	= false;
			objVARIABLE_ITEM_NAME01.Caption   	    = _Captions.Caption(UID_CODE,"lbl_ITEM_NAME01"); 
			// COLSPAN 4 is given only to the two item names and the remark; every other fixed
			// field spans one cell.
			objVARIABLE_ITEM_NAME01.COLSPAN		= 4;
			objVARIABLE_ITEM_NAME01.ROWSPAN		= 1;
			objVARIABLE_ITEM_NAME01.Index			= 112000;
			objVARIABLE_ITEM_NAME01.NEW_LINE	   = false;
			objVARIABLE_ITEM_NAME01.NEW_CELL		= true;
			objVARIABLE_ITEM_NAME01.LINE_REVEAL	= false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME01);
			objMMRDTLM_UOM_CODE.Name			= "Txt_MMRDTLM_UOM_CODE";
			objMMRDTLM_UOM_CODE.OnBlurEvents		= "";
			objMMRDTLM_UOM_CODE.Length 		= 6;
			objMMRDTLM_UOM_CODE.Height 		= 0;
			objMMRDTLM_UOM_CODE.Decimal_Point	= 0;
			objMMRDTLM_UOM_CODE.STATUS_CODE		= "";
			objMMRDTLM_UOM_CODE.Compulsory 	= false;
			objMMRDTLM_UOM_CODE.Caption   	    = _Captions.Caption(UID_CODE,"lbl_UOM_CODE"); 
			objMMRDTLM_UOM_CODE.COLSPAN		= 1;
			objMMRDTLM_UOM_CODE.ROWSPAN		= 1;
			objMMRDTLM_UOM_CODE.Index			= 113000;
			objMMRDTLM_UOM_CODE.NEW_LINE	   = true;
			objMMRDTLM_UOM_CODE.NEW_CELL		= true;
			objMMRDTLM_UOM_CODE.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_UOM_CODE);
			objMMRDTLM_UOM_CODE.Browser = objMMRDTLM_UOM_CODEBrw;
			// The UOM field's browser and blur script both use the code UOM_CODE in XREF mode.
			objMMRDTLM_UOM_CODEBrw.UGET_CODE		= "UOM_CODE";
			objMMRDTLM_UOM_CODEBrw.Data_Viewer	= "";
			objMMRDTLM_UOM_CODEBrw.ACTIVE_FIELD	= "UOMTBLM.UOM_CODE";
							    objMMRDTLM_UOM_CODE.OnBlurEvents	= "RefreshData('UOM_CODE','XREF','Txt_MMRDTLM_UOM_CODE');";
			objMMRDTLM_UOM_CODE.UGET_CODE	= "UOM_CODE";
			objVARIABLE_ITEM_NAME02.Name			= "Txt_VARIABLE_ITEM_NAME02";
			objVARIABLE_ITEM_NAME02.OnBlurEvents		= "";
			objVARIABLE_ITEM_NAME02.Length 		= 40;
			objVARIABLE_ITEM_NAME02.Height 		= 0;
			objVARIABLE_ITEM_NAME02.Decimal_Point	= 0;
			objVARIABLE_ITEM_NAME02.STATUS_CODE		= "";
			objVARIABLE_ITEM_NAME02.Compulsory 	= false;
			objVARIABLE_ITEM_NAME02.Caption   	    = _Captions.Caption(UID_CODE,"lbl_ITEM_NAME02"); 
			objVARIABLE_ITEM_NAME02.COLSPAN		= 4;
			objVARIABLE_ITEM_NAME02.ROWSPAN		= 1;
			objVARIABLE_ITEM_NAME02.Index			= 114000;
			objVARIABLE_ITEM_NAME02.NEW_LINE	   = false;
			objVARIABLE_ITEM_NAME02.NEW_CELL		= true;
			objVARIABLE_ITEM_NAME02.LINE_REVEAL	= false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME02);
			objMMRDTLM_TRANS_UDFX1.Name			= "Txt_MMRDTLM_TRANS_UDFX1";
			objMMRDTLM_TRANS_UDFX1.OnBlurEvents		= "";
			objMMRDTLM_TRANS_UDFX1.Length 		= 12;
			objMMRDTLM_TRANS_UDFX1.Height 		= 0;
			objMMRDTLM_TRANS_UDFX1.Decimal_Point	= 0;
			objMMRDTLM_TRANS_UDFX1.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_TRANS_UDFX1.Compulsory 	= false;
			objMMRDTLM_TRANS_UDFX1.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_UDFX1"); 
			objMMRDTLM_TRANS_UDFX1.COLSPAN		= 1;
			objMMRDTLM_TRANS_UDFX1.ROWSPAN		= 1;
			objMMRDTLM_TRANS_UDFX1.Index			= 116000;
			objMMRDTLM_TRANS_UDFX1.NEW_LINE	   = true;
			objMMRDTLM_TRANS_UDFX1.NEW_CELL		= true;
			objMMRDTLM_TRANS_UDFX1.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_TRANS_UDFX1);
			objMMRDTLM_TRANS_UDFX1.Browser = objMMRDTLM_TRANS_UDFX1Brw;
			// UDFX1, UDFX3 and UDFX4 each get their own browser. Their ACTIVE_FIELD names the
			// column each popup returns.
			objMMRDTLM_TRANS_UDFX1Brw.UGET_CODE		= "BXD20111A";
			objMMRDTLM_TRANS_UDFX1Brw.Data_Viewer	= "";
			objMMRDTLM_TRANS_UDFX1Brw.ACTIVE_FIELD	= "WHLOCTM.LOC_CODE";
							    objMMRDTLM_TRANS_UDFX1.OnBlurEvents	= "RefreshData('BXD20111A','XREF','Txt_MMRDTLM_TRANS_UDFX1');";
			objMMRDTLM_TRANS_UDFX1.UGET_CODE	= "BXD20111A";
			objMMRDTLM_TRANS_UDFX3.Name			= "Txt_MMRDTLM_TRANS_UDFX3";
			objMMRDTLM_TRANS_UDFX3.OnBlurEvents		= "";
			objMMRDTLM_TRANS_UDFX3.Length 		= 12;
			objMMRDTLM_TRANS_UDFX3.Height 		= 0;
			objMMRDTLM_TRANS_UDFX3.Decimal_Point	= 0;
			objMMRDTLM_TRANS_UDFX3.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_TRANS_UDFX3.Compulsory 	= false;
			objMMRDTLM_TRANS_UDFX3.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_UDFX3"); 
			objMMRDTLM_TRANS_UDFX3.COLSPAN		= 1;
			objMMRDTLM_TRANS_UDFX3.ROWSPAN		= 1;
			objMMRDTLM_TRANS_UDFX3.Index			= 117000;
			objMMRDTLM_TRANS_UDFX3.NEW_LINE	   = false;
			objMMRDTLM_TRANS_UDFX3.NEW_CELL		= true;
			objMMRDTLM_TRANS_UDFX3.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_TRANS_UDFX3);
			objMMRDTLM_TRANS_UDFX3.Browser = objMMRDTLM_TRANS_UDFX3Brw;
			objMMRDTLM_TRANS_UDFX3Brw.UGET_CODE		= "COLOR_CODE";
			objMMRDTLM_TRANS_UDFX3Brw.Data_Viewer	= "";
			objMMRDTLM_TRANS_UDFX3Brw.ACTIVE_FIELD	= "COLORTM.COLOR_CODE";
							    objMMRDTLM_TRANS_UDFX3.OnBlurEvents	= "RefreshData('COLOR_CODE','XREF','Txt_MMRDTLM_TRANS_UDFX3');";
			objMMRDTLM_TRANS_UDFX3.UGET_CODE	= "COLOR_CODE";
			objMMRDTLM_TRANS_UDFX4.Name			= "Txt_MMRDTLM_TRANS_UDFX4";
			objMMRDTLM_TRANS_UDFX4.OnBlurEvents		= "";
			objMMRDTLM_TRANS_UDFX4.Length 		= 12;
			objMMRDTLM_TRANS_UDFX4.Height 		= 0;
			objMMRDTLM_TRANS_UDFX4.Decimal_Point	= 0;
			objMMRDTLM_TRANS_UDFX4.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_TRANS_UDFX4.Compulsory 	= false;
			objMMRDTLM_TRANS_UDFX4.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_UDFX4"); 
			objMMRDTLM_TRANS_UDFX4.COLSPAN		= 1;
			objMMRDTLM_TRANS_UDFX4.ROWSPAN		= 1;
			objMMRDTLM_TRANS_UDFX4.Index			= 120000;
			objMMRDTLM_TRANS_UDFX4.NEW_LINE	   = false;
			objMMRDTLM_TRANS_UDFX4.NEW_CELL		= true;
			objMMRDTLM_TRANS_UDFX4.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_TRANS_UDFX4);
			objMMRDTLM_TRANS_UDFX4.Browser = objMMRDTLM_TRANS_UDFX4Brw;
			objMMRDTLM_TRANS_UDFX4Brw.UGET_CODE		= "SIZE_CODE";
			objMMRDTLM_TRANS_UDFX4Brw.Data_Viewer	= "";
			objMMRDTLM_TRANS_UDFX4Brw.ACTIVE_FIELD	= "SIZECDM.SIZE_CODE";
							    objMMRDTLM_TRANS_UDFX4.OnBlurEvents	= "RefreshData('SIZE_CODE','XREF','Txt_MMRDTLM_TRANS_UDFX4');";
			objMMRDTLM_TRANS_UDFX4.OnBlurEvents	= "RefreshData('BXD20115A','VIEW','Txt_MMRDTLM_TRANS_UDFX4');";
			objMMRDTLM_TRANS_UDFX4.UGET_CODE	= "SIZE_CODE";
			objMMRDTLM_TRANS_QTY.Name			= "Txt_MMRDTLM_TRANS_QTY";
			objMMRDTLM_TRANS_QTY.OnBlurEvents		= "";
			objMMRDTLM_TRANS_QTY.Length 		= 12;
			objMMRDTLM_TRANS_QTY.Height 		= 0;
			// Decimal_Point 2 is set only on TRANS_QTY, UNIT_PRICE and STK_QTY. Every other fixed
			// field uses 0.
			objMMRDTLM_TRANS_QTY.Decimal_Point	= 2;
			objMMRDTLM_TRANS_QTY.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_TRANS_QTY.Compulsory 	= true;
			objMMRDTLM_TRANS_QTY.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_QTY"); 
			objMMRDTLM_TRANS_QTY.COLSPAN		= 1;
			objMMRDTLM_TRANS_QTY.ROWSPAN		= 1;
			objMMRDTLM_TRANS_QTY.Index			= 121000;
			objMMRDTLM_TRANS_QTY.NEW_LINE	   = true;
			objMMRDTLM_TRANS_QTY.NEW_CELL		= true;
			objMMRDTLM_TRANS_QTY.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_TRANS_QTY);
			objMMRDTLM_UNIT_PRICE.Name			= "Txt_MMRDTLM_UNIT_PRICE";
			objMMRDTLM_UNIT_PRICE.OnBlurEvents		= "";
			objMMRDTLM_UNIT_PRICE.Length 		= 18;
			objMMRDTLM_UNIT_PRICE.Height 		= 0;
			objMMRDTLM_UNIT_PRICE.Decimal_Point	= 2;
			objMMRDTLM_UNIT_PRICE.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_UNIT_PRICE.Compulsory 	= true;
			objMMRDTLM_UNIT_PRICE.Caption   	    = _Captions.Caption(UID_CODE,"lbl_UNIT_PRICE"); 
			objMMRDTLM_UNIT_PRICE.COLSPAN		= 1;
			objMMRDTLM_UNIT_PRICE.ROWSPAN		= 1;
			objMMRDTLM_UNIT_PRICE.Index			= 122000;
			objMMRDTLM_UNIT_PRICE.NEW_LINE	   = false;
			objMMRDTLM_UNIT_PRICE.NEW_CELL		= true;
			objMMRDTLM_UNIT_PRICE.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_UNIT_PRICE);
			objVARIABLE_STK_QTY.Name			= "Txt_VARIABLE_STK_QTY";
			objVARIABLE_STK_QTY.OnBlurEvents		= "";
			objVARIABLE_STK_QTY.Length 		= 10;
			objVARIABLE_STK_QTY.Height 		= 0;
			objVARIABLE_STK_QTY.Decimal_Point	= 2;
			objVARIABLE_STK_QTY.STATUS_CODE		= "";
			objVARIABLE_STK_QTY.Compulsory 	= false;
			objVARIABLE_STK_QTY.Caption   	    = _Captions.Caption(UID_CODE,"lbl_STK_QTY"); 
			objVARIABLE_STK_QTY.COLSPAN		= 1;
			objVARIABLE_STK_QTY.ROWSPAN		= 1;
			objVARIABLE_STK_QTY.Index			= 123000;
			objVARIABLE_STK_QTY.NEW_LINE	   = false;
			objVARIABLE_STK_QTY.NEW_CELL		= true;
			objVARIABLE_STK_QTY.LINE_REVEAL	= false;
			oXForm.AddObject(objVARIABLE_STK_QTY);
			objMMRDTLM_REFX_NO.Name			= "Txt_MMRDTLM_REFX_NO";
			objMMRDTLM_REFX_NO.OnBlurEvents		= "";
			objMMRDTLM_REFX_NO.Length 		= 15;
			objMMRDTLM_REFX_NO.Height 		= 0;
			objMMRDTLM_REFX_NO.Decimal_Point	= 0;
			objMMRDTLM_REFX_NO.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_REFX_NO.Compulsory 	= true;
			objMMRDTLM_REFX_NO.Caption   	    = _Captions.Caption(UID_CODE,"lbl_REFX_NO"); 
			objMMRDTLM_REFX_NO.COLSPAN		= 1;
			objMMRDTLM_REFX_NO.ROWSPAN		= 1;
			objMMRDTLM_REFX_NO.Index			= 124000;
			objMMRDTLM_REFX_NO.NEW_LINE	   = true;
			objMMRDTLM_REFX_NO.NEW_CELL		= true;
			objMMRDTLM_REFX_NO.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_REFX_NO);
			objMMRDTLM_TRANS_RMK.Name			= "Txt_MMRDTLM_TRANS_RMK";
			objMMRDTLM_TRANS_RMK.OnBlurEvents		= "";
			objMMRDTLM_TRANS_RMK.Length 		= 80;
			objMMRDTLM_TRANS_RMK.Height 		= 0;
			objMMRDTLM_TRANS_RMK.Decimal_Point	= 0;
			objMMRDTLM_TRANS_RMK.STATUS_CODE		= "ADDNEW,UPDATE";
			objMMRDTLM_TRANS_RMK.Compulsory 	= false;
			objMMRDTLM_TRANS_RMK.Caption   	    = _Captions.Caption(UID_CODE,"lbl_TRANS_RMK"); 
			objMMRDTLM_TRANS_RMK.COLSPAN		= 4;
			objMMRDTLM_TRANS_RMK.ROWSPAN		= 1;
			objMMRDTLM_TRANS_RMK.Index			= 125000;
			objMMRDTLM_TRANS_RMK.NEW_LINE	   = true;
			objMMRDTLM_TRANS_RMK.NEW_CELL		= true;
			objMMRDTLM_TRANS_RMK.LINE_REVEAL	= false;
			oXForm.AddObject(objMMRDTLM_TRANS_RMK);
            // One component per custom-field row. CDF_TP_CODE "D" gives a date box, "L" a check
            // box and "N" a float box; any other value, including empty, gives a text box.
            objZZCDF.Process();
            foreach (VContexts ZZCDFColumn in objZZCDF.ZZCDFS)
            {
                AComponent oCDFAComponent;

				if (ZZCDFColumn.getValue("CDF_TP_CODE") == "D")
				{
					oCDFAComponent = new WebDateBox();
				}
				else if (ZZCDFColumn.getValue("CDF_TP_CODE") == "L")
				{
					oCDFAComponent = new WebCheckBox();
				}
				else if (ZZCDFColumn.getValue("CDF_TP_CODE") == "N")
				{
					oCDFAComponent = new WebFloatBox();
				}
				else
				{
					oCDFAComponent = new WebTextBox();
				}
				// The id is "Txt_CDF_" plus CDF_CODE; for example, a code "A1" yields
				// "Txt_CDF_A1". Length and decimals come from the row, and height is fixed at 1.
				oCDFAComponent.Name = "Txt_CDF_" + ZZCDFColumn.getValue("CDF_CODE");
				oCDFAComponent.Length = ZZCDFColumn.getInteger("CDF_LENGTH");
				oCDFAComponent.Height = 1;
				oCDFAComponent.Decimal_Point = ZZCDFColumn.getInteger("DECIMAL_POINT");
				oCDFAComponent.STATUS_CODE = ZZCDFColumn.getValue("STATUS_CODE");
				// Required exactly when COLUMN_NULLABLE reads false.
				oCDFAComponent.Compulsory = !ZZCDFColumn.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up as a screen caption. Otherwise the row's
				// CDF_NAME01 text is shown as is.
				if (ZZCDFColumn.getValue("LABEL_ID") != "")
				{
					oCDFAComponent.Caption = _Captions.Caption(UID_CODE,ZZCDFColumn.getValue("LABEL_ID"));
				}
				else
				{
					oCDFAComponent.Caption = ZZCDFColumn.getValue("CDF_NAME01");
				}
				oCDFAComponent.COLSPAN = 1;
				oCDFAComponent.ROWSPAN = 1;
				// ORDINAL supplies Index, the same property the fixed fields set between 102000
				// and 125000.
				oCDFAComponent.Index = ZZCDFColumn.getInteger("ORDINAL");
				oCDFAComponent.NEW_LINE = true;
				oCDFAComponent.NEW_CELL = true;
				oCDFAComponent.LINE_REVEAL = false;
				_ZZCDFElect.Add(oCDFAComponent);
				oXForm.AddObject(oCDFAComponent);
			}
			// Without the right, none of the security or audit captions below are attached.
			if (!_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{
				// no process
			}
			else
			{
				// NEW_LINE is set on every other caption, giving pairs: codes 1 and 2, 3 and 4, 5
				// and 6, then right with stage, add date with add user, change date with change
				// user.
				objMMRDTLM_USECURITY_CODE1.NEW_LINE = true; 
				objMMRDTLM_USECURITY_CODE1.Name = "Txt_MMRDTLM_USECURITY_CODE1";
				objMMRDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				// These captions go through AuthObject rather than AddObject.
				oXForm.AuthObject(objMMRDTLM_USECURITY_CODE1);
				objMMRDTLM_USECURITY_CODE2.Name = "Txt_MMRDTLM_USECURITY_CODE2";
				objMMRDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objMMRDTLM_USECURITY_CODE2);
				objMMRDTLM_USECURITY_CODE3.NEW_LINE = true; 
				objMMRDTLM_USECURITY_CODE3.Name = "Txt_MMRDTLM_USECURITY_CODE3";
				objMMRDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objMMRDTLM_USECURITY_CODE3);
				objMMRDTLM_USECURITY_CODE4.Name = "Txt_MMRDTLM_USECURITY_CODE4";
				objMMRDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objMMRDTLM_USECURITY_CODE4);
				objMMRDTLM_USECURITY_CODE5.NEW_LINE = true; 
				objMMRDTLM_USECURITY_CODE5.Name = "Txt_MMRDTLM_USECURITY_CODE5";
				objMMRDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objMMRDTLM_USECURITY_CODE5);
				objMMRDTLM_USECURITY_CODE6.Name = "Txt_MMRDTLM_USECURITY_CODE6";
				objMMRDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objMMRDTLM_USECURITY_CODE6);
				objMMRDTLM_USECURITY_RIGHT.NEW_LINE = true; 
				objMMRDTLM_USECURITY_RIGHT.Name = "Txt_MMRDTLM_USECURITY_RIGHT";
				objMMRDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objMMRDTLM_USECURITY_RIGHT);
 				objMMRDTLM_USTAGE_CODE.NEW_LINE = false;
				objMMRDTLM_USTAGE_CODE.Name = "Txt_MMRDTLM_USTAGE_CODE";
				objMMRDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objMMRDTLM_USTAGE_CODE);
				objMMRDTLM_UZADD_DATE.NEW_LINE = true; 
				objMMRDTLM_UZADD_DATE.Name = "Txt_MMRDTLM_UZADD_DATE";
				objMMRDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objMMRDTLM_UZADD_DATE);
				objMMRDTLM_UZADD_USER.Name = "Txt_MMRDTLM_UZADD_USER";
				objMMRDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objMMRDTLM_UZADD_USER);
				objMMRDTLM_UZCHG_DATE.NEW_LINE = true; 
				objMMRDTLM_UZCHG_DATE.Name = "Txt_MMRDTLM_UZCHG_DATE";
				objMMRDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objMMRDTLM_UZCHG_DATE);
				objMMRDTLM_UZCHG_USER.Name = "Txt_MMRDTLM_UZCHG_USER";
				objMMRDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objMMRDTLM_UZCHG_USER);
			}
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			// Index 102002 falls between MM_NO (102000) and MM_DT (103000).
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			// Attached through AuthObject outside the permission check, with the screen code as
			// fixed text.
			objMMRDTLM_XUID_CODE.NEW_LINE = true; 
			objMMRDTLM_XUID_CODE.Name = "Txt_MMRDTLM_XUID_CODE";
			objMMRDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objMMRDTLM_XUID_CODE.Text = "UID08024B";
			oXForm.AuthObject(objMMRDTLM_XUID_CODE);
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			// Dependencies are processed only after every field, custom field and caption is on
			// the form, then handed to it.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
 			// The form joins the window only once it is complete.
 			oWindow.AddWebForm(oXForm);
            // The list panel uses the same query code as the status entry set above. It shows 15
            // rows per page and starts in VIEW status, and its own OnInit runs before WxfLook_Up
            // is set.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID08024B";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            // USQL_CODE was just set to "QID08024B", so this check passes and the panel is added
            // to the window.
            if (_WebCellsPanel.USQL_CODE != "")
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }            
			// The window's own OnInit comes last, after panels, lookup, form and list have been
			// added to it.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);

		}
		/// <summary>
		/// Publishes view status and stage to the panels and builds the toolbar from the entity's
		/// data status. It writes the view codes back to status for the next request, filters and
		/// processes the list, then renders the window.
		/// </summary>
		public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
		{ 
			
			// The view status comes from the list panel. The stage comes from the value OnInit
			// read out of status.
			objWebPanels.setValue("UID08024B", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID08024B","stage"] = ZZVIEW_STAGEU_CODE;
			// Buttons for code "BASIC_POSTX;" become the window's toolbar.
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC_POSTX;";
			objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
            objdbToolbar.DATA_STATUS_CODE = _UID08024BEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			objWebBTNS = objdbToolbar.XWebBTNS;
			ZZBTNS ZZBTNS_FUNS = new ZZBTNS();
            ZZBTNS_FUNS.BTNS_CODE = "UID08024B_FUNS;Basic_VFS";
			ZZBTNS_FUNS.UID_CODE = UID_CODE;
			ZZBTNS_FUNS.BTN_CLASS_CODE = "FUNS";
			ZZBTNS_FUNS.Trans = Trans;
            ZZBTNS_FUNS.DATA_STATUS_CODE = _UID08024BEntity.DATA_STATUS_CODE;
			ZZBTNS_FUNS.Process();
			if(ZZBTNS_FUNS.BTNS != null)
			{
			}
			ZZBTNS ZZBTNS_PRINT = new ZZBTNS();
			ZZBTNS_PRINT.BTNS_CODE = "ADVANCE;UID08024B";
			ZZBTNS_PRINT.UID_CODE = UID_CODE;
			ZZBTNS_PRINT.BTN_CLASS_CODE = "PRINT";
			ZZBTNS_PRINT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			ZZBTNS_PRINT.Trans = Trans;
            ZZBTNS_PRINT.DATA_STATUS_CODE = _UID08024BEntity.DATA_STATUS_CODE;
			ZZBTNS_PRINT.Process();
			if(ZZBTNS_PRINT.BTNS != null)
			{
			}
			oWindow.AddToolBar(objWebBTNS);

			// Shows the current stage in the stage caption, which is only on the form when the
			// permission check passed.
			objMMRDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			// Written back so the next request's OnInit reads the same view codes.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE		  = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE	      = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs      = ZZEventArgs;
			// The list's pointer is the entity's PK_DATA, so Entity or getValue data must be in
			// place before Render.
			_WebCellsPanel.Pointer_Value = _UID08024BEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// Limits the list to rows whose MM_NO equals the value under
				// ("UID08024A","XMM_NO"). If nothing stored that value, the clause receives
				// whatever the panel set returns for a missing key.
				_WebCellsPanel.AddSimpleWhereClause("MMRDTLM","MM_NO" , objWebPanels["UID08024A","XMM_NO"]);
				// The search filter is applied only when both a column choice and search text are
				// present. An empty box or empty choice leaves just the MM_NO clause.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// Builds ";MMRDTLM.MM_NO;MMRDTLM.MM_DT;…;MMRDTLM.TRANS_RMK": nine names, each
					// prefixed by a semicolon, matching the option entries added in OnInit.
					String Field = "";
					Field += ";MMRDTLM.MM_NO";
					Field += ";MMRDTLM.MM_DT";
					Field += ";MMRDTLM.ITEM_NO";
					Field += ";MMRDTLM.UOM_CODE";
					Field += ";MMRDTLM.TRANS_UDFX1";
					Field += ";MMRDTLM.TRANS_UDFX3";
					Field += ";MMRDTLM.TRANS_UDFX4";
					Field += ";MMRDTLM.REFX_NO";
					Field += ";MMRDTLM.TRANS_RMK";
    				ZZTrace.Error(ZFILE_NAME,"lookup_xxxxxx" + _WebOption.Text);
					// Option text containing ";" is passed as the any-column list as is. Exactly
					// "ZZLOOKUP_ANY_COLUMN" expands to the nine columns above. Anything else is
					// one column; for example, option "MMRDTLM.ITEM_NO" with text "A12" yields
					// AddXWhereClause("", "MMRDTLM.ITEM_NO", "A12").
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else
					{
						if(_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
						{
					        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", Field, _WebLookup.Text);
						}
						else
						{
							_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
						}
					}
				}
			}
			// Runs after every where clause is added, so the clauses shape the rows it fetches.
			_WebCellsPanel.Process();
			// The window receives status, screen code, an empty template, Trans and the exception
			// list before it renders.
			oWindow.WindowsStatus   = _STATUS_DATA;
			oWindow.UID_CODE        = "UID08024B";
			oWindow.Template        = "";
			oWindow.Trans			= Trans;
			oWindow.Exceptions      = Exceptions; 
			oWindow.Render(objTextWriter);
		}
		#region Property

		/// <summary>
		/// Replacing the entity changes what setValue fills, what getValue shows and what Render
		/// reads for data status and pointer.
		/// </summary>
		public UID08024BE Entity{
			get{ return _UID08024BEntity; }
			set{ _UID08024BEntity = value; }
		}
		/// <summary>
		/// Reads and writes the lookup's text directly. Set it before Render for it to filter the
		/// list.
		/// </summary>
		public String ZZLookup{
			get{ return _WebLookup.Text;}
			set{ _WebLookup.Text = value;}
		}
		/// <summary>
		/// Reads and writes the chosen search column. Render treats "ZZLOOKUP_ANY_COLUMN" and any
		/// value with ";" as all-column searches.
		/// </summary>
		public String ZZWebOption{
			get{ return _WebOption.Text;}
			set{ _WebOption.Text = value;}
		}
		/// <summary>The list panel that the view renders.</summary>
		public WebCellsPanel ZZWebCellsPanel{
			get{ return _WebCellsPanel;}
		}
		/// <summary>
		/// Replacing the panel set after OnInit leaves the window holding the set that dbTab built.
		/// </summary>
		public WebPanels ZZPanels{
			get{ return objWebPanels;}
			set{ objWebPanels = value;}
		}
		/// <summary>
		/// OnInit overwrites this from ZZGeneral.DbName().
		/// </summary>
		public String DbName {
			get{ return _DbName;}
			set{ _DbName = value;}
		}
		/// <summary>
		/// OnInit overwrites this from status and passes it to the converter and the window.
		/// </summary>
		public String ZZLiveBlock {
			get{ return _ZZLiveBlock;}
			set{ _ZZLiveBlock = value;}
		}
		/// <summary>
		/// OnInit replaces this with the live block's LOGON_ID. It is then used for the
		/// SECURITY_CODE permission check.
		/// </summary>
		public String ZZLOGON_ID {
			get{ return _ZZLOGON_ID;}
			set{ _ZZLOGON_ID = value;}
		}
		/// <summary>
		/// Filled from status in OnInit and not used elsewhere in this class.
		/// </summary>
		public String ZZEventOpts {
			get{ return _ZZEventOpts;}
			set{ _ZZEventOpts = value;}
		}
		/// <summary>
		/// Read from status in OnInit. Render passes it to the window and list panel and writes it
		/// back to status.
		/// </summary>
		public String ZZVIEW_STATUS_CODE {
			get{ return _ZZVIEW_STATUS_CODE;}
			set{ _ZZVIEW_STATUS_CODE = value;}
		}
		/// <summary>
		/// Read from status in OnInit. Render also shows it in the stage caption and publishes it
		/// under the panel key "stage".
		/// </summary>
		public String ZZVIEW_STAGEU_CODE {
			get{ return _ZZVIEW_STAGEU_CODE;}
			set{ _ZZVIEW_STAGEU_CODE = value;}
		}
		public String ZZEventStatus {
			get{ return _ZZEventStatus;}
			set{ _ZZEventStatus = value;}
		}
		public String ZZEventStage {
			get{ return _ZZEventStage;}
			set{ _ZZEventStage = value;}
		}
		/// <summary>
		/// Read from status in OnInit and passed to the list panel in Render.
		/// </summary>
		public String ZZEventArgs {
			get{ return _ZZEventArgs;}
			set{ _ZZEventArgs = value;}
		}
		/// <summary>
		/// Taken from status, or from the live block when status gives an empty value, then passed
		/// to the window.
		/// </summary>
		public String LOGON_LANG {
			get{ return _LOGON_LANG;}
			set{ _LOGON_LANG = value;}
		}
		public String ATVT_CODE {
			get{ return _ATVT_CODE; }
			set{ _ATVT_CODE = value; }
		}
		public String DATA_STATUS_CODE {
			get{ return _DATA_STATUS_CODE; }
			set{ _DATA_STATUS_CODE = value; }
		}
		#endregion
	}
}
