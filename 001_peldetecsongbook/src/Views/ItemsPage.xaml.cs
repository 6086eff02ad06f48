/*
 * Code-behind of the playlist list page: it makes its ItemsViewModel once, in the constructor, as
 * binding context, and forwards every Appearing to the view model's OnAppearing.
 */
using peldetec.songbook.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemsPage : ContentPage
    {
        ItemsViewModel _viewModel;
        public ItemsPage()
        {
            InitializeComponent();

            BindingContext = _viewModel = new ItemsViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.OnAppearing();
        }
    }
}
