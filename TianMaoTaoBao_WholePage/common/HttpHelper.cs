/*
 * Wraps HttpWebRequest for the shop API calls: the four public methods differ only in HTTP verb
 * and in the order of their arguments, and each passes straight to Send. Send builds one request,
 * writes data as the body for any verb but GET, and reads the whole response with the same
 * encoding. It turns every exception into an empty string, so callers cannot tell a failed request
 * from an empty body. GET and DELETE pass no cookie string, so they always use the cookie
 * container shared in BaseToolsCls.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace TianMaoTaoBao_WholePage.common
{
    /// <summary>
    /// Requests to the shops' APIs. Each returns the response body, or "" when the request fails.
    /// </summary>
    public static class HttpHelper
    {
        public static string HttpGet35(string url, string data, string encoding, string token)
        {
            // Send never writes a body for GET, so data is dropped here and any query must already
            // be in url.
            return Send("GET", url, data, encoding, token, "", "");
        }

        public static string HttpPost35(string url, string data, string encoding, string token, string cookie, string referer)
        {
            return Send("POST", url, data, encoding, token, cookie, referer);
        }

        public static string HttpDELETE(string url, string data, string encoding, string token)
        {
            return Send("DELETE", url, data, encoding, token, "", "");
        }

        /// <summary>
        /// Same request as HttpPost35, but cookie and referer come before token, so swapped
        /// arguments at a call site would send the cookie as the AccessToken header.
        /// </summary>
        public static string HttpPost88(string url, string data, string encoding, string cookie, string referer, string token)
        {
            return Send("POST", url, data, encoding, token, cookie, referer);
        }

        /// <summary>
        /// Sends token as the AccessToken header. A cookie string is sent as it is; without one
        /// the request carries BaseToolsCls.container.
        /// </summary>
        private static string Send(string method, string url, string data, string encoding, string token, string cookie, string referer)
        {
            try
            {
                // A null or empty encoding falls back to UTF-8, while an unknown name throws and
                // ends in the catch with "". The same encoding decodes the response, whatever
                // charset the server declares.
                Encoding enc = string.IsNullOrEmpty(encoding) ? Encoding.UTF8 : Encoding.GetEncoding(encoding);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.ContentType = "application/json;charset=UTF-8";
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers["AccessToken"] = token;
                }
                if (!string.IsNullOrEmpty(cookie))
                {
                    request.Headers[HttpRequestHeader.Cookie] = cookie;
                }
                else
                {
                    // The cookie header and the container exclude each other. With the container
                    // set, cookies the server returns are stored back into BaseToolsCls.container
                    // and go out with later calls.
                    request.CookieContainer = BaseToolsCls.container;
                }
                if (!string.IsNullOrEmpty(referer))
                {
                    request.Referer = referer;
                }
                // An empty data writes no request stream at all, so a POST or DELETE without data
                // goes out with no body.
                if (method != "GET" && !string.IsNullOrEmpty(data))
                {
                    byte[] body = enc.GetBytes(data);
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                // A non-success status makes GetResponse throw a WebException, so the error body
                // is never read and the caller gets "".
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), enc))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
