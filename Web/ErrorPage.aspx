<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>出错了</title></head>
<body>
  <p>出错了：<%= HttpUtility.HtmlEncode(Request.QueryString["ErrorMessage"]) %></p>
  <p><a href="/Default.aspx">返回首页</a></p>
</body>
</html>
