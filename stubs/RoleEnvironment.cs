// Stand-in for the Azure role host (Microsoft.WindowsAzure.ServiceRuntime): the role's service
// configuration is the ServiceConfiguration.cscfg in the site's folder; no fabric is behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public static class RoleEnvironment
    {
        private static readonly string ConfigurationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceConfiguration.cscfg");

        public static readonly string DeploymentId = Guid.NewGuid().ToString("N");

        public static bool IsAvailable
        {
            get { return File.Exists(ConfigurationPath); }
        }

        /// <summary>Never raised: the stand-in's configuration does not change while it runs.</summary>
        public static event EventHandler<RoleEnvironmentChangedEventArgs> Changed;

        public static string GetConfigurationSettingValue(string configurationSettingName)
        {
            return XDocument.Load(ConfigurationPath).Descendants()
                .Where(setting => setting.Name.LocalName == "Setting" && (string)setting.Attribute("name") == configurationSettingName)
                .Select(setting => (string)setting.Attribute("value"))
                .Single();
        }

        public static void RequestRecycle()
        {
            HttpRuntime.UnloadAppDomain();
        }
    }

    public class RoleEnvironmentChangedEventArgs : EventArgs
    {
        public IEnumerable<object> Changes { get; set; }
    }

    public class RoleEnvironmentConfigurationSettingChange
    {
        public string ConfigurationSettingName { get; set; }
    }

    public abstract class RoleEntryPoint
    {
        public virtual bool OnStart()
        {
            return true;
        }
    }
}
