using System;

namespace Start
{
    /// <summary>
    /// dotnet run --project start [-- RecordedRun]: opens scene 0 (or the recorded run), then reads one
    /// command a line from standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Runner.Boot(args.Length > 0 ? args[0] : null);
            string line;
            while (!Runner.Quit && (line = Console.ReadLine()) != null)
                Runner.Execute(line);
            return 0;
        }
    }
}
