/*
 * Gets and renews OAuth tokens for the service and attaches them to API requests. The password,
 * authorisation-code and refresh grants each post a form to the token endpoint, with the client id
 * and secret sent as Basic credentials. SendAndUpdate turns the reply into a Token or an
 * exception. Each new token is written to ConnectionSettings.Token, which the REST client also
 * uses, so a login or code exchange must succeed before RefreshToken or AuthenticateAndSend can
 * work. AuthenticateAndSend sends a Bearer request and, if the token has expired, refreshes it
 * once and resends a freshly built request.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Text;
using System.Threading.Tasks;

namespace Telematics.TachoShare
{
    public class Authenticator
    {
        public ConnectionSettings ConnectionSettings { get; private set; }

        /// <summary>
        /// Used for token requests only; API calls go through the HttpClient passed to
        /// AuthenticateAndSend.
        /// </summary>
        private HttpClient _client;
        private Log _logger;

        public Authenticator(Log logger, ConnectionSettings connectionSettings)
        {
            ConnectionSettings = connectionSettings;
            _client = new HttpClient();
            _logger = logger;
        }

        /// <summary>
        /// Every call that needs an existing token passes through here; with no token stored it
        /// throws TokenNotPresentException before any request is sent.
        /// </summary>
        private Token GetToken()
        {
            if (this.ConnectionSettings.Token == null)
                throw new TokenNotPresentException();
            return this.ConnectionSettings.Token;
        }

        /// <summary>
        /// Exchanges an authorisation code for a token, sending the configured redirect_uri; the
        /// result replaces any stored token.
        /// </summary>
        public async Task<Token> GetTokenForCode(String code)
        {
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = this.ConnectionSettings.GetTokenUri(),
                Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>{
                    GrantType.AUTHORIZATION_CODE.ToKeyValue(),
                    new KeyValuePair<string,string>("code", code),
                    new KeyValuePair<string,string>("redirect_uri", this.ConnectionSettings.RedirectUri)
                })
            };
            AddClientAuthorization(request);

            _logger?.Info("Webfleet Solutions request token with code");
            this.ConnectionSettings.Token = await SendAndUpdate(_client, request);
            return this.ConnectionSettings.Token;
        }

        /// <summary>
        /// Trades the stored refresh token for a new token and overwrites the stored one; throws
        /// TokenNotPresentException if no token has been stored yet.
        /// </summary>
        public async Task<Token> RefreshToken()
        {
            var requestToken = GetToken();
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = this.ConnectionSettings.GetTokenUri(),
                Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>{
                    GrantType.REFRESH_TOKEN.ToKeyValue(),
                    new KeyValuePair<string,string>("refresh_token", requestToken.RefreshToken)
                })
            };
            AddClientAuthorization(request);

            this.ConnectionSettings.Token = await SendAndUpdate(_client, request);
            return this.ConnectionSettings.Token;
        }

        public async Task Login(string accountName, string username, string password)
        {
            // The server takes user and account joined by '@', so username "jo" with account
            // "fleet" is sent as "jo@fleet".
            var combinedUsername = username + "@" + accountName;
            
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = this.ConnectionSettings.GetTokenUri(),
                Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>{
                    GrantType.PASSWORD.ToKeyValue(),
                    new KeyValuePair<string,string>("username", combinedUsername),
                    new KeyValuePair<string,string>("password", password),
                })
            };
            AddClientAuthorization(request);

            _logger?.Info("Login for user \"" + combinedUsername + "\"");
            this.ConnectionSettings.Token = await SendAndUpdate(_client, request);
        }

        /// <summary>
        /// All three grants use this. A 200 body is parsed as a Token. A 400 body is parsed as an
        /// OAuth error, and invalid_grant with "credentials" in its description becomes
        /// InvalidUserCredentialsException. Any other 400, and any other status, becomes a
        /// ServerResponseException holding the status and body text.
        /// </summary>
        public static async Task<Token> SendAndUpdate(HttpClient client, HttpRequestMessage request)
        {
            var response = await client.SendAsync(request);
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    var token = await System.Net.Mime.MediaTypeNamesExtra.ApplicationExtra.ParseJsonResponse<Token>(response);
                    return token;
                case HttpStatusCode.BadRequest:
                    var error = await System.Net.Mime.MediaTypeNamesExtra.ApplicationExtra.ParseJsonResponse<Error>(response);
                    if(error.ErrorCode == "invalid_grant" && error.ErrorDescription != null && error.ErrorDescription.Contains("credentials"))
                    {
                        throw new InvalidUserCredentialsException();
                    }
                    throw new ServerResponseException(response.StatusCode, await response.Content.ReadAsStringAsync()); ;
                default:
                    throw new ServerResponseException(response.StatusCode, await response.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// Sends an API request with the current access token and handles one kind of 401: an
        /// invalid_token error whose description is absent or starts with "Access token expired:".
        /// In that case it refreshes the token and sends once more. A second 401, or any other 401,
        /// is returned to the caller. The request comes from a builder because an
        /// HttpRequestMessage cannot be sent twice, so the retry needs a new message carrying the
        /// new token.
        /// </summary>
        public virtual async Task<HttpResponseMessage> AuthenticateAndSend(HttpClient client, Func<HttpRequestMessage> requestBuilder)
        {
            var response = await this.AddAuthHedaerAndSend(client, requestBuilder);
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                var error = await System.Net.Mime.MediaTypeNamesExtra.ApplicationExtra.ParseJsonResponse<Error>(response);
                if ("invalid_token".Equals(error.ErrorCode) &&
                   (error.ErrorDescription == null || error.ErrorDescription.StartsWith("Access token expired:")))
                {
                    _logger?.Debug2("Acess token expired, refreshing and retrying");
                    await this.RefreshToken();
                    return await this.AddAuthHedaerAndSend(client, requestBuilder);
                }
            }
            return response;
        }

        /// <summary>
        /// Builds a new request on each call and sets the Bearer header from the token stored at
        /// that moment, so the retry after a refresh uses the new access token.
        /// </summary>
        private async Task<HttpResponseMessage> AddAuthHedaerAndSend(HttpClient client, Func<HttpRequestMessage> requestBuilder)
        {
            var requestToken = this.GetToken();
            var request = requestBuilder();
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", requestToken.AccessToken); ;
            var response = await client.SendAsync(request);
            return response;
        }

        /// <summary>
        /// Id and secret are URI-escaped, joined by ':' and Base64-encoded from UTF-8; for example,
        /// id "a" with secret "b" gives "YTpi".
        /// </summary>
        private void AddClientAuthorization(HttpRequestMessage request)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Base64Encode(Uri.EscapeUriString(this.ConnectionSettings.ClientId) + ":" + Uri.EscapeUriString(this.ConnectionSettings.ClientSecret)));
        }

        private static String Base64Encode(String plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Closed set of grant_type values; the private constructor means only the three static
        /// instances below can exist.
        /// </summary>
        private class GrantType
        {
            private readonly String _value;

            private GrantType(String value)
            {
                _value = value;
            }

            public override String ToString()
            {
                return _value;
            }
            public KeyValuePair<string, string> ToKeyValue()
            {
                return new KeyValuePair<string, string>("grant_type", _value);
            }
            public readonly static GrantType PASSWORD = new GrantType("password");
            public readonly static GrantType AUTHORIZATION_CODE = new GrantType("authorization_code");
            public readonly static GrantType REFRESH_TOKEN = new GrantType("refresh_token");
        }
    }
}
