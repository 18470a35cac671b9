/*
 * Holds string length limits; independent variable names are limited to 32 characters.
 */
namespace Melbelor.ZAF.Base.Service
{
	public static class NZCBaseSMaxStringLength
	{
		#region Public constants

		public const int IndependentVariableName = 32;		

		#endregion
    }
}
