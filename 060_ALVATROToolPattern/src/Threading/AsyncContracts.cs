using System;

namespace ALVATRO.ToolPattern.Threading
{
	/// <summary>
	/// Encapsulates a method for starting an asynchronous call.
	/// </summary>
	/// <param name="callback">An optional asynchronous callback, to be called when the function is complete.</param>
	/// <param name="state">A user-provided object that distinguishes this particular asynchronous request from other requests.</param>
	/// <returns>An <see cref="IAsyncResult"/> that represents the asynchronous call.</returns>
	public delegate IAsyncResult AsyncBegin(AsyncCallback callback, object state);

	/// <summary>
	/// Encapsulates a method for ending an asynchronous call
	/// </summary>
	/// <param name="result">The <see cref="IAsyncResult"/> that represents the asynchronous call.</param>
	public delegate void AsyncEnd(IAsyncResult result);

	/// <summary>
	/// Encapsulates a method for ending an asynchronous call
	/// </summary>
	/// <typeparam name="T">The result of the asynchronous call.</typeparam>
	/// <param name="result">The <see cref="IAsyncResult"/> that represents the asynchronous call.</param>
	public delegate T AsyncEnd<T>(IAsyncResult result);
}
