/*
 * Replaces the action attribute in a control's rendered markup with the current request's raw URL.
 * The adapter renders its control through RewriteFormHtmlTextWriter, which intercepts
 * WriteAttribute. A flag in HttpContext.Items, which lasts one request, limits the rewrite to the
 * first action attribute written in that request.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls;

public class FormRewriterControlAdapter : ControlAdapter {
    protected override void Render(HtmlTextWriter writer) {
        base.Render(new RewriteFormHtmlTextWriter(writer));
    }
}

public class RewriteFormHtmlTextWriter : HtmlTextWriter {

    public RewriteFormHtmlTextWriter(HtmlTextWriter writer)
        : base(writer) {
        InnerWriter = writer.InnerWriter;
    }

    public RewriteFormHtmlTextWriter(System.IO.TextWriter writer)
        : base(writer) {
        InnerWriter = writer;
    }

    public override void WriteAttribute(string name, string value, bool fEncode) {
        if (name == "action") {
            HttpContext context = HttpContext.Current;

            // Any later action attribute in the same request keeps its original value because the
            // flag is already set.
            if (context.Items["ActionAlreadyRewritten"] == null) {
                value = context.Request.RawUrl;
                context.Items["ActionAlreadyRewritten"] = true;
            }
        }
        base.WriteAttribute(name, value, fEncode);
    }

}
