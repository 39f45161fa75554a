/*
 * Admin list of content filtered by small type. The smalltypeid query value picks the filter, and
 * a page field keeps it for the paging handler. Changing the dropdown redirects with a new filter,
 * and deleting a row redirects back to the unfiltered list.
 */
namespace jalrirel.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using jalrirel.FrameWork;
	using jalrirel.FrameWork.DB;

	public class list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DropDownList ddSmallType;
		
		private string smallTypeID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Read on every request, postbacks included, so DataGrid_Page uses the same filter; an
			// absent or empty value becomes "0", which also leaves the dropdown without a preset
			// choice.
			smallTypeID = Request.QueryString["smalltypeid"];   
			if (smallTypeID == null || smallTypeID == "")
				smallTypeID = "0";
			if (!Page.IsPostBack)
			{
				DataTable myData = DbProvider.Instance().GetContentAdmin(Convert.ToInt32(smallTypeID)); 
				DataGrid1.DataSource = myData;
				DataGrid1.DataBind();
				myData.Clear();
				myData.Dispose();

				DataTable dt =  DbProvider.Instance().GetSmallTypeListAll();
				ddSmallType.DataSource = dt;
				ddSmallType.DataTextField = "smalltypename";
				ddSmallType.DataValueField = "smalltypeid";
				// Assigned before DataBind so it applies to the newly bound items; smalltypeid=7
				// preselects the item whose value is "7".
				if (smallTypeID != "0")
					ddSmallType.SelectedValue = smallTypeID;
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
			this.ddSmallType.SelectedIndexChanged += new System.EventHandler(this.ddSmallType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public void DataGrid_Page(Object sender, DataGridPageChangedEventArgs e) 
		{
			// The grid shows whichever page CurrentPageIndex names at bind time, so the index is
			// changed first and the data is fetched and bound again.
			this.DataGrid1.CurrentPageIndex = e.NewPageIndex;
			try 
			{
				DataTable myData = DbProvider.Instance().GetContentAdmin(Convert.ToInt32(smallTypeID)); 
				DataGrid1.DataSource = myData;
				DataGrid1.DataBind();
				myData.Clear();
				myData.Dispose();
			}
			catch (System.Data.SqlClient.SqlException ex) 
			{
				throw(new Exception(ex.Message));
			}
		}

		public void DataGrid_Delete(Object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
		{ 
			// The content id is taken from the text of the row's first cell, so the grid's first
			// column has to hold it.
			string id;
			//Get item index's content 
			id = e.Item.Cells[0].Text; 
			//Remove db item 
			DbProvider.Instance().DelContent(Convert.ToInt32(id));

			this.DataGrid1.CurrentPageIndex = 0;
			DataGrid1.EditItemIndex = -1;
			Response.Redirect("list.aspx");
		}

		private void ddSmallType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Redirecting turns the change into a GET carrying the new filter, which the
			// first-load branch of Page_Load then handles.
			Response.Redirect("list.aspx?smalltypeid=" + ddSmallType.SelectedValue);
		}

	
	}
}
