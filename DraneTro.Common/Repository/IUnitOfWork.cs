/*
 * Declares transaction begin, commit and rollback, each reporting success as a bool.
 */
namespace DraneTro.Common.Repository
{
    public interface IUnitOfWork
    {
        bool BeginTransaction();

        bool Commit();

        bool Rollback();
    }
}
