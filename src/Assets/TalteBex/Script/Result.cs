/*
 * Outcome of an operation, with None as the zero default.
 */
namespace TalteBex
{
	public enum Result
	{
		None = 0,
		Success,
		Fail
	}
}
