// Stand-in for the game: only the classes and members that the plug-in reaches, plus the state
// that the example host and the tests set. The game's own methods that the plug-in skips do
// nothing here; the others do the least that shows their effect.
using System.Collections.Generic;
using Oc.Item;
using Oc.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace Oc
{
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        public static T Inst = new T();
    }

    public enum OcPlPassiveSkillType { None, TreasureHunting }

    public class OcPlMaster : SingletonMonoBehaviour<OcPlMaster>
    {
        public OcPlSkillCtrl SkillCtrl = new OcPlSkillCtrl();
    }

    public class OcPlSkillCtrl
    {
        public int SkillPoint;
        public Dictionary<OcPlPassiveSkillType, int> PassiveSkillLevels = new Dictionary<OcPlPassiveSkillType, int>();
        public int getPassiveSkillLevel(OcPlPassiveSkillType type) => PassiveSkillLevels.GetValueOrDefault(type);
    }

    public class OcGimmick_TreasureBoxBase : MonoBehaviour
    {
        public bool IsCompleted;

        public virtual void doComplete() { IsCompleted = true; }
    }

    public class OcGimmick_TreasureBox : OcGimmick_TreasureBoxBase
    {
        public enum RarityType { Normal, Rare }

        private RarityType _RarityType;

        public override void doComplete() { }
    }

    public class OcDropItemActivateInfo
    {
        public OcDropItemMng.PoolType poolType;
        public Vector3 pos;
        public OcItem item;
        public int stockNum;
        public Vector3 dropForward;
        public float dropDeg;
    }

    // Keeps every item it drops, as they would lie in the world.
    public class OcDropItemMng : SingletonMonoBehaviour<OcDropItemMng>
    {
        public enum PoolType { General }

        public List<OcDropItemActivateInfo> Dropped = new List<OcDropItemActivateInfo>();

        public void activate(OcDropItemActivateInfo info, bool sync) => Dropped.Add(info);
    }

    public static class ExInteractable
    {
        public static void SetInteractable(Button button, bool interactable) => button.interactable = interactable;
    }
}

namespace Oc.Item
{
    public enum ItemType { Material, Weapon }

    public class ItemData
    {
        public string Name;
        public ItemType ItemType;
    }

    public class SoEnchantment : ScriptableObject
    {
        public string Name;
    }

    public class OcItem
    {
        public ItemData data;
        public List<SoEnchantment> Enchants = new List<SoEnchantment>();
        public OcItem(ItemData data) { this.data = data; }
        public bool TryAttachEnchant(SoEnchantment enchant, bool sync) { Enchants.Add(enchant); return true; }
    }

    // Picks a chest's items and enchants at random from the lists it holds.
    public class OcItemDataMng : SingletonMonoBehaviour<OcItemDataMng>
    {
        public List<ItemData> TreasureBoxItems = new List<ItemData>();
        public List<SoEnchantment> TreasureBoxEnchants = new List<SoEnchantment>();

        public ItemData RandomItemData_ForTreasureBox(OcGimmick_TreasureBox.RarityType rarity) => TreasureBoxItems[System.Random.Shared.Next(TreasureBoxItems.Count)];

        public SoEnchantment RandomEnchant_ForTreasureBox(OcGimmick_TreasureBox.RarityType rarity) => TreasureBoxEnchants.Count == 0 ? null : TreasureBoxEnchants[System.Random.Shared.Next(TreasureBoxEnchants.Count)];
    }
}

namespace Oc.Skills
{
    public class OcSkillItem
    {
        public int Status;
        public OcPlPassiveSkillType PassiveSkillType;
    }

    public class OcSkill
    {
        public int ID;
        public OcSkillItem SkillItem = new OcSkillItem();
        public bool IsLocked;
        public int Level, MaxLevel, LevelUpCost, AssignedSP;
    }

    public class SoSkillDataList : ScriptableObject
    {
        public OcSkill[] Skills = new OcSkill[0];
        public OcSkill[] GetAll() => Skills;
    }

    public class OcSkillManager : MonoBehaviour
    {
        private SoSkillDataList skillList;

        public void ResetAllSkills() { }

        public void ResetSkills(OcSkill[] skills)
        {
            foreach (OcSkill skill in skills) skill.Level = skill.AssignedSP = 0;
        }
    }

    // A skill box shows the overlay for a skill that is not in the game yet.
    public class OcUI_SkillBox : MonoBehaviour
    {
        public OcSkill Skill;
        public Sprite pvIcon, pvIconGary;
        private Image iconFrame = new Image(), iconImage = new Image(), iconLock = new Image();
        private GameObject unimplementedDisplay = new GameObject();

        public void Init(OcSkill skill) { Skill = skill; unimplementedDisplay.SetActive(true); }

        public void SetIconForPv(Sprite skillIcon, Sprite lockIcon) { pvIcon = pvIconGary = iconImage.sprite = skillIcon; iconLock.sprite = lockIcon; }
    }

    public class OcUI_NewSkillTree_Detail : MonoBehaviour
    {
        private OcSkill skill;
        private Button assignButton = new Button(), levelupButton = new Button(), noSkillPointButton = new Button(), maxLevelButton = new Button(), comingSoonButton = new Button();

        public void RefreshButton() { }

        private void SetActive(Object obj, bool active) => (obj as GameObject ?? ((Component)obj).gameObject).SetActive(active);
    }
}
