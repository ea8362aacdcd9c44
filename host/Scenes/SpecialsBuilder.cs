using System.Collections.Generic;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// GameScene's special pieces and boosters, added by GameSceneBuilder before it fills the
	/// references: the bomb counts as a special, countdown bombs and coins take any active colour;
	/// the booster bar's five buttons (property_ref, _one, _nine, _h, _v), objects with colliders
	/// that PropertyBoom raycasts, each with its count (BootmPropertyNUm); PropertyBoom and
	/// PropertyControl with the dragged booster, the target marks, hammer, car and snowman; and the
	/// boss's blood bar (BloodBar1) on the boss panel.
	/// </summary>
	public static class SpecialsBuilder
	{
		const string R = "UI Root/";
		const string B = R + "Boosters/";

		public static void Build()
		{
			GameManager gm = Add<GameManager>("GameManager");
			foreach (PieceDefinition pd in gm.pieceTypes)
			{
				if (pd is BombPiece)
				{
					pd.isSpecial = true;
				}
				if (pd is CountDownBoom countdown)
				{
					countdown.weights = Ones();
				}
				if (pd is ConiPiece coin)
				{
					coin.weights = Ones();
				}
			}

			// The buttons sit in a row under the board.
			string[] names = { "property_ref", "property_one", "property_nine", "property_h", "property_v" };
			for (int i = 0; i < names.Length; i++)
			{
				string path = B + names[i];
				Obj(path).transform.position = new Vector3(-12 + 6 * i, -19, 0);
				Add<BoxCollider>(path).size = new Vector3(4, 4, 1);
				BootmPropertyNUm count = Add<BootmPropertyNUm>(path);
				count.text_num = Obj(path + "/Num");
				count.coin = Obj(path + "/Coin");
			}

			PropertyBoom boom = Add<PropertyBoom>(B.TrimEnd('/'));
			boom.middle_sprites = Obj(B + "Dragged", false);
			boom.middle_sprites.AddComponent<SpriteRenderer>();
			boom.property = new Sprite[4];
			for (int i = 0; i < 4; i++)
			{
				boom.property[i] = new Sprite { name = names[i + 1] };
			}
			PropertyControl control = Add<PropertyControl>(B.TrimEnd('/'));
			control.gum = Add<GameUIManager>("GameManager");
			control.audioPlayer = Add<AudioPlayer>("GameManager");
			control.property_di = Prefab("BoosterMark", typeof(SpriteRenderer), typeof(TweenAlpha));
			control.property_di1 = Prefab("BoosterLineMark", typeof(SpriteRenderer), typeof(TweenAlpha));
			control.snow_road = Prefab("SnowRoad", typeof(SpriteRenderer), typeof(TweenAlpha));
			control.one_moban = Obj(B + "Hammer", false);
			control.one_moban.AddComponent<TweenRotation>();
			control.animation_lucar = Obj(B + "Car", false);
			control.animation_lucar.AddComponent<TweenPosition>();
			control.animation_snowman = Obj(B + "Snowman", false);
			control.animation_snowman.AddComponent<TweenPosition>();
			control.effect_mobang = Effect("Hammer");
			control.effect_nine = Effect("Nine");
			control.effect_snow1 = Effect("Snow1");
			control.effect_snow2 = Effect("Snow2");
			control.effect_snow3 = Effect("Snow3");
			control.effect_snow4 = Effect("Snow4");
			control.effect_snow5 = Effect("Snow5");
			control.effect_snow6 = Effect("Snow6");

			string bar = R + "BossPanel/BloodBar";
			BloodBar1 blood = Add<BloodBar1>(bar);
			blood.silder = Add<UISlider>(bar);
			blood.blood_label = Label(bar + "/Label", "");
		}

		/// <summary>Every colour as likely.</summary>
		static List<int> Ones()
		{
			return new List<int> { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		}

		static GameObject Effect(string name)
		{
			return Prefab("BoosterEffect_" + name, typeof(ParticleSystem));
		}
	}
}
