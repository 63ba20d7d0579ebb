/*
 * Ties a page to its view model, either untyped or parameterised, plus INavigable data.
 */
namespace DraneTro.Common.Business.Interfaces
{
    public interface IView : INavigable
    {
        IViewModel ViewModel { get; }
    }

    public interface IView<TNavigationParameter> : INavigable
    {
        IViewModel<TNavigationParameter> ViewModel { get; }
    }
}
