/*
 * Pairs an integer response code with a message describing the result.
 */
namespace DraneTro.Common.DataModel.Models
{
    public class ResponseStatus
    {
        #region Properties

        public int ResponseCode { get; set; }

        public string ResponseMessage { get; set; }

        #endregion
    }
}
