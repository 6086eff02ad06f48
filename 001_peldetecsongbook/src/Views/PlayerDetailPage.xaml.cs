/*
 * Code-behind of a device's song page: one PlayerDetailViewModel is made with the page and kept as
 * its binding context, and each Appearing is passed on to it.
 */
using peldetec.songbook.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerDetailPage : ContentPage
    {
        PlayerDetailViewModel _viewModel;
        public PlayerDetailPage()
        {
            InitializeComponent();

            BindingContext = _viewModel = new PlayerDetailViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.OnAppearing();
        }
    }
}
