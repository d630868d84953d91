/*
 * Replaces the treasure chest's completion so that opening a chest drops a rolled number of random
 * items, with extra drops from the treasure-hunting passive skill. The Prefix skips the original
 * method. The Postfix first runs the base class's completion, then spawns each item at the chest
 * and gives weapons one to four random enchantments. Items and enchantments are both drawn using
 * the chest's private rarity field.
 */
using HarmonyLib;
using Oc;
using Oc.Item;
using UnityEngine;

namespace UnLockTresureHunter
{
	[HarmonyPatch(typeof(OcGimmick_TreasureBox), "doComplete")]
	internal class IncreaseTresureBoxItem
	{
		// The base's own doComplete finishes the chest. The delegate is built once and calls it
		// non-virtually, as the override would lead back to the Postfix.
		private static readonly System.Action<OcGimmick_TreasureBoxBase> baseDoComplete = AccessTools.MethodDelegate<System.Action<OcGimmick_TreasureBoxBase>>(AccessTools.Method(typeof(OcGimmick_TreasureBoxBase), "doComplete"), virtualCall: false);

		/// <summary>
		/// Returning false skips the original doComplete, but the Postfix still runs and does the
		/// work.
		/// </summary>
		private static bool Prefix()
		{
			return false;
		}

		[HarmonyPatch(typeof(OcGimmick_TreasureBoxBase), "doComplete")]
		private static void OcGimmick_TresureBoxBase_doComplete_Dummy()
		{
		}

		[HarmonyPatch(typeof(OcGimmick_TreasureBox), "doComplete")]
		public static void Postfix(OcGimmick_TreasureBox __instance)
		{
			baseDoComplete(__instance);
			int passiveSkillLevel = OcPlMaster.Inst.SkillCtrl.getPassiveSkillLevel(OcPlPassiveSkillType.TreasureHunting);
			int additionalDropNum = ((passiveSkillLevel > 0) ? lotAdditionalDropItemNum(passiveSkillLevel) : 0);
			// Thresholds give 4 drops under 0.05, 3 under 0.2, and 2 under 0.65, otherwise 1. With
			// any skill level the 1 case becomes 2, so a roll of 0.7 at level 2 gives 2 plus the
			// extra count.
			float dropRoll = Random.Range(0f, 1f);
			int dropNum = 1;
			if (dropRoll < 0.05f)
			{
				dropNum = 4;
			}
			else if (dropRoll < 0.2f)
			{
				dropNum = 3;
			}
			else if (dropRoll < 0.65f || passiveSkillLevel > 0)
			{
				dropNum = 2;
			}
			OcGimmick_TreasureBox.RarityType rarityType = Traverse.Create(__instance).Field("_RarityType").GetValue<OcGimmick_TreasureBox.RarityType>();
			for (int i = 0; i < dropNum + additionalDropNum; i++)
			{
				OcDropItemActivateInfo ocDropItemActivateInfo = new OcDropItemActivateInfo();
				ocDropItemActivateInfo.poolType = OcDropItemMng.PoolType.General;
				// Items appear 0.8 units above the chest's position and are thrown within a 120
				// degree spread around its forward direction.
				ocDropItemActivateInfo.pos = __instance.transform.position + Vector3.up * 0.8f;
				ItemData itemData = SingletonMonoBehaviour<OcItemDataMng>.Inst.RandomItemData_ForTreasureBox(rarityType);
				ocDropItemActivateInfo.item = new OcItem(itemData);
				if (ocDropItemActivateInfo.item.data.ItemType == ItemType.Weapon)
				{
					int enchantNum = 1;
					// Thresholds give 4 enchantments under 0.01, 3 under 0.06, and 2 under 0.21,
					// otherwise 1.
					float enchantRoll = Random.value;
					if (enchantRoll < 0.01f)
					{
						enchantNum = 4;
					}
					else if (enchantRoll < 0.06f)
					{
						enchantNum = 3;
					}
					else if (enchantRoll < 0.21f)
					{
						enchantNum = 2;
					}
					for (int j = 0; j < enchantNum; j++)
					{
						SoEnchantment soEnchantment = SingletonMonoBehaviour<OcItemDataMng>.Inst.RandomEnchant_ForTreasureBox(rarityType);
						// An enchant that comes back empty is skipped, so a weapon can end up with
						// fewer enchantments than were rolled.
						if (soEnchantment)
						{
							ocDropItemActivateInfo.item.TryAttachEnchant(soEnchantment, false);
						}
					}
				}
				ocDropItemActivateInfo.stockNum = 1;
				ocDropItemActivateInfo.dropForward = __instance.transform.forward;
				ocDropItemActivateInfo.dropDeg = 120f;
				SingletonMonoBehaviour<OcDropItemMng>.Inst.activate(ocDropItemActivateInfo, true);
			}
		}

		/// <summary>
		/// Makes up to three tries, each passing with chance 0.1 times the skill level, and returns
		/// how many passed before the first failure. At level 3 all three pass with chance 0.027;
		/// at level 10 or more every try passes and 3 is returned.
		/// </summary>
		private static int lotAdditionalDropItemNum(int skillLv)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Random.Range(0f, 1f) >= 0.1f * skillLv)
				{
					return i;
				}
			}
			return 3;
		}
	}
}
