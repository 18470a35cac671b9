/*
 * Serializable length units, with Undefined as the zero default value.
 */
using System;

namespace Melbelor.ZAF.Base.Service
{
	[Serializable]
	public enum LengthUnit
	{
		Undefined,
		Micrometers,
		Millimeters,
		Centimeters,
		Inches
	}
}
