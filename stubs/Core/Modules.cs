// Stand-in for the option panels of the Core framework that NCvs is built on.
using System;
using System.Windows.Forms;

namespace Core.AddIns.Modules
{
	public enum DialogMessage
	{
		OK,
	}

	/// <summary>
	/// A page of an options or wizard dialog; the dialog hands it CustomizeObject, listens to
	/// CanFinishedChanged and sends it DialogMessage.OK when the user confirms.
	/// </summary>
	public abstract class AbstractOptionPanel : UserControl
	{
		object customizeObject;
		bool canFinished = true;

		public event EventHandler CanFinishedChanged;

		public virtual object CustomizeObject {
			get { return customizeObject; }
			set { customizeObject = value; }
		}

		public bool CanFinished {
			get { return canFinished; }
			set {
				canFinished = value;
				if (CanFinishedChanged != null) CanFinishedChanged(this, EventArgs.Empty);
			}
		}

		public abstract void ReceiveDialogMessage(DialogMessage message);
	}
}
