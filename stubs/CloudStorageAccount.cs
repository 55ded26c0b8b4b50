// Stand-in for the old storage client's (SDK 1.x) account lookup: the registered publisher reads
// the setting, and the value is handed on to the served WindowsAzure.Storage package.
using System;

namespace Microsoft.WindowsAzure
{
    public static class CloudStorageAccount
    {
        private static Action<string, Func<string, bool>> _publisher;

        public static void SetConfigurationSettingPublisher(Action<string, Func<string, bool>> configurationSettingPublisher)
        {
            _publisher = configurationSettingPublisher;
        }

        public static Storage.CloudStorageAccount FromConfigurationSetting(string settingName)
        {
            Storage.CloudStorageAccount account = null;
            _publisher(settingName, value => Storage.CloudStorageAccount.TryParse(value, out account));
            return account;
        }
    }
}
