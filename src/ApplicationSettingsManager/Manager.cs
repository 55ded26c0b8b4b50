using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;

namespace ApplicationSettingsManager
{
    public class Manager
    {
        /// <summary>The site's appSettings (Web.config).</summary>
        public NameValueCollection AppSettings
        {
            get { return ConfigurationManager.AppSettings; }
        }
    }

    public static class DynamicObjectMethods
    {
        /// <summary>
        /// Sets each public settable property of target from the source key of its name, where
        /// that key is present, and returns target.
        /// </summary>
        public static T GetServiceSourcePropertyValues<T>(T target, NameValueCollection source)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string value = source[property.Name];
                if (property.CanWrite && value != null)
                {
                    property.SetValue(target, value, null);
                }
            }
            return target;
        }
    }
}
