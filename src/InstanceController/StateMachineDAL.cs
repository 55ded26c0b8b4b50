/*
 * Gives the state log table its own AzureTable base and exposes only deletion, of one row or of a
 * whole partition.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace InstanceController.StateMachineDAL
{
    /// <summary>A state log row, written by the instance controller.</summary>
    public class StateDataModel : TableEntity
    {
        public StateDataModel()
        {
        }

        public StateDataModel(string partitionKey, string rowKey) : base(partitionKey, rowKey)
        {
        }
    }

    public class AzureTableInitialization : AzureTable<StateDataModel>
    {
    }

    public static class StateDataMethods
    {
        public static bool DeleteState(StateDataModel model, bool force, bool group)
        {
            // A group delete of an empty partition returns false, and so does a storage error.
            return AzureTableInitialization.Delete(model, force, group);
        }
    }
}
