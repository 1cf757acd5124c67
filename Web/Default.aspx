<%@ Page Language="C#" %>
<%@ Import Namespace="BLL" %>
<script runat="server">
    // 示例：页面如何使用各层——登录（Authentication），登录后显示真实姓名与通知数（PopupManager），退出
    protected void SignIn(object sender, EventArgs e)
    {
        if (UserName.Text.Trim() == "" || PassWord.Text == "")
        {
            Message.Text = "请输入用户名和密码。";
        }
        else if (new Authentication().UserLogin(UserName.Text.Trim(), PassWord.Text) == 0)
        {
            Message.Text = "用户名或密码错误。";
        }
    }

    protected void SignOut(object sender, EventArgs e)
    {
        new Authentication().UserLogOut();
    }

    protected override void OnPreRender(EventArgs e)
    {
        SignInPanel.Visible = Session["UserName"] == null;
        UserPanel.Visible = !SignInPanel.Visible;
        if (UserPanel.Visible)
        {
            PopupManager popup = new PopupManager();
            RealName.Text = HttpUtility.HtmlEncode(popup.getRealName());
            Counts.Text = "<li>待审核的年计划：" + popup.getEvaluateQuarterPlan() + "</li>"
                + "<li>待审核的月计划：" + popup.getEvaluateMonthPlan() + "</li>"
                + "<li>待审核的周计划：" + popup.getEvaluateWeekPlan() + "</li>"
                + "<li>退回的月计划：" + popup.getMonthPlanReturn() + "</li>"
                + "<li>退回的周计划：" + popup.getWeekPlanRetrun() + "</li>"
                + "<li>月工作提醒：" + popup.getMonthRemind() + "</li>"
                + "<li>周工作提醒：" + popup.getWeekRemind() + "</li>";
        }
        base.OnPreRender(e);
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>计划管理系统</title></head>
<body>
  <form runat="server">
    <asp:Panel ID="SignInPanel" runat="server">
      用户名 <asp:TextBox ID="UserName" runat="server" />
      密码 <asp:TextBox ID="PassWord" TextMode="Password" runat="server" />
      <asp:Button ID="SignInButton" Text="登录" OnClick="SignIn" runat="server" />
    </asp:Panel>
    <asp:Panel ID="UserPanel" runat="server">
      <p>欢迎，<asp:Label ID="RealName" runat="server" />
        <asp:Button ID="SignOutButton" Text="退出" OnClick="SignOut" runat="server" /></p>
      <ul><asp:Literal ID="Counts" runat="server" /></ul>
    </asp:Panel>
    <p><asp:Label ID="Message" EnableViewState="false" runat="server" /></p>
  </form>
</body>
</html>
