using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DraneTro.Common.Business.Helpers;
using DraneTro.Common.Business.Interfaces;
using DraneTro.Common.DataModel;
using Unity;

namespace DraneTro.Common.Business.ViewModels
{
    /// <summary>
    /// Base of the view models: change notification, the busy flag, data loading and the
    /// IViewModel members the view models share. Navigation and DialogService are injected by the
    /// container when the view model is resolved.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private bool _isBusy;

        protected ViewModelBase()
        {
            BackCommand = new DelegateCommand(async () => await Navigation.NavigateTo(NavigationView.Previous));
            ViewAppearingCommand = new DelegateCommand(async () => await LoadData());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (value != _isBusy)
                {
                    _isBusy = value;
                    RaisePropertyChanged(nameof(IsBusy));
                }
            }
        }

        [Dependency]
        public INavigationHelper Navigation { get; set; }

        [Dependency]
        public IDialogService DialogService { get; set; }

        public object[] LastNavigatedParameters { get; set; }

        public bool AlwaysLoad { get; set; }

        public bool SupportsMenu { get; set; }

        public ICommand BackCommand { get; }

        public ICommand ViewAppearingCommand { get; }

        /// <summary>
        /// Loads the data the view shows; the base has nothing to load.
        /// </summary>
        public virtual Task LoadData()
        {
            return Task.CompletedTask;
        }

        public Task<bool> OnNavigatedTo()
        {
            return Task.FromResult(true);
        }

        public void Dispose()
        {
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
