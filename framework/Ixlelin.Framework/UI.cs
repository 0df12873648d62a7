/*
 * Renders a screen as one HTML form and reads the posted values back on the next request.
 * Window.OnInit copies request fields into the attached form controls and lookup. Window.Render
 * writes the tabs, toolbar, messages, the XForm table, the lookup and the WebCellsPanel list. It
 * also writes the XStatus and WebPanels values as hidden inputs, so the next post carries them
 * back. The embedded script's ZZPost fills the ZZEvent hidden fields and submits; tabs, toolbar,
 * lookup, row clicks and pager all post their event this way, and BaseAction.Process receives it.
 * Attach parts with the Add methods before OnInit, run WebCellsPanel.Process before Render, and
 * call Render last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The request's status values, carried from page to page as hidden inputs.
	/// </summary>
	public class XStatus
	{
		/// <summary>
		/// The ZZEvent names are the fields the page script's ZZPost fills; the others hold state
		/// that Render echoes back.
		/// </summary>
		internal static string[] Names = { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZLiveBlock", "LOGON_LANG",
			"ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE", "IsPostBack" };
		private VContexts _Values = new VContexts();

		public string this[string cName] { get{ return _Values[cName];} set{ _Values[cName] = value;} }

		public void OnInit(HttpContext objHttpContext)
		{
			// HttpRequest's indexer searches the query string, form, cookies and server variables
			// in turn, and yields null when none holds the name.
			foreach (string cName in Names) _Values[cName] = objHttpContext.Request[cName];
		}

		/// <summary>The event fields are cleared, so a reload does not repeat the event.</summary>
		internal void Render(HtmlTextWriter objTextWriter)
		{
			foreach (string cName in Names)
			{
				// IsPostBack is always written as Y, so the next request can tell a post from a
				// first load. ZZEventArgs, ZZEventOpts, ZZEventStatus and ZZEventStage are written
				// blank, while ZZLiveBlock and the rest are echoed unchanged.
				string cValue = cName == "IsPostBack" ? "Y" : cName.StartsWith("ZZEvent") ? "" : _Values[cName];
				objTextWriter.Write(Window.Hidden(cName, cValue));
			}
		}
	}

	/// <summary>
	/// A form control. STATUS_CODE HIDDEN makes it a hidden input; a list such as "ADDNEW,UPDATE"
	/// makes it editable only in those view statuses; blank is always editable.
	/// </summary>
	public abstract class AComponent
	{
		private string _Name = "";
		private string _Text = "";
		private string _Caption = "";
		/// <summary>
		/// Above zero it sets both size and maxlength of a text input; 0 leaves both out.
		/// </summary>
		private int _Length = 0;
		private int _Height = 0;
		private int _Decimal_Point = 0;
		private string _STATUS_CODE = "";
		private bool _Compulsory = false;
		/// <summary>
		/// Counts label-and-field pairs, not table cells; XForm.RenderTable turns it into a cell
		/// span.
		/// </summary>
		private int _COLSPAN = 1;
		private int _ROWSPAN = 1;
		/// <summary>
		/// Sort key for XForm.Render; controls with equal Index keep the order AddObject received
		/// them in.
		/// </summary>
		private int _Index = 0;
		/// <summary>
		/// Opens a new table row before this control, except for the first control of a table.
		/// </summary>
		private bool _NEW_LINE = false;
		private bool _NEW_CELL = false;
		private bool _LINE_REVEAL = false;
		private string _OnBlurEvents = "";
		private string _UGET_CODE = "";
		/// <summary>
		/// When set and the control is editable, the input gets a list attribute and a datalist of
		/// suggested values.
		/// </summary>
		private WebBrowser _Browser;
		private string _Title = "";

		public string Name { get{ return _Name;} set{ _Name = value;} }
		/// <summary>
		/// A null is stored as "", so renderers and the blank checks in XForm.Editable see ""
		/// rather than null.
		/// </summary>
		public string Text { get{ return _Text;} set{ _Text = value ?? "";} }
		public string Caption { get{ return _Caption;} set{ _Caption = value;} }
		public int Length { get{ return _Length;} set{ _Length = value;} }
		public int Height { get{ return _Height;} set{ _Height = value;} }
		public int Decimal_Point { get{ return _Decimal_Point;} set{ _Decimal_Point = value;} }
		public string STATUS_CODE { get{ return _STATUS_CODE;} set{ _STATUS_CODE = value;} }
		public bool Compulsory { get{ return _Compulsory;} set{ _Compulsory = value;} }
		public int COLSPAN { get{ return _COLSPAN;} set{ _COLSPAN = value;} }
		public int ROWSPAN { get{ return _ROWSPAN;} set{ _ROWSPAN = value;} }
		public int Index { get{ return _Index;} set{ _Index = value;} }
		public bool NEW_LINE { get{ return _NEW_LINE;} set{ _NEW_LINE = value;} }
		public bool NEW_CELL { get{ return _NEW_CELL;} set{ _NEW_CELL = value;} }
		public bool LINE_REVEAL { get{ return _LINE_REVEAL;} set{ _LINE_REVEAL = value;} }
		public string OnBlurEvents { get{ return _OnBlurEvents;} set{ _OnBlurEvents = value;} }
		public string UGET_CODE { get{ return _UGET_CODE;} set{ _UGET_CODE = value;} }
		public WebBrowser Browser { get{ return _Browser;} set{ _Browser = value;} }
		public string Title { get{ return _Title;} set{ _Title = value;} }

		/// <summary>
		/// Overridden by the date and hidden boxes; RenderInput writes it as the type attribute.
		/// </summary>
		internal virtual string InputType { get{ return "text";} }

		internal virtual void RenderInput(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// Each value passes through Window.Attr and is attribute-encoded. The list attribute
			// names the datalist id WebBrowser.Render writes for the same Name, e.g. Name CITY
			// links to CITY_list.
			objTextWriter.Write("<input type=\"" + InputType + "\"" + Window.Attr("name", _Name) + Window.Attr("value", _Text)
				+ (_Length > 0 ? Window.Attr("size", _Length.ToString()) + Window.Attr("maxlength", _Length.ToString()) : "")
				+ (bEditable ? "" : " readonly") + (_OnBlurEvents != "" ? Window.Attr("onblur", _OnBlurEvents) : "")
				+ (_Title != "" ? Window.Attr("title", _Title) : "") + (_Browser != null && bEditable ? Window.Attr("list", _Name + "_list") : "") + ">");
		}
	}

	public class WebTextBox : AComponent {}
	/// <summary>
	/// The digit and float boxes render the same text input as WebTextBox.
	/// </summary>
	public class WebDigitBox : AComponent {}
	public class WebFloatBox : AComponent {}

	public class WebDateBox : AComponent
	{
		internal override string InputType { get{ return "date";} }
	}

	public class WebHideBox : AComponent
	{
		internal override string InputType { get{ return "hidden";} }
	}

	public class WebMemoBox : AComponent
	{
		internal override void RenderInput(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// The text sits inside the element, so it is HTML-encoded; Length becomes cols even
			// when it is 0.
			objTextWriter.Write("<textarea" + Window.Attr("name", Name) + Window.Attr("cols", Length.ToString()) + (bEditable ? "" : " readonly") + ">" + HttpUtility.HtmlEncode(Text) + "</textarea>");
		}
	}

	public class WebCheckBox : AComponent
	{
		internal override void RenderInput(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// Checked only when Text is exactly Y, and a checked box posts Y. Browsers ignore
			// readonly on checkboxes, so a read-only box uses onclick returning false to keep it
			// from toggling.
			objTextWriter.Write("<input type=\"checkbox\" value=\"Y\"" + Window.Attr("name", Name) + (Text == "Y" ? " checked" : "") + (bEditable ? "" : " onclick=\"return false\"") + ">");
		}
	}

	/// <summary>A read-only caption: its text is shown, not posted.</summary>
	public class WebCaption : AComponent
	{
		internal override void RenderInput(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// Written with id, not name, so the text is not posted and Window.Load finds no field
			// for it.
			objTextWriter.Write("<span" + Window.Attr("id", Name) + ">" + HttpUtility.HtmlEncode(Text) + "</span>");
		}
	}

	/// <summary>
	/// The browse list of a field: the values of ACTIVE_FIELD's table column ("TABLE.COLUMN").
	/// </summary>
	public class WebBrowser
	{
		private string _UGET_CODE = "";
		private string _Data_Viewer = "";
		private string _ACTIVE_FIELD = "";

		public string UGET_CODE { get{ return _UGET_CODE;} set{ _UGET_CODE = value;} }
		public string Data_Viewer { get{ return _Data_Viewer;} set{ _Data_Viewer = value;} }
		public string ACTIVE_FIELD { get{ return _ACTIVE_FIELD;} set{ _ACTIVE_FIELD = value;} }

		internal void Render(HtmlTextWriter objTextWriter, StreamContext objTrans, string cName)
		{
			// ACTIVE_FIELD must hold TABLE.COLUMN; with no dot cParts[1] does not exist and the
			// index throws.
			string[] cParts = _ACTIVE_FIELD.Split('.');
			objTextWriter.Write("<datalist" + Window.Attr("id", cName + "_list") + ">");
			// Example: ITEMS.COLOR gives SELECT DISTINCT COLOR AS VALUE FROM ITEMS ORDER BY 1.
			foreach (VContexts oRow in objTrans.Rows("SELECT DISTINCT " + cParts[1] + " AS VALUE FROM " + cParts[0] + " ORDER BY 1"))
			{
				objTextWriter.Write("<option" + Window.Attr("value", oRow["VALUE"]) + ">");
			}
			objTextWriter.Write("</datalist>");
		}
	}

	/// <summary>
	/// The form: its controls in Index order, the read-only captions block (AuthObject) and the
	/// dependencies (a control is read-only while the one it depends on is blank).
	/// </summary>
	public class XForm
	{
		private string _UID_CODE = "";
		private string _DbName = "";
		/// <summary>
		/// Only Objects are filled from the request by Window.OnInit and sorted by Index;
		/// AuthObjects keep the order they were added in.
		/// </summary>
		internal List<AComponent> Objects = new List<AComponent>();
		internal List<AComponent> AuthObjects = new List<AComponent>();
		/// <summary>
		/// Rows with CONTROL_NAME and DEPEND_NAME, as XDepend.Process loads them.
		/// </summary>
		internal List<VContexts> Depends = new List<VContexts>();

		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		public string DbName { get{ return _DbName;} set{ _DbName = value;} }

		public void AddObject(AComponent objComponent) { Objects.Add(objComponent); }
		public void AuthObject(AComponent objComponent) { AuthObjects.Add(objComponent); }
		/// <summary>
		/// Replaces the current list rather than adding to it.
		/// </summary>
		public void AddXDepend(List<VContexts> objDepends) { Depends = objDepends; }

		/// <summary>
		/// Dependencies are checked first, and any matching row whose master is blank makes the
		/// control read-only whatever its status.
		/// </summary>
		internal bool Editable(AComponent objComponent, string cVIEW_STATUS_CODE)
		{
			foreach (VContexts oDepend in Depends)
			{
				if (oDepend["CONTROL_NAME"] != objComponent.Name) continue;
				AComponent objMaster = Objects.Find(o => o.Name == oDepend["DEPEND_NAME"]);
				// Example: a row (CITY, COUNTRY) with COUNTRY's Text "" makes CITY read-only; once
				// COUNTRY is filled CITY follows InStatus. A DEPEND_NAME that matches no control
				// in Objects is ignored.
				if (objMaster != null && objMaster.Text == "") return false;
			}
			// Example: STATUS_CODE ADDNEW,UPDATE with view status "" (read as VIEW) gives false; a
			// blank STATUS_CODE gives true.
			return Window.InStatus(objComponent.STATUS_CODE, cVIEW_STATUS_CODE);
		}

		internal void Render(HtmlTextWriter objTextWriter, string cVIEW_STATUS_CODE, StreamContext objTrans)
		{
			List<AComponent> oShown = new List<AComponent>();
			// OrderBy is stable, so ties keep insertion order. HIDDEN controls are written before
			// the table as bare hidden inputs and take no cell.
			foreach (AComponent objComponent in Objects.OrderBy(o => o.Index))
			{
				if (objComponent.STATUS_CODE == "HIDDEN") objTextWriter.Write(Window.Hidden(objComponent.Name, objComponent.Text));
				else oShown.Add(objComponent);
			}
			RenderTable(objTextWriter, "form", oShown, cVIEW_STATUS_CODE, objTrans);
			// The HIDDEN filter above covers only Objects; the captions block renders every
			// control it holds.
			RenderTable(objTextWriter, "auth", AuthObjects, cVIEW_STATUS_CODE, objTrans);
		}

		private void RenderTable(HtmlTextWriter objTextWriter, string cClass, List<AComponent> oComponents, string cVIEW_STATUS_CODE, StreamContext objTrans)
		{
			objTextWriter.Write("<table class=\"" + cClass + "\"><tr>");
			for (int i = 0; i < oComponents.Count; i++)
			{
				AComponent objComponent = oComponents[i];
				bool bEditable = Editable(objComponent, cVIEW_STATUS_CODE);
				// The i > 0 test keeps a NEW_LINE on the first control from opening an empty row.
				if (objComponent.NEW_LINE && i > 0) objTextWriter.Write("</tr><tr>");
				objTextWriter.Write("<th>" + HttpUtility.HtmlEncode(objComponent.Caption) + (objComponent.Compulsory ? " *" : "") + "</th>");
				// Each control uses a th and a td, so n pairs need 2n cells, one already taken by
				// the th: COLSPAN 2 gives colspan 3.
				objTextWriter.Write("<td" + Window.Attr("colspan", (objComponent.COLSPAN * 2 - 1).ToString()) + Window.Attr("rowspan", objComponent.ROWSPAN.ToString()) + ">");
				objComponent.RenderInput(objTextWriter, bEditable);
				// Written only for editable controls, the same condition under which RenderInput
				// adds the list attribute.
				if (objComponent.Browser != null && bEditable) objComponent.Browser.Render(objTextWriter, objTrans, objComponent.Name);
				objTextWriter.Write("</td>");
			}
			objTextWriter.Write("</tr></table>");
		}
	}

	/// <summary>
	/// The panel store: values by (panel, key), carried as hidden inputs "ZZPanels:panel:key", and
	/// the screen's tabs.
	/// </summary>
	public class WebPanels
	{
		/// <summary>
		/// Keyed by "panel:key". Window.Render writes each key after "ZZPanels:", and dbTab.Create
		/// splits that field name at most three ways and joins the last two parts back here, so the
		/// same combined key returns on the next request.
		/// </summary>
		private Dictionary<string, string> _Values = new Dictionary<string, string>();
		internal List<VContexts> Tabs = new List<VContexts>();

		public string this[string cPanel, string cKey]
		{
			// A missing entry reads as "".
			get{ string cValue; return _Values.TryGetValue(cPanel + ":" + cKey, out cValue) ? cValue : ""; }
			set{ _Values[cPanel + ":" + cKey] = value ?? ""; }
		}

		internal Dictionary<string, string> Values { get{ return _Values;} }

		/// <summary>A value stored by setValue, read back as pairs in the Spliter format.</summary>
		public VContexts getVContexts(string cPanel, string cKey)
		{
			// Parses the stored string with Base64 decoding turned on, so it reads what setValue
			// wrote.
			Spliter objSpliter = new Spliter(this[cPanel, cKey]);
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			return objSpliter.Values;
		}

		public void setValue(string cPanel, string cKey, VContexts objContexts)
		{
			List<string> oPieces = new List<string>();
			// Each pair becomes one Base64 piece of "Key=Value", and the pieces are joined with
			// '|'; an empty VContexts stores "".
			foreach (KeyValuePair<string, string> oPair in objContexts.Values) oPieces.Add(ZZGeneral.Base64Encoder(oPair.Key + "=" + oPair.Value));
			this[cPanel, cKey] = String.Join("|", oPieces.ToArray());
		}
	}

	/// <summary>
	/// The lookup columns: a select (with a blank entry for no column), or a hidden input holding
	/// the chosen column, else the first, when STATUS_CODE is HIDDEN.
	/// </summary>
	public class WebOption : AComponent
	{
		/// <summary>
		/// WebLookup.Render reads this list to decide whether the lookup is shown in the current
		/// view status.
		/// </summary>
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();

		public string VIEW_STATUS_CODE { get{ return _VIEW_STATUS_CODE;} set{ _VIEW_STATUS_CODE = value;} }
		public string VIEW_STAGEU_CODE { get{ return _VIEW_STAGEU_CODE;} set{ _VIEW_STAGEU_CODE = value;} }

		public void Add(string cValue, string cCaption)
		{
			_Options.Add(new KeyValuePair<string, string>(cValue, cCaption));
		}

		internal override void RenderInput(HtmlTextWriter objTextWriter, bool bEditable)
		{
			// This branch serves WebLookup, which calls RenderInput directly; inside an XForm a
			// HIDDEN control never reaches RenderInput.
			if (STATUS_CODE == "HIDDEN")
			{
				// Blank Text falls back to the first option's value, so a hidden lookup still
				// names a column; with no options it stays blank.
				objTextWriter.Write(Window.Hidden(Name, Text == "" && _Options.Count > 0 ? _Options[0].Key : Text));
				return;
			}
			// The leading blank option allows choosing no column; an option is marked selected
			// only when its value equals Text exactly.
			objTextWriter.Write("<select" + Window.Attr("name", Name) + "><option value=\"\"></option>");
			foreach (KeyValuePair<string, string> oOption in _Options)
			{
				objTextWriter.Write("<option" + Window.Attr("value", oOption.Key) + (oOption.Key == Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(oOption.Value) + "</option>");
			}
			objTextWriter.Write("</select>");
		}
	}

	/// <summary>
	/// The lookup box: the column option, the search text and the button that posts RETRIEVE:LOOKUP.
	/// </summary>
	public class WebLookup : AComponent
	{
		private StreamContext _Trans;
		private string _DbName = "";
		private WebOption _XWebOption = new WebOption();

		public WebLookup()
		{
			// A fixed name, so Window.Load reads the search text from the field Txt_Quick_Value.
			Name = "Txt_Quick_Value";
		}

		public StreamContext Trans { get{ return _Trans;} set{ _Trans = value;} }
		public string DbName { get{ return _DbName;} set{ _DbName = value;} }
		public WebOption XWebOption { get{ return _XWebOption;} set{ _XWebOption = value;} }

		internal void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions, string cVIEW_STATUS_CODE)
		{
			// Outside the option's view statuses both values go out as hidden inputs, so they
			// survive the round trip without being shown.
			if (!Window.InStatus(_XWebOption.VIEW_STATUS_CODE, cVIEW_STATUS_CODE))
			{
				objTextWriter.Write(Window.Hidden(_XWebOption.Name, _XWebOption.Text) + Window.Hidden(Name, Text));
				return;
			}
			objTextWriter.Write("<div class=\"lookup\">");
			_XWebOption.RenderInput(objTextWriter, true);
			// The base method writes the plain text input for the search text under Name.
			base.RenderInput(objTextWriter, true);
			// ZZPost sets ZZEventArgs to RETRIEVE:LOOKUP and ZZEventStatus to VIEW;
			// BaseAction.Process splits the args and calls OnRetrieve("LOOKUP").
			objTextWriter.Write("<button type=\"button\" onclick=\"ZZPost('RETRIEVE:LOOKUP','VIEW','')\">" + HttpUtility.HtmlEncode(objCaptions.Caption("lbl_Search")) + "</button></div>");
		}
	}

	/// <summary>
	/// The list: the rows of a stored query with its where clauses, PageSize rows a page (the page
	/// is held in VIEW_STATUS), the row equal to Pointer_Value marked; with WxfLook_Up a row
	/// click posts RETRIEVE:PICKUP with the row's PK_DATA.
	/// </summary>
	public class WebCellsPanel
	{
		private string _ZZMUKI_EDITION = "";
		/// <summary>
		/// The default matches the script's ZZPage, which writes the field Wxf_PAGE; OnInit and
		/// Render use Name plus _PAGE.
		/// </summary>
		private string _Name = "Wxf";
		private string _UID_CODE = "";
		private string _USQL_CODE = "";
		private string _STATUS_CODE = "";
		private bool _IsRender = true;
		private string _DbName = "";
		private int _PageSize = 15;
		private bool _WxfLook_Up = false;
		/// <summary>
		/// Holds PAGE: the posted page going in, the page actually used after Process.
		/// </summary>
		private VContexts _VIEW_STATUS = new VContexts();
		private StreamContext _Trans;
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private string _ZZEventArgs = "";
		private string _Pointer_Value = "";
		/// <summary>
		/// Where clauses are kept as deferred actions and applied in Process to the query built
		/// from USQL_CODE, so they must be added before Process runs.
		/// </summary>
		private List<Action<ZZQLite>> _Clauses = new List<Action<ZZQLite>>();
		private Wxf _Wxf = new Wxf();
		private List<AttributeMapping> _Columns = new List<AttributeMapping>();
		/// <summary>
		/// Page count from the last Process; 1 until then and never below 1.
		/// </summary>
		private int _Pages = 1;
		private string _ZZLiveBlock = "";

		public string ZZMUKI_EDITION { get{ return _ZZMUKI_EDITION;} set{ _ZZMUKI_EDITION = value;} }
		public string Name { get{ return _Name;} set{ _Name = value;} }
		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		public string USQL_CODE { get{ return _USQL_CODE;} set{ _USQL_CODE = value;} }
		public string STATUS_CODE { get{ return _STATUS_CODE;} set{ _STATUS_CODE = value;} }
		public bool IsRender { get{ return _IsRender;} set{ _IsRender = value;} }
		public string DbName { get{ return _DbName;} set{ _DbName = value;} }
		public int PageSize { get{ return _PageSize;} set{ _PageSize = value;} }
		public bool WxfLook_Up { get{ return _WxfLook_Up;} set{ _WxfLook_Up = value;} }
		public VContexts VIEW_STATUS { get{ return _VIEW_STATUS;} set{ _VIEW_STATUS = value;} }
		public StreamContext Trans { get{ return _Trans;} set{ _Trans = value;} }
		public string VIEW_STATUS_CODE { get{ return _VIEW_STATUS_CODE;} set{ _VIEW_STATUS_CODE = value;} }
		public string VIEW_STAGEU_CODE { get{ return _VIEW_STAGEU_CODE;} set{ _VIEW_STAGEU_CODE = value;} }
		public string ZZEventArgs { get{ return _ZZEventArgs;} set{ _ZZEventArgs = value;} }
		public string Pointer_Value { get{ return _Pointer_Value;} set{ _Pointer_Value = value;} }

		/// <summary>Loads the posted page of the list and the request's live block, whose user's rights the list follows.</summary>
		public void OnInit(HttpContext objHttpContext)
		{
			string cPage = objHttpContext.Request[_Name + "_PAGE"];
			// With no posted page the stored PAGE is left as is; Process raises any value below 1
			// to 1.
			if (cPage != null) _VIEW_STATUS["PAGE"] = cPage;
			_ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
		}

		public void AddSimpleWhereClause(string cTable, string cColumn, string cValue)
		{
			_Clauses.Add(o => o.AddEqualsClause(cTable + "." + cColumn, cValue));
		}

		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			_Clauses.Add(o => o.AddXWhereClause(cKind, cColumns, cValue));
		}

		public void Process()
		{
			ZZSQLStatement objStatement = new ZZSQLStatement();
			objStatement.Trans = _Trans;
			objStatement.UID_CODE = _UID_CODE;
			objStatement.ZZLiveBlock = _ZZLiveBlock;
			// Loads the stored statement for USQL_CODE with the live block; the where clauses are
			// then applied before Make builds the final SQL.
			objStatement.Process(_USQL_CODE);
			ZZQLite oZZQLite = objStatement.oZZQLite;
			foreach (Action<ZZQLite> oClause in _Clauses) oClause(oZZQLite);
			oZZQLite.Make();
			_Columns = oZZQLite.AttributeMappings;

			List<string> oKeys = new List<string>();
			ZZCOLUMN zCol = new ZZCOLUMN();
			zCol.Trans = _Trans;
			_Wxf.XDeclareStart();
			foreach (AttributeMapping objMapping in _Columns)
			{
				_Wxf.XDeclare(objMapping);
				// getDefault reads the column's metadata; a column with PK_COLUMN_BIT set becomes
				// part of each row's PK_DATA.
				zCol.getDefault(objMapping.TableName, objMapping.ColumnName);
				if (zCol.PK_COLUMN_BIT) oKeys.Add(objMapping.ColumnName);
			}
			_Wxf.XDeclareFinal();

			int iPage = Math.Max(1, _VIEW_STATUS.getInteger("PAGE"));
			int iRow = 0;
			QueryRows qRows = new QueryRows(_Trans);
			qRows.CommandText = oZZQLite.SQLStatement;
			for (qRows.Open(); !qRows.EOF; qRows.MoveNext(), iRow++)
			{
				// Every row is read to count the total, but only the requested page is kept: with
				// PageSize 15 and page 2, rows 15 to 29 (from 0) pass, since 15/15+1 and 29/15+1
				// both equal 2.
				if (iRow / _PageSize + 1 != iPage) continue;
				List<string> oPK = new List<string>();
				_Wxf.AddNew();
				for (int iCol = 0; iCol < _Columns.Count; iCol++)
				{
					// Values are read by position, so the SQL's column order is taken to follow
					// AttributeMappings.
					_Wxf[_Columns[iCol].Name] = qRows[iCol];
					if (oKeys.Contains(_Columns[iCol].ColumnName)) oPK.Add(ZZGeneral.Base64Encoder(_Columns[iCol].ColumnName + "=" + XConvert.Text(qRows[iCol])));
				}
				// One Base64 piece of "COLUMN=value" per key column, joined with '|', the layout
				// WebPanels.setValue writes; Render compares it with Pointer_Value and posts it on
				// a row click.
				_Wxf.PK_DATA = String.Join("|", oPK.ToArray());
				_Wxf.Update();
			}
			qRows.Close();
			// Ceiling division: 31 rows with PageSize 15 give (31+14)/15 = 3 pages; no rows give
			// 0, raised to 1. A page past the last keeps its number and shows an empty list.
			_Pages = Math.Max(1, (iRow + _PageSize - 1) / _PageSize);
			_VIEW_STATUS["PAGE"] = iPage.ToString();
		}

		internal void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions, string cVIEW_STATUS_CODE)
		{
			int iPage = _VIEW_STATUS.getInteger("PAGE");
			// Written before the visibility check, so the page number survives a post even while
			// the list is hidden.
			objTextWriter.Write(Window.Hidden(_Name + "_PAGE", iPage.ToString()));
			if (!_IsRender || !Window.InStatus(_STATUS_CODE, cVIEW_STATUS_CODE)) return;
			objTextWriter.Write("<table class=\"list\"><tr>");
			foreach (AttributeMapping objMapping in _Columns) objTextWriter.Write("<th>" + HttpUtility.HtmlEncode(objCaptions.Caption(_UID_CODE, "lbl_" + objMapping.ColumnName)) + "</th>");
			objTextWriter.Write("</tr>");
			foreach (DataRow oRow in _Wxf.Table.Rows)
			{
				string cPK_DATA = (string)oRow["PK_DATA"];
				objTextWriter.Write("<tr" + (cPK_DATA == _Pointer_Value ? " class=\"cur\"" : "")
					+ (_WxfLook_Up ? Window.Attr("onclick", "ZZPost('RETRIEVE:PICKUP','VIEW','" + cPK_DATA + "')") : "") + ">");
				foreach (AttributeMapping objMapping in _Columns) objTextWriter.Write("<td>" + HttpUtility.HtmlEncode(XConvert.Text(oRow[objMapping.Name])) + "</td>");
				objTextWriter.Write("</tr>");
			}
			objTextWriter.Write("</table><div class=\"pager\">");
			// ZZPage stores the page in Wxf_PAGE and posts a blank event, which BaseAction.Process
			// routes to OnRetrieve with a blank defined code.
			if (iPage > 1) objTextWriter.Write("<button type=\"button\" onclick=\"ZZPage(" + (iPage - 1) + ")\">&lt;</button>");
			objTextWriter.Write(" " + iPage + " / " + _Pages + " ");
			if (iPage < _Pages) objTextWriter.Write("<button type=\"button\" onclick=\"ZZPage(" + (iPage + 1) + ")\">&gt;</button>");
			objTextWriter.Write("</div>");
		}
	}

	/// <summary>The toolbar's button rows.</summary>
	public class WebBTNS
	{
		/// <summary>
		/// Filled by ZZBTNS.Process; Window.Render reads BTN_CODE, EVENT_ARGS, EVENT_STATUS,
		/// LABEL_ID and VIEW_STATUS from each row.
		/// </summary>
		internal List<VContexts> Buttons = new List<VContexts>();
	}

	/// <summary>
	/// The page: OnInit loads the posted values into the form and the lookup; Render writes one
	/// form with the tabs, toolbar, messages, fields, captions, lookup, list, and the status and
	/// panel values as hidden inputs.
	/// </summary>
	public class Window
	{
		/// <summary>
		/// ZZPost fills the hidden event fields XStatus.Render writes, then submits. RefreshData
		/// posts DEFAULT only when field n differs from the value it was rendered with. ZZTab
		/// points the form at the tab's page before posting RETRIEVE:ACTIVETAB.
		/// </summary>
		private const string Script = "<script>"
			+ "function ZZPost(a,s,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o;f.submit();}"
			+ "function RefreshData(c,m,n){var f=document.forms[0];if(f[n].value!=f[n].defaultValue)ZZPost('DEFAULT',f.ZZVIEW_STATUS_CODE.value,'');}"
			+ "function ZZPage(p){var f=document.forms[0];f.Wxf_PAGE.value=p;ZZPost('',f.ZZVIEW_STATUS_CODE.value,'');}"
			+ "function ZZTab(u){document.forms[0].action=u;ZZPost('RETRIEVE:ACTIVETAB','VIEW','');}"
			+ "</script>";
		private const string Style = "<style>body{font-family:sans-serif;font-size:13px}th{text-align:left;font-weight:normal;color:#444}"
			+ ".tabs button.cur{font-weight:bold}.toolbar{margin:6px 0}.msg{color:#b00}.list{border-collapse:collapse;margin-top:8px}"
			+ ".list td,.list th{border:1px solid #ccc;padding:2px 6px}.list tr.cur{background:#ffd}.list tr{cursor:pointer}.auth{color:#666}</style>";
		private WebPanels _Panels = new WebPanels();
		private StreamContext _Trans;
		private string _ZZLiveBlock = "";
		private string _LOGON_LANG = "";
		private WebLookup _Lookup;
		private XForm _Form = new XForm();
		private WebCellsPanel _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();
		private string _DbName = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private XStatus _WindowsStatus = new XStatus();
		private string _UID_CODE = "";
		private string _Template = "";
		private List<LogisticException> _Exceptions = new List<LogisticException>();
		private string _Action = "";

		public StreamContext Trans { get{ return _Trans;} set{ _Trans = value;} }
		public string ZZLiveBlock { get{ return _ZZLiveBlock;} set{ _ZZLiveBlock = value;} }
		public string LOGON_LANG { get{ return _LOGON_LANG;} set{ _LOGON_LANG = value;} }
		public string DbName { get{ return _DbName;} set{ _DbName = value;} }
		public string VIEW_STATUS_CODE { get{ return _VIEW_STATUS_CODE;} set{ _VIEW_STATUS_CODE = value;} }
		public string VIEW_STAGEU_CODE { get{ return _VIEW_STAGEU_CODE;} set{ _VIEW_STAGEU_CODE = value;} }
		public XStatus WindowsStatus { get{ return _WindowsStatus;} set{ _WindowsStatus = value;} }
		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		public string Template { get{ return _Template;} set{ _Template = value;} }
		public List<LogisticException> Exceptions { get{ return _Exceptions;} set{ _Exceptions = value;} }

		public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
		public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
		public void AddWebForm(XForm objForm) { _Form = objForm; }
		public void AddWxfPanel(WebCellsPanel objPanel) { _WxfPanel = objPanel; }
		public void AddToolBar(WebBTNS objToolBar) { _ToolBar = objToolBar; }

		/// <summary>A blank list holds every status; a blank status counts as VIEW.</summary>
		internal static bool InStatus(string cList, string cStatus)
		{
			// Entries are matched exactly, with no trimming, so "ADDNEW, UPDATE" does not match
			// UPDATE. Example: list VIEW,UPDATE with status "" is read as VIEW and gives true.
			return cList == "" || Array.IndexOf(cList.Split(','), cStatus == "" ? "VIEW" : cStatus) >= 0;
		}

		internal static string Attr(string cName, string cValue)
		{
			// HtmlAttributeEncode encodes quotes, ampersands and less-than signs in the value.
			return " " + cName + "=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\"";
		}

		internal static string Hidden(string cName, string cValue)
		{
			return "<input type=\"hidden\"" + Attr("name", cName) + Attr("value", cValue) + ">";
		}

		public void OnInit(HttpContext objHttpContext)
		{
			// Only the file name is kept, so the form posts back to the same page relative to the
			// current path.
			_Action = Path.GetFileName(objHttpContext.Request.FilePath);
			// Only controls attached before this call are filled, so AddWebForm and AddLookUp must
			// run first.
			foreach (AComponent objComponent in _Form.Objects) Load(objHttpContext, objComponent);
			if (_Lookup != null)
			{
				Load(objHttpContext, _Lookup);
				Load(objHttpContext, _Lookup.XWebOption);
			}
		}

		private static void Load(HttpContext objHttpContext, AComponent objComponent)
		{
			string cValue = objHttpContext.Request[objComponent.Name];
			// A field absent from the request leaves Text as it was, so a value set in code holds
			// until a post carries that field.
			if (cValue != null) objComponent.Text = cValue;
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = _DbName;
			objCaptions.LoadCaption();
			objTextWriter.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(objCaptions.Caption(_UID_CODE, "lbl_" + _UID_CODE)) + "</title>"
				+ Style + Script + "</head><body><form method=\"post\"" + Attr("action", _Action) + "><div class=\"tabs\">");
			foreach (VContexts oTab in _Panels.Tabs)
			{
				// The tab whose TAB_UID equals this screen's UID_CODE is marked current; each tab
				// button switches by posting to TAB_UID.aspx.
				objTextWriter.Write("<button type=\"button\"" + (oTab["TAB_UID"] == _UID_CODE ? " class=\"cur\"" : "") + Attr("onclick", "ZZTab('" + oTab["TAB_UID"] + ".aspx')") + ">"
					+ HttpUtility.HtmlEncode(objCaptions.Caption(_UID_CODE, oTab["LABEL_ID"])) + "</button>");
			}
			objTextWriter.Write("</div><div class=\"toolbar\">");
			foreach (VContexts oButton in _ToolBar.Buttons)
			{
				// A button with a blank VIEW_STATUS shows in every view status.
				if (!InStatus(oButton["VIEW_STATUS"], _VIEW_STATUS_CODE)) continue;
				objTextWriter.Write("<button type=\"button\"" + Attr("name", oButton["BTN_CODE"]) + Attr("onclick", "ZZPost('" + oButton["EVENT_ARGS"] + "','" + oButton["EVENT_STATUS"] + "','')") + ">"
					+ HttpUtility.HtmlEncode(objCaptions.Caption(_UID_CODE, oButton["LABEL_ID"])) + "</button>");
			}
			objTextWriter.Write("</div><ul class=\"msg\">");
			foreach (LogisticException objException in _Exceptions)
			{
				// The whole line is encoded once. The field is captioned as lbl_ plus the
				// exception's Name and the message by its Logistic code; Refx is shown as is.
				objTextWriter.Write("<li>" + HttpUtility.HtmlEncode(objCaptions.Caption(_UID_CODE, "lbl_" + objException.Name) + ": "
					+ objCaptions.Caption(_UID_CODE, objException.Logistic) + " " + objException.Refx) + "</li>");
			}
			objTextWriter.Write("</ul>");
			_Form.Render(objTextWriter, _VIEW_STATUS_CODE, _Trans);
			if (_Lookup != null) _Lookup.Render(objTextWriter, objCaptions, _VIEW_STATUS_CODE);
			if (_WxfPanel != null) _WxfPanel.Render(objTextWriter, objCaptions, _VIEW_STATUS_CODE);
			// Written inside the form after the controls, so the event fields ZZPost sets are
			// posted together with the form's values.
			_WindowsStatus.Render(objTextWriter);
			// Each panel value goes out as ZZPanels:panel:key, for dbTab.Create to read on the
			// next request.
			foreach (KeyValuePair<string, string> oPair in _Panels.Values) objTextWriter.Write(Hidden("ZZPanels:" + oPair.Key, oPair.Value));
			objTextWriter.Write("</form></body></html>");
		}
	}
}
