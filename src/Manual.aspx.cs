/*
 * Code-behind for the manual operation page. It switches the stored configuration between
 * automatic and manual instance mode and sets the manual instance count. It shares
 * Global.ConfigurationDataModel with the configuration page: the first GET replaces it with the
 * stored row, and an update copies the mode and count into it and writes the whole model back. A
 * separate button writes interval values into the PercentProcessorTime counter settings row for
 * the configuration's subscription ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InstanceController.ConfigurationDAL;
using InstanceController.RolesPerfMonDAL;

namespace InstanceConfigurer
{
    public partial class Manual : Page
    {

        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            Master.Page.Title = "Manual Operation - Instance Controller Administration";
         

            // Loads only on the first GET, so posted values survive until the click handlers read
            // them.
            if (Page.IsPostBack) return;

            GetConfigurationSettings();
        }

        protected void ButtonUpdate_Click(object sender, EventArgs e)
        {
            SaveConfigurationSettings();
            
        }

        protected void ButtonSetIntervals_Click(object sender, EventArgs e)
        {
            SetIntervals();
        }

        #endregion Protected Methods

        #region Private Methods

        private void GetConfigurationSettings()
        {
            Global.ConfigurationDataModel = ConfigurationDataMethods.ReadRow(Global.ConfigurationDataModel.PartitionKey, Global.ConfigurationDataModel.RowKey);
            // When no row is stored, the shared model is reset to the app settings keys and the
            // fields are cleared.
            if (Global.ConfigurationDataModel == null)
            {
                Global.InitializeConfigurationDataModelObject();
                ClearTextBoxes();

            }
            else
            {
                LabelPartitionKey.Text = Global.ConfigurationDataModel.PartitionKey;
                LabelRowKey.Text = Global.ConfigurationDataModel.RowKey;
                LabelRoleName.Text = Global.ConfigurationDataModel.RoleName;
                
                TextBoxManualInstanceCount.Text = Global.ConfigurationDataModel.ManualInstances.ToString();

                // RadioButtonMode1 stands for automatic mode and RadioButtonMode2 for manual mode,
                // the same mapping the save uses.
                if (!Global.ConfigurationDataModel.ManualMode)
                    RadioButtonMode1.Checked = true;
                else
                    RadioButtonMode2.Checked = true;

            }

        }

        /// <summary>
        /// Leaves the role name label and the mode buttons untouched.
        /// </summary>
        private void ClearTextBoxes()
        {
            LabelPartitionKey.Text = String.Empty;
            LabelRowKey.Text = String.Empty;
            TextBoxManualInstanceCount.Text = String.Empty;
        }

        private void SetIntervals()
        {
            // Only the PercentProcessorTime row for this subscription is changed. Each box is
            // parsed twice, once to check and once to store.
            CounterSettingsDataModel cs = CounterSettingsDataMethods.Read(Global.ConfigurationDataModel.SubscriptionID, "PercentProcessorTime");
            if (cs == null)
            {
                LabelError.Text = "ERROR: Counter settings are missing.";
                return;
            }
            if (!int.TryParse(TextBoxFastAttack.Text, out int value) || !int.TryParse(TextBoxLongInterval.Text, out value) ||
                !int.TryParse(TextBoxShortInterval.Text, out value) || !int.TryParse(TextBoxSpinUpDelay.Text, out value))
            {
                LabelError.Text = "ERROR: Interval values must be whole numbers.";
                return;
            }
            cs.FastAttack = int.Parse(TextBoxFastAttack.Text);
            cs.LongInterval = int.Parse(TextBoxLongInterval.Text);
            cs.ShortInterval = int.Parse(TextBoxShortInterval.Text);
            cs.SpinUpDelay = int.Parse(TextBoxSpinUpDelay.Text);
            CounterSettingsDataMethods.UpdateCounterSettings(cs,true);
        }

        /// <summary>
        /// Rejects a missing model, or a count that is not a whole number of 1 or higher, before
        /// anything is written. The count is parsed twice, once to check and once to store.
        /// </summary>
        private void SaveConfigurationSettings()
        {
            if (Global.ConfigurationDataModel == null)
            {
                LabelError.Text = "ERROR: Configuration data is missing.";
                
            }
            else if (String.IsNullOrEmpty(TextBoxManualInstanceCount.Text) || !int.TryParse(TextBoxManualInstanceCount.Text, out int count) || count <= 0)
            {
                LabelError.Text = "ERROR: Configuration instance count is invalid (must be 1 or higher).";
            }
            else
            {
               
                // Checking Mode1 stores ManualMode as false; any other state stores true.
                Global.ConfigurationDataModel.ManualMode = (RadioButtonMode1.Checked != true);
                Global.ConfigurationDataModel.ManualInstances = int.Parse(TextBoxManualInstanceCount.Text);
              
                // Writes the whole shared model, so the other fields go back as they were last
                // loaded or set.
                if (ConfigurationDataMethods.UpdateConfiguration(Global.ConfigurationDataModel, true))
                    LabelError.Text = "Update Started";
                else
                    LabelError.Text = "Failed to save configuration.";

            }
        }

        #endregion Private Methods
    }
}
