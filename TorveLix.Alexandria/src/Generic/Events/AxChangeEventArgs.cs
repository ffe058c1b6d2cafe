/*
 * Carries the sender of a change and a cancel flag. Once Cancelled is set to true it stays true,
 * so any one handler in a multicast chain can veto the change.
 */
namespace TorveLix.Alexandria.Generic.Events {
	public class AxChangeEventArgs {
		private object _source;
		private bool _cancelled;
		
		public AxChangeEventArgs(object source) {
			_source = source;
		}
		
		public object Source {
			get { return _source; }
		}

		public bool Cancelled {
			get { return _cancelled; }
			set { _cancelled |= value; }
		}
	}
}
