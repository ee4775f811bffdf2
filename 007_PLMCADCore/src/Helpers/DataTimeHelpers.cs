/*
 * Converts between DateTime values and millisecond counts from the Unix epoch, 1970-01-01 UTC, and
 * offsets the current time by a number of seconds.
 */
using System;

namespace PLM_CAD.Core.Helpers
{
    public class DataTimeHelpers
    {
        public static double ConvertToMilliseconds(DateTime dateValue)
        {
            DateTime originalDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Converting to UTC first makes a local time and its UTC equivalent give the same
            // count; 1970-01-02 00:00 UTC gives 86,400,000.
            return (dateValue.ToUniversalTime() - originalDate).TotalMilliseconds;
        }
        public static DateTime ConvertToLocalTime(double dateValue)
        {
            DateTime result;
            try {
                result = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                result = result.AddMilliseconds(dateValue);
                result = result.ToLocalTime();
            } catch (Exception) {
                // AddMilliseconds throws for a result outside the DateTime range, and that is
                // reported as MinValue.
                result = DateTime.MinValue;
            }
            return result;
        }
        public static DateTime ConvertToLocalTimeSeconds(long dateValue)
        {
            DateTime result;
            try {
                result = Convert.ToDateTime(DateTime.Now);
                result = result.AddSeconds(dateValue);
                result = result.ToLocalTime();
            } catch (Exception) {
                result = DateTime.MinValue;
            }
            return result;
        }
    }
}
