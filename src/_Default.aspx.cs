/*
 * Code-behind for the home page. Its load handler only sets the page title through the master
 * page, and its postback branch does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InstanceController.ConfigurationDAL;
using InstanceController.RolesPerfMonDAL;

namespace InstanceConfigurer
{
    public partial class _Default : Page
    {

        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {
          

            Master.Page.Title = "Instance Controller Administration - Home";
           

            if (Page.IsPostBack)
            {
                


            }
        }

        #endregion Protected Methods
    }
}
