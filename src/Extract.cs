/*
 * Runs the configured extract tool once for each archive extension found in the folder and
 * collects its standard output. It then reads every video and subtitle name with the chosen
 * formula and files each one under its formatted season and episode. Entries with both a video and
 * a subtitle are moved to a name built from the rename formula, the serie and the numbers. A
 * failed move becomes an error entry, and the loop goes on. Extraction must run first so the
 * pairing listing sees the subtitles unpacked from archives.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace TLExtract
{
    class Extract
    {
        public static string ExtractToolName = "7z";

        /// <summary>
        /// Extracts the subtitle archives of the folder, pairs each video with its subtitle by the
        /// season and episode that the formula finds, and renames both with the rename formula.
        /// </summary>
        public static ResultProcessList ProcessFolder(string folder, string serie, FormulaSearch formula)
        {
            ResultProcessList results = new ResultProcessList();

            // Extract: Config holds Windows paths, so "\" becomes the separator of this system.
            string tool = Path.Combine(Config.ExtractToolFolder.Replace('\\', Path.DirectorySeparatorChar), ExtractToolName);
            // The folder is quoted so a path with spaces stays one argument, and it is put in
            // after the separator replacement, so its own separators are left untouched. <EXT> is
            // filled in for each extension inside the loop.
            string arguments = Config.ExtractToolArguments.Replace('\\', Path.DirectorySeparatorChar).Replace("<DIROUT>", "\"" + folder + "\"").Replace("<DIRFROM>", "\"" + folder + "\"");
            foreach (string extension in Config.Extensions)
            {
                // An extension with no matching file, such as no "*.zip", skips running the tool
                // entirely.
                if (Directory.GetFiles(folder, "*." + extension).Length == 0)
                    continue;

                ProcessStartInfo startInfo = new ProcessStartInfo(tool, arguments.Replace("<EXT>", extension));
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                using (Process process = Process.Start(startInfo))
                {
                    // The output is read to its end before waiting, so the tool cannot stall on a
                    // full output pipe while this side waits for it to exit.
                    results.Output += process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }
            }

            // Pair
            foreach (string file in Directory.GetFiles(folder))
            {
                // The extension is looked up without its dot and in lower case, so "Video.AVI" is
                // checked as "avi".
                string extension = Path.GetExtension(file).TrimStart('.').ToLower();
                bool video = Config.ExtensionsVideos.Contains(extension);

                if (!video && !Config.ExtensionsSubtitles.Contains(extension))
                    continue;

                string key = Replace.getSeasonEpisodeFormated(Path.GetFileNameWithoutExtension(file), formula.Formula);
                // A name the formula cannot read, such as "sample.avi", becomes an error. The file
                // goes in the video slot or the subtitle slot by its kind.
                if (key == string.Empty)
                    results.AddError(video ? file : string.Empty, video ? string.Empty : file, string.Empty, "The formula " + formula.Description + " found no season or episode");
                else if (video)
                    results.AddFile(key, file);
                else
                    results.AddSub(key, string.Empty, file);
            }

            // Rename: errors added here are appended, so the loop runs over a copy.
            foreach (ResultProcess result in results.ToArray())
            {
                // Error entries and entries lacking either side are left as they are, so a lone
                // "Serie.S01E03.avi" keeps its name.
                if (result.error || result.filename == string.Empty || result.subtitle == string.Empty)
                    continue;

                string name = Path.GetFileNameWithoutExtension(result.filename);
                // Season and episode are read again from the video's own name to fill the rename
                // formula.
                string season = Replace.getSeason(name, formula.Formula).ToString();
                string episode = Replace.getEpisode(name, formula.Formula).ToString();
                string rename = Replace.getFilenameRename(Config.RenameFilename(), name, serie, season, episode);

                try
                {
                    // Each file keeps its own extension, so the pair shares one stem, such as
                    // "Prison Break - S01E01.avi" and "Prison Break - S01E01.srt". If a file with
                    // the target name already exists, File.Move throws.
                    File.Move(result.filename, Path.Combine(folder, rename + Path.GetExtension(result.filename)));
                    File.Move(result.subtitle, Path.Combine(folder, rename + Path.GetExtension(result.subtitle)));
                    results.AddFileRenamed(result.seasonEpisode, result.filename, rename);
                }
                catch (Exception ex)
                {
                    // The error keeps the planned name, and the remaining pairs are still
                    // processed.
                    results.AddError(result.filename, result.subtitle, rename, ex.Message);
                }
            }

            return results;
        }
    }
}
