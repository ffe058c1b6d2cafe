/*
 * A two-step change notification. SetDataRequested returns true when no Requested handler is
 * attached or when none of them cancelled, and SetDataPerformed then notifies Performed handlers.
 * The event args carry only _source. Because this is a struct, a copy has its own handler fields,
 * so handlers must be attached through the field that owner code calls.
 */
namespace TorveLix.Alexandria.Generic.Events {
	public struct AxChangeEvent {
		public event AxDataChangeEventHandler _requested;
		public event AxDataChangeEventHandler _performed;
		
		public object _source;
		
		public AxChangeEvent(object source) {
			_requested = null;
			_performed = null;
			_source = source;
		}
		
		public bool SetDataRequested(object reason, object refValue, object newValue) {
			if (Requested == null) {
				return true;
			}
			else {
				AxChangeEventArgs changeEventArgs = new AxChangeEventArgs(_source);
				Requested(changeEventArgs);
				return !changeEventArgs.Cancelled;
			}
		}
		
		public void SetDataPerformed(object reason, object refValue, object newValue) {
			if (Performed != null) {
				Performed(new AxChangeEventArgs(_source));
			}
		}
		
		public AxDataChangeEventHandler Requested {
			get { return _requested; }
			set { _requested = value; }
		}
		
		public AxDataChangeEventHandler Performed {
			get { return _performed; }
			set { _performed = value; }
		}
	}
}
