/*
 * Abstract base for a measurement owned by one subject. It keeps an ID, names and an acquisition
 * status, and reaches the trial's dirty flag and event mediator through its subject. The larger
 * data object is not serialized and is attached later through SetData; until then IsDataLoaded is
 * false.
 */
using System;
using System.Drawing;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public abstract class NZCBaseSMeasurementBase1
	{
		private long m_lID;
		private string m_strName;
		private string m_strDescription;
		protected NZCBaseSSubjectBase1 m_subject;

		protected MeasurementAcquisitionStatus m_eAcquisitionStatus;

		/// <summary>
		/// Excluded from serialization, so after loading this is null and Thumbnail throws until
		/// SetData supplies a data object.
		/// </summary>
		[NonSerialized]
		protected NZCBaseSMeasurementBaseData1 m_data;

		public NZCBaseSMeasurementBase1(long lID, NZCBaseSSubjectBase1 subject)
		{
			m_lID = lID;
			m_subject = subject;
			m_eAcquisitionStatus = MeasurementAcquisitionStatus.NotAcquired;
		}

		public long ID
		{
			get
			{
				return m_lID;
			}
		}

		public string Name
		{
			get
			{
				return m_strName;
			}
			set
			{
				m_strName = value;
			}
		}

		public string Description
		{
			get
			{
				return m_strDescription;
			}
			set
			{
				m_strDescription = value;
			}
		}

		public string Label
		{
			get
			{
				// Example: subject name A and measurement name B give "A / B"; a null name is
				// concatenated as empty text.
				return m_subject.Name + " / " + m_strName;
			}
		}

		public NZCBaseSSubjectBase1 Subject
		{
			get
			{
				return m_subject;
			}
		}

		public MeasurementAcquisitionStatus AcquisitionStatus
		{
			get
			{
				return m_eAcquisitionStatus;
			}
			set
			{
				// Every assignment, even of the same value, marks the trial dirty and sends
				// ModuleActionMeasurementChanged; unlike the subject's setters there is no null
				// check, so the trial's mediator must already be set.
				m_eAcquisitionStatus = value;
				this.IsTrialDirty = true;
				this.EventMediator.Send(ApplicationEvent.ModuleActionMeasurementChanged, new NZCBaseSEventHint<NZCBaseSMeasurementBase1>(this));
			}
		}

		public Bitmap Thumbnail
		{
			get
			{
				return this.Data.Thumbnail;
			}
			set
			{
				this.Data.Thumbnail = value;
			}
		}

		public NZCBaseSEventMediator EventMediator
		{
			get
			{
				return m_subject.EventMediator;
			}
		}

		public bool IsTrialDirty
		{
			get
			{
				return m_subject.Trial.IsDirty;
			}
			set
			{
				m_subject.Trial.IsDirty = value;
			}
		}

		public bool IsDataLoaded
		{
			get
			{
				return (m_data != null);
			}
		}

		private NZCBaseSMeasurementBaseData1 Data
		{
			get
			{
				return m_data;
			}
		}

		public void SetData(NZCBaseSMeasurementBaseData1 data)
		{
			m_data = data;
		}

		public virtual void ResetStateToNotAcquired()
		{
			this.AcquisitionStatus = MeasurementAcquisitionStatus.NotAcquired;
		}
	}
}
