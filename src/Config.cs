/*
 * Holds the program's settings as static state shared by every class: extension lists for
 * archives, subtitles and videos, an ordered list of regex formulas that pull season and episode
 * numbers out of a name, and one rename formula. Initialize must run before these are read; until
 * then the lists are empty and the rename getters return null. The register methods ignore
 * repeats, so extension lists stay unique, while formulas are appended directly.
 */
using System;
using System.Collections.Generic;


namespace TLExtract
{
    /// <summary>
    /// One season/episode regex; Replace reads capture group 1 as the season and group 2 as the
    /// episode, so every formula needs both groups even when one is empty.
    /// </summary>
    class FormulaSearch
    {
        public string Description;
        public string Test;
        public string Formula;

        public FormulaSearch()
        { 
        }
    }

    /// <summary>
    /// Rename patterns: RenameFilename takes tokens such as &lt;SERIE&gt;, &lt;SEASON&gt; and
    /// &lt;EPISODE&gt;, while the season and episode patterns take &lt;NN&gt; or &lt;N&gt; for the
    /// number.
    /// </summary>
    class FormulaRename
    {
        public string Description;
        public string RenameFilename;
        public string RenameSeason;
        public string RenameEpisode;

        public FormulaRename()
        { 
        }
    }

    class Config
    {
        public static List<string> Extensions = new List<string>();
        public static List<string> ExtensionsSubtitles = new List<string>();
        public static List<string> ExtensionsVideos = new List<string>();
        public static List<FormulaSearch> FormulasSearch = new List<FormulaSearch>();
        public static FormulaRename FormulaRename = new FormulaRename();
        public static string ExtractToolFolder;
        public static string ExtractToolArguments;
        public static string SeasonDefaultPattern = "S<NN>";
        public static string EpisodeDefaultPattern = "E<NN>";

        public static string RenameFilename()
        {
            return FormulaRename.RenameFilename;
        }

        public static string RenameSeason()
        {
            return FormulaRename.RenameSeason; 
        }

        public static string RenameEpisode()
        {
            return FormulaRename.RenameEpisode;
        }

        public static void Initialize()
        {
            // File extensions to search
            RegisterExtension("rar");
            RegisterExtension("zip");

            RegisterExtensionSubtitles("srt");

            RegisterExtensionVideos("mkv");
            RegisterExtensionVideos("avi");
            RegisterExtensionVideos("mp4");
            RegisterExtensionVideos("wmv");
            RegisterExtensionVideos("rmvb");
            RegisterExtensionVideos("mv");


            // Config Extract Tool
            ExtractToolFolder = @".\";
            ExtractToolArguments = "e -o<DIROUT> <DIRFROM>\\*.<EXT>";


            // Formulas searches Season and Episode
            FormulaSearch fm1 = new FormulaSearch();
            // Trace: on the Test name, group 1 captures "01" and group 2 "01", which Replace
            // converts to season 1, episode 1.
            fm1.Description = "S01E01";
            fm1.Test = "Serie.Name.S01E01.Complement";
            fm1.Formula = @"s(\d+)[\.\s]?e(\d+)";

            FormulaSearch fm2 = new FormulaSearch();
            fm2.Description = "1x01";
            fm2.Test = "Serie.Name.1x01.Complement";
            fm2.Formula = @"(\d+)x(\d+)";

            FormulaSearch fm3 = new FormulaSearch();
            fm3.Description = "101";
            fm3.Test = "Serie.Name.101.Complement";
            // Three digits split as one season digit and two episode digits, so "101" gives season
            // 1, episode 1; being unanchored, it also matches the first three digits of a longer
            // run, such as "2010" giving season 2, episode 1.
            fm3.Formula = @"(\d{1})(\d{2})";

            FormulaSearch fm4 = new FormulaSearch();
            fm4.Description = "0101";
            fm4.Test = "Serie.Name.0101.Complement";
            fm4.Formula = @"(\d{2})(\d{2})";

            FormulaSearch fm5 = new FormulaSearch();
            fm5.Description = "1.01";
            fm5.Test = "Serie.Name.1.01.Complement";
            fm5.Formula = @"(\d+)\.(\d+)";

            FormulaSearch fm6 = new FormulaSearch();
            fm6.Description = "Just Season";
            fm6.Test = "Serie.Name.S01.Complement";
            // The empty second group keeps the two-group layout: group 2 captures "", the episode
            // conversion fails and yields 0, and only the season part is emitted.
            fm6.Formula = @"s(\d+)()";

            FormulaSearch fm7 = new FormulaSearch();
            fm7.Description = "Just Episode";
            fm7.Test = "Serie.Name.E01.Complement";
            fm7.Formula = @"()e(\d+)";

            // List order is kept; a second call to Initialize appends these seven again.
            FormulasSearch.Add(fm1);
            FormulasSearch.Add(fm2);
            FormulasSearch.Add(fm3);
            FormulasSearch.Add(fm4);
            FormulasSearch.Add(fm5);
            FormulasSearch.Add(fm6);
            FormulasSearch.Add(fm7);


            // Formulas to rename
            FormulaRename.Description = "Default";
            FormulaRename.RenameFilename = "<SERIE> - <SEASON><EPISODE>";
            FormulaRename.RenameSeason = @"S<NN>";
            FormulaRename.RenameEpisode = @"E<NN>";
        }


        public static void RegisterExtension(string extension)
        {
            if (Extensions.Contains(extension))
                return;

            Extensions.Add(extension);
        }

        public static void RegisterExtensionSubtitles(string extension)
        {
            if (ExtensionsSubtitles.Contains(extension))
                return;

            ExtensionsSubtitles.Add(extension);
        }

        public static void RegisterExtensionVideos(string extension)
        {
            if (ExtensionsVideos.Contains(extension))
                return;

            ExtensionsVideos.Add(extension);
        }
    }
}
