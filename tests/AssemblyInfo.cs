using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The programs' static state (licence state, current folder) is shared: tests run one at a time,
// on the one thread of UiTestFramework.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestFramework("PDFSnS.Tests.UiTestFramework", "PDFSnS.Tests")]

namespace PDFSnS.Tests
{
    /// <summary>
    /// Runs the tests on one thread that lives for the whole run and pumps window messages between them.
    /// Under Mono a WindowsFormsSynchronizationContext posts every completion (a worker's RunWorkerCompleted)
    /// to the thread that made the process's first control, whichever thread posts it: that is this thread,
    /// which the window tests pump while they wait.
    /// </summary>
    public class UiTestFramework : XunitTestFramework
    {
        public UiTestFramework(IMessageSink messageSink) : base(messageSink)
        {
        }

        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            return new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);
        }

        private class Executor : XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName assemblyName, ISourceInformationProvider sourceInformationProvider, IMessageSink diagnosticMessageSink)
                : base(assemblyName, sourceInformationProvider, diagnosticMessageSink)
            {
            }

            protected override void RunTestCases(IEnumerable<IXunitTestCase> testCases, IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
            {
                Control control = null;
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread ui = new Thread(() =>
                {
                    control = new Control();
                    control.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                ready.WaitOne();
                control.BeginInvoke((MethodInvoker)(() => base.RunTestCases(testCases, executionMessageSink, executionOptions)));
            }
        }
    }
}
