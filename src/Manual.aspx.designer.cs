namespace InstanceConfigurer
{
    public partial class Manual
    {
        protected global::System.Web.UI.WebControls.Label LabelPartitionKey;
        protected global::System.Web.UI.WebControls.Label LabelRowKey;
        protected global::System.Web.UI.WebControls.Label LabelRoleName;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.RadioButton RadioButtonMode1;
        protected global::System.Web.UI.WebControls.RadioButton RadioButtonMode2;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox TextBoxManualInstanceCount;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.Button ButtonUpdate;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox TextBoxLongInterval;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox TextBoxShortInterval;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox TextBoxFastAttack;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox TextBoxSpinUpDelay;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.Button ButtonSetIntervals;
        protected global::System.Web.UI.WebControls.Label LabelError;
    }
}
