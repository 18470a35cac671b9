/*
 * Holds serializable chart display settings: the chosen chart kind, title font options, and
 * separate size and proportion values for the bar chart and for the five-number-summary chart.
 * Every property is a plain get and set over its own field with no range checks, so a negative
 * size or a percentage above 100 is stored exactly as given.
 */
using System;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public class NZCBaseSChartSettings1
	{
		#region Private fields

		private ChartType m_eChartType;
		private int m_iTitleFontSize;
		private bool m_bTitleUsesBoldFont;

		/// <summary>
		/// Bar chart group: size in pixels-like units, bar width and gap as percentages, plus three
		/// display switches.
		/// </summary>
		private int m_iBarChartWidth;
		private int m_iBarChartHeight;
		private int m_iBarChartBarWidthPercentage;
		private int m_iBarChartBarGapPercentage;
		private bool m_bBarChartUseOrigin;
		private bool m_bBarChartShowDataLabels;
		private bool m_bBarChartShowStandardError;

		/// <summary>
		/// Five-number-summary group, kept apart from the bar chart values so each chart kind has
		/// its own size.
		/// </summary>
		private int m_iFiveNumberSummaryChartWidth;
		private int m_iFiveNumberSummaryChartHeight;
		private int m_iFiveNumberSummaryBoxWidthPercentage;
		private int m_iFiveNumberSummaryWhiskerWidthPercentage;

		#endregion

		#region Public interface

		/// <summary>
		/// Example of the defaults: both chart kinds start at 450 by 300, bars and boxes at 70
		/// percent, the bar gap at 0 and whiskers at 50 percent, with an 11-point bold title.
		/// </summary>
		public NZCBaseSChartSettings1()
		{
			// Starts from BarChart rather than ChartType.Undefined, so a new settings object
			// already names a concrete chart kind.
			m_eChartType = ChartType.BarChart;

			m_iTitleFontSize = 11;
			m_bTitleUsesBoldFont = true;

			m_iBarChartWidth = 450;
			m_iBarChartHeight = 300;
			m_iBarChartBarWidthPercentage = 70;
			m_iBarChartBarGapPercentage = 0;
			m_bBarChartUseOrigin = false;
			m_bBarChartShowDataLabels = false;
			m_bBarChartShowStandardError = true;

			m_iFiveNumberSummaryChartWidth = 450;
			m_iFiveNumberSummaryChartHeight = 300;
			m_iFiveNumberSummaryBoxWidthPercentage = 70;
			m_iFiveNumberSummaryWhiskerWidthPercentage = 50;
		}

		/// <summary>
		/// Switching the chart kind leaves the other kind's fields untouched, so each kind keeps
		/// its own width, height and percentages across switches.
		/// </summary>
		public ChartType ChartType
		{
			get
			{
				return m_eChartType;
			}
			set
			{
				m_eChartType = value;
			}
		}

		public int TitleFontSize
		{
			get
			{
				return m_iTitleFontSize;
			}
			set
			{
				m_iTitleFontSize = value;
			}
		}

		public bool TitleUsesBoldFont
		{
			get
			{
				return m_bTitleUsesBoldFont;
			}
			set
			{
				m_bTitleUsesBoldFont = value;
			}
		}

		public int BarChartWidth
		{
			get
			{
				return m_iBarChartWidth;
			}
			set
			{
				m_iBarChartWidth = value;
			}
		}

		public int BarChartHeight
		{
			get
			{
				return m_iBarChartHeight;
			}
			set
			{
				m_iBarChartHeight = value;
			}
		}

		public int BarChartBarWidthPercentage
		{
			get
			{
				return m_iBarChartBarWidthPercentage;
			}
			set
			{
				m_iBarChartBarWidthPercentage = value;
			}
		}

		public int BarChartBarGapPercentage
		{
			get
			{
				return m_iBarChartBarGapPercentage;
			}
			set
			{
				m_iBarChartBarGapPercentage = value;
			}
		}

		public bool BarChartUseOrigin
		{
			get
			{
				return m_bBarChartUseOrigin;
			}
			set
			{
				m_bBarChartUseOrigin = value;
			}
		}

		public bool BarChartShowDataLabels
		{
			get
			{
				return m_bBarChartShowDataLabels;
			}
			set
			{
				m_bBarChartShowDataLabels = value;
			}
		}

		public bool BarChartShowStandardError
		{
			get
			{
				return m_bBarChartShowStandardError;
			}
			set
			{
				m_bBarChartShowStandardError = value;
			}
		}

		public int FiveNumberSummaryChartWidth
		{
			get
			{
				return m_iFiveNumberSummaryChartWidth;
			}
			set
			{
				m_iFiveNumberSummaryChartWidth = value;
			}
		}

		public int FiveNumberSummaryChartHeight
		{
			get
			{
				return m_iFiveNumberSummaryChartHeight;
			}
			set
			{
				m_iFiveNumberSummaryChartHeight = value;
			}
		}

		public int FiveNumberSummaryBoxWidthPercentage
		{
			get
			{
				return m_iFiveNumberSummaryBoxWidthPercentage;
			}
			set
			{
				m_iFiveNumberSummaryBoxWidthPercentage = value;
			}
		}

		public int FiveNumberSummaryWhiskerWidthPercentage
		{
			get
			{
				return m_iFiveNumberSummaryWhiskerWidthPercentage;
			}
			set
			{
				m_iFiveNumberSummaryWhiskerWidthPercentage = value;
			}
		}

		#endregion
	}
}
