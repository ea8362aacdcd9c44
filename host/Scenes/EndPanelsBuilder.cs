using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// GameScene's end of a level, added by GameSceneBuilder before it fills the references: the
	/// booster reward of levels 5, 12, 18 and 25 (RewardProperty: the icon flies to its booster and
	/// the tween's end grants it), the win and lose dialogs (GEAControlr), and the bear of bear
	/// levels with its life bar and attack counter.
	/// </summary>
	public static class EndPanelsBuilder
	{
		const string R = "UI Root/";

		public static void Build()
		{
			GameUIManager gum = Add<GameUIManager>("GameManager");
			string p = R + "RewardPanel";
			RewardProperty reward = Add<RewardProperty>(p);
			reward.gum = gum;
			reward.bg = Obj(p + "/bg", false);
			Add<UI2DSprite>(p + "/bg/Target");
			reward.target_sprite = Obj(p + "/bg/Target");
			Add<ParticleSystem>(p + "/Effect");
			reward.effect_kuo = Obj(p + "/Effect", false);
			Add<UISprite>(p + "/Move");
			TweenPosition fly = Add<TweenPosition>(p + "/Move");
			fly.eventReceiver = reward.gameObject;
			fly.callWhenFinished = "MoveEnd";
			reward.move_sprite = Obj(p + "/Move", false);
			string[] boosters = { "one", "nine", "h", "v" };
			reward.sprite_name = new Sprite[4];
			reward.to_position = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				reward.sprite_name[i] = new Sprite { name = "property_" + boosters[i] };
				reward.to_position[i] = Obj(R + "Boosters/property_" + boosters[i]);
			}
			gum.Panelrew = reward.gameObject;

			GEAControlr gea = Add<GEAControlr>("GameManager");
			gea.DialogWin = Add<GEAnim>(R + "GameWinPanel/Dialog");
			gea.DialogLose = Add<GEAnim>(R + "GameLosePanel/Dialog");

			// The bear stands in the panel that GameUIManager shows: the bear-and-pet one when a pet is taken.
			string bear = R + (PetGameData.current_click_pet_ID == -1 ? "BearAnimationPanel/" : "BearAndPetAnimationPanel/");
			Add<Animator>(bear + "Bear");
			gum.bac = Add<BearAnimationControl>(bear + "Bear");
			gum.BearPos = gum.bac.transform;
			gum.bearlife = Add<UISprite>(bear + "Life");
			gum.attack_left = Add<UISprite>(bear + "AttackLeft");
			Label(bear + "AttackLeft/Label", "0");
			gum.attack_left.gameObject.SetActive(false);
		}
	}
}
