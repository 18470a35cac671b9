/*
 * Serializable area units, with Undefined as the zero default value.
 */
using System;

namespace Melbelor.ZAF.Base.Service
{
	[Serializable]
	public enum AreaUnit
	{
		Undefined,
		SquareMicrometers,
		SquareMillimeters,
		SquareCentimeters,
		SquareInches
	}
}
