/*
 * Checks the chest patch. Each opening sets TreasureHunting's level, gives the drop manager a
 * fresh list, and calls doComplete on a chest. The test then inspects what was dropped. xUnit
 * builds a new instance for every test, so the constructor resets the shared item manager to a
 * sword, an ore and one enchant each time. The drops are random, so counts are checked over 2000
 * openings by comparing the set of values seen with the whole expected range.
 */
using System.Collections.Generic;
using System.Linq;
using Oc;
using Oc.Item;
using UnityEngine;
using Xunit;

namespace UnLockTresureHunter.Tests
{
    public class IncreaseTresureBoxItemTests
    {
        private static readonly ItemData sword = new ItemData { Name = "Sword", ItemType = ItemType.Weapon };
        private static readonly ItemData ore = new ItemData { Name = "Ore", ItemType = ItemType.Material };

        public IncreaseTresureBoxItemTests()
        {
            Plugin.Start();
            SingletonMonoBehaviour<OcItemDataMng>.Inst.TreasureBoxItems = new List<ItemData> { sword, ore };
            SingletonMonoBehaviour<OcItemDataMng>.Inst.TreasureBoxEnchants = new List<SoEnchantment> { new SoEnchantment() };
        }

        /// <summary>
        /// Dropped is replaced rather than cleared, so the list returned for one opening is not
        /// changed by the next; OpenMany relies on this.
        /// </summary>
        private static List<OcDropItemActivateInfo> Open(OcGimmick_TreasureBox chest, int skillLevel)
        {
            OcPlMaster.Inst.SkillCtrl.PassiveSkillLevels[OcPlPassiveSkillType.TreasureHunting] = skillLevel;
            SingletonMonoBehaviour<OcDropItemMng>.Inst.Dropped = new List<OcDropItemActivateInfo>();
            chest.doComplete();
            return SingletonMonoBehaviour<OcDropItemMng>.Inst.Dropped;
        }

        // Enough openings that every roll comes up.
        private static List<List<OcDropItemActivateInfo>> OpenMany(int skillLevel) =>
            Enumerable.Range(0, 2000).Select(_ => Open(new OcGimmick_TreasureBox(), skillLevel)).ToList();

        [Fact]
        public void OpeningAChestDropsItemsAboveItThroughTheDropManager()
        {
            OcGimmick_TreasureBox chest = new OcGimmick_TreasureBox();
            chest.transform.position = new Vector3(1f, 2f, 3f);
            chest.transform.forward = new Vector3(1f, 0f, 0f);
            List<OcDropItemActivateInfo> dropped = Open(chest, 0);
            Assert.True(chest.IsCompleted);
            Assert.InRange(dropped.Count, 1, 4);
            Assert.All(dropped, info =>
            {
                Assert.Contains(info.item.data, new[] { sword, ore });
                Assert.Equal(1, info.stockNum);
                // Expects the chest's y of 2 plus 0.8, compared to 5 decimal places.
                Assert.Equal(2.8, info.pos.y, 5);
                Assert.Equal(chest.transform.forward, info.dropForward);
            });
        }

        [Theory]
        [InlineData(0, 1, 4)]
        [InlineData(11, 5, 7)] // no extra roll can fail
        public void EveryOpeningDropsTheRolledNumberOfItems(int skillLevel, int least, int most)
        {
            IEnumerable<int> counts = OpenMany(skillLevel).Select(dropped => dropped.Count).Distinct().OrderBy(n => n);
            // The sorted distinct counts must equal the full range, so every count from least to
            // most appears and none outside it. At level 0 that is 1, 2, 3 and 4.
            Assert.Equal(Enumerable.Range(least, most - least + 1), counts);
        }

        [Fact]
        public void OnlyWeaponsCarryEnchantsAndEachOneToFour()
        {
            List<OcDropItemActivateInfo> dropped = OpenMany(11).SelectMany(d => d).ToList();
            Assert.All(dropped.Where(info => info.item.data == ore), info => Assert.Empty(info.item.Enchants));
            IEnumerable<int> counts = dropped.Where(info => info.item.data == sword).Select(info => info.item.Enchants.Count).Distinct().OrderBy(n => n);
            // Every count from 1 to 4 must occur on some sword. TryAttachEnchant always adds here,
            // so each rolled enchant is counted.
            Assert.Equal(new[] { 1, 2, 3, 4 }, counts);
        }

        [Fact]
        public void WeaponsGetNoEnchantWhenTheManagerHasNone()
        {
            // With the ore gone every drop is a weapon. RandomEnchant_ForTreasureBox returns null
            // for an empty list, so no enchant may be attached.
            SingletonMonoBehaviour<OcItemDataMng>.Inst.TreasureBoxItems.Remove(ore);
            SingletonMonoBehaviour<OcItemDataMng>.Inst.TreasureBoxEnchants.Clear();
            Assert.All(Open(new OcGimmick_TreasureBox(), 11), info => Assert.Empty(info.item.Enchants));
        }
    }
}
