/*
 * Runs the custom script's main against the in-memory SysFlighting rows and checks both the
 * captured console lines and the rows that remain afterwards. The rows, Console.Out, the
 * chain-of-command list and the pre/post handler fields are all static. Because of that, the
 * assembly attribute turns off parallel tests, and each test restores whatever it changed. The
 * tests cover four cases: disabling the enabled flight, the already-disabled and not-found
 * messages, nested wrapper order, and handler arguments passing from pre to post.
 */
using System;
using System.IO;
using System.Linq;
using Dynamics.AX.Application;
using Microsoft.Dynamics.Ax.Xpp;
using Xunit;
using static Dynamics.AX.Application.LACCustomScript_DisableValidStorageConnectionString;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class LACCustomScript_DisableValidStorageConnectionStringTests
    {
        private const string Flight = "EnableSharingOfValidStorageConnectionString";
        /// <summary>
        /// The stub's info joins the pushed prefixes and the message with tabs, which is why a tab
        /// appears here; each test appends the outcome suffix it expects.
        /// </summary>
        private const string Info = "Running custom script: LACCustomScript_DisableValidStorageConnectionString\tFlight (SYSFlighting) feature \"" + Flight + "\"";

        public LACCustomScript_DisableValidStorageConnectionStringTests()
        {
            // xUnit builds a new instance for each test, so this clears the shared static list
            // before every test; without it, rows from earlier tests would be found.
            SysFlighting.Rows.Clear();
        }

        private static void Insert(string flightName, NoYes enabled)
        {
            SysFlighting row = new SysFlighting();
            row.FlightName = flightName;
            row.Enabled = enabled;
            row.Insert();
        }

        private static string[] Run()
        {
            // Console output is redirected so that the infolog lines written by the stub's info
            // can be returned as an array.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main(new Args());
            }
            finally
            {
                // The finally block restores the real writer even when main throws, so later tests
                // and the runner still write to the console.
                Console.SetOut(console);
            }
            // RemoveEmptyEntries drops the empty piece after the final newline, so two lines give
            // an array of exactly two entries.
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void MainDisablesTheEnabledFlightAndLeavesTheOthers()
        {
            Insert("OtherFlight", NoYes.Yes);
            Insert(Flight, NoYes.Yes);
            Insert("LastFlight", NoYes.Yes);

            Assert.Equal(new[] { Info + " - Disabled." }, Run());
            // Rows keep insertion order, so only the middle entry, the named flight, is expected
            // to change to No.
            Assert.Equal(new[] { NoYes.Yes, NoYes.No, NoYes.Yes }, SysFlighting.Rows.Select(row => row.Enabled));
        }

        [Fact]
        public void MainReportsAFlightAlreadyDisabledOrNotFoundAndChangesNothing()
        {
            Insert(Flight, NoYes.No);
            Assert.Equal(new[] { Info + " is already disbaled." }, Run());
            Assert.Equal(NoYes.No, SysFlighting.Rows.Single().Enabled);

            // The list is cleared again so that the second half starts with no row that matches
            // the flight name.
            SysFlighting.Rows.Clear();
            Insert("OtherFlight", NoYes.Yes);
            Assert.Equal(new[] { Info + " - not found." }, Run());
            Assert.Equal(NoYes.Yes, SysFlighting.Rows.Single().Enabled);
        }

        private static void Wrap(string name, Args args)
        {
            Console.WriteLine(name + ">");
            // Each wrapper prints before and after continuing the chain, so the captured lines
            // show how the calls nest.
            LACCustomScript_DisableValidStorageConnectionStringCoCHelper.mainNext(null, args);
            Console.WriteLine("<" + name);
        }

        [Fact]
        public void MainRunsEachChainOfCommandWrapperOnceInOrder()
        {
            _mainImplDelegate[] wrappers = { args => Wrap("outer", args), args => Wrap("inner", args) };
            LACCustomScript_DisableValidStorageConnectionStringCoCHelper.mainList.AddRange(wrappers);
            try
            {
                // The outer wrapper enters first and the script body runs innermost. The index
                // stack is expected to be null again once main returns.
                Assert.Equal(new[] { "outer>", "inner>", Info + " - not found.", "<inner", "<outer" }, Run());
                Assert.Null(getMainIndexStack());
            }
            finally
            {
                // RemoveAll removes exactly the two delegates added above, which leaves mainList
                // as it was for later tests.
                LACCustomScript_DisableValidStorageConnectionStringCoCHelper.mainList.RemoveAll(wrappers.Contains);
            }
        }

        [Fact]
        public void MainHandsThePreHandlersArgsToThePostHandler()
        {
            Args replacement = new Args();
            XppPrePostArgs seen = null;
            _PPDdispatchS0d29c37c36bc4d47875f702bdda15a79_main = ppArgs =>
            {
                Console.WriteLine("pre");
                // The pre handler swaps the _args value, and the assertions below check that the
                // post handler receives that same object.
                ppArgs.setArg("_args", replacement);
            };
            _PPDdispatchS67d4edbfc13049a8b4fec747883cc119_main = ppArgs =>
            {
                Console.WriteLine("post");
                seen = ppArgs;
            };
            try
            {
                Assert.Equal(new[] { "pre", Info + " - not found.", "post" }, Run());
                Assert.Same(replacement, seen.getArg("_args"));
                Assert.Equal(XppEventHandlerCalledWhen.Post, seen.CalledWhen);
            }
            finally
            {
                // Both handler fields are reset so that the other tests run main without these
                // handlers.
                _PPDdispatchS0d29c37c36bc4d47875f702bdda15a79_main = null;
                _PPDdispatchS67d4edbfc13049a8b4fec747883cc119_main = null;
            }
        }
    }
}
