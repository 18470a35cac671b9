/*
 * A subject belongs to one trial, owns a list of measurements and stores string values for
 * variables keyed by a variable ID. Changing those values marks the trial dirty and, when the
 * trial has an event mediator, sends ModuleActionSubjectChanged. Its acquisition status is not
 * stored but worked out on each read from its measurements' statuses.
 */
using System;
using System.Collections.Generic;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public class NZCBaseSSubjectBase1
	{
		private string m_strName;
		private string m_strDescription;
		protected NZCBaseSTrialBase1 m_trial;
		protected List<NZCBaseSMeasurementBase1> m_lstMeasurements;

		/// <summary>
		/// A missing key means this subject has no value for that variable; setting a key again
		/// overwrites the old value.
		/// </summary>
		private Dictionary<long, string> m_mapVariableIDToValue;

		public NZCBaseSSubjectBase1(NZCBaseSTrialBase1 trial)
		{
			m_trial = trial;
			m_lstMeasurements = new List<NZCBaseSMeasurementBase1>();
			m_mapVariableIDToValue = new Dictionary<long, string>();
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

		public System.Collections.ObjectModel.ReadOnlyCollection<NZCBaseSMeasurementBase1> Measurements
		{
			get
			{
				// Wraps the live list, so callers see later changes but cannot add or remove;
				// subclasses fill it through the protected field.
				return this.m_lstMeasurements.AsReadOnly();
			}
		}

		public AcquisitionStatus AcquisitionStatus
		{
			get
			{
				return this.GetAcquisitionStatus();
			}
		}

		public NZCBaseSTrialBase1 Trial
		{
			get
			{
				return m_trial;
			}
		}

		public NZCBaseSEventMediator EventMediator
		{
			get
			{
				return m_trial.EventMediator;
			}
		}

		public bool IsTrialDirty
		{
			get
			{
				return m_trial.IsDirty;
			}
			set
			{
				m_trial.IsDirty = value;
			}
		}

		public bool HasVariableValue(long lVariableID)
		{
			return m_mapVariableIDToValue.ContainsKey(lVariableID);
		}

		public void SetVariableValue(long lVariableID, string strValue)
		{
			m_mapVariableIDToValue[lVariableID] = strValue;
			// The event is skipped while the trial has no mediator, but the dirty flag is still
			// set afterwards.
			if (this.EventMediator != null)
			{
				this.EventMediator.Send(ApplicationEvent.ModuleActionSubjectChanged, new NZCBaseSEventHint<NZCBaseSSubjectBase1>(this));
			}
			this.IsTrialDirty = true;
		}

		public string GetVariableValue(long lVariableID)
		{
			if (m_mapVariableIDToValue.ContainsKey(lVariableID))
			{
				return m_mapVariableIDToValue[lVariableID];
			}
			else
			{
				// Subjects with no value for the ID yield this placeholder instead of null, and
				// GetIVValuesString counts it like any other value unless it is empty.
				return NZCTxtStrings.ValueUndefined;
			}
		}
		
		public void DeleteVariableValue(long lVariableID)
		{
			if (m_mapVariableIDToValue.ContainsKey(lVariableID))
			{
				m_mapVariableIDToValue.Remove(lVariableID);
				if (this.EventMediator != null)
				{
					this.EventMediator.Send(ApplicationEvent.ModuleActionSubjectChanged, new NZCBaseSEventHint<NZCBaseSSubjectBase1>(this));
				}
			}
			// The trial is marked dirty even when the ID was absent; only the event depends on an
			// actual removal.
			this.IsTrialDirty = true;
		}

		/// <summary>
		/// Only MeasurementAcquisitionStatus.Acquired counts as acquired, and every other status,
		/// errors included, counts as not acquired. Example: Acquired plus NotAcquired gives
		/// PartiallyAcquired, two NotAcquired give NotAcquired, and an empty list gives
		/// NoMeasurementsDefined. Every branch assigns a value, so Undefined is never returned.
		/// </summary>
		protected virtual AcquisitionStatus GetAcquisitionStatus()
		{
			AcquisitionStatus result = AcquisitionStatus.Undefined;

			if (m_lstMeasurements.Count == 0)
			{
				result = AcquisitionStatus.NoMeasurementsDefined;
			}
			else
			{
				bool bAtLeastOneMeasurementAcquired = false;
				bool bAllMeasurementsAcquired = true;

				foreach (NZCBaseSMeasurementBase1 measurement in m_lstMeasurements)
				{
					if (measurement.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired)
					{
						bAtLeastOneMeasurementAcquired = true;
					}
					else
					{
						bAllMeasurementsAcquired = false;
					}                    
				}

				if (!bAtLeastOneMeasurementAcquired)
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

			return result;
		}
	}
}
