using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace PriraVik.Tests.ScreenJobs
{
    /// <summary>
    /// An interface the program's shell or another module implements, answered by the given function
    /// (calls it does not answer return the type's default). Each call is passed to the function.
    /// </summary>
    internal sealed class Stand<T> : RealProxy
    {
        private readonly Func<IMethodCallMessage, object> _answer;
        private Stand(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { _answer = answer; }

        public static T Of(Func<IMethodCallMessage, object> answer = null)
        {
            return (T)new Stand<T>(answer ?? (m => null)).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object value = _answer(call);
            var type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            if (value == null && type.IsValueType && type != typeof(void)) value = Activator.CreateInstance(type);
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
