/*
 * Application values whose Description labels GetDescription returns, for example "NX" for Nx
 * instead of the member name.
 */
using System.ComponentModel;
using RestSharp;

namespace Cynovia.MixPanel.Client
{
    public enum SupportedApplication
    {
        [Description("Altium")]
        Altium,
        [Description("NX")]
        Nx,
        [Description("Solidworks")]
        Solidworks
    }
}
