/*
 * Stores an access and refresh token pair with an integer expiry and the DateTime the record was
 * created.
 */
using System;

namespace DraneTro.Common.DataModel.Models
{
    public class PingIdentiyTokenDetail
    {
        #region Properties

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public int ExpiryTime { get; set; }

        public DateTime CreationDate { get; set; }

        #endregion
    }
}
