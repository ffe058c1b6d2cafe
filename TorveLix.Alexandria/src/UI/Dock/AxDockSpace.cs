/*
 * A panel that shows one or more dock clients as tabs below a 16-pixel title bar. The bar holds a
 * label showing the selected tab's text and a dock button on the right. A timer raised on a worker
 * thread marshals each tick onto the control's thread through Invoke.
 */
using System.Drawing;
using System.Resources;
using System.Timers;
using System.Windows.Forms;

using TorveLix.Alexandria.Resource;

namespace TorveLix.Alexandria.UI.Dock {
	public class AxDockSpace : Panel, IAxDockChild {
  		/// <summary>
  		/// This delegate type carries the toggle method to Invoke.
  		/// </summary>
  		private delegate void MyTimerEventHandler() ;  

		private Label 				_dockSpaceTitleLabel = new Label();
		private TorveLix.Alexandria.UI.Tab.AxTabControl 	_dockSpaceTabControl = new TorveLix.Alexandria.UI.Tab.AxTabControl();
		private Panel				_dockSpaceTitlePane = new Panel();
  		public int _timerCount = 0; 
  		private System.Timers.Timer _timer = new System.Timers.Timer();
  	
		public AxDockSpace(AxDockClient dockClient) : this(new AxDockClient[] {dockClient} ) {
		}
		
		public AxDockSpace(AxDockClient[] dockClients) {
			BackColor = Color.Green;
  	
			_dockSpaceTitleLabel.Dock = DockStyle.Fill;
			_dockSpaceTitleLabel.ForeColor = Color.White;
			_dockSpaceTitleLabel.Text = "DockSpace";
			
			_dockSpaceTitlePane.BackColor = Color.DarkGray;
			_dockSpaceTitlePane.Height = 16;
			_dockSpaceTitlePane.Dock = DockStyle.Top;
			
			_dockSpaceTabControl.Dock = DockStyle.Fill;
			_dockSpaceTabControl.Alignment = TorveLix.Alexandria.UI.Tab.AxTabAlignment.Top;
			_dockSpaceTabControl.Appearance = TorveLix.Alexandria.UI.Tab.AxTabAppearance.FlatButtons;
			_dockSpaceTabControl.TabSummary.Visible = false;
			
			// WinForms docks controls from the last-added one backward. So the Top title pane
			// claims its strip first and the Fill tab control gets the rest; the button is added
			// after the Fill label for the same reason.
			Controls.Add(_dockSpaceTabControl);
			Controls.Add(_dockSpaceTitlePane);
			_dockSpaceTitlePane.Controls.Add(_dockSpaceTitleLabel);

			AxDockButton   dockSpaceButton = new AxDockButton();
			
			dockSpaceButton.Dock = DockStyle.Right;
			_dockSpaceTitlePane.Controls.Add(dockSpaceButton);

			int i;
			// Each client is wrapped in a tab page built from its TabImage and Name, and fills
			// that page. The first page added becomes the selected tab.
			for (i = 0; i < dockClients.Length; i++) {
				TorveLix.Alexandria.UI.Tab.AxTabPage tabPage = new TorveLix.Alexandria.UI.Tab.AxTabPage(dockClients[i].TabImage, dockClients[i].Name);
				tabPage.Controls.Add(dockClients[i]);
				dockClients[i].Dock = System.Windows.Forms.DockStyle.Fill;
				_dockSpaceTabControl.TabPages.Add(tabPage);

				if (_dockSpaceTabControl.SelectedTab == null)
					_dockSpaceTabControl.SelectedTab = tabPage;
				
			}
    		
    		// The title copies the selected tab's flap text with a leading space.
    		if (_dockSpaceTabControl.SelectedTab != null) 
    			_dockSpaceTitleLabel.Text = " " + _dockSpaceTabControl.SelectedTab.TabFlap.Text;
    		
    		// Every 5 seconds the timer toggles the first tab flap, until the space is disposed.
    		_timer.Elapsed+=new ElapsedEventHandler(OnTimedEvent);
    		_timer.Interval=5000;
    		_timer.Enabled=true;
    	}

		protected override void Dispose(bool disposing) {
			// The timer is disposed only on an explicit dispose, which stops the ticks.
			if (disposing) _timer.Dispose();
			base.Dispose(disposing);
		}
  
    	public void OnTimedEvent(object o, ElapsedEventArgs args) {
  			// Invoke blocks the timer thread until the UI thread has run the toggle, and it needs
  			// the tab control's window handle to exist. _timerCount counts the completed ticks.
  			_dockSpaceTabControl.Invoke(new MyTimerEventHandler(OnTimeEventForControlThread));
   			_timerCount++; 
    	}      

		public void OnTimeEventForControlThread() {
  			_dockSpaceTabControl.TabPages[0].TabFlap.Visible = !_dockSpaceTabControl.TabPages[0].TabFlap.Visible;
		}
  	}
}
