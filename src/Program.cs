/*
 * Main initializes Config and passes the arguments to Run. Run either prints a usage listing with
 * one line per search formula and returns 1, or processes the folder and prints the tool output
 * followed by one line per result. Run returns 0 even when some results are errors.
 */
using System;
using System.IO;

namespace TLExtract
{
    class Program
    {
        public static int Main(string[] args)
        {
            // Run expects Config already initialized, which lets tests call it directly after
            // their own setup.
            Config.Initialize();

            return Run(args);
        }

        /// <summary>
        /// Runs the job on an initialized Config: TLExtract &lt;folder&gt; &lt;serie&gt; &lt;formula&gt;,
        /// where formula numbers the search formula from 1.
        /// </summary>
        public static int Run(string[] args)
        {
            int formula = 0;

            // The formula number is used as index formula - 1, so it must lie between 1 and the
            // count. With seven formulas, "8" gives the usage listing.
            if (args.Length < 3 || !Directory.Exists(args[0]) || !int.TryParse(args[2], out formula) || formula < 1 || formula > Config.FormulasSearch.Count)
            {
                Console.WriteLine("Usage: TLExtract <folder> <serie> <formula>");

                for (int i = 0; i < Config.FormulasSearch.Count; i++)
                {
                    FormulaSearch fm = Config.FormulasSearch[i];
                    // Each line shows the number, description, sample name, what getSeasonEpisode
                    // extracts from the sample, and the formatted form, such as "2  1x01
                    // Serie.Name.1x01.Complement  1x01  S01E01".
                    Console.WriteLine((i + 1) + "  " + fm.Description + "  " + fm.Test + "  " + Replace.getSeasonEpisode(fm.Test, fm.Formula) + "  " + Replace.getSeasonEpisodeFormated(fm.Test, fm.Formula));
                }
                return 1;
            }

            ResultProcessList results = Extract.ProcessFolder(args[0], args[1], Config.FormulasSearch[formula - 1]);

            Console.Write(results.Output);
            foreach (ResultProcess result in results)
                Console.WriteLine(result.seasonEpisode + "  " + result.filename + "  " + result.subtitle + "  " + result.rename + (result.error ? "  " + result.errorMsg : string.Empty));
            return 0;
        }
    }
}
