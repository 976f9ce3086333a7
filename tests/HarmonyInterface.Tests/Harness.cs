using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HarmonyInterface;
using Xunit;

// One hub, one device folder and one window at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's window with a message loop of its own, as Program.Main runs it, driven the way a
/// user drives it: clicks on its controls, answers to its message boxes, files picked in its dialogs.
/// </summary>
sealed class App : IDisposable
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    public Harmony Form;
    readonly List<ManualResetEventSlim> clicks = new List<ManualResetEventSlim>();
    readonly List<Exception> errors = new List<Exception>();

    /// <summary>
    /// Mono's WindowsFormsSynchronizationContext posts to the first thread that made one, so
    /// every window of the test run lives on this one thread and its message loop.
    /// </summary>
    static readonly Control UiThread = StartUiThread();

    static Control StartUiThread()
    {
        // Mono's file dialogs fall back to the desktop folder for the program's initial folders
        // (configs, firmware), which it does not ship, and refuse a file while that is missing.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        Control invoker = null;
        ManualResetEventSlim ready = new ManualResetEventSlim();
        Thread thread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            invoker = new Control();
            invoker.CreateControl();
            ready.Set();
            Application.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        ready.Wait();
        return invoker;
    }

    public App()
    {
        ManualResetEventSlim shown = new ManualResetEventSlim();
        UiThread.Invoke((Action)(() =>
        {
            Form = new Harmony();
            Form.Shown += (s, e) => shown.Set();
            Form.Show();
        }));
        Assert.True(shown.Wait(30000), "the window did not open");
    }

    public T Ui<T>(Func<T> read) { return (T)Form.Invoke(read); }

    public void Ui(Action act) { Form.Invoke(act); }

    public object Field(string name)
    {
        return Ui(() => typeof(Harmony).GetField(name, Members).GetValue(Form));
    }

    public static object Field(object owner, string name)
    {
        Type type = owner.GetType();
        while (type.GetField(name, Members) == null)
            type = type.BaseType;
        return type.GetField(name, Members).GetValue(owner);
    }

    public T Get<T>(string control) where T : Control { return (T)Field(control); }

    public string Text(string control) { return Ui(() => Get<Control>(control).Text); }

    public bool Visible(string control) { return Ui(() => Get<Control>(control).Visible); }

    /// <summary>
    /// Runs a user's action on the window's thread without waiting, because its handlers may
    /// open a modal dialog; Settle waits for it.
    /// </summary>
    public void Do(Action act)
    {
        ManualResetEventSlim done = new ManualResetEventSlim();
        lock (clicks) clicks.Add(done);
        Form.BeginInvoke((Action)(() =>
        {
            try { act(); }
            catch (TargetInvocationException e) { lock (errors) errors.Add(e.InnerException); }
            catch (Exception e) { lock (errors) errors.Add(e); }
            finally { done.Set(); }
        }));
    }

    public void Set(string control, object selectedItem) { Do(() => Get<ComboBox>(control).SelectedItem = selectedItem); }

    public void Select(string control, int index) { Do(() => Get<ComboBox>(control).SelectedIndex = index); }

    public void SetText(string control, string text) { Do(() => Get<Control>(control).Text = text); }

    /// <summary>
    /// Raises one of a control's own events (Click, Leave, KeyDown ...) as the user's action does.
    /// </summary>
    public void Raise(string control, string onEvent, EventArgs args = null)
    {
        Do(() => typeof(Control).GetMethod(onEvent, Members).Invoke(Get<Control>(control), new object[] { args ?? EventArgs.Empty }));
    }

    public void Click(string control) { Raise(control, "OnClick"); }

    /// <summary>
    /// Waits until every clicked handler has returned, and fails on what they threw unless the
    /// caller takes it.
    /// </summary>
    public List<Exception> Settle(int seconds = 30, bool takeErrors = false)
    {
        ManualResetEventSlim[] pending;
        lock (clicks) { pending = clicks.ToArray(); clicks.Clear(); }
        foreach (ManualResetEventSlim done in pending)
            Assert.True(done.Wait(seconds * 1000), "still busy; open dialogs: " + string.Join(" | ", Dialogs().Select(BoxText)));
        lock (errors)
        {
            List<Exception> thrown = new List<Exception>(errors);
            errors.Clear();
            Assert.True(takeErrors || thrown.Count == 0, string.Join("\n", thrown));
            return thrown;
        }
    }

    public void Until(Func<bool> condition, int seconds = 30)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!Ui(condition))
        {
            Assert.True(DateTime.Now < end, "timed out; open dialogs: " + string.Join(" | ", Dialogs().Select(BoxText)));
            Thread.Sleep(50);
        }
    }

    static Form[] Dialogs()
    {
        lock (Application.OpenForms) return Application.OpenForms.Cast<Form>().Where(f => !(f is Harmony)).ToArray();
    }

    static string BoxText(Form box)
    {
        FieldInfo text = box.GetType().GetField("msgbox_text", Members);
        return text == null ? box.Text : (string)text.GetValue(box);
    }

    static Form WaitForDialog(string typeName, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (true)
        {
            Form dialog = Dialogs().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
            if (dialog != null)
                return dialog;
            Assert.True(DateTime.Now < end, "no " + typeName + " appeared");
            Thread.Sleep(50);
        }
    }

    /// <summary>
    /// Waits for the next message box, closes it with the given answer and returns its text.
    /// </summary>
    public string Message(DialogResult answer = DialogResult.OK, int seconds = 30)
    {
        Form box = WaitForDialog("MessageBoxForm", seconds);
        string text = BoxText(box);
        box.BeginInvoke((Action)(() => box.DialogResult = answer));
        for (int i = 0; i < 500 && Dialogs().Contains(box); i++)
            Thread.Sleep(20);
        Assert.DoesNotContain(box, Dialogs());
        return text;
    }

    /// <summary>
    /// Types the path into the open file dialog and presses its Open or Save button.
    /// </summary>
    public void ChooseFile(string path)
    {
        Form dialog = WaitForDialog("DialogForm", 30);
        object fileDialog = Field(dialog, "owner");
        dialog.BeginInvoke((Action)(() =>
        {
            ((ComboBox)Field(fileDialog, "fileNameComboBox")).Text = path;
            ((Button)Field(fileDialog, "openSaveButton")).PerformClick();
        }));
        for (int i = 0; i < 500 && Dialogs().Contains(dialog); i++)
            Thread.Sleep(20);
        Assert.True(!Dialogs().Contains(dialog), "the file dialog stayed open: " + string.Join(" | ", Dialogs().Select(BoxText)));
    }

    /// <summary>
    /// Every text a control shows from now on, for progress that passes quickly.
    /// </summary>
    public List<string> Watch(string control)
    {
        List<string> seen = new List<string>();
        Ui(() => { Control c = Get<Control>(control); c.TextChanged += (s, e) => { lock (seen) seen.Add(c.Text); }; });
        return seen;
    }

    public void Dispose()
    {
        foreach (Form dialog in Dialogs())
            dialog.Invoke((Action)(() => dialog.DialogResult = DialogResult.Cancel));
        if (!Form.IsDisposed)
            Form.Invoke((Action)(() => Form.Close()));
    }
}

/// <summary>
/// The hub stand-in (stubs/hub/hub.py) in its own process, published in this test's device folder.
/// </summary>
sealed class Hub : IDisposable
{
    public readonly string RegistersFile;
    public readonly string ImageFile;
    readonly Process process;
    readonly StringBuilder log = new StringBuilder();

    public Hub(string arguments)
    {
        string folder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("WMI_DEVICE_DIR"));
        RegistersFile = Path.Combine(folder, "registers-" + Guid.NewGuid().ToString("N"));
        ImageFile = Path.Combine(folder, "image-" + Guid.NewGuid().ToString("N"));
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "hub", "hub.py");
        ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + script + "\" " + arguments
            + " --regs \"" + RegistersFile + "\" --image \"" + ImageFile + "\"");
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        process = Process.Start(start);
        process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        WaitFor(" on ");
    }

    public string Log { get { lock (log) return log.ToString(); } }

    public byte[] Registers { get { return File.ReadAllBytes(RegistersFile); } }

    public void WaitFor(string logText, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!Log.Contains(logText))
        {
            Assert.True(DateTime.Now < end && !process.HasExited, "hub stand-in did not log '" + logText + "':\n" + Log);
            Thread.Sleep(50);
        }
    }

    public void Stop()
    {
        if (!process.HasExited)
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
        process.WaitForExit(10000);
    }

    public void Dispose()
    {
        Stop();
    }
}

/// <summary>
/// Gives each test a device folder of its own, as attached devices are seen through it.
/// </summary>
public abstract class DeviceTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "harmony-test-" + Guid.NewGuid().ToString("N"));
    readonly List<IDisposable> parts = new List<IDisposable>();

    protected DeviceTest()
    {
        string devices = Path.Combine(folder, "devices");
        Directory.CreateDirectory(devices);
        Environment.SetEnvironmentVariable("WMI_DEVICE_DIR", devices);
        Harmony.GlobalErrors = "";
    }

    internal T Use<T>(T part) where T : IDisposable
    {
        parts.Add(part);
        return part;
    }

    /// <summary>
    /// Attach with the hub connected, as the user clicks it, until the splash offers Update.
    /// </summary>
    internal static void Attach(App app)
    {
        app.Click("AttachCable_btn");
        app.Settle();
        app.Until(() => app.Get<Control>("Update_btn").Visible);
    }

    /// <summary>
    /// A path for a file of the test's own, removed with the test.
    /// </summary>
    internal string TempFile(string name)
    {
        return Path.Combine(folder, name);
    }

    public void Dispose()
    {
        for (int i = parts.Count - 1; i >= 0; i--)
            parts[i].Dispose();
        Directory.Delete(folder, true);
    }
}
