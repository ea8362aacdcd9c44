using StandIn;
using UnityEngine;

namespace Host
{
	/// <summary>The build's scene list: each scene the code loads, with the builder that makes it.</summary>
	public static class Scenes
	{
		public static void RegisterAll()
		{
			Player.RegisterScene(0, "LoadScene", LoadSceneBuilder.Build);
			Player.RegisterScene(1, "StartPage", StartPageBuilder.Build);
			Player.RegisterScene(2, "LevelScene", LevelSceneBuilder.Build);
			Player.RegisterScene(3, "map", MapBuilder.Build);
			Player.RegisterScene(4, "GameScene", GameSceneBuilder.Build);
		}

		/// <summary>The camera every scene has.</summary>
		public static Camera MainCamera()
		{
			Camera cam = SceneKit.Add<Camera>("Main Camera");
			cam.transform.position = new Vector3(0, 0, -10);
			return cam;
		}
	}
}
