/*
 * Returns zipped file data as bytes and clears a log folder, reporting success.
 */
namespace DraneTro.Common.Business.Interfaces
{
    public interface IZipFiling
    {
        byte[] GetZipFileData();
        bool ClearLogFolder();
    }
}
