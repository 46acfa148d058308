using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SDCardWriteTest.Tests
{
    // The working directory and standard output are global, so every test stays in this class.
    public class ProgramTests : IDisposable
    {
        private string work; // this test's working directory
        private string card; // its SD folder
        private double seconds; // how long the whole Main call took

        // Runs Main in a fresh working directory whose card holds two small files; returns what it printed.
        private string Run()
        {
            work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            card = Path.Combine(work, "SD");
            Directory.CreateDirectory(card);
            File.WriteAllText(Path.Combine(card, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(card, "b.log"), "0123456789");
            string oldDirectory = Environment.CurrentDirectory;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Environment.CurrentDirectory = work;
            Console.SetOut(output);
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                Program.Main();
                seconds = watch.Elapsed.TotalSeconds;
            }
            finally
            {
                Console.SetOut(oldOut);
                Environment.CurrentDirectory = oldDirectory;
            }
            return output.ToString();
        }

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        [Fact]
        public void ReportsTheVolume()
        {
            string output = Run();
            Assert.Contains("Volume Name:           SD" + Environment.NewLine, output);
            Assert.Contains("Volume Root Dir:       " + card + Environment.NewLine, output);
        }

        [Fact]
        public void ListsEachFileWithItsLength()
        {
            string output = Run();
            Assert.Matches(Regex.Escape(Path.Combine(card, "a.txt")) + " .*Length = 3\r?$", output.Split('\n').Single(l => l.Contains("a.txt")));
            Assert.Matches(Regex.Escape(Path.Combine(card, "b.log")) + " .*Length = 10\r?$", output.Split('\n').Single(l => l.Contains("b.log")));
        }

        [Fact]
        public void WritesTheBlockToANewFileNamedByTheTime()
        {
            DateTime before = DateTime.Now.AddSeconds(-1);
            string output = Run();
            string[] added = Directory.GetFiles(card).Select(Path.GetFileName).Except(new[] { "a.txt", "b.log" }).ToArray();
            Assert.Single(added);
            DateTime named = DateTime.ParseExact(added[0], "yyyy-M-d'T'H-m-s", CultureInfo.InvariantCulture);
            Assert.InRange(named, before, DateTime.Now);
            // Mono locks a file open for writing, so this read also fails when Main leaves it open.
            byte[] data = File.ReadAllBytes(Path.Combine(card, added[0]));
            Assert.Equal(4096000, data.Length);
            for (int i = 0; i < data.Length; i++)
                Assert.Equal((byte)i, data[i]);
            // The 2 s of pauses are taken off, so the rate beats one over the whole call less 2 s.
            double rate = double.Parse(Regex.Match(output, @"Write Rate \(bytes/second\)  = (\d+)").Groups[1].Value);
            Assert.True(rate >= 4096000 / (seconds - 2), rate + " bytes/s over " + seconds + " s");
        }
    }
}
