/*
 * Native source file types: assembly, drawing and part, numbered 0 to 2.
 */
namespace PLM_CAD_SWX.Enums {
    public enum SolidworksSourceDocumentTypes

    {
        SLDASM = 0,
        SLDDRW = 1,
        SLDPRT = 2
    }
}
