/*
 * Popup that binds a NewItemViewModel and, when dismissed, returns the entered name on save or an
 * empty string on cancel to whoever awaits its result.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using peldetec.songbook.Models;
using peldetec.songbook.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItemPage : Popup
    {
        NewItemViewModel _viewModel;
        public NewItemPage()
        {
            InitializeComponent();
            // The field holds the same instance the bindings update, so the save handler reads the
            // entered name from it.
            BindingContext = _viewModel = new NewItemViewModel();
        }
        private void SaveButton_Clicked(object sender, EventArgs e)
        {
            Dismiss(_viewModel.Name);
        }
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            Dismiss(string.Empty);
        }
    }
}
