using System;
using System.IO;
using Xunit;

// The program writes to a folder relative to the current one, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EsiToDict.Tests
{
    /// <summary>
    /// A fresh current folder holding a copy of the test ESI, removed again on Dispose.
    /// </summary>
    public class TempFolder : IDisposable
    {
        public const string EsiFile = "TestEsi.xml";
        public const string OutputFolder = @".\BusServoConfig\";

        private readonly string previous = Directory.GetCurrentDirectory();
        private readonly string folder = Directory.CreateTempSubdirectory("EsiToDict").FullName;

        public TempFolder()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", EsiFile), Path.Combine(folder, EsiFile));
            Directory.SetCurrentDirectory(folder);
        }

        public static string Output(string fileName) => Path.Combine(OutputFolder, fileName);

        /// <summary>Runs the program as a user starts it and returns what it printed.</summary>
        public static string RunMain(params string[] args)
        {
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try
            {
                Program.Main(args);
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }
    }
}
