/*
 * Deck-editing buttons of the Edit scene, driven by NGUI press, drag and drop messages. Item
 * buttons carry a unit id or an equip id to drop. Deck buttons hold the userDeckUnitID and
 * EquipItemID that make up the deck. Dropping an item button assigns its content and removes the
 * same unit or item from the other deck buttons, while dropping one deck button on another swaps
 * their contents. ApplicationManager.NowProcessButton is a shared lock that lets one button
 * animate at a time.
 */
using UnityEngine;

public class UnitEditButton : MonoBehaviour
{
	public bool item_button_flg;

	/// <summary>
	/// -1 marks an empty slot; any other value indexes ApplicationManager.ListUnitData.
	/// </summary>
	public int userDeckUnitID;

	public int EquipItemID = -1;

	public int button_idx;

	public GameObject baseAnchor;

	/// <summary>
	/// Set on press and cleared at drag start, so AnimeReleaseEnd opens unit help only after a
	/// plain tap.
	/// </summary>
	private bool inPointFlg;

	private Transform t;

	private Animator anim;

	private Edit sceneManager;

	private GameObject selected;

	private GameObject cost_check;

	private UIWidget unitButtonWidget;

	private void Awake()
	{
		t = transform;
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
				// The first pressed button takes the shared lock, and other presses are ignored
				// until AnimeReleaseEnd frees it.
				if (ApplicationManager.instance.NowProcessButton == null)
				{
					ApplicationManager.instance.NowProcessButton = gameObject;
					ADX2SoundManager.instance.PlaySe("SE_OK");
					inPointFlg = true;
					anim.SetTrigger("push");
				}
			}
			else if (inPointFlg && ApplicationManager.instance.NowProcessButton == gameObject)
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
			// Detaching the anchor lets the widget follow the drag, and raising child depths by
			// 100 draws it above other buttons; OnDragEnd restores both.
			unitButtonWidget.SetAnchor((Transform)null);
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
			{
				widget.depth += 100;
			}
		}
	}

	private void OnDragEnd()
	{
		if (!sceneManager.paused_flg)
		{
			unitButtonWidget.SetAnchor(baseAnchor);
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
			{
				widget.depth -= 100;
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
		if (item_button_flg)
		{
			ADX2SoundManager.instance.PlaySe("SE_CANCEL");
			return;
		}
		UnitEditButton dropButton = dropItem.GetComponent<UnitEditButton>();
		if (dropButton.item_button_flg)
		{
			// Units with id above 15 refuse equipment, and a new unit removes any equipped item.
			if (userDeckUnitID > 15 && dropButton.EquipItemID != -1)
			{
				ADX2SoundManager.instance.PlaySe("SE_CANCEL");
				return;
			}
			if (dropButton.userDeckUnitID != -1)
			{
				userDeckUnitID = dropButton.userDeckUnitID;
				EquipItemID = -1;
			}
			else if (dropButton.EquipItemID != -1)
			{
				EquipItemID = dropButton.EquipItemID;
			}
			UpdateButtonGraphic();
			ADX2SoundManager.instance.PlaySe("SE_EQUIP");
			anim.SetTrigger("release");
			// Keeps each unit and item unique: the other buttons "UnitButton 0" to "UnitButton 7"
			// lose the same unit, or just the same item, and all eight must exist.
			for (int i = 0; i < 8; i++)
			{
				GameObject deckSlot = GameObject.Find("UnitButton " + i);
				if (deckSlot.name == gameObject.name)
				{
					continue;
				}
				UnitEditButton deckButton = deckSlot.GetComponent<UnitEditButton>();
				if (userDeckUnitID != -1 && deckButton.userDeckUnitID == userDeckUnitID)
				{
					deckButton.userDeckUnitID = -1;
					deckButton.EquipItemID = -1;
					deckButton.UpdateButtonGraphic();
					deckSlot.GetComponent<Animator>().SetTrigger("release");
				}
				else if (EquipItemID != -1 && deckButton.EquipItemID == EquipItemID)
				{
					deckButton.EquipItemID = -1;
					deckButton.UpdateButtonGraphic();
					deckSlot.GetComponent<Animator>().SetTrigger("release");
				}
			}
			return;
		}
		int oldUnitID = userDeckUnitID;
		int oldItemID = EquipItemID;
		userDeckUnitID = dropButton.userDeckUnitID;
		EquipItemID = dropButton.EquipItemID;
		dropButton.userDeckUnitID = oldUnitID;
		dropButton.EquipItemID = oldItemID;
		UpdateButtonGraphic();
		dropButton.UpdateButtonGraphic();
		ADX2SoundManager.instance.PlaySe("SE_EQUIP");
		anim.SetTrigger("release");
	}

	public void UpdateButtonGraphic()
	{
		GameObject unitObject = null;
		GameObject pictureContainer = t.FindChild("UnitButtonGraphics/UnitPictureContainer").gameObject;
		// An empty slot clears labels and picture, greys the background and shows the cost
		// overlay.
		if (userDeckUnitID == -1)
		{
			cost_check.SetActive(true);
			t.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = string.Empty;
			t.FindChild("UnitButtonGraphics/UnitPrice").GetComponent<UILabel>().text = string.Empty;
			foreach (Transform child in pictureContainer.transform)
			{
				Destroy(child.gameObject);
			}
			t.FindChild("UnitButtonGraphics/BG").GetComponent<UI2DSprite>().color = new Color(0.5f, 0.5f, 0.5f);
			return;
		}
		cost_check.SetActive(false);
		string prefabName = ApplicationManager.instance.ListUnitData[userDeckUnitID].PrefabName;
		int price = ApplicationManager.instance.ListUnitData[userDeckUnitID].Price;
		string unitName = ApplicationManager.instance.ListUnitData[userDeckUnitID].Name;
		int enemyID;
		// A numeric prefab name selects an enemy prefab turned friendly, and only other units can
		// show equipment.
		if (int.TryParse(prefabName, out enemyID))
		{
			unitObject = (GameObject)Instantiate(ApplicationManager.instance.ListEnemyData[enemyID].Prefab);
			unitObject.GetComponent<EnemyBase>().SetFriend();
			unitObject.GetComponent<EnemyBase>().friend_flg = true;
			unitObject.SetActive(false);
		}
		else
		{
			unitObject = (GameObject)Instantiate(Resources.Load("Prefab/Unit/" + ApplicationManager.instance.ListUnitData[userDeckUnitID].PrefabName));
			if (EquipItemID != -1)
			{
				GameObject itemObject = (GameObject)Instantiate(Resources.Load("Prefab/Item/" + ApplicationManager.instance.ListItemData[EquipItemID].PrefabName));
				itemObject.transform.SetParent(unitObject.transform.FindChild("body").transform);
				// Integer math runs left to right: price 150 with PriceRate 1.25 gives 150 * 125 /
				// 100 = 187, the fraction dropped.
				price = price * (int)Mathf.Round(ApplicationManager.instance.ListItemData[EquipItemID].PriceRate * 100f) / 100;
				unitName += "＋";
				unitObject.GetComponent<TamaBase>().SetItem(EquipItemID);
			}
		}
		t.FindChild("UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = unitName;
		t.FindChild("UnitButtonGraphics/UnitPrice").GetComponent<UILabel>().text = "￥" + price;
		foreach (Transform child in pictureContainer.transform)
		{
			Destroy(child.gameObject);
		}
		// The spawned unit is only a template: its sprites become UI sprites at a fifth of their
		// world offset, layered by sortingOrder above 105; inactive children are searched, and a
		// root sprite is always taken.
		foreach (SpriteRenderer spriteRenderer in unitObject.GetComponentsInChildren<SpriteRenderer>(true))
		{
			if (spriteRenderer.transform.parent == null || spriteRenderer.gameObject.activeSelf)
			{
				UI2DSprite uiSprite = NGUITools.AddWidget<UI2DSprite>(pictureContainer);
				uiSprite.sprite2D = spriteRenderer.sprite;
				uiSprite.color = spriteRenderer.color;
				uiSprite.MakePixelPerfect();
				uiSprite.transform.position = new Vector3(uiSprite.transform.position.x + spriteRenderer.transform.position.x * 0.2f, uiSprite.transform.position.y + spriteRenderer.transform.position.y * 0.2f, 0f);
				uiSprite.transform.rotation = spriteRenderer.transform.rotation;
				uiSprite.transform.localScale = spriteRenderer.transform.localScale;
				uiSprite.depth = 105 + spriteRenderer.sortingOrder;
			}
		}
		Destroy(unitObject);
		t.FindChild("UnitButtonGraphics/BG").GetComponent<UI2DSprite>().color = ApplicationManager.instance.ListUnitData[userDeckUnitID].MenuColor;
	}

	public void AnimeReleaseEnd()
	{
		// Frees the shared lock; help opens only if the button holds a unit or item.
		ApplicationManager.instance.NowProcessButton = null;
		if (inPointFlg)
		{
			inPointFlg = false;
			if (userDeckUnitID != -1 || EquipItemID != -1)
			{
				sceneManager.SetUnitHelp(true, gameObject);
			}
		}
	}
}
