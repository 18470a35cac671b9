namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// This enumeration contains relevant application events.
	/// </summary>
	public enum ApplicationEvent
	{
		/// <summary>
		/// Undefined.
		/// </summary>
		Undefined,

		#region Actions

		/// <summary>
		/// The user is opening a module from the main panel.
		/// </summary>
		ActionOpenModule,
		/// <summary>
		/// The user clicked on a button to open the setup tab of the Jump Window.
		/// </summary>
		ActionOpenJumpWindowSetupTab,
		/// <summary>
		/// The user clicked on a button to open the acquisition tab of the Jump Window.
		/// </summary>
		ActionOpenJumpWindowAcquistionTab,
		/// <summary>
		/// The user clicked on a button to open the analysis tab of the Jump Window.
		/// </summary>
		ActionOpenJumpWindowAnalysisTab,
		/// <summary>
		/// The user asked to backup the current experiment.
		/// </summary>
		ActionBackupExperiment,
		/// <summary>
		/// The user asked to restore the current experiment.
		/// </summary>
		ActionRestoreExperiment,
		/// <summary>
		/// The user wants to browse for an experiment.
		/// </summary>
		ActionBrowseForExperiment,
		/// <summary>
		/// The user opens a new experiment.
		/// </summary>
		ActionOpenExperiment,

		/// <summary>
		/// Request to open an existing video file. 
		/// </summary>
		ActionOpenVideoFile,
		/// <summary>
		/// Request to close a video file. 
		/// </summary>
		ActionCloseVideoFile,

		/// <summary>
		/// Request to show a progress dialog box with continuous progress. 
		/// </summary>
		ActionProgressStartContinuousProgressDialog,
		/// <summary>
		/// Request to show a progress dialog box with marquee progress. 
		/// </summary>
		ActionProgressStartMarqueeProgressDialog,
		/// <summary>
		/// Request to close the progress dialog box. 
		/// </summary>
		ActionProgressStopProgressDialog,
		/// <summary>
		/// Request to show a new message in the progress dialog box.
		/// </summary>
		ActionProgressUpdateMessage,
		/// <summary>
		/// Request to update the shown percentage in the progress dialog box.
		/// </summary>
		ActionProgressUpdatePercentage,
		/// <summary>
		/// Notification that the user has cancelled the progress dialog box. 
		/// </summary>
		ActionProgressDialogCancelled,

		/// <summary>
		/// Notification that the current video file is about to be freed. 
		/// </summary>
		VideoFileClosing,
		/// <summary>
		/// Notification that the current video file has opened. 
		/// </summary>
		VideoFileOpened,

		/// <summary>
		/// Request to create a new experiment.
		/// </summary>
		ActionNewExperiment,
		/// <summary>
		/// Request to create a new experiment using a template file. 
		/// </summary>
		ActionNewExperimentFromTemplate,

		/// <summary>
		/// Request to view the help topics window. 
		/// </summary>
		ActionViewHelpTopics,

		/// <summary>
		/// Request to open the Melbelor website.
		/// </summary>
		ActionOpenTheMelbelorWebsite,

		#endregion

		/// <summary>
		/// Notification that the application has started.
		/// </summary>
		ApplicationStart,
		/// <summary>
		/// Notification that the application is exiting.
		/// </summary>
		ApplicationExit,

		/// <summary>
		/// The events below are notifications without doc comments, grouped by area. They are sent
		/// through the event mediator with a hint describing the changed object.
		/// </summary>
		ComparisonParametersSelectedChanged,

		ExperimentNew,
		ExperimentOpened,
		ExperimentClosed,
		ExperimentSavedAs,
		ExperimentMeasurementsSelectedChanged,

		GroupIndependentVariablesChanged,

		/// <summary>
		/// The module action events report changes to trials, subjects and measurements.
		/// Measurement and subject changes carry the changed object in their hint.
		/// </summary>
		ModuleActionAcquisitionStarted,
		ModuleActionAcquisitionStopped,
		ModuleActionMediaLocationUpdated,
		ModuleActionTrialAdded,
		ModuleActionTrialsDeleted,
		ModuleActionTrialSelected,
		ModuleActionSubjectsAdded,
		ModuleActionSubjectsDeleted,
		ModuleActionSubjectsVariableValuesChanged,
		ModuleActionSubjectChanged,
		ModuleActionMeasurementAdded,
		ModuleActionMeasurementsDeleted,
		ModuleActionMeasurementChanged,
		ModuleActionMeasurementSelectionChanged,

		/// <summary>
		/// Notification that the module has been opened and loaded. 
		/// </summary>
		ModuleOpened,

		/// <summary>
		/// Morphology calibration profile notifications.
		/// </summary>
		MorphologyCalibrationProfilesChanged,
		MorphologyCalibrationProfileAssignedToTrial,

		/// <summary>
		/// Variable definition notifications, as opposed to the per-subject value changes.
		/// </summary>
		VariableAdded,
		VariableChanged,
		VariableDeleted,
	}
}
