namespace RAPlugin {
	/// <summary>
	/// Events routed through EventManager.
	/// </summary>
	public enum EVENT_TYPE {
		TRACK_POSITION,		// record current positions (blocks, camera)
		REWIND_POSITION,	// step back to recorded positions after game over
		SLOW_MOTION			// lanes slow their moving objects for a while
	}
}
