using UnityEngine;

/// <summary>
/// Board effects: one prefab per animType, played at a cell, or over the board's middle for the
/// full-screen ones (countdown bomb exploding, pet magic). An effect removes itself (Lifespan).
/// </summary>
public class CustomAnimations : MonoBehaviour {
	/// <summary>Indexed by animType; a missing entry plays nothing.</summary>
	public GameObject[] effects;

	private GameManager gm { get { return JMFUtils.gm; } }

	public void doAnim(animType type, int x, int y) {
		int i = (int)type;
		if (effects == null || i >= effects.Length || effects[i] == null) {
			return;
		}
		Vector3 pos = type == animType.COUNTDOWNBOOM || type == animType.MAGICTIME ? gm.transform.position : gm.board[x, y].position;
		GameObject fx = Instantiate(effects[i]);
		fx.transform.position = pos + new Vector3(0, 0, -5);
		fx.SetActive(true);
	}

	public void doAnim(animType type, int[] arrayRef) {
		doAnim(type, arrayRef[0], arrayRef[1]);
	}
}
