using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Snmp;

namespace Poll
{
    /// <summary>
    /// Polls the devices of the monitoring document named on the command line and prints the report.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string document = File.ReadAllText(args[0]);
            FSharpList<Api.Request> requests = Api.AssignID.Invoke(Api.Deserialize.Invoke(document));
            FSharpList<Api.ValidatedRequest> validated = Api.ValidateRequests(Api.ApiCallFilter.AllDevices).Invoke(requests);
            FSharpList<Api.ValidatedRequest> discovered = FSharpAsync.RunSynchronously(Api.DiscoverV3(validated), null, null);
            var results = FSharpAsync.RunSynchronously(Api.NetworkResults(discovered), null, null);
            Console.WriteLine(Api.serialize(Api.evaluateResults(results)));
        }
    }
}
