/*
 * Page that builds its own PlayerViewModel as binding context, passes appearance on to it, and
 * catches the first back press with a toast.
 */
using peldetec.songbook.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using peldetec.songbook.Interfaces;

namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerPage : ContentPage
    {
        PlayerViewModel _viewModel;
        public PlayerPage()
        {
            InitializeComponent();

            // The same instance is kept in _viewModel so OnAppearing can reach it without casting
            // BindingContext.
            BindingContext = _viewModel = new PlayerViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.OnAppearing();
        }

        public int BackPressedCount { get; set; }

        protected override bool OnBackButtonPressed()
        {
            // Returning true on the first press keeps the page open. The count is never reset
            // here, so each later press goes to the base handler.
            if (BackPressedCount == 0)
            {
                BackPressedCount++;

                DependencyService.Get<IToast>().ShortToast("Press back again to exit");

                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
