/*
 * Concrete trial, subject and measurement classes that the tests build on. A trial creates
 * subjects named by the base trial, and a subject creates measurements with IDs drawn from its
 * trial; each new object is added to its owner's list and returned.
 */
namespace Melbelor.ZAF.Base.Service.Tests {
    using System;
    using Melbelor.ZAF.Base.Service.DataClasses_1;

    // The concrete classes an analysis module would write: they only add subjects and measurements.

    [Serializable]
    public class CallerTrial : NZCBaseSVideoTrialBase1 {
        public CallerSubject AddSubject() {
            CallerSubject subject = new CallerSubject(this);
            subject.Name = GenerateNextSubjectName();
            m_lstSubjects.Add(subject);
            return subject;
        }
    }

    [Serializable]
    public class CallerSubject : NZCBaseSSubjectBase1 {
        public CallerSubject(NZCBaseSTrialBase1 trial) : base(trial) {
        }

        public CallerMeasurement AddMeasurement(string strName) {
            // The ID comes from the trial, not the subject, so IDs run on across all subjects of
            // one trial.
            CallerMeasurement measurement = new CallerMeasurement(m_trial.GenerateNextMeasurementID(), this);
            measurement.Name = strName;
            m_lstMeasurements.Add(measurement);
            return measurement;
        }
    }

    [Serializable]
    public class CallerMeasurement : NZCBaseSActivityMeasurementBase1 {
        public CallerMeasurement(long lID, NZCBaseSSubjectBase1 subject) : base(lID, subject) {
        }
    }
}
