/*
 * Admin page for small types. It can add one under a chosen big type, remove the selected one, or
 * rename it and move it under another big type. Each button calls one DbProvider method, then
 * writes a script that shows an alert and reloads the page with a GET. That reload lets the
 * first-load branch rebind every dropdown with the change.
 */
namespace jalrirel.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using jalrirel.FrameWork.DB;

	public class smalltype_manage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddBigType;
		protected System.Web.UI.WebControls.TextBox tbSmallType;
		protected System.Web.UI.WebControls.DropDownList ddSmallType;
		protected System.Web.UI.WebControls.Button btnModify;
		protected System.Web.UI.WebControls.Button btnRemove;
		protected System.Web.UI.WebControls.TextBox tbNewTypeName;
		protected System.Web.UI.WebControls.DropDownList ddBigType1;
		protected System.Web.UI.WebControls.Button Button1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Added on every request so the remove button always asks for confirmation in the
			// browser; declining makes the handler return false, which cancels the postback.
			btnRemove.Attributes.Add("onclick","return confirm('are you sure to remove it?')");
			if (!Page.IsPostBack)
			{
				//Get BigTypeList,Bind to DropDownList
				DataTable dtbigtype = DbProvider.Instance().GetBigTypeList();
				ddBigType.DataSource = dtbigtype;
				ddBigType.DataTextField = "bigtypename";
				ddBigType.DataValueField = "bigtypeid";
				ddBigType.DataBind();

				// One table feeds both big-type lists: ddBigType picks the parent for a new small
				// type, and ddBigType1 the new parent when modifying. It is cleared only after
				// both binds.
				ddBigType1.DataSource = dtbigtype;
				ddBigType1.DataTextField = "bigtypename";
				ddBigType1.DataValueField = "bigtypeid";
				ddBigType1.DataBind();
				dtbigtype.Clear();
				dtbigtype.Dispose();

				DataTable dt = DbProvider.Instance().GetSmallTypeListAll();
				ddSmallType.DataSource = dt;
				ddSmallType.DataTextField = "smalltypename";
				ddSmallType.DataValueField = "smalltypeid";
				ddSmallType.DataBind();
				dt.Clear();
				dt.Dispose();
			}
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			DbProvider.Instance().AddSmallType(Convert.ToInt32(ddBigType.SelectedValue),tbSmallType.Text);


			// Written during the event handler, the script lands ahead of the page markup, so the
			// alert shows before location.href reloads the page.
			Response.Write("<script>alert('Add it OK');location.href='smalltype_manage.aspx';</script>");
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			DbProvider.Instance().DelSmallType(Convert.ToInt32(ddSmallType.SelectedValue));
			Response.Write("<script>alert('Remove it OK');location.href='smalltype_manage.aspx';</script>");
		}

		private void btnModify_Click(object sender, System.EventArgs e)
		{
			// Arguments are the small type id, the new parent big type id and the new name, in
			// that order.
			DbProvider.Instance().ModifySmallType(Convert.ToInt32(ddSmallType.SelectedValue),Convert.ToInt32(ddBigType1.SelectedValue),tbNewTypeName.Text);

			Response.Write("<script>alert('Modify it OK');location.href='smalltype_manage.aspx';</script>");
		}
	}
}
