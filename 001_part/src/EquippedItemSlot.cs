using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows one of the agent's equipped items (weapon, armor, head armor or special ability) in a HUD
/// slot, with its icon and a count that turns red and flashes when running low.
/// </summary>
public class EquippedItemSlot : MonoBehaviour
{
	private GameController gc;

	public InvItem item;

	private Agent agent;

	public InvDatabase database;

	public InvInterface invInterface;

	private Image itemImage;

	private Text countText;

	private Image extraSlotImage;

	private int previousCount;

	public string slotType;

	public bool flashing;

	private void Awake()
	{
		gc = GameController.gameController;
		// Relies on child order: icon first, count text second, controller-button image third.
		itemImage = gameObject.transform.GetChild(0).GetComponent<Image>();
		countText = gameObject.transform.GetChild(1).GetComponent<Text>();
		extraSlotImage = gameObject.transform.GetChild(2).GetComponent<Image>();
	}

	private void Start()
	{
		// The GameObject's name decides which equipped item the slot mirrors in LateUpdate.
		slotType = name;
		agent = transform.parent.transform.parent.GetComponentInParent<NonClickableGUI>().agent;
		database = agent.GetComponent<InvDatabase>();
		invInterface = agent.mainGUI.invInterface;
		// In demo mode with a non-keyboard controller, the special ability and weapon slots show a
		// trigger-button prompt.
		if (agent.controllerType != "Keyboard" && gc.demoMode)
		{
			if (slotType == "SpecialAbilitySlot")
			{
				extraSlotImage.gameObject.SetActive(true);
				extraSlotImage.sprite = Resources.Load<Sprite>("ButtonLT");
			}
			else if (slotType == "WeaponSlot")
			{
				extraSlotImage.gameObject.SetActive(true);
				extraSlotImage.sprite = Resources.Load<Sprite>("ButtonRT");
			}
		}
	}

	/// <summary>
	/// Turns the count white for two frames, then red; while it runs, flashing stops LateUpdate
	/// from overwriting the color.
	/// </summary>
	public IEnumerator itemCountFlash()
	{
		countText.color = Color.white;
		flashing = true;
		yield return null;
		yield return null;
		countText.color = Color.red;
		flashing = false;
	}

	public void MakeNotUsable()
	{
		// Alpha 128 of 255 draws the icon at about half opacity.
		itemImage.color = new Color32(255, 255, 255, 128);
	}

	public void MakeUsable()
	{
		itemImage.color = Color.white;
	}

	private void LateUpdate()
	{
		// When there is no equipped weapon, the whole slot is hidden, whatever the other slots
		// hold.
		if (database.equippedWeapon != null)
		{
			switch (slotType)
			{
				case "WeaponSlot":
					item = database.equippedWeapon;
					break;
				case "ArmorSlot":
					item = database.equippedArmor;
					break;
				case "ArmorHeadSlot":
					item = database.equippedArmorHead;
					break;
				case "SpecialAbilitySlot":
					item = database.equippedSpecialAbility;
					break;
			}
			itemImage.enabled = item.invItemName != null;
			itemImage.sprite = item.itemIcon;
			// Only ranged, thrown and melee weapons other than Fist, armor, head armor and
			// stackable special abilities show a count.
			if (slotType == "WeaponSlot" && ((item.itemType == "WeaponProjectile" || item.itemType == "WeaponThrown" || item.itemType == "WeaponMelee") && item.invItemName != "Fist") || slotType == "ArmorSlot" && item.isArmor || slotType == "ArmorHeadSlot" && item.isArmorHead || slotType == "SpecialAbilitySlot" && item.stackable)
			{
				if (item.invItemCount != previousCount || !countText.enabled)
				{
					countText.text = item.invItemCount.ToString();
				}
				if (item.invItemName == "TossItem")
				{
					countText.text = string.Empty;
				}
				countText.enabled = true;
				// Example: with threshold 3, a count of 4 shows small and white; dropping to 3
				// shows larger and red, and flashes because 3 is less than the previous 4.
				if (item.lowCountThreshold < item.invItemCount)
				{
					if (!flashing)
					{
						countText.color = Color.white;
					}
					countText.rectTransform.localScale = new Vector3(0.15f, 0.15f, 1f);
				}
				else if (slotType == "SpecialAbilitySlot" && item.invItemCount == 0)
				{
					countText.rectTransform.localScale = new Vector3(0f, 0f, 0f);
				}
				else
				{
					if (!flashing)
					{
						countText.color = Color.red;
					}
					countText.rectTransform.localScale = new Vector3(0.2f, 0.2f, 1f);
					if (item.invItemCount < previousCount && slotType != "SpecialAbilitySlot")
					{
						StartCoroutine(itemCountFlash());
					}
				}
			}
			else
			{
				countText.enabled = false;
			}
			// Stored every frame, so a flash starts only on the frame the count drops.
			previousCount = item.invItemCount;
		}
		else
		{
			item = null;
			itemImage.enabled = false;
			countText.enabled = false;
		}
	}
}
