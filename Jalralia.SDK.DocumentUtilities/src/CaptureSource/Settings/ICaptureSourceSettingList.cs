using System.Collections.Generic;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings
{
	/// <summary>
	/// Defines a capture source setting list
	/// </summary>
	/// <typeparam name="T">The type of supported settings</typeparam>
    public interface ICaptureSourceSettingList<T>
        : ICaptureSourceSetting<T>
		where T : struct
	{
		/// <summary>
		/// Gets the supported values for the current setting
		/// </summary>
		IList<T> SupportedValues { get; }
	}
}
