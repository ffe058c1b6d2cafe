/*
 * Converts between Color and hue, saturation and brightness floats, where each lies in 0..1 and
 * hue is a fraction of a full turn. The Color constructor derives the three values and ToColor
 * builds an opaque Color from them. The properties store values without clamping.
 */
using System.Drawing;

namespace TorveLix.Alexandria.Drawing {
	public class AxColorHSB {
		private float _hue;
		private float _saturation;
		private float _brightness;
	
		public AxColorHSB() {
			_hue = 0;
			_saturation = 0;
			_brightness = 0;
		}

		public void Swap(ref int a, ref int b) {
			int t = a;
			a = b;
			b = t;
		}

		public AxColorHSB(Color color) {
			int mx = color.R;
			int md = color.G;
			int mn = color.B;
				
			// These three compare-and-swaps sort the channels so that mx is at least md and md is
			// at least mn.
			if (mx < md) Swap(ref mx, ref md);
			if (md < mn) Swap(ref md, ref mn);
			if (mx < md) Swap(ref mx, ref md);
			
			if (mx == 0) {
				_brightness = 0;
				_saturation = 0;
				_hue = 0;
				return;
			}
			
			_brightness = mx / 255.0f;
			if (mx == mn) {
				_saturation = 0f;
				_hue = 0f;
				return;
			}
			else {
				// Saturation works out to (max - min) / max; for (255, 128, 0) it is 1.
				_saturation = (_brightness - (mn / 255.0f)) / _brightness;
			}
			
			float h;
			float hsixth = 1 / 6f;
			// Here hr is the position inside a one-sixth hue segment. The max channel and the
			// middle channel pick the segment. When the middle channel marks the falling half of a
			// segment, hr is mirrored as one sixth minus hr. Example: (255, 128, 0) gives hr ≈
			// 0.0837 and h = 0, so hue ≈ 0.0837; (255, 0, 128) gives 5/6 + (1/6 - 0.0837) ≈ 0.917.
			float hr = (float) (md - mn) / (mx - mn) / 6;
			
			if (color.R == mx) {
				if (md == color.G) {
					h = 0;
				}
				else {
					h = 5 * hsixth;
					hr = hsixth - hr;
				}
			}
			else if (color.G == mx) {
				if (md == color.B) {
					h = 2 * hsixth;
				}
				else {
					h = 1 * hsixth;
					hr = hsixth - hr;
				}
			}
			else {
				if (md == color.R) {
					h = 4 * hsixth;
				}
				else {
					h = 3 * hsixth;
					hr = hsixth - hr;
				}
			}
			
			_hue = h + hr;
		}
		
		public float Hue {
			get { return _hue; }
			set { _hue = value; }
		}
		
		public float Saturation {
			get { return _saturation; }
			set { _saturation = value; }
		}
		
		public float Brightness {
			get { return _brightness; }
			set { _brightness = value; }
		}
		
		public Color ToColor() {
			byte r;
			byte g;
			byte b;
			
			float hue = _hue;
			float saturation = _saturation;
			float brightness = _brightness;
			
			if (saturation == 0) {
				r = (byte) (brightness * 255.0f);			
				g = (byte) (brightness * 255.0f);			
				b = (byte) (brightness * 255.0f);			
				return Color.FromArgb(r, g, b);
			}
			
			// A hue of exactly 1 wraps to 0 so that sextant stays within 0..5. Any hue above 1
			// reaches the default case and gives black.
			if (hue == 1) {
				hue = 0;
			}
			
			hue *= 6;

			// factorTwo is the lowest channel, factorThree falls across the sextant and factorFour
			// rises across it. Example: hue 0.0837 gives 0.502, which is sextant 0 with factorOne
			// 0.502; with s = 1 and b = 1 the result is (255, 128, 0).
			int sextant = (int) hue;			
			float factorOne = hue - sextant;
			float factorTwo = brightness * (1 - saturation);
			float factorThree = brightness * (1 - saturation * factorOne);
			float factorFour = brightness * (1 - saturation * (1 - factorOne));

			switch (sextant) {
				case 0:
					r = (byte) (brightness * 255.0f);
					g = (byte) (factorFour * 255.0f);
					b = (byte) (factorTwo * 255.0f);
					break;
				case 1:
					r = (byte) (factorThree * 255.0f);
					g = (byte) (brightness * 255.0f);
					b = (byte) (factorTwo * 255.0f);
					break;
				case 2:
					r = (byte) (factorTwo * 255.0f);
					g = (byte) (brightness * 255.0f);
					b = (byte) (factorFour * 255.0f);
					break;
				case 3:
					r = (byte) (factorTwo * 255.0f);
					g = (byte) (factorThree * 255.0f);
					b = (byte) (brightness * 255.0f);
					break;
				case 4:
					r = (byte) (factorFour * 255.0f);
					g = (byte) (factorTwo * 255.0f);
					b = (byte) (brightness * 255.0f);
					break;
				case 5:
					r = (byte) (brightness * 255.0f);
					g = (byte) (factorTwo * 255.0f);
					b = (byte) (factorThree * 255.0f);
					break;
				default:
					r = g = b = 0;
					break;
			}
	
			return Color.FromArgb(r, g, b);
		}
	}
}
