using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraneTro.Patient.MobileUI.CustomControls
{
    /// <summary>
    /// A wide button face: an image beside a text. The tap is given by the gesture recognizer
    /// the page adds.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomButtonControl : ContentView
    {
        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(CustomButtonControl));

        public static readonly BindableProperty ButtonImageProperty = BindableProperty.Create(nameof(ButtonImage), typeof(ImageSource), typeof(CustomButtonControl));

        public CustomButtonControl()
        {
            InitializeComponent();
        }

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        public ImageSource ButtonImage
        {
            get { return (ImageSource)GetValue(ButtonImageProperty); }
            set { SetValue(ButtonImageProperty, value); }
        }
    }
}
