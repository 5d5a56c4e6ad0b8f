using System.Net;
using System.Text;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace CYBEREL.DomainService.HttpClientCore
{
    /// <summary>
    /// Base of a JSON REST client: builds each address, sends the request and reads the answer,
    /// with hooks before the send, after the answer and on a failure.
    /// </summary>
    public class HttpServiceBase
    {
        protected readonly HttpClient _httpClient;
        private readonly ILogger<HttpServiceBase> _httpLogger;

        public HttpServiceBase(HttpClient httpClient, ILogger<HttpServiceBase> logger)
        {
            _httpClient = httpClient;
            _httpLogger = logger;
        }

        public virtual string BaseUrl => "";

        public virtual string UrlPrefix => "";

        /// <summary>
        /// Bodies and queries are written in camelCase, leaving nulls out.
        /// </summary>
        protected virtual JsonSerializerSettings RequestJsonSerializerSettings => new()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
        };

        protected virtual JsonSerializerSettings ResposeJsonSerializerSettings => new();

        public Task<T> GetAsync<T>(string url, object param = null)
        {
            return SendAsync<T>(HttpMethod.Get, AddQuery(url, param), null, param);
        }

        public Task<T> PostAsync<T>(string url, object content = null)
        {
            return SendAsync<T>(HttpMethod.Post, BaseUrl + UrlPrefix + url, content, content);
        }

        public Task<T> PutAsync<T>(string url, object content = null)
        {
            return SendAsync<T>(HttpMethod.Put, BaseUrl + UrlPrefix + url, content, content);
        }

        public Task<T> DeleteAsync<T>(string url, object param = null)
        {
            return SendAsync<T>(HttpMethod.Delete, AddQuery(url, param), null, param);
        }

        /// <summary>
        /// The object's properties, as the request settings write them, as URL-encoded name=value
        /// pairs joined by '&amp;'. Null gives null; a value that is not an object gives no query.
        /// </summary>
        protected virtual string GetQueryString(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            var token = JsonConvert.DeserializeObject<JToken>(JsonConvert.SerializeObject(obj, RequestJsonSerializerSettings), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            if (token is not JObject json)
            {
                return "";
            }
            return string.Join("&", json.Properties().Select(p => WebUtility.UrlEncode(p.Name) + "=" + WebUtility.UrlEncode(p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None))));
        }

        public virtual Task OnPreRequest(HttpClient httpClient, string requestUriWithParam, object content = null)
        {
            return Task.CompletedTask;
        }

        public virtual Task OnRequestEnd(HttpResponseMessage response)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called for a failed answer other than 404; the base throws.
        /// </summary>
        public virtual Task OnRequestError(HttpResponseMessage response)
        {
            response.EnsureSuccessStatusCode();
            return Task.CompletedTask;
        }

        public virtual async Task<T> DeserializeResult<T>(HttpResponseMessage response)
        {
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync(), ResposeJsonSerializerSettings);
        }

        private string AddQuery(string url, object param)
        {
            var address = BaseUrl + UrlPrefix + url;
            var query = GetQueryString(param);
            return string.IsNullOrEmpty(query) ? address : address + "?" + query;
        }

        /// <summary>
        /// Sends the request. A 404 gives default(T), so a lookup of an unknown id comes back null.
        /// </summary>
        private async Task<T> SendAsync<T>(HttpMethod method, string address, object body, object bodyOrParam)
        {
            await OnPreRequest(_httpClient, address, bodyOrParam);
            using var request = new HttpRequestMessage(method, address);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body, RequestJsonSerializerSettings), Encoding.UTF8, "application/json");
            }
            _httpLogger.LogDebug("{Method} {Address}", method, address);
            var response = await _httpClient.SendAsync(request);
            await OnRequestEnd(response);
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return default;
            }
            if (!response.IsSuccessStatusCode)
            {
                await OnRequestError(response);
                return default;
            }
            return await DeserializeResult<T>(response);
        }
    }
}
