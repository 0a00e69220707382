using System;
using System.Globalization;

namespace Common.Util
{
    public static class DateUtil
    {
        /// <summary>
        /// 잘못된 시간이면 UTC datetime 형태로 현재시간을 리턴한다.
        /// </summary>
        /// <returns></returns>
        public static DateTime CheckDate(this DateTime checkTime, bool setAsPast = false)
        {
            bool bNeedFix = false;
            // Under one million ticks (0.1 s after 0001-01-01), such as default(DateTime), counts
            // as invalid.
            if (checkTime.Ticks < (long)1000 * 1000)
            {
                bNeedFix = true;
            }
            if (bNeedFix)
            {
                if (setAsPast)
                {
                    // Ten years back, so it compares as earlier than any recent time.
                    return DateTime.UtcNow.AddYears(-10);
                }
                else
                {
                    return DateTime.UtcNow;
                }
            }
            return checkTime;
        }

        /// <summary>
        /// 자바에서 사용하는 ms를 datetime으로 바꾼다.
        /// </summary>
        /// <param name="mills"></param>
        /// <returns></returns>
        public static DateTime javaMSToDateTime(long mills)
        {
            long tickMil = (long)10 * 1000;
            // Nine hours in ticks: 10,000 × 1000 × 3600 × 9 = 324,000,000,000.
            long tickTimeOffset = tickMil * 1000 * 60 * 60 * 9;
            // Unix epoch ticks plus nine hours. Result is UTC+9 wall-clock with Kind Unspecified,
            // e.g. mills 0 gives 1970-01-01 09:00.
            long tickOrg = 621355968000000000 + (long)tickTimeOffset;
            long tickParsedMills = tickMil * mills;
            long tickUnix = tickOrg + tickParsedMills;
            return new DateTime(tickUnix);
        }

        /// <summary>
        /// ONESTORE 날짜 형태를 파싱하여 datetime으로 리턴한다. TimeZone은 포함하지도 않고 파싱도 하지 않음으로
        /// 파싱시 TimeZone이 적용되어 리턴된다.
        /// YYYYMMDDHH24MISS->DateTime
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        internal static DateTime oneStoreTimeToDateTime(string str)
        {
            DateTime d;
            if (DateTime.TryParseExact(str, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                return d;
            }
            else
            {
                // Null or unparseable input gives DateTime.MinValue, which CheckDate treats as
                // invalid.
                return new DateTime();
            }
        }
    }
}
