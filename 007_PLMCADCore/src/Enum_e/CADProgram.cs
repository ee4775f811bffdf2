/*
 * CAD sources with fixed values 0 to 3; the Description texts differ from the member names.
 */
using System.ComponentModel;

namespace PLM_CAD.Core.Enum_e
{
  public enum CADProgram
  {
    [Description("None")]
    None = 0,
    [Description("SWX-CAD")]
    Solidworks = 1,
    [Description("NX")]
    NX = 2,
    [Description("SWX-PDM")]
    SolidworksPdm = 3
  }
}
