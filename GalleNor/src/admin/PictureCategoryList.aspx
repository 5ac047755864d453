<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PictureCategoryList.aspx.cs" Inherits="GalleNor.admin.PictureCategoryList" %>
<%@ Register Src="~/PageControl.ascx" TagName="PageControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PictureCategoryList</title>
    <script type="text/javascript" src="/js/GalleNor.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>
            Name: <asp:TextBox ID="txtName" runat="server" />
            Sequence: <asp:TextBox ID="txtSequence" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        </p>
        <asp:LinkButton ID="Lbtn_Add" runat="server" Text="Show list" OnClick="Lbtn_Add_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Hide list" OnClick="btnCancel_Click" />
        <asp:GridView ID="gvConsultativeType" runat="server" AutoGenerateColumns="false" DataKeyNames="TypeID,TypeURL"
            OnRowDeleting="gvConsultativeType_RowDeleting" OnRowEditing="gvConsultativeType_RowEditing"
            OnRowUpdating="gvConsultativeType_RowUpdating" OnRowCancelingEdit="gvConsultativeType_RowCancelingEdit"
            OnRowDataBound="gvConsultativeType_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chk_Select" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Name">
                    <ItemTemplate><%# Eval("TypeName") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtColumnName" runat="server" Text='<%# Eval("TypeName") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Sequence">
                    <ItemTemplate><%# Eval("Sequence") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtSortId" runat="server" Text='<%# Eval("Sequence") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Parent">
                    <ItemTemplate><%# Eval("FatherID") %></ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="ddlsource" runat="server">
                            <asp:ListItem Value="0">0</asp:ListItem>
                        </asp:DropDownList>
                    </EditItemTemplate>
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
