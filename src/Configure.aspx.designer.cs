namespace InstanceConfigurer
{
    public partial class Configure
    {
        protected global::System.Web.UI.WebControls.Label LabelPartitionKey;
        protected global::System.Web.UI.WebControls.Label LabelRowKey;
        protected global::System.Web.UI.WebControls.Label Label16;
        protected global::System.Web.UI.WebControls.Label LabelMode;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox TextBoxSubscriptionID;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox TextBoxCertificateThumbPrint;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox TextBoxStorageServiceName;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox TextBoxDeploymentID;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox TextBoxRoleName;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::System.Web.UI.WebControls.TextBox TextBoxMaxInstances;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.WebControls.TextBox TextBoxMinInstances;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::System.Web.UI.WebControls.Label Label14;
        protected global::System.Web.UI.WebControls.TextBox TextBoxStepUp;
        protected global::System.Web.UI.WebControls.Label Label15;
        protected global::System.Web.UI.WebControls.TextBox TextBoxStepDown;
        protected global::System.Web.UI.WebControls.Label Label17;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxUseDefaults;
        protected global::System.Web.UI.WebControls.Label Label18;
        protected global::System.Web.UI.WebControls.TextBox TextBoxTopTheshold;
        protected global::System.Web.UI.WebControls.Label Label19;
        protected global::System.Web.UI.WebControls.TextBox TextBoxBottomThreshold;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
        protected global::System.Web.UI.WebControls.Button ButtonView;
        protected global::System.Web.UI.WebControls.Button ButtonDelete;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.Button ButtonInitialize;
        protected global::System.Web.UI.WebControls.Button ButtonRemove;
        protected global::System.Web.UI.WebControls.Label Label20;
        protected global::System.Web.UI.WebControls.Button ButtonClearLogs;
        protected global::System.Web.UI.WebControls.Label LabelError;
    }
}
