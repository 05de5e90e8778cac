/*
 * Tests PlagiarismCheckWorker end to end against StandIn, plus the TextUtils helpers that batch,
 * sample and split lists. Run subscribes to completion, starts the worker, optionally cancels at
 * once, and waits at most 60 seconds for the completion event. Worker builds a worker from text
 * the same way the example front end does.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PFSearch;
using Xunit;

namespace PFSearch.Tests
{
    public class WorkerTests
    {
        private static async Task<RunWorkerCompletedEventArgs> Run(PlagiarismCheckWorker worker, bool cancel)
        {
            // Asynchronous continuations keep the awaiting test from resuming on the thread that
            // raises the completion event.
            var completed = new TaskCompletionSource<RunWorkerCompletedEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            worker.RunWorkerCompleted += (sender, e) => completed.SetResult(e);
            worker.StartCheck();
            if (cancel) worker.CancelAsync();
            // The test fails instead of hanging if completion does not arrive within 60,000 ms.
            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(60000)));
            return completed.Task.Result;
        }

        private static PlagiarismCheckWorker Worker(string text)
        {
            var criteria = SearchEngineTests.AllEngines();
            var shingles = TextUtils.GetShinglesByCriteria(false, criteria.ShingleLength, text);
            return new PlagiarismCheckWorker { CheckCriteria = criteria, Shingles = TextUtils.GetFragmentsForQueue(shingles) };
        }

        [Fact]
        public async Task WorkerFindsThePageAndReportsProgress()
        {
            using (var standIn = new StandIn())
            {
                // The sentence contains a run of one.html's text after words of its own.
                var worker = Worker("My own words come first, then near the river bank while the farmer watches.");
                var progress = new ConcurrentBag<int>();
                worker.ProgressChanged += (sender, e) => progress.Add(e.ProgressPercentage);

                var e = await Run(worker, false);

                Assert.Null(e.Error);
                Assert.Contains(((List<ResultShingle>)e.Result), r => r.Url == standIn.Page("one.html"));
                // The test allows up to 5 seconds for a 100 percent report to arrive.
                Assert.True(SpinWait.SpinUntil(() => progress.Contains(100), 5000));

                Assert.Empty((List<ResultShingle>)(await Run(Worker(""), false)).Result);
                // Cancelling right after start on a twelve-word text must end with Cancelled set.
                Assert.True((await Run(Worker("one two three four five six seven eight nine ten eleven twelve"), true)).Cancelled);
            }
        }

        private static List<Shingle> Distinct(int count)
        {
            // Distinct texts give distinct shingles, so order and count checks are meaningful.
            return Enumerable.Range(0, count).Select(i => new Shingle { Text = "word" + i }).ToList();
        }

        [Fact]
        public void QueueBatchesKeepEveryShingleInOrder()
        {
            var shingles = Distinct(605);
            var batches = TextUtils.GetFragmentsForQueue(shingles);
            // 605 shingles give batches of 300, 300 and 5, with every shingle kept in its order.
            Assert.Equal(new[] { 300, 300, 5 }, batches.Select(b => b.Count));
            Assert.Equal(shingles, batches.SelectMany(b => b));

            var one = Distinct(1);
            Assert.Equal(one, Assert.Single(TextUtils.GetFragmentsForQueue(one)));

            // An empty list gives no batches, not one empty batch.
            Assert.Empty(TextUtils.GetFragmentsForQueue(new List<Shingle>()));
        }

        [Fact]
        public void DataLoadSamplesATenthAndSplitListChunksInOrder()
        {
            var sample = TextUtils.GetShinglesForDataLoad(Distinct(50));
            // 50 shingles give a sample of 5, a tenth, with no repeated hash.
            Assert.Equal(5, sample.Count);
            Assert.Equal(5, sample.Select(s => s.Hash).Distinct().Count());

            var repeated = Enumerable.Repeat(new Shingle { Text = "same" }, 30).ToList();
            // Thirty identical shingles would call for three distinct ones. The 5-second limit
            // fails the test instead of letting it block, and exactly one shingle is expected.
            var load = Task.Run(() => TextUtils.GetShinglesForDataLoad(repeated));
            Assert.True(load.Wait(5000));
            Assert.Single(load.Result);

            // Seven items in chunks of three give 3, 3 and 1, in order.
            Assert.Equal(new[] { new List<int> { 1, 2, 3 }, new List<int> { 4, 5, 6 }, new List<int> { 7 } },
                TextUtils.SplitList(new List<int> { 1, 2, 3, 4, 5, 6, 7 }, 3));
        }
    }
}
