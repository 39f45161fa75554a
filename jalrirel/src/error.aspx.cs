/*
 * Error page reached through Server.Transfer from Global.Application_Error. It reads the last
 * server error and shows a not-found image and text for a missing file, or else the HTML-encoded
 * message, then clears the error. A default message appears when no error is pending, as when the
 * page is opened directly.
 */
using System;
using System.Text;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace jalrirel
{
    public class error : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Image ErrorImage;
        protected System.Web.UI.WebControls.Label lbErrorMessage;

        private void Page_Load(object sender, System.EventArgs e)
        {
            string errorMessage = "没有详细错误信息，请与管理员联系.";

            System.Text.StringBuilder errorMsg = new System.Text.StringBuilder();
            System.Exception lastError = Server.GetLastError();
            // GetBaseException returns the innermost exception, so the loop starts from the root
            // cause.
            System.Exception exp = lastError != null ? lastError.GetBaseException() : null;

            // 不断遍历异常对象的InnerException属性，获取所有的异常消息提示
            while (exp != null)
            {
                if (exp is System.IO.FileNotFoundException)
                {
                    errorMsg.Append("<p>系统找不到这个页面。</p>");
                    ErrorImage.ImageUrl = "images/system_error_404.gif";
                }
                else
                {
                    errorMsg.AppendFormat("<p>{0}</p>", Server.HtmlEncode(exp.Message));
                }
                exp = exp.InnerException;
            }

            // Clearing the error ends its handling here, so ASP.NET does not go on to produce its
            // own error output.
            Server.ClearError();
            if (errorMsg.Length == 0)
            {
                errorMsg.Append(errorMessage);
            }
            lbErrorMessage.Text = errorMsg.ToString();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
