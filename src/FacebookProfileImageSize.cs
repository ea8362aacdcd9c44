/// <summary>
/// Sizes of a Facebook profile picture kept by FacebookProfile.
/// </summary>
public enum FacebookProfileImageSize
{
	square
}
