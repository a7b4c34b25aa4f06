/*
 * Turns a past time into a relative label by the hours elapsed since UtcNow: under 2 gives
 * "Recently", then truncated whole hours (21.9 gives "21 hours ago"), then "One day ago" up to 49,
 * then a short date.
 */
using System;
namespace JalleVik.Utility
{
    public class DateTimeHelper
    {
        public static string dateConverter(DateTime dt)
        {
            DateTime now = DateTime.UtcNow;
            TimeSpan ts = now.Subtract(dt);
            double d = ts.TotalHours;
            string str = "";
            if (d < 2)
                str = "Recently";

            if (d >= 2 && d < 22)
                str = (int)d + " hours ago";

            if (d >= 22 && d < 49)
                str = "One day ago";

            if (d >= 49)
                str = dt.ToString("ddd, d MMM");

            return str;
        }
    }
}
