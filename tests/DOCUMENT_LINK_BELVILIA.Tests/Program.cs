/*
 * Runs this assembly's NUnit tests from Main without an external runner. Zero test workers keep
 * every test on the STA Main thread that the WinForms form and its modal loops need. The listener
 * prints each test's status, name, message and stack trace, and any suite setup failure; the exit
 * code is 0 only when nothing failed and at least one test passed.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework.Api;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;

namespace DOCUMENT_LINK_BELVILIA.Tests
{
    // Runs this assembly's NUnit tests on one thread (the program's StartupPath is this bin folder).
    static class Program
    {
        /// <summary>
        /// Captured once, before any test runs, so the listener writes to the process's original
        /// console.
        /// </summary>
        static readonly System.IO.TextWriter Out = Console.Out;

        [STAThread]
        static int Main()
        {
            NUnitTestAssemblyRunner runner = new NUnitTestAssemblyRunner(new DefaultTestAssemblyBuilder());
            runner.Load(typeof(Program).Assembly, new Dictionary<string, object> { { "NumberOfTestWorkers", 0 } });
            ITestResult result = runner.Run(new Listener(), TestFilter.Empty);
            Console.WriteLine("{0} passed, {1} failed", result.PassCount, result.FailCount);
            // Zero passes also counts as failure, so a run that loads no tests does not look
            // green.
            return result.FailCount == 0 && result.PassCount > 0 ? 0 : 1;
        }

        class Listener : ITestListener
        {
            public void TestStarted(ITest test) { }
            public void TestOutput(TestOutput output) { Out.Write(output.Text); }
            public void SendMessage(TestMessage message) { }
            public void TestFinished(ITestResult result)
            {
                if (!result.Test.IsSuite)
                    Out.WriteLine("{0} {1} {2}{3}", result.ResultState.Status, result.Test.Name, result.Message, result.StackTrace);
                else if (result.ResultState.Site == FailureSite.SetUp)
                    Out.WriteLine("{0} setup: {1}", result.Test.Name, result.Message);
            }
        }
    }
}
