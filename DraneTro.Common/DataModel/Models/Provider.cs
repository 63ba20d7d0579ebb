/*
 * Holds a provider's id, display name and picture as raw bytes; unlike Patient, it is not a
 * repository entity.
 */
namespace DraneTro.Common.DataModel.Models
{
    public class Provider
    {
        #region Properties

        public string Id { get; set; }

        public string DisplayName { get; set; }

        public byte[] Picture { get; set; }

        #endregion
    }
}
