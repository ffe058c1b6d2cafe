/*
 * Holds five arbitrary objects keyed by side: Top, Left, Bottom, Right and Neutral. Each setter
 * first asks DataChange whether the change is allowed, then stores the value and announces it. An
 * instance can be bound to a source instance and a Matrix through BindChange. When either binding
 * changes, or the source announces a data change, the four sides are refilled with the source's
 * values as seen through the inverse matrix. The refill goes through the public setters, so it
 * also fires this instance's DataChange, and instances bound in a chain update one after another.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using TorveLix.Alexandria.Generic.Events;

namespace TorveLix.Alexandria.Drawing {
	public class AxReverseOrientation {
		/// <summary>
		/// Each value tags the change passed to SetDataRequested and SetDataPerformed: the side
		/// being set, the Matrix or the Source binding.
		/// </summary>
		public enum AxChangeReason {Left, Right, Top, Bottom, Neutral, Matrix, Source};
		
		public AxChangeEvent DataChange;
		public AxChangeEvent BindChange;
		
		private object _top;
		private object _left;
		private object _bottom;
		private object _right;
		private object _neutral;
		
		private Matrix _matrix;
		private AxReverseOrientation _orientationSource;
		
		public AxReverseOrientation() {
			DataChange = new AxChangeEvent(this);
			BindChange = new AxChangeEvent(this);
		}
		
		public object Bottom {
			set {
				// A Requested handler that cancels leaves the old value in place and skips the
				// Performed notification. The other side setters follow the same pattern.
				if (DataChange.SetDataRequested(AxChangeReason.Bottom, _bottom, value)) {
					_bottom = value;
					DataChange.SetDataPerformed(AxChangeReason.Bottom, _bottom, value);
				}
			}
			get { return _bottom; }
		}
		
		public object Left {
			set {
				if (DataChange.SetDataRequested(AxChangeReason.Left, _left, value)) {
					_left = value;
					DataChange.SetDataPerformed(AxChangeReason.Left, _left, value);
				}
			}
			get { return _left; }
		}

		public object Right {
			set {
				if (DataChange.SetDataRequested(AxChangeReason.Right, _right, value)) {
					_right = value;
					DataChange.SetDataPerformed(AxChangeReason.Right, _right, value);
				}
			}
			get { return _right; }
		}

		public object Top {
			set {
				if (DataChange.SetDataRequested(AxChangeReason.Top, _top, value)) {
					_top = value;
					DataChange.SetDataPerformed(AxChangeReason.Top, _top, value);
				}
			}
			get { return _top; }
		}

		public object Neutral {
			set {
				if (DataChange.SetDataRequested(AxChangeReason.Neutral, _neutral, value)) {
					_neutral = value;
					DataChange.SetDataPerformed(AxChangeReason.Neutral, _neutral, value);
				}
			}
			get { return _neutral; }
		}

		public Matrix Transform {
			set {
				if (BindChange.SetDataRequested(AxChangeReason.Matrix, _matrix, value)) {
					_matrix = value;
					// The refill happens before BindChange.Performed, so listeners of the binding
					// already see the updated sides.
					UpdateFromSourceData();
					BindChange.SetDataPerformed(AxChangeReason.Matrix, _matrix, value);
				}
			}
			get { return _matrix; }
		}
		
		public AxReverseOrientation OrientationSource {
			get { return _orientationSource; }
			set {
				if (BindChange.SetDataRequested(AxChangeReason.Source, _orientationSource, value)) {
					// The handler is unhooked from the old source before the new one is hooked, so
					// this instance reacts only to its current source. Setting null unbinds, and
					// the sides keep their last values.
					if (_orientationSource != null) {
						_orientationSource.DataChange.Performed -= new AxDataChangeEventHandler(OnSourceDataChange);
					}
					
					_orientationSource = value;
					if (_orientationSource != null) {
						_orientationSource.DataChange.Performed += new AxDataChangeEventHandler(OnSourceDataChange);
					}
					UpdateFromSourceData();
					BindChange.SetDataPerformed(AxChangeReason.Source, _orientationSource, value);
				}
			}
		}
		
		public void OnSourceDataChange(AxChangeEventArgs changeEventArgs) {
			UpdateFromSourceData();
		}

		private void UpdateFromSourceData() {
			// Without a source or matrix, or with a non-invertible matrix, the current values stay.
			if (_orientationSource != null && _matrix != null && _matrix.IsInvertible) {
				Matrix inverse = _matrix.Clone();
				inverse.Invert();
				Point[] destinationPoints = {
					new Point(     1,      0 ),
					new Point(     0,      1 ),
					new Point(    -1,      0 ),
					new Point(     0,     -1 )
			    };

				// Each unit direction is mapped through the inverse of the matrix. For example, a
				// horizontal flip sends (1,0) to (-1,0), so Right takes the source's Left.
				inverse.TransformVectors(destinationPoints);
				
				// Each setter here fires DataChange, so a Requested handler can veto an individual
				// side of the refill.
				Right   = GetResourceForPoint(destinationPoints[0]);
				Bottom  = GetResourceForPoint(destinationPoints[1]);
				Left   = GetResourceForPoint(destinationPoints[2]);
				Top = GetResourceForPoint(destinationPoints[3]);
			}
		}
		
		/// <summary>
		/// Only the signs of the mapped vector matter. A vector on neither axis, or a zero vector,
		/// yields the source's Neutral, for example (1, 1) from a 45-degree rotation. The method is
		/// only called after _orientationSource has been checked for null.
		/// </summary>
		private object GetResourceForPoint(Point point) {
			if (point.X == 0) {
				if (point.Y > 0) {
					return _orientationSource.Bottom;
				}
				else if (point.Y < 0) {
					return _orientationSource.Top;
				}
			}
			else if (point.Y == 0) {
				if (point.X > 0) {
					return _orientationSource.Right;
				}
				else if (point.X < 0) {
					return _orientationSource.Left;
				}
			}
			
			return _orientationSource.Neutral;
		}
	}
}
