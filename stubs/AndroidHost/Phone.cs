// The stand-in phone: starts the app over the Mono.Android stand-in (its [Application] class, then
// its [Activity(MainLauncher = true)]), runs the user's steps, runs the UI queue after each, and
// describes the screen. Program reads the steps from standard input; tests drive this class.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    /// <summary>The phone: starts the app, runs steps and prints the screen.</summary>
    public class Phone
    {
        /// <summary>How many rows of a list the phone shows.</summary>
        const int VisibleRows = 20;

        /// <summary>The name of the app's assembly.</summary>
        const string AppAssemblyName = "BelreRo";

        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        readonly List<Assembly> appAssemblies = new List<Assembly>();
        readonly StringBuilder errors = new StringBuilder();

        /// <summary>When the last tap was made: a finger's taps are at least MinTapGap apart.</summary>
        readonly Stopwatch sinceTap = Stopwatch.StartNew();

        /// <summary>The shortest time between two taps of a user (the app ignores quicker double taps).</summary>
        static readonly TimeSpan MinTapGap = TimeSpan.FromSeconds(0.4);

        /// <summary>True after the quit step.</summary>
        public bool HasQuit { get; private set; }

        /// <summary>The activity on screen, or null.</summary>
        public Activity CurrentActivity
        {
            get { return ActivityThread.Top; }
        }

        /// <summary>
        /// Starts the app: the photo folder becomes the gallery, the data folder holds the app's files
        /// (HOME) and cache (TMPDIR); then the Application is created, its OnCreate runs and the
        /// launcher activity starts. Returns the first screen.
        /// </summary>
        public string Start(string photosDir, string dataDir)
        {
            UiQueue.BindToCurrentThread();
            // Started again in the same process (tests): the last run goes to the background first,
            // as when the user presses home and the app's process ends.
            if (ActivityThread.OutsideIntent != null)
            {
                Run(() => ActivityThread.AnswerOutside(Result.Canceled, null));
            }
            Run(ActivityThread.Home);
            RunQueue();
            foreach (Activity old in ActivityThread.Activities)
            {
                // Their Java peers end with the process (Handle zero): the handlers they left on the
                // SDK's process-wide objects (the gallery's events) then do nothing.
                old.Dispose();
            }
            ActivityThread.Activities.Clear();
            lock (Zaltenex.QuavorixSDK.Stats.Analytics.Trackers)
            {
                // The app registers its trackers as it starts.
                Zaltenex.QuavorixSDK.Stats.Analytics.Trackers.Clear();
            }
            ActivityThread.Dialogs.Clear();
            StringBuilder notes = new StringBuilder();
            if (dataDir != null)
            {
                string cache = Path.Combine(dataDir, "cache");
                Directory.CreateDirectory(cache);
                System.Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(dataDir));
                System.Environment.SetEnvironmentVariable("TMPDIR", Path.GetFullPath(cache));
                // The app's database is the one in this data folder (reopened on next use).
                Zaltenex.Data.DataBaseManager.DatabasePath = null;
            }
            if (photosDir != null)
            {
                int count = Android.Provider.MediaStore.Images.Media.LoadPhotoFolder(photosDir);
                notes.AppendLine("gallery: " + count + " photos from " + photosDir);
            }
            LoadAppAssemblies();
            ReadManifest();
            Application application = CreateApplication();
            Run(() => ActivityThread.Bind(application));
            Type launcher = FindLauncher();
            if (launcher == null)
            {
                notes.AppendLine("no activity has [Activity(MainLauncher = true)]");
            }
            else
            {
                Run(() => application.StartActivity(new Intent(application, launcher)));
            }
            Settle();
            return notes.ToString() + Screen();
        }

        /// <summary>Runs one step (a line such as "tap btnNew") and returns the screen after it.</summary>
        public string Step(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            string note = null;
            try
            {
                note = Do(words[0].ToLowerInvariant(), words.Skip(1).ToArray(), line.Trim());
            }
            catch (PhoneException e)
            {
                return "? " + e.Message + System.Environment.NewLine;
            }
            catch (Exception e)
            {
                errors.AppendLine("app error: " + Describe(e));
            }
            if (HasQuit)
            {
                return "bye" + System.Environment.NewLine;
            }
            Settle();
            return (note == null ? "" : note + System.Environment.NewLine) + Screen();
        }

        /// <summary>Runs the UI queue for the given time, as a user waiting would.</summary>
        public void Wait(double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan span = TimeSpan.FromSeconds(seconds);
            while (clock.Elapsed < span)
            {
                RunQueue();
                int left = (int)Math.Max(1, (span - clock.Elapsed).TotalMilliseconds);
                UiQueue.WaitForWork(Math.Min(left, 100));
            }
            RunQueue();
        }

        /// <summary>Runs the UI queue until the app has been quiet for a moment (at most a few seconds).</summary>
        public void Settle()
        {
            Stopwatch clock = Stopwatch.StartNew();
            do
            {
                RunQueue();
            }
            while (UiQueue.WaitForWork(100) && clock.ElapsedMilliseconds < 3000);
            RunQueue();
        }

        /// <summary>The screen: activity, visible views with their id names and texts, list rows, dialog.</summary>
        public string Screen()
        {
            StringBuilder text = new StringBuilder();
            if (ActivityThread.Top != null && ActivityThread.Top.ContentView != null)
            {
                // The lists ask for their rows first, and what the rows load (thumbnails) arrives
                // before the screen is read, as a user looking at it would see it.
                LayoutLists(ActivityThread.Top.ContentView);
                Settle();
            }
            if (errors.Length > 0)
            {
                text.Append(errors);
                errors.Clear();
            }
            Activity activity = ActivityThread.Top;
            if (activity == null)
            {
                text.AppendLine("== (no activity: the app has closed)");
                return text.ToString();
            }
            text.AppendLine("== " + activity.GetType().Name + (activity.Title == null ? "" : " \"" + activity.Title + "\""));
            if (activity.ContentView != null)
            {
                Describe(activity.ContentView, 1, text);
            }
            foreach (Dialog dialog in ActivityThread.Dialogs.Where(d => d.Context == activity || d.Context == ActivityThread.Application))
            {
                DescribeDialog(dialog, text);
            }
            if (Android.Media.MediaPlayer.Playing != null)
            {
                text.AppendLine("  [sound] " + Android.Media.MediaPlayer.Playing.DataSource);
            }
            if (ActivityThread.OutsideIntent != null)
            {
                Intent outside = ActivityThread.OutsideIntent;
                text.AppendLine("  [outside app] " + DescribeIntent(outside) + "  (answer with: result ok|cancel [uri], or back)");
            }
            return text.ToString();
        }

        /// <summary>An intent for an outside app: action, data, type, target, and a chooser's intent, text and file.</summary>
        static string DescribeIntent(Intent intent)
        {
            string text = intent.Action + (intent.Data == null ? "" : " " + intent.Data) + (intent.Type == null ? "" : " " + intent.Type)
                + (intent.ClassName == null ? "" : " to " + intent.ClassName);
            Bundle extras = intent.Extras;
            if (extras != null)
            {
                Intent target = extras.Get(Intent.ExtraIntent) as Intent;
                text += target == null ? "" : " \"" + extras.GetString(Intent.ExtraTitle) + "\": " + DescribeIntent(target);
                text += extras.GetString(Intent.ExtraText) == null ? "" : " text \"" + extras.GetString(Intent.ExtraText).Replace("\n", "\\n") + "\"";
                text += extras.Get(Intent.ExtraStream) == null ? "" : " stream " + extras.Get(Intent.ExtraStream);
            }
            return text;
        }

        string Do(string verb, string[] args, string line)
        {
            switch (verb)
            {
                case "tap":
                    Need(args, 1, "tap <id> [row] [n]");
                    return Tap(args);
                case "type":
                    Need(args, 1, "type <id> <text>");
                    TextView field = Find(args[0]) as TextView ?? FirstEditText(Find(args[0]));
                    if (field == null)
                    {
                        throw new PhoneException(args[0] + " is not a text field");
                    }
                    string typed = line.Substring(line.IndexOf(args[0], line.IndexOf(' ')) + args[0].Length).Trim();
                    Run(() => field.Text = typed);
                    return null;
                case "back":
                    Run(ActivityThread.Back);
                    return null;
                case "dialog":
                    Need(args, 1, "dialog <button>");
                    PressDialogButton(string.Join(" ", args));
                    return null;
                case "result":
                    Need(args, 1, "result ok|cancel [uri]");
                    if (ActivityThread.OutsideIntent == null)
                    {
                        throw new PhoneException("no outside app is waiting for a result");
                    }
                    bool ok = args[0].ToLowerInvariant() == "ok";
                    Intent data = null;
                    if (ok)
                    {
                        data = new Intent();
                        if (args.Length > 1)
                        {
                            data.Data = Android.Net.Uri.Parse(args[1]);
                        }
                    }
                    Run(() => ActivityThread.AnswerOutside(ok ? Result.Ok : Result.Canceled, data));
                    return null;
                case "wait":
                    Need(args, 1, "wait <seconds>");
                    Wait(double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture));
                    return null;
                case "recreate":
                    Run(ActivityThread.Recreate);
                    return null;
                case "screen":
                    return null;
                case "quit":
                    HasQuit = true;
                    return null;
                case "broadcast":
                    Need(args, 1, "broadcast <action> [key=value]...");
                    Intent intent = new Intent(args[0]);
                    foreach (string pair in args.Skip(1))
                    {
                        int eq = pair.IndexOf('=');
                        intent.PutExtra(eq < 0 ? pair : pair.Substring(0, eq), eq < 0 ? "" : pair.Substring(eq + 1));
                    }
                    int receivers = 0;
                    Run(() => receivers = ActivityThread.SendBroadcast(intent));
                    return "broadcast " + args[0] + " delivered to " + receivers + " receiver(s)";
                default:
                    throw new PhoneException("unknown step '" + verb + "' (steps: tap, type, back, dialog, result, wait, recreate, screen, quit, broadcast)");
            }
        }

        string Tap(string[] args)
        {
            if (sinceTap.Elapsed < MinTapGap)
            {
                Wait((MinTapGap - sinceTap.Elapsed).TotalSeconds);
            }
            sinceTap.Restart();
            if (ActivityThread.OutsideIntent != null)
            {
                throw new PhoneException("an outside app is on screen: answer it (result ok|cancel [uri]) or press back");
            }
            View view = Find(args[0]);
            if (!view.IsShown)
            {
                throw new PhoneException(args[0] + " is not visible");
            }
            if (!view.Enabled)
            {
                throw new PhoneException(args[0] + " is disabled");
            }
            AdapterView list = view as AdapterView;
            if (args.Length < 2)
            {
                if (list != null && !list.HasOnClickListeners)
                {
                    throw new PhoneException(args[0] + " is a list: tap " + args[0] + " <row>");
                }
                bool handled = false;
                Run(() => handled = view.PerformClick());
                return handled ? null : "(" + args[0] + " has no click handler)";
            }
            if (list == null && view is ViewGroup)
            {
                // Not a list: the n-th tappable view inside it (buttons the app made in code have no id).
                List<View> inside = new List<View>();
                Clickable(view, inside);
                int n = int.Parse(args[1]);
                if (n < 0 || n >= inside.Count)
                {
                    throw new PhoneException(args[0] + " has " + inside.Count + " tappable views (0 to " + (inside.Count - 1) + ")");
                }
                Run(() => inside[n].PerformClick());
                return null;
            }
            if (list == null || list.Adapter == null)
            {
                throw new PhoneException(args[0] + " has no rows");
            }
            int row = int.Parse(args[1]);
            if (row < 0 || row >= list.Adapter.Count)
            {
                throw new PhoneException(args[0] + " has " + list.Adapter.Count + " rows (0 to " + (list.Adapter.Count - 1) + ")");
            }
            // Here rows are laid out as a fixed block of VisibleRows (20) from
            // FirstVisiblePosition, and SetSelection moves that block to the tapped row; Android
            // instead lays out only as many rows as the list's measured height holds.
            if (row < list.FirstVisiblePosition || row >= list.FirstVisiblePosition + VisibleRows)
            {
                list.SetSelection(row);
            }
            View rowView = null;
            Run(() =>
            {
                list.LayoutRows(VisibleRows);
                rowView = list.GetChildAt(row - list.FirstVisiblePosition);
            });
            int which = args.Length > 2 ? int.Parse(args[2]) : -1;
            bool itemClicked = false;
            if (which < 0)
            {
                Run(() => itemClicked = list.PerformItemClick(rowView, row, list.Adapter.GetItemId(row)));
            }
            if (itemClicked)
            {
                return null;
            }
            // A row's view may still be loading (a thumbnail): the user waits for it, up to 2 s.
            List<View> shown = new List<View>();
            for (int tries = 0; tries < 20 && shown.Count <= Math.Max(0, which); tries++)
            {
                Wait(tries == 0 ? 0 : 0.1);
                shown.Clear();
                Clickable(rowView, shown);
            }
            string result = null;
            Run(() =>
            {
                List<View> clickable = new List<View>();
                Clickable(rowView, clickable);
                if (clickable.Count == 0)
                {
                    result = "(row " + row + " of " + args[0] + " has no click handler)";
                    return;
                }
                int index = Math.Max(0, which);
                if (index >= clickable.Count)
                {
                    result = "(row " + row + " has " + clickable.Count + " tappable views: 0 to " + (clickable.Count - 1) + ")";
                    return;
                }
                clickable[index].PerformClick();
            });
            return result;
        }

        void LayoutLists(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            AdapterView list = view as AdapterView;
            if (list != null)
            {
                Run(() => list.LayoutRows(VisibleRows));
                return;
            }
            ViewGroup group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                LayoutLists(group.GetChildAt(i));
            }
        }

        static void Clickable(View view, List<View> found)
        {
            if (view == null || !view.IsShown)
            {
                return;
            }
            if (view.HasOnClickListeners && view.Enabled)
            {
                found.Add(view);
            }
            ViewGroup group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                Clickable(group.GetChildAt(i), found);
            }
        }

        void PressDialogButton(string name)
        {
            AlertDialog dialog = ActivityThread.Dialogs.OfType<AlertDialog>().LastOrDefault();
            if (dialog == null)
            {
                throw new PhoneException("no dialog is open");
            }
            string wanted = name.ToLowerInvariant();
            foreach (KeyValuePair<int, string> button in dialog.ButtonTexts)
            {
                string kind = ((DialogButtonType)button.Key).ToString().ToLowerInvariant();
                if (kind == wanted || (button.Value ?? "").ToLowerInvariant() == wanted)
                {
                    Run(() => dialog.PerformButtonClick(button.Key));
                    return;
                }
            }
            throw new PhoneException("the dialog has no button '" + name + "'");
        }

        /// <summary>The view with this id name on the current screen.</summary>
        View Find(string idName)
        {
            Activity activity = ActivityThread.Top;
            if (activity == null || activity.ContentView == null)
            {
                throw new PhoneException("no screen is shown");
            }
            View found = Find(activity.ContentView, idName);
            if (found == null)
            {
                throw new PhoneException("no view '" + idName + "' on " + activity.GetType().Name);
            }
            return found;
        }

        /// <summary>The first text field inside a view (a field the app made in code has no id).</summary>
        static EditText FirstEditText(View view)
        {
            ViewGroup group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                EditText found = group.GetChildAt(i) as EditText ?? FirstEditText(group.GetChildAt(i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static View Find(View view, string idName)
        {
            if (view.IdName == idName)
            {
                return view;
            }
            ViewGroup group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                View found = Find(group.GetChildAt(i), idName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        void Describe(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible || Clipped(view))
            {
                return;
            }
            AdapterView list = view as AdapterView;
            string line = DescribeOne(view);
            if (list != null)
            {
                int count = list.Adapter == null ? 0 : list.Adapter.Count;
                text.AppendLine(Indent(depth) + (view.IdName ?? "-") + " " + view.GetType().Name + " (" + count + " rows)");
                try
                {
                    list.LayoutRows(VisibleRows);
                }
                catch (Exception e)
                {
                    text.AppendLine(Indent(depth + 1) + "app error while showing rows: " + Describe(e));
                }
                for (int i = 0; i < list.ChildCount; i++)
                {
                    List<string> texts = new List<string>();
                    Texts(list.GetChildAt(i), texts);
                    text.AppendLine(Indent(depth + 1) + "[" + (list.FirstVisiblePosition + i) + "] " + string.Join(" | ", texts));
                }
                return;
            }
            if (view.Alpha == 0f)
            {
                // Fully transparent (the app hides many views so): shown as such, its children not.
                text.AppendLine(Indent(depth) + (view.IdName ?? "-") + " " + view.GetType().Name + " (transparent)");
                return;
            }
            if (line != null)
            {
                text.AppendLine(Indent(depth) + line);
            }
            ViewGroup group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                Describe(group.GetChildAt(i), line != null ? depth + 1 : depth, text);
            }
        }

        /// <summary>Whether the view starts at or beyond the right edge of its parent's fixed width, so none of it shows.</summary>
        static bool Clipped(View view)
        {
            View parent = view.Parent as View;
            ViewGroup.MarginLayoutParams place = view.LayoutParameters as ViewGroup.MarginLayoutParams;
            // Here a view counts as clipped only when its left margin reaches its parent's fixed
            // width; Android clips every view by its measured bounds.
            return parent != null && place != null && parent.LayoutParameters != null && parent.LayoutParameters.Width > 0
                && place.LeftMargin >= parent.LayoutParameters.Width;
        }

        /// <summary>One view's line: id name, type, text and state; null for an unnamed view with nothing to show.</summary>
        static string DescribeOne(View view)
        {
            List<string> parts = new List<string>();
            TextView textView = view as TextView;
            if (textView != null && !string.IsNullOrEmpty(textView.Text))
            {
                parts.Add("\"" + textView.Text.Replace("\n", "\\n") + "\"");
            }
            CompoundButton check = view as CompoundButton;
            if (check != null)
            {
                parts.Add(check.Checked ? "[x]" : "[ ]");
            }
            ProgressBar bar = view as ProgressBar;
            if (bar != null)
            {
                parts.Add(bar.Progress + "/" + bar.Max);
            }
            ImageView image = view as ImageView;
            if (image != null && image.ImageResource != 0)
            {
                parts.Add("@" + DrawableName(image.ImageResource));
            }
            if (view.BackgroundResource != 0)
            {
                parts.Add("background @" + DrawableName(view.BackgroundResource));
            }
            Zaltenex.QuavorixSDK.Views.CustomSeekBar.RoundProgressBar_android ring = view.Background as Zaltenex.QuavorixSDK.Views.CustomSeekBar.RoundProgressBar_android;
            if (ring != null)
            {
                parts.Add("ring " + (int)(ring.Progress * 100) + "%");
            }
            Android.Webkit.WebView web = view as Android.Webkit.WebView;
            if (web != null && web.Url != null)
            {
                parts.Add(web.Url + PageText(web.Url));
            }
            if (!view.Enabled)
            {
                parts.Add("(disabled)");
            }
            if (view.IdName == null && parts.Count == 0)
            {
                return null;
            }
            return (view.IdName ?? "-") + " " + view.GetType().Name + (parts.Count == 0 ? "" : " " + string.Join(" ", parts));
        }

        /// <summary>
        /// The name of a drawable resource id in the Resource.Drawable classes, those of the shown
        /// activity's part first (the parts number their drawables alike), else the id.
        /// </summary>
        static string DrawableName(int id)
        {
            Assembly preferred = ActivityThread.Top == null ? null : ActivityThread.Top.GetType().Assembly;
            Tuple<Assembly, int> key = Tuple.Create(preferred, id);
            string known;
            if (!drawableNames.TryGetValue(key, out known))
            {
                known = FindDrawableName(id, preferred);
                drawableNames[key] = known;
            }
            return known;
        }

        static readonly Dictionary<Tuple<Assembly, int>, string> drawableNames = new Dictionary<Tuple<Assembly, int>, string>();

        static string FindDrawableName(int id, Assembly preferred)
        {
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.GetName().Name.StartsWith("System"));
            foreach (Assembly assembly in assemblies.OrderBy(a => a == preferred ? 0 : 1))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types.Where(t => t.Name == "Drawable" && t.DeclaringType != null && t.DeclaringType.Name == "Resource"))
                {
                    FieldInfo field = type.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id);
                    if (field != null)
                    {
                        return field.Name;
                    }
                }
            }
            return id.ToString();
        }

        /// <summary>The start of an app page's text (an asset shown by a WebView), tags left out.</summary>
        static string PageText(string url)
        {
            const string AssetPrefix = "file:///android_asset/";
            if (!url.StartsWith(AssetPrefix))
            {
                return "";
            }
            string html;
            try
            {
                // Here assets are read through one process-wide AssetManager.Instance, whereas on
                // Android each Context opens them through its own Assets.
                using (StreamReader reader = new StreamReader(Android.Content.Res.AssetManager.Instance.Open(url.Substring(AssetPrefix.Length))))
                {
                    html = reader.ReadToEnd();
                }
            }
            catch (FileNotFoundException)
            {
                return " (no such asset)";
            }
            string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>|<[^>]+>", " ", RegexOptions.Singleline);
            text = Regex.Replace(System.Net.WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
            return " \"" + (text.Length > 160 ? text.Substring(0, 160) + "..." : text) + "\"";
        }

        static void Texts(View view, List<string> texts)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            TextView textView = view as TextView;
            if (textView != null && !string.IsNullOrEmpty(textView.Text))
            {
                texts.Add(textView.Text.Replace("\n", "\\n"));
            }
            else if (view is ImageView && ((ImageView)view).Drawable != null)
            {
                texts.Add("[image]");
            }
            ViewGroup group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                Texts(group.GetChildAt(i), texts);
            }
        }

        static void DescribeDialog(Dialog dialog, StringBuilder text)
        {
            AlertDialog alert = dialog as AlertDialog;
            string title = null;
            if (alert != null && alert.CustomTitle != null)
            {
                List<string> texts = new List<string>();
                Texts(alert.CustomTitle, texts);
                title = string.Join(" ", texts);
            }
            text.AppendLine("  [dialog] " + (title == null ? "" : "\"" + title + "\" ") + (alert == null || alert.Message == null ? "" : "\"" + alert.Message + "\""));
            if (alert != null)
            {
                foreach (KeyValuePair<int, string> button in alert.ButtonTexts)
                {
                    text.AppendLine("    button " + ((DialogButtonType)button.Key).ToString().ToLowerInvariant() + " \"" + button.Value + "\"");
                }
            }
        }

        static string Indent(int depth)
        {
            return new string(' ', depth * 2);
        }

        static void Need(string[] args, int count, string usage)
        {
            if (args.Length < count)
            {
                throw new PhoneException("usage: " + usage);
            }
        }

        /// <summary>Runs app code; an exception it throws is reported with the next screen.</summary>
        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (PhoneException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Here an exception from app code is caught, noted and shown with the next screen,
                // and the app keeps running; on Android an uncaught exception on the UI thread
                // ends the app's process.
                errors.AppendLine("app error: " + Describe(e));
            }
        }

        void RunQueue()
        {
            while (true)
            {
                try
                {
                    UiQueue.RunUntilIdle();
                    return;
                }
                catch (Exception e)
                {
                    // A failing queued item is reported the same way and the queue is run again,
                    // so the work queued after it still runs; on Android that exception would end
                    // the process.
                    errors.AppendLine("app error: " + Describe(e));
                }
            }
        }

        static string Describe(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            return e.GetType().Name + ": " + e.Message + (where.Length == 0 ? "" : " (" + where + ")");
        }

        /// <summary>Loads the app's assembly and every assembly it uses, so that reflection finds their types.</summary>
        void LoadAppAssemblies()
        {
            Queue<AssemblyName> pending = new Queue<AssemblyName>();
            pending.Enqueue(new AssemblyName(AppAssemblyName));
            HashSet<string> seen = new HashSet<string>();
            while (pending.Count > 0)
            {
                AssemblyName name = pending.Dequeue();
                if (!seen.Add(name.Name) || name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name == "netstandard" || name.Name == "mscorlib")
                {
                    continue;
                }
                Assembly assembly;
                try
                {
                    assembly = Assembly.Load(name);
                }
                catch (FileNotFoundException)
                {
                    continue;
                }
                appAssemblies.Add(assembly);
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    pending.Enqueue(reference);
                }
            }
        }

        IEnumerable<Type> AppTypes()
        {
            foreach (Assembly assembly in appAssemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    yield return type;
                }
            }
        }

        /// <summary>Reads the app's AndroidManifest.xml (embedded in its assembly): package name and version.</summary>
        void ReadManifest()
        {
            Assembly app = appAssemblies.FirstOrDefault(a => a.GetName().Name == AppAssemblyName);
            Stream stream = app == null ? null : app.GetManifestResourceStream("AndroidManifest.xml");
            if (stream == null)
            {
                return;
            }
            using (stream)
            {
                XElement manifest = XDocument.Load(stream).Root;
                // Only the package name and the two version attributes are read from the manifest.
                // The launcher activity is found by its [Activity] attribute in FindLauncher, not
                // from the manifest's entries as on Android.
                PackageManager.AppPackage = new PackageInfo
                {
                    PackageName = (string)manifest.Attribute("package") ?? PackageManager.AppPackage.PackageName,
                    VersionName = (string)manifest.Attribute(AndroidNs + "versionName") ?? PackageManager.AppPackage.VersionName,
                    VersionCode = (int?)manifest.Attribute(AndroidNs + "versionCode") ?? PackageManager.AppPackage.VersionCode
                };
            }
        }

        /// <summary>The app's [Application] class, created as Android creates it; a plain Application when it has none.</summary>
        Application CreateApplication()
        {
            Type type = AppTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            if (type == null)
            {
                return new Application();
            }
            ConstructorInfo wrapping = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (wrapping != null)
            {
                // The Java handle passed here is IntPtr.Zero, so this Application has no Java
                // peer; on Android its handle refers to a Java object the system created.
                return (Application)wrapping.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
            }
            return (Application)Activator.CreateInstance(type, true);
        }

        Type FindLauncher()
        {
            return AppTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<ActivityAttribute>() != null && t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
        }
    }
}
