/*
 * Admin form that creates one content item. On the first GET it fills the big-type dropdown, then
 * the small types of the first big type, and it refills the small types whenever the big type
 * changes. On submit it passes both selected ids, the text, the body and two flags to
 * DbProvider.AddContent, then returns to list.aspx.
 */
namespace jalrirel.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using jalrirel.FrameWork.DB;

	public class add : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList ddBigType;
		protected System.Web.UI.WebControls.DropDownList ddSmallType;
		protected System.Web.UI.WebControls.TextBox tbTitle;
		protected System.Web.UI.WebControls.TextBox tbIntro;
		protected System.Web.UI.WebControls.CheckBox chkAllowShow;
		protected FreeTextBoxControls.FreeTextBox ftbContent;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.CheckBox chkAllowComment;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first GET keeps the user's selections across postbacks;
			// rebinding would reset both dropdowns to their first item.
			if (!Page.IsPostBack)
			{
				//Get BigTypeList,Bind to DropDownList
				DataTable dtbigtype = DbProvider.Instance().GetBigTypeList();
				ddBigType.DataSource = dtbigtype;
				ddBigType.DataTextField = "bigtypename";
				ddBigType.DataValueField = "bigtypeid";
				ddBigType.DataBind();
				// DataBind has already copied the rows into list items, so the table is no longer
				// needed.
				dtbigtype.Clear();
				dtbigtype.Dispose();
				
				//The first time init the page,Get SmallTypeList,Bind to DropDownList
				DataTable dt = DbProvider.Instance().GetSmallTypeList(Convert.ToInt32(ddBigType.SelectedValue));
				// dt holds the children of the first big type, because SelectedValue right after
				// DataBind is the first item's id; with no big types it is empty and
				// Convert.ToInt32 throws FormatException.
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
			this.ddBigType.SelectedIndexChanged += new System.EventHandler(this.ddBigType_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs on a postback after Page_Load when the big type changes, refilling the small types
		/// so the submitted pair of ids belongs together.
		/// </summary>
		private void ddBigType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataTable dt = DbProvider.Instance().GetSmallTypeList(Convert.ToInt32(ddBigType.SelectedValue));
			ddSmallType.DataSource = dt;
			ddSmallType.DataTextField = "smalltypename";
			ddSmallType.DataValueField = "smalltypeid";
			ddSmallType.DataBind();
			dt.Clear();
			dt.Dispose();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
				// Runs after Page_Load on the submit postback; an empty dropdown yields "" and
				// Convert.ToInt32 throws FormatException before anything is stored.
				DbProvider.Instance().AddContent(Convert.ToInt32(ddBigType.SelectedValue),
												 Convert.ToInt32(ddSmallType.SelectedValue),
												 tbTitle.Text,
												 tbIntro.Text,
												 ftbContent.Text,
												 chkAllowShow.Checked,
												 chkAllowComment.Checked);
			// The redirect makes the browser load the list with a fresh GET, so a refresh does not
			// repost the form.
			Response.Redirect("list.aspx");
		}
	}
}
