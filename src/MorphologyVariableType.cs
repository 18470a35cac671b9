/*
 * Serializable kinds of morphology variable, with Undefined as the zero default value.
 */
using System;

namespace Melbelor.ZAF.Base.Service
{
	[Serializable]
	public enum MorphologyVariableType
	{
		Undefined,
		Area,
		Length,
		Classifier,
		Number
	}
}
