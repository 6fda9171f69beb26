using System;

namespace EWS.Examples
{
    /// <summary>
    /// An example host: does the part of the device server's agent that starts the library, and no more.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// The agent's log: each line with its level.
        /// </summary>
        private class ConsoleAgentServices : _AgentServices
        {
            public void DebugLog(DebugLogLevel level, string logLine)
            {
                Console.WriteLine("[" + level + "] " + logLine);
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length != 3 || (args[0] != "scp" && args[0] != "cas"))
            {
                Console.WriteLine("usage: Host.exe scp|cas <autodiscover or EWS URL> <user address>");
                return 2;
            }

            Service service = new Service();
            service.Init(args[0] == "scp" ? args[1] : null, args[0] == "cas" ? args[1] : null, 0, 1, null, null, null);

            bool bound = service.SetUser(args[2], true, new ConsoleAgentServices());
            // With calendar sync on, SetUser succeeds only when the user's sync-state folder is found
            Console.WriteLine("SetUser " + args[2] + " with calendar sync: " + bound + (bound ? " (mailbox bound, sync-state folder found)" : ""));
            Console.WriteLine("Response code: " + service.GetResponseCode());
            for (string error = service.GetError(); error.Length > 0; error = service.GetError())
            {
                Console.WriteLine("Error: " + error);
            }
            return bound ? 0 : 1;
        }
    }
}
