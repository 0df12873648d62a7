using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
	/// <summary>Each test gets a fresh database made from db/ixlelin.sql.</summary>
	public abstract class DbTest
	{
		/// <summary>
		/// System.Web puts its own configuration system in place, which reads a hosted site's
		/// Web.config; there is no site here, so the test host's App.config is put back.
		/// </summary>
		static DbTest()
		{
			FieldInfo oField = typeof(ConfigurationManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static).First(o => o.FieldType.Name == "IInternalConfigSystem");
			object oClient = oField.GetValue(null);
			RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
			oField.SetValue(null, oClient);
		}

		protected DbTest()
		{
			string cDir = Path.Combine(Path.GetTempPath(), "ixlelin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(cDir);
			AppDomain.CurrentDomain.SetData("DataDirectory", cDir);
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ixlelin.sql")));
		}

		/// <summary>Runs SQL on the test database; returns the first column of the first row.</summary>
		protected static string Sql(string cSql)
		{
			using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + AppDomain.CurrentDomain.GetData("DataDirectory") + "/ixlelin.db"))
			{
				oConnection.Open();
				using (SqliteCommand oCommand = new SqliteCommand(cSql, oConnection)) return Convert.ToString(oCommand.ExecuteScalar());
			}
		}

		protected static StreamContext Context() { return new StreamContext("IXLELIN"); }
	}

	/// <summary>
	/// Drives UID08024BUI as web/UID08024B.aspx does; Post sends back the page's fields, as the
	/// browser's form does, with the given changes.
	/// </summary>
	public class Screen
	{
		public string Html = "";

		public Screen Open(string cLiveBlock, string cMM_NO)
		{
			return Run(new Dictionary<string, string> { { "ZZLiveBlock", cLiveBlock }, { "ZZPanels:UID08024A:XMM_NO", cMM_NO } });
		}

		public Screen Post(params string[] cChanges)
		{
			Dictionary<string, string> oFields = new Dictionary<string, string>();
			foreach (Match oInput in Regex.Matches(Html, "<input type=\"(?:hidden|text|date)\" name=\"([^\"]*)\" value=\"([^\"]*)\"")) oFields[Decode(oInput.Groups[1].Value)] = Decode(oInput.Groups[2].Value);
			foreach (Match oSelect in Regex.Matches(Html, "<select name=\"([^\"]*)\">.*?(?:<option value=\"([^\"]*)\" selected|</select>)")) oFields[oSelect.Groups[1].Value] = Decode(oSelect.Groups[2].Value);
			foreach (Match oMemo in Regex.Matches(Html, "<textarea name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>")) oFields[oMemo.Groups[1].Value] = Decode(oMemo.Groups[2].Value);
			foreach (string cChange in cChanges) oFields[cChange.Substring(0, cChange.IndexOf('='))] = cChange.Substring(cChange.IndexOf('=') + 1);
			return Run(oFields);
		}

		/// <summary>Posts an event as a toolbar button does: ZZEventArgs and the status it leads to.</summary>
		public Screen Event(string cArgs, string cStatus, params string[] cChanges)
		{
			return Post(new[] { "ZZEventArgs=" + cArgs, "ZZEventStatus=" + cStatus }.Concat(cChanges).ToArray());
		}

		/// <summary>Comes back to the tab from another screen, which posts only the live block and the panel store.</summary>
		public Screen ComeBack()
		{
			Dictionary<string, string> oFields = Regex.Matches(Html, "name=\"(ZZPanels:[^\"]*)\" value=\"([^\"]*)\"").Cast<Match>().ToDictionary(o => Decode(o.Groups[1].Value), o => Decode(o.Groups[2].Value));
			oFields["ZZLiveBlock"] = this["ZZLiveBlock"];
			oFields["ZZEventArgs"] = "RETRIEVE:ACTIVETAB";
			return Run(oFields);
		}

		private Screen Run(Dictionary<string, string> oFields)
		{
			string cQuery = String.Join("&", oFields.Select(o => Uri.EscapeDataString(o.Key) + "=" + Uri.EscapeDataString(o.Value)).ToArray());
			StringWriter oWriter = new StringWriter();
			HttpContext.Current = new HttpContext(new HttpRequest("UID08024B.aspx", "http://localhost/UID08024B.aspx", cQuery), new HttpResponse(oWriter));
			UID08024BUI objAction = new UID08024BUI();
			objAction.OnInit(HttpContext.Current);
			objAction.Process();
			objAction.Render(new HtmlTextWriter(oWriter));
			Html = oWriter.ToString();
			return this;
		}

		private static string Decode(string cText) { return WebUtility.HtmlDecode(cText); }

		/// <summary>The value of a field the page writes.</summary>
		public string this[string cName]
		{
			get{ Match oMatch = Regex.Match(Html, "name=\"" + Regex.Escape(cName) + "\" value=\"([^\"]*)\""); return oMatch.Success ? Decode(oMatch.Groups[1].Value) : null; }
		}

		public string Messages { get{ return Decode(Regex.Match(Html, "<ul class=\"msg\">(.*?)</ul>").Groups[1].Value); } }
		public string Buttons { get{ return String.Join(",", Regex.Matches(Regex.Match(Html, "<div class=\"toolbar\">(.*?)</div>").Value, "name=\"([A-Z_]+)\"").Cast<Match>().Select(o => o.Groups[1].Value).ToArray()); } }
		/// <summary>The line keys of the list rows, the marked row with a '*'.</summary>
		public string ListRows
		{
			get{ return String.Join(",", Regex.Matches(Regex.Match(Html, "<table class=\"list\">.*?</table>").Value, "<tr( class=\"cur\")?[^>]*><td>([^<]*)</td>").Cast<Match>().Select(o => o.Groups[2].Value.Substring(12) + (o.Groups[1].Success ? "*" : "")).ToArray()); }
		}
	}
}
