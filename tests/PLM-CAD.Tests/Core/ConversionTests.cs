/*
 * Checks the extension methods that map statuses and PDM types between the client's enums and the
 * service's generated types, and which inputs throw.
 */
using System;
using System.Linq;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.CynoviaPdm;
using Xunit;
using Status = PLM_CAD.Core.Enum_e.Status;

namespace PLM_CAD.Tests.Core
{
    public class ConversionTests
    {
        [Fact]
        public void StatusesConvertBothWaysAndUnknownOnesThrow()
        {
            // Each Status must come back unchanged through DesignStatus and through its
            // status-input name in lower case, so parsing the text ignores case.
            foreach (Status status in Enum.GetValues(typeof(Status)))
            {
                DesignStatus? design = status.ToDesignStatus();
                Assert.Equal(status, design.ToCynoviaStatus());
                // Text from the service matches whatever its case.
                Assert.Equal(status, status.ToStatusInput().ToString().ToLowerInvariant().ToCynoviaStatus());
            }
            // Text with no matching status and a null DesignStatus both throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => "Released".ToCynoviaStatus());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((DesignStatus?)null).ToCynoviaStatus());
        }

        [Fact]
        public void EachServicePdmTypeGivesItsPdmVersion()
        {
            var types = new[] { PdmType.NONE, PdmType.CYNOVIA_PDM, PdmType.SOLIDWORKS_PDM, PdmType.CYNOVIA_HOSTED_PDM };
            Assert.Equal(new[] { PdmVersion.None, PdmVersion.CynoviaPdm, PdmVersion.SolidworksPdm, PdmVersion.CynoviaHostedPdm }, types.Select(t => t.ToPdmVersion()).ToArray());
            // 99 is not a declared PdmType, so the mapping throws instead of returning a default.
            Assert.Throws<NotImplementedException>(() => ((PdmType)99).ToPdmVersion());
        }
    }
}
