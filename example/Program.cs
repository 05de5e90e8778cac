// The example: checks a file for plagiarism through PFSearch's own classes, as a front end joins them.
// Run: dotnet run --project example -- FILE [ENGINES]   (ENGINES: the search engines' address,
// by default the stand-in's http://127.0.0.1:8085)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PFSearch;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Reads the file, runs one check to completion and prints each source with its share, then
        /// the total. Exit codes: 2 without arguments, 1 when the file can't be read, 0 otherwise.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FILE [ENGINES]");
                return 2;
            }
            string engines = (args.Length > 1 ? args[1] : "http://127.0.0.1:8085").TrimEnd('/') + "/";
            // These templates are static, so they apply to every later search in the process.
            // Yahoo takes its query in p and the others in q, matching SearchEngineServer's
            // routes.
            CheckUtils.GoogleSearchUrl = engines + "google?q={0}";
            CheckUtils.GoogleBookSearchUrl = engines + "books?q={0}";
            CheckUtils.GoogleScholarSearchUrl = engines + "scholar?q={0}";
            CheckUtils.YahooSearchUrl = engines + "yahoo?p={0}";
            CheckUtils.BingSearchUrl = engines + "bing?q={0}";
            CheckUtils.AskSearchUrl = engines + "ask?q={0}";

            var document = new Document { FilePath = args[0], FileExtension = Path.GetExtension(args[0]) };
            try
            {
                // Only a .docx extension, in any case, goes through DocxToText. Every other
                // extension is read as plain text.
                document.Text = document.FileExtension.ToLower() == ".docx" ? new DocxToText(document.FilePath).ExtractText() : File.ReadAllText(document.FilePath);
            }
            catch (Exception)
            {
                // Any failure, whether in extraction or in reading, ends here with exit code 1.
                Console.Error.WriteLine(strings.ErrorOpeningFile);
                return 1;
            }

            var criteria = new CheckCriteria
            {
                IsUsingGoogle = true, IsUsingGoogleBooks = true, IsUsingGoogleScholar = true,
                IsUsingYahoo = true, IsUsingBing = true, IsUsingAsk = true,
                ShingleLength = 5, RestrictedUrs = new List<string>()
            };
            // The flat shingle list is kept for the percentages below, while the worker gets the
            // same shingles split into queue batches. A null Text is treated as empty.
            List<Shingle> shingles = TextUtils.GetShinglesByCriteria(criteria.IsFastCheck, criteria.ShingleLength, document.Text ?? string.Empty);
            var worker = new PlagiarismCheckWorker { CheckCriteria = criteria, Shingles = TextUtils.GetFragmentsForQueue(shingles) };

            var found = new List<ResultShingle>();
            // The worker reports only through events, so Main blocks on this until
            // RunWorkerCompleted sets it. Without the wait, the results below would be read before
            // any arrived.
            var completed = new ManualResetEventSlim();
            worker.ProgressChanged += (sender, e) =>
            {
                document.CheckProgress = e.ProgressPercentage;
                Console.WriteLine(strings.TrayIconChecked, document.CheckProgress);
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                found = (List<ResultShingle>)e.Result;
                completed.Set();
            };
            document.CurrentStatus = CheckStatus.InProcess;
            worker.StartCheck();
            completed.Wait();
            document.CurrentStatus = CheckStatus.Checked;

            // The share of the document's shingles whose hash is among the given ones.
            Func<IEnumerable<ResultShingle>, decimal> share = matches =>
            {
                var hashes = new HashSet<int>(matches.Select(r => r.Hash));
                // Counts document shingles, not matches, so several results with one hash count
                // once. For example, 3 of 20 shingles matched gives 100 × 3 / 20 = 15.0. An empty
                // document gives 0 rather than dividing by zero.
                return shingles.Count == 0 ? 0 : Math.Round(100m * shingles.Count(s => hashes.Contains(s.Hash)) / shingles.Count, 1);
            };
            var documentHashes = new HashSet<int>(shingles.Select(s => s.Hash));
            // Results whose hash is not in the document are dropped first. The rest are grouped by
            // URL, one entry per source, each with its own share and a random color.
            document.SearchResult = found.Where(r => documentHashes.Contains(r.Hash)).GroupBy(r => r.Url)
                .Select(source => new PlagiarismSearchResultData
                {
                    Url = source.Key,
                    Source = Sources.Other,
                    Shingles = source.ToList(),
                    Percentage = share(source),
                    SelectionColor = GeneralUtils.GetRandomColor()
                }).ToList();
            // The total uses all results together, so a shingle found on two pages counts once.
            // The total can therefore be less than the sum of the per-source shares.
            document.PlagiarismPercentage = share(found);

            Console.WriteLine(strings.PlagiarismSources + ":");
            foreach (var result in document.SearchResult)
            {
                Console.WriteLine("  {0}  {1} {2} ({3})", result.Url, result.Percentage, strings.PercentagePlagiarism, result.SelectionColor.Name);
            }
            Console.WriteLine(strings.TotalPlagiarizedContent, document.PlagiarismPercentage);
            return 0;
        }
    }
}
