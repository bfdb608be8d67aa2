/*
 * Holds the client credentials, server addresses and current token that the authenticator and the
 * REST client share, and builds the OAuth endpoint URIs from them.
 */
using System;

namespace Telematics.TachoShare
{
    public class ConnectionSettings {
        public String ClientId { get; set; }
        public String ClientSecret { get; set; }
        public String AuthServer { get; set; }
        public String TokenPath { get; set; }
        public String AuthorizePath { get; set; }
        public String RedirectUri { get; set; }
        /// <summary>
        /// The OAuth scope the authorization asks for (offline_access: a refresh token to keep).
        /// </summary>
        public String Scope { get; set; }
        public Token Token { get; set; }
        public Uri TachoShareUrl { get; set; }
        
        public Uri GetAuthorizeUri()
        {
            UriBuilder builder = new UriBuilder(AuthServer);
            builder.Path += AuthorizePath;
            return builder.Uri;
        }
        
        /// <summary>
        /// TokenPath is appended to AuthServer's path as plain text, so any slash between them has
        /// to come from the strings themselves.
        /// </summary>
        public Uri GetTokenUri()
        {
            UriBuilder builder = new UriBuilder(AuthServer);
            builder.Path += TokenPath;
            return builder.Uri;
        }
    }
}
