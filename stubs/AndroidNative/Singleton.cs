// Stand-in for the Android plugin's SA.Common.Pattern.Singleton: the one object of T, found or made on first use.
namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : UnityEngine.MonoBehaviour where T : UnityEngine.MonoBehaviour
	{
		static T instance;
		static bool destroyed;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						var go = new UnityEngine.GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						instance = go.AddComponent<T>();
					}
					destroyed = false;
				}
				return instance;
			}
		}

		public static bool IsDestroyed { get { return destroyed; } }

		protected virtual void OnDestroy()
		{
			if ((object)instance == this)
				destroyed = true;
		}
	}
}
