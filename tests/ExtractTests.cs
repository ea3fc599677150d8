/*
 * Tests ProcessFolder in a fresh "Prison Break" folder, created for each test inside a directory
 * with a unique name and deleted with that directory afterwards. One test runs the whole program
 * with a real 7z taken from PATH and a zip of subtitles. The other test has no archive and checks
 * that a blocked move is reported while the other pairs are still renamed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace TLExtract.Tests
{
    [Collection("Config")]
    public class ExtractTests : IDisposable
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Prison Break");

        public ExtractTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(folder), true);
        }

        /// <summary>
        /// Each file holds its own name as content, so reading a renamed file shows which original
        /// it came from.
        /// </summary>
        void Create(params string[] names)
        {
            foreach (string name in names)
                File.WriteAllText(Path.Combine(folder, name), name);
        }

        string[] Files()
        {
            // The ordinal sort gives a fixed order, with " " before ".", so "Serie - S01E01.avi"
            // sorts before "Serie.S01E01.avi".
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ExampleRunExtractsPairsAndRenamesThroughThe7zTool()
        {
            Create("Prison.Break.S01E01.HDTV.avi", "Prison.Break.S01E02.HDTV.avi", "sample.avi");
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "subs.zip"), ZipArchiveMode.Create))
            {
                foreach (string name in new[] { "Prison.Break.S01E01.HDTV.srt", "prison.break.s01e02.srt" })
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write(name);
            }
            string toolFolder = Config.ExtractToolFolder;
            // First throws when no PATH directory holds 7z, which fails the test. The shared
            // static value is restored in finally so the other tests of the collection keep the
            // configured folder.
            Config.ExtractToolFolder = Environment.GetEnvironmentVariable("PATH").Split(Path.PathSeparator).First(dir => File.Exists(Path.Combine(dir, "7z")));
            int exitCode;
            string output;
            try
            {
                output = ProgramTests.RunCaptured(out exitCode, folder, "Prison Break", "1");
            }
            finally
            {
                Config.ExtractToolFolder = toolFolder;
            }

            Assert.Equal(0, exitCode);
            Assert.Equal(new[] { "Prison Break - S01E01.avi", "Prison Break - S01E01.srt", "Prison Break - S01E02.avi", "Prison Break - S01E02.srt", "sample.avi", "subs.zip" }, Files());
            // The lower-case subtitle from the zip was paired with S01E02 and renamed to match.
            Assert.Equal("prison.break.s01e02.srt", File.ReadAllText(Path.Combine(folder, "Prison Break - S01E02.srt")));
            // Exactly one line starts with "[ERROR]", and it is for sample.avi, whose name has no
            // season or episode.
            string error = Assert.Single(output.Split(Environment.NewLine), line => line.StartsWith("[ERROR]"));
            Assert.Contains("sample.avi", error);
        }

        [Fact]
        public void FailedMoveIsReportedAndTheRunGoesOn()
        {
            // "Serie - S01E01.avi" already exists, so moving the S01E01 video onto it fails.
            // Serie.S01E03.avi has no subtitle.
            Create("Serie.S01E01.avi", "Serie.S01E01.srt", "Serie - S01E01.avi", "Serie.S01E02.avi", "Serie.S01E02.srt", "Serie.S01E03.avi");

            ResultProcessList results = Extract.ProcessFolder(folder, "Serie", Config.FormulasSearch[0]);

            ResultProcess error = Assert.Single(results, result => result.error);
            Assert.Equal(Path.Combine(folder, "Serie.S01E01.avi"), error.filename);
            Assert.Equal("Serie - S01E01", error.rename);
            Assert.Equal("Serie - S01E02", results.Single(result => result.seasonEpisode == "S01E02").rename);
            // With no archive in the folder no tool runs, so Output is never appended to.
            Assert.Null(results.Output);
            Assert.Equal(new[] { "Serie - S01E01.avi", "Serie - S01E02.avi", "Serie - S01E02.srt", "Serie.S01E01.avi", "Serie.S01E01.srt", "Serie.S01E03.avi" }, Files());
        }
    }
}
