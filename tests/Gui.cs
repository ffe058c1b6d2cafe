using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Drives Windows Forms controls the way the user's mouse and keyboard would, on this thread.
	/// </summary>
	static class Gui
	{
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

		/// <summary>
		/// Paints the control into a bitmap, as a paint message would.
		/// </summary>
		public static void Paint(Control control)
		{
			using (Bitmap bitmap = new Bitmap(Math.Max(control.Width, 1), Math.Max(control.Height, 1)))
			using (Graphics graphics = Graphics.FromImage(bitmap))
				typeof(Control).GetMethod("OnPaint", Hidden).Invoke(control, new object[] { new PaintEventArgs(graphics, control.ClientRectangle) });
		}

		/// <summary>
		/// Presses the mouse button on the control, with the shift key held down when asked.
		/// </summary>
		public static void MouseDown(Control control, MouseButtons button, int x, int y, bool shift = false)
		{
			Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", Hidden).GetValue(keyboard);
			keys[(int)Keys.ShiftKey] = (byte)(shift ? 0x80 : 0);
			try {
				typeof(Control).GetMethod("OnMouseDown", Hidden).Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
			} finally {
				keys[(int)Keys.ShiftKey] = 0;
			}
		}

		/// <summary>
		/// Runs the action, which is to open a modal form; once that form shows, it is handed to
		/// answer, which must close it. What answer throws closes the form and is thrown here.
		/// </summary>
		public static void Answer(Action action, Action<Form> answer)
		{
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				foreach (Form form in Application.OpenForms) {
					if (form.Modal && form.Visible) {
						timer.Stop();
						try {
							answer(form);
						} catch (Exception e) {
							failure = e;
							form.Close();
						}
						return;
					}
				}
			};
			timer.Start();
			try {
				action();
			} finally {
				timer.Dispose();
			}
			if (failure != null) throw failure;
		}

		/// <summary>
		/// The control's children, theirs, and so on.
		/// </summary>
		public static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
		}

		/// <summary>
		/// Clicks the form's button that bears the text.
		/// </summary>
		public static void Press(Form form, string button)
		{
			All(form).OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		/// <summary>
		/// Runs the action and returns the text of the message box it shows, which is closed.
		/// </summary>
		public static string MessageOf(Action action)
		{
			string message = null;
			Answer(action, delegate(Form box) {
				message = (string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box);
				box.Close();
			});
			return message;
		}
	}
}
