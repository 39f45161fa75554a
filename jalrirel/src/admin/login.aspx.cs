/*
 * Admin login page. It looks up the typed user name, hashes the typed password the same way as the
 * stored ones and compares the two. On a match, forms authentication sets a session-only cookie
 * and redirects to the requested or default page. Otherwise it shows a message.
 */
namespace jalrirel.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using jalrirel.FrameWork;
	using jalrirel.FrameWork.DB;

	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tbUserName;
		protected System.Web.UI.WebControls.TextBox tbPassWord;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.WebControls.Literal lbMessage;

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
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
		}
		#endregion

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			//get user password from db
			DataTable dt = DbProvider.Instance().GetUser(tbUserName.Text);
			// An unknown user returns no rows, so the hash is never compared and the same message
			// appears.
			if(dt.Rows.Count > 0 && LoginChk.Encrypt(tbPassWord.Text) == dt.Rows[0]["password"].ToString())
			{
				FormsAuthentication.RedirectFromLoginPage(tbUserName.Text, false);
			}
			else
			{
				lbMessage.Text = "Wrong user name or password.";
			}
		}
	}
}
