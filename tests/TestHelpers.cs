using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tiny.Tests
{
  /// <summary>
  /// Reaches TIDE's private members by name, the way its menus and events call them, and answers
  /// its modal dialogs from a timer, so no test waits on a person.
  /// </summary>
  static class H
  {
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The tests' own folder, also USERPROFILE for the recent-files list.</summary>
    public static readonly string Folder = Path.Combine(Path.GetTempPath(), "tide-tests-" + Guid.NewGuid().ToString("N"));

    static H()
    {
      Directory.CreateDirectory(Folder);
      Environment.SetEnvironmentVariable("USERPROFILE", Folder);
    }

    public static T Get<T>(object o, string name)
    {
      return (T)o.GetType().GetField(name, Members).GetValue(o);
    }

    public static void Set(object o, string name, object value)
    {
      o.GetType().GetField(name, Members).SetValue(o, value);
    }

    public static object Call(object o, string name, params object[] args)
    {
      try
      {
        return o.GetType().GetMethod(name, Members).Invoke(o, args);
      }
      catch (TargetInvocationException e)
      {
        throw e.InnerException;
      }
    }

    /// <summary>Calls a menu or button handler of the main window.</summary>
    public static void Menu(frmMain f, string handler)
    {
      Call(f, handler, null, EventArgs.Empty);
    }

    public static string Source(string name, string text)
    {
      string path = Path.Combine(Folder, name);
      File.WriteAllText(path, text);
      return path;
    }

    /// <summary>Starts the main window as Main does, with the file named on the command line.</summary>
    public static frmMain Start(string path)
    {
      typeof(frmMain).GetField("m_FirstFile", Members).SetValue(null, path);
      frmMain f = new frmMain();
      f.Show();
      Application.DoEvents();
      return f;
    }

    public static CCodeTextBox Code(frmMain f) { return Get<CCodeTextBox>(f, "txtCode"); }
    public static CCodeTextBox Executable(frmMain f) { return Get<CCodeTextBox>(f, "txtAssembly"); }
    public static RichTextBox Box(CCodeTextBox c) { return Get<RichTextBox>(c, "txtBox"); }
    public static CRuntime Runtime(frmMain f) { return Get<CRuntime>(f, "rtmIO"); }
    public static string Output(frmMain f) { return Get<RichTextBox>(Runtime(f), "txtIO").Text; }
    public static string Label(frmMain f, string name) { return Get<Label>(f, name).Text; }

    public static IEnumerable<Control> All(Control c)
    {
      foreach (Control k in c.Controls)
      {
        yield return k;
        foreach (Control x in All(k))
          yield return x;
      }
    }

    /// <summary>Fills the dialog's own text boxes (a file dialog's name box) and clicks a button.</summary>
    public static Action<Form> Press(string button, string text = null)
    {
      return f =>
      {
        foreach (Control c in All(f))
          if (text != null && c.Parent == f && (c is TextBox || c is ComboBox))
            c.Text = text;
        foreach (Control c in All(f))
          if (c is Button && c.Text == button)
          {
            ((Button)c).PerformClick();
            return;
          }
      };
    }

    /// <summary>Types into the Input/Output box's CInput and ends it as its key handler does.</summary>
    public static Action<Form> Type(string text)
    {
      return f =>
      {
        Get<TextBox>(f, "txtInput").Text = text;
        Call(f, "txtInput_KeyPress", null, new KeyPressEventArgs(Get<bool>(f, "m_AcceptOneChar") ? text[0] : '\r'));
      };
    }
  }

  /// <summary>
  /// Answers each modal dialog in turn with the next action and records its title in Seen.
  /// </summary>
  class Dialogs : IDisposable
  {
    public readonly List<string> Seen = new List<string>();
    readonly Queue<Action<Form>> m_Answers;
    readonly Timer m_Timer = new Timer();
    Form m_Last;

    public Dialogs(params Action<Form>[] answers)
    {
      m_Answers = new Queue<Action<Form>>(answers);
      m_Timer.Interval = 30;
      m_Timer.Tick += Tick;
      m_Timer.Start();
    }

    void Tick(object sender, EventArgs e)
    {
      List<Form> forms = new List<Form>();
      foreach (Form f in Application.OpenForms)
        forms.Add(f);
      foreach (Form f in forms)
        if (f.Visible && f.Modal && f != m_Last && m_Answers.Count > 0)
        {
          m_Last = f;
          f.VisibleChanged += Hidden;
          Seen.Add(f.Text);
          Action<Form> answer = m_Answers.Dequeue();
          // Answered from the dialog's own message loop, so a dialog that the answer opens is
          // answered by a later tick.
          f.BeginInvoke((MethodInvoker)(() => answer(f)));
          return;
        }
    }

    /// <summary>A dialog that is hidden may be shown again, as a file dialog is, and answered anew.</summary>
    void Hidden(object sender, EventArgs e)
    {
      Form f = (Form)sender;
      if (!f.Visible)
      {
        f.VisibleChanged -= Hidden;
        if (m_Last == f)
          m_Last = null;
      }
    }

    public void Dispose()
    {
      m_Timer.Stop();
      m_Timer.Dispose();
    }
  }
}
