/*
 * Two view model contracts, both disposable and navigation-aware. The untyped one keeps its last
 * navigation arguments as object[]. The generic one holds a typed current and last parameter plus
 * commands for view appearing and back. The generic form extends the parameterless
 * INavigationAware and declares its typed OnNavigatedTo itself, so implementations supply both
 * overloads.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DraneTro.Common.Business.Interfaces
{
    /// <summary>
    /// IViewModel interface
    /// </summary>
    public interface IViewModel : INavigationAware, IDisposable
    {
        object[] LastNavigatedParameters { get; set; }

        bool AlwaysLoad { get; set; }

        bool SupportsMenu { get; set; }

        INavigationHelper Navigation { get; }

        IDialogService DialogService { get; }
    }

    public interface IViewModel<TNavigationParameter> : INavigationAware, IDisposable
    {
        TNavigationParameter NavigationParameter { get; set; }

        TNavigationParameter LastNavigationParameter { get; }

        bool AlwaysLoad { get; set; }

        bool SupportsMenu { get; set; }

        INavigationHelper Navigation { get; }

        IDialogService DialogService { get; }

        Task<bool> OnNavigatedTo(TNavigationParameter parameter);

        ICommand ViewAppearingCommand { get; }

        ICommand BackCommand { get; }
    }
}
