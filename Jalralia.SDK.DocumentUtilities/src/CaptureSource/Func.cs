/*
 * Two-argument Func delegate; inside this namespace it takes precedence over System.Func.
 */
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
	public delegate TResult Func<T1, T2, TResult>(T1 arg1, T2 arg2);
}
