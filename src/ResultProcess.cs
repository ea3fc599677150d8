/*
 * Collects one result per season/episode key, merging repeated reports of the same key into a
 * single entry whose file, subtitle and rename fields fill in as they arrive. Errors are appended
 * as separate entries keyed "[ERROR]" and are never merged with each other on insertion.
 */
using System;
using System.Collections.Generic;

namespace TLExtract
{
    public class ResultProcess
    {
        public string seasonEpisode;
        public string filename;
        public string rename;
        public string subtitle;
        public bool error = false;
        public string errorMsg;

        public ResultProcess(string epi, string file, string sub, string ren) 
        {
            seasonEpisode = epi;
            filename = file;
            subtitle = sub;
            rename = ren;
        }
    }

    public class ResultProcessList:List<ResultProcess>
    {
        public string Output;

        public void Add(string epi, string file, string sub, string fileRenamed)
        {
            bool add = true;
            foreach (ResultProcess result in this)
            {
                // Keys compare case-insensitively and the loop does not stop at a match, so every
                // entry with the key is updated; the stored key keeps its first spelling.
                if (result.seasonEpisode.ToLower() == epi.ToLower())
                {

                    add = false;

                    // An empty argument means leave as is, so AddFile then AddSub for "S01E01"
                    // yield one entry holding both the file and the subtitle.
                    if (file != "")
                        result.filename = file;

                    if (sub != "")
                        result.subtitle = sub;

                    if(fileRenamed != "")
                        result.rename = fileRenamed;
                }
            }
            if (add)
                base.Add(new ResultProcess(epi, file, sub, fileRenamed));
        }

        public void AddFile(string epi, string file)
        {
            Add(epi, file, string.Empty, string.Empty);
        }

        public void AddSub(string epi, string file, string sub)
        {
            Add(epi, file, sub, string.Empty);
        }

        public void AddFileRenamed(string epi, string file, string fileRenamed)
        {
            Add(epi, file, string.Empty, fileRenamed);
        }

        public void AddError(string file, string sub, string ren, string msg)
        {
            ResultProcess errorResult = new ResultProcess("[ERROR]", file, sub, ren);
            errorResult.error = true;
            errorResult.errorMsg = msg;
            base.Add(errorResult);
        }
    }
}
