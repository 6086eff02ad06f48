/*
 * Drives the running app through its pages as a user would, with the User helpers (Select, Type,
 * Tap, Find, GoTo, Until) and database reads through AppFixture.Rows. xUnit gives every test in
 * the class the same AppFixture, so the app, its navigation and its database carry over from test
 * to test; the constructor therefore clears the recorded toasts and returns every tab to its root
 * before opening the device list. Tests that need playlists make their own with
 * AppFixture.NewPlaylist and compare counts against what was there before. The Open helpers wait
 * for the target view model and its data before a test acts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using peldetec.songbook.Models;
using peldetec.songbook.ViewModels;
using peldetec.songbook.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xunit;
using static User;

// The jobs, through the app as its host started it, acting on the pages as the user would.
public class SongbookTests : IClassFixture<AppFixture>
{
    readonly AppFixture app;

    public SongbookTests(AppFixture app)
    {
        this.app = app;
        // Cleared so that a toast from an earlier test cannot satisfy Toast here; the list is read
        // and cleared only under its own lock.
        lock (app.Toasts)
            app.Toasts.Clear();
        foreach (var tab in Shell.Current.CurrentItem.Items)
            OnMain(() => tab.Navigation.PopToRootAsync());
        GoTo("//PlayerPage");
    }

    /// <summary>
    /// Met once the text is among the toasts recorded since the constructor, not only the latest
    /// one.
    /// </summary>
    void Toast(string text) => Until(() => { lock (app.Toasts) return app.Toasts.Contains(text); }, $"the toast \"{text}\"");

    /// <summary>
    /// SequenceEqual compares the SongIds in order, so the order of the list counts as well as
    /// which songs it holds.
    /// </summary>
    static void Shows(IEnumerable<Song> songs, params string[] numbers) =>
        Until(() => songs.Select(song => song.SongId).SequenceEqual(numbers), "the songs " + string.Join(", ", numbers));

    /// <summary>
    /// Selecting the row navigates away; a binding context of type T on the current page shows the
    /// new page has arrived, and that view model is returned.
    /// </summary>
    static T Opened<T>(object row) where T : BaseViewModel
    {
        Select(Current, row);
        Until(() => Current.BindingContext is T, typeof(T).Name);
        return (T)Current.BindingContext;
    }

    // Songs of the first device, Kaibigan K-8: 1001 My Way, 1002 Dancing Queen, 1015 Yesterday, 985 Don't Stop Believin'.
    static PlayerDetailViewModel OpenDevice()
    {
        var device = Opened<PlayerDetailViewModel>(((PlayerViewModel)Current.BindingContext).Items[0]);
        // IsBusy must also be false, since a non-empty list may still be refilling.
        Until(() => device.Songs.Count > 0 && !device.IsBusy, "the device's songs");
        Thread.Sleep(100); // the list fills both on opening and on appearing: both have to finish
        return device;
    }

    ItemDetailViewModel OpenPlaylist(int id)
    {
        // The links are counted in the database before opening, so the wait below knows how many
        // songs the page must show.
        var links = app.Rows<PlaylistSong>().Count(link => link.PlaylistId == id);
        GoTo("//ItemsPage");
        var playlists = (ItemsViewModel)Current.BindingContext;
        // The tab's list may still be loading when the page is first reached.
        Until(() => playlists.Items.Any(playlist => playlist.Id == id), "the playlist in the list");
        var playlist = Opened<ItemDetailViewModel>(playlists.Items.Single(item => item.Id == id));
        // Playlist stays null until the view model has loaded it, hence the ?.
        Until(() => playlist.Playlist?.Id == id && playlist.Songs.Count == links, "the playlist's songs");
        Thread.Sleep(100); // the list loads both on opening and on appearing: both have to finish
        return playlist;
    }

    static SongDetailViewModel OpenSong(IEnumerable<Song> songs, string number)
    {
        var song = Opened<SongDetailViewModel>(songs.Single(x => x.SongId == number));
        Until(() => song.Song != null, "the song");
        return song;
    }

    [Fact]
    public void DeviceList_ShowsTheFivePlayers()
    {
        Assert.IsType<PlayerPage>(Current);
        Assert.Equal(new[] { "Kaibigan K-8", "Barkada K-12 plus", "Kumpare K-16", "Kumpare II K-18", "Pamilya KP-8800" },
            ((PlayerViewModel)Current.BindingContext).Items.Select(player => player.Name));
    }

    [Fact]
    public void SelectingADevice_ListsTheSongsOfItsCode()
    {
        var device = OpenDevice();
        Assert.Equal("Kaibigan K-8", Current.Title);
        // The device's songs in the order they are stored: 1001, 1002, 1015, 985.
        Assert.Equal(new[] { "1001", "1002", "1015", "985" }, device.Songs.Select(song => song.SongId));
    }

    [Fact]
    public void SearchOnADevice_MatchesNumberTitleOrArtistInAnyCase_AndEmptyTextRestores()
    {
        var device = OpenDevice();
        // "985" matches a number, "QUEEN" the title Dancing Queen in another case, and "beatles"
        // the artist of 1015; empty text gives back all four in the original order.
        Type(Current, "985");
        Shows(device.Songs, "985");
        Type(Current, "QUEEN");
        Shows(device.Songs, "1002");
        Type(Current, "beatles");
        Shows(device.Songs, "1015");
        Type(Current, "");
        Shows(device.Songs, "1001", "1002", "1015", "985");
    }

    [Fact]
    public void SortOnADevice_CyclesTitleArtistNumber_AndBackToTitle()
    {
        var device = OpenDevice();
        Tap(Current, "Sort");
        // By title: Dancing Queen (1002), Don't Stop Believin' (985), My Way (1001), Yesterday
        // (1015).
        Assert.Equal(new[] { "1002", "985", "1001", "1015" }, device.Songs.Select(song => song.SongId));
        Toast("Songs sorted by Title");
        Tap(Current, "Sort");
        Assert.Equal(new[] { "1002", "1001", "985", "1015" }, device.Songs.Select(song => song.SongId));
        Toast("Songs sorted by Artist");
        Tap(Current, "Sort");
        // Song ID order is numeric: 985 before 1001, where text order would put "985" last.
        Assert.Equal(new[] { "985", "1001", "1002", "1015" }, device.Songs.Select(song => song.SongId));
        Toast("Songs sorted by Song ID");
        // A fourth tap comes back to title order.
        Tap(Current, "Sort");
        Assert.Equal(new[] { "1002", "985", "1001", "1015" }, device.Songs.Select(song => song.SongId));
    }

    [Fact]
    public void SongDetail_ShowsTheSong_WithAddFromADevice_AndRemoveFromAPlaylist()
    {
        OpenSong(OpenDevice().Songs, "985");
        Assert.NotNull(Find<Label>(Current, label => label.Text == "985"));
        Assert.NotNull(Find<Label>(Current, label => label.Text == "Don't Stop Believin'"));
        Assert.NotNull(Find<Label>(Current, label => label.Text == "Journey"));
        // Opened from a device, only Add is shown; opened from a playlist, only Remove.
        Assert.True(Find<Button>(Current, button => button.Text == "Add to Playlist").IsVisible);
        Assert.False(Find<Button>(Current, button => button.Text == "Remove from Playlist").IsVisible);

        // Song 11 is 985, so the playlist holds just that song.
        var song = OpenSong(OpenPlaylist(AppFixture.NewPlaylist("Detail", 11)).Songs, "985");
        Assert.Equal("Journey", song.Song.Artist);
        Assert.False(Find<Button>(Current, button => button.Text == "Add to Playlist").IsVisible);
        Assert.True(Find<Button>(Current, button => button.Text == "Remove from Playlist").IsVisible);
    }

    [Fact]
    public void AddToPlaylist_LinksTheSongOnce()
    {
        var id = AppFixture.NewPlaylist("Road trip", 99); // a link to a song that the catalogue no longer holds
        // Song 1001 is song 1, as the check on the links below shows.
        OpenSong(OpenDevice().Songs, "1001");
        // The first pass links the song; the second picks the same playlist and must be refused.
        for (var time = 0; time < 2; time++)
        {
            Tap(Current, "Add to Playlist");
            var popup = Assert.IsType<AddToPlaylistPage>(NavigationExtensions.ShowingPopup);
            var playlists = (AddToPlaylistViewModel)popup.BindingContext;
            Until(() => playlists.Playlists.Any(playlist => playlist.Id == id), "the playlists in the popup");
            Select(popup, playlists.Playlists.Single(playlist => playlist.Id == id));
            Toast(time == 0 ? "Added to Road trip" : "Already added in Road trip");
            Tap(popup, "Close");
            // Close dismisses the popup, so none is showing any more.
            Assert.Null(NavigationExtensions.ShowingPopup);
        }
        // The pre-made link to 99 plus one link to song 1: the second add made no duplicate.
        Assert.Equal(new[] { 99, 1 }, app.Rows<PlaylistSong>().Where(link => link.PlaylistId == id).Select(link => link.SongId));
    }

    [Fact]
    public void NewPlaylistFromASong_SavesOnlyANonBlankName_AndAddsTheSong()
    {
        OpenSong(OpenDevice().Songs, "1015");
        Tap(Current, "Add to Playlist");
        // This button in the add popup replaces it with a NewItemPage popup.
        Tap(NavigationExtensions.ShowingPopup, "Create new playlist");
        var popup = Assert.IsType<NewItemPage>(NavigationExtensions.ShowingPopup);
        var save = Find<Button>(popup, button => button.Text == "Save");
        Assert.False(save.IsEnabled);
        // Whitespace alone counts as blank, so Save stays disabled until real text is typed.
        Type(popup, "   ");
        Assert.False(save.IsEnabled);
        Type(popup, "Sunday songs");
        Assert.True(save.IsEnabled);
        Tap(popup, "Save");
        Toast("Added to Sunday songs");
        var playlist = app.Rows<Playlist>().Single(row => row.Name == "Sunday songs");
        // Song 1015 is song 3, linked to the new playlist at once.
        Assert.Equal(new[] { 3 }, app.Rows<PlaylistSong>().Where(link => link.PlaylistId == playlist.Id).Select(link => link.SongId));
    }

    [Fact]
    public void PlaylistsTab_AddsANamedPlaylist_AndCancelAddsNothing()
    {
        GoTo("//ItemsPage");
        var playlists = (ItemsViewModel)Current.BindingContext;
        // Relative to the count before, because earlier tests share this database.
        var before = app.Rows<Playlist>().Count;
        Tap(Current, "Add");
        // Cancel closes the popup without adding a row.
        Tap(NavigationExtensions.ShowingPopup, "Cancel");
        Assert.Equal(before, app.Rows<Playlist>().Count);
        Tap(Current, "Add");
        Type(NavigationExtensions.ShowingPopup, "Favourites");
        Tap(NavigationExtensions.ShowingPopup, "Save");
        Until(() => playlists.Items.Any(playlist => playlist.Name == "Favourites"), "the new playlist in the list");
        Assert.Equal(before + 1, app.Rows<Playlist>().Count);
    }

    [Fact]
    public void PlaylistDetail_ListsItsSongs()
    {
        var playlist = OpenPlaylist(AppFixture.NewPlaylist("Mixed", 2, 7, 11));
        Assert.Equal("Mixed", Current.Title);
        // Songs 2, 7 and 11 in link order.
        Shows(playlist.Songs, "1002", "3050", "985");
    }

    // Songs 2, 7 and 11: 1002 Dancing Queen (ABBA), 3050 Imagine (John Lennon), 985 Don't Stop Believin' (Journey).
    [Fact]
    public void SearchAndSortOnAPlaylist()
    {
        var playlist = OpenPlaylist(AppFixture.NewPlaylist("Mixed", 2, 7, 11));
        Type(Current, "LENNON");
        Shows(playlist.Songs, "3050");
        Type(Current, "");
        Shows(playlist.Songs, "1002", "3050", "985");
        Tap(Current, "Sort");
        // By title: Dancing Queen, Don't Stop Believin', Imagine.
        Assert.Equal(new[] { "1002", "985", "3050" }, playlist.Songs.Select(song => song.SongId));
        Tap(Current, "Sort");
        // By artist: ABBA, John Lennon, Journey ("Joh" before "Jou").
        Assert.Equal(new[] { "1002", "3050", "985" }, playlist.Songs.Select(song => song.SongId));
        Tap(Current, "Sort");
        // By number: 985, 1002, 3050.
        Assert.Equal(new[] { "985", "1002", "3050" }, playlist.Songs.Select(song => song.SongId));
        Toast("Songs sorted by Song ID");
    }

    [Fact]
    public void DeletePlaylist_RemovesItAndItsSongLinks()
    {
        var id = AppFixture.NewPlaylist("Old hits", 1, 2);
        OpenPlaylist(id);
        // Set before the tap, so the delete confirmation is answered "Yes".
        app.AlertAnswer = true;
        Tap(Current, "Delete");
        Toast("Old hits has been deleted");
        Until(() => Current is ItemsPage, "the playlists");
        Assert.DoesNotContain(app.Rows<Playlist>(), playlist => playlist.Id == id);
        // The links go with the playlist, not only the playlist row.
        Assert.DoesNotContain(app.Rows<PlaylistSong>(), link => link.PlaylistId == id);
    }

    [Fact]
    public void RemoveFromPlaylist_OnlyAfterYes()
    {
        // Song 5 is 2101, the playlist's only song.
        var id = AppFixture.NewPlaylist("Gym", 5);
        OpenSong(OpenPlaylist(id).Songs, "2101");
        // With "No" the page stays open and the link remains.
        app.AlertAnswer = false;
        Tap(Current, "Remove from Playlist");
        Assert.IsType<SongDetailPage>(Current);
        Assert.Single(app.Rows<PlaylistSong>(), link => link.PlaylistId == id);
        app.AlertAnswer = true;
        Tap(Current, "Remove from Playlist");
        Toast("Removed from playlist");
        // After "Yes" the app returns to the playlist page.
        Until(() => Current is ItemDetailPage, "the playlist");
        Assert.DoesNotContain(app.Rows<PlaylistSong>(), link => link.PlaylistId == id);
    }

    [Fact]
    public void BackOnTheDeviceList_FirstStays_NextLeaves()
    {
        // The first back press is handled (true) and only warns; the second is not handled
        // (false), so the app may leave.
        Assert.True(Shell.Current.SendBackButtonPressed());
        Toast("Press back again to exit");
        Assert.IsType<PlayerPage>(Current);
        Assert.False(Shell.Current.SendBackButtonPressed());
    }
}
