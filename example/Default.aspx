<%@ Page Language="C#" %>
<%@ Register Assembly="Evvirix.Web.TagCloud" Namespace="Evvirix.Web.TagCloud" TagPrefix="ev" %>
<html>
<head><title>Tag cloud</title></head>
<body>
	<ev:TagCloudControl ID="Cloud" runat="server" Legend="Default.aspx" Url="Default.aspx?tag={0}"
		Text="Clouds drift over the hills. A cloud stops, the clouds keep moving; rain is stopping
			and the rain stops. Stop, rain! It's clouds, rain, hills and more hills!" />
</body>
</html>
