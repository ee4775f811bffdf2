/*
 * Notification entity kinds with explicit codes; 7 is skipped, so Component is followed directly
 * by ComponentInternal at 8.
 */
namespace PLM_CAD_SWX.Models.Documents {
    public enum SwEntityType {
        swNotifyConfiguration = 1,
        swNotifyComponent = 2,
        swNotifyFeature = 3,
        swNotifyDerivedConfiguration = 4,
        swNotifyDrawingSheet = 5,
        swNotifyDrawingView = 6,
        swNotifyComponentInternal = 8
    }
}
