/*
 * Test helpers that drive the running site over HTTP and read or write its tables in local
 * development storage. Post rebuilds an ASP.NET form from a page's HTML with regular expressions.
 * Label, Box and IsChecked find controls by their rendered client ids.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

/// <summary>The started site as a browser sees it, and its storage (Azurite) as other programs do.</summary>
static class Site
{
    /// <summary>
    /// These are the server-side names of the content controls. Client ids use underscores instead,
    /// as Label and Input show.
    /// </summary>
    const string Prefix = "ctl00$MainContent$";
    static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    static readonly CloudTableClient Tables = CloudStorageAccount.Parse("UseDevelopmentStorage=true").CreateCloudTableClient();

    public static Task<string> Get(string page) => Http.GetStringAsync(page);

    /// <summary>Posts the page's form as a browser would, with the changed boxes (null unchecks) and the button.</summary>
    public static async Task<string> Post(string page, string html, string button, params (string Box, string Value)[] changes)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
        {
            string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
            // Submit buttons are skipped so that only the pressed one gets posted. Unchecked
            // radios and checkboxes are skipped too, as a browser does. The checked test is a
            // plain substring match on the tag.
            if (type == "submit" || (type is "radio" or "checkbox" && !input.Value.Contains("checked")))
                continue;
            // A checked checkbox posts "on". Any other input posts its value attribute, which is
            // empty when the tag has none.
            form[name] = type == "checkbox" ? "on" : Attribute(input.Value, "value");
        }
        foreach (var (box, value) in changes)
            if (value == null) form.Remove(Prefix + box); else form[Prefix + box] = value;
        form[Prefix + button] = button;
        var response = await Http.PostAsync(page, new FormUrlEncodedContent(form));
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    public static string Label(string html, string id) =>
        WebUtility.HtmlDecode(Regex.Match(html, $"id=\"ctl00_MainContent_{id}\">([^<]*)<").Groups[1].Value);

    public static string Box(string html, string id) => Attribute(Input(html, id), "value");

    public static bool IsChecked(string html, string id) => Input(html, id).Contains("checked");

    /// <summary>
    /// Returns an empty string when no such input exists, so Box then gives an empty string and
    /// IsChecked gives false.
    /// </summary>
    static string Input(string html, string id) => Regex.Match(html, $"<input[^>]*id=\"ctl00_MainContent_{id}\"[^>]*>").Value;

    static string Attribute(string tag, string name) =>
        WebUtility.HtmlDecode(Regex.Match(tag, $" {name}=\"([^\"]*)\"").Groups[1].Value);

    public static CloudTable Table(string name) => Tables.GetTableReference(name);

    /// <summary>
    /// Result is null when the row is missing, and the delete tests rely on that.
    /// </summary>
    public static async Task<DynamicTableEntity> Row(string table, string partitionKey, string rowKey) =>
        (DynamicTableEntity)(await Table(table).ExecuteAsync(TableOperation.Retrieve(partitionKey, rowKey))).Result;

    /// <summary>The rows of a partition, or of the whole table when partitionKey is null.</summary>
    public static async Task<List<DynamicTableEntity>> Rows(string table, string partitionKey = null)
    {
        var query = new TableQuery<DynamicTableEntity>();
        if (partitionKey != null)
            query = query.Where(TableQuery.GenerateFilterCondition("PartitionKey", QueryComparisons.Equal, partitionKey));
        var rows = new List<DynamicTableEntity>();
        TableContinuationToken token = null;
        do
        {
            // Query results come back in segments, and looping until the continuation token is
            // null collects all of them.
            var segment = await Table(table).ExecuteQuerySegmentedAsync(query, token);
            rows.AddRange(segment.Results);
            token = segment.ContinuationToken;
        } while (token != null);
        return rows;
    }

    public static Task Seed(string table, string partitionKey, string rowKey) =>
        Table(table).ExecuteAsync(TableOperation.InsertOrReplace(new DynamicTableEntity(partitionKey, rowKey)));

    public static async Task Clear(string table)
    {
        // Each delete uses the ETag the row was read with, so a row changed in the meantime makes
        // this throw.
        foreach (var row in await Rows(table))
            await Table(table).ExecuteAsync(TableOperation.Delete(row));
    }
}
