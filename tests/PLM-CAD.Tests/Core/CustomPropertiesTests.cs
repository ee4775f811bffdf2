using System;
using System.Reflection;
using PLM_CAD.Core.Models.CustomProperties;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    public class CustomPropertiesTests
    {
        [Fact]
        public void EveryBuiltInPropertyNameReadsBackAsItsField()
        {
            // No ICompanySettings can be made under Mono (its VariantsVisible is a WPF type), so the
            // built-in halves that GetResolvedPropertyName and ResolvePropertyField fall back to when
            // the company maps nothing are called directly.
            var manager = new CustomPropertiesManager(null);
            var write = typeof(CustomPropertiesManager).GetMethod("GetDefaultPropertyName", BindingFlags.NonPublic | BindingFlags.Instance);
            var read = typeof(CustomPropertiesManager).GetMethod("GetCustomPropertyFieldByDefaultName", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (CustomPropertyField field in Enum.GetValues(typeof(CustomPropertyField)))
            {
                string name = (string)write.Invoke(manager, new object[] { field });
                Assert.Equal(field, (CustomPropertyField?)read.Invoke(manager, new object[] { name }));
            }
        }
    }
}
