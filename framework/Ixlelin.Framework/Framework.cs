using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	/// <summary>
	/// Base of a screen action. The host calls OnInit, Process and Render once per request;
	/// Process hands the event in ZZEventArgs ("action[:defined]") to its handler.
	/// </summary>
	public abstract class BaseAction
	{
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZEventArgs = "";
		private string _ZZVIEW_STATUS_CODE = "";

		public StreamContext Trans { get{ return _Trans;} set{ _Trans = value;} }
		public string DbName { get{ return _DbName;} set{ _DbName = value;} }
		public string ZZEventArgs { get{ return _ZZEventArgs;} set{ _ZZEventArgs = value;} }
		public string ZZVIEW_STATUS_CODE { get{ return _ZZVIEW_STATUS_CODE;} set{ _ZZVIEW_STATUS_CODE = value;} }

		public abstract void OnInit(HttpContext objHttpContext);
		public abstract void Render(HtmlTextWriter objTextWriter);
		public virtual void OnRetrieve(string cDefined_Code) {}
		public virtual void OnDefault() {}
		public virtual void OnAddNew() {}
		public virtual void OnUpdate() {}
		public virtual void OnDelete() {}
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) {}

		public virtual void Process()
		{
			int iColon = _ZZEventArgs.IndexOf(':');
			string cAction = iColon < 0 ? _ZZEventArgs : _ZZEventArgs.Substring(0, iColon);
			string cDefined = iColon < 0 ? "" : _ZZEventArgs.Substring(iColon + 1);
			switch (cAction)
			{
				case "":
				case "RETRIEVE": OnRetrieve(cDefined); break;
				case "DEFAULT": OnDefault(); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				default: OnUserDef(cAction, cDefined); break;
			}
		}
	}

	/// <summary>
	/// What a business call is asked to do: the defined code, event, status, sender, the rows a
	/// query returns (Top) and named data ("" for a name that is not set).
	/// </summary>
	public class XEventArgs
	{
		private string _UDEF_CODE = "";
		private string _Events = "";
		private string _STATUS_CODE = "";
		private string _Sender = "";
		private int _Top = 0;
		private VContexts _Data = new VContexts();

		public string UDEF_CODE { get{ return _UDEF_CODE;} set{ _UDEF_CODE = value;} }
		public string Events { get{ return _Events;} set{ _Events = value;} }
		public string STATUS_CODE { get{ return _STATUS_CODE;} set{ _STATUS_CODE = value;} }
		public string Sender { get{ return _Sender;} set{ _Sender = value;} }
		public int Top { get{ return _Top;} set{ _Top = value;} }
		public VContexts Data { get{ return _Data;} }
	}

	/// <summary>
	/// A business error: Name is the field, Logistic the message code, Refx the value.
	/// </summary>
	public class LogisticException : Exception
	{
		private string _Name = "";
		private string _Logistic = "";
		private string _Refx = "";

		public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
		{
			_Name = cName;
			_Logistic = cLogistic;
			_Refx = cRefx;
		}

		public string Name { get{ return _Name;} set{ _Name = value;} }
		public string Logistic { get{ return _Logistic;} set{ _Logistic = value;} }
		public string Refx { get{ return _Refx;} set{ _Refx = value;} }
	}

	/// <summary>
	/// Trace lines on standard error: Debug only while IXLELIN_DEBUG_LOG is true, Error always.
	/// </summary>
	public class ZZTrace
	{
		private static bool _IXLELIN_DEBUG_LOG = false;

		public static bool IXLELIN_DEBUG_LOG { get{ return _IXLELIN_DEBUG_LOG;} set{ _IXLELIN_DEBUG_LOG = value;} }

		public static void Debug(string cFile, string cText)
		{
			if (_IXLELIN_DEBUG_LOG) Console.Error.WriteLine(DateTime.Now.ToString("s") + " DEBUG " + cFile + " " + cText);
		}

		public static void Error(string cFile, string cText)
		{
			Console.Error.WriteLine(DateTime.Now.ToString("s") + " ERROR " + cFile + " " + cText);
		}

		public static void Error(string cFile, Exception objException)
		{
			Error(cFile, objException.ToString());
		}
	}
}
