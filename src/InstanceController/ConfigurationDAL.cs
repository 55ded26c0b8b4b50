/*
 * Holds one controlled role's scaling configuration as a table row, with read, update and delete
 * handed to the shared AzureTable base. That base keeps the table in a static field, so
 * SetAzureTableContextDefaults on AzureTableInitialization has to run before any of these methods
 * can reach storage.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace InstanceController.ConfigurationDAL
{
    public enum ServiceDeploymentSlot
    {
        Staging,
        Production
    }

    public class ConfigurationDataModel : TableEntity
    {
        public ConfigurationDataModel()
        {
        }

        public ConfigurationDataModel(string partitionKey, string rowKey) : base(partitionKey, rowKey)
        {
        }

        public string SubscriptionID { get; set; }
        public string CertificateThumbPrint { get; set; }
        public string StorageServiceName { get; set; }
        public string HostServiceName { get; set; }
        public string RoleName { get; set; }
        public string DeploymentID { get; set; }
        public string Slot { get; set; }
        public int MaxInstances { get; set; }
        public int MinInstances { get; set; }
        public int IncrementStepValue { get; set; }
        public int DecrementStepValue { get; set; }
        public int ManualInstances { get; set; }
        public bool ManualMode { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// This empty subclass fixes T to ConfigurationDataModel, so this layer gets its own static
    /// table field, apart from the other layers' fields.
    /// </summary>
    public class AzureTableInitialization : AzureTable<ConfigurationDataModel>
    {
    }

    public static class ConfigurationDataMethods
    {
        /// <summary>Returns null when the row is missing.</summary>
        public static ConfigurationDataModel ReadRow(string partitionKey, string rowKey)
        {
            return AzureTableInitialization.Read(partitionKey, rowKey);
        }

        public static bool UpdateConfiguration(ConfigurationDataModel model, bool force)
        {
            return AzureTableInitialization.Update(model, force);
        }

        public static bool DeleteConfiguration(ConfigurationDataModel model, bool force)
        {
            // Passing group as false deletes only this row. Without force, the stored ETag must
            // match the model's, and a storage error makes the delete return false.
            return AzureTableInitialization.Delete(model, force, false);
        }
    }
}
