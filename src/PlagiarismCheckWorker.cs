/*
 * Runs CheckShingles on a background thread once the caller has set Shingles and CheckCriteria and
 * called StartCheck. Percent progress and the final List of ResultShingle come back through the
 * usual BackgroundWorker events. Cancellation is checked before each shingle's search.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Net.Cache;
using HtmlAgilityPack;

namespace PFSearch
{
	public class PlagiarismCheckWorker : BackgroundWorker
    {

		#region Variables
        public List<List<Shingle>> Shingles;
        public CheckCriteria CheckCriteria;
		#endregion

        #region ctor
        public PlagiarismCheckWorker()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            DoWork += CheckShingles;
        }
        #endregion

        public void StartCheck()
        {
            // RunWorkerAsync throws InvalidOperationException while a previous run is still busy.
            RunWorkerAsync();
        }

        /// <summary>
        /// Searches every shingle of every batch in order, reporting the percentage done after
        /// each; the result is the list of the ResultShingles found.
        /// </summary>
        private void CheckShingles(object sender, DoWorkEventArgs e)
        {
            var result = new List<ResultShingle>();
            // With no shingles the loops never run, so a total of zero is never divided by.
            int total = Shingles.Sum(batch => batch.Count);
            int done = 0;
            foreach (var batch in Shingles)
            {
                foreach (var shingle in batch)
                {
                    if (CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    result.AddRange(CheckUtils.GetSearchEnginesResult(CheckCriteria, shingle));
                    // Integer division truncates: after 3 of 8 shingles the reported progress is
                    // 37.
                    ReportProgress(++done * 100 / total);
                }
            }
            e.Result = result;
        }
    }
}
