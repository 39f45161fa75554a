/*
 * Changes the signed-in user's password. The old password is encrypted with LoginChk.Encrypt and
 * compared with the stored value that the elrario_GetUser procedure returns. Only on a match is
 * the new password encrypted the same way and saved through DbProvider.ModifyUser.
 */
namespace jalrirel.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;
	using jalrirel.FrameWork;
	using jalrirel.FrameWork.DB;

	public class user : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tbPassWord_Old;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox tbPassWord_New_1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox tbPassWord_New_2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Button btSubmit;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		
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
			this.btSubmit.Click += new System.EventHandler(this.btSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btSubmit_Click(object sender, System.EventArgs e)
		{
			string oldPassword = tbPassWord_Old.Text;
			string newPassword = tbPassWord_New_1.Text;
			// Stored passwords are compared in encrypted form, so the typed one goes through the
			// same Encrypt before the check.
			oldPassword = jalrirel.FrameWork.LoginChk.Encrypt(oldPassword);

			//get user password from db
			string sql;
			string strConnection;
			SqlParameter[] parameters;
			DataTable dt;
			sql = "elrario_GetUser";
			strConnection = ConfigurationSettings.AppSettings["strConnection"];
			parameters = new SqlParameter[1];
			// The user is identified by the forms-authentication name, not by any field on the
			// form.
			parameters[0] = SqlHelper.MakeInParam("@username",System.Data.SqlDbType.NVarChar,50, HttpContext.Current.User.Identity.Name);
			dt = jalrirel.FrameWork.DB.SqlHelper.ExecuteDataTable(strConnection,CommandType.StoredProcedure,sql,parameters);
			// Assumes the procedure returns at least one row; with none, Rows[0] throws
			// IndexOutOfRangeException.
			if(oldPassword == dt.Rows[0]["password"].ToString())
			{
				newPassword = jalrirel.FrameWork.LoginChk.Encrypt(newPassword);
				DbProvider.Instance().ModifyUser(HttpContext.Current.User.Identity.Name,newPassword);
				// The result is shown as a script alert on the same page: this one follows a saved
				// password, and the one below follows a wrong old password.
				Response.Write("<script>alert('密码已更新！')</script>");
			}
			else
			{
				Response.Write("<script>alert('您的旧密码输入有误！')</script>");
			}

		}

		

		
	}
}
