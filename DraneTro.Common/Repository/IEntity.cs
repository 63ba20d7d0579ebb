/*
 * Requires a readable Id; out makes TKey covariant, so an IEntity<string> is also an
 * IEntity<object>.
 */
namespace DraneTro.Common.Repository
{
    public interface IEntity<out TKey>
    {
        TKey Id { get; }
    }
}
