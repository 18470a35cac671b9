using System;
using System.Collections.Generic;

namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Collects values one at a time and derives descriptive statistics from them. Every statistic
	/// returns NaN when there are too few values to compute it.
	/// </summary>
	public class NZCBaseSSimpleStatistics
	{
		/// <summary>
		/// Count, sum and sum of squares are kept running so that mean, variance, SD and SEM never
		/// need the list.
		/// </summary>
		private uint m_uiN;
		private double m_dSum;
		private double m_dSumSquared;
		/// <summary>
		/// The raw values are kept only for the order statistics (min, max and quartiles), which
		/// need a sorted list.
		/// </summary>
		private List<double> m_lstValues = new List<double>();

		private bool m_bListIsSorted;
		/// <summary>
		/// This is only set by SortList, so it is valid only after SortList has run.
		/// </summary>
		private bool m_bListHasEvenNumberOfValues;

		public NZCBaseSSimpleStatistics()
		{
			this.Initialize();
		}

		public uint NumberOfValues
		{
			get
			{
				return m_uiN;
			}
		}

		public double Mean
		{
			get
			{
				return this.CalculateMean();
			}
		}

		public double Var
		{
			get
			{
				return this.CalculateVar();
			}
		}

		public double SD
		{
			get
			{
				return this.CalculateSD();
			}
		}

		public double SEM
		{
			get
			{
				return this.CalculateSEM();
			}
		}

		public double Min
		{
			get
			{
				return this.CalculateMin();
			}
		}

		public double Max
		{
			get
			{
				return this.CalculateMax();
			}
		}

		public double Q1
		{
			get
			{
				return this.CalculateQ1();
			}
		}

		public double Q2
		{
			get
			{
				return this.CalculateQ2();
			}
		}

		public double Q3
		{
			get
			{
				return this.CalculateQ3();
			}
		}

		public void Initialize()
		{
			m_uiN = 0;
			m_dSum = 0d;
			m_dSumSquared = 0d;
			m_lstValues.Clear();
			m_bListIsSorted = false;
		}

		/// <summary>
		/// NaN values are ignored entirely, so they count toward neither N nor any statistic.
		/// </summary>
		public void Add(double dValue)
		{
			if (!double.IsNaN(dValue))
			{
				m_uiN++;
				m_dSum = m_dSum + dValue;
				m_dSumSquared = m_dSumSquared + (dValue * dValue);
				m_lstValues.Add(dValue);
				m_bListIsSorted = false;
			}
		}

		/// <summary>
		/// Adds the same value iCount times. A zero or negative count adds nothing.
		/// </summary>
		public void Add(double dValue, int iCount)
		{
			if (!double.IsNaN(dValue))
			{
				for (int iCounter = 0; iCounter < iCount; iCounter++)
				{
					this.Add(dValue);
				}
			}
		}

		public void Remove(double dValue)
		{
			if (m_lstValues.Remove(dValue))
			{
				m_uiN--;
				m_dSum = m_dSum - dValue;
				m_dSumSquared = m_dSumSquared - (dValue * dValue);
				m_bListIsSorted = false;
			}
		}

		private double CalculateMean()
		{
			double dResult = double.NaN;

			if (m_uiN > 0)
			{
				dResult = m_dSum / m_uiN;
			}

			return dResult;
		}

		private double CalculateVar()
		{
			double dResult = double.NaN;

			if (m_uiN > 1)
			{
				// This is the sample variance with an n - 1 divisor, taken from the running sums.
				// For example, for the values 2 and 4: sum 6, sum of squares 20, (20 - 36 / 2) / 1
				// = 2.
				dResult = ((m_dSumSquared - ((m_dSum * m_dSum) / m_uiN)) / (m_uiN - 1));
			}

			return dResult;
		}

		private double CalculateSD()
		{
			double dResult = double.NaN;

			if (m_uiN > 1)
			{
				dResult = Math.Sqrt(this.CalculateVar());
			}

			return dResult;
		}

		private double CalculateSEM()
		{
			double dResult = double.NaN;

			if (m_uiN > 1)
			{
				// This is the standard error of the mean, SD / sqrt(n). For example, an SD of 2
				// with n = 4 gives 1.
				dResult = this.CalculateSD() / Math.Sqrt(Convert.ToDouble(m_uiN));
			}

			return dResult;
		}

		private double CalculateMin()
		{
			double dResult = double.NaN;

			if (m_lstValues.Count > 0)
			{
				this.SortList();
				dResult = m_lstValues[0];
			}

			return dResult;
		}

		private double CalculateMax()
		{
			double dResult = double.NaN;

			if (m_lstValues.Count > 0)
			{
				this.SortList();
				dResult = m_lstValues[m_lstValues.Count - 1];
			}

			return dResult;
		}

		private double CalculateQ1()
		{
			double dResult = double.NaN;

			if (m_lstValues.Count > 2)
			{
				// Sorting also refreshes the even/odd flag that the branch below reads.
				this.SortList();

				if (m_bListHasEvenNumberOfValues)
				{
					// If the list consists of an even number of values, the lower half can be calculated exactly.
					dResult = this.CalculateMedianOfList(m_lstValues.GetRange(0, (m_lstValues.Count / 2)));
				}
				else
				{
					// If the list consists of an odd number of values, the center value must be left out to determine the lower half.
					dResult = this.CalculateMedianOfList(m_lstValues.GetRange(0, Convert.ToInt32(Math.Truncate(m_lstValues.Count / 2d))));
				}
			}

			return dResult;
		}

		private double CalculateQ2()
		{
			double dResult = double.NaN;

			if (m_lstValues.Count > 2)
			{
				this.SortList();
				dResult = this.CalculateMedianOfList(m_lstValues);
			}

			return dResult;
		}

		private double CalculateQ3()
		{
			double dResult = double.NaN;

			if (m_lstValues.Count > 2)
			{
				this.SortList();

				if (m_bListHasEvenNumberOfValues)
				{
					// If the list consists of an even number of values, the upper half can be calculated exactly.
					dResult = this.CalculateMedianOfList(m_lstValues.GetRange((m_lstValues.Count / 2), (m_lstValues.Count / 2)));
				}
				else
				{
					// If the list consists of an odd number of values, the center value must be left out to determine the upper half.
					dResult = this.CalculateMedianOfList(m_lstValues.GetRange(Convert.ToInt32(Math.Truncate(m_lstValues.Count / 2d)) + 1, Convert.ToInt32(Math.Truncate(m_lstValues.Count / 2d))));
				}
			}

			return dResult;
		}

		/// <summary>
		/// The sort is cached until the next Add or Remove clears the flag, so repeated quartile
		/// reads sort only once.
		/// </summary>
		private void SortList()
		{
			if (!m_bListIsSorted)
			{
				m_lstValues.Sort();
				m_bListIsSorted = true;
				m_bListHasEvenNumberOfValues = ((m_lstValues.Count % 2d) == 0);
			}
		}

		/// <summary>
		/// The list must already be sorted. An even count averages the two middle values, for
		/// example {1, 2, 3, 4} gives 2.5. An odd count takes the middle value, for example {1, 5,
		/// 9} gives 5.
		/// </summary>
		private double CalculateMedianOfList(List<double> lstSortedValues)
		{
			double dResult = double.NaN;

			if (lstSortedValues.Count > 0)
			{
				if ((lstSortedValues.Count % 2d) == 0)
				{
					int iHigh = Convert.ToInt32(Math.Truncate(lstSortedValues.Count / 2d)) - 1;
					int iLow = iHigh + 1;
					dResult = (lstSortedValues[iHigh] + lstSortedValues[iLow]) / 2;
				}
				else
				{
					dResult = lstSortedValues[Convert.ToInt32(Math.Truncate(lstSortedValues.Count / 2d))];
				}
			}

			return dResult;
		}
	}
}
