/*
 * Starts the app once on a fresh temporary data folder and drives it as a user would. Console
 * output is captured so that lines beginning "Toast: " are recorded, confirm dialogs are answered
 * with whatever AlertAnswer holds, and database rows are read straight from the app's file. User's
 * helpers act through the main thread and poll until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// Starts the app once, as the example does, on a fresh data folder; records the toasts that the
// device stand-in prints and answers the confirm dialogs as the user would.
public sealed class AppFixture : TextWriter
{
    readonly TextWriter console = Console.Out;
    public readonly List<string> Toasts = new List<string>();
    /// <summary>
    /// Set as PELDETEC_DATA_DIR before Host.Launch, so the app's data folder is this one from its
    /// first use.
    /// </summary>
    public readonly string DataDir = Directory.CreateTempSubdirectory("peldetec").FullName;
    public bool AlertAnswer;

    public AppFixture()
    {
        Environment.SetEnvironmentVariable("PELDETEC_DATA_DIR", DataDir);
        Console.SetOut(this);
        // AlertAnswer is read when each alert is raised, so a test sets it before the act that
        // brings up the dialog.
        MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, alert) => alert.SetResult(AlertAnswer));
        Host.Launch();
    }

    public override Encoding Encoding => console.Encoding;

    public override void WriteLine(string value)
    {
        // Toasts are written from other threads. Substring(7) drops the prefix: "Toast: Saved"
        // becomes "Saved".
        lock (Toasts)
            if (value.StartsWith("Toast: "))
                Toasts.Add(value.Substring(7));
        console.WriteLine(value);
    }

    public List<T> Rows<T>() where T : new()
    {
        // Opens the same Peldetec.db file that the app writes in DataDir.
        using var db = new SQLiteConnection(Path.Combine(DataDir, "Peldetec.db"));
        return db.Table<T>().ToList();
    }

    public static int NewPlaylist(string name, params int[] songIds)
    {
        var store = DependencyService.Get<IPlaylistDataStore>();
        var id = store.AddItemAsync(new Playlist { Name = name }).Result;
        foreach (var songId in songIds)
            store.AddPlaylistSongAsync(new PlaylistSong { PlaylistId = id, SongId = songId }).Wait();
        return id;
    }
}

public static class User
{
    public static Page Current => Shell.Current.CurrentPage;

    public static void Until(Func<bool> condition, string what = "the app")
    {
        var clock = Stopwatch.StartNew();
        // Polls every 10 ms and fails after 10 seconds with a message naming what it waited for.
        while (!Holds(condition))
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), $"waited in vain for {what}");
            Thread.Sleep(10);
        }
    }

    // The app changes its lists on other threads; a list caught in mid-change is read again.
    static bool Holds(Func<bool> condition)
    {
        try { return condition(); }
        catch (InvalidOperationException) { return false; }
    }

    /// <summary>
    /// Depth-first search: returns root if it matches, otherwise the first match among its logical
    /// children, in order.
    /// </summary>
    public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element =>
        root is T found && (match == null || match(found)) ? found
        : ((IElementController)root).LogicalChildren.Select(child => Find(child, match)).FirstOrDefault(x => x != null);

    // The user acts through the screen, on the main thread; what the act hands on to the main thread
    // runs before the next act.
    public static void OnMain(Func<Task> act)
    {
        Device.InvokeOnMainThreadAsync(act).Wait();
        // The main thread runs posts in order, so this empty post finishes only after anything the
        // act posted.
        Device.InvokeOnMainThreadAsync(() => { }).Wait();
    }

    public static void GoTo(string route) => OnMain(() => Shell.Current.GoToAsync(route));

    public static void Select(Element root, object row) => OnMain(() => Find<CollectionView>(root).SelectedItem = row);

    public static void Tap(Element root, string text) => OnMain(() =>
    {
        // A toolbar item with the text takes precedence over a button with the same text.
        if (root is Page page && page.ToolbarItems.FirstOrDefault(item => item.Text == text) is ToolbarItem item)
            ((IMenuItemController)item).Activate();
        else
            Find<Button>(root, button => button.Text == text).SendClicked();
    });

    public static void Type(Element root, string text) => OnMain(() => Find<InputView>(root).Text = text);

    static void OnMain(Action act) => OnMain(() => { act(); return Task.CompletedTask; });
}
