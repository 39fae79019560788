// Stand-in for the host ERP's application types: the SysFlighting table kept in memory, the infolog on standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Dynamics.Ax.Xpp;

namespace Dynamics.AX.Application
{
    public enum NoYes
    {
        No,
        Yes
    }

    public static class Global
    {
        public static void info(string message)
        {
            Console.WriteLine(string.Join("\t", SetPrefixGuard.Prefixes.Append(message)));
        }
    }

    public class SysFlighting
    {
        public const int __k_FlightName_ID = 1;
        public static readonly List<SysFlighting> Rows = new List<SysFlighting>();

        public long RecId;
        public string FlightName;
        public NoYes Enabled;
        internal valueNode Condition;
        private bool forUpdate;

        public int __tablehandle()
        {
            return typeof(SysFlighting).MetadataToken;
        }

        public void Find(int tableHandle)
        {
            Condition = null;
        }

        public void FirstOnly()
        {
        }

        public void EndFind()
        {
            copy(Rows.FirstOrDefault(row => (bool)Condition.Evaluate(row)) ?? new SysFlighting(), this);
        }

        public void selectForUpdate(bool forUpdate)
        {
            this.forUpdate = forUpdate;
        }

        public void Insert()
        {
            // RecId is the current row count plus one here, whereas the real kernel takes RecId
            // values from its own sequence.
            RecId = Rows.Count + 1;
            SysFlighting row = new SysFlighting();
            copy(this, row);
            Rows.Add(row);
        }

        public void Update()
        {
            if (!forUpdate || PredefinedFunctions.TtsLevel <= 0)
            {
                throw new InvalidOperationException("SysFlighting can be updated only when selected for update inside ttsbegin/ttscommit.");
            }
            copy(this, Rows.First(row => row.RecId == RecId));
        }

        internal object Field(int fieldId)
        {
            // Only the FlightName field id resolves here, and any other id throws, whereas a real
            // table buffer returns any of its fields.
            return fieldId == __k_FlightName_ID ? FlightName : throw new ArgumentOutOfRangeException(nameof(fieldId));
        }

        private static void copy(SysFlighting from, SysFlighting to)
        {
            to.RecId = from.RecId;
            to.FlightName = from.FlightName;
            to.Enabled = from.Enabled;
        }
    }
}
