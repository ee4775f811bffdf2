/*
 * Holds three strings, type, revision and status, as used by AttachDocument.
 */
namespace PLM_CAD.Core.Models
{
    public class Specs
    {
        public string type { get; set; }
        public string revision { get; set; }
        public string status { get; set; }
    }
}
