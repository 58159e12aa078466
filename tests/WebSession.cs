using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace TORRADOR.Tests
{
    /// <summary>
    /// A browser session on the web app that ./web.sh started on 127.0.0.1:8080: keeps its
    /// cookies and follows redirects.
    /// </summary>
    public class WebSession
    {
        public const string BaseUrl = "http://127.0.0.1:8080";

        /// <summary>
        /// One container per session carries the log-on cookie across requests.
        /// </summary>
        private readonly CookieContainer m_cookies = new CookieContainer();

        public string Url { get; private set; }

        /// <summary>
        /// Form fields from name, value, name, value...
        /// </summary>
        public static Dictionary<string, string> Form(params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            // Expects an even count; an odd one throws IndexOutOfRangeException on the last name.
            // A repeated name keeps its last value.
            for (int i = 0; i < pairs.Length; i += 2)
                form[pairs[i]] = pairs[i + 1];
            return form;
        }

        public int Get(string path, out string body)
        {
            return Send("GET", path, null, out body);
        }

        /// <summary>
        /// A JSON answer, read as dictionaries and arrays.
        /// </summary>
        public dynamic Json(string method, string path)
        {
            string body;
            // POST sends an empty body so the request still carries a content length; GET sends
            // none.
            Send(method, path, method == "POST" ? "" : null, out body);
            // Objects become Dictionary<string, object> and arrays become object[], which is what
            // the dynamic indexing relies on.
            return new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(body);
        }

        public int Post(string path, IDictionary<string, string> form, out string body)
        {
            string data = string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
            return Send("POST", path, data, out body);
        }

        private int Send(string method, string path, string data, out string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            request.Method = method;
            request.CookieContainer = m_cookies;
            request.Timeout = 60000;
            if (data != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                request.ContentType = "application/x-www-form-urlencoded";
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // ResponseUri is the address after redirects were followed.
                Url = response.ResponseUri.PathAndQuery;
                // Decoding entities lets tests match plain quotes and text.
                body = WebUtility.HtmlDecode(reader.ReadToEnd());
                return (int)response.StatusCode;
            }
        }
    }
}
