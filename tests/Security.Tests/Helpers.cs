using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Renrivan.Licensing.SharePoint;
using Xunit;

// Several tests change process-wide state (the default proxy, the toolkit's modes).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    static class Helpers
    {
        public static void WaitUntil(Func<bool> condition, bool pumpMessages = false)
        {
            Stopwatch watch = Stopwatch.StartNew();

            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "Timed out.");

                if (pumpMessages)
                {
                    Application.DoEvents();
                }

                Thread.Sleep(20);
            }
        }

        public static LicenseData License(ActivationScope scope, PackagePlatform platform)
        {
            LicenseData license = new LicenseData() { Key = "ABCDE-FGHIJ-KMNPQ-RSTUV-WXYZ2-34567", Scope = scope, Count = 2 };
            license.Packages.Add(new PackageData() { Identifier = "RenrivanTest", Platform = platform, Name = "Test" });

            return license;
        }
    }

    /// <summary>
    /// Stands for the UI thread's context: what BackgroundWork posts to it is kept for the test.
    /// </summary>
    sealed class PostedWork : SynchronizationContext
    {
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> _posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_posted)
            {
                _posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }

        /// <summary>
        /// Waits for the first posted work and runs it, returning what it threw.
        /// </summary>
        public Exception RunPosted()
        {
            Helpers.WaitUntil(() => { lock (_posted) { return _posted.Count > 0; } });

            KeyValuePair<SendOrPostCallback, object> work;

            lock (_posted)
            {
                work = _posted.Dequeue();
            }

            return Record.Exception(() => work.Key(work.Value));
        }

        public static PostedWork Install()
        {
            PostedWork context = new PostedWork();
            SetSynchronizationContext(context);

            return context;
        }
    }
}
