/*
 * Converts between CADProgram and the generated ComponentVendor in both directions; the forward
 * map throws for None, while the reverse map falls back to None for vendors it doesn't list.
 */
using System;
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.Enum_e
{
  public static class CADProgramExtensions
  {
    public static ComponentVendor ToSupergraphComponentVendor(this CADProgram cadProgram)
    {
      switch (cadProgram)
      {
        case CADProgram.Solidworks:
          return ComponentVendor.SWX;
        case CADProgram.NX:
          return ComponentVendor.NX;
        case CADProgram.SolidworksPdm:
          return ComponentVendor.SWX_PDM;
        // None, and any value outside 1 to 3, has no vendor and throws here.
        default:
          throw new NotImplementedException();
      }
    }

    public static CADProgram ToCADProgram(this ComponentVendor cadProgram)
    {
      switch (cadProgram)
      {
        case ComponentVendor.SWX:
        // SWX_CAD maps to Solidworks too, so converting back does not return the original
        // vendor.
        case ComponentVendor.SWX_CAD:
          return CADProgram.Solidworks;
        case ComponentVendor.SWX_PDM:
          return CADProgram.SolidworksPdm;
        case ComponentVendor.NX:
          return CADProgram.NX;
      }

      // Any vendor not matched above ends here as None instead of throwing.
      return CADProgram.None;
    }
  }
}
