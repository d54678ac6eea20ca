// Stand-in for the game's prefab files: units, walls, enemies, items, shots, the wave list item and
// the gacha ball, built in code with blank sprites.
using System;
using System.Linq;
using UnityEngine;
using static Player.Scenes;

namespace Player
{
	static class Prefabs
	{
		const int Attack = 12;

		static void Art(GameObject go, string name)
		{
			With<SpriteRenderer>(go).sprite = new Sprite { name = name };
		}

		static BoxCollider2D Box(GameObject go, float w, float h)
		{
			BoxCollider2D box = With<BoxCollider2D>(go);
			box.size = new Vector2(w, h);
			return box;
		}

		// Built outside the scene, as a prefab is.
		static GameObject Prefab(Func<GameObject> build)
		{
			bool old = Engine.prefabMode;
			Engine.prefabMode = true;
			try { return build(); }
			finally { Engine.prefabMode = old; }
		}

		// Prefab/Unit/NAME, Prefab/Enemy/NAME and Prefab/Item/NAME.
		public static GameObject Build(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("Prefab/Enemy/")) return Enemy(name, int.Parse(new string(name.Where(char.IsDigit).ToArray())));
			if (path.StartsWith("Prefab/Item/"))
			{
				GameObject item = Obj(name);
				Art(item, name);
				return item;
			}
			return name.StartsWith("Wall") ? WallPrefab(name) : Unit(name);
		}

		static GameObject Enemy(string name, int index)
		{
			GameObject go = Obj(name, layer: 11);
			go.tag = "Enemy";
			Art(go, name);
			With<Animator>(go);
			Box(go, index >= 16 ? 1f : 0.5f, index >= 16 ? 1f : 0.5f);
			EnemyBase enemy = With<EnemyBase>(go);
			enemy.HP = 3 + index * 2;
			enemy.speed = 0.3f + index * 0.02f;
			return go;
		}

		static GameObject WallPrefab(string name)
		{
			GameObject go = Obj(name, layer: 10);
			go.tag = "Unit";
			Art(go, name);
			With<Animator>(go);
			Box(go, 0.8f, 0.6f);
			global::Wall wall = With<global::Wall>(go);
			wall.HP = 200;
			wall.se_flg = name.Contains("Grass") ? 2 : 1;
			return go;
		}

		// An Arrow shot: flies along its z angle and stops at what it hits.
		static GameObject Shot(string name, float size)
		{
			return Prefab(() =>
			{
				GameObject go = Obj(name, layer: Attack);
				Art(go, name);
				With<Animator>(go);
				Box(go, size, size);
				Rigidbody2D body = With<Rigidbody2D>(go);
				body.gravityScale = 0f;
				body.mass = 0.005f;
				With<Arrow>(go);
				return go;
			});
		}

		static GameObject Unit(string name)
		{
			GameObject go = Obj(name);
			Art(Obj("body", go), name);
			Obj("attack_pos", go, 0, 0.3f);
			With<Animator>(go);
			Box(go, 0.4f, 0.4f);
			TamaBase tama;
			switch (name)
			{
			case "Tama_Gun":
				var gun = With<Tama_Gun>(go);
				gun.pf_attack = Shot("Arrow", 0.1f);
				gun.total_attack_cnt = 3;
				gun.attack_repeat_time = 0.15f;
				gun.se_que_name = "SE_GUN";
				tama = gun;
				break;
			case "Tama_Bomb":
				var bomb = With<Tama_Bomb>(go);
				bomb.pf_attack = Shot("Bomb", 0.3f);
				bomb.se_que_name = "SE_BOMB";
				tama = bomb;
				tama.attack_spped = 2f;
				break;
			case "Tama_San":
				tama = With<Tama_San>(go);
				((Tama_San)tama).pf_attack = Shot("Pellet", 0.1f);
				tama.attack_spped = 1.5f;
				break;
			case "Tama_Magic":
				var magic = With<Tama_Magic>(go);
				magic.attack_loop_time = 1.5f;
				magic.pf_beam = Prefab(() =>
				{
					GameObject beam = Obj("Beam", layer: Attack);
					Art(beam, "Beam");
					Box(beam, 1f, 1f);
					return beam;
				});
				tama = magic;
				tama.attack_spped = 3f;
				break;
			case "Tama_Ken":
				var ken = With<Tama_Ken>(go);
				ken.se_que_name = "SE_SWORD";
				GameObject sword = Obj("sword", go, 0, 0.35f, Attack);
				sword.tag = "UnitAttack";
				BoxCollider2D blade = Box(sword, 0.5f, 0.3f);
				blade.enabled = false;
				go.GetComponent<Animator>().swing = blade;
				tama = ken;
				tama.HP = 150;
				break;
			default:
				tama = With<Tama_Tate>(go);
				Box(Obj("shield_hits", go, 0, 0.35f, 20), 0.8f, 0.2f);
				With<Rigidbody2D>(go).isKinematic = true;
				tama.HP = 300;
				break;
			}
			if (tama.HP == 0) tama.HP = 100;
			if (tama.attack_spped == 0) tama.attack_spped = 1.2f;
			return go;
		}

		public static GameObject WaveListItem()
		{
			return Prefab(() =>
			{
				GameObject go = Obj("WaveListItem", layer: 5);
				With<UIWidget>(go);
				Box(go, 1f, 1f);
				With<WaveItem>(go);
				With<UILabel>(Obj("WaveText", go, layer: 5));
				With<UI2DSprite>(Obj("BG", go, layer: 5));
				GameObject unit = Obj("UnitDispContainer", go, layer: 5);
				With<UILabel>(Obj("UnitCount", unit, layer: 5));
				With<UI2DSprite>(Obj("UnitPicture", unit, layer: 5));
				foreach (int value in new[] { 1, -1 })
				{
					GameObject button = Obj(value > 0 ? "CountUp" : "CountDown", unit, layer: 5);
					With<Animator>(button);
					Box(button, 0.3f, 0.3f);
					WaveItemCountButtonBase count = With<WaveItemCountButtonBase>(button);
					count.button_value = value;
					count.target_menu = go;
				}
				return go;
			});
		}

		public static GameObject GachaBallPrefab()
		{
			return Prefab(() =>
			{
				GameObject go = Obj("GachaBall");
				Art(go, "GachaBall");
				Art(Obj("nakami_center", go), "nakami");
				With<Rigidbody2D>(go);
				Box(go, 0.5f, 0.5f);
				With<Animator>(go);
				With<global::GachaBall>(go);
				return go;
			});
		}
	}
}
