/*
 * Extends the video measurement with a list of activity values, which lives in a matching data
 * object held in the inherited data slot. Resetting to not acquired empties that list before the
 * base reset changes the status.
 */
using System;
using System.Collections.Generic;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public abstract class NZCBaseSActivityMeasurementBase1 : NZCBaseSVideoMeasurementBase1
	{
		public NZCBaseSActivityMeasurementBase1(long lID, NZCBaseSSubjectBase1 subject)
			: base(lID, subject)
		{
		}

		public List<double> ActivityValues
		{
			get
			{
				return this.Data.ActivityValues;
			}
		}

		/// <summary>
		/// Casts the inherited slot, so SetData must have been given an
		/// NZCBaseSActivityMeasurementBaseData1; before SetData this is null and ActivityValues
		/// throws.
		/// </summary>
		private NZCBaseSActivityMeasurementBaseData1 Data
		{
			get
			{
				return (NZCBaseSActivityMeasurementBaseData1)m_data;
			}
		}

		public override void ResetStateToNotAcquired()
		{
			this.Data.ActivityValues.Clear();
			base.ResetStateToNotAcquired();
		}
	}

	[Serializable]
	public class NZCBaseSActivityMeasurementBaseData1 : NZCBaseSMeasurementBaseData1
	{
		private List<double> m_lstActivityValues;

		public NZCBaseSActivityMeasurementBaseData1()
		{
			m_lstActivityValues = new List<double>();
		}

		public List<double> ActivityValues
		{
			get
			{
				return m_lstActivityValues;
			}
		}
	}
}
