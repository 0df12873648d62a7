<%@ Page Language="C#" %>
<script runat="server">
	// The start of the screen: the action builds, runs and writes the page of each request.
	protected override void Render(HtmlTextWriter objTextWriter)
	{
		Ixlelin.UserPanel.UID08024BUI objAction = new Ixlelin.UserPanel.UID08024BUI();
		objAction.OnInit(Context);
		objAction.Process();
		objAction.Render(objTextWriter);
	}
</script>
