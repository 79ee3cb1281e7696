using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace TianMaoTaoBao_WholePage.common
{
    public static class BaseTools
    {
        public static void wait(int seconds)
        {
            Thread.Sleep(seconds * 1000);
        }

        /// <summary>
        /// Returns the texts between start and end, in order, at most count of them (0: every
        /// match). withStart and withEnd keep the markers on each text; ignoreCase matches them
        /// without regard to case. Each text gets prefix and suffix, and oldValue is replaced by
        /// newValue in it when oldValue is not empty.
        /// </summary>
        public static List<string> str_FindStr(string str, string start, string end, int count, bool ignoreCase, bool withStart, bool withEnd, string prefix, string suffix, string oldValue, string newValue)
        {
            StringComparison cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            List<string> list = new List<string>();
            int pos = 0;
            while (count == 0 || list.Count < count)
            {
                int s = str.IndexOf(start, pos, cmp);
                if (s < 0)
                {
                    break;
                }
                int e = str.IndexOf(end, s + start.Length, cmp);
                if (e < 0)
                {
                    break;
                }
                string text = str.Substring(s + start.Length, e - s - start.Length);
                text = prefix + (withStart ? start : "") + text + (withEnd ? end : "") + suffix;
                list.Add(oldValue == "" ? text : text.Replace(oldValue, newValue));
                pos = e + end.Length;
            }
            return list;
        }
    }

    public static class BaseToolsCls
    {
        /// <summary>
        /// Cookies copied from the browser, sent with HttpHelper's requests.
        /// </summary>
        public static CookieContainer container = new CookieContainer();
    }
}
