/*
 * Code-behind for the configuration page, which edits one stored configuration row and the
 * performance counter settings tied to it. Every handler works through the static
 * Global.ConfigurationDataModel, whose partition and row keys locate the row. Loading replaces the
 * model with the stored copy, saving copies the form into it and writes it, and deleting resets it
 * to fresh keys from the app settings. Counter settings rows are keyed by the configuration's
 * subscription ID, so they are written after the configuration row is saved and deleted before it
 * is removed. Messages from each step end up in LabelError, where an empty string means success.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InstanceController.ConfigurationDAL;
using InstanceController.RolesPerfMonDAL;
using InstanceController.StateMachineDAL;
using InstanceController.WADPerformanceCountersDAL;
using Microsoft.WindowsAzure.ServiceRuntime;

namespace InstanceConfigurer
{
    public partial class Configure : Page
    {

        #region Public Variables

        /// <summary>
        /// These values match the suffixes that DeleteLogs appends after "__" to the configuration
        /// row key to find each group of state rows.
        /// </summary>
        public const string ActionIncrement = "Increment";
        public const string ActionDecrement = "Decrement";
        public const string ActionManual = "Manual";
        public static ConfigurationDataModel ConfigurationDataModel;
        
        #endregion Public Variables

        #region Protected Methods

        /// <summary>
        /// Only the first GET loads from storage. On postback the controls keep the values the
        /// browser sent, and reloading here would overwrite the user's edits before the click
        /// handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Master.Page.Title = "Configuration - Instance Controller Administration";

            if(IsPostBack)
                return;
           
                GetConfigurationSettings();
           
            

            // This runs after the load, so the role name box always shows the controlled role name
            // from the app settings, even when the stored row holds another name or no row exists.
            TextBoxRoleName.Text = Global.AppSettings.ControlledRoleName;
            
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            SaveConfigurationSettings();
        }

        /// <summary>
        /// Reloads from storage and discards any unsaved edits in the form.
        /// </summary>
        protected void ButtonView_Click(object sender, EventArgs e)
        {
            GetConfigurationSettings();

        }

        protected void ButtonDelete_Click(object sender, EventArgs e)
        {
            DeleteConfigurationSettings();
        }

        /// <summary>
        /// Rewrites the counter settings rows without touching the configuration row. LabelError
        /// then shows the names whose write failed, or nothing.
        /// </summary>
        protected void ButtonInitialize_Click(object sender, EventArgs e)
        {

            LabelError.Text = InitializePerformanceCountersConfigurationSettings();
        }

        protected void ButtonRemove_Click(object sender, EventArgs e)
        {
            // The call's result is written as text into the error label, whatever it reports.
            LabelError.Text = InstanceController.WADPerformanceCountersDAL.WADPerformanceCountersDataMethods.ClearAllTableRows().ToString();
        }

        protected void ButtonClearLogs_Click(object sender, EventArgs e)
        {
            // An empty label here means every DeleteState call in DeleteLogs returned true.
            LabelError.Text= DeleteLogs();
           
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Puts the form back to the defaults used when no row exists: no keys, empty identity
        /// fields, 2 max and 1 min instances, steps of 1, and the staging slot button. LabelMode
        /// and the threshold boxes are left as they were.
        /// </summary>
        private void ClearTextBoxes()
        {
            LabelPartitionKey.Text = "Configuration not set.";
            LabelRowKey.Text = String.Empty;
            TextBoxSubscriptionID.Text = String.Empty;
            TextBoxCertificateThumbPrint.Text = String.Empty;
            TextBoxStorageServiceName.Text = String.Empty;
            TextBoxRoleName.Text = String.Empty;
            TextBoxDeploymentID.Text = String.Empty;
            TextBoxMaxInstances.Text = "2";
            TextBoxMinInstances.Text = "1";
            TextBoxStepDown.Text = "1";
            TextBoxStepUp.Text = "1";
            RadioButton1.Checked = true;
            LabelError.Text = String.Empty;
        }

        /// <summary>
        /// Replaces the shared model with the stored row read by the model's current keys, then
        /// fills the form from it. When no row exists, the model is rebuilt from the app settings
        /// keys, so a later save creates the row under them.
        /// </summary>
        private void GetConfigurationSettings()
        {
            Global.ConfigurationDataModel = ConfigurationDataMethods.ReadRow(Global.ConfigurationDataModel.PartitionKey, Global.ConfigurationDataModel.RowKey);
            if(Global.ConfigurationDataModel == null)
            {
                Global.InitializeConfigurationDataModelObject();
                ClearTextBoxes();

            }
            else
            {
                LabelPartitionKey.Text = Global.ConfigurationDataModel.PartitionKey;
                LabelRowKey.Text = Global.ConfigurationDataModel.RowKey;
                // ManualMode is only shown here; the manual page is where it gets changed and
                // saved.
                LabelMode.Text = (Global.ConfigurationDataModel.ManualMode) ? "Manual Mode" : "Auto Instance Mode" ;
                TextBoxSubscriptionID.Text = Global.ConfigurationDataModel.SubscriptionID ;
                TextBoxCertificateThumbPrint.Text = Global.ConfigurationDataModel.CertificateThumbPrint ;
                TextBoxStorageServiceName.Text = Global.ConfigurationDataModel.StorageServiceName ;
                TextBoxRoleName.Text = Global.ConfigurationDataModel.RoleName ;
                TextBoxDeploymentID.Text = Global.ConfigurationDataModel.DeploymentID ;
                TextBoxMaxInstances.Text = Global.ConfigurationDataModel.MaxInstances.ToString ();
                TextBoxMinInstances.Text = Global.ConfigurationDataModel.MinInstances.ToString ();
                TextBoxStepDown.Text = Global.ConfigurationDataModel.DecrementStepValue.ToString();
                TextBoxStepUp.Text = Global.ConfigurationDataModel.IncrementStepValue.ToString ();
            // The slot buttons and threshold boxes are filled only when a slot is stored;
            // otherwise they keep what they already held.
            if(Global.ConfigurationDataModel.Slot != null)
            {
                // This is a case-insensitive prefix test. "Staging" becomes "staging", which
                // starts with "s", so RadioButton1 is checked; "Production" checks RadioButton2.
                // This matches the save, which stores Staging when RadioButton1 is checked.
                if (Global.ConfigurationDataModel.Slot.ToLower().StartsWith("s"))
                    RadioButton1.Checked = true;
                else
                    RadioButton2.Checked = true;



                // Reads the row that InitializePerformanceCountersConfigurationSettings writes for
                // PercentProcessorTime, keyed by subscription ID and friendly name. When the row
                // is missing, the threshold boxes stay unchanged.
                CounterSettingsDataModel cs = CounterSettingsDataMethods.Read(Global.ConfigurationDataModel.SubscriptionID, "PercentProcessorTime");
                if (cs != null)
                {
                    TextBoxTopTheshold.Text = cs.IncThreshold.ToString();
                    TextBoxBottomThreshold.Text = cs.DecThreshold.ToString();
                }
            }
            }

        }

        /// <summary>
        /// Stops when every identity field is empty, or when an instance or step box is not a whole
        /// number; one filled identity box is enough to go on.
        /// Deployment ID and role name are always overwritten from the environment and settings,
        /// not taken from the form.
        /// </summary>
        private void SaveConfigurationSettings()
        {
            if (
                String.IsNullOrEmpty(TextBoxSubscriptionID.Text) &&
                String.IsNullOrEmpty(TextBoxCertificateThumbPrint.Text) &&

                String.IsNullOrEmpty(TextBoxStorageServiceName.Text) &&
                String.IsNullOrEmpty(TextBoxRoleName.Text) &&
                String.IsNullOrEmpty(TextBoxDeploymentID.Text) 

                )
            {
                LabelError.Text = "Configuration data is missing.";
                
            }
            else if (!int.TryParse(TextBoxMaxInstances.Text, out int value) || !int.TryParse(TextBoxMinInstances.Text, out value) ||
                     !int.TryParse(TextBoxStepDown.Text, out value) || !int.TryParse(TextBoxStepUp.Text, out value))
            {
                LabelError.Text = "Instance and step values must be whole numbers.";
            }
            else
            {
                TextBoxDeploymentID.Text = RoleEnvironment.DeploymentId;
                TextBoxRoleName.Text = Global.AppSettings.ControlledRoleName;
                Global.ConfigurationDataModel.SubscriptionID = TextBoxSubscriptionID.Text;
                Global.ConfigurationDataModel.CertificateThumbPrint = TextBoxCertificateThumbPrint.Text;
                // The storage service name box fills both HostServiceName and StorageServiceName.
                Global.ConfigurationDataModel.HostServiceName = TextBoxStorageServiceName.Text;
                Global.ConfigurationDataModel.StorageServiceName = TextBoxStorageServiceName.Text;
                Global.ConfigurationDataModel.RoleName = TextBoxRoleName.Text;
                Global.ConfigurationDataModel.DeploymentID = TextBoxDeploymentID.Text;
                // RadioButton1 means Staging and RadioButton2 means Production, the same mapping
                // GetConfigurationSettings reads back.
                Global.ConfigurationDataModel.Slot = (RadioButton1.Checked == true? ServiceDeploymentSlot.Staging.ToString() : ServiceDeploymentSlot.Production.ToString());
                Global.ConfigurationDataModel.MaxInstances = int.Parse(TextBoxMaxInstances.Text);
                Global.ConfigurationDataModel.MinInstances = int.Parse(TextBoxMinInstances.Text);
                Global.ConfigurationDataModel.DecrementStepValue = int.Parse(TextBoxStepDown.Text);
                Global.ConfigurationDataModel.IncrementStepValue = int.Parse(TextBoxStepUp.Text);
                // Each save marks the model active before it is written.
                Global.ConfigurationDataModel.IsActive = true;
                // The keys are shown only when the write succeeds. On failure, the shared model
                // still holds the values copied from the form.
                if (ConfigurationDataMethods.UpdateConfiguration(Global.ConfigurationDataModel, true))
                {
                    LabelError.Text = String.Empty;
                    LabelPartitionKey.Text = Global.ConfigurationDataModel.PartitionKey;
                    LabelRowKey.Text = Global.ConfigurationDataModel.RowKey;

                }
                else
                    LabelError.Text = "Failed to save configuration.";

                // This runs even when the save failed. It reads the row back from storage, so a
                // failed first save yields its not-found message. Its empty result on success
                // leaves LabelError empty after a good save.
                LabelError.Text += InitializePerformanceCountersConfigurationSettings();
            }
        }

        /// <summary>
        /// Counter settings are deleted first because that delete reads the configuration row to
        /// get the subscription ID. Once the row is removed, that lookup would find nothing.
        /// </summary>
        private void DeleteConfigurationSettings()
        {
            LabelError.Text = DeletePerformanceCountersConfigurationSettings();
            InstanceController.ConfigurationDAL.ConfigurationDataMethods.DeleteConfiguration(Global.ConfigurationDataModel, true);
            // The shared model is reset to new keys from the app settings, so pages no longer see
            // the deleted row's data.
            Global.ConfigurationDataModel = null;
            Global.InitializeConfigurationDataModelObject();
            ClearTextBoxes();

        }

        /// <summary>
        /// Deletes the three groups of state rows kept under the configuration's row key, one group
        /// per action, and collects a message for each delete that returns false. Example: row key
        /// R gives the keys R__Decrement, R__Increment and R__Manual. An empty result means all
        /// three deletes returned true.
        /// </summary>
        private static string DeleteLogs()
        {
            string result = String.Empty;
            StateDataModel state = new StateDataModel(Global.ConfigurationDataModel.RowKey + "__Decrement", "x");
            if (!StateDataMethods.DeleteState(state, true, true))
                result = "Delete Logs Decrement Group - No log data rows found.";

            state = new StateDataModel(Global.ConfigurationDataModel.RowKey + "__Increment", "x");
            if (!StateDataMethods.DeleteState(state, true, true))
                result += "Delete Logs Increment Group - No log data rows found.";

            state = new StateDataModel(Global.ConfigurationDataModel.RowKey + "__Manual", "x");
            if (!StateDataMethods.DeleteState(state, true, true))
                result += "Delete Logs ManualMode Group - No log data rows found.";

            return result;
        }

        /// <summary>
        /// Writes one counter settings row for each performance counter item from the plugin, keyed
        /// by the stored subscription ID and the item's friendly name. It returns the counter names
        /// whose write failed, each followed by "\n\r"; an empty string means nothing failed.
        /// </summary>
        public string InitializePerformanceCountersConfigurationSettings()
        {
            string result = String.Empty;

            //Get configuration data
            ConfigurationDataModel config = ConfigurationDataMethods.ReadRow(Global.ConfigurationDataModel.PartitionKey, Global.ConfigurationDataModel.RowKey);
            // The row is read from storage rather than taken from the shared model, so the
            // subscription ID is the one actually saved. Without a stored row there is nothing to
            // key the counter rows by, so nothing is written.
            if(config == null)
            {
                return "Failed - Could not find configuration data row.";
            }
            // Thresholds are validated only when custom values are used. With the defaults box
            // checked, the threshold boxes are ignored even if they hold text.
            if (CheckBoxUseDefaults.Checked == false &&
                (!int.TryParse(TextBoxBottomThreshold.Text, out int threshold) || !int.TryParse(TextBoxTopTheshold.Text, out threshold)))
            {
                return "Failed - Thresholds must be whole numbers.";
            }
            //Getting performance counter items
            List<WADConfigureWebRole.PerformanceCounterItem> perfCounters =
                WADConfigureWebRole.PlugIn.GetPerformanceCounterItems();

            foreach (var perfCounter in perfCounters)
            {
                #region Foreach

                CounterSettingsDataModel cs = null;

                // Only the PercentProcessorTime row takes the form's thresholds. Every other
                // counter, and this one when defaults are chosen, keeps the plugin's thresholds,
                // while padding, priority and polling interval always come from the plugin.
                if(CheckBoxUseDefaults.Checked == false && perfCounter.FriendlyName == "PercentProcessorTime")
                {
                    cs = new CounterSettingsDataModel(config.SubscriptionID, perfCounter.FriendlyName)
                        {
                            CounterName = perfCounter.CounterName,
                            DecThreshold = int.Parse(TextBoxBottomThreshold.Text),
                            IncThreshold = int.Parse(TextBoxTopTheshold.Text),
                            PaddingSeconds = perfCounter.PaddingSeconds,
                            PriorityLevel = perfCounter.PriorityLevel,
                            PollingInterval = perfCounter.PollingInterval
                        };
                }
                else
                {
                    cs = new CounterSettingsDataModel(config.SubscriptionID, perfCounter.FriendlyName)
                        {
                            CounterName = perfCounter.CounterName,
                            DecThreshold = perfCounter.DecThreshold,
                            IncThreshold = perfCounter.IncThreshold,
                            PaddingSeconds = perfCounter.PaddingSeconds,
                            PriorityLevel = perfCounter.PriorityLevel,
                            PollingInterval = perfCounter.PollingInterval
                        };
                }
                // Counters with a polling interval below 1 are neither written nor reported as
                // failures. Example: an interval of 0 leaves any existing row for that counter as
                // it was.
                if (perfCounter.PollingInterval >= 1)
                {
                    if (CounterSettingsDataMethods.UpdateCounterSettings(cs,true) == false)
                        result += cs.CounterName + "\n\r";
                }
                #endregion Foreach
            }

            return result;
        }

        /// <summary>
        /// The configuration row must still exist, because its subscription ID selects which
        /// counter settings rows are deleted. Returns an empty string on success and a message
        /// otherwise.
        /// </summary>
        public string DeletePerformanceCountersConfigurationSettings()
        {
            ConfigurationDataModel config = ConfigurationDataMethods.ReadRow(Global.ConfigurationDataModel.PartitionKey,
                                                                          Global.ConfigurationDataModel.RowKey);
            if (config == null)
            {
                return "Failed - Could not find configuration data row.";
            }

            CounterSettingsDataModel cs = new CounterSettingsDataModel(config.SubscriptionID, "x");
            if(CounterSettingsDataMethods.DeleteCounterSettings(cs, true, true) == false)
            return "Delete Settings Group Failed - Could not find Counter Settings data rows.";

            return String.Empty;
        }

        /// <summary>
        /// Deletes the counter settings row keyed by the stored subscription ID and the given row
        /// key. Returns an empty string on success and a message otherwise.
        /// </summary>
        public string DeleteSpecifiedPerformanceCountersConfigurationSettings(string rowKey)
        {
            ConfigurationDataModel config = ConfigurationDataMethods.ReadRow(Global.ConfigurationDataModel.PartitionKey,
                                                                          Global.ConfigurationDataModel.RowKey);
            if (config == null)
            {
                return "Failed - Could not find configuration data row.";
            }

            CounterSettingsDataModel cs = new CounterSettingsDataModel(config.SubscriptionID, rowKey);
            if (CounterSettingsDataMethods.DeleteCounterSettings(cs, true, false) == false) 
            return "Delete Settings Failed - Could not find Counter Settings data rows for. " + cs.CounterName;

            return String.Empty;
        }
        #endregion Private Methods
    }
}
