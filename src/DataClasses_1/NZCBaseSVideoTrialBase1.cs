/*
 * Extends the trial with properties of its video file: path, frame rate, length in frames, and
 * width and height. All are plain stored values, and setting them does not mark the trial dirty.
 */
using System;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public abstract class NZCBaseSVideoTrialBase1 : NZCBaseSTrialBase1
	{
		private string m_strVideoFilePath;
		private double m_dVideoFrameRate;
		private long m_lVideoDurationInFrames;
		private int m_iVideoWidth;
		private int m_iVideoHeight;

		public NZCBaseSVideoTrialBase1()
		{
			// The frame rate starts as NaN rather than zero, so frame timings on measurements are
			// unusable until it is set; the other fields start at zero or null.
			m_dVideoFrameRate = double.NaN;
		}

		public string VideoFilePath
		{
			get
			{
				return m_strVideoFilePath;
			}
			set
			{
				m_strVideoFilePath = value;
			}
		}

		public double VideoFrameRate
		{
			get
			{
				return m_dVideoFrameRate;
			}
			set
			{
				m_dVideoFrameRate = value;
			}
		}

		public long VideoDurationInFrames
		{
			get
			{
				return m_lVideoDurationInFrames;
			}
			set
			{
				m_lVideoDurationInFrames = value;
			}
		}

		public int VideoWidth
		{
			get
			{
				return m_iVideoWidth;
			}
			set
			{
				m_iVideoWidth = value;
			}
		}

		public int VideoHeight
		{
			get
			{
				return m_iVideoHeight;
			}
			set
			{
				m_iVideoHeight = value;
			}
		}
	}
}
