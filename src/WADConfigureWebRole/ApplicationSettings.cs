namespace WADConfigureWebRole
{
    /// <summary>
    /// The site's settings, filled from its appSettings. Each *ConnectionString names the service
    /// configuration setting that holds that storage connection string.
    /// </summary>
    public class ApplicationSettings
    {
        public string ControlledRoleName { get; set; }
        public string ConfigurationPartitionKey { get; set; }
        public string ConfigurationRoleRowKey { get; set; }
        public string ConfigurationDALTableName { get; set; }
        public string StateMachineTableName { get; set; }
        public string CounterSettingsTableName { get; set; }
        public string WADPerformanceCountersDALTableName { get; set; }
        public string AzureDataConnectionString { get; set; }
        public string StateMachineConnectionString { get; set; }
        public string PerformanceCountersConnectionString { get; set; }
        public string WADiagnosticConnectionString { get; set; }
    }
}
