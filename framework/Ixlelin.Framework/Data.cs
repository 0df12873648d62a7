using System;
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Data
{
	/// <summary>
	/// Base of the builders that read their rows for a screen (UID_CODE) through Trans.
	/// </summary>
	public class XOption
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;

		public string UID_CODE { get{ return _UID_CODE;} set{ _UID_CODE = value;} }
		public StreamContext Trans { get{ return _Trans;} set{ _Trans = value;} }
	}

	/// <summary>
	/// The screen's dependencies (table ZZDEPDM): CONTROL_NAME is read-only while DEPEND_NAME is blank.
	/// </summary>
	public class XDepend : XOption
	{
		private List<VContexts> _Depends = new List<VContexts>();

		public List<VContexts> Depends { get{ return _Depends;} }

		public void Process()
		{
			_Depends = Trans.Rows("SELECT CONTROL_NAME, DEPEND_NAME FROM ZZDEPDM WHERE UID_CODE = @p0", UID_CODE);
		}
	}

	/// <summary>
	/// The screen's custom fields (table ZZCDFTM).
	/// </summary>
	public class ZZCDF : XOption
	{
		private List<VContexts> _ZZCDFS = new List<VContexts>();

		public List<VContexts> ZZCDFS { get{ return _ZZCDFS;} }

		public void Process()
		{
			_ZZCDFS = Trans.Rows("SELECT * FROM ZZCDFTM WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>
	/// Create loads the panel store from the request's "ZZPanels:panel:key" fields (a posted field
	/// over the query string) and the screen's tabs (table ZZTABTM).
	/// </summary>
	public class dbTab : XOption
	{
		private WebPanels _Panels = new WebPanels();

		public WebPanels Panels { get{ return _Panels;} }

		public void Create()
		{
			_Panels = new WebPanels();
			HttpRequest objRequest = HttpContext.Current.Request;
			foreach (System.Collections.Specialized.NameValueCollection oFields in new[] { objRequest.QueryString, objRequest.Form })
			{
				foreach (string cKey in oFields.AllKeys)
				{
					string[] cParts = (cKey ?? "").Split(new char[] { ':' }, 3);
					if (cParts.Length == 3 && cParts[0] == "ZZPanels") _Panels[cParts[1], cParts[2]] = oFields[cKey];
				}
			}
			_Panels.Tabs = Trans.Rows("SELECT TAB_UID, LABEL_ID FROM ZZTABTM WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>
	/// The buttons (table ZZBTNSM) of the ';' list of sets in BTNS_CODE, of one class, whose data
	/// status is blank or DATA_STATUS_CODE.
	/// </summary>
	public class ZZBTNS : XOption
	{
		private string _BTNS_CODE = "";
		private string _BTN_CLASS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private string _DATA_STATUS_CODE = "";
		private WebBTNS _BTNS;

		public string BTNS_CODE { get{ return _BTNS_CODE;} set{ _BTNS_CODE = value;} }
		public string BTN_CLASS_CODE { get{ return _BTN_CLASS_CODE;} set{ _BTN_CLASS_CODE = value;} }
		public string VIEW_STAGEU_CODE { get{ return _VIEW_STAGEU_CODE;} set{ _VIEW_STAGEU_CODE = value;} }
		public string DATA_STATUS_CODE { get{ return _DATA_STATUS_CODE;} set{ _DATA_STATUS_CODE = value;} }
		public WebBTNS BTNS { get{ return _BTNS;} }

		public void Process()
		{
			_BTNS = new WebBTNS();
			foreach (string cCode in _BTNS_CODE.Split(';'))
			{
				if (cCode == "") continue;
				_BTNS.Buttons.AddRange(Trans.Rows("SELECT * FROM ZZBTNSM WHERE BTNS_CODE = @p0 AND BTN_CLASS_CODE = @p1 AND (DATA_STATUS = '' OR DATA_STATUS = @p2) ORDER BY ORDINAL", cCode, _BTN_CLASS_CODE, _DATA_STATUS_CODE));
			}
		}
	}

	/// <summary>
	/// The toolbar: the BASIC buttons of the sets.
	/// </summary>
	public class dbToolbar : ZZBTNS
	{
		public dbToolbar()
		{
			BTN_CLASS_CODE = "BASIC";
		}

		public WebBTNS XWebBTNS { get{ return BTNS;} }
	}
}
