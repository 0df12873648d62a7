using System;
using Ixlelin.Framework.Util;

namespace Dot.StreamObject.SysEnv
{
	/// <summary>
	/// The live sessions (table ZZLIVETM): a live block gives its LOGON_ID and LOGON_LANG. The
	/// table stands in for the sign-in screen, which is not part of this project.
	/// </summary>
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		private string _DbName = "";

		public static XLiveManagement getInstance() { return _Instance; }

		public string DbName { get{ return _DbName;} set{ _DbName = value;} }

		public VContexts this[string cLiveBlock]
		{
			get
			{
				StreamContext objTrans = new StreamContext(_DbName);
				try
				{
					foreach (VContexts oRow in objTrans.Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVETM WHERE LIVE_BLOCK = @p0", cLiveBlock)) return oRow;
					return new VContexts();
				}
				finally
				{
					objTrans.Close();
				}
			}
		}
	}
}
