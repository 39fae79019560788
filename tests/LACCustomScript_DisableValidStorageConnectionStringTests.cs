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
        private const string Info = "Running custom script: LACCustomScript_DisableValidStorageConnectionString\tFlight (SYSFlighting) feature \"" + Flight + "\"";

        public LACCustomScript_DisableValidStorageConnectionStringTests()
        {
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
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main(new Args());
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void MainDisablesTheEnabledFlightAndLeavesTheOthers()
        {
            Insert("OtherFlight", NoYes.Yes);
            Insert(Flight, NoYes.Yes);
            Insert("LastFlight", NoYes.Yes);

            Assert.Equal(new[] { Info + " - Disabled." }, Run());
            Assert.Equal(new[] { NoYes.Yes, NoYes.No, NoYes.Yes }, SysFlighting.Rows.Select(row => row.Enabled));
        }

        [Fact]
        public void MainReportsAFlightAlreadyDisabledOrNotFoundAndChangesNothing()
        {
            Insert(Flight, NoYes.No);
            Assert.Equal(new[] { Info + " is already disbaled." }, Run());
            Assert.Equal(NoYes.No, SysFlighting.Rows.Single().Enabled);

            SysFlighting.Rows.Clear();
            Insert("OtherFlight", NoYes.Yes);
            Assert.Equal(new[] { Info + " - not found." }, Run());
            Assert.Equal(NoYes.Yes, SysFlighting.Rows.Single().Enabled);
        }
    }
}
