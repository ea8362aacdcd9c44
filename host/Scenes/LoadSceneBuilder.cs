using UnityEngine;

namespace Host
{
	/// <summary>Build index 0: the loading bar, and the saved game's keepers that live on across scenes.</summary>
	public static class LoadSceneBuilder
	{
		public static void Build()
		{
			Scenes.MainCamera();
			SceneKit.Add<GameDataManager>("GameDataManager");
			SceneKit.Add<NotificationController>("NotificationController");
			SceneKit.Add<UISlider>("UI Root/LoadScene");
			SceneKit.Add<LoadSceneScript>("UI Root/LoadScene");
			SceneKit.Fill();
		}
	}
}
