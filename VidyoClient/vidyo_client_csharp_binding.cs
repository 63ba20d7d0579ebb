namespace VidyoClient {
	
	/**
	 * The current state of the Calendar Channel allowing calendar commands to be made, appropriate to its current state.
<br>     * @settings NONE
	 */
	public enum CalendarState {
		/** Currently, the calendar is unavailable for use. */
		CalendarstateUnavailable = 0,
		/** Calendar is initialized, ready to perform calendar operations, though not yet ready to perform calendar queries. */
		CalendarstateInitialized = 1,
		/** Currently executing a connection to a remote cloud system as required for queries. */
		CalendarstateConnecting = 2,
		/** Connected to a remote cloud system, ready to run queries. */
		CalendarstateConnected = 3,
		/** Currently executing a disconnection from a remote cloud system. */
		CalendarstateDisconnecting = 4,
		/** Connection has been torn down, and query requests cancelled. */
		CalendarstateDisconnected = 5,
	};
	
	
	
	/**
	 * The current form-field control text wrap mode.
<br>     * @settings NONE
	 */
	public enum FormFieldTextWrapMode {
		/// <summary>
		/// The default value 0 means wrapping is off.
		/// </summary>
		FormfieldtextwrapmodeOff = 0,
		FormfieldtextwrapmodeVirtual = 1,
		FormfieldtextwrapmodePhysical = 2,
	};
	
	
	
	/**
	 * The current form-field control type.
<br>     * @settings NONE
	 */
	public enum FormFieldType {
		/// <summary>
		/// The default value of this enum is Text (0), so an unset field reads as a text field.
		/// </summary>
		FormfieldtypeText = 0,
		FormfieldtypeTextArea = 1,
		FormfieldtypePassword = 2,
		FormfieldtypeCheckbox = 3,
		FormfieldtypeRadio = 4,
		FormfieldtypeSelect = 5,
	};
	
	
	
	/**
	 * Media format
<br>     * @settings NONE
	 */
	public enum MediaFormat {
		/// <summary>
		/// Each format's number is set explicitly, so inserting or reordering members does not
		/// shift the others. Changing an existing number changes what every stored or passed value
		/// means.
		/// </summary>
		MediaformatIN16 = 0,
		MediaformatFL32 = 1,
		/// <summary>
		/// MediaformatNULL sits at 2, between the audio-looking entries and the rest, not at 0.
		/// Code that tests for "no format" must compare against 2, not against the default value 0.
		/// </summary>
		MediaformatNULL = 2,
		MediaformatI420 = 3,
		MediaformatYU12 = 4,
		MediaformatYUYV = 5,
		MediaformatYUY2 = 6,
		Mediaformatyuvs = 7,
		Mediaformat2vuy = 8,
		MediaformatUYVY = 9,
		MediaformatHDYC = 10,
		Mediaformatyuv2 = 11,
		Mediaformatyuvu = 12,
		MediaformatNV12 = 13,
		MediaformatNV21 = 14,
		Mediaformat24BG = 15,
		Mediaformatraw = 16,
		MediaformatBGRA = 17,
		MediaformatRGBA = 18,
		MediaformatARGB = 19,
		MediaformatBYR1 = 20,
		MediaformatBYR2 = 21,
		MediaformatJPEG = 22,
		MediaformatMJPG = 23,
		Mediaformatdmb1 = 24,
		Mediaformatavc1 = 25,
		Mediaformathvc1 = 26,
		MediaformatM420 = 27,
		Mediaformat420f = 28,
		Mediaformat420v = 29,
		MediaformatY8 = 30,
	};
	
	
	
	/**
	 * Defines the results of a meeting action.
<br>     * @settings NONE
	 */
	public enum MeetingActionResult {
		/** Action has been executed successfully. */
		MeetingactionresultOk = 0,
		/** Action could not be executed due to a missing Record. */
		MeetingactionresultNoRecord = 1,
		/** Action could not be executed due to no response. */
		MeetingactionresultNoResponse = 2,
		/** Action could not be executed due to a client or user privilege lack of authorization. */
		MeetingactionresultUnauthorized = 3,
		/// <summary>
		/// The local and remote catch-all errors are 4 and 5 here, but 8 and 9 in
		/// MeetingSearchResult.
		/// </summary>
		MeetingactionresultMiscLocalError = 4,
		MeetingactionresultMiscRemoteError = 5,
	};
	
	
	
	/**
	 * Defines the results of a meeting attendee search action.
<br>     * @settings NONE
	 */
	public enum MeetingAttendeesSearchResult {
		/** Action has been executed successfully. */
		MeetingattendeessearchresultOk = 0,
		/// <summary>
		/// Values 1 to 3 do not line up with MeetingSearchResult, where 1 is Processing and 3 is
		/// InvalidIndex. Only Ok (0) and NoRecords (2) share a number across the two search enums.
		/// </summary>
		MeetingattendeessearchresultIndexOutOfRange = 1,
		MeetingattendeessearchresultNoRecords = 2,
		/// <summary>
		/// NoResponse is 3 here but 5 in MeetingSearchResult and 2 in MeetingActionResult, so never
		/// convert between these result enums by casting the integer; map them by name.
		/// </summary>
		MeetingattendeessearchresultNoResponse = 3,
		MeetingattendeessearchresultMiscLocalError = 4,
		MeetingattendeessearchresultMiscRemoteError = 5,
	};
	
	
	
	/**
	 * Defines the results of a meeting search action.
<br>     * @settings NONE
	 */
	public enum MeetingSearchResult {
		/** Action has been executed successfully.  */
		MeetingsearchresultOk = 0,
		/** Search is processing.  */
		MeetingsearchresultProcessing = 1,
		/** Search has completed and there are no records to query.  */
		MeetingsearchresultNoRecords = 2,
		/** The start index is out of range.  */
		MeetingsearchresultInvalidIndex = 3,
		/** The date range search criteria is invalid.  */
		MeetingsearchresultInvalidDateTimeRange = 4,
		/** Search has completed and there are no response to return.  */
		MeetingsearchresultNoResponse = 5,
		/** Not connected.  */
		MeetingsearchresultNotConnected = 6,
		/** Plugin error or crash where plugin is being used on Web client.  */
		MeetingsearchresultPluginError = 7,
		/** There was an unclassified/unknown error processing search request.  */
		MeetingsearchresultMiscLocalError = 8,
		/** There was an unclassified/unknown remote error processing search request.  */
		MeetingsearchresultMiscRemoteError = 9,
	};
	
}
