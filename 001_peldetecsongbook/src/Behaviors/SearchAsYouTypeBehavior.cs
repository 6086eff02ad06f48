/*
 * Debounces typing in a SearchBar: each text change restarts a 200 ms wait, and only when the text
 * stays unchanged that long does the bar's SearchCommand run with the new text on the main thread.
 * After that the bar is given focus again if it no longer has it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace peldetec.songbook.Behaviors
{
    public class SearchAsYouTypeBehavior : Behavior<SearchBar>
    {
        public CancellationTokenSource _cancellationTokenSource;

        protected override void OnAttachedTo(SearchBar bindable)
        {
            base.OnAttachedTo(bindable);

            bindable.TextChanged += Bindable_TextChanged;
        }

        protected override void OnDetachingFrom(SearchBar bindable)
        {
            base.OnDetachingFrom(bindable);

            bindable.TextChanged -= Bindable_TextChanged;
        }

        private async void Bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Cancelling the previous source makes its pending delay throw, so typing "a" and then
            // "ab" 120 ms later runs the search once, with "ab", about 200 ms after the second
            // change.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;

            try
            {
                await Task.Delay(TimeSpan.FromMilliseconds(200), cancellationToken);
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                Device.BeginInvokeOnMainThread(() => 
                {
                    ((SearchBar)sender).SearchCommand?.Execute(e.NewTextValue);
                    if (!((SearchBar)sender).IsFocused)
                    {
                        ((SearchBar)sender).Focus();
                    }
                });
            }
            catch (OperationCanceledException)
            {

            }
        }
    }
}
