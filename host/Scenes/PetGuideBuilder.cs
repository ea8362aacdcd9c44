using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	/// <summary>
	/// GameScene's pets and tutorial, added by GameSceneBuilder before it fills the references:
	/// the eleven pets (PetChoice shows the chosen one; each has its PetSkill_n with the animation
	/// and sound scripts, and Fill gives it its counter label), the skill trail and cards
	/// (PetSkillProduceInGame), the win panel's coin reward (GameWinAddCoinSkill) and the guide
	/// layer (GuideManager) with its dim backgrounds, thumb, label and next button.
	/// </summary>
	public static class PetGuideBuilder
	{
		const string R = "UI Root/";
		const int PetCount = 11;

		public static void Build()
		{
			AudioPlayer ap = Add<AudioPlayer>("GameManager");
			ap.PetSounds = new SoundFx[PetCount];
			for (int i = 0; i < PetCount; i++)
			{
				ap.PetSounds[i] = new SoundFx();
			}

			// The pets stand beside the child, which PlayBgChoice shows only when a pet was chosen.
			string pets = "Background/ChildAndPets/Pets";
			PetChoice choice = Add<PetChoice>(pets);
			choice.Pets = new GameObject[PetCount];
			for (int i = 0; i < PetCount; i++)
			{
				string pet = pets + "/Pet" + (i + 1);
				choice.Pets[i] = Obj(pet, false);
				Add<PetAnimationControl>(pet).Pet_id = (i + 1).ToString();
				Add<UISpriteAnimation>(pet);
				Add<UISprite>(pet);
				Add<AnimationMachineController>(pet).PetSoundId = i;
				Add<Animator>(pet);
				Add<PlayPetSoundInGame>(pet + "/Body").AMC = choice.Pets[i].GetComponent<AnimationMachineController>();
				choice.Pets[i].AddComponent(System.Type.GetType("PetSkill_" + (i + 1) + ", Game"));
			}

			// The skill cards are indexed by skill id (0-9); ids 1, 3, 6 and 8 fly to a booster
			// button, 4 and 5 to the moves label.
			PetSkillProduceInGame psp = Add<PetSkillProduceInGame>(R + "PetSkill");
			psp.SkillsImg = new GameObject[10];
			for (int i = 0; i < psp.SkillsImg.Length; i++)
			{
				psp.SkillsImg[i] = Obj(R + "PetSkill/Skill" + i, false);
			}
			Add<ParticleSystem>(R + "PetSkill/SkillEffect");
			psp.SkillEffect = Obj(R + "PetSkill/SkillEffect", false);
			psp.TuoWeiEffect = Obj(R + "PetSkill/TuoWei", false);
			psp.TuoWeiEffect1 = Obj(R + "PetSkill/TuoWei1", false);
			psp.Skill_to_transform = new Transform[9];
			string[] to = { null, "Boosters/property_one", null, "Boosters/property_nine", "Top/Moves", "Top/Moves", "Boosters/property_h", null, "Boosters/property_ref" };
			for (int i = 0; i < to.Length; i++)
			{
				psp.Skill_to_transform[i] = to[i] != null ? Obj(R + to[i]).transform : null;
			}

			GameWinAddCoinSkill coins = Add<GameWinAddCoinSkill>(R + "GameWinPanel/Coins");
			coins.GameWinCoin = Label(R + "GameWinPanel/Coins/Num");
			coins.tuowei = Obj(R + "GameWinPanel/Coins/TuoWei", false);
			coins.Pets = new GameObject[PetCount];
			for (int i = 0; i < PetCount; i++)
			{
				coins.Pets[i] = Obj(R + "GameWinPanel/Coins/Pet" + (i + 1), false);
			}

			string g = R + "Guide/";
			GuideManager guide = Add<GuideManager>(R + "Guide");
			guide.property = new Sprite[4];
			guide.obj_bg = Hidden(g + "bg", "bg_mormal", "bg_one", "bg_nine", "bg_h", "bg_v");
			guide.obj_topbg = Hidden(g + "topbg", "bg_mormal", "bg_8_0", "bg_8_1");
			guide.obj_thumb = Hidden(g + "thumb", "propertySprite");
			Add<TweenPosition>(g + "thumb");
			Add<SpriteRenderer>(g + "thumb/propertySprite");
			guide.obj_showlabelSprite = Hidden(g + "LabelSprite");
			guide.obj_label = Label(g + "LabelSprite/Label").gameObject;
			guide.obj_nextbutton = Hidden(g + "NextButton");
			guide.obj_showlabelSprite_10_3 = Hidden(g + "LabelSprite_10_3");
			guide.obj_label_10_3 = Hidden(g + "LabelSprite_10_3/Label");
			Add<UILabel>(g + "LabelSprite_10_3/Label");
			guide.obj_showlabelSprite_15_1 = Hidden(g + "LabelSprite_15_1");
			guide.obj_label_15_1 = Hidden(g + "LabelSprite_15_1/Label");
			Add<UILabel>(g + "LabelSprite_15_1/Label");
		}

		/// <summary>A hidden object with hidden children of the given names.</summary>
		static GameObject Hidden(string path, params string[] children)
		{
			foreach (string c in children)
			{
				Obj(path + "/" + c, false);
			}
			return Obj(path, false);
		}
	}
}
