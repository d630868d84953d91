/*
 * Takes over how the skill tree detail panel chooses its buttons, so the treasure-hunting passive
 * counts as available whatever its status. The Prefix skips the game's RefreshButton, and the
 * Postfix rebuilds the button state from the panel's private skill and button fields. It first
 * makes the assign and level-up buttons interactable only for an available, unlocked skill. It
 * then shows exactly one of five buttons, picked by the first case that matches: unavailable, no
 * skill points, max level, more than one point still owed, or otherwise.
 */
using HarmonyLib;
using Oc;
using Oc.Skills;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnLockTresureHunter
{
    // アンロックされていなくても実装済みスキルとして扱う(スキルツリー側)
    [HarmonyPatch(typeof(OcUI_NewSkillTree_Detail), "RefreshButton")]
    internal class SkillTreeButton
    {
        /// <summary>
        /// Passive skills in this list count as available regardless of their status; only treasure
        /// hunting is listed.
        /// </summary>
        private static List<OcPlPassiveSkillType> forceUnlockPassiveSkillList = new List<OcPlPassiveSkillType>()
        {
            OcPlPassiveSkillType.TreasureHunting
        };
        /// <summary>
        /// Returning false skips the original RefreshButton, so the Postfix below sets every button
        /// itself.
        /// </summary>
        private static bool Prefix(OcUI_NewSkillTree_Detail __instance)
        {
            return false;
        }
        private static void Postfix(OcUI_NewSkillTree_Detail __instance, OcSkill ___skill, Button ___assignButton, Button ___levelupButton, Button ___noSkillPointButton, Button ___maxLevelButton, Button ___comingSoonButton)
        {
            // A skill is available at status 1, or when the list above forces it.
            bool isAvailable = ___skill.SkillItem.Status == 1 || forceUnlockPassiveSkillList.Contains(___skill.SkillItem.PassiveSkillType);
            // The lock only feeds the interactable flags, so a locked skill still shows its assign
            // or level-up button but cannot press it.
            bool isLocked = ___skill.IsLocked;
            ExInteractable.SetInteractable(___assignButton, isAvailable && !isLocked);
            ExInteractable.SetInteractable(___levelupButton, isAvailable && !isLocked);
            // The panel's SetActive is private, so it is called by reflection through Traverse,
            // and each GetValue call is what invokes it.
            Traverse traverse = Traverse.Create(__instance);
            // Unavailable skills show only the coming-soon button.
            if (!isAvailable)
            {
                traverse.Method("SetActive", new object[]
                {
                    ___assignButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___levelupButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___noSkillPointButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___maxLevelButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___comingSoonButton,
                    true
                }).GetValue();
                return;
            }
            // This check comes before the max-level check, so a maxed skill shows the
            // no-skill-point button when the player has zero points.
            if (OcPlMaster.Inst.SkillCtrl.SkillPoint <= 0)
            {
                traverse.Method("SetActive", new object[]
                {
                    ___assignButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___levelupButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___noSkillPointButton,
                    true
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___maxLevelButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___comingSoonButton,
                    false
                }).GetValue();
                return;
            }
            // A level at or above MaxLevel shows only the max-level button.
            if (___skill.Level >= ___skill.MaxLevel)
            {
                traverse.Method("SetActive", new object[]
                {
                    ___assignButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___levelupButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___noSkillPointButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___maxLevelButton,
                    true
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___comingSoonButton,
                    false
                }).GetValue();
                return;
            }
            // The remaining cost is LevelUpCost minus AssignedSP. More than one point owed shows
            // the assign button; for example, a cost of 5 with 2 assigned leaves 3.
            if (___skill.LevelUpCost - ___skill.AssignedSP > 1)
            {
                traverse.Method("SetActive", new object[]
                {
                    ___assignButton.gameObject,
                    true
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___levelupButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___noSkillPointButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___maxLevelButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___comingSoonButton,
                    false
                }).GetValue();
                return;
            }
            // Exactly one point owed shows the level-up button instead, since the next point
            // finishes the level; for example, a cost of 3 with 2 assigned.
            if (___skill.LevelUpCost - ___skill.AssignedSP == 1)
            {
                traverse.Method("SetActive", new object[]
                {
                    ___assignButton.gameObject,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___levelupButton.gameObject,
                    true
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___noSkillPointButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___maxLevelButton,
                    false
                }).GetValue();
                traverse.Method("SetActive", new object[]
                {
                    ___comingSoonButton,
                    false
                }).GetValue();
                return;
            }
            // This is reached only when the remaining cost is zero or less, and it shows the
            // assign button just as the more-than-one case does.
            traverse.Method("SetActive", new object[]
            {
                ___assignButton.gameObject,
                true
            }).GetValue();
            traverse.Method("SetActive", new object[]
            {
                ___levelupButton.gameObject,
                false
            }).GetValue();
            traverse.Method("SetActive", new object[]
            {
                ___noSkillPointButton,
                false
            }).GetValue();
            traverse.Method("SetActive", new object[]
            {
                ___maxLevelButton,
                false
            }).GetValue();
            traverse.Method("SetActive", new object[]
            {
                ___comingSoonButton,
                false
            }).GetValue();
        }
    }
}
