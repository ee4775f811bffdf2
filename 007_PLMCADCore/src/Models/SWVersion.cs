/*
 * Process-wide static holder for the host software version. currentVersion is 2019 until it is
 * set, and completeVersion stays null until it is assigned.
 */
namespace PLM_CAD.Core.Models
{
    public static class SWVersion
    {
        private static int _currentVersion = 2019;
        public static int currentVersion
        {
            get { return _currentVersion; }
            set { _currentVersion = value; }
        }

        private static string _completeVersion;
        public static string completeVersion
        {
            get { return _completeVersion; }
            set { _completeVersion = value; }
        }
    }
}
