<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PageCategoryList.aspx.cs" Inherits="GalleNor.admin.PageCategoryList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PageCategoryList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:LinkButton ID="lbtnBank" runat="server" Text="Back" OnClick="lbtnBank_Click" />
        <p>
            Name: <asp:TextBox ID="txtName" runat="server" />
            Sequence: <asp:TextBox ID="txtSequence" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        </p>
        <asp:GridView ID="gvConsultativeType" runat="server" AutoGenerateColumns="false" DataKeyNames="subtype_id,subType_id"
            OnRowDeleting="gvConsultativeType_RowDeleting" OnRowEditing="gvConsultativeType_RowEditing"
            OnRowUpdating="gvConsultativeType_RowUpdating" OnRowCancelingEdit="gvConsultativeType_RowCancelingEdit"
            OnRowDataBound="gvConsultativeType_RowDataBound" OnRowCommand="gvConsultativeType_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="Check" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Name">
                    <ItemTemplate><%# Eval("subtype_name") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="TxtName" runat="server" Text='<%# Eval("subtype_name") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Sequence">
                    <ItemTemplate><%# Eval("Sequence") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txttaxis" runat="server" Text='<%# Eval("Sequence") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnMenu" runat="server" Text="Add menu" CommandName="menu" CommandArgument='<%# Eval("subtype_id") %>' />
                        <asp:LinkButton ID="lbtnMenuDel" runat="server" Text="Remove menu" CommandName="del" CommandArgument='<%# Eval("subtype_id") %>' />
                        <asp:LinkButton ID="LinkButton1" runat="server" Text="Edit" CommandName="Edit" />
                        <asp:LinkButton ID="LinkButton2" runat="server" Text="Delete" CommandName="Delete" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="LinkButton3" runat="server" Text="Update" CommandName="Update" />
                        <asp:LinkButton ID="LinkButton4" runat="server" Text="Cancel" CommandName="Cancel" />
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Label ID="lblMessage" runat="server" Visible="false" />
        <uc:PageControl ID="PageControl1" runat="server" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete selected" OnClick="btnDelete_Click" />
    </form>
</body>
</html>
