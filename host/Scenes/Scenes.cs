using System;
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
			Register(2, "LevelScene", "Host.LevelSceneBuilder");
			Register(3, "map", "Host.MapBuilder");
			Register(4, "GameScene", "Host.GameSceneBuilder");
		}

		// A scene whose builder has not come in yet loads empty and says so.
		static void Register(int index, string name, string builder)
		{
			Type t = typeof(Scenes).Assembly.GetType(builder);
			Action build = t != null
				? (Action)Delegate.CreateDelegate(typeof(Action), t.GetMethod("Build"))
				: () => Debug.Log(name + ": this scene has not come in yet");
			Player.RegisterScene(index, name, build);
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
