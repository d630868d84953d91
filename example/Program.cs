/*
 * Runs the plug-in outside the game and prints what it changes. It first calls IroIro's Start,
 * which Harmony patches the game's methods from, then runs four game paths on the shared
 * singletons: a chest opened at two TreasureHunting levels, skill boxes for skills 1074 and 1001,
 * the skill tree buttons for four skills, and a reset of all skills. The sections share the static
 * Inst objects, so each one sets or clears the state it reads before making the game's call.
 */
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using Oc;
using Oc.Item;
using Oc.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace UnLockTresureHunter.Example
{
    // Does the host's part: loads the plug-in as BepInEx and Unity would, then makes the game's
    // calls of each job on a small made-up game state and prints what came of them.
    internal class Program
    {
        private static void Main()
        {
            // The game runs from its own folder, where the plug-in finds BepInEx/plugins/.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            // Traverse calls Start by name through reflection. It must run before every section
            // below, because doComplete, RefreshButton and ResetAllSkills have empty bodies here,
            // so anything they show comes from the patches.
            Traverse.Create(new IroIro()).Method("Start").GetValue();
            Console.WriteLine("IroIro started: patches applied.");

            Console.WriteLine("\n== Chest drops");
            OcItemDataMng items = SingletonMonoBehaviour<OcItemDataMng>.Inst;
            items.TreasureBoxItems.Add(new ItemData { Name = "Iron Sword", ItemType = ItemType.Weapon });
            items.TreasureBoxItems.Add(new ItemData { Name = "Gold Ore", ItemType = ItemType.Material });
            items.TreasureBoxEnchants.Add(new SoEnchantment { Name = "Sharpness" });
            items.TreasureBoxEnchants.Add(new SoEnchantment { Name = "Fire" });
            // Two runs at TreasureHunting level 0 and 5 let the drop counts and enchants be
            // compared; the tests expect 1 to 4 items at level 0.
            foreach (int level in new[] { 0, 5 })
            {
                OcPlMaster.Inst.SkillCtrl.PassiveSkillLevels[OcPlPassiveSkillType.TreasureHunting] = level;
                OcGimmick_TreasureBox chest = new OcGimmick_TreasureBox();
                chest.transform.position = new Vector3(10f, 0f, 5f);
                // Dropped is one list on the singleton, so clearing it keeps each run's printout
                // to its own chest.
                SingletonMonoBehaviour<OcDropItemMng>.Inst.Dropped.Clear();
                chest.doComplete();
                Console.WriteLine($"TreasureHunting level {level}: the chest is {(chest.IsCompleted ? "completed" : "left open")} and drops");
                foreach (OcDropItemActivateInfo info in SingletonMonoBehaviour<OcDropItemMng>.Inst.Dropped)
                {
                    // An item without enchants prints empty brackets; the tests show only weapons
                    // receive any.
                    Console.WriteLine($"  {info.item.data.Name} [{string.Join(", ", info.item.Enchants.Select(e => e.Name))}] at {info.pos}");
                }
            }

            Console.WriteLine("\n== Skill icons");
            Sprite gameIcon = Sprite.Create(new Texture2D(32, 32), new Rect(0f, 0f, 32f, 32f), Vector2.zero);
            // 1074 is the skill the tests expect the plug-in to take over; 1001 shows a skill left
            // as the game has it.
            foreach (int id in new[] { 1074, 1001 })
            {
                OcUI_SkillBox box = new OcUI_SkillBox();
                box.Init(new OcSkill { ID = id });
                box.SetIconForPv(gameIcon, gameIcon);
                // unimplementedDisplay is private, so Traverse reads it. The game's Init switches
                // it on, so "hidden" means the patch switched it off.
                bool overlay = Traverse.Create(box).Field("unimplementedDisplay").GetValue<GameObject>().activeSelf;
                // For 1074 the size is the plug-in PNG's own size, which the tests give as 64x64.
                // For 1001 it stays at the game icon's 32x32.
                Console.WriteLine($"Skill {id}: icon {box.pvIcon.rect.width}x{box.pvIcon.rect.height}, overlay {(overlay ? "shown" : "hidden")}");
            }

            Console.WriteLine("\n== Skill tree buttons");
            OcPlMaster.Inst.SkillCtrl.SkillPoint = 3;
            string[] buttons = { "assignButton", "levelupButton", "noSkillPointButton", "maxLevelButton", "comingSoonButton" };
            // The skills vary the passive type, Status, lock, level against MaxLevel and assigned
            // points, which the tests show decide which button RefreshButton leaves visible.
            OcSkill[] shown =
            {
                new OcSkill { ID = 1074, SkillItem = { PassiveSkillType = OcPlPassiveSkillType.TreasureHunting }, Level = 1, MaxLevel = 5, LevelUpCost = 3, AssignedSP = 2 },
                new OcSkill { ID = 1001, SkillItem = { Status = 1 }, Level = 1, MaxLevel = 5, LevelUpCost = 3, AssignedSP = 0, IsLocked = true },
                new OcSkill { ID = 1002, SkillItem = { Status = 1 }, Level = 5, MaxLevel = 5 },
                new OcSkill { ID = 1003, Level = 0, MaxLevel = 5, LevelUpCost = 3 },
            };
            foreach (OcSkill skill in shown)
            {
                OcUI_NewSkillTree_Detail detail = new OcUI_NewSkillTree_Detail();
                Traverse panel = Traverse.Create(detail);
                // skill is a private field, so it is set through Traverse before RefreshButton
                // reads it.
                panel.Field("skill").SetValue(skill);
                detail.RefreshButton();
                // Buttons are looked up by field name, and a button counts as shown when its
                // GameObject is active.
                string shownButtons = string.Join(", ", buttons.Where(name => panel.Field(name).GetValue<Button>().gameObject.activeSelf));
                Console.WriteLine($"Skill {skill.ID}: shows {shownButtons}; Assign clickable {panel.Field("assignButton").GetValue<Button>().interactable}, " +
                    $"Level Up clickable {panel.Field("levelupButton").GetValue<Button>().interactable}");
            }

            Console.WriteLine("\n== Reset all skills");
            OcSkillManager manager = new OcSkillManager();
            SoSkillDataList skillList = new SoSkillDataList { Skills = new[] { new OcSkill { ID = 1074, Level = 3, AssignedSP = 1 }, new OcSkill { ID = 1001, Level = 5, AssignedSP = 2 } } };
            // skillList is private and the game's ResetAllSkills body is empty, so the zero levels
            // printed below come from the patch working on this list. The game's ResetSkills sets
            // both Level and AssignedSP to 0.
            Traverse.Create(manager).Field("skillList").SetValue(skillList);
            manager.ResetAllSkills();
            foreach (OcSkill skill in skillList.Skills)
            {
                Console.WriteLine($"Skill {skill.ID}: level {skill.Level}, assigned points {skill.AssignedSP}");
            }
        }
    }
}
