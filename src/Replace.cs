/*
 * Turns a name into season and episode numbers with a regex formula whose group 1 is the season
 * and group 2 the episode, then formats the numbers through patterns where <NN> zero-pads to two
 * digits and <N> inserts the number as is. Invalid regexes and empty or non-numeric groups are
 * caught, so callers get an empty string or 0 instead of an exception. The filename builder takes
 * its season and episode patterns from Config.
 */
using System;
using System.Text.RegularExpressions;

namespace TLExtract
{
    class Replace
    {
        /// <summary>
        /// IgnorePatternWhitespace drops literal spaces from formulas, so a formula must use \s to
        /// match whitespace; IgnoreCase lets "s" and "e" match upper case.
        /// </summary>
        public static RegexOptions regexOptions = RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;

        public static string getSeasonEpisode(string str, string formula)
        {
            Match regexMatch;

            try
            {
                regexMatch = Regex.Match(str, formula, regexOptions);
            }
            catch
            {
                return string.Empty;
            }

            return regexMatch.Value;
        }

        public static string getSeasonEpisodeFormated(string str, string formula, string seasonPattern, string episodePattern)
        {
            int season = getSeason(str, formula);
            int episode = getEpisode(str, formula);

            // Both 0 means no match, or groups that held no digits.
            if (season == 0 && episode == 0)
                return string.Empty;

            // Example: "Serie.Name.1x01" with "(\d+)x(\d+)", "S<NN>" and "E<NN>" gives 1 and 1,
            // formatted as "S01" + "E01" = "S01E01"; a side that is 0 adds nothing.
            return getSeasonRename(seasonPattern, season.ToString()) + getEpisodeRename(episodePattern, episode.ToString());
        }

        public static string getSeasonEpisodeFormated(string str, string formula)
        {
            return getSeasonEpisodeFormated(str, formula, Config.RenameSeason(), Config.RenameEpisode());
        }

        public static int getSeason(string seasonEpisodeStr, string formula)
        {
            int season = 0;

            try
            {
                Match regexMatch = Regex.Match(seasonEpisodeStr, formula, regexOptions);
                // Group 1 must hold digits; an empty or missing group makes Convert throw, which
                // is swallowed and leaves 0.
                season = Convert.ToInt32(regexMatch.Groups[1].Value);
            }
            catch
            { }
            return season;
        }

        public static int getEpisode(string seasonEpisodeStr, string formula)
        {
            int episode = 0;

            try
            {
                Match regexMatch = Regex.Match(seasonEpisodeStr, formula, regexOptions);
                // Leading zeros are lost here ("01" becomes 1) and restored by the rename
                // patterns; a value beyond Int32 also ends as 0.
                episode = Convert.ToInt32(regexMatch.Groups[2].Value);
            }
            catch
            { }
            return episode;
        }


        public static string getSeasonRename(string pattern, string season)
        {
            // A zero number means absent, so the whole pattern, prefix included, is dropped.
            if (season == string.Empty || season == "0")
                return string.Empty;

            try
            {
                if (Regex.Match(pattern, "<NN>", regexOptions).Success && season.Length == 1)
                    season = "0" + season;
            }
            catch
            {
                return string.Empty;
            }

            // Padding applies only to one-character values with <NN>: "1" gives "S01", "12" stays
            // "S12", and "Season <N>" with "1" gives "Season 1".
            return Regex.Replace(pattern, "<NN>|<N>", season, regexOptions);
        }

        public static string getEpisodeRename(string pattern, string episode)
        {
            if (episode == string.Empty || episode == "0")
                return string.Empty;

            try
            {
                if (Regex.Match(pattern, "<NN>", regexOptions).Success && episode.Length == 1)
                    episode = "0" + episode;
            }
            catch
            {
                return string.Empty;
            }

            return Regex.Replace(pattern, "<NN>|<N>", episode, regexOptions);
        }

        public static string getFilenameRename(string pattern, string filename, string serie, string season, string episode)
        {
            /*
             * Formula default:
             * <SERIE> - <SEASON><EPISODE> => Prison Break - S01E01
            */
            string result = pattern;

            result = result.Replace("<FILENAME>", filename);
            result = result.Replace("<SERIE>", serie);
            // Unlike the regex calls, string.Replace is case-sensitive; with season "0" and
            // episode "3" the default gives "Prison Break - E03".
            result = result.Replace("<SEASON>", getSeasonRename(Config.RenameSeason(), season));
            result = result.Replace("<EPISODE>", getEpisodeRename(Config.RenameEpisode(), episode));

            return result;
        }
    }
}
