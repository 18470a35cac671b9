/*
 * Adds an inclusive start and stop frame range to a shape measurement and derives timing from the
 * frame rate of the owning video trial.
 */
using System;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public abstract class NZCBaseSVideoMeasurementBase1 : NZCBaseSShapeMeasurementBase1
	{
		private long m_lStartFrame;
		private long m_lStopFrame;

		public NZCBaseSVideoMeasurementBase1(long lID, NZCBaseSSubjectBase1 subject)
			: base(lID, subject)
		{
		}

		public long StartFrame
		{
			get
			{
				return m_lStartFrame;
			}
			set
			{
				m_lStartFrame = value;
				this.IsTrialDirty = true;
				// Changing either bound clears the acquired state through ResetStateToNotAcquired,
				// which subclasses extend to clear their data.
				this.ResetStateToNotAcquired();
			}
		}

		public long StopFrame
		{
			get
			{
				return m_lStopFrame;
			}
			set
			{
				m_lStopFrame = value;
				this.IsTrialDirty = true;
				this.ResetStateToNotAcquired();
			}
		}

		public long DurationInFrames
		{
			get
			{
				// Both bounds are inclusive: frames 10 to 19 give 10.
				return (this.StopFrame - this.StartFrame + 1);
			}
		}

		public double FrameRate
		{
			get
			{
				return ((NZCBaseSVideoTrialBase1)m_subject.Trial).VideoFrameRate;
			}
		}

		public int FrameDurationInMilliseconds
		{
			get
			{
				// Example: 25 fps gives 40 ms; 30 fps gives 33.33, rounded to 33. A NaN rate makes
				// Convert.ToInt32 throw.
				return Convert.ToInt32(1000 / this.FrameRate);
			}
		}
	}
}
