/*
 * Drives Configure.aspx and Manual.aspx through Site.Post and checks both the rendered labels and
 * boxes and the table rows the site wrote. SaveConfiguration posts one valid configuration that
 * most tests build on. Its sub-1 subscription and maximum of 4 instances are what the row and
 * counter-setting assertions look for. The tests rely on the site's default role name,
 * WorkerRole1, and its partition key, InstanceController.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

/// <summary>
/// The jobs of the started site, over HTTP. The site keeps one configuration row, so every test
/// is in this one class (never run in parallel) and starts from empty tables.
/// </summary>
public class SiteTests : IAsyncLifetime
{
    const string Configurations = "ConfigurationTable", CounterSettings = "CounterSettingsTable";
    const string StateLogs = "StateMachineTable", Diagnostics = "WADPerformanceCountersTable";

    public async Task InitializeAsync()
    {
        // Requesting a page first gets the site running, and its startup creates the tables that
        // Clear then empties.
        await Get("Default.aspx");
        foreach (string table in new[] { Configurations, CounterSettings, StateLogs, Diagnostics })
            await Clear(table);
    }

    /// <summary>
    /// There is nothing to undo here, because the next test's InitializeAsync empties the tables.
    /// </summary>
    public Task DisposeAsync() => Task.CompletedTask;

    static async Task<string> SaveConfiguration(params (string, string)[] more)
    {
        // Slot takes the radio button's id, RadioButton2, which the saved row reads back as
        // Production.
        var boxes = new List<(string, string)> { ("TextBoxSubscriptionID", "sub-1"), ("TextBoxCertificateThumbPrint", "thumb"),
            ("TextBoxStorageServiceName", "store"), ("Slot", "RadioButton2"), ("TextBoxMaxInstances", "4") };
        // Each call fetches a fresh page so that the form carries current state. Entries in more
        // come after these defaults, so they overwrite them when Post applies the changes in
        // order.
        return await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonSave", boxes.Concat(more).ToArray());
    }

    [Fact]
    public async Task StartupCreatesTheTablesAndServesHomeAndGuidePages()
    {
        // The table name is passed as the assertion message, so a failure names the missing table.
        foreach (string table in new[] { Configurations, CounterSettings, StateLogs, Diagnostics })
            Assert.True(await Table(table).ExistsAsync(), table);
        foreach (var (page, title) in new[] { ("Default.aspx", "Instance Controller Administration - Home"),
            ("GuidePage1.aspx", "Guide Page 1 - Instance Controller Administration"),
            ("GuidePage2.aspx", "Guide Page 2 - Instance Controller Basic Configuration") })
        {
            string html = await Get(page);
            // Whitespace around the title is allowed, and Regex.Escape makes the title match
            // literally.
            Assert.Matches($@"<title>\s*{Regex.Escape(title)}\s*</title>", html);
            Assert.Contains("href=\"GuidePage1.aspx\"", html);
            Assert.Contains("href=\"GuidePage2.aspx\"", html);
        }
    }

    [Fact]
    public async Task ConfigureOpensWithDefaultsWhenNothingIsStored()
    {
        string html = await Get("Configure.aspx");
        Assert.Equal("Configuration not set.", Label(html, "LabelPartitionKey"));
        // Compares the four boxes in order: max instances 2, min instances 1, step up 1 and step
        // down 1.
        Assert.Equal(new[] { "2", "1", "1", "1" }, new[] { "TextBoxMaxInstances", "TextBoxMinInstances", "TextBoxStepUp", "TextBoxStepDown" }.Select(box => Box(html, box)));
        Assert.Equal("WorkerRole1", Box(html, "TextBoxRoleName"));
    }

    [Fact]
    public async Task SaveWithMissingOrNonNumericInputOrAFailedWriteSaysSoAndStoresNothing()
    {
        // Blanking the role name alone is enough to get the missing-data message.
        string html = await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonSave", ("TextBoxRoleName", ""));
        Assert.Equal("Configuration data is missing.", Label(html, "LabelError"));
        html = await SaveConfiguration(("TextBoxStepUp", "one"));
        Assert.Equal("Instance and step values must be whole numbers.", Label(html, "LabelError"));
        // Table storage refuses a string property longer than 32K characters.
        html = await SaveConfiguration(("TextBoxCertificateThumbPrint", new string('a', 33000)));
        // StartsWith leaves room for text after the fixed prefix.
        Assert.StartsWith("Failed to save configuration.", Label(html, "LabelError"));
        // None of the three failed saves may leave a row behind.
        Assert.Empty(await Rows(Configurations));
    }

    [Fact]
    public async Task SaveStoresTheConfigurationAndInitializesCounterSettings()
    {
        string html = await SaveConfiguration();
        Assert.Equal("", Label(html, "LabelError"));
        Assert.Equal("InstanceController", Label(html, "LabelPartitionKey"));
        // The row key is the role name, so the saved row is found under InstanceController and
        // WorkerRole1.
        var row = await Row(Configurations, "InstanceController", "WorkerRole1");
        Assert.Equal("sub-1", row.Properties["SubscriptionID"].StringValue);
        Assert.Equal("Production", row.Properties["Slot"].StringValue);
        Assert.Equal("WorkerRole1", row.Properties["RoleName"].StringValue);
        // The deployment id is not typed by the test, so the test only checks that the stored
        // value matches the box and is not empty.
        Assert.Equal(Box(html, "TextBoxDeploymentID"), row.Properties["DeploymentID"].StringValue);
        Assert.NotEmpty(row.Properties["DeploymentID"].StringValue);
        Assert.Equal(4, row.Properties["MaxInstances"].Int32Value);
        // RequestsQueued has a polling interval of 0 in the data file, so it gets no row.
        Assert.Equal(new[] { "AvailableMBytes", "PercentProcessorTime" }, (await Rows(CounterSettings, "sub-1")).Select(r => r.RowKey));
    }

    [Fact]
    public async Task ViewReadsTheStoredConfigurationBack()
    {
        // These boxes are changed before View so that the assertions show stored values replacing
        // them: sub-1 over "typed", RadioButton2 over RadioButton1, and a blanked threshold filled
        // in again.
        string html = await Post("Configure.aspx", await SaveConfiguration(), "ButtonView",
            ("TextBoxSubscriptionID", "typed"), ("Slot", "RadioButton1"), ("TextBoxTopTheshold", ""));
        Assert.Equal("Auto Instance Mode", Label(html, "LabelMode"));
        Assert.Equal("sub-1", Box(html, "TextBoxSubscriptionID"));
        Assert.Equal("4", Box(html, "TextBoxMaxInstances"));
        Assert.True(IsChecked(html, "RadioButton2"));
        Assert.Equal(("80", "20"), (Box(html, "TextBoxTopTheshold"), Box(html, "TextBoxBottomThreshold")));
    }

    [Fact]
    public async Task DeleteRemovesTheCounterSettingsGroupAndTheConfiguration()
    {
        // A row under another subscription has to survive, which shows the group delete stays
        // within sub-1's partition.
        await Seed(CounterSettings, "sub-2", "PercentProcessorTime");
        // Delete is posted from the page the save returned, so its form holds sub-1.
        string html = await Post("Configure.aspx", await SaveConfiguration(), "ButtonDelete");
        Assert.Null(await Row(Configurations, "InstanceController", "WorkerRole1"));
        Assert.Empty(await Rows(CounterSettings, "sub-1"));
        Assert.Single(await Rows(CounterSettings, "sub-2"));
        Assert.Equal("Configuration not set.", Label(html, "LabelPartitionKey"));
        // After the delete, the page shows the not-set label again and clears its fields.
        Assert.Equal("", Box(html, "TextBoxSubscriptionID"));
    }

    [Fact]
    public async Task InitializeTakesTheTypedThresholdsOnlyWhenDefaultsAreOff()
    {
        await SaveConfiguration();
        // Passing null for CheckBoxUseDefaults drops it from the form, which is the same as
        // unchecking it, so the typed 90 and 10 apply.
        string html = await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonInitialize",
            ("CheckBoxUseDefaults", null), ("TextBoxTopTheshold", "90"), ("TextBoxBottomThreshold", "10"));
        Assert.Equal("", Label(html, "LabelError"));
        var processor = await Row(CounterSettings, "sub-1", "PercentProcessorTime");
        Assert.Equal((90, 10), (processor.Properties["IncThreshold"].Int32Value, processor.Properties["DecThreshold"].Int32Value));
        // Only the processor counter takes the typed pair; AvailableMBytes keeps an IncThreshold
        // of 100.
        Assert.Equal(100, (await Row(CounterSettings, "sub-1", "AvailableMBytes")).Properties["IncThreshold"].Int32Value);
        html = await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonInitialize",
            ("CheckBoxUseDefaults", null), ("TextBoxTopTheshold", ""), ("TextBoxBottomThreshold", "5"));
        // An empty top threshold rejects the whole request, and the DecThreshold of 10 set earlier
        // stays stored.
        Assert.Equal("Failed - Thresholds must be whole numbers.", Label(html, "LabelError"));
        Assert.Equal(10, (await Row(CounterSettings, "sub-1", "PercentProcessorTime")).Properties["DecThreshold"].Int32Value);
    }

    [Fact]
    public async Task InitializeWithoutAStoredConfigurationFails()
    {
        string html = await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonInitialize");
        // InitializeAsync emptied the tables, so there is no configuration row, and no counter
        // rows get created either.
        Assert.Equal("Failed - Could not find configuration data row.", Label(html, "LabelError"));
        Assert.Empty(await Rows(CounterSettings));
    }

    [Fact]
    public async Task RemoveClearsTheDiagnosticsCounterRows()
    {
        // The two rows sit in different partitions, which shows that Remove clears the whole table
        // and not just one partition.
        await Seed(Diagnostics, "0635000000000000000", "row-1");
        await Seed(Diagnostics, "0635000000000000001", "row-2");
        string html = await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonRemove");
        Assert.Equal("True", Label(html, "LabelError"));
        Assert.Empty(await Rows(Diagnostics));
    }

    [Fact]
    public async Task ClearLogsDeletesTheRowKeysStateLogGroupsAndNamesTheEmptyOnes()
    {
        // Adds rows for WorkerRole1's decrement and increment groups, plus another role's group
        // that has to be kept.
        await Seed(StateLogs, "WorkerRole1__Decrement", "1");
        await Seed(StateLogs, "WorkerRole1__Decrement", "2");
        await Seed(StateLogs, "WorkerRole1__Increment", "1");
        await Seed(StateLogs, "OtherRole__Manual", "1");
        string html = await Post("Configure.aspx", await Get("Configure.aspx"), "ButtonClearLogs");
        // The message names the manual mode group, which has no rows for WorkerRole1 here.
        Assert.Equal("Delete Logs ManualMode Group - No log data rows found.", Label(html, "LabelError"));
        // Only the other role's partition remains, so both WorkerRole1 groups were deleted,
        // including the one with two rows.
        Assert.Equal(new[] { "OtherRole__Manual" }, (await Rows(StateLogs)).Select(r => r.PartitionKey));
    }

    [Fact]
    public async Task ManualOpensWithTheStoredConfigurationOrEmptyFields()
    {
        string html = await Get("Manual.aspx");
        // With no configuration stored, the labels and the count box come up empty.
        Assert.Equal(("", ""), (Label(html, "LabelPartitionKey"), Box(html, "TextBoxManualInstanceCount")));
        await SaveConfiguration();
        html = await Get("Manual.aspx");
        Assert.Equal(("InstanceController", "WorkerRole1", "WorkerRole1"), (Label(html, "LabelPartitionKey"), Label(html, "LabelRowKey"), Label(html, "LabelRoleName")));
        // A freshly saved configuration has a manual count of 0 and manual mode off, which
        // RadioButtonMode1 shows.
        Assert.Equal("0", Box(html, "TextBoxManualInstanceCount"));
        Assert.True(IsChecked(html, "RadioButtonMode1"));
    }

    [Fact]
    public async Task ManualUpdateRejectsAnEmptyZeroOrNonNumericCount()
    {
        await SaveConfiguration();
        // Empty, zero and non-numeric counts all get the same message, which puts the lower bound
        // at 1.
        foreach (string count in new[] { "", "0", "3x" })
        {
            string html = await Post("Manual.aspx", await Get("Manual.aspx"), "ButtonUpdate", ("Mode", "RadioButtonMode2"), ("TextBoxManualInstanceCount", count));
            Assert.Equal("ERROR: Configuration instance count is invalid (must be 1 or higher).", Label(html, "LabelError"));
        }
        // ManualMode is still false in the stored row, so none of the three posts wrote anything.
        Assert.False((await Row(Configurations, "InstanceController", "WorkerRole1")).Properties["ManualMode"].BooleanValue);
    }

    [Fact]
    public async Task ManualUpdateStoresTheModeAndCount()
    {
        await SaveConfiguration();
        // The Mode group selects RadioButtonMode2, switching to manual mode with three instances.
        string html = await Post("Manual.aspx", await Get("Manual.aspx"), "ButtonUpdate", ("Mode", "RadioButtonMode2"), ("TextBoxManualInstanceCount", "3"));
        Assert.Equal("Update Started", Label(html, "LabelError"));
        html = await Get("Manual.aspx");
        Assert.Equal("3", Box(html, "TextBoxManualInstanceCount"));
        Assert.True(IsChecked(html, "RadioButtonMode2"));
        // Configure.aspx reads the same row, so its mode label follows the change.
        Assert.Equal("Manual Mode", Label(await Get("Configure.aspx"), "LabelMode"));
    }

    [Fact]
    public async Task SetIntervalsWritesTheProcessorCounterIntervalsAndKeepsItsThresholds()
    {
        await SaveConfiguration();
        // Only the four interval boxes are changed; the threshold boxes go back with whatever the
        // page holds.
        await Post("Manual.aspx", await Get("Manual.aspx"), "ButtonSetIntervals", ("TextBoxFastAttack", "5"),
            ("TextBoxLongInterval", "600"), ("TextBoxShortInterval", "120"), ("TextBoxSpinUpDelay", "300"));
        var row = (await Row(CounterSettings, "sub-1", "PercentProcessorTime")).Properties;
        // The last two values are the 80 and 20 thresholds left by SaveConfiguration, kept next to
        // the new intervals.
        Assert.Equal(new int?[] { 5, 600, 120, 300, 80, 20 }, new[] { "FastAttack", "LongInterval", "ShortInterval", "SpinUpDelay", "IncThreshold", "DecThreshold" }.Select(name => row[name].Int32Value));
    }

    [Fact]
    public async Task SetIntervalsRejectsANonNumericIntervalOrAMissingCounterRow()
    {
        await SaveConfiguration();
        string html = await Post("Manual.aspx", await Get("Manual.aspx"), "ButtonSetIntervals", ("TextBoxFastAttack", "5"),
            ("TextBoxLongInterval", ""), ("TextBoxShortInterval", "120"), ("TextBoxSpinUpDelay", "300"));
        Assert.Equal("ERROR: Interval values must be whole numbers.", Label(html, "LabelError"));
        // FastAttack is still 0, so the valid 5 was not written because LongInterval was bad.
        Assert.Equal(0, (await Row(CounterSettings, "sub-1", "PercentProcessorTime")).Properties["FastAttack"].Int32Value);
        await Clear(CounterSettings);
        // Reuses the returned page's form with LongInterval corrected, so the failure comes from
        // the emptied counter table.
        html = await Post("Manual.aspx", html, "ButtonSetIntervals", ("TextBoxLongInterval", "600"));
        Assert.Equal("ERROR: Counter settings are missing.", Label(html, "LabelError"));
    }
}
