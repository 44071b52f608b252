// Replacement for the HTTP add-on library of the BASIC compiler: a web request and its response,
// handed on to System.Net.HttpWebRequest. An HTTP error status (e.g. 404) throws a WebException.
using System.IO;
using System.Text;

namespace HTTP
{
    public class WebRequest
    {
        readonly global::System.Net.HttpWebRequest request;

        public WebRequest(string url)
        {
            request = (global::System.Net.HttpWebRequest)global::System.Net.WebRequest.Create(url);
        }

        public global::System.Net.WebResponse GetResponse()
        {
            return request.GetResponse();
        }
    }

    public class WebResponse
    {
        public global::System.Net.WebResponse Value { get; set; }

        // The body as text, decoded with the charset of the Content-Type header or else UTF-8.
        public string GetString()
        {
            Encoding encoding = Encoding.UTF8;
            string type = Value.ContentType ?? "";
            int i = type.IndexOf("charset=", global::System.StringComparison.OrdinalIgnoreCase);
            if (i >= 0) encoding = Encoding.GetEncoding(type.Substring(i + 8).Split(';')[0].Trim().Trim('"'));
            using (var reader = new StreamReader(Value.GetResponseStream(), encoding))
                return reader.ReadToEnd();
        }

        public void Close()
        {
            Value.Close();
        }
    }
}
