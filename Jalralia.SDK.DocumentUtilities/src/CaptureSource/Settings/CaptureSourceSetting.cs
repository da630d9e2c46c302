using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings {
	/// <summary>
	/// Represents a setting.
	/// </summary>
	/// <typeparam name="T">Type of value stored</typeparam>
	public class CaptureSourceSetting<T> : ICaptureSourceSetting<T> where T : struct {
		/// <summary>
		/// Supported flag.
		/// </summary>
		private bool m_supported;
		/// <summary>
		/// Default value.
		/// </summary>
		private T m_default;
		/// <summary>
		/// Current value;
		/// </summary>
		private T m_currentValue;

		/// <summary>
		/// Constructs a new source setting.
		/// </summary>
		/// <param name="supported">Supported by device flag</param>
		/// <param name="defaultValue">Default value</param>
		protected CaptureSourceSetting( bool supported, T defaultValue ) {
			this.m_supported = supported;
			this.m_default = defaultValue;
			// A new setting starts with its current value equal to the default until a caller sets
			// CurrentValue.
			this.m_currentValue = this.m_default;
		}

		/// <summary>
		/// Getter for supported by device.
		/// </summary>
		/// <returns>True if supported by device, otherwise false</returns>
		public bool IsSupported {
			get {
				return this.m_supported;
			}
		}

		/// <summary>
		/// Getter for default value.
		/// </summary>
		public T DefaultValue {
			get {
				return this.m_default;
			}
		}

		/// <summary>
		/// Getter for current device value.
		/// </summary>
		/// <returns>Device value</returns>
		public virtual T CurrentValue {
			get {
				return this.m_currentValue;
			}
			// No range or supported-value check is made; any value of T is accepted.
			set {
				this.m_currentValue = value;
			}
		}
	}
}
