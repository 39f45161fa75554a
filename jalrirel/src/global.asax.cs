/*
 * Handles application events. Any request whose file name is a comma list matching a rule in
 * REWRITE_RULES is rewritten to the real page with a query string. When custom errors are on,
 * unhandled errors go to error.aspx.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace jalrirel
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Global()
        {
            InitializeComponent();
        }

        protected void Application_Start(Object sender, EventArgs e)
        {
        }

        protected void Session_Start(Object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            // Comma links such as Content,2005,3,8,12.aspx go to their page, each part a query value.
            string[] parts = System.IO.Path.GetFileNameWithoutExtension(Request.Path).Split(',');
            foreach (string rule in REWRITE_RULES)
            {
                string[] names = rule.Split(',');
                // A rule fits only when the link name matches (ignoring case) and there is one
                // link part per query name. For example, rss,3.aspx has two parts where the rss
                // rule needs three, so it stays unchanged, and index.aspx matches no rule. The
                // link names are all different, so at most one rule rewrites a request.
                if (parts.Length != names.Length - 1 || string.Compare(parts[0], names[0], true) != 0)
                    continue;
                string query = "";
                for (int i = 1; i < parts.Length; i++)
                    query += "&" + names[i + 1] + "=" + parts[i];
                Context.RewritePath(names[1] + ".aspx?" + query.Substring(1));
            }
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_Error(Object sender, EventArgs e)
        {
            // Without custom errors, the error is left to ASP.NET's default handling.
            if (Context != null && Context.IsCustomErrorEnabled)
            {
                Server.Transfer(ERROR_PAGE_LOCATION, false); // redirect page on Error 
            }
        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {

        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        private static readonly string ERROR_PAGE_LOCATION = "~/error.aspx";
        // link name, page, then the query names of the link's parts
        private static readonly string[] REWRITE_RULES = {
            "content,content_view,Year,Month,Day,postID",
            "list,content_list,bigtypeid,smalltypeid",
            "content_list_month,content_list_month,bigtypeid,smalltypeid,postyear,postmonth",
            "content_list_year,content_list_year,bigtypeid,smalltypeid,postyear",
            "rss,rss,bigtypeid,smalltypeid",
            "rss_year,rss_year,bigtypeid,smalltypeid,postyear",
            "rss_month,rss_month,bigtypeid,smalltypeid,postyear,postmonth",
            "comment,comment,postID"
        };
    }
}
