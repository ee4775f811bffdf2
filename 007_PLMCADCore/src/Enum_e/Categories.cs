    /*
     * Defines the fixed set of part and assembly categories, with None as the unset value whose
     * label asks the user to set one. Each member has a Description attribute holding its readable
     * label, and the enum is tagged with EnumDescriptionTypeConverter so type conversion goes
     * through that converter. No member has an explicit number, so each takes its position from
     * zero: None is 0, MBOM 1, Miscellaneous_Mechanical 51.
     */
    namespace PLM_CAD.Core.Enum_e
    {
        using System.ComponentModel;
        using PLM_CAD.Core.Infrastructure.Extensions;

        /// <summary>
        /// General categories enumerator.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum Categories
        {
            // If you add a new Category here, make sure you also add the corresponding TargetName and any needed TableCategories in GetCategoryInited().

            [Description("Set Category")]
            None,

            /// <summary>
            /// Values follow declaration order, so inserting a member above any line here renumbers
            /// every member below it; a new entry before MBOM would move MBOM from 1 to 2.
            /// </summary>
            [Description("MBOM")]
            MBOM,

            /// <summary>
            /// The label uses a hyphen where the name uses an underscore, so matching
            /// "Sub-Assembly" against member names fails and the Description must be compared
            /// instead.
            /// </summary>
            [Description("Sub-Assembly")]
            Sub_Assembly,

            [Description("Adhesive")]
            Adhesive,

            [Description("Bearing")]
            Bearing,

            [Description("Belt")]
            Belt,

            [Description("Bolt")]
            Bolt,

            [Description("Clamp")]
            Clamp,

            [Description("Conduit")]
            Conduit,

            [Description("Consumable")]
            Consumable,

            [Description("Damper")]
            Damper,

            [Description("Cylinder")]
            Cylinder,

            [Description("Dowel")]
            Dowel,

            [Description("Enclosure")]
            Enclosure,

            /// <summary>
            /// Underscores in names become spaces in labels, so Fabricated_Carbon_Fiber, value 14,
            /// displays as "Fabricated Carbon Fiber".
            /// </summary>
            [Description("Fabricated Carbon Fiber")]
            Fabricated_Carbon_Fiber,

            [Description("Fabricated Metal")]
            Fabricated_Metal,

            [Description("Fabricated Other")]
            Fabricated_Other,

            [Description("Fabricated Plastic")]
            Fabricated_Plastic,

            [Description("Fan")]
            Fan,

            [Description("Fastener")]
            Fastener,

            [Description("Fitting")]
            Fitting,

            [Description("Fixture")]
            Fixture,

            [Description("Foam")]
            Foam,

            [Description("Gasket")]
            Gasket,

            [Description("Heatsink")]
            Heatsink,

            [Description("Insert")]
            Insert,

            [Description("Label")]
            Label,

            [Description("Motor")]
            Motor,

            [Description("Magnet")]
            Magnet,

            [Description("Nozzle")]
            Nozzle,

            [Description("Nut")]
            Nut,

            [Description("Optic")]
            Optic,

            [Description("O-Ring")]
            ORing,

            [Description("Packaging")]
            Packaging,

            [Description("Paint")]
            Paint,

            [Description("Pin")]
            Pin,

            [Description("Pulley")]
            Pulley,

            [Description("Retaining Ring")]
            Retaining_Ring,

            [Description("Rivet")]
            Rivet,

            [Description("Screw")]
            Screw,

            [Description("Shim")]
            Shim,

            [Description("Solenoid")]
            Solenoid,

            [Description("Spacer")]
            Spacer,

            [Description("Spring")]
            Spring,

            [Description("Standoff")]
            Standoff,

            [Description("Tape")]
            Tape,

            [Description("Thermal Management")]
            Thermal_Management,

            [Description("Tool")]
            Tool,

            [Description("Tubing")]
            Tubing,

            [Description("Washer")]
            Washer,

            /// <summary>
            /// Valve follows Washer, so values come from this order and not the alphabet: Washer is
            /// 49 and Valve 50.
            /// </summary>
            [Description("Valve")]
            Valve,

            /// <summary>
            /// Last member, value 51; appending new categories here keeps all existing values
            /// unchanged.
            /// </summary>
            [Description("Miscellaneous Mechanical")]
            Miscellaneous_Mechanical
        }
    }
