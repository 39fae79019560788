using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Dynamics.Ax.Xpp;

namespace Dynamics.AX.Application
{
    [CompilerTypeAttribute(CompilerElementType.Class)]
    public class LACCustomScript_DisableValidStorageConnectionString : XppObjectBase
    {
        public delegate void _mainImplDelegate(Args _args);

        public class LACCustomScript_DisableValidStorageConnectionStringCoCHelper
        {
            public static System.Collections.Generic.List<_mainImplDelegate> mainList = new System.Collections.Generic.List<_mainImplDelegate>(4);

            [System.Diagnostics.DebuggerHidden]
            public static void mainNext(LACCustomScript_DisableValidStorageConnectionString instance, Args _args)
            {

                System.Collections.Generic.Stack<int> mainIndexStack = getMainIndexStack();

                if (mainIndexStack != null && mainList != null && mainIndexStack.Count > 0)
                {
                    int i = mainIndexStack.Peek();
                    if (i < mainList.Count)
                    {
                        _mainImplDelegate next = mainList[i];
                        mainIndexStack.Pop();
                        mainIndexStack.Push(i + 1);
                        next(_args);
                        return;
                    }
                }
                _mainImpl(_args);
                return;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        public LACCustomScript_DisableValidStorageConnectionString()
        {
        }

        [System.Diagnostics.DebuggerHidden]
        public static void main([In] Args _args)
        {
            if(LACCustomScript_DisableValidStorageConnectionStringCoCHelper.mainList.Count > 0)
            {
                if (getMainIndexStack() == null)
                {
                    setMainIndexStack(new System.Collections.Generic.Stack<int>());
                }
                getMainIndexStack().Push(0);
                try
                {
                    LACCustomScript_DisableValidStorageConnectionStringCoCHelper.mainNext(null, _args);
                }
                finally
                {
                    getMainIndexStack().Pop();
                    if (getMainIndexStack().Count <= 0)
                    {
                        setMainIndexStack(null);
                    }
                }
                
            }
            else
            {
                _mainImpl(_args);
            }           
        }

        public static void _mainImpl([In] Args _args)
        {
            SetPrefixGuard setPrefixGuard = SetPrefixGuard.CreateSetPrefixGuard();
            bool _traceEnabled = default;
            XppPrePostArgs _ppArgs = default;

            try
            {
                _traceEnabled = false;
                try
                {
                    Microsoft.Dynamics.AX.XppExecutionTraces.Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter("xppSource://Source/LACCustomScript_DisableValidStorageConnectionString\\AxClass_LACCustomScript_DisableValidStorageConnectionString.xpp", "Dynamics.AX.Application.LACCustomScript_DisableValidStorageConnectionString::main", 39u);
                    _traceEnabled = ManagedSessionState.EnterPublisherScope("class:LACCustomScript_DisableValidStorageConnectionString.main", 102, @"Lasernet");

                    if (_PPDdispatchS0d29c37c36bc4d47875f702bdda15a79_main != null || _PPDdispatchS67d4edbfc13049a8b4fec747883cc119_main != null)
                    {
                        _ppArgs = new XppPrePostArgs(null);

                        if (_PPDdispatchS0d29c37c36bc4d47875f702bdda15a79_main != null)
                        {
                            _ppArgs.addArg("_args", _args);
                            _PPDdispatchS0d29c37c36bc4d47875f702bdda15a79_main(_ppArgs);
                            _args = (Args)_ppArgs.getArg("_args");
                        }
                    }
                    setPrefixGuard.PushPrefix("Running custom script: LACCustomScript_DisableValidStorageConnectionString");
                    string sharingOfValidStorageConnectionStringFlight = @"EnableSharingOfValidStorageConnectionString";
                    SysFlighting sysFlighting = new SysFlighting();
                    sysFlighting.Find(sysFlighting.__tablehandle());
                    sysFlighting.FirstOnly();
                    PredefinedFunctions.Where(PredefinedFunctions.newBinNode(PredefinedFunctions.newFieldExpr(sysFlighting, SysFlighting.__k_FlightName_ID), new valueNode(sharingOfValidStorageConnectionStringFlight), 18), sysFlighting);
                    sysFlighting.EndFind();

                    if (TrueFalseHelper.TrueFalse(sysFlighting.RecId))
                    {
                        if (sysFlighting.Enabled == NoYes.No)
                        {
                            Global.info(PredefinedFunctions.strfmt("Flight (SYSFlighting) feature \"%1\" is already disbaled.", new object[] { sharingOfValidStorageConnectionStringFlight }));
                        }
                        else
                        {
                            PredefinedFunctions.ttsbegin();

                            sysFlighting.selectForUpdate(true);

                            sysFlighting.Enabled = NoYes.No;
                            sysFlighting.Update();

                            Global.info(PredefinedFunctions.strfmt("Flight (SYSFlighting) feature \"%1\" - Disabled.", new object[] { sharingOfValidStorageConnectionStringFlight }));

                            PredefinedFunctions.ttscommit();
                        }
                    }
                    else
                    {
                        Global.info(PredefinedFunctions.strfmt("Flight (SYSFlighting) feature \"%1\" - not found.", new object[] { sharingOfValidStorageConnectionStringFlight }));
                    }
                }
                finally
                {
                    setPrefixGuard.Dispose();
                }

                if (_PPDdispatchS67d4edbfc13049a8b4fec747883cc119_main != null)
                {
                    _ppArgs.setArg("_args", _args);
                    _ppArgs.setCalledWhen(XppEventHandlerCalledWhen.Post);
                    _PPDdispatchS67d4edbfc13049a8b4fec747883cc119_main(_ppArgs);
                }
            }
            finally
            {
                Microsoft.Dynamics.AX.XppExecutionTraces.Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit("xppSource://Source/LACCustomScript_DisableValidStorageConnectionString\\AxClass_LACCustomScript_DisableValidStorageConnectionString.xpp", "Dynamics.AX.Application.LACCustomScript_DisableValidStorageConnectionString::main", 39u);

                if (_traceEnabled)
                {
                    ManagedSessionState.LeavePublisherScope("class:LACCustomScript_DisableValidStorageConnectionString.main", 102, @"Lasernet");
                }
            }
        }
        
        #region Method data

        private System.Collections.Generic.Stack<int> getStack(string key)
        {
            if (_threadStacks == null)
            {
                _threadStacks = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Stack<int>>();
            }

            System.Collections.Generic.Stack<int> stack;
            if (_threadStacks.TryGetValue(key, out stack))
            {
                return stack;
            }

            stack = new System.Collections.Generic.Stack<int>();
            _threadStacks.Add(key, stack);
            return stack;
        }

        private void removeStack(string key)
        {
            _threadStacks.Remove(key);
        }

        #endregion
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        internal object __Extensions
        {
            get
            {
                return ExtensionClassDebugSupport.GetExtensionsOnObject(typeof(LACCustomScript_DisableValidStorageConnectionString), this);
            }
        }

        public static System.Collections.Generic.Stack<int> getMainIndexStack()
        {
            return (System.Collections.Generic.Stack<int>) XppSessionStaticVariableHelper.GetObjectInSession(XppSessionStaticVariableHelper.GetKey(typeof(LACCustomScript_DisableValidStorageConnectionString).TypeHandle.Value, 1));
        }
        public static void setMainIndexStack(System.Collections.Generic.Stack<int> _value)
        {
            XppSessionStaticVariableHelper.SetObjectInSession(XppSessionStaticVariableHelper.GetKey(typeof(LACCustomScript_DisableValidStorageConnectionString).TypeHandle.Value, 1), _value);
        }
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        static public readonly int __k_LACCustomScript_DisableValidStorageConnectionStringId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dictionary<string, System.Collections.Generic.Stack<int>> _threadStacks;

        [System.CodeDom.Compiler.GeneratedCode("xppc", "7.0.0.0")]
        static LACCustomScript_DisableValidStorageConnectionString()
        {
            try
            {
                ReflectionCallHelper.InitializeXppType(@"LACCustomScript_DisableValidStorageConnectionString");
                __k_LACCustomScript_DisableValidStorageConnectionStringId = PredefinedFunctions.ClassName2Id("LACCustomScript_DisableValidStorageConnectionString");
                
            }
            catch (System.Exception e)
            {
                throw new System.ApplicationException(@"InvalidObjectIDAssignment: No ID could be assigned by runtime", e);
            }
        }
        public override int handle()
        {
            return __k_LACCustomScript_DisableValidStorageConnectionStringId;
        }
        
        public static XppPrePostDelegate _PPDdispatchS0d29c37c36bc4d47875f702bdda15a79_main = null;
        public static XppPrePostDelegate _PPDdispatchS67d4edbfc13049a8b4fec747883cc119_main = null;
    }
}
