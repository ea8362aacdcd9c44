/// <summary>
/// What a sound button (FXTracker) switches through FXToggle.
/// </summary>
public enum soundButtonType {
	Music,
	SoundFX
}
