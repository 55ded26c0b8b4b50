// Stand-in for Azure Diagnostics: the trace listener writes to standard output instead of a
// diagnostics agent, and the old storage client's exception type.
using System;
using System.Diagnostics;

namespace Microsoft.WindowsAzure.Diagnostics
{
    public class DiagnosticMonitorTraceListener : TraceListener
    {
        public override void Write(string message)
        {
            Console.Write(message);
        }

        public override void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace Microsoft.WindowsAzure.StorageClient
{
    public class StorageClientException : Exception
    {
    }
}
