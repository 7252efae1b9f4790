using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Lorvalor.Platform.Setup.Model.Api
{
    /// <summary>
    /// Successful is true only for HTTP 200.
    /// </summary>
    struct HttpResult
    {
        public bool Successful { get; set; }

        public string ErrorMessage { get; set; }

        public string Body { get; set; }
    }

    static class HttpUtils
    {
        public enum Methods
        {
            Get,
            Post,
        };

        public static HttpResult Json(Methods method, Uri url, Dictionary<string, object> dictionary)
        {
            var request = (HttpWebRequest) WebRequest.Create(url);
            // The enum names "Get" and "Post" become the method strings; HTTP methods are compared
            // case-sensitively, so the server must accept these mixed-case forms.
            request.Method = method.ToString();
            request.ContentType = "application/json";

            HttpWebResponse response = null;
            string responseMessage = null;

            try
            {
                // Only POST sends a body. GET ignores the dictionary, so the access code is not
                // transmitted on GET.
                if (method == Methods.Post)
                {
                    var serialized = JsonConvert.SerializeObject(dictionary);
                    // The byte count uses UTF-8 without a BOM, which matches the writer below. A
                    // BOM would make the written length differ.
                    request.ContentLength = Encoding.UTF8.GetByteCount(serialized);

                    var writer = new StreamWriter(request.GetRequestStream(), new UTF8Encoding(false));
                    writer.Write(serialized);
                    writer.Close();
                }

                response = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                // Error statuses arrive as a WebException, and their response body is still read
                // below.
                response = ex.Response as HttpWebResponse;
                responseMessage = ex.Message;
            }

            var responseStream = response?.GetResponseStream();
            if (responseStream == null)
                return new HttpResult
                {
                    Successful = false,
                    ErrorMessage = responseMessage,
                };

            var reader = new StreamReader(responseStream, Encoding.UTF8);

            var body = reader.ReadToEnd();
            reader.Close();

            response.Close();

            // Any other status, including other 2xx codes, counts as a failure, with the body used
            // as the message.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return new HttpResult
                {
                    Body = body, 
                    Successful = true,
                };
            }

            return new HttpResult
            {
                ErrorMessage = body,
                Successful = false,
            };
        }
    }
}
