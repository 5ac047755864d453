// Stand-in for the FCKeditor.Net control (FredCK.FCKeditorV2), outside code that can't be had here:
// a plain textarea that renders Value and reads the posted text back. No rich-text editing.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : Control, IPostBackDataHandler
    {
        public string Value
        {
            get { return (string)ViewState["Value"] ?? ""; }
            set { ViewState["Value"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea name=\"" + UniqueID + "\" id=\"" + ClientID + "\" rows=\"12\" cols=\"80\">" + HttpUtility.HtmlEncode(Value) + "</textarea>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Value = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
