// Stand-in for Xamarin.CommunityToolkit's Popup: a view shown over the page that hands a result
// to whoever showed it when it is dismissed.
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Popup : ContentView
    {
        readonly TaskCompletionSource<object> result = new TaskCompletionSource<object>();

        public Size Size { get; set; }

        internal Task<object> Result => result.Task;

        public void Dismiss(object result)
        {
            NavigationExtensions.ClosePopup(this);
            this.result.TrySetResult(result);
        }
    }
}
