<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewsCategoryList.aspx.cs" Inherits="GalleNor.admin.NewsCategoryList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>NewsCategoryList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:LinkButton ID="lbtnBank" runat="server" Text="Back" OnClick="lbtnBank_Click" />
        <asp:LinkButton ID="Lbtn_Add" runat="server" Text="Add" OnClick="Lbtn_Add_Click" />
        <asp:DropDownList ID="ddlform" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlform_SelectedIndexChanged">
            <asp:ListItem Value="9">全部</asp:ListItem>
            <asp:ListItem Value="1">信息文章</asp:ListItem>
            <asp:ListItem Value="3">信息产品</asp:ListItem>
        </asp:DropDownList>
        <asp:Panel ID="plConsultativeType" runat="server" Visible="false">
            Name: <asp:TextBox ID="txtName" runat="server" />
            Sequence: <asp:TextBox ID="txtSequence" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        </asp:Panel>
        <asp:GridView ID="gvConsultativeType" runat="server" AutoGenerateColumns="false" DataKeyNames="ID"
            OnRowDeleting="gvConsultativeType_RowDeleting" OnRowEditing="gvConsultativeType_RowEditing"
            OnRowUpdating="gvConsultativeType_RowUpdating" OnRowCancelingEdit="gvConsultativeType_RowCancelingEdit"
            OnRowDataBound="gvConsultativeType_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbxSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Name">
                    <ItemTemplate><%# Eval("Name") %></ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtNameEdit" runat="server" Text='<%# Eval("Name") %>' />
                        <asp:DropDownList ID="ddlformtype1edit" runat="server">
                            <asp:ListItem Value="0">0</asp:ListItem>
                            <asp:ListItem Value="1">1</asp:ListItem>
                        </asp:DropDownList>
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Sequence">
                    <ItemTemplate><%# Eval("Sequence") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtSequenceEdit" runat="server" Text='<%# Eval("Sequence") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
            </Columns>
        </asp:GridView>
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete selected" OnClick="btnDelete_Click" />
    </form>
</body>
</html>
