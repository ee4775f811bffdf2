/*
 * Values for PullPartMessage. GetDescription turns each one into the Description text that the
 * event sends as "Type".
 */
using System.ComponentModel;

namespace Cynovia.MixPanel.Client.Messages
{
    public enum PullPartType
    {
        [Description("Single Variable")]
        SingleVariable,
        [Description("Two Variable")]
        TwoVariable,
        [Description("Free Form")]
        FreeForm,
        [Description("Existing CPN")]
        ExistingCpn
    }
}
