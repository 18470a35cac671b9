/*
 * Serializable chart kinds; NZCBaseSChartSettings1 starts from BarChart, not Undefined.
 */
using System;

namespace Melbelor.ZAF.Base.Service
{
	[Serializable]
	public enum ChartType
	{
		Undefined,
		BarChart,
		FiveNumberSummary
	}
}
