/*
 * Checks the trial, subject and measurement base classes through the concrete test classes. The
 * tests cover variable values per subject, the summary of one variable across subjects, and
 * acquisition status rolled up from measurements to subjects and trial. They also cover ID and
 * name numbering, frame-range resets and timing, measurement data, and binary serialization of
 * trials and settings. AttachMediator records every event with the Data of its hint, so tests can
 * check which changes are sent and which object they carry.
 */
namespace Melbelor.ZAF.Base.Service.Tests {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using Melbelor.ZAF.Base.Service.DataClasses_1;
    using Melbelor.ZAF.Text;
    using Xunit;

    public class TrialTests {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts with its own empty trial
        /// and event list.
        /// </summary>
        private readonly CallerTrial m_trial = new CallerTrial();
        private readonly List<KeyValuePair<ApplicationEvent, object>> m_lstEvents = new List<KeyValuePair<ApplicationEvent, object>>();

        private void AttachMediator() {
            m_trial.EventMediator = new NZCBaseSEventMediator();
            // The hint's Data is read by reflection, so any generic hint type can be recorded
            // without knowing its type argument.
            m_trial.EventMediator.SignOn((e, hint) => m_lstEvents.Add(new KeyValuePair<ApplicationEvent, object>(e, hint.GetType().GetProperty("Data").GetValue(hint))));
        }

        /// <summary>
        /// Serializes and reads back a whole object graph; the stream must be rewound before
        /// reading.
        /// </summary>
        private static T RoundTrip<T>(T graph) {
            using (MemoryStream stream = new MemoryStream()) {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, graph);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void SubjectVariableValues_AreSetReadAndDeletedWithAnEvent() {
            AttachMediator();
            CallerSubject subject = m_trial.AddSubject();

            // Setting a value marks the trial dirty and sends a subject-changed event whose hint
            // carries the subject.
            subject.SetVariableValue(7, "wt");

            Assert.True(subject.HasVariableValue(7));
            Assert.Equal("wt", subject.GetVariableValue(7));
            Assert.True(m_trial.IsDirty);
            Assert.Equal(new KeyValuePair<ApplicationEvent, object>(ApplicationEvent.ModuleActionSubjectChanged, subject), m_lstEvents[0]);

            subject.DeleteVariableValue(7);
            Assert.False(subject.HasVariableValue(7));
            // Deleting the value sends a second event.
            Assert.Equal(2, m_lstEvents.Count);
        }

        [Fact]
        public void VariableValues_MarkTheTrialDirtyAndSendOnlyWhenSomethingChanged() {
            CallerSubject subject = m_trial.AddSubject();
            // With no mediator attached, values are still set and the trial is still marked dirty;
            // an unset index reads as ValueUndefined.
            subject.SetVariableValue(7, "wt");
            subject.SetVariableValue(7, "mut");
            Assert.Equal("mut", subject.GetVariableValue(7));
            Assert.Equal(NZCTxtStrings.ValueUndefined, subject.GetVariableValue(8));
            Assert.True(m_trial.IsDirty);

            AttachMediator();
            m_trial.IsDirty = false;
            // Deleting an index that holds no value still marks the trial dirty but sends no
            // event.
            subject.DeleteVariableValue(8);
            Assert.True(m_trial.IsDirty);
            Assert.Empty(m_lstEvents);

            subject.DeleteVariableValue(7);
            Assert.Equal(NZCTxtStrings.ValueUndefined, subject.GetVariableValue(7));
            Assert.Single(m_lstEvents);
        }

        [Fact]
        public void GetIVValuesString_SummarisesTheSubjectsValues() {
            // With no subjects, or with subjects holding no value, the summary is empty.
            Assert.Equal(String.Empty, m_trial.GetIVValuesString(7));
            for (int i = 0; i < 5; i++) {
                m_trial.AddSubject();
            }
            Assert.Equal(String.Empty, m_trial.GetIVValuesString(7));

            m_trial.Subjects[0].SetVariableValue(7, "wt");
            // A single distinct value is shown bare.
            Assert.Equal("wt", m_trial.GetIVValuesString(7));

            m_trial.Subjects[1].SetVariableValue(7, "mut");
            m_trial.Subjects[2].SetVariableValue(7, "wt");
            m_trial.Subjects[3].SetVariableValue(7, "mut");
            m_trial.Subjects[4].SetVariableValue(7, "wt");
            // With several distinct values, each gets its count in brackets and they are joined by
            // a semicolon: three wt and two mut.
            Assert.Equal("wt (3); mut (2)", m_trial.GetIVValuesString(7));
        }

        [Fact]
        public void MeasurementStatus_MarksTheTrialDirtyAndSendsTheMeasurement() {
            AttachMediator();
            CallerMeasurement measurement = m_trial.AddSubject().AddMeasurement("Head");

            // Setting a measurement's status marks the trial dirty and sends a measurement-changed
            // event carrying the measurement; with a single measurement, subject and trial take
            // over its status.
            measurement.AcquisitionStatus = MeasurementAcquisitionStatus.Acquired;

            Assert.True(m_trial.IsDirty);
            Assert.Equal(new KeyValuePair<ApplicationEvent, object>(ApplicationEvent.ModuleActionMeasurementChanged, measurement), m_lstEvents[0]);
            Assert.Equal(AcquisitionStatus.Acquired, measurement.Subject.AcquisitionStatus);
            Assert.Equal(AcquisitionStatus.Acquired, m_trial.AcquisitionStatus);
        }

        [Fact]
        public void AcquisitionStatus_FollowsTheMeasurements() {
            AttachMediator();
            // With no subjects, and then with one subject without measurements, the trial and
            // subject report those states.
            Assert.Equal(AcquisitionStatus.NoSubjectsDefined, m_trial.AcquisitionStatus);
            CallerSubject first = m_trial.AddSubject();
            Assert.Equal(AcquisitionStatus.NoMeasurementsDefined, first.AcquisitionStatus);
            Assert.Equal(AcquisitionStatus.NoMeasurementsDefined, m_trial.AcquisitionStatus);

            CallerMeasurement head = first.AddMeasurement("Head");
            CallerMeasurement tail = m_trial.AddSubject().AddMeasurement("Tail");
            // An error in calculating parameters still counts as not acquired for the subject and
            // the trial.
            head.AcquisitionStatus = MeasurementAcquisitionStatus.ErrorCalculatingParameters;
            Assert.Equal(AcquisitionStatus.NotAcquired, first.AcquisitionStatus);
            Assert.Equal(AcquisitionStatus.NotAcquired, m_trial.AcquisitionStatus);

            // A missing-frames error on the second subject's measurement becomes the trial's
            // status, over the first subject's not acquired.
            tail.AcquisitionStatus = MeasurementAcquisitionStatus.VideoErrorMissingFrames;
            Assert.Equal(AcquisitionStatus.VideoErrorMissingFrames, m_trial.AcquisitionStatus);

            // One acquired subject and one with an error make the trial partially acquired.
            head.AcquisitionStatus = MeasurementAcquisitionStatus.Acquired;
            Assert.Equal(AcquisitionStatus.Acquired, first.AcquisitionStatus);
            Assert.Equal(AcquisitionStatus.PartiallyAcquired, m_trial.AcquisitionStatus);

            // A new measurement without a status makes its subject partially acquired.
            first.AddMeasurement("Body");
            Assert.Equal(AcquisitionStatus.PartiallyAcquired, first.AcquisitionStatus);
        }

        [Fact]
        public void Numbering_GivesFreshIDsAndTheFirstFreeSubjectName() {
            CallerSubject first = m_trial.AddSubject();
            CallerSubject second = m_trial.AddSubject();
            // Subjects get the prefix and a two-digit number, and measurement IDs count up from 1
            // across the whole trial.
            Assert.Equal(new[] { "Subject 01", "Subject 02" }, new[] { first.Name, second.Name });
            CallerMeasurement head = first.AddMeasurement("Head");
            Assert.Equal(1, head.ID);
            Assert.Equal(2, second.AddMeasurement("Head").ID);
            Assert.Equal("Subject 01 / Head", head.Label);

            first.Name = "Control";
            // Renaming frees Subject 01, so the next subject takes that first free name and the
            // one after takes Subject 03, since Subject 02 is in use.
            Assert.Equal("Subject 01", m_trial.AddSubject().Name);
            Assert.Equal("Subject 03", m_trial.AddSubject().Name);
            // IDs are not reused: the third measurement gets 3.
            Assert.Equal(3, first.AddMeasurement("Tail").ID);
        }

        [Fact]
        public void VideoMeasurement_ResetsOnAFrameRangeChangeAndTimesItsFrames() {
            AttachMediator();
            m_trial.VideoFrameRate = 30;
            CallerMeasurement measurement = m_trial.AddSubject().AddMeasurement("Head");
            measurement.SetData(new NZCBaseSActivityMeasurementBaseData1());
            measurement.AcquisitionStatus = MeasurementAcquisitionStatus.Acquired;

            // Changing the start frame resets an acquired measurement to not acquired.
            measurement.StartFrame = 10;
            Assert.Equal(MeasurementAcquisitionStatus.NotAcquired, measurement.AcquisitionStatus);
            measurement.AcquisitionStatus = MeasurementAcquisitionStatus.Acquired;
            m_trial.IsDirty = false;
            // So does changing the stop frame, which also marks the trial dirty again.
            measurement.StopFrame = 19;
            Assert.Equal(MeasurementAcquisitionStatus.NotAcquired, measurement.AcquisitionStatus);
            Assert.True(m_trial.IsDirty);

            // Frames 10 through 19 inclusive are 10 frames; the frame rate comes from the trial,
            // and 1000 / 30 = 33.3 becomes 33 ms.
            Assert.Equal(10, measurement.DurationInFrames);
            Assert.Equal(30, measurement.FrameRate);
            Assert.Equal(33, measurement.FrameDurationInMilliseconds);
        }

        [Fact]
        public void MeasurementData_HoldsTheThumbnailAndActivityValuesUntilReset() {
            AttachMediator();
            CallerMeasurement measurement = m_trial.AddSubject().AddMeasurement("Head");
            // No data object is set yet.
            Assert.False(measurement.IsDataLoaded);

            measurement.SetData(new NZCBaseSActivityMeasurementBaseData1());
            Bitmap thumbnail = new Bitmap(4, 4);
            measurement.Thumbnail = thumbnail;
            measurement.ActivityValues.AddRange(new[] { 0.5, 0.25 });
            measurement.AcquisitionStatus = MeasurementAcquisitionStatus.Acquired;

            Assert.True(measurement.IsDataLoaded);
            Assert.Same(thumbnail, measurement.Thumbnail);
            Assert.Equal(new[] { 0.5, 0.25 }, measurement.ActivityValues);

            // Resetting clears the activity values and the status.
            measurement.ResetStateToNotAcquired();
            Assert.Empty(measurement.ActivityValues);
            Assert.Equal(MeasurementAcquisitionStatus.NotAcquired, measurement.AcquisitionStatus);
        }

        [Fact]
        public void Saving_KeepsTheTrialButNotTheMediatorFlagsOrData() {
            AttachMediator();
            m_trial.Name = "Trial 1";
            m_trial.VideoFrameRate = 25;
            m_trial.MediaFilePresent = true;
            CallerSubject subject = m_trial.AddSubject();
            subject.SetVariableValue(7, "wt");
            CallerMeasurement measurement = subject.AddMeasurement("Head");
            measurement.ShapeType = ShapeType.ClosedPolyline;
            measurement.ShapePoints.AddRange(new[] { new Point(10, 10), new Point(50, 10), new Point(50, 50) });
            measurement.ShapeBounds = new Rectangle(10, 10, 40, 40);
            measurement.SetData(new NZCBaseSActivityMeasurementBaseData1());
            measurement.AcquisitionStatus = MeasurementAcquisitionStatus.Acquired;

            // The whole graph, subjects and measurements included, goes through one round trip.
            CallerTrial restored = RoundTrip(m_trial);

            Assert.Equal("Trial 1", restored.Name);
            Assert.Equal(25, restored.VideoFrameRate);
            NZCBaseSSubjectBase1 restoredSubject = Assert.Single(restored.Subjects);
            Assert.Equal("Subject 01", restoredSubject.Name);
            // The restored subject points back at the restored trial.
            Assert.Same(restored, restoredSubject.Trial);
            Assert.Equal("wt", restoredSubject.GetVariableValue(7));
            CallerMeasurement restoredMeasurement = (CallerMeasurement)Assert.Single(restoredSubject.Measurements);
            Assert.Equal("Subject 01 / Head", restoredMeasurement.Label);
            Assert.Equal(ShapeType.ClosedPolyline, restoredMeasurement.ShapeType);
            Assert.Equal(measurement.ShapePoints, restoredMeasurement.ShapePoints);
            Assert.Equal(measurement.ShapeBounds, restoredMeasurement.ShapeBounds);
            Assert.Equal(MeasurementAcquisitionStatus.Acquired, restoredMeasurement.AcquisitionStatus);
            // The mediator, the dirty flag, the media file flag and the measurement data are not
            // restored.
            Assert.Null(restored.EventMediator);
            Assert.False(restored.IsDirty);
            Assert.False(restored.MediaFilePresent);
            Assert.False(restoredMeasurement.IsDataLoaded);
            // The ID counter is restored: one measurement was made, so the next ID is 2.
            Assert.Equal(2, restored.GenerateNextMeasurementID());

            NZCBaseSChartSettings1 chartSettings = new NZCBaseSChartSettings1();
            NZCBaseSMeasurementSettingsBase1 measurementSettings = new NZCBaseSMeasurementSettingsBase1();
            measurementSettings.ShapeColor = Color.Red;
            measurementSettings.DrawTemplateShapes = false;
            // Moves every chart setting off its default: ints go up by one, bools flip, and any
            // other property is set to FiveNumberSummary, so the settings must hold only int, bool
            // and chart type properties.
            foreach (PropertyInfo property in typeof(NZCBaseSChartSettings1).GetProperties()) {
                object value = property.GetValue(chartSettings);
                property.SetValue(chartSettings, value is int ? (object)((int)value + 1) : value is bool ? (object)!(bool)value : ChartType.FiveNumberSummary);
            }
            NZCBaseSChartSettings1 restoredChartSettings = RoundTrip(chartSettings);
            foreach (PropertyInfo property in typeof(NZCBaseSChartSettings1).GetProperties()) {
                Assert.Equal(property.GetValue(chartSettings), property.GetValue(restoredChartSettings));
                // Each restored value must also differ from a fresh default, so a property that
                // came back at its default would fail here.
                Assert.NotEqual(property.GetValue(new NZCBaseSChartSettings1()), property.GetValue(restoredChartSettings));
            }
            NZCBaseSMeasurementSettingsBase1 restoredMeasurementSettings = RoundTrip(measurementSettings);
            Assert.Equal(Color.Red, restoredMeasurementSettings.ShapeColor);
            Assert.False(restoredMeasurementSettings.DrawTemplateShapes);
        }
    }
}
