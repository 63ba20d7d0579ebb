/*
 * Carries a log file's raw bytes together with its file name and user name.
 */
namespace DraneTro.Common.DataModel.Models
{
    public class UserLogRequest
    {
        #region Properties

        public byte[] Logbyte { get; set; }

        public string UserName { get; set; }

        public string FileName { get; set; }

        #endregion
    }
}
