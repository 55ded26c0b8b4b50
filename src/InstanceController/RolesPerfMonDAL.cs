/*
 * Stores each counter's scaling settings, its thresholds and intervals, as one row per
 * subscription and counter. Read, update and delete are handed to the shared AzureTable base.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace InstanceController.RolesPerfMonDAL
{
    /// <summary>Partitioned by subscription; the row key is the counter's friendly name.</summary>
    public class CounterSettingsDataModel : TableEntity
    {
        public CounterSettingsDataModel()
        {
        }

        public CounterSettingsDataModel(string partitionKey, string rowKey) : base(partitionKey, rowKey)
        {
        }

        public string CounterName { get; set; }
        public int IncThreshold { get; set; }
        public int DecThreshold { get; set; }
        public int PaddingSeconds { get; set; }
        public int PriorityLevel { get; set; }
        public int PollingInterval { get; set; }
        public int FastAttack { get; set; }
        public int LongInterval { get; set; }
        public int ShortInterval { get; set; }
        public int SpinUpDelay { get; set; }
    }

    /// <summary>
    /// Closes AzureTable over CounterSettingsDataModel, which gives this layer its own static
    /// table, set through SetAzureTableContextDefaults.
    /// </summary>
    public class AzureTableInitialization : AzureTable<CounterSettingsDataModel>
    {
    }

    public static class CounterSettingsDataMethods
    {
        /// <summary>Returns null when the row is missing.</summary>
        public static CounterSettingsDataModel Read(string partitionKey, string rowKey)
        {
            return AzureTableInitialization.Read(partitionKey, rowKey);
        }

        public static bool UpdateCounterSettings(CounterSettingsDataModel model, bool force)
        {
            return AzureTableInitialization.Update(model, force);
        }

        public static bool DeleteCounterSettings(CounterSettingsDataModel model, bool force, bool group)
        {
            // When group is true, every row in the model's partition is deleted, so only its
            // PartitionKey matters. An empty partition gives false.
            return AzureTableInitialization.Delete(model, force, group);
        }
    }
}
