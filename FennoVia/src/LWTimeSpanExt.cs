using System;

namespace FennoVia {

    /// <summary>
    /// Converts between TimeSpan and whole numbers that encode a clock time as HHMM.
    /// </summary>
    public static class LWTimeSpanExt {

        /// <summary>
        /// Converts Int16 to TimeSpan;
        /// eg.: 1222 to TimeSpan 12:22;
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static TimeSpan LWFromInt16(this TimeSpan timeSpan,
            Int16 value) {

            // 1222 gives 12h 22m. Minutes above 59 carry over, so 1275 gives 13:15. A negative
            // value gives negative parts, so -130 gives -1h -30m.
            return
                new TimeSpan(value / 100,
                             value % 100,
                             0);
        }

        /// <summary>
        /// Converts TimeSpan to Int16
        /// eg.: TimeSpan 12:22 to 1222
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static Int16 LWToInt16(this TimeSpan timeSpan) {
            // Only the Hours and Minutes parts count, and seconds and days are dropped. So 1 day
            // 02:05:40 gives 205. Any span under a day fits in Int16, since the largest result is
            // 2359.
            return
                Convert.ToInt16(
                    timeSpan.Hours *
                        100 +
                    timeSpan.Minutes);
        }
    }
}
