// Stands in for the phone: starts the app's MainLauncher activity as Android does, shows the current page as
// text and takes one command a line from standard input (see `help`).
using System;
using System.Linq;
using Android.App;
using Xamarin.Forms;

namespace AndroidHost
{
    public static class Program
    {
        const string HELP = @"commands: show | tap NAME-OR-TEXT [ROW|N] | longpress NAME-OR-TEXT [ROW|N] | type NAME-OR-TEXT = TEXT |
  pick LIST ROW | hold LIST ROW | drag LIST ROW TO-ROW | back | answer TEXT | scan TEXT | scan-cancel | nfc TEXT | sleep | resume |
  gptom installed|missing|completed|cancelled|error | wait [SECONDS] | trace | help | quit";

        public static int Main(string[] u_Args)
        {
            Host.EnterMainThread();
            Android.Widget.Toast.Shown += lc_Text => Console.WriteLine("[toast] " + lc_Text);
            Host.AlertShown += (lc_Sender, lc_Alert) => Console.WriteLine("[alert] " + lc_Alert);

            ActivityHost.Launch(typeof(GARVETRA.Droid.MainActivity).Assembly);
            z_Settle(3);
            z_Show();

            string lc_Line;
            while ((lc_Line = Console.ReadLine()) != null)
            {
                lc_Line = lc_Line.Trim();
                if (lc_Line.Length == 0) { continue; }
                Console.WriteLine("> " + lc_Line);
                if (lc_Line == "quit") { break; }
                try
                {
                    if (z_Command(lc_Line)) { z_Settle(2); z_Show(); }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.Message);
                }
            }
            return 0;
        }

        static bool z_Command(string u_Line)
        {
            string lc_Verb = u_Line.Split(' ')[0].ToLowerInvariant();
            string lc_Rest = u_Line.Length > lc_Verb.Length ? u_Line.Substring(lc_Verb.Length + 1).Trim() : "";
            switch (lc_Verb)
            {
                case "show": return true;
                case "help": Console.WriteLine(HELP); return false;
                case "trace": foreach (string lc_Trace in Host.TraceLines) { Console.WriteLine("  " + lc_Trace); } return false;
                case "wait":
                    // The phone keeps running for that long (background work, timers).
                    Host.RunUntil(() => { ActivityHost.RunPending(); return false; }, TimeSpan.FromSeconds(lc_Rest.Length > 0 ? double.Parse(lc_Rest, System.Globalization.CultureInfo.InvariantCulture) : 5));
                    return true;
                case "tap":
                case "longpress":
                    {
                        (Element lc_Element, int lc_Row) = z_FindWithRow(lc_Rest);
                        if (lc_Row >= 0) { if (lc_Verb == "tap") Host.SelectRow(lc_Element, lc_Row); else Host.LongPressRow(lc_Element, lc_Row); }
                        else if (lc_Verb == "tap") Host.Tap(lc_Element); else Host.LongPress(lc_Element);
                        return true;
                    }
                case "pick":
                case "hold":
                    {
                        (Element lc_Element, int lc_Row) = z_FindWithRow(lc_Rest);
                        if (lc_Verb == "pick") Host.SelectRow(lc_Element, Math.Max(lc_Row, 0)); else Host.LongPressRow(lc_Element, Math.Max(lc_Row, 0));
                        return true;
                    }
                case "drag":
                    {
                        // A row dragged to another place (a list whose items can be reordered).
                        string[] lc_Parts = lc_Rest.Split(' ');
                        Element lc_List = z_Find(string.Join(" ", lc_Parts.Take(lc_Parts.Length - 2)));
                        if (!((Syncfusion.ListView.XForms.SfListView)lc_List).HostDrag(int.Parse(lc_Parts[^2]), int.Parse(lc_Parts[^1]))) { Console.WriteLine("(the row was not moved)"); }
                        return true;
                    }
                case "type":
                    {
                        int lc_Eq = lc_Rest.IndexOf('=');
                        if (lc_Eq < 0) { throw new ArgumentException("type NAME = TEXT"); }
                        Host.SetText(z_Find(lc_Rest.Substring(0, lc_Eq).Trim()), lc_Rest.Substring(lc_Eq + 1).Trim());
                        return true;
                    }
                case "back":
                    if (!Host.Back()) { ActivityHost.Back(); }
                    return true;
                case "answer": Host.Answer(lc_Rest); return true;
                case "scan": ZXing.Mobile.MobileBarcodeScanner.Present(lc_Rest); return true;
                case "scan-cancel": ZXing.Mobile.MobileBarcodeScanner.Present(null); return true;
                case "nfc":
                    if (!Plugin.NFC.CrossNFC.Present(lc_Rest)) { Console.WriteLine("(no app is listening for NFC tags)"); }
                    return true;
                case "sleep": ActivityHost.Sleep(); return true;
                case "resume": ActivityHost.Wake(); return true;
                case "gptom":
                    switch (lc_Rest)
                    {
                        case "installed": CN.Nexgo.Smartconnect.GPTomDevice.IsInstalled = true; break;
                        case "missing": CN.Nexgo.Smartconnect.GPTomDevice.IsInstalled = false; break;
                        default: CN.Nexgo.Smartconnect.GPTomDevice.NextOutcome = Enum.Parse<CN.Nexgo.Smartconnect.GPTomDevice.enm_Outcome>(lc_Rest, true); break;
                    }
                    return false;
                default:
                    Console.WriteLine("? unknown command. " + HELP);
                    return false;
            }
        }

        // "NAME 3" means row 3 of the items view NAME, else element #3 (from 0) of those named, showing or of kind NAME (e.g. one of several switches "on").
        static (Element, int) z_FindWithRow(string u_Text)
        {
            string[] lc_Parts = u_Text.Split(' ');
            if (lc_Parts.Length > 1 && int.TryParse(lc_Parts[^1], out int lc_Row))
            {
                string lc_Name = string.Join(" ", lc_Parts.Take(lc_Parts.Length - 1));
                Element lc_List = Host.Find(lc_Name);
                if (lc_List is Xamarin.Forms.Internals.IHostItemsView) { return (lc_List, lc_Row); }
                System.Collections.Generic.List<HostItem> lc_Same = Host.Walk().Where(i => i.Name == lc_Name || i.Kind == lc_Name || string.Equals(i.Text, lc_Name, StringComparison.OrdinalIgnoreCase)).ToList();
                if (Host.Find(u_Text) == null && lc_Row >= 0 && lc_Row < lc_Same.Count) { return (lc_Same[lc_Row].Element, -1); }
            }
            return (z_Find(u_Text), -1);
        }

        // By x:Name or shown text, else the first element of that kind as `show` lists it (e.g. an "entry" with no text).
        static Element z_Find(string u_Text)
        {
            return Host.Find(u_Text) ?? Host.Walk().FirstOrDefault(i => i.Kind == u_Text)?.Element ?? throw new ArgumentException("nothing on the screen is named or shows '" + u_Text + "'");
        }

        static void z_Settle(double u_Seconds)
        {
            ActivityHost.RunPending();
            Host.RunUntilIdle(TimeSpan.FromMilliseconds(400), TimeSpan.FromSeconds(u_Seconds));
            ActivityHost.RunPending();
        }

        static void z_Show()
        {
            if (ActivityHost.Current == null) { Console.WriteLine("(the app has closed)"); return; }
            Page lc_Page = Host.CurrentPage;
            Console.WriteLine("=== " + (lc_Page == null ? "(no page)" : lc_Page.GetType().Name + (string.IsNullOrEmpty(lc_Page.Title) ? "" : " \"" + lc_Page.Title + "\"")) + " ===");
            if (lc_Page != null)
            {
                foreach (HostItem lc_Item in Host.Walk()) { Console.WriteLine(lc_Item.ToString()); }
            }
            foreach (HostAlert lc_Alert in Host.PendingAlerts) { Console.WriteLine("[waiting for an answer] " + lc_Alert); }
        }
    }
}
