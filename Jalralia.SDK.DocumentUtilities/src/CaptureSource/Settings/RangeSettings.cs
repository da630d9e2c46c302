/*
 * CaptureSourceSettingRange adds a minimum, a maximum and a step to a numeric setting, and
 * Brightness, Contrast and Gamma are its three concrete kinds. Their constructors are internal and
 * pass every value straight through to the base class.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings {
	/// <summary>
	/// A setting whose value lies between a minimum and a maximum, in steps.
	/// </summary>
	public class CaptureSourceSettingRange : CaptureSourceSetting<int> {
		private int m_minValue;
		private int m_maxValue;
		private int m_step;

		/// <summary>
		/// The bounds and the step are stored as given; nothing here checks that the default lies
		/// between the minimum and the maximum or that the step is positive.
		/// </summary>
		internal CaptureSourceSettingRange( bool supported, int defaultValue, int minValue, int maxValue, int step ) : base( supported, defaultValue ) {
			this.m_minValue = minValue;
			this.m_maxValue = maxValue;
			this.m_step = step;
		}

		public int MinValue {
			get {
				return this.m_minValue;
			}
		}

		public int MaxValue {
			get {
				return this.m_maxValue;
			}
		}

		public int Step {
			get {
				return this.m_step;
			}
		}
	}

	public class Brightness : CaptureSourceSettingRange {
		internal Brightness( bool supported, int defaultValue, int minValue, int maxValue, int step ) : base( supported, defaultValue, minValue, maxValue, step ) {
		}
	}

	public class Contrast : CaptureSourceSettingRange {
		internal Contrast( bool supported, int defaultValue, int minValue, int maxValue, int step ) : base( supported, defaultValue, minValue, maxValue, step ) {
		}
	}

	public class Gamma : CaptureSourceSettingRange {
		internal Gamma( bool supported, int defaultValue, int minValue, int maxValue, int step ) : base( supported, defaultValue, minValue, maxValue, step ) {
		}
	}
}
