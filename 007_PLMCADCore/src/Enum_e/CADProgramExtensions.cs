using System;
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.Enum_e
{
  /// <summary>
  /// Maps CAD programs to and from the service's component vendor values.
  /// </summary>
  public static class CADProgramExtensions
  {
    public static ComponentVendor ToSupergraphComponentVendor(this CADProgram cadProgram)
    {
      switch (cadProgram)
      {
        case CADProgram.Solidworks:
          return ComponentVendor.SOLIDWORKS;
        case CADProgram.NX:
          return ComponentVendor.UG_NX;
        case CADProgram.SolidworksPdm:
          return ComponentVendor.SOLIDWORKS_PDM;
        default:
          // Only Solidworks, NX and SolidworksPdm are mapped. CADProgram.None throws.
          throw new NotImplementedException();
      }
    }

    public static CADProgram ToCADProgram(this ComponentVendor cadProgram)
    {
      switch (cadProgram)
      {
        case ComponentVendor.SOLIDWORKS:
        // The combined vendor maps to Solidworks, so converting back does not return the original
        // vendor.
        case ComponentVendor.UG_NX_SOLIDWORKS:
          return CADProgram.Solidworks;
        case ComponentVendor.SOLIDWORKS_PDM:
          return CADProgram.SolidworksPdm;
        case ComponentVendor.UG_NX:
          return CADProgram.NX;
      }

      // Unknown vendors give None instead of throwing.
      return CADProgram.None;
    }
  }
}
