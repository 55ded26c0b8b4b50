using Microsoft.WindowsAzure.Storage.Table;

namespace InstanceController.WADPerformanceCountersDAL
{
    /// <summary>The diagnostics performance-counter rows, written by Azure Diagnostics.</summary>
    public class AzureTableInitialization : AzureTable<DynamicTableEntity>
    {
    }

    public static class WADPerformanceCountersDataMethods
    {
        /// <summary>Deletes every row of the table; false on a storage error.</summary>
        public static bool ClearAllTableRows()
        {
            return AzureTableInitialization.ClearAllTableRows();
        }
    }
}
