/*
 * Home page. It binds one repeater to GetContentList with no big or small type (both ids 0) and a
 * count of 15, then releases the table, since DataBind has already built the repeater items.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using jalrirel.FrameWork.DB;

namespace jalrirel
{
	public class index : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater rpList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			DataTable dtList = DbProvider.Instance().GetContentList(0,0,15);

			rpList.DataSource = dtList;
			rpList.DataBind();
            dtList.Clear();
            dtList.Dispose();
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
