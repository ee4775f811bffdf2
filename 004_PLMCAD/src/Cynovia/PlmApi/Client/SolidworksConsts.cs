namespace Cynovia.PlmApi.Client
{
    /// <summary>
    /// These are the feature type names used for component and pattern features.
    /// </summary>
    public static class SOLIDWORKSConsts
    {
        /// <summary>
        /// Feature type name component
        /// </summary>
        public const string FeatureTypeNameComponent = "Reference";

        /// <summary>
        /// Feature type pattern component
        /// </summary>
        public const string FeatureTypePatternComponent = "ReferencePattern";
    }
}
