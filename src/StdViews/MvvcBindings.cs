using System;
using System.Collections.Generic;
using System.Linq;

namespace LogicPaletStdViews
{
    /// <summary>
    /// Carries the views' requests for native work to the handlers that the platform's start attaches.
    /// </summary>
    public static class MvvcBindings
    {
        public static event EventHandler<object[]> InvocationOfNativeSubRequested;

        public static event EventHandler<object[]> InvocationOfNativeFunctionRequested;

        /// <summary>
        /// Detaches every handler attached earlier, so the ones attached next are the only ones.
        /// </summary>
        public static void Initialize()
        {
            InvocationOfNativeSubRequested = null;
            InvocationOfNativeFunctionRequested = null;
        }

        /// <summary>
        /// Sends e = { name, an empty result list, arguments... } and returns the result list when the
        /// handler set e[0] to null, else null.
        /// </summary>
        public static List<object> InvokeNativeFunction(object sender, string name, params object[] arguments)
        {
            var e = new object[] { name, new List<object>() }.Concat(arguments).ToArray();
            InvocationOfNativeFunctionRequested?.Invoke(sender, e);
            return e[0] == null ? e[1] as List<object> : null;
        }

        /// <summary>
        /// Sends e = { name, arguments... } and returns whether the handler set e[0] to null.
        /// </summary>
        public static bool InvokeNativeSub(object sender, string name, params object[] arguments)
        {
            var e = new object[] { name }.Concat(arguments).ToArray();
            InvocationOfNativeSubRequested?.Invoke(sender, e);
            return e[0] == null;
        }
    }
}
