/*
 * Undefined is 0 and Activity to Morphology are 1 to 4; First and Last alias the bounds.
 */
using System;

namespace Melbelor.ZAF.Base.Service
{
	[Serializable]
	public enum MeasurementType
	{
		Undefined,
		Activity,

		First = Activity,
		Cardiology,
		Flow,
		Morphology,
		Last = Morphology
	}
}
