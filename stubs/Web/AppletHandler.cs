// Stand-in for the host program: the handler Applet.axd (registered in Web.config). Without
// arguments it shows the home page, whose links start the module's top-level applets (the setting
// HomeApplets: "Title=Type;..."); ?start=Type starts one; ?v=N shows a view that is a user control
// (or a control class) in a plain page.
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    public class AppletHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            AppletSession session = AppletSession.Get(context);
            string start = context.Request.QueryString["start"];
            if (context.Request.QueryString["v"] != null)
            {
                ((IHttpHandler)new Page()).ProcessRequest(context);
                return;
            }
            if (start != null)
            {
                session.CloseAll();
                session.Start((VisualApplet)VisualApplet.Create(start), new object[0]);
                session.SaveAll();
                context.Response.Redirect(session.Top == null ? context.Request.Path : session.Top.Address, false);
                return;
            }
            context.Response.ContentType = "text/html";
            context.Response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Home</title></head><body><h3>Home</h3><ul>");
            foreach (string item in (ConfigurationManager.AppSettings["HomeApplets"] ?? "").Split(';'))
            {
                string[] p = item.Split('=');
                if (p.Length == 2)
                    context.Response.Write("<li><a href=\"?start=" + HttpUtility.UrlEncode(p[1].Trim()) + "\">" + HttpUtility.HtmlEncode(p[0].Trim()) + "</a></li>");
            }
            context.Response.Write("</ul></body></html>");
        }
    }
}
