/*
 * Code-behind for the first guide page. Its load handler only sets the page title through the
 * master page; the postback branch is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InstanceController.ConfigurationDAL;
using InstanceController.RolesPerfMonDAL;

namespace InstanceConfigurer
{
    public partial class GuidePage1 : Page
    {

        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {
          

            Master.Page.Title = "Guide Page 1 - Instance Controller Administration";
           

            if (Page.IsPostBack)
            {

            }
        }

        #endregion Protected Methods
    }
}
