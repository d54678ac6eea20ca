using UnityEngine;

/// <summary>
/// Deck slot in the edit scene, or a source button when item_button_flg is set; -1 in
/// userDeckUnitID or EquipItemID means empty.
/// </summary>
public class UnitEditButton : MonoBehaviour
{
	public bool item_button_flg;

	public int userDeckUnitID;

	public int EquipItemID = -1;

	public int button_idx;

	public GameObject baseAnchor;

	private bool inPointFlg;

	private Transform t;

	private Animator anim;

	private Edit sceneManager;

	private GameObject selected;

	private GameObject cost_check;

	private UIWidget unitButtonWidget;

	private void Awake()
	{
		t = base.transform;
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Edit>();
		selected = t.FindChild("UnitButtonGraphics/Selected").gameObject;
		cost_check = t.FindChild("UnitButtonGraphics/CostCheck").gameObject;
		unitButtonWidget = GetComponent<UIWidget>();
	}

	private void Start()
	{
		if (!item_button_flg)
		{
			UpdateButtonGraphic();
		}
	}

	private void Update()
	{
	}

	public void OnPress(bool isPressed)
	{
		if (!sceneManager.paused_flg)
		{
			if (isPressed)
			{
				// Only one button can be in progress at a time; NowProcessButton is cleared in
				// AnimeReleaseEnd.
				if (!(ApplicationManager.instance.NowProcessButton != null))
				{
					ApplicationManager.instance.NowProcessButton = base.gameObject;
					ADX2SoundManager.instance.PlaySe("SE_OK");
					inPointFlg = true;
					anim.SetTrigger("push");
				}
			}
			else if (inPointFlg && !(ApplicationManager.instance.NowProcessButton != base.gameObject))
			{
				anim.SetTrigger("release");
			}
		}
	}

	private void OnDragStart()
	{
		if (!sceneManager.paused_flg)
		{
			inPointFlg = false;
			// The anchor is dropped while dragging so the button can follow the pointer; depth
			// +100 draws it above the other slots.
			unitButtonWidget.SetAnchor((Transform)null);
			UIWidget[] componentsInChildren = GetComponentsInChildren<UIWidget>();
			foreach (UIWidget uIWidget in componentsInChildren)
			{
				uIWidget.depth += 100;
			}
		}
	}

	private void OnDragEnd()
	{
		if (!sceneManager.paused_flg)
		{
			// The anchor is restored and depth reduced by the same 100 so stacking returns to
			// where it was.
			unitButtonWidget.SetAnchor(baseAnchor);
			UIWidget[] componentsInChildren = GetComponentsInChildren<UIWidget>();
			foreach (UIWidget uIWidget in componentsInChildren)
			{
				uIWidget.depth -= 100;
			}
			anim.SetTrigger("release");
			inPointFlg = false;
		}
	}

	public void UnitDragOver()
	{
		if (!sceneManager.paused_flg)
		{
			selected.SetActive(true);
		}
	}

	public void UnitDragOut()
	{
		if (!sceneManager.paused_flg)
		{
			selected.SetActive(false);
		}
	}

	private void OnDrop(GameObject dropItem)
	{
		if (sceneManager.paused_flg)
		{
			return;
		}
		// Source buttons cannot take drops.
		if (item_button_flg)
		{
			ADX2SoundManager.instance.PlaySe("SE_CANCEL");
			return;
		}
		UnitEditButton component = dropItem.GetComponent<UnitEditButton>();
		if (component.item_button_flg)
		{
			// Units above ID 15 cannot carry items.
			if (userDeckUnitID > 15 && component.EquipItemID != -1)
			{
				ADX2SoundManager.instance.PlaySe("SE_CANCEL");
				return;
			}
			// A dropped unit replaces the slot and removes its item; a dropped item keeps the
			// unit.
			if (component.userDeckUnitID != -1)
			{
				userDeckUnitID = component.userDeckUnitID;
				EquipItemID = -1;
			}
			else if (component.EquipItemID != -1)
			{
				EquipItemID = component.EquipItemID;
			}
			UpdateButtonGraphic();
			ADX2SoundManager.instance.PlaySe("SE_EQUIP");
			anim.SetTrigger("release");
			// Deck slots are found by the names "UnitButton 0" to "UnitButton 7"; any other slot
			// holding the same unit or the same item is cleared so each appears once.
			for (int i = 0; i < 8; i++)
			{
				GameObject gameObject = GameObject.Find("UnitButton " + i);
				if (gameObject.name == base.gameObject.name)
				{
					continue;
				}
				UnitEditButton component2 = gameObject.GetComponent<UnitEditButton>();
				if (userDeckUnitID != -1 && component2.userDeckUnitID == userDeckUnitID)
				{
					component2.userDeckUnitID = -1;
					component2.EquipItemID = -1;
					component2.UpdateButtonGraphic();
					gameObject.GetComponent<Animator>().SetTrigger("release");
				}
				else if (EquipItemID != -1 && component2.EquipItemID == EquipItemID)
				{
					component2.EquipItemID = -1;
					component2.UpdateButtonGraphic();
					gameObject.GetComponent<Animator>().SetTrigger("release");
				}
			}
			return;
		}
		// Dropping one deck slot on another swaps their units and items.
		int num = userDeckUnitID;
		int num2 = EquipItemID;
		userDeckUnitID = component.userDeckUnitID;
		EquipItemID = component.EquipItemID;
		component.userDeckUnitID = num;
		component.EquipItemID = num2;
		UpdateButtonGraphic();
		component.UpdateButtonGraphic();
		ADX2SoundManager.instance.PlaySe("SE_EQUIP");
		anim.SetTrigger("release");
	}

	public void UpdateButtonGraphic()
	{
		GameObject gameObject = null;
		GameObject gameObject2 = t.FindChild("UnitButtonGraphics/UnitPictureContainer").gameObject;
		if (userDeckUnitID == -1)
		{
			cost_check.SetActive(true);
			t.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = string.Empty;
			t.FindChild("UnitButtonGraphics/UnitPrice").GetComponent<UILabel>().text = string.Empty;
			foreach (Transform item in gameObject2.transform)
			{
				Object.Destroy(item.gameObject);
			}
			t.FindChild("UnitButtonGraphics/BG").GetComponent<UI2DSprite>().color = new Color(0.5f, 0.5f, 0.5f);
			return;
		}
		cost_check.SetActive(false);
		string prefabName = ApplicationManager.instance.ListUnitData[userDeckUnitID].PrefabName;
		int num = ApplicationManager.instance.ListUnitData[userDeckUnitID].Price;
		string text = ApplicationManager.instance.ListUnitData[userDeckUnitID].Name;
		int result;
		// A numeric prefab name points into ListEnemyData, and such units never show an item.
		if (int.TryParse(prefabName, out result))
		{
			gameObject = (GameObject)Object.Instantiate(ApplicationManager.instance.ListEnemyData[result].Prefab);
			gameObject.GetComponent<EnemyBase>().SetFriend();
			gameObject.GetComponent<EnemyBase>().friend_flg = true;
			gameObject.SetActive(false);
		}
		else
		{
			gameObject = (GameObject)Object.Instantiate(Resources.Load("Prefab/Unit/" + ApplicationManager.instance.ListUnitData[userDeckUnitID].PrefabName));
			if (EquipItemID != -1)
			{
				GameObject gameObject3 = (GameObject)Object.Instantiate(Resources.Load("Prefab/Item/" + ApplicationManager.instance.ListItemData[EquipItemID].PrefabName));
				gameObject3.transform.SetParent(gameObject.transform.FindChild("body").transform);
				// Price is scaled by the item rate rounded to hundredths: a price of 150 with rate
				// 1.2 gives 150 * 120 / 100 = 180.
				num = num * (int)Mathf.Round(ApplicationManager.instance.ListItemData[EquipItemID].PriceRate * 100f) / 100;
				text += "＋";
				gameObject.GetComponent<TamaBase>().SetItem(EquipItemID);
			}
		}
		t.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = text;
		t.FindChild("UnitButtonGraphics/UnitPrice").GetComponent<UILabel>().text = "￥" + num;
		foreach (Transform item2 in gameObject2.transform)
		{
			Object.Destroy(item2.gameObject);
		}
		// A temporary instance is built only to copy its sprites into UI widgets; inactive child
		// sprites are skipped, and the instance is destroyed afterwards.
		SpriteRenderer[] componentsInChildren = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer spriteRenderer in componentsInChildren)
		{
			if (spriteRenderer.transform.parent == null || spriteRenderer.gameObject.activeSelf)
			{
				UI2DSprite uI2DSprite = NGUITools.AddWidget<UI2DSprite>(gameObject2);
				uI2DSprite.sprite2D = spriteRenderer.sprite;
				uI2DSprite.color = spriteRenderer.color;
				uI2DSprite.MakePixelPerfect();
				// World positions are scaled by 0.2 to fit the button; depth 105 plus the sorting
				// order keeps the original layering above the button art.
				uI2DSprite.transform.position = new Vector3(uI2DSprite.transform.position.x + spriteRenderer.transform.position.x * 0.2f, uI2DSprite.transform.position.y + spriteRenderer.transform.position.y * 0.2f, 0f);
				uI2DSprite.transform.rotation = spriteRenderer.transform.rotation;
				uI2DSprite.transform.localScale = spriteRenderer.transform.localScale;
				uI2DSprite.depth = 105 + spriteRenderer.sortingOrder;
			}
		}
		Object.Destroy(gameObject);
		t.FindChild("UnitButtonGraphics/BG").GetComponent<UI2DSprite>().color = ApplicationManager.instance.ListUnitData[userDeckUnitID].MenuColor;
	}

	public void AnimeReleaseEnd()
	{
		ApplicationManager.instance.NowProcessButton = null;
		// Help opens only when this button's own press completed and the slot is not empty.
		if (inPointFlg)
		{
			inPointFlg = false;
			if (userDeckUnitID != -1 || EquipItemID != -1)
			{
				sceneManager.SetUnitHelp(true, base.gameObject);
			}
		}
	}
}
