/*
 * Holds the fields of a token refresh reply, named with underscores: on success the access and
 * refresh tokens, scope, token type, integer lifetime and client id; on failure an error code and
 * description. The HTTP status code of the reply is kept alongside.
 */
using System.Net;

namespace DraneTro.Common.DataModel.Models
{
    public class PingIdentityAuthRefreshTokenResponse
    {
        #region Properties

        public string Access_Token { get; set; }

        public string Refresh_Token { get; set; }

        public string Scope { get; set; }

        public string Token_Type { get; set; }

        public int Expires_In { get; set; }

        public string Client_Id { get; set; }

        public string Error_Description { get; set; }

        public string Error { get; set; }

        public HttpStatusCode ResponseStatusCode { get; set; }

        #endregion
    }
}
