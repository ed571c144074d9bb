using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FactuDesk.Tests
{
    /// <summary>
    /// Drives modal dialogs in code: a timer hands each dialog that shows to the handler given for its
    /// type with On, and answers every message box Yes, keeping its text in messages. A dialog that its
    /// handler leaves open (or fails on) is closed, so that the test ends and reports it. A dialog that
    /// is only hidden is handed over again when it shows again.
    /// </summary>
    public abstract class FormTests : IDisposable
    {
        private readonly Dictionary<Type, Action<Form>> handlers = new Dictionary<Type, Action<Form>>();
        private readonly HashSet<Form> handled = new HashSet<Form>();
        protected readonly List<string> messages = new List<string>();
        private readonly List<Exception> errors = new List<Exception>();
        private readonly Timer timer = new Timer { Interval = 30 };

        protected FormTests()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        public virtual void Dispose()
        {
            timer.Stop();
            Assert.Empty(errors);
        }

        protected void On<T>(Action<T> a) where T : Form { handlers[typeof(T)] = f => a((T)f); }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                Action<Form> a;
                if (!f.Visible) { handled.Remove(f); continue; }
                if (handled.Contains(f)) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    handled.Add(f);
                    messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = DialogResult.Yes;
                }
                else if (handlers.TryGetValue(f.GetType(), out a))
                {
                    handled.Add(f);
                    EventHandler hidden = null;
                    hidden = (s, ev) => { if (!f.Visible) { handled.Remove(f); f.VisibleChanged -= hidden; } };
                    f.VisibleChanged += hidden;
                    f.BeginInvoke((Action)(() =>
                    {
                        try { a(f); }
                        catch (Exception ex) { errors.Add(ex); }
                        if (f.Visible && !f.IsDisposed && f.DialogResult == DialogResult.None)
                        {
                            errors.Add(new Exception(f.Name + " left open; messages: " + string.Join(" / ", messages)));
                            f.DialogResult = DialogResult.Cancel;
                        }
                    }));
                }
            }
        }

        protected static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        protected static void Set(Form f, string textBox, string text) { Get<TextBox>(f, textBox).Text = text; }

        /// <summary>
        /// Presses a key on a control as the keyboard does under Mono: its key-down message goes through
        /// the message loop that is running (pre-processing and dialog keys, then the control, its
        /// KeyDown and the KeyPress of the character it makes); then runs after in that loop.
        /// </summary>
        protected static void Press(Control c, Keys key, Action after)
        {
            Type x = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI"), msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            x.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x100 /* WM_KEYDOWN */), (IntPtr)(int)key, IntPtr.Zero });
            c.BeginInvoke((Action)(() => c.BeginInvoke(after)));
        }

        protected static void Click(object o, string handler, object sender = null)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) { m.Invoke(o, new object[] { sender ?? o, EventArgs.Empty }); return; }
            }
            throw new MissingMethodException(handler);
        }
    }
}
