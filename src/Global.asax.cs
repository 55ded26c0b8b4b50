/*
 * Sets up storage access once, on the first request served inside the Azure role environment, and
 * holds the static settings and configuration model that the pages share. A double-checked lock in
 * Application_BeginRequest runs StartStorageAccess. That method loads the app settings, registers
 * the storage configuration publisher, adds the diagnostics trace listener, builds the
 * configuration model from the settings' keys and initializes the four data stores. Loading the
 * settings has to come first, because each later step reads AppSettings. A failure throws out of
 * the request and leaves the setup to be retried on the next one.
 */
namespace InstanceConfigurer
{
    using System;
    using System.Diagnostics;
    using System.Linq;

    using InstanceController.ConfigurationDAL;
    using InstanceController.RolesPerfMonDAL;
    using InstanceController.StateMachineDAL;
    using InstanceController.WADPerformanceCountersDAL;

    using Microsoft.WindowsAzure.Diagnostics;
    using Microsoft.WindowsAzure.ServiceRuntime;
    using Microsoft.WindowsAzure.StorageClient;

    using WADConfigureWebRole;

    public partial class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Shared by every request and page. Pages replace it with the stored row or reset it
        /// through InitializeConfigurationDataModelObject.
        /// </summary>
        public static ConfigurationDataModel ConfigurationDataModel;
        /// <summary>
        /// Holds default values until StartStorageAccess replaces it with the loaded settings.
        /// </summary>
        public static ApplicationSettings AppSettings = new ApplicationSettings();
        private static object _gate = new object();
        /// <summary>
        /// Set only under _gate, after the setup step has finished without throwing.
        /// </summary>
        private static bool _initialized = false;

        private bool _enableInstanceControlInitialization = false;

        protected void Application_BeginRequest()
        {

            // Once setup has run, requests take this fast path and skip the lock.
            if (_initialized)
            {
                return;
            }

            lock (_gate)
            {
                // Checked again inside the lock, because another request may have finished setup
                // while this one waited.
                if (_initialized)
                {
                    return;
                }

                // When running in development, the Azure host isn't running
                // so skip initialization. This way we don't have to perform
                // startup logic during design time.
                if (RoleEnvironment.IsAvailable)
                {
                    // Disable the initialization code that will start InstanceControllerDataSyncWorker which will run in an infinite loop. Infinite loop are not allowed to run in web role. 
                    _enableInstanceControlInitialization = false;

                    StartStorageAccess(_enableInstanceControlInitialization);
                }

                // Set even when the role environment is unavailable, so setup is not tried again.
                // If StartStorageAccess throws, this line is never reached and the next request
                // retries.
                _initialized = true;
            }
        }


        void Application_Start(object sender, EventArgs e)
        {
        }

        void Application_End(object sender, EventArgs e)
        {
        }

        void Application_Error(object sender, EventArgs e)
        {
        }

        void Session_Start(object sender, EventArgs e)
        {
        }

        void Session_End(object sender, EventArgs e)
        {
        }

        private static void StartStorageAccess(bool enable)
        {
            // This must run first: the table names, connection strings and configuration keys used
            // below are all read from AppSettings.
            AppSettings = ApplicationSettingsManager.DynamicObjectMethods.GetServiceSourcePropertyValues(new ApplicationSettings(), new ApplicationSettingsManager.Manager().AppSettings);

            ConfigureTableStorageAccess();


            // Adds the diagnostics listener so that Trace output goes to Azure diagnostics.
            Trace.Listeners.Add(new DiagnosticMonitorTraceListener());

            // Create the tables on startup
            SetupApplicationTableStorage();

            InitializeConfigurationDataModelObject();

            
                InitializeInstanceController();
           
        }

        /// <summary>
        /// Publishes one named setting to the storage library. The current value goes to the setter
        /// at once, and a handler publishes it again when the role configuration changes that
        /// setting. If the setter rejects the new value, the role asks to be recycled. Each call
        /// adds another handler to RoleEnvironment.Changed.
        /// </summary>
        private static void PublishConfigurationSetting(string configName, Func<string, bool> configSetter)
        {
            configSetter(RoleEnvironment.GetConfigurationSettingValue(configName));

            RoleEnvironment.Changed += (sender, arg) =>
            {
                if (arg.Changes.OfType<RoleEnvironmentConfigurationSettingChange>()
                    .Any(change => change.ConfigurationSettingName == configName))
                {
                    if (!configSetter(RoleEnvironment.GetConfigurationSettingValue(configName)))
                    {
                        RoleEnvironment.RequestRecycle();
                    }
                }
            };
        }

        /// <summary>
        /// Every storage account is read from the role's service configuration.
        /// </summary>
        private static void ConfigureTableStorageAccess()
        {
            Microsoft.WindowsAzure.CloudStorageAccount.SetConfigurationSettingPublisher(PublishConfigurationSetting);
        }

        private static void SetupApplicationTableStorage()
        {
        }

        /// <summary>
        /// Creates a blank model keyed by the configured partition and row keys, discarding
        /// whatever the shared model held.
        /// </summary>
        public static void InitializeConfigurationDataModelObject()
        {
            ConfigurationDataModel = new ConfigurationDataModel(AppSettings.ConfigurationPartitionKey, AppSettings.ConfigurationRoleRowKey);
            
        }

       
        /// <summary>
        /// Sets context defaults and initializes tables for the configuration, state, counter
        /// settings and diagnostics counter stores, in that order. The first store that fails
        /// throws StorageClientException, and the stores after it are left uninitialized.
        /// </summary>
        private static void InitializeInstanceController()
        {
            #region  Initialize Tables

            //Initialize Configuration
            InstanceController.ConfigurationDAL.AzureTableInitialization.SetAzureTableContextDefaults(AppSettings.AzureDataConnectionString, AppSettings.ConfigurationDALTableName);
            if (!InstanceController.ConfigurationDAL.AzureTableInitialization.InitializeTables(AppSettings.AzureDataConnectionString, AppSettings.ConfigurationDALTableName ))
            {
                throw new StorageClientException();
            }

            //Initialize State machine data
            InstanceController.StateMachineDAL.AzureTableInitialization.SetAzureTableContextDefaults(AppSettings.StateMachineConnectionString, AppSettings.StateMachineTableName);
            if(!InstanceController.StateMachineDAL.AzureTableInitialization.InitializeTables(AppSettings.StateMachineConnectionString, AppSettings.StateMachineTableName))
            {
                throw new StorageClientException();
            }

            //Initialize Counter Settings Data
            InstanceController.RolesPerfMonDAL.AzureTableInitialization.SetAzureTableContextDefaults(AppSettings.PerformanceCountersConnectionString, AppSettings.CounterSettingsTableName);
            if (!InstanceController.RolesPerfMonDAL.AzureTableInitialization.InitializeTables(AppSettings.PerformanceCountersConnectionString, AppSettings.CounterSettingsTableName))
            {
                throw new StorageClientException();
            }

            //Initialize Counter Performance Data
            InstanceController.WADPerformanceCountersDAL.AzureTableInitialization.SetAzureTableContextDefaults(AppSettings.WADiagnosticConnectionString, AppSettings.WADPerformanceCountersDALTableName);
            if (!InstanceController.WADPerformanceCountersDAL.AzureTableInitialization.InitializeTables(AppSettings.WADiagnosticConnectionString, AppSettings.WADPerformanceCountersDALTableName))
            {
                throw new StorageClientException();
            }
            #endregion  Initialize Tables

        }

      

    }
}
