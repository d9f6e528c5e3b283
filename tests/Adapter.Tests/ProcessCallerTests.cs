/*
 * Runs small shell programs through ProcessCaller and records each event it raises, in arrival
 * order, in one list. Each test then compares that list with the expected sequence. A non-zero
 * exit yields only Failed. Cancelling a long sleep yields only Cancelled, within seconds. Standard
 * error split by CR or LF yields one line event per piece, followed by Completed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace adapter.Tests
{
    public class ProcessCallerTests
    {
        /// <summary>
        /// The handlers fill this list from the caller's thread, so every access locks on it. xUnit
        /// builds a new test class instance per test, so each test starts with an empty list.
        /// </summary>
        private readonly List<string> events = new List<string>();

        /// <summary>
        /// A caller without a synchronizing object, so events arrive on its own thread.
        /// </summary>
        private ProcessCaller Caller(string fileName, string arguments)
        {
            ProcessCaller caller = new ProcessCaller(null) { FileName = fileName, Arguments = arguments };
            // A "line " prefix keeps output text apart from the three outcome names in the same
            // list.
            caller.StdErrReceived += (s, e) => { lock (events) events.Add("line " + e.Text); };
            caller.Completed += (s, e) => { lock (events) events.Add("Completed"); };
            caller.Cancelled += (s, e) => { lock (events) events.Add("Cancelled"); };
            caller.Failed += (s, e) => { lock (events) events.Add("Failed"); };
            return caller;
        }

        [Fact]
        public void NonZeroExitFails()
        {
            // "exit 3" ends with status 3, so Failed must be the only event, with no Completed.
            ProcessCaller caller = Caller("/bin/sh", "-c \"exit 3\"");
            caller.Start();
            caller.WaitUntilDone();
            Assert.Equal(new[] { "Failed" }, events);
        }

        [Fact]
        public void CancelAndWaitStopsALongProgramPromptly()
        {
            ProcessCaller caller = Caller("/bin/sleep", "30");
            caller.Start();
            DateTime end = DateTime.Now.AddSeconds(10);
            // Process.Id throws InvalidOperationException until a process is running, so this
            // polls every 50 ms, for up to 10 s, until the sleep has really started.
            while (!Started(caller.process))
            {
                Assert.True(DateTime.Now < end, "sleep did not start");
                Thread.Sleep(50);
            }

            Stopwatch watch = Stopwatch.StartNew();
            caller.CancelAndWait();
            // Left alone, the sleep would run 30 s, so finishing under 5 s shows the program was
            // stopped rather than waited out.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), "CancelAndWait took " + watch.Elapsed);
            Assert.Equal(new[] { "Cancelled" }, events);
        }

        [Fact]
        public void EveryLineOfStdErrIsOneEventWhetherEndedByCrOrLf()
        {
            // printf writes "a", CR, "b", LF, "c" with no final newline, so the trailing "c" must
            // still come out as its own event when the stream ends.
            ProcessCaller caller = Caller("/bin/sh", @"-c ""printf 'a\rb\nc' >&2""");
            caller.Start();
            caller.WaitUntilDone();
            Assert.Equal(new[] { "line a", "line b", "line c", "Completed" }, events);
        }

        private static bool Started(Process process)
        {
            try
            {
                return process.Id > 0;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
