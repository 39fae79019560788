// Stand-in for the host ERP's X++ runtime: only what the custom script calls; this process is the session.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SysFlighting = global::Dynamics.AX.Application.SysFlighting;

namespace Microsoft.Dynamics.Ax.Xpp
{
    public enum CompilerElementType
    {
        Class
    }

    public class CompilerTypeAttribute : Attribute
    {
        public CompilerTypeAttribute(CompilerElementType elementType)
        {
        }
    }

    public abstract class XppObjectBase
    {
        public abstract int handle();
    }

    public class Args
    {
    }

    public enum XppEventHandlerCalledWhen
    {
        Pre,
        Post
    }

    public delegate void XppPrePostDelegate(XppPrePostArgs args);

    public class XppPrePostArgs
    {
        private readonly Dictionary<string, object> args = new Dictionary<string, object>();

        public XppPrePostArgs(object caller)
        {
        }

        public XppEventHandlerCalledWhen CalledWhen { get; private set; }

        public void addArg(string name, object value)
        {
            args.Add(name, value);
        }

        public object getArg(string name)
        {
            return args[name];
        }

        public void setArg(string name, object value)
        {
            args[name] = value;
        }

        public void setCalledWhen(XppEventHandlerCalledWhen calledWhen)
        {
            CalledWhen = calledWhen;
        }
    }

    public class SetPrefixGuard : IDisposable
    {
        internal static readonly List<string> Prefixes = new List<string>();
        private int pushed;

        public static SetPrefixGuard CreateSetPrefixGuard()
        {
            return new SetPrefixGuard();
        }

        public void PushPrefix(string prefix)
        {
            Prefixes.Add(prefix);
            pushed++;
        }

        public void Dispose()
        {
            Prefixes.RemoveRange(Prefixes.Count - pushed, pushed);
            pushed = 0;
        }
    }

    public static class ManagedSessionState
    {
        public static bool EnterPublisherScope(string scope, int publisherId, string publisher)
        {
            return true;
        }

        public static void LeavePublisherScope(string scope, int publisherId, string publisher)
        {
        }
    }

    public static class ReflectionCallHelper
    {
        public static void InitializeXppType(string typeName)
        {
        }
    }

    public static class ExtensionClassDebugSupport
    {
        public static object GetExtensionsOnObject(Type type, object instance)
        {
            return Array.Empty<object>();
        }
    }

    public static class TrueFalseHelper
    {
        public static bool TrueFalse(long value)
        {
            return value != 0;
        }
    }

    public static class XppSessionStaticVariableHelper
    {
        private static readonly Dictionary<(long, int), object> objects = new Dictionary<(long, int), object>();

        public static (long, int) GetKey(long typeHandle, int index)
        {
            return (typeHandle, index);
        }

        public static object GetObjectInSession((long, int) key)
        {
            return objects.GetValueOrDefault(key);
        }

        public static void SetObjectInSession((long, int) key, object value)
        {
            objects[key] = value;
        }
    }

    public class valueNode
    {
        internal readonly Func<SysFlighting, object> Evaluate;

        public valueNode(object value) : this(row => value)
        {
        }

        internal valueNode(Func<SysFlighting, object> evaluate)
        {
            Evaluate = evaluate;
        }
    }

    public static class PredefinedFunctions
    {
        internal static int TtsLevel;
        private static readonly Dictionary<string, int> classIds = new Dictionary<string, int>();

        public static string strfmt(string format, object[] args)
        {
            return Regex.Replace(format, "%([1-9][0-9]*)", match => Convert.ToString(args[int.Parse(match.Groups[1].Value) - 1]));
        }

        public static int ClassName2Id(string className)
        {
            if (!classIds.TryGetValue(className, out int id))
            {
                // Ids here follow the order of first lookup, starting at 1, whereas the real
                // runtime returns the id fixed for each class in its metadata.
                id = classIds.Count + 1;
                classIds.Add(className, id);
            }
            return id;
        }

        public static void ttsbegin()
        {
            TtsLevel++;
        }

        public static void ttscommit()
        {
            // Only the nesting counter changes here, and nothing is committed at level zero,
            // whereas the real ttscommit commits the transaction when the outermost level closes.
            TtsLevel--;
        }

        public static valueNode newFieldExpr(SysFlighting table, int fieldId)
        {
            return new valueNode(row => row.Field(fieldId));
        }

        public static valueNode newBinNode(valueNode left, valueNode right, int op)
        {
            // Any other operator code throws here, whereas the real query runtime builds nodes for
            // its other comparison and logical operators.
            if (op != 18)
            {
                throw new NotSupportedException("Operator " + op + " is not supported.");
            }
            return new valueNode(row => Equals(left.Evaluate(row), right.Evaluate(row)));
        }

        public static void Where(valueNode condition, SysFlighting table)
        {
            table.Condition = condition;
        }
    }
}

namespace Microsoft.Dynamics.AX.XppExecutionTraces
{
    public static class Microsoft_Dynamics_AX_XppExecutionTraces
    {
        public static void WriteEventXppMethodEnter(string source, string method, uint line)
        {
        }

        public static void WriteEventXppMethodExit(string source, string method, uint line)
        {
        }
    }
}
