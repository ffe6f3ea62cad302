using System;
using System.Collections.Generic;
using Component.Http.Model;

namespace Component.Http.Services.HttpManager
{
    /// <summary>
    /// Builds a request step by step.
    /// </summary>
    public class RequestBuilder<T>
    {
        private readonly Request<T> _request = new Request<T>();

        public RequestBuilder<T> WithUrl(Uri url) => WithUrl(url.AbsoluteUri);

        public RequestBuilder<T> WithUrl(string url)
        {
            _request.Url = url;
            return this;
        }

        public RequestBuilder<T> WithAuthenticationToken(string authenticationToken)
        {
            _request.AuthenticationToken = authenticationToken;
            return this;
        }

        public RequestBuilder<T> WithContentType(string contentType)
        {
            _request.ContentType = contentType;
            return this;
        }

        /// <summary>
        /// The timeout in milliseconds.
        /// </summary>
        public RequestBuilder<T> WithTimeout(int timeout)
        {
            _request.Timeout = timeout;
            return this;
        }

        /// <summary>
        /// Adds the headers to those already given.
        /// </summary>
        public RequestBuilder<T> WithHeaders(IDictionary<string, string> headers)
        {
            foreach (var header in headers)
            {
                _request.Headers[header.Key] = header.Value;
            }

            return this;
        }

        public RequestBuilder<T> WithModel(T model)
        {
            _request.Model = model;
            return this;
        }

        public Request<T> Build() => _request;
    }
}
