/*
 * Seeds SysFlighting rows from name=value arguments, runs the custom script's main once, and then
 * prints every row's name and flag so the script's effect on each row can be seen.
 */
using System;
using Dynamics.AX.Application;
using Microsoft.Dynamics.Ax.Xpp;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (string argument in args)
            {
                // An argument such as Flight=Yes gives the name Flight and NoYes.Yes, while an
                // argument without '=' throws IndexOutOfRangeException when parts[1] is read.
                string[] parts = argument.Split('=');
                SysFlighting row = new SysFlighting();
                row.FlightName = parts[0];
                row.Enabled = Enum.Parse<NoYes>(parts[1]);
                row.Insert();
            }

            LACCustomScript_DisableValidStorageConnectionString.main(new Args());

            foreach (SysFlighting row in SysFlighting.Rows)
            {
                Console.WriteLine(row.FlightName + "=" + row.Enabled);
            }
        }
    }
}
