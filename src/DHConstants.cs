namespace Modern.ChangeLevel {

	public static class DHConstants {
		// PlayerPrefs keys.
		public const string LOADED_LEVEL_INDEX = "LoadedLevelIndex";
		public const string ACTION_GOTO_STORE = "ActionGotoStore";
		// The levels are the build indices below the menu scene, 23.
		public const int TOTAL_LEVELS = 22;
	}
}
