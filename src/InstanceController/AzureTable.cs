using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

namespace InstanceController
{
    /// <summary>
    /// The table work shared by the four data layers; each layer's model type keeps its own table.
    /// A forced write or delete ignores the stored row's version (ETag "*"), and a forced update
    /// inserts the row when it is missing; otherwise only the version the model was read with is
    /// changed.
    /// </summary>
    public abstract class AzureTable<T> where T : ITableEntity, new()
    {
        private static CloudTable _table;

        private static CloudTable GetTable(string connectionStringSetting, string tableName)
        {
            return Microsoft.WindowsAzure.CloudStorageAccount.FromConfigurationSetting(connectionStringSetting)
                .CreateCloudTableClient().GetTableReference(tableName);
        }

        public static void SetAzureTableContextDefaults(string connectionStringSetting, string tableName)
        {
            _table = GetTable(connectionStringSetting, tableName);
        }

        public static bool InitializeTables(string connectionStringSetting, string tableName)
        {
            try
            {
                GetTable(connectionStringSetting, tableName).CreateIfNotExists();
                return true;
            }
            catch (StorageException)
            {
                return false;
            }
        }

        internal static T Read(string partitionKey, string rowKey)
        {
            return (T)_table.Execute(TableOperation.Retrieve<T>(partitionKey, rowKey)).Result;
        }

        internal static bool Update(T model, bool force)
        {
            try
            {
                _table.Execute(force ? TableOperation.InsertOrReplace(model) : TableOperation.Replace(model));
                return true;
            }
            catch (StorageException)
            {
                return false;
            }
        }

        /// <summary>With group, every row of the model's partition; false when none was deleted.</summary>
        internal static bool Delete(T model, bool force, bool group)
        {
            IEnumerable<DynamicTableEntity> rows = group
                ? _table.ExecuteQuery(new TableQuery<DynamicTableEntity>().Where(
                    TableQuery.GenerateFilterCondition("PartitionKey", QueryComparisons.Equal, model.PartitionKey)))
                : new[] { new DynamicTableEntity(model.PartitionKey, model.RowKey) { ETag = model.ETag } };
            return DeleteRows(rows, force) > 0;
        }

        internal static bool ClearAllTableRows()
        {
            return DeleteRows(_table.ExecuteQuery(new TableQuery<DynamicTableEntity>()), true) >= 0;
        }

        /// <summary>Returns how many rows were deleted, or -1 on a storage error.</summary>
        private static int DeleteRows(IEnumerable<DynamicTableEntity> rows, bool force)
        {
            int count = 0;
            try
            {
                foreach (DynamicTableEntity row in rows.ToList())
                {
                    if (force)
                    {
                        row.ETag = "*";
                    }
                    OperationContext context = new OperationContext();
                    try
                    {
                        _table.Execute(TableOperation.Delete(row), null, context);
                    }
                    catch (StorageException e) when (e.RequestInformation.HttpStatusCode == 404 && context.RequestResults.Count > 1)
                    {
                        // Under Mono a send can fail after the server has done the delete; the
                        // client's retry then finds the row gone.
                    }
                    count++;
                }
                return count;
            }
            catch (StorageException)
            {
                return -1;
            }
        }
    }
}
