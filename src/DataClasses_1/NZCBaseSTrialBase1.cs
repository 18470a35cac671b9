/*
 * Abstract trial that owns a list of subjects, hands out measurement IDs from a serialized
 * counter, and works out one acquisition status across every subject's measurements. The event
 * mediator, dirty flag and media-present flag are not serialized, so after loading they are null
 * and false until set again. Subjects and measurements reach the mediator and dirty flag through
 * this trial.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public abstract class NZCBaseSTrialBase1
	{
		private long m_lID;
		private string m_strName;
		private string m_strDescription;
		protected List<NZCBaseSSubjectBase1> m_lstSubjects;
		/// <summary>
		/// Serialized with the trial, so IDs keep counting from where they stopped after a reload.
		/// </summary>
		private long m_lNextMeasurementID;

		[NonSerialized]
		private NZCBaseSEventMediator m_eventMediator;

		[NonSerialized]
		private bool m_bIsDirty;

		[NonSerialized]
		private bool m_bMediaFilePresent;

		public NZCBaseSTrialBase1()
		{
			m_lstSubjects = new List<NZCBaseSSubjectBase1>();
			m_lNextMeasurementID = 1;
		}

		public long ID
		{
			get
			{
				return m_lID;
			}
			set
			{
				m_lID = value;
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
				// Name and Description mark the trial dirty themselves; ID, EventMediator,
				// MediaFilePresent and the video properties do not.
				m_bIsDirty = true;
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
				m_bIsDirty = true;
			}
		}

		public System.Collections.ObjectModel.ReadOnlyCollection<NZCBaseSSubjectBase1> Subjects
		{
			get
			{
				return this.m_lstSubjects.AsReadOnly();
			}
		}

		public AcquisitionStatus AcquisitionStatus
		{
			get
			{
				return this.GetAcquisitionStatus();
			}
		}

		public NZCBaseSEventMediator EventMediator
		{
			get
			{
				return m_eventMediator;
			}
			set
			{
				m_eventMediator = value;
			}
		}
		
		public bool IsDirty
		{
			get
			{
				return m_bIsDirty;
			}
			set
			{
				m_bIsDirty = value;
			}
		}

		public bool MediaFilePresent
		{
			get
			{
				return m_bMediaFilePresent;
			}
			set
			{
				m_bMediaFilePresent = value;
			}
		}

		public long GenerateNextMeasurementID()
		{
			// Post-increment returns the current value and then advances it: a new trial yields 1,
			// then 2, and so on, and no ID is handed out twice.
			long result = m_lNextMeasurementID++;
			return result;
		}

		/// <summary>
		/// Summarises one variable over all subjects. One distinct value is returned alone, several
		/// are joined as value (count) separated by semicolons, and no non-empty values give an
		/// empty string. Example: values A, A and B give "A (2); B (1)", in the dictionary's
		/// enumeration order.
		/// </summary>
		public string GetIVValuesString(long lID)
		{
			string strResult = string.Empty;

			Dictionary<string, int> mapValueToCount = new Dictionary<string, int>();
			foreach (NZCBaseSSubjectBase1 subject in m_lstSubjects)
			{
				string strValue = subject.GetVariableValue(lID);
				// Null or empty values are neither listed nor counted.
				if (!string.IsNullOrEmpty(strValue))
				{
					if (!mapValueToCount.ContainsKey(strValue))
					{
						mapValueToCount.Add(strValue, 1);
					}
					else
					{
						mapValueToCount[strValue] += 1;
					}
				}
			}

			if (mapValueToCount.Count == 1)
			{
				foreach (KeyValuePair<string, int> kvp in mapValueToCount)
				{
					strResult = kvp.Key;
					break;
				}
			}
			else if (mapValueToCount.Count > 1)
			{
				StringBuilder sbMultipleValues = new StringBuilder();
				foreach (KeyValuePair<string, int> kvp in mapValueToCount)
				{
					if (sbMultipleValues.Length > 0)
					{
						sbMultipleValues.Append("; ");
					}
					sbMultipleValues.Append(kvp.Key);
					sbMultipleValues.Append(" (");
					sbMultipleValues.Append(kvp.Value.ToString());
					sbMultipleValues.Append(")");
				}
				strResult = sbMultipleValues.ToString();
			}

			return strResult;
		}

		/// <summary>
		/// A missing-frames error wins only while nothing is acquired; otherwise it counts as not
		/// acquired. Example: one VideoErrorMissingFrames and one Acquired give PartiallyAcquired.
		/// Subjects without measurements add nothing, so if no subject has any the result is
		/// NoMeasurementsDefined.
		/// </summary>
		protected virtual AcquisitionStatus GetAcquisitionStatus()
		{
			AcquisitionStatus result = AcquisitionStatus.Undefined;

			if (m_lstSubjects.Count == 0)
			{
				result = AcquisitionStatus.NoSubjectsDefined;
			}
			else
			{
				bool bAtLeastOneMeasurementDefined = false;
				bool bAtLeastOneMeasurementAcquired = false;
				bool bAllMeasurementsAcquired = true;
				bool bVideoErrorMissingFrames = false;

				foreach (NZCBaseSSubjectBase1 subject in m_lstSubjects)
				{
					foreach (NZCBaseSMeasurementBase1 measurement in subject.Measurements)
					{
						bAtLeastOneMeasurementDefined = true;

						if (measurement.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired)
						{
							bAtLeastOneMeasurementAcquired = true;
						}
						else
						{
							bAllMeasurementsAcquired = false;
						}

						if (measurement.AcquisitionStatus == MeasurementAcquisitionStatus.VideoErrorMissingFrames)
						{
							bVideoErrorMissingFrames = true;
						}
					}
				}

				bool bResultFound = false;

				if (bVideoErrorMissingFrames && (!bAtLeastOneMeasurementAcquired))
				{
					// No measurement has been acquired and at least one has a video error.
					result = AcquisitionStatus.VideoErrorMissingFrames;
					bResultFound = true;
				}

				if (!bResultFound)
				{
					if (!bAtLeastOneMeasurementDefined)
					{
						result = AcquisitionStatus.NoMeasurementsDefined;
					}
					else if (!bAtLeastOneMeasurementAcquired)
					{
						result = AcquisitionStatus.NotAcquired;
					}
					else if (!bAllMeasurementsAcquired)
					{
						result = AcquisitionStatus.PartiallyAcquired;
					}
					else
					{
						result = AcquisitionStatus.Acquired;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Tries SubjectNamePrefix followed by a counter padded to at least two digits (01, 02, up
		/// to 999) and returns the first name no subject already has, compared case-sensitively; if
		/// all 999 are taken it returns NZCTxtStrings.Subject.
		/// </summary>
		protected string GenerateNextSubjectName()
		{
			for (int iCounter = 1; iCounter < 1000; iCounter++)
			{
				string strName = NZCTxtStrings.SubjectNamePrefix + iCounter.ToString("00");
				bool bFound = false;

				foreach (NZCBaseSSubjectBase1 subject in m_lstSubjects)
				{
					if (String.Equals(subject.Name, strName))
					{
						bFound = true;
						break;
					}
				}

				if (!bFound)
				{
					return strName;
				}
			}

			return NZCTxtStrings.Subject;
		}
	}
}
