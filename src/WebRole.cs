/*
 * Azure role entry point. OnStart runs the base startup and returns true so the role starts, while
 * storage setup is left to the first request in Global.
 */
using System.Web;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.Diagnostics;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.StorageClient;


namespace InstanceConfigurer
{
    public class WebRole : RoleEntryPoint 
    {
        #region Public Methods

        public override bool OnStart()
        {
            base.OnStart();
            return true;
        }

      
        #endregion Public Methods
    }
}
