/*
 * Holds the name for a new playlist, allows saving only for a non-blank name, and stores the
 * playlist when OnSave is called.
 */
using peldetec.songbook.Models;
using System;
using Xamarin.Forms;

namespace peldetec.songbook.ViewModels
{
    public class NewItemViewModel : BaseViewModel
    {
        private string name;

        public NewItemViewModel()
        {
            // Recomputed on every property change, its own included. SetProperty stops the repeat
            // because the value no longer changes. A name of "  " gives false.
            PropertyChanged +=
                (_, __) => IsAllowedToSave = !string.IsNullOrWhiteSpace(name);
        }

        bool isAllowedToSave = false;
        public bool IsAllowedToSave
        {
            get { return isAllowedToSave; }
            set { SetProperty(ref isAllowedToSave, value); }
        }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        // Save new playlist to the database
        public async void OnSave()
        {
            Playlist playlist = new Playlist()
            {
                Name = Name
            };
            // OnSave stores the Name as it is, with no check of its own.
            await PlaylistDataStore.AddItemAsync(playlist);
        }
    }
}
