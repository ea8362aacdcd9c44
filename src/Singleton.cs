using UnityEngine;

/// <summary>
/// One shared component of type T, as the plugin's singleton keeps it: Instance finds the live one,
/// or makes an object for it that is kept across scenes.
/// </summary>
public class Singleton<T> : SA.Common.Pattern.Singleton<T> where T : MonoBehaviour
{
}
