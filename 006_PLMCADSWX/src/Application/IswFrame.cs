/*
 * Exposes a settable SOLIDWORKS IFrame handle to whatever implements this interface.
 */
using SolidWorks.Interop.sldworks;

namespace PLM_CAD_SWX.Application {
    public interface IswFrame {
        IFrame Frame { get; set; }
    }
}
