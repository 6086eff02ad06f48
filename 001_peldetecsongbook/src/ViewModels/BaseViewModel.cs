/*
 * Supplies the shared parts of the view models here: data stores looked up through Xamarin.Forms
 * DependencyService, the IsBusy and Title properties, and change notification. Derived properties
 * call SetProperty, which stores the value and raises PropertyChanged only when the value differs.
 */
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace peldetec.songbook.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved from DependencyService on every access instead of being cached in a field.
        /// </summary>
        public IDataStore<Player> PlayerDataStore => DependencyService.Get<IDataStore<Player>>();
        public IPlaylistDataStore PlaylistDataStore => DependencyService.Get<IPlaylistDataStore>();

        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            // An equal value returns false and raises no event, which stops handlers that set
            // properties in response to changes from looping.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            // The callback runs after the new value is stored but before PropertyChanged is
            // raised.
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler to a local keeps a handler removed between the null check and the
        /// call from causing a null invocation.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
