/*
 * Chooses document-level (Default) or configuration-specific custom properties.
 */
namespace PLM_CAD_SWX.Extensions {
    public enum CustomPropertyType {
        Default = 0,
        Configuration = 1
    }
}
