namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
	/// <summary>
	/// Defines a capture source setting
	/// </summary>
	public interface ICaptureSourceSetting<T>
		where T : struct
	{
		/// <summary>
		/// Gets whether this setting is supported
		/// </summary>
		bool IsSupported { get; }

		/// <summary>
		/// Gets the default value for this setting.
		/// </summary>
		T DefaultValue { get; }

		/// <summary>
		/// Gets or sets the current value for this setting.
		/// </summary>
		T CurrentValue { get; set; }
	}

}
