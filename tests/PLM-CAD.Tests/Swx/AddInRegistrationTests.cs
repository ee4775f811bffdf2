using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using PLM_CAD_SWX.Application;
using Xunit;

namespace PLM_CAD.Tests.Swx
{
    /// <summary>
    /// Registering the add-in for COM runs its register functions, as the registration tool does;
    /// they add and remove the key under which the CAD program finds and loads the add-in.
    /// </summary>
    public class AddInRegistrationTests
    {
        private static void Run<T>(Type type) where T : Attribute =>
            type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Single(m => m.IsDefined(typeof(T))).Invoke(null, new object[] { type });

        [Fact]
        public void RegisteringWritesTheHostsAddInKeyAndUnregisteringRemovesIt()
        {
            var type = typeof(AddInContext);
            var key = $@"SOFTWARE\SolidWorks\AddIns\{type.GUID:B}";

            Run<ComRegisterFunctionAttribute>(type);
            using (var added = Registry.LocalMachine.OpenSubKey(key))
            {
                Assert.Equal(new object[] { "Cynovia Labs", 1 }, new[] { added.GetValue("Title"), added.GetValue(null) });
            }

            Run<ComUnregisterFunctionAttribute>(type);
            Run<ComUnregisterFunctionAttribute>(type);
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
        }
    }
}
