/*
 * Lets a page give its NavigationView and whether it stays in the navigation stack.
 */
using DraneTro.Common.DataModel;

namespace DraneTro.Common.Business.Interfaces
{
    public interface INavigable
    {
        bool RetainInNavigationStack { get; }

        NavigationView NavigationView { get; }
    }
}
