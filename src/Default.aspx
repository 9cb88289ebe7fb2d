<%@ Page Language="C#" AutoEventWireup="true" Inherits="TopNews.HomePage" %>
<%@ Register TagPrefix="uc" TagName="TopNews" Src="~/TopNews.ascx" %>
<!DOCTYPE html>
<html>
<head><title>Top News</title></head>
<body>
    <form id="form1" runat="server">
        <uc:TopNews ID="TopNews1" runat="server" />
    </form>
</body>
</html>
