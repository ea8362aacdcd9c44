namespace Host
{
	/// <summary>Build index 1: the start page, its Start button and the back key.</summary>
	public static class StartPageBuilder
	{
		public static void Build()
		{
			Scenes.MainCamera();
			SceneKit.Add<AudioPlayer>("UI Root/StartPage");
			SceneKit.Add<StartPage>("UI Root/StartPage");
			SceneKit.Fill();
		}
	}
}
